/*
 * Plays the weapon's Spine animations for the player on track 0 and reports attack hits. SetUp
 * copies the animation names from the weapon, so it must run before any Play call. Start
 * subscribes to skeleton events. When the configured attack event fires, it raises
 * OnAttackComplete and plays the weapon's sound.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using System;

public class PlayerAnimation : MonoBehaviour
{
    public static event Action OnAttackComplete = delegate {};
    string Idle;
    List<string> Deads;
    List<AttackInfo> AttackInfos;
    public AttackInfo lastAttack { get; set; }
    SkeletonAnimation skeAni;
    WeaponAnimation WeaponAnis;
    [SerializeField]
	[SpineEvent]
	string AttackEventName;

    private void Start () {
        skeAni = GetComponent<SkeletonAnimation>();
        skeAni.state.Event += State_Event;
        skeAni.skeleton.SetBonesToSetupPose();
    }

    private void State_Event(Spine.TrackEntry trackEntry, Spine.Event e) {
        if (e.data.Name == AttackEventName) {
            OnAttackComplete();
            var attackSound = WeaponManager.Instance.CurrentWeapon.GetSound();
            Debug.Log("Attack with sound: " + attackSound.name);
            if (SoundManager.Instance)
            {
                SoundManager.Instance.PlayOneShot(attackSound);
            }
        }
    }
    
    public void SetUp (WeaponInfo weapon) {
        WeaponAnis = weapon.Animations;
        Idle = weapon.Animations.Idle;
        Deads = weapon.Animations.Deads;
        AttackInfos = weapon.Animations.Attacks;
    }

    public void PlayIdle() {
        // Returns quietly until Start has fetched the SkeletonAnimation.
        if (skeAni == null || skeAni.state == null) return;
        skeAni.state.SetAnimation (0, Idle, true);
    }

    public void PlayDead(int side) {
        LookAtSide(side);
        
        var deadAn = RandomUtil.GetARandomFromList<string>(Deads);
        var trackEntry = skeAni.state.SetAnimation (0, deadAn, false);
        // The dead animation plays once at normal speed, with no idle queued after it.
        trackEntry.TimeScale = 1;
    }



    public float PlayAttack (int side) {
        LookAtSide(side);
        AttackInfo attackInfo = null;
        // The first attack is random, and the weapon's down attack always follows its up attack.
        // Otherwise it rerolls until the pick differs from the last one, unless the weapon has
        // only one attack.
        if (lastAttack == null) {
            attackInfo = RandomUtil.GetARandomFromList<AttackInfo>(AttackInfos);
        } else if (lastAttack.Animation == WeaponAnis.UpAttack.Animation){
            attackInfo = WeaponAnis.DownAttack;
        }else {
            do {
                attackInfo = RandomUtil.GetARandomFromList<AttackInfo>(AttackInfos);
            }while(attackInfo == lastAttack && AttackInfos.Count > 1);
        }
        skeAni.state.ClearTrack(0);
        Debug.Log("@ " + attackInfo.Animation);
        skeAni.state.SetAnimation (0, attackInfo.Animation, false);
        // Queues the looping idle after the attack so the player returns to idle once it ends.
        skeAni.state.AddAnimation (0, Idle ,true, 0f);
        lastAttack = attackInfo;
        return attackInfo.Distance;
    }

    void LookAtSide(int side) {
        // Flips only for side 1; -1 or any other value leaves the skeleton unflipped.
        skeAni.skeleton.flipX = side == 1;
    }

    
}
