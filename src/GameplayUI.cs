/*
 * Scene-wide controller for gameplay screens, reachable through the static Instance set in Awake.
 * It shows the win, lose, pause and map-select dialogs, and loads the main menu, shop or gameplay
 * scene by name. A coin gain is shown as floating text, and the amount is added to GameInfo.COIN
 * only when the float finishes. The back button is hidden unless GameInfo.IsNew is true. The back
 * action is ignored while an unfinished tutorial is running.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class GameplayUI : MonoBehaviour
{
    /// <summary>
    /// Set by whichever instance ran Awake last, and null before any has.
    /// </summary>
    public static GameplayUI Instance;
    [SerializeField] SelectMapDialog selectMapDialog;
    [SerializeField] WinDialog winDialog;
    [SerializeField] LoseDialog loseDialog;
    [SerializeField] PauseDialog pauseDialog;
    [SerializeField] Button pauseButton;
    [SerializeField] Text coinEffectText;
    /// <summary>
    /// Cached so that each coin effect starts from the same point, even after earlier effects moved
    /// the text.
    /// </summary>
    Vector3 StartCoinEffectPos;

    [SerializeField] GameObject backButtonGo;


    public void ShowLoseDialog(int coin)
    {
        Debug.Log("Show Lose Dialog");
        loseDialog.Show(coin);
    }

    private void Awake()
    {
        Instance = this;
        pauseButton.onClick.AddListener(OnPauseButtonClicked);
        StartCoinEffectPos = coinEffectText.transform.position;
        coinEffectText.gameObject.SetActive(false);

        // Replays set IsNew to false before reloading, so the reloaded scene starts without the
        // back button.
        if (!GameInfo.IsNew.Value)
        {
            BackButtonOut();
        }

        backButtonGo.GetComponent<Button>().onClick.AddListener(OnBackButtonClick);
    }

    private void OnBackButtonClick()
    {
        // Back is blocked only while a tutorial controller exists and is unfinished. With no
        // controller, back always works.
        if (InGameTutorialController.Instance != null && !InGameTutorialController.Instance.IsTutorialed)
        {
            return;
        }
        SceneManager.LoadScene("MainMenu");
    }

    private void OnPauseButtonClicked()
    {

        pauseDialog.Show();
    }

    public void ShowMapSelectDialog(bool show)
    {
        selectMapDialog.gameObject.SetActive(show);
    }

    public void ShowWinDialog(int coin)
    {
        winDialog.Show(coin);    
    }

    public void GoShop()
    {
        Debug.Log("GoShop");
        SceneManager.LoadScene("Shop");
    }

    public void GoMainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public void AddCoinWithEffect(int Coin)
    {
        coinEffectText.gameObject.SetActive(true);
        coinEffectText.text = "+" + Coin;
        coinEffectText.transform.position = StartCoinEffectPos;
        // The move is relative: the text rises 20 units from its start in 0.4 seconds. The coin
        // total changes only when the move completes.
        coinEffectText.transform.DOMoveY(20, 0.4f).SetRelative().Play().OnComplete(() =>
        {
            GameInfo.COIN.Value += Coin;
            coinEffectText.gameObject.SetActive(false);
        });
    }

    public void BackButtonClick()
    {
        if (InGameTutorialController.Instance != null && !InGameTutorialController.Instance.IsTutorialed)
        {
            return;
        }
        SceneManager.LoadScene("MainMenu");
    }
    public void BackButtonOut()
    {
        backButtonGo.gameObject.SetActive(false);
    }

    public void ReplayClick()
    {
        // Time.timeScale carries over between scene loads, so it is set back to normal speed
        // before reloading.
        Time.timeScale = 1;
        GameInfo.IsNew.Value = false;
        SceneManager.LoadScene("GamePlay");
    }
}
