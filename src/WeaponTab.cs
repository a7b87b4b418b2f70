/*
 * Fills the weapon list at Start by instantiating one row prefab per weapon from WeaponManager
 * under content and calling SetUp on each row.
 */
using UnityEngine;

public class WeaponTab : MonoBehaviour {
	[SerializeField]
	GameObject weaponItemUI;
	[SerializeField]
	Transform content;
	
	void Start () {
		DisplayItems();
	}

	void DisplayItems()
	{
		foreach(WeaponInfo weapon in WeaponManager.Instance.weapons)
		{
			GameObject itemUIGo = Instantiate(weaponItemUI,content,false);
			WeaponUIItem itemUI = itemUIGo.GetComponent<WeaponUIItem>();
			itemUI.SetUp(weapon);
		}
	}
}
