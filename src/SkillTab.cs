/*
 * Fills the skill list at Start by instantiating one row prefab per skill from SkillManager under
 * content and handing each row its SkillInfo.
 */
using UnityEngine;

public class SkillTab : MonoBehaviour {
	[SerializeField]
	GameObject skillUIItemPrefab;
	[SerializeField]
	Transform content;
	// Use this for initialization
	void Start () {
		DisplayItems();
	}

	void DisplayItems()
	{
		foreach(SkillInfo skill in SkillManager.Instance.skills)
		{
			GameObject itemUIGo = Instantiate(skillUIItemPrefab,content,false);
			SkillUIItem itemUI = itemUIGo.GetComponent<SkillUIItem>();
			itemUI.Setup(skill);
		}
	}
}
