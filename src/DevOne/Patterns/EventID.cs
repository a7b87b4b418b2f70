namespace DevOne.Patterns
{
    /// <summary>
    /// Events posted through the Dispatcher.
    /// </summary>
    public enum EventID
    {
        EnemyDead
    }
}
