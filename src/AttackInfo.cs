using UnityEngine;

/// <summary>
/// Serializable, so its fields can be edited in the Inspector inside other components.
/// </summary>
[System.Serializable]
public class AttackInfo
{
    public string Animation;
    public float Distance;          //custom distance
    public Vector2 Direction;       //custom direction

}
