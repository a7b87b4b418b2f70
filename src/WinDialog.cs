/*
 * Shows the screen that appears after a won level. Show credits the earned coins. Next advances
 * LevelManager.ChoiceLevel, reloads GamePlay and requests an interstitial, while Home and Shop
 * load their own scenes. A ForX2 rewarded ad credits the same amount again and disables its
 * button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DevOne.ADS;

public class WinDialog : MonoBehaviour {
	[SerializeField]
	private Button nextButton;

	[SerializeField]
	private Button x2CoinButton;

	[SerializeField]
	private Button homeButton;

	[SerializeField]
	private Button shopButton;
    [SerializeField]
    private Text coinText;

int coin;

	// Use this for initialization
	void Awake () {
		nextButton.onClick.AddListener(OnNextButtonClicked);
		x2CoinButton.onClick.AddListener(OnX2CoinButtonClicked);
		homeButton.onClick.AddListener(OnHomeClick);
		shopButton.onClick.AddListener(OnShopClick);
		AdsManager.OnRewarded += AdsManager_OnRewarded;

	}

	void Start()
	{
		// The button state is decided once, by whether a rewarded ad is loaded at start.
		x2CoinButton.interactable = AdsManager.Instance.IsRewardLoaded();
	}

	void OnHomeClick()
	{
		SceneManager.LoadScene("MainMenu");
	}

	void OnShopClick()
	{
SceneManager.LoadScene("Shop");
	}

	private void OnDestroy()
	{
		AdsManager.OnRewarded -= AdsManager_OnRewarded;
	}

	private void AdsManager_OnRewarded(AdsManager.RewardType obj)
	{
		if(obj == AdsManager.RewardType.ForX2)
		{
			// Show has already credited coin, so this doubles the total for the level.
			GameInfo.COIN.Value += coin;
			x2CoinButton.interactable = false;
		}
	}

	void OnNextButtonClicked () {
		GameInfo.IsNew.Value = false;
		// The level index is incremented before the scene load is requested.
		LevelManager.ChoiceLevel++;
		SceneManager.LoadScene("GamePlay");
		AdsManager.Instance.ShowFull();
	}

	void OnX2CoinButtonClicked()
	{
		AdsManager.Instance.ShowReward(AdsManager.RewardType.ForX2);
	}

	public void Show (int coin) {
		this.coin = coin;
		gameObject.SetActive(true);
		coinText.text = coin.ToString();
		GameInfo.COIN.Value += coin;
    }
}
