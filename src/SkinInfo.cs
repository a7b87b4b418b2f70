using UnityEngine;

/// <summary>
/// One skin of the shop: SkinName is the skeleton's skin. Its lock state is kept in PlayerPrefs.
/// </summary>
[CreateAssetMenu(fileName = "Skin", menuName = "JalbeTor/SkinInfo")]
public class SkinInfo : ScriptableObject
{
    public string SkinName;
    public string DisplayName;
    public string Description;
    public int Price;
    [SerializeField] private bool lockAtStart = true;

    public Sprite Icon;
    public Sprite Icon_Select;
    public Sprite Icon_Lock;

    public bool IsLock
    {
        get { return PlayerPrefs.GetInt("SkinInfo_IsLock_" + SkinName, lockAtStart ? 1 : 0) == 1; }
        set { PlayerPrefs.SetInt("SkinInfo_IsLock_" + SkinName, value ? 1 : 0); }
    }

    public bool IsCurrent
    {
        get { return SkinManager.Instance.CurrentSkin.SkinName == SkinName; }
    }
}
