/*
 * Pauses gameplay by setting Time.timeScale to 0 when shown. Both Resume and Home set it back to
 * 1, so time-based updates are not left frozen after the dialog closes or the main menu loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PauseDialog : MonoBehaviour   {
	[SerializeField]
	private Button resumeButton;

	[SerializeField]
	private Button homeButton;

	[SerializeField]
	private Transform content;

	// Use this for initialization
	void Awake() {
		resumeButton.onClick.AddListener(OnResumeButtonClicked);
        homeButton.onClick.AddListener(HomeButtonClicked);
	}

    private void HomeButtonClicked()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("MainMenu");
    }

    void OnResumeButtonClicked () {
        Time.timeScale = 1;
		gameObject.SetActive(false);
	}

	public void Show ()
    {
       
        Time.timeScale = 0;
		gameObject.SetActive(true);
	}
 }
