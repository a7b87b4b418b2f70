/*
 * Shows the screen that appears after a lost run. Show credits the earned coins at once. The
 * buttons restart the gameplay scene, open the main menu or the shop, or request a rewarded ad. A
 * reward of type ForX2 credits the same coin amount a second time. The ad subscription made in
 * Awake is removed in OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DevOne.ADS;
using DevOne.Patterns;

public class LoseDialog : MonoBehaviour
{
    [SerializeField]
    private Button refreshButton;

    [SerializeField]
    private Button moreCoinButton;

	[SerializeField]
	private Button homeButton;

	[SerializeField]
	private Button shopButton;

    [SerializeField]
    private Text coinText;

    public MoreGameButton moreGameButton;
    public MoreGameButton moreGameButton2;

    /// <summary>
    /// Amount passed to the last Show call; the rewarded-ad handler adds it again, so Show must run
    /// before a reward arrives.
    /// </summary>
    private int coin;
	
	void Awake ()
    {
        refreshButton.onClick.AddListener(OnRefreshButtonClicked);
        moreCoinButton.onClick.AddListener(X2CoinClicked);
		homeButton.onClick.AddListener(HomeClick);
		shopButton.onClick.AddListener(OnShopClick);
        AdsManager.OnRewarded += AdsManager_OnRewarded;
        Debug.Log("oooooooooooooo=>> Awake LOSEDIALOG");
        // Promo icons load only when the controller has data with at least two items; with zero or
        // one item both buttons are left untouched.
        if (MoreGameController.Instance.data != null) {
            if (MoreGameController.Instance.data.items.Count > 1) {
                StartCoroutine(LoadMoreGameImage(MoreGameController.Instance.data.items[0], moreGameButton));
                StartCoroutine(LoadMoreGameImage(MoreGameController.Instance.data.items[1], moreGameButton2));
            }
        }
	}

    /// <summary>
    /// Downloads the item's icon and builds a sprite covering the whole texture with a centered
    /// pivot, then hands it with the game ID to the button; on a download error nothing is shown.
    /// </summary>
    System.Collections.IEnumerator LoadMoreGameImage(MoreGameItem moreGameItem, MoreGameButton moreGameButton1) {
        WWW w = new WWW(moreGameItem.IconUrl);
        yield return w;
        if (w.isDone && w.error == null) {
            Texture2D texture = w.texture;
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            moreGameButton1.Show(sprite, moreGameItem.GameID);
        }
    }
	

	void Start () {
        // The double-coin button is enabled only if a rewarded ad is already loaded when the
        // dialog starts; it is not re-checked later.
        if (AdsManager.Instance.IsRewardLoaded())
        {
            moreCoinButton.interactable = true;
        }
        else
        {
            moreCoinButton.interactable = false;
        }
	}



	 
	void OnShopClick()
	{
        SceneManager.LoadScene("Shop");
	}

	void HomeClick ()
	{
        SceneManager.LoadScene("MainMenu");
	}

    private void AdsManager_OnRewarded(AdsManager.RewardType obj)
    {
        if (obj == AdsManager.RewardType.ForX2)
        {
            // Show has already added coin once, so this doubles the total, e.g. 30 shown gives 60
            // in all; disabling the button stops further requests from this dialog.
            GameInfo.COIN.Value += coin;
            moreCoinButton.interactable = false;
        }
    }

    void OnRefreshButtonClicked () {
        // Marks the session as not new before reloading GamePlay; the interstitial is requested
        // after LoadScene, whose scene switch takes effect later in the frame.
        GameInfo.IsNew.Value = false;
		SceneManager.LoadScene("GamePlay");
		AdsManager.Instance.ShowFull();
	}

    void X2CoinClicked () {
        AdsManager.Instance.ShowReward(AdsManager.RewardType.ForX2);
    }

    public void Show(int Coin) {
        Debug.Log("SHOoooooooooow Lose Dialog");
        coin = Coin;
        gameObject.SetActive(true);
        coinText.text = Coin.ToString();
        // Credits the base reward immediately, whether or not an ad is watched later.
        GameInfo.COIN.Value += coin;
        
	}

	private void OnDestroy()
	{
        AdsManager.OnRewarded -= AdsManager_OnRewarded;
	}


}
