/// <summary>
/// Four parameterless void callbacks for level and wave start and end, all of which an implementer
/// must define.
/// </summary>
public interface ILevelSpawn
{
    void OnLevelStart();
    void OnLevelEnd();
    void OnWaveStart();
    void OnWaveEnd();
}
