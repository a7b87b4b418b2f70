/*
 * Runs the boss fight by linking the boss, the player, the wave UI and the continue dialog through
 * events. StartBossGame picks the boss and its health and subscribes to all of them. Once the boss
 * has appeared, the wave UI starts, and screen taps in Update are passed to it as a left or right
 * side. Completed input makes the player attack and failed input makes the boss attack. Each
 * finished attack loads a new wave until the boss or the player is out of health, and then a win,
 * lose or continue flow follows. AttackCorrect counts player attacks and sets the coin reward.
 */
using Spine.Unity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Spine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class BossSceneController : MonoBehaviour {

    #region Const variable
    #endregion


    #region Member variables
    [SerializeField]
    private BossPlayer player;
    [SerializeField]
    private WaveUI waveUI;
    [SerializeField]
    private GameObject bossUI;
    [SerializeField]
    private List<BossController> bosses;
    private bool isGameOver = false;
    private BossController currentBoss;
    /// <summary>
    /// Counts player attacks that finished while a boss was set; both the win and the lose coin
    /// rewards come from it.
    /// </summary>
    private int AttackCorrect;
    public bool isBossAppered = false;
    #endregion


    #region Public & Protected function
    #endregion


    #region Properties (Field)
    #endregion


    #region MonoBehaviour function
    public void StartBossGame() {
        // InitBoss must come first because it sets currentBoss, which the subscriptions below use.
        InitBoss();
        currentBoss.gameObject.SetActive(true);
        bossUI.gameObject.SetActive(true);

        currentBoss.AppearDone += BossAnimationController_AppearDone;
        currentBoss.OnAttackComplete += BossAnimationController_OnAttackComplete;
        currentBoss.StartAppear();
        // These events are static, so OnDestroy removes them again.
        WaveUI.OnInputFail += WaveUI_OnInputFail;
        WaveUI.OnInputComplete += WaveUI_OnInputComplete;
        BossPlayer.OnAttackComplete += BossPlayer_OnAttackComplete;
        currentBoss.OnDead += CurrentBoss_OnDead;
        GameManager.Instance.continueDialog.OnContinueCallBack += ContinueDialog_OnContinueCallBack;
    }

    private void ContinueDialog_OnContinueCallBack(bool continued)
    {
        // The continue dialog belongs to GameManager, so answers given outside the boss scene are
        // ignored here.
        if (!GameManager.Instance.isBossScene)
            return;

        if (continued)
        {
            ReSpawnToContinue();
        }   
        else
        {
            GameOver();
        }
    }

    public void InitBoss() {
        // With whole-number levels, levels 0–9 pick the first boss, 10–19 the second, 20–29 the
        // first again, and so on.
        bool isBoss1 = LevelManager.ChoiceLevel / 10 % 2 == 0;
        if (isBoss1) {
            currentBoss = bosses[0];
        } else {
            currentBoss = bosses[1];
        }
        // Health works out to about 30 plus the level, truncated; for example, level 12 gives 30 +
        // 2.4 × 5 = 42.
        int health = (int)(30 + ((LevelManager.ChoiceLevel / 5f) * 5));
        currentBoss.SetHealth(health);        
    }

    private void CurrentBoss_OnDead() {
        bossUI.gameObject.SetActive(false);
        ShowWin();

        currentBoss.AppearDone -= BossAnimationController_AppearDone;
        currentBoss.OnAttackComplete -= BossAnimationController_OnAttackComplete;
        currentBoss.OnDead -= CurrentBoss_OnDead;
        // Clearing currentBoss makes BossPlayer_OnAttackComplete stop loading waves after the win.
        currentBoss = null;
    }

    private void ShowWin() {
        // The next level is unlocked only when the furthest unlocked level is the one being
        // played.
        if (LevelManager.ChoiceLevel == LevelManager.CurrentLevel) {
            LevelManager.CurrentLevel++;
        }

        // For example, 4 correct attacks give (4 + 1) × 20 = 100 coins.
        int coin = (AttackCorrect + 1) * 20;

        UtilTask.Schedule(this, () => {
            GameplayUI.Instance.ShowWinDialog(coin);
            SoundManager.Instance.PlayWinGame();
        }, GameInfo.TIME_DIALOG);
    }

    private void BossAnimationController_OnAttackComplete() {
        // No new wave is loaded once the boss's attack has left the player with no health.
        if (player.Health <= 0) return;
        waveUI.LoadNewWave();
    }

    private void BossPlayer_OnAttackComplete() {
        if (currentBoss == null) return;
        AttackCorrect++;
        // A finished player attack on a boss with no health left ends the cycle without a new
        // wave.
        if (currentBoss.Health <= 0) {
            Debug.Log("WINNNNNNNNNN!");
            return;
        }
        waveUI.LoadNewWave();
    }

    private void WaveUI_OnInputComplete() {
        player.Attack();
        player.IdleAni();
    }

    private void WaveUI_OnInputFail() {
        // With 1 or less health left, the boss plays its end attack. The fight UI is then hidden
        // and, if the continue dialog can be used, it is shown after 1 second; otherwise the lose
        // dialog follows after TIME_DIALOG.
        bool isEnd = player.Health <= 1;
        currentBoss.Attack(isEnd);
        if (isEnd) {
            bossUI.gameObject.SetActive(false);
            if (!GameManager.Instance.continueDialog.CanUse)
            {
                ShowLose();
            }
            else
            {              
                UtilTask.Schedule(this, () => {
                    GameManager.Instance.continueDialog.Show();
                }, 1f);
            }
            
        }
    }

    private void ShowLose() {
        UtilTask.Schedule(this, () => {
            GameOver();
        }, GameInfo.TIME_DIALOG);
    }

    private void GameOver() {
        int coin = (AttackCorrect + 1) * 20;
        GameplayUI.Instance.ShowLoseDialog(coin);
        SoundManager.Instance.PlayLoseGame();
    }

    private void BossAnimationController_AppearDone() {
        UtilTask.Schedule(this, () => {
            isBossAppered = true;
            SoundManager.Instance.PlayWaveQuicklySound();
            waveUI.Run();
        }, 1.5f);
    }

    void Update() {
        // A new touch that starts on a UI element ends this frame's input handling.
        if (Input.touchCount > 0)
        if (Input.GetTouch(0).phase == TouchPhase.Began)
        {
            if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
            {
                Debug.Log("Touched the UI");
                return;
            }
        }

        if (isGameOver || !isBossAppered)
            return;
        if (Input.GetMouseButtonDown(0) && !UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject()) {          
            // A click on the left half of the screen gives side -1 and the right half gives 1.
            int side = Input.mousePosition.x < Screen.width / 2 ? -1 : 1;
            waveUI.PlayerInput(side);
        }
    }
    #endregion


    #region Void function  
    #endregion


    #region Bool function
    #endregion


    #region Protected & Private function
    /// <summary>
    /// Static events would otherwise keep calling into this destroyed controller.
    /// </summary>
    private void OnDestroy() {
        if (currentBoss != null) {
            currentBoss.AppearDone -= BossAnimationController_AppearDone;
            currentBoss.OnAttackComplete -= BossAnimationController_OnAttackComplete;
            currentBoss.OnDead -= CurrentBoss_OnDead;
        }

        WaveUI.OnInputFail -= WaveUI_OnInputFail;
        WaveUI.OnInputComplete -= WaveUI_OnInputComplete;
        BossPlayer.OnAttackComplete -= BossPlayer_OnAttackComplete;
        GameManager.Instance.continueDialog.OnContinueCallBack -= ContinueDialog_OnContinueCallBack;
    }

    internal void Win() {
    }

    /// <summary>
    /// After a continue, the player respawns, a fresh wave starts and the fight UI comes back.
    /// </summary>
    public void ReSpawnToContinue() {
        player.ReSpawn();
        waveUI.LoadNewWave();
        bossUI.gameObject.SetActive(true);
    }
    #endregion
}
