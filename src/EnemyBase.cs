/*
 * Drives one Spine-animated enemy that walks toward the player, turns its mark sprite to the
 * marked colour once inside the player's reach, asks the EnemyManager to attack when within 1.8
 * units, and fades out after death. Update runs a state machine on state, while Spine animation
 * events and completions go to virtual hooks that subclasses override. Setup has to run before
 * Start, since Init picks the run animation from moveSpeed and Update dereferences player.
 * LateUpdate keeps the shadow's x on the hip bone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using Spine;
using DevOne.Patterns;
using System;

public class EnemyBase : MonoBehaviour
{
    /// <summary>
    /// Update switches on this; Running and Trigger move the enemy at moveSpeed, Attacking lunges,
    /// and Idle, BeHit and Dead leave position unchanged.
    /// </summary>
    public enum EnemyBaseState
    {
        Idle,
        Running,
        BeHit,
        Trigger,
        Attacking,
        Dead
    }

    [SerializeField] protected GameObject cricleMark;
    [SerializeField] protected SkeletonAnimation skeAni;
    protected Spine.AnimationState aniState;

    [Header("Animations")]
    // SpineAnimation() set anim name when Running as drop button
    [SerializeField, SpineAnimation] private string RunName01;
    // SpineAnimation() set anim name when Running as drop button
    [Header("Animations")] [SerializeField, SpineAnimation] private string RunName02;
    // SpineAnimation() set anim name when Idle as drop button
    [SerializeField, SpineAnimation] private string IdleName;
    // SpineAnimation() set anim name when Attack as drop button
    [SerializeField, SpineAnimation] private List<string> AttackNames;
    // SpineAnimation() set anim name when Dead as drop button
    [SerializeField, SpineAnimation] private List<string> DeadNames;

    [Header("Move Shadow")]
    // Shadow transform
    [SerializeField] private GameObject shadowGo;
    // The bone follows the character
    [SpineBone, SerializeField] private string hipBone;

    [Header("Marked")]
    [SerializeField] private SpriteRenderer markSprite;

    // Store the number of coins obtained
    public int Coin = 5;
    public EnemyBaseState state = EnemyBaseState.Idle;
    public int Health;

    // Player
    private Player player;
    // Reference EnemyManager
    protected EnemyManager enemyManager;
    // The distance an enemy can attack the player
    private const float AttackRange = 1.8f;

    // Enemy speed, varies depending on the type of enemy
    public float moveSpeed
    {
        get;
        set;
    }

    [SerializeField] private Color markColor = Color.white;
    [SerializeField] private Color unmarkColor = Color.black;

    [SerializeField] private GameObject bloodHitParticleLeft;
    [SerializeField] private GameObject bloodHitParticleRight;
    
    //Enemy face direction
    public int Side { get; set; }
    public int reversDirection = 1;

    // Enemy animation name
    private string RunName;

    public void Start()
    {
        aniState = skeAni.AnimationState;
        aniState.Complete += AniState_Complete;
        aniState.Event += AniState_Event;
        Init();
    }

    /// <summary>
    /// Passes only the Spine event's name on to EventCallBack.
    /// </summary>
    private void AniState_Event (TrackEntry trackEntry, global::Spine.Event e)
    {
        EventCallBack(e.Data.Name);
    }

    // This is called when an animation event is fired
    public virtual void EventCallBack(string eventName)
    {
        
    }

    /// <summary>
    /// Spine raises Complete at the end of each loop of a looping animation, so the hook can fire
    /// repeatedly for the run animation.
    /// </summary>
    private void AniState_Complete(TrackEntry trackEntry)
    {
        string aniName = trackEntry.Animation.Name;
        CompleteAnimationCallBack(aniName);
    }

    protected virtual void CompleteAnimationCallBack(string aniName)
    {
        
    }

    // Get random enemy, referenced script: Player, enemyManager.
    // Get speed from enemyManager based on the distance of the current enemy and the player
    public void Setup(Player _player, EnemyManager _enemyManager, float _speed)
    {
        player = _player;
        enemyManager = _enemyManager;
        moveSpeed = _speed;
    }
	
    private void Init()
    {
        state = EnemyBaseState.Running;

        if (aniState == null)
            throw new System.Exception("Ani state null!!!!!!!!");

        // With reversDirection 1, Side -1 flips the skeleton; setting reversDirection to -1 makes
        // Side 1 flip instead.
        skeAni.Skeleton.FlipX = Side * reversDirection == -1;

        // Below speed 19 the first run animation plays faster as speed rises, e.g. speed 12 gives
        // time scale 1 + 12/60 = 1.2; at 19 or more the second runs at 1.
        RunName = moveSpeed < 19f ? RunName01 : RunName02;
        float runTimeScale = moveSpeed < 19f ? 1f + moveSpeed / 60f : 1f;

        aniState.SetAnimation(0, RunName, true).TimeScale = runTimeScale;
    }

    private void Update()
    {
        switch(state)
        {
            case EnemyBaseState.Idle:
                break;
            case EnemyBaseState.Running:
                MoveToPlayer();          
                // The distance an enemy can be marked by the player
                if (EnemyManager.DistanceToPlayer(this) < player.AttackRange)
                {
                    markSprite.color = markColor;
                    bool isLeft = Side == -1;
                    // The tutorial hint is shown at most once per enemy, guarded by
                    // isTriggerTutorial.
                    if (InGameTutorialController.Instance && !isTriggerTutorial)
                    {
                        cricleMark.SetActive(true);
                        isTriggerTutorial = true;
                        string content = isLeft ? "TAP LEFT" : "TAP RIGHT";
                        if (this is Enemy01)
                        {
                            InGameTutorialController.Instance.ShowHand(isLeft, content);
                        }
                        else if (this is Enemy02)
                        {
                            InGameTutorialController.Instance.ShowHand(isLeft, content);
                            // Enemy02 follows with a second hint on the same side, while Enemy03
                            // follows with one on the opposite side.
                            UtilTask.Schedule(this, () =>
                            {
                                Time.timeScale = 0;
                                content = isLeft ? "TAP LEFT MORE" : "TAP RIGHT MORE";
                                InGameTutorialController.Instance.ShowHand(isLeft, content);
                            }, 0.3f);
                        }
                        else if (this is Enemy03)
                        {
                            InGameTutorialController.Instance.ShowHand(isLeft, content);
                            UtilTask.Schedule(this, () =>
                            {
                                Time.timeScale = 0;
                                content = !isLeft ? "TAP LEFT " : "TAP RIGHT ";
                                InGameTutorialController.Instance.ShowHand(!isLeft, content);
                            }, 0.3f);
                        }
                        
                        // The game is paused whenever the tutorial branch runs, including for
                        // enemy types other than these three.
                        Time.timeScale = 0;
                    }
                }
                else
                {
                    markSprite.color = unmarkColor;
                }

                // the distance the enemy can attack the player
                if (EnemyManager.DistanceToPlayer(this) < AttackRange)
                {
                    enemyManager.EnemyAttack(this);
                }
                break;
            case EnemyBaseState.BeHit:
                break;
            case EnemyBaseState.Trigger:
                MoveToPlayer();
                break;
            case EnemyBaseState.Attacking:
                // The lunge speed is fixed at 40 units per second and does not depend on
                // moveSpeed.
                transform.position = Vector3.MoveTowards(transform.position, player.transform.position, 40 * Time.deltaTime);
                break;
            case EnemyBaseState.Dead:
                markSprite.gameObject.SetActive(false);
                
                break;
        }
    }
    
    /// <summary>
    /// Runs after all Update calls, so the shadow uses this frame's position.
    /// </summary>
    private void LateUpdate()
    {
        UpdateShadow();
    }
    
    /// <summary>
    /// Set once the tutorial has fired for this enemy, so it fires only once.
    /// </summary>
    bool isTriggerTutorial;

    private void UpdateShadow()
    {
        // Only x is copied from the hip bone, so the shadow keeps its own height and depth.
        var bone = skeAni.skeleton.FindBone(hipBone);
        var hipWorldPos = bone.GetWorldPosition(transform);
        var shadow = shadowGo.transform.position;
        shadow.x = hipWorldPos.x;
        shadowGo.transform.position = shadow;
    }

    // Enemy takes damage from the player
    public virtual void TakeDamage()
    {
        // BeHit stops movement in Update; this never calls Dead, even at zero health, so that is
        // left to overrides.
        state = EnemyBaseState.BeHit;
        Health--;
    }


    // The enemy follow to a certain position based on the player's transform
    private void MoveToPlayer()
    {
        // Setting Running here means a Trigger state lasts only one frame before Update handles
        // the enemy as Running.
        state = EnemyBaseState.Running;
        transform.position = Vector3.MoveTowards(transform.position, player.transform.position, moveSpeed * Time.deltaTime);
    }

    public void Attack()
    {
        state = EnemyBaseState.Attacking;
        // The attack animation plays once without looping, while Update moves the enemy toward the
        // player.
        var animName = RandomUtil.GetARandomFromList(AttackNames);
        aniState.SetAnimation(0, animName, false);
    }

    protected void Dead()
    {
        // This guard makes a repeated call do nothing, so the manager removal, event and particles
        // happen once.
        if (state == EnemyBaseState.Dead)
            return;
        if(SoundManager.Instance)
        {
            SoundManager.Instance.PlayEnemyDead();
        }
        cricleMark.SetActive(false);
        // Clearing track 0 first stops the current animation before the death animation replaces
        // it.
        aniState.ClearTrack(0);
        state = EnemyBaseState.Dead;
        var animName = RandomUtil.GetARandomFromList(DeadNames);
        aniState.SetAnimation(0, animName, false);
        enemyManager.RemoveEnemy(this);
        StartCoroutine(DeadColor());
        Dispatcher.PostEvent(EventID.EnemyDead, this);
        // Blood appears on the side the enemy came from: left for Side -1, right otherwise.
        if (Side == -1)
            bloodHitParticleLeft.SetActive(true);
        else
            bloodHitParticleRight.SetActive(true);
    }
    
    public void DoWhenPlayerDead()
    {
        aniState.ClearTrack(0);
        // Setting time scale to 0 freezes the animation, and Idle makes Update do nothing for this
        // enemy.
        aniState.TimeScale = 0;
        state = EnemyBaseState.Idle;
    }
    
    public void UnMark()
    {
        markSprite.gameObject.SetActive(false);
    }

    public void Trigger()
    {
        state = EnemyBaseState.Trigger;
    }

    IEnumerator DeadColor()
    {
        // After 3 seconds alpha drops by deltaTime each frame, so from alpha 1 the fade takes
        // about one second; Clamp01 lets the loop end at exactly 0 before the object is destroyed.
        yield return new WaitForSeconds(3);
        while(skeAni.Skeleton.GetColor().a > 0)
        {
            Color c = skeAni.Skeleton.GetColor();
            float new_a = c.a - Time.deltaTime;
            new_a = Mathf.Clamp01(new_a);
            c.a = new_a;
            skeAni.Skeleton.SetColor(c);
            yield return null;
        }
        Destroy(gameObject);
    }
}
