/*
 * Looks up and caches the SkeletonAnimation component on the same GameObject during Awake.
 */
using UnityEngine;

public class TestAnimationThem : MonoBehaviour
{
    private Spine.Unity.SkeletonAnimation skeAni;
    private void Awake()
    {
        skeAni = GetComponent<Spine.Unity.SkeletonAnimation>();
    }
}
