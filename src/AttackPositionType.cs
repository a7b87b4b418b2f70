/// <summary>
/// Names three directions, Up, Down and Side, numbered 0, 1 and 2 by default.
/// </summary>
public enum AttackPositionType
{
    Up,
    Down,
    Side
}
