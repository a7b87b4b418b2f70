/*
 * One row of the weapon shop, working like the skin row. It shows a weapon as locked, current or
 * normal, previews locked weapons on the shop character, and sells them through the buy or
 * check-money dialog. Selecting or buying sets WeaponManager's current weapon, and every row
 * redraws itself from the change event it subscribes to in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using DevOne.ADS;
using DevOne;

public class WeaponUIItem : MonoBehaviour {
	[SerializeField]
	Text nameText;
	[SerializeField]
	Text rangeText;
	[SerializeField]
	Button mainButton;
	[SerializeField]
	Button stateButton;
	WeaponInfo weapon;
	[SerializeField]
	Image iconImage;
	[SerializeField]
	Image stateImage;
	[SerializeField]
	Sprite lockStateSprite;
	[SerializeField]
	Sprite unlockStateSprite;
	[SerializeField]
	Sprite selectStateSprite;
	[SerializeField]
	GameObject coinPricePanel;
	[SerializeField]
	Text  priceText;
	
	void Awake () {
		// Awake runs during Instantiate, so the handler is in place before WeaponTab calls SetUp.
		WeaponManager.OnCurrentWeaponChanged += WeaponManager_OnCurrentWeaponChanged;
		mainButton.onClick.AddListener(OnIconButtonClicked);
		stateButton.onClick.AddListener(OnStateButtonClicked);
	}

	void OnStateButtonClicked()
	{
		Debug.Log("OnStateButtonClicked 1");
		if(weapon.IsLock)
		{
			Debug.Log("OnStateButtonClicked 2");
			ShopSceneController.Instance.playerShop.SetWeapon(weapon);
			// The check-money dialog opens only when the price is strictly above the coins. For
			// example, a price of 50 with 50 coins goes to the buy dialog.
			if(weapon.Price > GameInfo.COIN.Value)
			{
				Debug.Log("NOT ENOUGH");
				// True switches the tab controller to the coin tab; false shows a rewarded ad for
				// coins.
				ShopSceneController.Instance.checkMoneyDialog.Show(weapon.Price,(isBuyClick)=>{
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
				ShopSceneController.Instance.buyYesNoDialog.Show(weapon.Price,(isBuyClick)=>{
					if(isBuyClick)
					{
						// Unlocking before setting CurrentWeapon means rows redrawn on the change
						// already see this weapon as unlocked.
						weapon.IsLock = false;
						WeaponManager.Instance.CurrentWeapon = weapon;
						Debug.Log("Unlock " + weapon.ID);
						FacebookController.Instance.LogPurchasedEvent(1,"Weapon",weapon.name,"GOLD",weapon.Price);
					}
					else
					{
						// Cancelling restores the equipped weapon's idle animation on the preview.
						ShopSceneController.Instance.playerShop.SetWeapon(WeaponManager.Instance.CurrentWeapon);
					}
				});
			}
		}
		else
		{
			// Unlike the skin row, an unlocked weapon is assigned even when it is already current.
			WeaponManager.Instance.CurrentWeapon = weapon;
		}
	}

	internal void SetUp(WeaponInfo weapon)
	{
		this.weapon = weapon;
		Debug.Log("Weapon Price: " + weapon.Price);
		priceText.text = weapon.Price.ToString();
		coinPricePanel.SetActive(weapon.IsLock);
		Debug.Log(weapon.ID + " - LOCK - " + weapon.IsLock);
		if(weapon.IsLock)
			ShowLock();
		else if(weapon.IsCurrent)
			ShowCurrent();
		else
			ShowNormal();
		SetupInfo(weapon);
	}
	
	void OnIconButtonClicked()
	{
		if(weapon.IsLock)
		{
			ShopSceneController.Instance.playerShop.SetWeapon(weapon);
		}
		else
		{
			WeaponManager.Instance.CurrentWeapon = weapon;
		}
	}
	void ShowCurrent(){
		iconImage.sprite = weapon.Icon_Current;
		stateImage.sprite = selectStateSprite;
		ShopSceneController.SetColorTexts(transform,ShopSceneController.Instance.unlockColor);
	}

	void ShowNormal()
	{
		iconImage.sprite = weapon.Icon;
		stateImage.sprite = unlockStateSprite;
		ShopSceneController.SetColorTexts(transform,ShopSceneController.Instance.unlockColor);
	}

	void ShowLock()
	{
		iconImage.sprite = weapon.Icon_Lock;
		stateImage.sprite = lockStateSprite;
		ShopSceneController.SetColorTexts(transform,ShopSceneController.Instance.lockColor);
	}

	private void WeaponManager_OnCurrentWeaponChanged()
	{
		coinPricePanel.SetActive(weapon.IsLock);
		// Here the current check comes first and compares IDs, while SetUp checks the lock first,
		// so a current weapon shows as current here even if it is locked.
		if(weapon.ID == WeaponManager.Instance.CurrentWeapon.ID)
		{
			ShowCurrent();
		}
		else if(weapon.IsLock){
			ShowLock();
		}
		else {
			ShowNormal();	
		}
	}

	private void SetupInfo(WeaponInfo wp)
	{
		nameText.text = wp.DisplayName;
		// Example: a Range of 3 reads "Range +3".
		rangeText.text = "Range +" + wp.Range;
	}

	void OnDestroy(){
		WeaponManager.OnCurrentWeaponChanged -= WeaponManager_OnCurrentWeaponChanged;
	}
}
