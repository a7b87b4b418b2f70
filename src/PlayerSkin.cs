using Spine.Unity;
using UnityEngine;

/// <summary>
/// Puts the current skin of SkinManager on the player's skeleton.
/// </summary>
public class PlayerSkin : MonoBehaviour
{
    private void Start()
    {
        GetComponent<SkeletonAnimation>().Skeleton.SetSkin(SkinManager.Instance.CurrentSkin.SkinName);
    }
}
