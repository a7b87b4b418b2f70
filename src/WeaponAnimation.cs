using System.Collections.Generic;

/// <summary>
/// The player's animations with one weapon.
/// </summary>
[System.Serializable]
public class WeaponAnimation
{
    public string Idle;
    public List<string> Deads;
    public List<AttackInfo> Attacks;
    public AttackInfo UpAttack;
    public AttackInfo DownAttack;
}

/// <summary>
/// The player's animations with one weapon in a boss fight.
/// </summary>
[System.Serializable]
public class BossAttackAnimation
{
    public string attack_01;
    public string attack_02;
    public string attack_03;
    public string hit;
}
