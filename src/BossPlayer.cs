/*
 * Drives the player's Spine skeleton in boss fights, with attack, hit, idle and death animation
 * names taken from the current weapon in Awake and played on track 0. When an attack animation
 * fires the configured Spine event, the weapon sound plays and the scene's BossController takes a
 * hit. When any attack animation finishes, the static OnAttackComplete event fires. Health counts
 * hearts, one icon hidden per hit, and Dead raises OnBossPlayerDead for the scene controllers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Spine;
using Spine.Unity;

public class BossPlayer : MonoBehaviour
{
    private SkeletonAnimation skeAni;
    private string Idle;
    [SerializeField] List<GameObject> heartIcons; 

    private List<string> DeadAnis = new List<string>();
    [SpineEvent]
    public string AttackEvent;

    private List<string> Attacks = new List<string>();

    private List<string> BeHits = new List<string>();

    /// <summary>
    /// Both static events start with an empty handler, so they can be raised safely even when no
    /// scene controller has subscribed.
    /// </summary>
    public static event Action OnBossPlayerDead = () => { };
    public static event Action OnAttackComplete = () => { };

    private int health = 3;

    public int Health
    {
        get => health;
        set => health = value;
    }

    void Awake()
    {
        skeAni = GetComponent<SkeletonAnimation>();
        // WeaponManager.Instance must already exist when this component awakes.
        var weapon = WeaponManager.Instance.CurrentWeapon;
        Attacks.Add(weapon.bossAttackAnimation.attack_01);
        Attacks.Add(weapon.bossAttackAnimation.attack_02);
        Attacks.Add(weapon.bossAttackAnimation.attack_03);
        BeHits.Add(weapon.bossAttackAnimation.hit);
        Idle = weapon.Animations.Idle;
        DeadAnis = weapon.Animations.Deads;
    }

    void Start()
    {
        skeAni.state.SetAnimation(0, Idle, true);
        skeAni.state.Event += State_Event;
        skeAni.state.Complete += State_Complete;
    }

    void State_Complete(TrackEntry trackEntry)
    {
        // Complete fires for every finished entry, but only the three attack names raise
        // OnAttackComplete, so hit, idle and death endings are ignored.
        string animationName = trackEntry.animation.name;
        if (Attacks.Contains(animationName))
            OnAttackComplete();
    }

    void State_Event(TrackEntry trackEntry, Spine.Event e)
    {
        // Events are dropped while this component is disabled, as the endless enemy scene does
        // while the normal player is active.
        if (enabled)
        {
            if (e.data.name == AttackEvent)
            {
                var clip = WeaponManager.Instance.CurrentWeapon.GetSound();
                SoundManager.Instance.PlayOneShot(clip);

                var boss = GameObject.FindObjectOfType<BossController>();
                if (boss)
                {
                    boss.BeHit();
                }
            }
        }
    }

    public void Attack()
    {
        // Attacks always holds three names, so the random index is 0, 1 or 2.
        int rdAtkIndex = UnityEngine.Random.Range(0, Attacks.Count);
        string atk = Attacks[rdAtkIndex];
        skeAni.state.ClearTrack(0);
        skeAni.state.SetAnimation(0, atk, false);
    }

    public void IdleAni()
    {
        skeAni.state.AddAnimation(0, Idle, true, 0);
    }

    public void TakeDamage(int damage)
    {
        // A player already down takes no more damage, so health never drops below zero.
        if (Health <= 0) return;
        Health -= damage;
        if(heartIcons.Count > 0)
        {
            // The decremented health indexes the heart to hide: with three hearts and one damage,
            // health goes from 3 to 2 and heartIcons[2] is hidden.
            heartIcons[Health].gameObject.SetActive(false);
        }
    }

    public void BeHit()
    {
        string ani = RandomUtil.GetARandomFromList(BeHits);
        skeAni.state.ClearTrack(0);
        skeAni.state.SetAnimation(0, ani, false);
        skeAni.state.AddAnimation(0, Idle, true, 0);
    }

    public void Dead()
    {
        Health = 0;
        if (SoundManager.Instance)
        {
            SoundManager.Instance.PlayPlayerDead();
        }
        Debug.Log("Player Dead");
        var deadAni = RandomUtil.GetARandomFromList(DeadAnis);
        skeAni.state.ClearTrack(0);
        skeAni.state.SetAnimation(0, deadAni, false);
        
        OnBossPlayerDead();
        CameraFollow.Instance.ShakeDead();
        CameraFollow.Instance.StopParallax();
        Debug.Log("Player DEAD DAED DEAD");

    }

    public void ReSpawn()
    {
        Health = 1;
        this.transform.position = new Vector3(0, -2.29f);
        heartIcons[0].SetActive(true);
        IdleAni();
    }

    private void OnDestroy()
    {
        skeAni.state.Event -= State_Event;
    }
}
