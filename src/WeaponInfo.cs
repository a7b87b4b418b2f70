/*
 * Holds one weapon's shop data, animation names and trail bones. Its lock state is read from
 * PlayerPrefs under its ID and falls back to lockAtStart until IsLock is first set.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One weapon of the shop. Its lock state is kept in PlayerPrefs.
/// </summary>
[CreateAssetMenu(fileName = "Weapon", menuName = "JalbeTor/WeaponInfo")]
public class WeaponInfo : ScriptableObject
{
    public string ID;
    public string DisplayName;
    public int Price;
    public float Range;
    [SerializeField] private bool lockAtStart = true;

    public Sprite Icon;
    public Sprite Icon_Current;
    public Sprite Icon_Lock;

    public WeaponAnimation Animations;
    public BossAttackAnimation bossAttackAnimation;
    [SerializeField] private List<AudioClip> sounds;

    public bool UsingTrailder;
    [Spine.Unity.SpineBone] public string TrailPosition1;
    [Spine.Unity.SpineBone] public string TrailPosition2;

    public bool IsLock
    {
        // The state is stored as 1 or 0. With lockAtStart true and no saved key, the weapon reads
        // as locked.
        get { return PlayerPrefs.GetInt("WeaponInfo_IsLock_" + ID, lockAtStart ? 1 : 0) == 1; }
        set { PlayerPrefs.SetInt("WeaponInfo_IsLock_" + ID, value ? 1 : 0); }
    }

    public bool IsCurrent
    {
        // This compares IDs, so two assets that share an ID would both count as current.
        get { return WeaponManager.Instance.CurrentWeapon.ID == ID; }
    }

    public AudioClip GetSound()
    {
        return RandomUtil.GetARandomFromList(sounds);
    }
}
