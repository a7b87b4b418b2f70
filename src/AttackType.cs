/// <summary>
/// Same three names as AttackPositionType, but a distinct type, so converting between them needs a
/// cast.
/// </summary>
public enum AttackType
{
    Up,
    Down,
    Side
}
