/*
 * One row of the skill shop. It shows a skill's icon, name, level, owned count and prices, and
 * spends coins to buy one more use or the next upgrade. Both button handlers change the shared
 * SkillInfo and then call Setup again to redraw the row, so Setup must have run once before any
 * click.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillUIItem : MonoBehaviour {

	[SerializeField]
	Image skillIconImage;
	[SerializeField]
	Text skillName;
	[SerializeField]
	Text lockAtLevelText;
	[SerializeField]
	Text descriptionText;
	[SerializeField]
	Text numberText;
	[SerializeField]
	Button upgradeButton;
	[SerializeField]
	Button buyButton;

	SkillInfo skill;
	void Awake()
	{
		upgradeButton.onClick.AddListener(OnUpgradeButtonClicked);
		buyButton.onClick.AddListener(OnBuyButtonClicked);
	}

	private void OnBuyButtonClicked()
	{
		// When coins fall short nothing is spent, but the row is still redrawn.
		if(GameInfo.COIN.Value >= skill.Price)
		{
			GameInfo.COIN.Value -= skill.Price;
			skill.Number ++;
		}
		Setup(skill);
	}

	private void OnUpgradeButtonClicked()
	{
		// Example: with 100 coins and a next upgrade costing 80, coins drop to 20 and CurrentLevel
		// rises by one.
		if(GameInfo.COIN.Value >= skill.GetNextUpgrade().Price)
		{
			GameInfo.COIN.Value -= skill.GetNextUpgrade().Price;
			skill.CurrentLevel ++;
		}
		Setup(skill);
	}

	public void Setup(SkillInfo skillInfo)
	{
		skill = skillInfo;
		descriptionText.text = skill.Description;
		skillIconImage.sprite = skill.Icon;
		buyButton.GetComponentInChildren<Text>().text = "Buy " + skill.Price.ToString();
		numberText.text = skill.Number.ToString();

		if(skillInfo.Islock)
		{
			upgradeButton.interactable = false;
			buyButton.interactable = false;
			lockAtLevelText.color = Color.red;
			lockAtLevelText.text = "(Requip level " + skill.UnlockLevel + " to unlock)";
			skillIconImage.sprite = skillInfo.DisalbeIcon;
			skillName.text = skillInfo.SkillName;
		}
		else
		{
			skillName.text = skillInfo.SkillName + " (l.v " + skillInfo.CurrentLevel + ")";
			lockAtLevelText.color = Color.green;
			lockAtLevelText.text = "(Unlocked)";
			skillIconImage.sprite = skillInfo.Icon;
			buyButton.interactable = true;
		}

		// The upgrade button is settled after the lock branch, so a maxed skill ends with it
		// disabled whatever its lock state.
		if(skill.IsMaxedUpgrade)
		{
			upgradeButton.interactable = false;
			upgradeButton.GetComponentInChildren<Text>().text = "Max Level";
		}
		else
		{
			UpgradeSkillInfo info = skill.GetNextUpgrade();
			upgradeButton.GetComponentInChildren<Text>().text = "Upgrade " + info.Price;
		}

		
	}
}
