/// <summary>
/// Which mode the menu started: endless (true) or the level map (false).
/// </summary>
public static class Logic
{
    public static bool IsEndLess;
}
