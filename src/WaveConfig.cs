using UnityEngine;

/// <summary>
/// The waves of one level: how many of each enemy a wave sends (min inclusive, max exclusive) and how many waves.
/// </summary>
[CreateAssetMenu(fileName = "Wave", menuName = "JalbeTor/WaveConfig")]
public class WaveConfig : ScriptableObject
{
    public int enemy01Min;
    public int enemy01Max;
    public int enemy02Min;
    public int enemy02Max;
    public int enemy03Min;
    public int enemy03Max;
    public int Max;
}
