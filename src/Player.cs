/*
 * Drives the player character from left/right input. Taps and arrow keys are queued as -1 or 1,
 * and while Idle one queued side per frame becomes either an attack on the front enemy in range or
 * a missed swing. An attack moves the player toward the enemy until within the animation's reach,
 * then damages it and returns to Idle. A miss enters a timed Recovery that drops buffered input.
 * Death notifies endless-mode listeners or GameManager, and ReSpawnForContinue resets the player
 * for another try.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using System;

[RequireComponent(typeof(PlayerSkin))]
public class Player : MonoBehaviour {
    public const float FailAttackRange = 2f;
    
    public enum PlayerState {
        Idle,
        Attacking,
        Recovery,
        Dead
    }
    public PlayerState state;
    public event Action OnPlayerDeadInEndless = delegate { };
    public static Player Instance;
    [SerializeField] private float DefaultAttackRange = 4f;
    [SerializeField] private float MoveSpeed = 100f;
    public float AttackRange { get; set; }

    /// <summary>
    /// Reads and writes the skeleton's "body" bone rather than the root transform.
    /// </summary>
    public Vector3 Position {
        get { return hipBone.GetWorldPosition(transform); }
        set { hipBone.SetPosition (value);  }
    }

    private PlayerSkin playerSkin;
    /// <summary>
    /// Direction of the current action: -1 for left, 1 for right; it also signs the recovery drift
    /// and the approach offset.
    /// </summary>
    int side = -1;
    const float RECOVERY_TIME = 1f;
    const float RECOVERY_MOVE_TIME = 0.05f;
    float recoveryTime = 0f;
    private Queue<int> inputQueue = new Queue<int>();
    public Queue<int> moveQueue = new Queue<int>();
    SkeletonAnimation skeAni;
    private Spine.Bone hipBone;
    private  PlayerAnimation playerAni;
    EnemyBase markedEnemy = null;
    float currentAttackAnimationRange;
    [SerializeField]
    Transform attackTarget;
    [Header ("Shadown")]
    [SerializeField]
    private GameObject shadowGo;
    [SerializeField]
    [SpineBone]
    private string shadowFollowBone;
    public Transform hipTmp;
    private float OriginY;
    

    //Awake /////////////////////
    void Awake () {
        Instance = this;
        skeAni = GetComponent<SkeletonAnimation> ();
        hipBone = skeAni.Skeleton.FindBone("body");
        playerSkin = GetComponent<PlayerSkin>();
        playerAni = GetComponent<PlayerAnimation>();

        InputManager.OnTapClicked += InputManager_OnTapClicked;
        PlayerAnimation.OnAttackComplete += PlayerAnimation_OnAttackComplete;

        OriginY = transform.position.y;
    }

    void PlayerAnimation_OnAttackComplete() {
        Debug.Log("Player attack Complete");
    }

    void InputManager_OnTapClicked(int side) {
        // Taps are ignored while a GameManager exists and the game hasn't started; with no
        // GameManager every tap is queued.
        if (GameManager.Instance != null && !GameManager.Instance.IsGameStarted)
			return;
        inputQueue.Enqueue(side);
    }
    
    // Start
    void Start() {
        Setup(WeaponManager.Instance.CurrentWeapon);
        playerAni.PlayIdle();
    }

    // Update ..........................
    void Update () {
	    if (Input.GetKeyDown(KeyCode.LeftArrow) ) {
		    inputQueue.Enqueue (-1);
	    }
	    if (Input.GetKeyDown(KeyCode.RightArrow)) {
		    inputQueue.Enqueue (1);
	    }

        // Runs before the Dead check so the shadow keeps following the body during the death
        // animation.
        UpdateShadowAndHiptmpPos();
        if (state == PlayerState.Dead) {
			return;
		}
        switch(state) {
            case PlayerState.Idle:
            ProcessingInput();
            break;
            case PlayerState.Recovery:
            Debug.Log("PLAYER Recovery ");
            // Recovery pushes the player in the swing direction only during the first 0.05 s, e.g.
            // at MoveSpeed 100 and a 0.016 s frame that is 1.6 units per frame; after 1 s taps
            // made meanwhile are discarded so they don't fire at once.
            recoveryTime += Time.deltaTime;
            if (recoveryTime < RECOVERY_MOVE_TIME ) {
                float deltaMove = MoveSpeed * Time.deltaTime * side;
                transform.Translate(new Vector3(deltaMove, 0, 0));
            }
            if (recoveryTime > RECOVERY_TIME) {
                inputQueue.Clear();
                state = PlayerState.Idle;
            }
            break;
            case PlayerState.Attacking:
            Debug.Log("PLAYER ATTACKING ");
            if (markedEnemy) {
                // Heads for the enemy position captured when the attack began, shifted back toward
                // the player's side by the animation's reach, so the player stops at striking
                // distance instead of on the enemy.
                transform.position = Vector3.MoveTowards(transform.position, attackTarget.transform.position - new Vector3(side * currentAttackAnimationRange, 0, 0), MoveSpeed * Time.deltaTime);
                var distance = EnemyManager.DistanceToPlayer(markedEnemy);
                // Damage lands only once the live distance drops below the reach of the chosen
                // attack animation.
                if (distance < currentAttackAnimationRange) {
                    markedEnemy.TakeDamage();
                    state = PlayerState.Idle;
                }   
            }
            break;
            case PlayerState.Dead:
            break;
        }
    }

    void UpdateShadowAndHiptmpPos() {
        // The shadow follows only the bone's x and keeps its own height; hipTmp takes the full
        // world position.
        var bone = skeAni.skeleton.FindBone(shadowFollowBone);
        var worldPos = bone.GetWorldPosition(transform);
        var oldPos = shadowGo.transform.position;
        oldPos.x = worldPos.x;
        shadowGo.transform.position = oldPos;
        hipTmp.transform.position = worldPos;
    }

    // ProcessingInput
    void ProcessingInput() {
        // While the tutorial blocks taps, buffered input is dropped rather than kept for later.
        if (InGameTutorialController.Instance != null && !InGameTutorialController.Instance.CanTap) {
            inputQueue.Clear();
            return;
        }
        // PROCESSING INPUT
        if (inputQueue.Count < 1) return;
        if (state == PlayerState.Recovery || state == PlayerState.Dead) {
            return; 
        }
        // Only one queued input is consumed per Idle frame; the rest wait for later frames.
        side = inputQueue.Dequeue();
        if (InGameTutorialController.Instance != null) {
            // In the tutorial, a tap on the side not currently allowed is consumed and ignored.
            bool tapLeft = side != 1;
            if (tapLeft != InGameTutorialController.Instance.CanTapLeft) {
                return;
            }
        }
        markedEnemy = EnemyManager.Instance.GetFrontEnemy(side);
        if (markedEnemy && EnemyManager.DistanceToPlayer(markedEnemy) < AttackRange) {
            if (InGameTutorialController.Instance != null) {
                // On a tutorial hit, the remaining buffered taps are drained, keeping the last
                // side for the animation, and the time scale is reset to 1.
                while (inputQueue.Count > 0) {
                    side = inputQueue.Dequeue();
                }
                Time.timeScale = 1;
                InGameTutorialController.Instance.HideHands();
            }
            state = PlayerState.Attacking;
            // The returned reach is what the Attacking branch uses to place the approach point and
            // time the hit.
            currentAttackAnimationRange = playerAni.PlayAttack(side);
            attackTarget.position = markedEnemy.transform.position;
            markedEnemy.Trigger();
        }else {
            // A miss (no enemy, or out of range) still plays a swing, but it shakes the camera and
            // enters Recovery.
            CameraFollow.Instance.ShakeDead();
            state = PlayerState.Recovery;
            playerAni.PlayAttack(side);
            recoveryTime = 0;
        }
    }

    // Setup
    public void Setup(WeaponInfo weapon) {
        // For example, the default of 4 plus a weapon Range of 1.5 gives an AttackRange of 5.5.
        AttackRange = DefaultAttackRange + weapon.Range;
        playerAni.SetUp(WeaponManager.Instance.CurrentWeapon);
    }

    // Dead
    public void Dead(int dieSide) {
        // The guard makes the death animation, shake and sound happen once, but the
        // endless/continue notification below runs on every call.
        if (state != PlayerState.Dead) {
            state = PlayerState.Dead;
            playerAni.PlayDead(dieSide);

            CameraFollow.Instance.ShakeDead();
            CameraFollow.Instance.StopParallax();
            if (SoundManager.Instance)
            {
				SoundManager.Instance.PlayPlayerDead();
            }
        }
        
        if (Logic.IsEndLess) {
            Debug.Log("TRACE ====>> Logic.IsEndLess ");
            OnPlayerDeadInEndless();
        }else {
            Debug.Log("TRACE ====>> CheckLoseOrContinue ");
            GameManager.Instance.CheckLoseOrContinue();
        }
    }
    
    // ReSpawnForContinue
    public void ReSpawnForContinue () {
        Setup (WeaponManager.Instance.CurrentWeapon);
        // Fixed respawn point; the input queue is cleared so taps made before the death don't
        // fire.
        transform.position = new Vector3 (0, -2.29f, 0);
        playerAni.PlayIdle ();
        state = PlayerState.Idle;
        currentAttackAnimationRange = 0;
        inputQueue.Clear ();
    }

    void OnDestroy () {
        InputManager.OnTapClicked -= InputManager_OnTapClicked;
        PlayerAnimation.OnAttackComplete -= PlayerAnimation_OnAttackComplete;
    }
}
