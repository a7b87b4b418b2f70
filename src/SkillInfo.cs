using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One skill of the shop: how many the player owns and its level are kept in PlayerPrefs. It unlocks at
/// UnlockLevel of the level map, and upgrades[i] is the upgrade from level i + 1.
/// </summary>
[CreateAssetMenu(fileName = "Skill", menuName = "JalbeTor/SkillInfo")]
public class SkillInfo : ScriptableObject
{
    public string SkillName;
    public string Description;
    public Sprite Icon;
    public Sprite DisalbeIcon;
    public int Price;
    public int UnlockLevel;
    [SerializeField] private List<UpgradeSkillInfo> upgrades;

    public int Number
    {
        get { return PlayerPrefs.GetInt("SkillInfo_Number_" + SkillName, 0); }
        set { PlayerPrefs.SetInt("SkillInfo_Number_" + SkillName, value); }
    }

    public int CurrentLevel
    {
        get { return PlayerPrefs.GetInt("SkillInfo_Level_" + SkillName, 1); }
        set { PlayerPrefs.SetInt("SkillInfo_Level_" + SkillName, value); }
    }

    public bool Islock
    {
        get { return LevelManager.CurrentLevel < UnlockLevel; }
    }

    public bool IsMaxedUpgrade
    {
        get { return CurrentLevel > upgrades.Count; }
    }

    public UpgradeSkillInfo GetNextUpgrade()
    {
        return upgrades[CurrentLevel - 1];
    }
}

[System.Serializable]
public class UpgradeSkillInfo
{
    public int Price;
}
