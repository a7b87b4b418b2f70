// Stand-in for the Spine runtime (Spine, Spine.Unity, Spine.Unity.Modules): placeholder skeleton data from the host
// (for each animation a duration and its events); an AnimationState that advances with scaled time,
// raises Event as it passes an event's time and Complete at each end; bones, skin, flip and colour are kept.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    /// <summary>
    /// The data holds only what the host adds: each animation's length and its named events. Names
    /// it lacks get placeholders instead of the runtime's errors or nulls.
    /// </summary>
    public class SkeletonData
    {
        public float DefaultDuration = 0.5f;
        readonly Dictionary<string, Animation> animations = new Dictionary<string, Animation>();

        public SkeletonData Add(string name, float duration, params string[] eventsAtTimes)
        {
            var a = new Animation(name, duration);
            for (int i = 0; i + 1 < eventsAtTimes.Length; i += 2)
                a.events.Add(new KeyValuePair<float, string>(float.Parse(eventsAtTimes[i + 1], System.Globalization.CultureInfo.InvariantCulture), eventsAtTimes[i]));
            animations[name] = a;
            return this;
        }

        /// <summary>
        /// An unknown name plays as an eventless animation of DefaultDuration (0.5 s unless
        /// changed), while Spine's SetAnimation throws for a name the data lacks.
        /// </summary>
        internal Animation Find(string name) => animations.TryGetValue(name, out var a) ? a : new Animation(name, DefaultDuration);
    }

    public class Animation
    {
        public readonly string name;
        public readonly float duration;
        internal readonly List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>();
        public Animation(string name, float duration) { this.name = name; this.duration = duration; }
        public string Name => name;
    }

    public class EventData
    {
        public readonly string name;
        public EventData(string name) { this.name = name; }
        public string Name => name;
    }

    public class Event
    {
        public readonly EventData data;
        public Event(EventData data) { this.data = data; }
        public EventData Data => data;
    }

    public class TrackEntry
    {
        public Animation animation;
        public Animation Animation => animation;
        public bool Loop;
        public float TimeScale = 1;
        public float TrackTime;
        internal float Delay;
        internal TrackEntry Next;
        internal bool completed;
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);
        /// <summary>
        /// Only Complete and Event exist. The runtime's Start, Interrupt, End and Dispose are never
        /// raised, even when ClearTrack or a new SetAnimation drops an entry.
        /// </summary>
        public event TrackEntryDelegate Complete;
        public event TrackEntryEventDelegate Event;
        public float TimeScale = 1;
        readonly SkeletonData data;
        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public AnimationState(SkeletonData data) { this.data = data ?? new SkeletonData(); }

        public TrackEntry GetCurrent(int track) => tracks.TryGetValue(track, out var e) ? e : null;

        public TrackEntry SetAnimation(int track, string animationName, bool loop)
        {
            var e = new TrackEntry { animation = data.Find(animationName), Loop = loop };
            tracks[track] = e;
            return e;
        }

        public TrackEntry AddAnimation(int track, string animationName, bool loop, float delay)
        {
            var last = GetCurrent(track);
            if (last == null) return SetAnimation(track, animationName, loop);
            while (last.Next != null) last = last.Next;
            float d = last.animation.duration;
            if (delay <= 0 && d > 0) delay += last.Loop ? d * (1 + (int)(last.TrackTime / d)) : Math.Max(d, last.TrackTime);
            var e = new TrackEntry { animation = data.Find(animationName), Loop = loop, Delay = delay };
            last.Next = e;
            return e;
        }

        public void ClearTrack(int track) => tracks.Remove(track);

        public void Update(float delta)
        {
            foreach (int track in new List<int>(tracks.Keys)) UpdateTrack(track, delta * TimeScale);
        }

        void UpdateTrack(int track, float delta)
        {
            var e = GetCurrent(track);
            if (e == null) return;
            float from = e.TrackTime, to = from + delta * e.TimeScale, d = e.animation.duration;
            e.TrackTime = to;
            if (d <= 0) d = 0.0001f;
            int lastCycle = e.Loop ? (int)(to / d) : 0;
            for (int cycle = e.Loop ? (int)(from / d) : 0; cycle <= lastCycle; cycle++)
            {
                float start = cycle * d;
                if (cycle > 0 && from < start && start <= to && !Raise(track, e, null)) return;
                foreach (var ev in e.animation.events)
                {
                    float at = start + ev.Key;
                    if (from < at && at <= to || from == 0 && at == 0 && cycle == 0)
                        if (!Raise(track, e, new Event(new EventData(ev.Value)))) return;
                }
            }
            if (!e.Loop && !e.completed && to >= d)
            {
                e.completed = true;
                if (!Raise(track, e, null)) return;
            }
            if (e.Next != null && e.TrackTime >= e.Next.Delay) tracks[track] = e.Next;
        }

        /// <summary>Raises an event (or Complete when e is null); false when a handler replaced the entry.</summary>
        bool Raise(int track, TrackEntry entry, Event ev)
        {
            if (ev != null) Event?.Invoke(entry, ev);
            else Complete?.Invoke(entry);
            return GetCurrent(track) == entry;
        }
    }

    public class Bone
    {
        public float x, y;
        public void SetPosition(Vector2 position) { x = position.x; y = position.y; }
        /// <summary>
        /// Adds the bone's own x and y to the transform's position. It ignores the rotation, scale
        /// and parent bones that Spine's world position would include.
        /// </summary>
        public Vector3 GetWorldPosition(Transform transform) => transform.position + new Vector3(x, y, 0);
    }

    public class Skin
    {
        public readonly string Name;
        public Skin(string name) { Name = name; }
    }

    public class Skeleton
    {
        readonly Dictionary<string, Bone> bones = new Dictionary<string, Bone>();
        public bool flipX;
        public float r = 1, g = 1, b = 1, a = 1;
        public Skin Skin { get; private set; }

        public bool FlipX { get => flipX; set => flipX = value; }
        public float A { get => a; set => a = value; }

        public Bone FindBone(string boneName)
        {
            if (boneName == null) return null;
            // Any name gets a bone, made on first use, while Spine returns null for a bone the
            // skeleton lacks.
            if (!bones.TryGetValue(boneName, out var bone)) bones[boneName] = bone = new Bone();
            return bone;
        }

        public void SetSkin(string skinName) => Skin = new Skin(skinName);
        public void SetBonesToSetupPose() { foreach (var bone in bones.Values) bone.x = bone.y = 0; }
        public void SetColor(Color c) { r = c.r; g = c.g; b = c.b; a = c.a; }
        public Color GetColor() => new Color(r, g, b, a);
    }
}

