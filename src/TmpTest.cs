/*
 * Defines a MonoBehaviour whose Awake method is empty and does nothing.
 */
using UnityEngine;

public class TmpTest : MonoBehaviour
{
    private void Awake()
    {
    }
}
