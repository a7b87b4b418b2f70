/*
 * Switches between shop tabs: each button index selects the tab, button sprite and circle marker
 * at the same index, and only the selected set is shown as active. Index 3 is left out: its button
 * clicks are ignored, its circle marker is hidden in Awake, and ShowTab stops before reaching it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TabShopController : MonoBehaviour {

	public int currentIndex = 0;
	public List<GameObject> tabs;
	public List<Button> buttons;
	public List<Sprite> activeButtonImages;
	public List<Sprite> disableButtonImages;
    public List<GameObject> circleButtons;

	
	// Use this for initialization
	void Awake () {
		for(int i =0; i< buttons.Count;++i){
			var btn = buttons[i];
			// j copies the loop variable so each listener keeps its own index instead of the final
			// value of i.
			int j =i;
			btn.onClick.AddListener(()=>OnClick(j));	
		}
		ShowTab(currentIndex);
        circleButtons[3].SetActive(false);
	}
	
	void OnClick(int i)
	{
        if (i == 3)
            return;
		Debug.Log("OnClicked: " + i);
		currentIndex = i;
		ShowTab(currentIndex);
	}

	void ShowTab(int index){
		for(int i = 0; i < tabs.Count;++i){
            // Returning at 3 leaves tab 3 and any later tabs untouched; with four tabs, only tabs
            // 0 to 2 are switched.
            if (i == 3)
                return;
            if(index == i){
				tabs[i].SetActive(true);
				buttons[i].GetComponent<Image>().sprite = activeButtonImages[i];
                circleButtons[i].SetActive(true);
            }
			else{
                tabs[i].SetActive(false);
				buttons[i].GetComponent<Image>().sprite = disableButtonImages[i];
                circleButtons[i].SetActive(false);
            }
		}
	}

	public void TapTutorialSkin()
	{
		ShowTab(1);
	}

	/// <summary>
	/// Called from the check-money dialogs of the skin and weapon rows to show tab 2.
	/// </summary>
	public void TapBuyGoldWhenCheckMoney()
	{
		ShowTab(2);
	}
}
