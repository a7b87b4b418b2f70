/*
 * Numbers the level buttons under a grid for one page of ten levels and outlines the current
 * level's button in yellow.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class SelectMapItem : MonoBehaviour {
	[SerializeField]
	Transform levelGrid;
	public int StartLevel;
	[SerializeField]
	Transform growGo;
	Vector3 fixPosition = new Vector3(6,-12,0);

	void Awake()
	{
		growGo.gameObject.SetActive(false);

		for(int i = 0; i < levelGrid.childCount;++i){
			Transform itemT = levelGrid.GetChild(i);
			LevelUIItem item = itemT.GetComponent<LevelUIItem>();
			// Each page covers ten levels, counted from 1. With StartLevel 2, child 0 gets level
			// 21 and child 9 gets level 30.
			int level = StartLevel * 10 + i +1;
			item.Setup(level);
			if(level == LevelManager.CurrentLevel)
			{
				var outline = item.gameObject.AddComponent<Outline>();
				outline.effectColor = Color.yellow;
				outline.effectDistance = new Vector2(3,3);
			}
		}
	}
}
