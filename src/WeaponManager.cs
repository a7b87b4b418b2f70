using System;
using System.Collections.Generic;
using DevOne.Patterns;
using UnityEngine;

/// <summary>
/// The weapons and the one the player uses, kept in PlayerPrefs by ID.
/// </summary>
public class WeaponManager : Singleton<WeaponManager>
{
    public static event Action OnCurrentWeaponChanged = delegate { };

    public List<WeaponInfo> weapons;

    public WeaponInfo CurrentWeapon
    {
        get
        {
            string id = PlayerPrefs.GetString("WeaponManager_CurrentWeapon", weapons[0].ID);
            return weapons.Find(w => w.ID == id);
        }
        set
        {
            PlayerPrefs.SetString("WeaponManager_CurrentWeapon", value.ID);
            OnCurrentWeaponChanged();
        }
    }

    public override void InitInAwake()
    {
    }
}
