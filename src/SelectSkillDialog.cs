using UnityEngine;
using UnityEngine.UI;

public class SelectSkillDialog : MonoBehaviour
{
    [SerializeField] private Button closeButton;
    [SerializeField] private Button playButton;
    [SerializeField] private Text descriptionText;
    private StageNumber stageNumber;
    private void Awake()
    {
        closeButton.onClick.AddListener(OnCloseButtonClicked);
        playButton.onClick.AddListener(OnPlayButtonClicked);
        // The StageNumber must sit under this dialog; Show calls SetNumber on it each time the
        // dialog opens, so a missing child throws then.
        stageNumber = GetComponentInChildren<StageNumber>();
    }

    private void OnEnable()
    {
        Show();
    }

    private void OnPlayButtonClicked()
    {
    }

    private void Show()
    {
        descriptionText.text = "Description";
        // The displayed stage comes from LevelManager.ChoiceLevel as it stands when the dialog opens.
        stageNumber.SetNumber(LevelManager.ChoiceLevel);
    }

    private void OnCloseButtonClicked()
    {
        // Closing only deactivates the dialog; reopening runs Show again, not Awake.
        gameObject.SetActive(false);
    }
}
