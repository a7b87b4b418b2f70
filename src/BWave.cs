/*
 * Holds per-wave tuning values as an asset created from the Unity asset menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "BWave", menuName = "JalbeTor/BWave")]
public class BWave : ScriptableObject
{
    public float moveSpeed;
    public bool haveXButton;
    public int MinNumber = 3;
    public int MaxNumber = 5;
    public int Health = 80;
}
