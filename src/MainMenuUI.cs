/*
 * Drives the main menu. Each button leads to a scene load, guarded by isLoadingScene so that only
 * the first click starts one. Awake wires the buttons, applies test settings, hides the hot-sale
 * buttons on early analytics days and hooks the more-game feed, whose icon is downloaded and
 * passed to moreGameButton. The spin button is wired only in Start after one second, and OnDestroy
 * removes that listener and the static event subscription.
 */
using System;
using DevOne;
using DevOne.Patterns;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using DevOne.LocalAnalytic;
using Random = UnityEngine.Random;

[ScriptOrder(-100)]
public class MainMenuUI : MonoBehaviour
{
	/// <summary>
	/// Overwritten by each Awake, with no duplicate check.
	/// </summary>
	public static MainMenuUI Instance;

	[SerializeField] private Button endlessButton;
	[SerializeField] private Button arenaButton;
	[SerializeField] private Button shopButton;
	[SerializeField] private Button spinButton;
	[SerializeField] private GameObject loadingGo;

	/// <summary>
	/// Set once a load starts and never reset here, so later clicks on this menu do nothing.
	/// </summary>
	private bool  isLoadingScene;

	public bool   IsTest;
	public GameObject testGo;

	[Header("Sale Off")]
	public SaleOffDialog saleOffDialog;
	public List<GameObject> hotSaleButtonGos;
	public Text timeSaleButtonText;
	public Text timeSaleDialogText;
	public Button saleOffButton;
	public MoreGameButton moreGameButton;

	private void Awake()
	{
		Screen.fullScreen = true;
		Instance          = this;
		endlessButton.onClick.AddListener(DiMapClicked);
		arenaButton.onClick.AddListener(EndLessClicked);
		shopButton.onClick.AddListener(ShopButtonClicked);

		if (HaveCanSpin())
			spinButton.gameObject.SetActive(true);
		else
			spinButton.gameObject.SetActive(false);

		loadingGo.SetActive(false);

		// Test mode grants 100000 coins and sets the level to 28 on every Awake, overwriting saved
		// values.
		if (IsTest)
		{
			GameInfo.COIN.Value = 100000;
			LevelManager.CurrentLevel = 28;
		}

		testGo.SetActive(IsTest);

		// Feed data that arrived before this menu existed is used now; later arrivals come through
		// OnMoreGameLoaded.
		if (MoreGameController.Instance.HaveGameToShow())
		{
			StartCoroutine(LoadMoreGameImage(MoreGameController.Instance.GetRandomMoreGame()));
		}

		MoreGameController.OnMoreGameLoaded += MoreGameController_OnMoreGameLoaded;

		saleOffButton.onClick.AddListener(OnSaleOffClick);

		Debug.Log("AAAAAAAAAAAA LOGAPPDAY NHE " + LocalAnalytic.Instance.logAppDay);
		// Hot-sale buttons stay hidden until the analytics day counter reaches 2.
		if (LocalAnalytic.Instance.logAppDay < 2) {
			Debug.Log("AAAAAAAAAAAA LOGAPPDAY NHE RUN IF ");
			foreach (GameObject gameObject in this.hotSaleButtonGos)
			{
				gameObject.SetActive(false);
			}
		}
	}

	private void OnSaleOffClick()
	{
		SaleOffController.Instance.ShowCurrentDialog();
	}

	private void MoreGameController_OnMoreGameLoaded(MoreGameItem moreGameIcon)
	{
		StartCoroutine(LoadMoreGameImage(moreGameIcon));
	}

	IEnumerator LoadMoreGameImage(MoreGameItem moreGameItem)
	{
		WWW w = new WWW(moreGameItem.IconUrl);
		yield return w;

		// Only a successful download produces a sprite, which covers the whole texture and is
		// pivoted at its centre; on error, the button is left as it is.
		if (w.isDone && w.error == null)
		{
			Texture2D texture = w.texture;
			Sprite sprite     = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));

			moreGameButton.Show(sprite, moreGameItem.GameID);
		}
	}

	IEnumerator Start()
	{      
		SoundManager.Instance.PlayMenuBackgroundMusic();

		yield return new WaitForSeconds(1f);

		// Wiring is delayed by one second, so taps during that window do nothing.
		spinButton.onClick.AddListener(SpinButtonClicked);
	}

	void SpinButtonClicked()
	{
		if (!isLoadingScene)
		{
			SceneManager.LoadScene("LuckyWheel");
			isLoadingScene = true;
		}
	}

	private void DiMapClicked()
	{
		if (!isLoadingScene)
		{
			Logic.IsEndLess = false;
			GameInfo.IsNew.Value = true;
			loadingGo.SetActive(true);
			isLoadingScene = true;
			// Players who have not finished the in-game tutorial go to the tutorial scene instead,
			// and the adventure hint is hidden.
			SceneManager.LoadSceneAsync(TutorialController.Instance.IsTutorialed("Tutorial_InGameTuroial") ? "GamePlay" : "GamePlayTutorial");

			if (!TutorialController.Instance.IsTutorialed("Tutorial_InGameTuroial"))
				MainMenuTutorialController.Instance.HideAdventureTutorial();
		}
	}

	void EndLessClicked()
	{
		if (!isLoadingScene)
		{
			isLoadingScene = true;
			Logic.IsEndLess = true;
			SceneManager.LoadSceneAsync("Endless");
			loadingGo.SetActive(true);

			// The endless counters are reset for each new run.
			GameInfo.EndlessWave.Value            = 0;
			GameInfo.EndlessEnemyDeadNumber.Value = 0;
			GameInfo.EndlessBossDeadNumber.Value  = 0;
			GameInfo.EndlessUseCoinCount.Value    = 0;
			GameInfo.EndlessUseAdsCount.Value     = 0;
		}
	}

	void ShopButtonClicked()
	{
		if (!isLoadingScene)
		{
			FindObjectOfType<MainMenuTutorialController>().HideShopButtonTutorial();

			// The first visit goes to ShopTutorial until the shop tutorial flag is set.
			SceneManager.LoadSceneAsync(TutorialController.Instance.IsTutorialed("Tutorial_FirstShopButton") ? "Shop" : "ShopTutorial");

			if (!TutorialController.Instance.IsTutorialed("Tutorial_FirstShopButton"))
				MainMenuTutorialController.Instance.HideShopButtonTutorial();
			loadingGo.SetActive(true);
			isLoadingScene = true;
		}
	}

	bool HaveCanSpin()
	{
		return true;
	}

	void OnDestroy()
	{
		spinButton.onClick.RemoveListener(SpinButtonClicked);
		MoreGameController.OnMoreGameLoaded -= MoreGameController_OnMoreGameLoaded;
	}

	public void ClearCache()
	{
		// Wipes every PlayerPrefs key, including LevelManager progress.
		PlayerPrefs.DeleteAll();
	}

	public void UnlockAllLevelAndMoreCoin()
	{
		// MaxLevel passes CurrentLevel's guard, because only values above it are ignored.
		LevelManager.CurrentLevel = LevelManager.MaxLevel;
		GameInfo.COIN.Value += 1000000;
	}
}
