/*
 * Runs a level's flow: Start either starts the tutorial at once or shows map selection, and
 * StartGame drops the player in, then unfreezes the ready animation whose Complete event begins
 * play. On completion it starts the tutorial wave, a normal level's waves, or the boss game on
 * every tenth level, enabling either Player or BossPlayer. Each EnemyDead event adds to the death
 * count and Soul; Win and GameOver mark the end, pay Soul times three coins and show their
 * dialogs, while the continue answer respawns player and enemies or ends the game.
 */
using DevOne.Patterns;
using DG.Tweening;
using Spine;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    [SerializeField]
    private Spine.Unity.SkeletonGraphic skeGraphicReady;
    [SerializeField]
    private BossSceneController bossSceneController;
    [SerializeField]
    private Player player;
    [SerializeField]
    private BossPlayer bossPlayer;
    public bool IsPause;
    public bool IsEnd;

    /// <summary>
    /// One soul per enemy death; Win and GameOver pay three coins each, so 12 souls give 36 coins.
    /// </summary>
    public int Soul;
    private int EnemyDeadCount;
    public bool IsGameStarted;

    public bool isBossScene;

    [SerializeField]
    public ContinueDialog continueDialog;

    private void Awake()
    {
        Instance = this;

        // Registered in Awake and removed only in OnDestroy, so deaths are counted even while this
        // component is disabled.
        this.RegisterListener(EventID.EnemyDead, OnEnemyDead);
    }

    private void Start()
    {
        if (InGameTutorialController.Instance != null)
        {
            Debug.Log("InGame Tutorial # null");
            skeGraphicReady.AnimationState.Complete += AnimationState_Complete;
            StartGame();
        }
        else
        {
            // New players get the map select dialog with true, and StartGame is not called here;
            // returning players start at once.
            if (GameInfo.IsNew.Value)
            {
                GameplayUI.Instance.ShowMapSelectDialog(true);
            }
            else
            {
                GameplayUI.Instance.ShowMapSelectDialog(false);
                StartGame();
            }
            skeGraphicReady.AnimationState.Complete += AnimationState_Complete;
        }
    }


    /// <param name="continued">if continued is true, then continue, else gameover</param>
    private void ContinueDialog_OnContinueCallBack(bool continued)
    {
        if (isBossScene)
        {
            return;
        }

        Debug.Log("Continue Call back at Normal Scene");

        // True respawns player and enemies; false passes 0.3 to GameOver instead of
        // GameInfo.TIME_DIALOG.
        if (continued)
        {
            Continue();
        }
        else
        {
            GameOver(0.3f);
        }
    }

    private void Continue()
    {
        player.ReSpawnForContinue();
        EnemyManager.Instance.ReSpawnForContinue();
    }

    private void AnimationState_Complete(TrackEntry trackEntry)
    {
        CameraFollow.Instance.StartFollow();

        if (InGameTutorialController.Instance != null)
        {
            Debug.Log("InGame Tutorial # null 2");
            IsGameStarted = true;

            FindObjectOfType<TopUIDrop>().Show();

            EnemyDeadCount = 0;

            player.enabled = true;
            bossPlayer.enabled = false;

            EnemyManager.Instance.CreateWaveTutorial();
        }
        else
        {
            // Levels 10, 20, 30 and so on are boss levels; level 7 loads Waves/Wave07 and spawns
            // its first wave.
            if (LevelManager.ChoiceLevel % 10 != 0)
            {
                // LoadWave must run before CreateWave, which reads waveConfig.
                EnemyManager.Instance.LoadWave(LevelManager.ChoiceLevel);
                EnemyManager.Instance.CreateWave();
                EnemyDeadCount = 0;

                player.enabled = true;
                bossPlayer.enabled = false;

                SoundManager.Instance.PlayEnemyBackgroundMusic();
            }
            else
            {
                SoundManager.Instance.PlayBossBackgroundMusic();

                player.enabled = false;
                bossPlayer.enabled = true;

                bossSceneController.StartBossGame();
            }
            isBossScene = LevelManager.ChoiceLevel % 10 == 0;

            // Subscribed only outside boss scenes, the same condition OnDestroy uses to
            // unsubscribe.
            if (!isBossScene)
            {
                continueDialog.OnContinueCallBack += ContinueDialog_OnContinueCallBack;
            }

            IsGameStarted = true;

            FindObjectOfType<TopUIDrop>().Show();
        }
    }

    public void StartGame()
    {
        // The player tweens to y -2.29 over 0.5 with a bounce; only then is the ready animation
        // unfrozen, and its completion drives AnimationState_Complete.
        player.transform.DOMoveY(-2.29f, 0.5f).SetEase(Ease.InBounce).Play().OnComplete(() =>
        {
            skeGraphicReady.freeze = false;
            SoundManager.Instance.PlayReadyGo();
        });
    }


    private void OnEnemyDead(object obj)
    {
        Debug.Log("Enemy Dead");

        EnemyDeadCount++;
        Soul++;

        // An equality test, so Win fires once, on the death that reaches EnemyManager.EnemyNumber.
        if (EnemyDeadCount == EnemyManager.Instance.EnemyNumber)
        {
            Win();
        }
    }

    /// <summary>
    /// When player dead, call this
    /// </summary>
    public void CheckLoseOrContinue()
    {
        if (continueDialog.CanUse)
        {
            Debug.Log("continueDialog CanUse");
            UtilTask.Schedule(this, () => continueDialog.Show(), 1.5f);
        }
        else
        {
            GameOver();
        }
    }

    private void GameOver(float time = GameInfo.TIME_DIALOG)
    {
        Debug.Log("GameOver ");

        IsEnd = true;
        int coin = Soul * 3;

        UtilTask.Schedule(this, () =>
        {
            SoundManager.Instance.PlayLoseGame();
            GameplayUI.Instance.ShowLoseDialog(coin);
        }, time);
    }

    public void Win()
    {
        IsEnd = true;
        int coin = Soul * 3;

        // Only winning the highest unlocked level unlocks the next: ChoiceLevel 5 with
        // CurrentLevel 5 raises it to 6, while replaying level 3 changes nothing.
        if (LevelManager.ChoiceLevel == LevelManager.CurrentLevel)
        {
            LevelManager.CurrentLevel++;
        }

        FacebookController.Instance.PostArcadeModeUnlock(LevelManager.CurrentLevel);

        UtilTask.Schedule(this, () =>
        {
            SoundManager.Instance.PlayWinGame();
            GameplayUI.Instance.ShowWinDialog(coin);
        }, GameInfo.TIME_DIALOG);
    }

    private void OnDestroy()
    {
        this.RemoveListener(EventID.EnemyDead, OnEnemyDead);
        if (!isBossScene && continueDialog != null)
        {
            continueDialog.OnContinueCallBack -= ContinueDialog_OnContinueCallBack;
        }
    }
}
