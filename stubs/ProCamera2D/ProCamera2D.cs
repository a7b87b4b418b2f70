// Stand-in for ProCamera2D (Com.LuisPedroFonseca.ProCamera2D): the camera keeps its targets and counts its shakes.
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public enum EaseType { EaseInOut, EaseOut, EaseIn, Linear }

    public class ProCamera2D : MonoBehaviour
    {
        public readonly List<Transform> targets = new List<Transform>();
        /// <summary>
        /// Only stores the target: the camera never moves to follow it.
        /// </summary>
        public void AddCameraTarget(Transform target, float targetInfluenceH, float targetInfluenceV, float duration, Vector2 targetOffset) => targets.Add(target);
    }

    public class ProCamera2DShake : MonoBehaviour
    {
        public int shakes;
        public void Shake() => shakes++;
    }

    public class ProCamera2DParallax : MonoBehaviour { }
}
