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
        // The StageNumber must sit under this dialog; Show runs at once and calls SetNumber on it,
        // so a missing child throws here.
        stageNumber = GetComponentInChildren<StageNumber>();
        Show();
    }

    private void OnPlayButtonClicked()
    {
    }

    private void Show()
    {
        descriptionText.text = "Description";
        // The displayed stage comes from LevelManager.ChoiceLevel as it stands when Awake runs.
        stageNumber.SetNumber(LevelManager.ChoiceLevel);
    }

    private void OnCloseButtonClicked()
    {
        // Closing only deactivates the dialog, so Awake and Show do not run again on reopening.
        gameObject.SetActive(false);
    }
}
