/*
 * Moves a Spine bone horizontally: Update adds input into X, and the skeleton's world-update
 * callback places the bone at (X, 0).
 */
using Spine;
using Spine.Unity;
using UnityEngine;

public class MoveBoneTest : MonoBehaviour
{
    [SpineBone]
    public string MoveBone;
    public SkeletonAnimation skeAni;
    public float X;
    private Bone bone;

    private void Start()
    {
        bone = skeAni.Skeleton.FindBone(MoveBone);
        skeAni.UpdateWorld += SkeAni_UpdateWorld;
    }

    private void SkeAni_UpdateWorld(ISkeletonAnimation animated)
    {
        bone.SetPosition(new Vector2(X, 0f));
    }

    private void Update()
    {
        // A held key gives a raw axis of ±1, so X moves one unit per second.
        X += Input.GetAxisRaw("Horizontal") * Time.deltaTime;
    }
}
