/*
 * Opens the pause dialog from its button, and offers a replay that zeroes all endless-mode
 * progress counters and reloads the Endless scene.
 */
using UnityEngine;
using UnityEngine.UI;
using DevOne;
using DevOne.Patterns;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class EndlessUI : MonoBehaviour
{
    [SerializeField] private Button pauseButton;
    [SerializeField] private PauseDialog pauseDialog;

    private void Awake()
    {
        pauseButton.onClick.AddListener(OnPauseButtonClicked);
        
    }

    void OnPauseButtonClicked()
    {
        pauseDialog.Show();
    }

    public void Replay()
    {
        // Time.timeScale survives scene loads, so it is set back to 1 before reloading.
        Time.timeScale = 1;
        GameInfo.EndlessWave.Value = 0;
        GameInfo.EndlessEnemyDeadNumber.Value = 0;
        GameInfo.EndlessBossDeadNumber.Value = 0;
        GameInfo.EndlessUseCoinCount.Value = 0;
        GameInfo.EndlessUseAdsCount.Value = 0;
        SceneManager.LoadScene("Endless");
    }
}
