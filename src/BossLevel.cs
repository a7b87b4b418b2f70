/*
 * Holds a list of boss waves as a ScriptableObject.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossLevel : ScriptableObject
{
    public List<BossWave> waves;
}
