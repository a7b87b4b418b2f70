/*
 * Shows the player's Spine character in the shop and keeps its skin and looping idle animation in
 * step with the current skin and weapon. Start applies both and subscribes to the two static
 * change events. Each handler rereads the current value from its manager, and OnDestroy removes
 * both handlers.
 */
using UnityEngine;
using Spine.Unity;

public class PlayerShop : MonoBehaviour {
	[SerializeField]
	SkeletonGraphic skeGraphic;
	[SerializeField]
	SkeletonAnimation skeAni;
	[SerializeField]
	bool usingUI = false;
	// Use this for initialization
	void Start () {
		SetWeapon(WeaponManager.Instance.CurrentWeapon);

		WeaponManager.OnCurrentWeaponChanged += WeaponManager_OnCurrentWeaponChanged;

		SkinManager.OnSkinChanged += SkinManager_OnSkinChanged;

		SetSkin(SkinManager.Instance.CurrentSkin);
	}

	private void SkinManager_OnSkinChanged()
	{
		SetSkin(SkinManager.Instance.CurrentSkin);
	}

	private void WeaponManager_OnCurrentWeaponChanged()
	{
		SetWeapon(WeaponManager.Instance.CurrentWeapon);
	}

	public void SetSkin(SkinInfo skinInfo)
	{
		// usingUI picks which of the two serialized Spine components is driven, and the other one
		// is never touched.
		if(usingUI)
		{
			 skeGraphic.Skeleton.SetSkin(skinInfo.SkinName);
		}
		else
		{
			skeAni.Skeleton.SetSkin(skinInfo.SkinName);
		}
	}
	
	public void SetWeapon(WeaponInfo weaponInfo)
	{
		if(usingUI)
		{
			// Track 0 is replaced with the weapon's idle clip, set to loop.
			skeGraphic.AnimationState.SetAnimation(0,weaponInfo.Animations.Idle,true);	
		}
		else
		{
			skeAni.AnimationState.SetAnimation(0,weaponInfo.Animations.Idle,true);	
		}
	}

	void OnDestroy(){
		// The events are static, so without this they would keep calling this component after it
		// is destroyed.
		WeaponManager.OnCurrentWeaponChanged -= WeaponManager_OnCurrentWeaponChanged;
		SkinManager.OnSkinChanged -= SkinManager_OnSkinChanged;
	}
}
