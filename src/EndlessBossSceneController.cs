/*
 * Runs the endless-mode boss fight, queuing bosses chosen from the wave count and fighting them
 * one at a time. A boss's appear animation leads to an input wave. Completed input makes the
 * player attack, failed input makes the boss attack, and each finished player attack loads another
 * wave while the boss lives. After the last boss dies the Endless scene reloads, and a player
 * death leads to the continue or lose dialog.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Spine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Spine.Unity;

public class EndlessBossSceneController : MonoBehaviour
{
    public List<BossController> bossControllers;
    [SerializeField] private BossPlayer bossPlayer;
    [SerializeField] private WaveUI waveUI;
    [SerializeField] private GameObject bossUI;
    private BossController currentBoss;
    private bool IsRun;
    [SerializeField] private EndlessDialog endlessDialog;
    [SerializeField] Text soulText;
    [SerializeField] ContinueDialog continueDialog;

    private Queue<BossController> bossQueue = new Queue<BossController>();

    private void Awake()
    {
        soulText.text = GameInfo.EndlessEnemyDeadNumber.Value.ToString();
        continueDialog.OnContinueCallBack += ContinueDialog_OnContinueCallBack;
    }

    private void ContinueDialog_OnContinueCallBack(bool continued)
    {
        if (continued)
        {
           ReSpawnForContinue();
        }
        else
        {
            GameOver();
        }
    }

    private void Start()
    {
        // The boss fight always starts with one heart, whatever health was serialized.
        bossPlayer.Health = 1;
        // These static handlers outlive the scene unless removed, which OnDestroy does.
        BossPlayer.OnAttackComplete += BossPlayer_OnAttackComplete;
        BossPlayer.OnBossPlayerDead += BossPlayer_OnBossPlayerDead;
        WaveUI.OnInputComplete += WaveUI_OnInputComplete;
        WaveUI.OnInputFail += WaveUI_OnInputFail;
        BossAddDesign();
        StartBossGame();
        SoundManager.Instance.PlayBossBackgroundMusic();
    }

    private void BossAddDesign()
    {
        int wave = GameInfo.EndlessWave.Value;
        // With BossWave at 15, wave 15 gives design 1 and the second boss, wave 30 gives 2 and the
        // first boss, and wave 75 or later gives more than 4, so both are queued.
        int design = wave / EndlessSceneController.BossWave;
        if( design >4 )
        {
            AddBoss(bossControllers[0]);
            AddBoss(bossControllers[1]);
        }
        else if(design % 2 == 0)
        {
            AddBoss(bossControllers[0]);
        }else
        {
            AddBoss(bossControllers[1]);
        }
    }

    private void BossPlayer_OnBossPlayerDead()
    {
        ProcessContinueAndLose();
    }

    public void AddBoss(BossController boss)
    {
        boss.DisplayAvatar();
        bossQueue.Enqueue(boss);
    }

    public void StartBossGame()
    {
        currentBoss = bossQueue.Dequeue();
        // Boss health grows with the wave: at wave 30 it is 30 + 15 plus a random 0 to 9, so 45 to
        // 54.
        currentBoss.SetHealth(30 + GameInfo.EndlessWave.Value/2 + UnityEngine.Random.Range(0,10));
        currentBoss.gameObject.SetActive(true);
        bossUI.gameObject.SetActive(true);
        // These handlers are attached when a boss starts and detached in CurrentBoss_OnDead, so
        // each boss carries them only while it is current.
        currentBoss.AppearDone+= BossAnimationController_AppearDone;
        currentBoss.OnAttackComplete += BossAnimationController_OnAttackComplete;
        currentBoss.StartAppear();
        currentBoss.OnDead += CurrentBoss_OnDead;
    }

    private void WaveUI_OnInputComplete()
    {
        bossPlayer.Attack();
    }

    private void CurrentBoss_OnDead()
    {
        GameInfo.EndlessBossDeadNumber.Value++;
        currentBoss.AppearDone -= BossAnimationController_AppearDone;
        currentBoss.OnAttackComplete -= BossAnimationController_OnAttackComplete;
        waveUI.Hide();
        currentBoss.OnDead -= CurrentBoss_OnDead;
        // StartBossGame dequeues, so it runs only when a boss is waiting; otherwise the enemy
        // scene loads after one second.
        if (bossQueue.Count >0)
        {
            StartBossGame();
        }
        else
        {
            Invoke("GoEnemyScene", 1f);
        }
    }

    void GoEnemyScene()
    {
        SceneManager.LoadScene("Endless");
    }

    private void BossAnimationController_OnAttackComplete()
    {
       
    }

    private void BossPlayer_OnAttackComplete()
    {
        Debug.Log("Boss: " + currentBoss.gameObject.name);
        Debug.Log( "isAppear: " + currentBoss.isAppeared);
        Debug.Log("isDead: " + currentBoss.isDead);
        // A new wave loads only while the boss is on screen and alive, so the killing blow does
        // not start another input round.
        if (currentBoss.isAppeared && !currentBoss.isDead)
        {
            Debug.Log("Load New Wave");
            waveUI.LoadNewWave();
        }
    }

    private void WaveUI_OnInputFail()
    {
        Debug.Log("Wave Input Fail");
        // The boss attack is told to stun when the player has one heart or fewer left.
        bool isStun = bossPlayer.Health <= 1;
        currentBoss.Attack(isStun);
    }

    void ProcessContinueAndLose() 
    {
        bossUI.gameObject.SetActive(false);
        if (continueDialog.CanUseEndless())
        {
            // The continue dialog shows after one second, while the lose dialog waits 3.8 seconds,
            // presumably leaving the death animation time to play.
            UtilTask.Schedule(this, () => {
                Debug.Log("Continue Dialog Show............");
                continueDialog.ShowEndless();
            }, 1);
        }
        else
        {
            UtilTask.Schedule(this, () => {
                GameOver();
            }, 3.8f);
        }
    }

    void ReSpawnForContinue()
    {
        bossPlayer.ReSpawn();
        bossUI.gameObject.SetActive(true);
        // A respawn starts the input wave directly, because no appear animation will trigger one.
        waveUI.LoadNewWave();
    }

    void GameOver()
    {
        SoundManager.Instance.PlayLoseGame();
        endlessDialog.Show();
    }

    private void BossAnimationController_AppearDone()
    {
        Debug.Log("BOSS APEAR DONE!");
        UtilTask.Schedule(this, () => {
            SoundManager.Instance.PlayWaveQuicklySound();
            waveUI.LoadNewWave();
        }, 1.5f);
    }

    void Update()
    {
        if (this.currentBoss == null) return;
        if (!this.currentBoss.isAppeared) return;

        // A touch that begins over UI returns early, so it is not also counted as a screen tap.
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                {
                    Debug.Log("Touched the UI");
                    return;
                }
            }
        }

        if (Input.GetMouseButtonDown(0))
        {
            if (EventSystem.current.IsPointerOverGameObject() == false)
            {
                int xScreen = (int)Input.mousePosition.x;
                // Taps left of centre send -1 and the rest send 1; on a 1080-wide screen, x = 539
                // gives -1 and x = 540 gives 1.
                int direction = xScreen < Screen.width / 2 ? -1 : 1;
                waveUI.PlayerInput(direction);
            }
        }
    }

    internal void Win()
    {
    }

    private void OnDestroy()
    {
        BossPlayer.OnAttackComplete -= BossPlayer_OnAttackComplete;
        BossPlayer.OnBossPlayerDead -= BossPlayer_OnBossPlayerDead;
        WaveUI.OnInputComplete -= WaveUI_OnInputComplete;
        WaveUI.OnInputFail -= WaveUI_OnInputFail;
        continueDialog.OnContinueCallBack -= ContinueDialog_OnContinueCallBack;
    }
}
