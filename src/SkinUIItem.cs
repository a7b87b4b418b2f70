/*
 * One row of the skin shop, showing a skin as locked, current or normal and handling preview,
 * purchase and selection. Clicking a locked skin previews it on the shop character, then opens
 * either the buy dialog or, when coins fall short, the check-money dialog. Confirming the buy
 * unlocks and selects the skin, and cancelling restores the current skin on the preview. A
 * tutorial row is filled from its serialized skin and gets no icon-button listener. Every row
 * redraws itself when the skin changes.
 */
using UnityEngine;
using UnityEngine.UI;
using DevOne.ADS;
using DevOne;

public class SkinUIItem : MonoBehaviour {
	[SerializeField]
	Text nameText;
	[SerializeField]
	Button mainButton;
	[SerializeField]
	Button stateButton;
	[SerializeField]
	Text descriptionText;
	[SerializeField]
	
	Image skinIconImage;
	SkinInfo skin;
	[SerializeField]
	Image stateImage;
	[SerializeField]
	Sprite lockStateSprite;
	[SerializeField]
	Sprite unlockStateSprite;
	[SerializeField]
	Sprite selectStateSprite;
	[SerializeField]
	bool isTutorial;
	[SerializeField]
	SkinInfo skinTutotiralInfo;
	[SerializeField]
	GameObject coinPricePanel;
	[SerializeField]
	Text  priceText;

	void Start()
	{
		// For rows built by SkinTab, SetUp has already run when this Start executes, so skin is
		// set by the time the handler is subscribed.
		SkinManager.OnSkinChanged += SkinManager_OnSkinChanged;
		
		stateButton.onClick.AddListener(OnStateButtonClicked);
		if(isTutorial){
			SetUp(skinTutotiralInfo);
			
		}
		else
			mainButton.onClick.AddListener(OnIconButtonClicked);
	}

	 void OnStateButtonClicked()
	{
		Debug.Log("OnStateButtonClicked");
		if(skin.IsLock)
		{
			Debug.Log("OnStateButtonClicked IsLock");

			// The locked skin is previewed first, so the player sees it while either dialog is
			// open.
			ShopSceneController.Instance.playerShop.SetSkin(skin);
			if(skin.Price > GameInfo.COIN.Value)
			{
				Debug.Log("NOT ENOUGH");
				// In this dialog, true switches the tab controller to the coin tab; false shows a
				// rewarded ad for coins.
				ShopSceneController.Instance.checkMoneyDialog.Show(skin.Price,(isBuyClick)=>{
					if(isBuyClick)
					{
						Debug.Log("BUY INAPP ");
						FindObjectOfType<TabShopController>().TapBuyGoldWhenCheckMoney();
					}
					else
					{
						Debug.Log("SHOW REWARD");
						AdsManager.Instance.ShowReward(AdsManager.RewardType.ForPlusCoin);
					}
				});
			}
			else
			{
				ShopSceneController.Instance.buyYesNoDialog.Show(skin.Price,(isBuyClick)=>{
					Debug.Log("=====>> isBuyClick " + isBuyClick);
					if(isBuyClick)
					{
						Debug.Log("=====>> isBuyClickBE");
						// Unlocking before setting CurrentSkin means rows redrawn on the change
						// already see this skin as unlocked.
						skin.IsLock = false;
						SkinManager.Instance.CurrentSkin = skin;
						FacebookController.Instance.LogPurchasedEvent(1,"SKIN",skin.name,"GOLD",skin.Price);
					}
					else
					{
						Debug.Log("=====>> ELSE isBuyClick");
						// Cancelling puts the equipped skin back on the preview.
						ShopSceneController.Instance.playerShop.SetSkin(SkinManager.Instance.CurrentSkin);
					}
				});
			}
		}
		else
		{
			Debug.Log("OnStateButtonClicked ELSE" );
			// An unlocked skin is assigned only when it is not already current.
			if(!skin.IsCurrent)
				SkinManager.Instance.CurrentSkin = skin;
		}
	}
	void OnIconButtonClicked()
	{
		Debug.Log("OnIconButtonClicked");
		if(isTutorial) return;
		if(skin.IsLock)
		{
			Debug.Log("OnIconButtonClicked#######################");
			ShopSceneController.Instance.playerShop.SetSkin(skin);
		}
		else if(!skin.IsCurrent)
			SkinManager.Instance.CurrentSkin = skin;
	}
	private void SkinManager_OnSkinChanged()
	{
		// The price panel shows only for locked skins. The lock check runs before the current
		// check, so a locked skin never shows as current.
		coinPricePanel.SetActive(skin.IsLock);
		if(skin.IsLock)
			ShowLock();
		else if(skin.IsCurrent)
			ShowCurrent();
		else
			ShowNormal();
	}
	public void SetUp(SkinInfo skin)
	{
		priceText.text = skin.Price.ToString();
		this.skin = skin ;

		coinPricePanel.SetActive(skin.IsLock);
		if(skin.IsLock)
			ShowLock();
		else if(skin.IsCurrent)
			ShowCurrent();
		else
			ShowNormal();
		DisplayInfo(skin);
		
	}

	void DisplayInfo(SkinInfo skinInfo)
	{
		nameText.text = skinInfo.DisplayName;
		descriptionText.text = skinInfo.Description;
	}
	/// <summary>
	/// Each Show method pairs an icon variant with a state sprite and recolours every text in the
	/// row.
	/// </summary>
	void ShowCurrent(){
		skinIconImage.sprite = skin.Icon_Select;
		stateImage.sprite = selectStateSprite;
		ShopSceneController.SetColorTexts(transform,ShopSceneController.Instance.unlockColor);
	}

	void ShowNormal()
	{
		skinIconImage.sprite = skin.Icon;
		stateImage.sprite = unlockStateSprite;
		ShopSceneController.SetColorTexts(transform,ShopSceneController.Instance.unlockColor);
	}

	void ShowLock()
	{
		skinIconImage.sprite = skin.Icon_Lock;
		stateImage.sprite = lockStateSprite;
		ShopSceneController.SetColorTexts(transform,ShopSceneController.Instance.lockColor);
	}

	void OnDestroy(){
		SkinManager.OnSkinChanged -= SkinManager_OnSkinChanged;
	}
}
