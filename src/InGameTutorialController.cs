using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The first fight's tutorial: a hand on one side tells which side to tap, and only then can the player tap.
/// The last enemy's death finishes it (TutorialController.TutorialBuyInGame) and opens the tutorial dialog.
/// </summary>
public class InGameTutorialController : MonoBehaviour
{
    public static InGameTutorialController Instance;

    [SerializeField] private GameObject leftHand;
    [SerializeField] private GameObject rightHand;
    [SerializeField] private Text leftText;
    [SerializeField] private Text rightText;
    [SerializeField] private GameObject tutorialDialog;
    [SerializeField] private Button okButton;

    public bool CanTap { get; private set; }
    public bool CanTapLeft { get; private set; }

    public bool IsTutorialed
    {
        get { return TutorialController.Instance.IsTutorialed(TutorialController.TutorialBuyInGame); }
    }

    private void Awake()
    {
        Instance = this;
        HideHands();
        tutorialDialog.SetActive(false);
        okButton.onClick.AddListener(OnOkButtonClicked);
    }

    public void ShowHand(bool isLeft, string content)
    {
        leftHand.SetActive(isLeft);
        rightHand.SetActive(!isLeft);
        (isLeft ? leftText : rightText).text = content;
        CanTap = true;
        CanTapLeft = isLeft;
    }

    public void HideHands()
    {
        leftHand.SetActive(false);
        rightHand.SetActive(false);
        CanTap = false;
    }

    public void ShowTutorialDialog()
    {
        TutorialController.Instance.SetTutorial(TutorialController.TutorialBuyInGame);
        tutorialDialog.SetActive(true);
    }

    private void OnOkButtonClicked()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
