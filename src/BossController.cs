/*
 * Drives one Spine-animated boss through appearing, attacking, being hit and dying, and keeps a
 * health bar in step with its health. StartAppear caches the skeleton and animation state and
 * hooks the Spine event and completion callbacks, so it must run before BeHit, Attack or SetSide.
 * Finishing the appear animation shows the health bar and raises AppearDone. An attack event hits
 * the BossPlayer in the scene, and finishing a normal attack raises OnAttackComplete and deals it
 * one damage. BeHit lowers health until the last point, then fades the boss out and raises OnDead.
 */
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BossController : MonoBehaviour
{
    public Sprite liveAvatar;
    public Sprite deadAvatar;
    public Image avatarImage;

    /// <summary>
    /// Assigned in Awake, so with several bosses in a scene it refers to whichever woke last.
    /// </summary>
    public static BossController Instance;
    #region Const variable
    /// <summary>
    /// Both stay null until StartAppear assigns them.
    /// </summary>
    Spine.AnimationState ani;
    SkeletonAnimation skeAni;

    [Spine.Unity.SpineAnimation]
    [SerializeField]
    private List<string> NormalAttacks;
    [Spine.Unity.SpineAnimation]
    [SerializeField]
    private string EndAttack;
    [Spine.Unity.SpineAnimation]
    [SerializeField]
    private List<string> Deads;
    [Spine.Unity.SpineAnimation]
    [SerializeField]
    private List<string> BeHits;
    [Spine.Unity.SpineAnimation]
    [SerializeField]
    private string Appear;
    [Spine.Unity.SpineAnimation]
    [SerializeField]
    private string Standing;
    [Spine.Unity.SpineEvent]
    [SerializeField]
    private string AttackEvent;
    [Spine.Unity.SpineEvent]
    [SerializeField]
    private string AppearEvent;
    [Spine.Unity.SpineEvent]
    [SerializeField]
    private string KillEvent;

    [SerializeField]
    private float Distance;

    

    private int side;
    #endregion


    #region Member variables
    #endregion


    #region Public & Protected function
    #endregion


    #region Properties (Field)

    /// <summary>
    /// AppearDone and OnAttackComplete start with an empty handler so they can be raised with no
    /// subscriber; OnDead has none, so BeHit needs at least one subscriber on it.
    /// </summary>
    public event System.Action AppearDone = () => {  };
    public event System.Action OnDead;
    public event System.Action OnAttackComplete = () => {  };


    [SerializeField] Image healthImage;

    int health = 0;

    public int Health {
        get {
            return health;
        }

        set {
            health = value;
            // The bar shows the fraction of health left; for example, 30 of 40 gives a fill of
            // 0.75.
            healthImage.fillAmount = ((float)health) / healthMax;
        }
    }

    public int healthMax;
    public bool IsBoss1 = true;
    #endregion

    #region MonoBehaviour function
    public bool isDead;
    public bool isAppeared;

    [SerializeField] GameObject healthBarGo;

    void Awake ()
    {
        Instance = this;

        // The boss is shifted left in local space by the current weapon: ID "0" by 3 units, "1" by
        // 2 and "4" by 1; any other ID leaves it in place.
        if (WeaponManager.Instance.CurrentWeapon.ID == "0")
        {
            transform.Translate(new Vector3(-3f, 0f, 0f));
        }
        else if(WeaponManager.Instance.CurrentWeapon.ID == "1")
        {
            transform.Translate(new Vector3(-2f, 0f, 0f));
        }
        else if (WeaponManager.Instance.CurrentWeapon.ID == "4")
        {
            transform.Translate(new Vector3(-1f, 0f, 0f));
        }

        

        if (avatarImage != null)
        {
            avatarImage.sprite = liveAvatar;
        }
    }
    public void DisplayAvatar()
    {
        avatarImage.gameObject.SetActive(true);
    }
    #endregion


    #region Void function  

    public void SetHealth(int _health) {
        // The maximum is set before Health so that the setter's fill ratio uses the new maximum
        // and the bar starts full.
        healthMax = _health;
        Health = _health;
    }

    public void StartAppear() {
        if(IsBoss1) {
            SoundManager.Instance.PlayBoss01Appear();
        }
        else {
            SoundManager.Instance.PlayBoss02Appear();
        }

        skeAni = GetComponent<SkeletonAnimation>();
        ani = skeAni.AnimationState;
        ani.SetAnimation(0, Appear, false);
        // With a delay of 0, the looping Standing animation is queued to start as soon as Appear
        // ends.
        ani.AddAnimation(0, Standing, true, 0);
        ani.Event += Ani_Event;
        ani.Complete += Ani_Complete;
    }

    private void Ani_Complete(TrackEntry trackEntry) {
        string animationName = trackEntry.Animation.Name;
        if (animationName == Appear) {
            healthBarGo.SetActive(true);
            AppearDone();
            isAppeared = true;

            if (!IsBoss1)
            {
                SoundManager.Instance.PlayBoss2Hahah();
            }
        }

        // A normal attack ends by raising OnAttackComplete and then dealing one damage to the
        // BossPlayer in the scene.
        if (NormalAttacks.Contains(animationName)) {
            OnAttackComplete();
            FindObjectOfType<BossPlayer>().TakeDamage(1);
        }
    }

    private void Ani_Event(TrackEntry trackEntry, Spine.Event e) {
        string eventName = e.Data.Name;
        if (eventName == AttackEvent) {
            BossPlayer player = FindObjectOfType<BossPlayer>();
            // The player is only shown the hit while it still has health.
            if (player.Health > 0) {                
                player.BeHit();   
            }

            // The attack sound is skipped only when the attack and kill event names are the same.
            if(eventName != KillEvent)
            {
                if (IsBoss1)
                {
                    SoundManager.Instance.PlayBoss01Attack();
                }
                else
                {
                    SoundManager.Instance.PlayBoss02Attack();
                }
            }
            
        }
        else if (eventName == KillEvent) {
            FindObjectOfType <BossPlayer>().Dead();
        }
    }

    public void BeHit() {
        // Hits are ignored before the appear animation has finished and after death.
        if (isDead || !isAppeared) return;
        // Above 1 the boss plays a random hit animation and loses one point; at 1 or below it
        // drops straight to 0 and dies. For example, health 2 goes to 1 on one hit, and the next
        // hit kills.
        if(Health > 1) {
            ani.SetAnimation(0, RandomUtil.GetARandomFromList(BeHits), false);
            ani.AddAnimation(0, Standing, true, 0);
            Health--;
        }
        else {
            Health = 0;
            Dead();
            // The isDead guard at the top means that OnDead is raised only once for each death.
            OnDead();
        }
    }

    void Dead() {
        if (!isDead)
        {
            if (avatarImage != null)
            {
                avatarImage.sprite = deadAvatar;
            }

            healthBarGo.SetActive(false);
            if (SoundManager.Instance != null)
            {
                SoundManager.Instance.PlayBossDead();
            }
            
            ani.SetAnimation(0, RandomUtil.GetARandomFromList(Deads), false);
            isDead = true;
            StartCoroutine(DeadRoutine());
        }   
    }

    IEnumerator DeadRoutine() {
        // Alpha falls by 0.01 each frame, so a fully opaque boss fades over about 100 frames.
        // Clamp01 makes it reach exactly 0, which ends the loop before the object is deactivated.
        while (skeAni.skeleton.A > 0) {
            float colorAlpha = Mathf.Clamp01(skeAni.skeleton.A - 0.01f);
            skeAni.skeleton.A = colorAlpha;
            yield return null;
        }

        gameObject.SetActive(false);
    }


    public void Attack(bool isEnd) {
        if (!isEnd) {
            // The random pick may itself be EndAttack, and in that case the special attack sound
            // plays too.
            var animationName = RandomUtil.GetARandomFromList(NormalAttacks);
            ani.SetAnimation(0, animationName, false);

            if (animationName == EndAttack)
            {
                if (IsBoss1)
                {
                    SoundManager.Instance.PlayBoss01AttackSpecial();
                }
                else
                {
                    SoundManager.Instance.PlayBoss02AttackSpecial();
                }
            }
        }
        else {
            ani.SetAnimation(0, EndAttack, false);
            if (IsBoss1)
            {
                SoundManager.Instance.PlayBoss01AttackSpecial();
            }
            else
            {
                SoundManager.Instance.PlayBoss02AttackSpecial();
            }
        }
        // Standing is queued after whichever attack was chosen, so the boss returns to idle.
        ani.AddAnimation(0, Standing, true, 0f);
    }

    public void SetSide(int side) {
        // The skeleton is flipped for any side other than -1, and x becomes Distance times side;
        // for example, Distance 4 with side -1 gives x = -4.
        skeAni.Skeleton.FlipX = side != -1;
        this.side = side;
        float x = Distance * side;
        transform.position = new Vector3(x, transform.position.y, transform.position.z);
    }

    #endregion


    #region Bool function
    #endregion


    #region Protected & Private function
    #endregion
}
