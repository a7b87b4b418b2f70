// Stand-in for DOTween (DG.Tweening): tweens tick each frame in scaled time, take their start values on their
// first tick, and honour SetRelative, SetDelay, SetLoops(n, Yoyo) and OnComplete; easing is linear.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Tweens live in one static list that DOTween.Tick walks each frame, and a tween leaves it
    /// only when it ends or its target object is destroyed, because no Kill, Pause or Complete call
    /// exists here to stop one early.
    /// </summary>
    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InBounce, OutBounce, InOutBounce, OutBack }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public class Tween
    {
        internal Func<Vector3> get;
        internal Action<Vector3> set;
        internal UnityEngine.Object target;
        internal Vector3 start, end;
        internal float duration, delay, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool relative, started;
        internal TweenCallback onComplete;

        /// <summary>True when the tween is over.</summary>
        internal bool Tick(float dt)
        {
            if (!ReferenceEquals(target, null) && !target) return true;
            elapsed += dt;
            if (elapsed < delay) return false;
            if (!started)
            {
                started = true;
                start = get();
                if (relative) end = start + end;
            }
            float t = duration <= 0 ? loops : (elapsed - delay) / duration;
            bool over = t >= loops;
            if (over) t = loops;
            int cycle = (int)t;
            float frac = t - cycle;
            if (over) { cycle = loops - 1; frac = 1; }
            if (loopType == LoopType.Yoyo && cycle % 2 == 1) frac = 1 - frac;
            set(start + (end - start) * frac);
            if (over) onComplete?.Invoke();
            return over;
        }
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        static List<Tween> tweens = new List<Tween>();

        internal static Tweener Add(UnityEngine.Object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
        {
            var t = new Tweener { target = target, get = get, set = set, end = end, duration = duration };
            tweens.Add(t);
            return t;
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            Add(null, () => new Vector3(getter(), 0, 0), v => setter(v.x), new Vector3(endValue, 0, 0), duration);

        internal static void Tick(float dt)
        {
            foreach (var t in tweens.ToArray())
            {
                bool over = true;
                Engine.Guard(() => over = t.Tick(dt));
                if (over) tweens.Remove(t);
            }
        }

        internal static void Clear() => tweens = new List<Tween>();
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration) =>
            DOTween.Add(t, () => t.position, v => t.position = v, endValue, duration);

        public static Tweener DOMoveX(this Transform t, float endValue, float duration) =>
            DOTween.Add(t, () => t.position, v => t.position = new Vector3(v.x, t.position.y, t.position.z), new Vector3(endValue, 0, 0), duration);

        public static Tweener DOMoveY(this Transform t, float endValue, float duration) =>
            DOTween.Add(t, () => t.position, v => t.position = new Vector3(t.position.x, v.y, t.position.z), new Vector3(0, endValue, 0), duration);

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration) =>
            DOTween.Add(t, () => t.localPosition, v => t.localPosition = v, endValue, duration);

        public static Tweener DOScale(this Transform t, float endValue, float duration) =>
            DOTween.Add(t, () => t.localScale, v => t.localScale = v, new Vector3(endValue, endValue, endValue), duration);

        /// <summary>
        /// The mode is ignored, and each Euler angle moves straight from its start value to its end
        /// value. So 350 to 10 turns back 340 degrees, where RotateMode.Fast in DOTween would take
        /// the short 20.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            DOTween.Add(t, () => t.localEulerAngles, v => t.localEulerAngles = v, endValue, duration);

        public static Tweener DOFade(this Graphic g, float endValue, float duration) =>
            DOTween.Add(g, () => new Vector3(g.color.a, 0, 0), v => g.color = new Color(g.color.r, g.color.g, g.color.b, v.x), new Vector3(endValue, 0, 0), duration);
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween => t;
        /// <summary>
        /// SetLoops(-1) makes a DOTween tween loop for ever, but here it plays the tween once.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = Math.Max(1, loops); t.loopType = loopType; return t; }
        public static T SetRelative<T>(this T t) where T : Tween { t.relative = true; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T Play<T>(this T t) where T : Tween => t;
    }
}
