/*
 * Runs the endless enemy scene: after the player drops in, waves are created one by one, each once
 * the enemy manager reports all enemies cleared. Each enemy kill raises the saved soul count shown
 * on screen. The saved wave counter decides when a multiple of BossWave loads the boss scene
 * instead, and the boss scene reloads this one after its bosses fall. A player death leads to the
 * continue dialog or the lose dialog.
 */
using DevOne;
using DevOne.Patterns;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EndlessSceneController : MonoBehaviour
{
    /// <summary>
    /// Every fifteenth wave is a boss wave, and the boss scene divides by this value to pick its
    /// bosses.
    /// </summary>
    public const int BossWave = 15;
    private Player player;
    private BossPlayer bossPlayer;
    private EnemyManager enemyManager;
    private BossSceneController bossSceneController;
    public Text waveText;
    [SerializeField] EndlessDialog endlessDialog;
    [SerializeField] ContinueDialog contineDialog;
    [SerializeField] Text soulText;
    public float WaitingEnemyTime = 0.8f;

    void Awake()
    {
        this.player = FindObjectOfType<Player>();
        this.bossPlayer = FindObjectOfType<BossPlayer>();
        this.enemyManager = FindObjectOfType<EnemyManager>();
        this.bossSceneController = FindObjectOfType<BossSceneController>();

        this.RegisterListener(EventID.EnemyDead, OnEnemyDead);
        player.OnPlayerDeadInEndless += Player_OnPlayerDeadInEndless;
        waveText.text = string.Empty;
        SoundManager.Instance.PlayEnemyBackgroundMusic();
        contineDialog.OnContinueCallBack += ContineDialog_OnContinueCallBack;
        soulText.text = GameInfo.EndlessEnemyDeadNumber.Value.ToString();
    }


    private void ContineDialog_OnContinueCallBack(bool continued)
    {
        if (continued)
        {
            player.ReSpawnForContinue();
            // On continue, enemies are reset at once and the same wave number is rebuilt after one
            // second without being incremented.
            enemyManager.StopAndResetEnemies();
            UtilTask.Schedule(this, () => {
                enemyManager.CreatEndlessWave(GameInfo.EndlessWave.Value);
            }, 1);
        }
        else
        {
            GameOver();
        }
    }

    private void Player_OnPlayerDeadInEndless()
    {
        Debug.Log("Game Over End less");
        if (contineDialog.CanUseEndless())
        {
            UtilTask.Schedule(this, () => {
                contineDialog.ShowEndless();
            }, 1);
        }
        else
        {
            UtilTask.Schedule(this, () => {
                GameOver();
            }, GameInfo.TIME_DIALOG);
        }
    }

    private void GameOver()
    {
        SoundManager.Instance.PlayLoseGame();
        endlessDialog.Show();
    }

    private void OnEnemyDead(object obj)
    {
        GameInfo.EndlessEnemyDeadNumber.Value++;
        soulText.text = GameInfo.EndlessEnemyDeadNumber.Value.ToString();
        
        // The next wave is created only after the last enemy dies, following a WaitingEnemyTime
        // delay.
        if (enemyManager.IsEnemyCleared())
        {
            Debug.LogWarning("Create Enemy");

            StartCoroutine(CreatWaveWithTime());
        }
    }

    void Start()
    {
        StartGame();
    }

    void StartGame()
    {
        this.player.transform.DOMoveY(-2.29f, 0.5f).SetEase(Ease.InBounce).Play().OnComplete(() =>
        {
            // Control passes to the normal player only after the drop-in tween completes.
            player.enabled = true;
            bossPlayer.enabled = false;
            CameraFollow.Instance.StartFollow();

            StartCoroutine(CreatWaveWithTime());
        });
    }

    IEnumerator CreatWaveWithTime()
    {
        yield return new WaitForSeconds(WaitingEnemyTime);
        CreateWave();
    }

    void CreateWave()
    {
        // The counter rises before the check, so from 14 the next call makes wave 15, a boss wave,
        // and the reload after the boss scene makes wave 16.
        GameInfo.EndlessWave.Value++;
        var isBossWave = GameInfo.EndlessWave.Value % BossWave == 0;
        this.player.enabled = !isBossWave;
        this.bossPlayer.enabled = isBossWave;
        if (isBossWave)
        {
            SceneManager.LoadScene("EndlessBoss");
            FacebookController.Instance.PostEndlessModeUnlock(GameInfo.EndlessWave.Value);
        }
        else
        {
            
            Debug.Log("Create Wave..........");
            waveText.text = "WAVE " + GameInfo.EndlessWave.Value;
            enemyManager.CreatEndlessWave(GameInfo.EndlessWave.Value);
        }
    }

    void OnDestroy()
    {
        this.RemoveListener(EventID.EnemyDead, OnEnemyDead);
        player.OnPlayerDeadInEndless -= Player_OnPlayerDeadInEndless;
        contineDialog.OnContinueCallBack -= ContineDialog_OnContinueCallBack;
    }
}
