/*
 * Editor-creatable asset holding one in-app item's ID, coin reward and ad-removal flag.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "InAppInfo", menuName = "JalbeTor/InAppInfo", order = 0)]
public class InAppItemInfo : ScriptableObject
{
    public string ID;
    public int Coin;
    public bool RemoveAds;
}
