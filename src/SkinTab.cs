/*
 * Fills the skin list at Start by instantiating one row prefab per skin from SkinManager under
 * content and calling SetUp on each row.
 */
using UnityEngine;

public class SkinTab : MonoBehaviour {
	[SerializeField]
	GameObject skinItemUI;
	[SerializeField]
	Transform content;
	// Use this for initialization
	void Start () {
		DisplayItems();
	}

	void DisplayItems()
	{
		foreach(SkinInfo skin in SkinManager.Instance.skins)
		{
			GameObject itemUIGo = Instantiate(skinItemUI,content,false);
			SkinUIItem itemUI = itemUIGo.GetComponent<SkinUIItem>();
			itemUI.SetUp(skin);
		}
	}
}
