using System;
using System.Collections.Generic;
using DevOne.Patterns;
using UnityEngine;

/// <summary>
/// The skins and the one the player wears, kept in PlayerPrefs by skin name.
/// </summary>
public class SkinManager : Singleton<SkinManager>
{
    public static event Action OnSkinChanged = delegate { };

    public List<SkinInfo> skins;

    public SkinInfo CurrentSkin
    {
        get
        {
            string skinName = PlayerPrefs.GetString("SkinManager_CurrentSkin", skins[0].SkinName);
            return skins.Find(s => s.SkinName == skinName);
        }
        set
        {
            PlayerPrefs.SetString("SkinManager_CurrentSkin", value.SkinName);
            OnSkinChanged();
        }
    }

    public override void InitInAwake()
    {
    }
}
