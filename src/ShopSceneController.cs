/*
 * Central object of the shop scene: item rows reach its dialogs, its player preview and its lock
 * and unlock colours through the static Instance set in Awake. It also handles the back button,
 * coin rewards from rewarded ads, and purchase requests routed by pack ID.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DevOne.ADS;
using DevOne;

public class ShopSceneController : MonoBehaviour
{
	public static ShopSceneController Instance;
	public BuyYesNoDialog buyYesNoDialog;
	public CheckMoneyDialog checkMoneyDialog;

	[SerializeField]
	Button backButton;
	public PlayerShop playerShop;
	bool isBackClicked;
	public Color lockColor = Color.gray;
	public Color unlockColor = Color.white;

	void Awake()
	{
		// Instance is overwritten on every Awake, so it points at the most recently woken
		// controller; rows must not read it before this has run.
		Instance = this;
		backButton.onClick.AddListener(OnBackButtonClicked);
		isBackClicked = false;
		AdsManager.OnRewarded += AdsManager_OnRewarded;
	}

	/// <summary>
	/// A rewarded ad of type ForPlusCoin adds 15 coins, here only: the shop's rows leave it to this.
	/// </summary>
	private void AdsManager_OnRewarded(AdsManager.RewardType obj)
	{
		if(obj == AdsManager.RewardType.ForPlusCoin)
		{
			GameInfo.COIN.Value += GameInfo.COIN_PLUS;		
		}
	}

	private void OnBackButtonClicked()
	{
		// The flag stops repeated clicks from starting several loads of MainMenu before the scene
		// changes.
		if(isBackClicked) return;
		isBackClicked = true;
		SceneManager.LoadScene("MainMenu");
	}

	public static void SetColorTexts(Transform parent,Color color)
	{
		// The true argument includes inactive children, so hidden texts are recoloured too.
		Text[] texts = parent.GetComponentsInChildren<Text>(true);
		foreach(Text t in texts)
		{
			t.color = color;
		}
	}

	public void BuyInApp(int inappID)
	{
		Debug.Log("BuyInApp inapp ID " + inappID);
		// ID 0 asks for a rewarded ad for coins; any other ID is passed to the in-app controller
		// as a pack ID.
		if(inappID == 0)
		{
			Debug.Log("SHOW REWARD");
			AdsManager.Instance.ShowReward(AdsManager.RewardType.ForPlusCoin);
		}
		else
		{
			InAppController.Instance.BuyPack(inappID);	
		}
	}

	void OnDestroy(){
		AdsManager.OnRewarded -= AdsManager_OnRewarded;
	}
}
