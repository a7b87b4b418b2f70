/*
 * A ScriptableObject, created from the asset menu, that holds a wave's Number, Speed, Duration and
 * TimeIn values.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Wave", menuName = "JalbeTor/Wave")]
public class BossWave : ScriptableObject {
    public int Number;
    public int Speed;
    public float Duration;
    public float TimeIn = 1f;
}
