/*
 * Starts one looping Spine animation on track 0 at a chosen speed and start time, both applied
 * once in Start.
 */
using Spine.Unity;
using UnityEngine;

public class SpineTimeline : MonoBehaviour
{
    [Range(0, 1)]
    public float Timeline;
    public SkeletonAnimation skeAni;
    [Spine.Unity.SpineAnimation]
    public string Animation;
    public float TimeScale = 0.1f;
    void Start()
    {
        skeAni.state.TimeScale = TimeScale;
        // Timeline is used as seconds of track time, not as a fraction of the animation's length.
        skeAni.state.SetAnimation(0, Animation, true).TrackTime= Timeline;
    }
}
