using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The endless game-over panel: the wave reached, the souls and the bosses of the run. Its replay button is wired in
/// the scene to EndlessUI.Replay; home returns to the menu.
/// </summary>
public class EndlessDialog : MonoBehaviour
{
    [SerializeField] private Text waveText;
    [SerializeField] private Text soulText;
    [SerializeField] private Text bossText;
    [SerializeField] private Button homeButton;

    private void Awake()
    {
        homeButton.onClick.AddListener(OnHomeButtonClicked);
    }

    public void Show()
    {
        gameObject.SetActive(true);
        waveText.text = "WAVE " + GameInfo.EndlessWave.Value;
        soulText.text = GameInfo.EndlessEnemyDeadNumber.Value.ToString();
        bossText.text = GameInfo.EndlessBossDeadNumber.Value.ToString();
    }

    private void OnHomeButtonClicked()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("MainMenu");
    }
}