namespace Spine.Unity
{
    [AttributeUsage(AttributeTargets.Field)] public class SpineAnimation : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class SpineEvent : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class SpineBone : Attribute { }

    public interface ISkeletonAnimation { }
    public delegate void UpdateBonesDelegate(ISkeletonAnimation animated);

    /// <summary>A skeleton in the world; the host hands in its placeholder data.</summary>
    public class SkeletonAnimation : MonoBehaviour, ISkeletonAnimation
    {
        public SkeletonData skeletonData;
        AnimationState animationState;
        Skeleton skel;
        public event UpdateBonesDelegate UpdateWorld;

        public AnimationState AnimationState => animationState ?? (animationState = new AnimationState(skeletonData));
        public AnimationState state => AnimationState;
        public Skeleton Skeleton => skel ?? (skel = new Skeleton());
        public Skeleton skeleton => Skeleton;

        internal override void AfterClone() { animationState = null; skel = null; UpdateWorld = null; }

        void Update()
        {
            AnimationState.Update(Time.deltaTime);
            UpdateWorld?.Invoke(this);
        }
    }

    /// <summary>A skeleton on the UI; it does not advance while frozen.</summary>
    public class SkeletonGraphic : MonoBehaviour
    {
        public SkeletonData skeletonData;
        public bool freeze;
        AnimationState animationState;
        Skeleton skel;

        public AnimationState AnimationState => animationState ?? (animationState = new AnimationState(skeletonData));
        public Skeleton Skeleton => skel ?? (skel = new Skeleton());

        internal override void AfterClone() { animationState = null; skel = null; }

        void Update()
        {
            if (!freeze) AnimationState.Update(Time.deltaTime);
        }
    }
}

namespace Spine.Unity.Modules
{
    public class SkeletonRagdoll2D : MonoBehaviour
    {
        public Rigidbody2D RootRigidbody { get; private set; }
        /// <summary>
        /// Adds or reuses one Rigidbody2D on this object, while the Spine ragdoll builds a body for
        /// each bone.
        /// </summary>
        public void Apply() => RootRigidbody = GetComponent<Rigidbody2D>() ?? gameObject.AddComponent<Rigidbody2D>();
    }
}
