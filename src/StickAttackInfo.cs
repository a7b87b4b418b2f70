/// <summary>
/// One attack of an AnimationData, by the side it strikes from.
/// </summary>
[System.Serializable]
public class StickAttackInfo
{
    public AttackType attackType;
}
