/*
 * Stores level progress in PlayerPrefs, and both values default to 1 when unset.
 */
using UnityEngine;

public class LevelManager
{
	public const int                   MaxLevel = 50;
	
	public static int				   CurrentLevel { get { return PlayerPrefs.GetInt("LevelManager_CurrentLevel", 1); } set
	{
            // Values above MaxLevel are ignored; for example, setting 51 keeps the stored level.
            if (value > MaxLevel)
                return;

            PlayerPrefs.SetInt("LevelManager_CurrentLevel", value);
	}
	}

	public static int                  ChoiceLevel { get { return PlayerPrefs.GetInt("LevelManager_ChoiceLevel", 1); }
        // Unlike CurrentLevel, this clamps: 60 is stored as 50.
        set {if (value > MaxLevel)
                value = MaxLevel;
            PlayerPrefs.SetInt("LevelManager_ChoiceLevel", value); }
    }
}
