// Stand-in for the Unity player loop: the objects of the running game, their wake-up order,
// the frames (Start, Update, coroutines, Invoke, tweens, LateUpdate, destroys, scene loads) and the scene registry
// that the host (example/) fills with one builder per scene name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Behaviour> pendingStart = new List<Behaviour>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static List<GameObject> built;
        static string pendingScene;
        static int created, sceneHandle;
        static bool launched, remoteRaised;

        /// <summary>The host's scene builders, by scene name.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        /// <summary>Assets that Resources.LoadAll finds, by folder (the manager prefabs under "Managers").</summary>
        public static readonly Dictionary<string, List<Object>> ResourceFolders = new Dictionary<string, List<Object>>();
        /// <summary>Every line printed by Debug and the stand-ins, in order.</summary>
        public static readonly List<string> Log = new List<string>();
        public static bool QuitRequested { get; internal set; }
        public static string ActiveScene { get; private set; } = "";
        internal static int ActiveSceneHandle => sceneHandle;

        public static void Print(string line)
        {
            Log.Add(line);
            Console.WriteLine(line);
        }

        internal static void Error(string line) => Print(line);

        /// <summary>A fresh engine: every object gone (OnDestroy called), PlayerPrefs empty, time and input reset.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToList()) if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            objects.Clear(); pendingStart.Clear(); pendingDestroy.Clear(); Log.Clear();
            Scenes.Clear(); ResourceFolders.Clear();
            built = null; pendingScene = null; launched = false; remoteRaised = false; QuitRequested = false;
            ActiveScene = "";
            PlayerPrefs.Forget();
            Resources.Clear();
            RemoteSettings.Clear();
            Time.Reset();
            Input.Clear();
            Random.InitState(Environment.TickCount);
            DG.Tweening.DOTween.Clear();
            SDKs.Reset();
            SceneManagement.SceneManager.Clear();
        }

        /// <summary>Runs code that creates objects without waking them; they wake afterwards, ordered by [ScriptOrder].</summary>
        public static void Build(Action create)
        {
            var outer = built;
            built = new List<GameObject>();
            try { create(); }
            finally
            {
                var made = built;
                built = outer;
                if (outer != null) outer.AddRange(made);
                else WakeAll(made);
            }
        }

        /// <summary>Starts the game as the phone does: [RuntimeInitializeOnLoadMethod(BeforeSceneLoad)] methods, then the first scene.</summary>
        public static void Launch(string firstScene)
        {
            Build(() =>
            {
                string engine = typeof(Engine).Assembly.GetName().Name;
                foreach (var asm in AppDomain.CurrentDomain.GetAssemblies().Where(a => a.GetReferencedAssemblies().Any(r => r.Name == engine)))
                foreach (var type in SafeTypes(asm))
                foreach (var m in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    var attr = m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>();
                    // Only BeforeSceneLoad methods are run. Methods marked AfterSceneLoad, which
                    // is Unity's default, or with any other load type never run in this stub.
                    // Unity calls the AfterSceneLoad ones once the first scene has loaded.
                    if (attr != null && attr.loadType == RuntimeInitializeLoadType.BeforeSceneLoad) Guard(() => m.Invoke(null, null));
                }
            });
            launched = true;
            Load(firstScene, false);
        }

        static IEnumerable<Type> SafeTypes(Assembly asm)
        {
            try { return asm.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        /// <summary>An inert object for the host: it never wakes and Find does not see it; Instantiate makes live copies.</summary>
        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name);
            go.prefab = true;
            built?.Remove(go);
            return go;
        }

        internal static void Register(GameObject go)
        {
            go.order = created++;
            objects.Add(go);
            built?.Add(go);
        }

        internal static IEnumerable<GameObject> Live() => objects.Where(g => g.IsLive).ToList();

        internal static IEnumerable<T> FindAll<T>() where T : Object
        {
            foreach (var go in Live())
            {
                if (!go.activeInHierarchy) continue;
                if (go is T t) yield return t;
                foreach (var c in go.components.OfType<T>()) yield return c;
            }
        }

        // ---- lifecycle ----

        static int OrderOf(Component c)
        {
            var attr = c.GetType().GetCustomAttributes(true).FirstOrDefault(a => a.GetType().Name == "ScriptOrder");
            return attr == null ? 0 : (int)attr.GetType().GetField("order").GetValue(attr);
        }

        static void WakeAll(List<GameObject> made)
        {
            var comps = made.Where(g => g.IsLive).SelectMany(g => g.components.OfType<Behaviour>()).ToList();
            foreach (var b in comps.OrderBy(OrderOf).ToList())
                if (!b.destroyed && b.gameObject.IsLive && b.gameObject.activeInHierarchy) Wake(b);
        }

        internal static void Wake(Component c)
        {
            if (!(c is Behaviour b) || b.awoken || built != null) return;
            b.awoken = true;
            Call(b, "Awake");
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Enable(b);
        }

        internal static void Enable(Behaviour b)
        {
            Call(b, "OnEnable");
            if (!b.started && !pendingStart.Contains(b)) pendingStart.Add(b);
        }

        internal static void Activate(GameObject go)
        {
            if (built != null) return;
            foreach (var b in go.components.OfType<Behaviour>().ToList())
            {
                if (!go.activeInHierarchy) return;
                if (!b.awoken) Wake(b);
                else if (b.enabled) Enable(b);
            }
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var b in go.components.OfType<Behaviour>().ToList())
            {
                if (b is MonoBehaviour mb) mb.coroutines.Clear();
                if (b.awoken && b.enabled) Call(b, "OnDisable");
            }
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.selfActive) Deactivate(child.gameObject);
        }

        static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + "." + name;
            if (methods.TryGetValue(key, out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return methods[key] = m;
        }

        internal static object Call(Component c, string name)
        {
            var m = Method(c.GetType(), name);
            if (m == null) return null;
            object result = null;
            Guard(() => result = m.Invoke(c, null));
            return result;
        }

        /// <summary>An exception thrown by a script is printed as an error and the frame goes on, as in Unity.</summary>
        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Error(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
            }
        }

        // ---- frames ----

        /// <summary>One frame of the given real length (1/60 s by default).</summary>
        public static void Frame(float seconds = 1f / 60f)
        {
            Time.Advance(seconds);
            while (pendingStart.Count > 0)
            {
                var batch = pendingStart.ToList();
                pendingStart.Clear();
                foreach (var b in batch)
                {
                    if (b.destroyed || b.started || !b.enabled || !b.gameObject.activeInHierarchy) continue;
                    b.started = true;
                    var r = Call(b, "Start");
                    if (r is IEnumerator routine && b is MonoBehaviour mb) mb.StartCoroutine(routine);
                }
            }
            var running = Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>()).ToList();
            // No FixedUpdate is ever called in this stub, unlike Unity, whose loop calls it on
            // fixed time steps before Update.
            foreach (var b in running) if (Runs(b)) Call(b, "Update");
            foreach (var mb in running.OfType<MonoBehaviour>())
            {
                foreach (var c in mb.coroutines.ToList()) if (!Stopped(mb) && c.Ready()) c.Step();
                foreach (var inv in mb.invokes.ToList())
                    if (Time.time >= inv.Value && !mb.destroyed)
                    {
                        mb.invokes.Remove(inv);
                        // If the name has no parameterless method, the invoke is dropped silently
                        // here, while Unity logs an error for an Invoke it can't call.
                        var m = Method(mb.GetType(), inv.Key);
                        if (m != null) Guard(() => m.Invoke(mb, null));
                    }
            }
            DG.Tweening.DOTween.Tick(Time.deltaTime);
            SDKs.Tick();
            foreach (var b in running) if (Runs(b)) Call(b, "LateUpdate");
            foreach (var d in pendingDestroy.ToList())
                if (Time.time >= d.Value) { pendingDestroy.Remove(d); DestroyNow(d.Key); }
            if (pendingScene != null) { var s = pendingScene; pendingScene = null; LoadScene(s); }
            if (launched && !remoteRaised) { remoteRaised = true; RemoteSettings.RaiseUpdated(); }
            Input.Clear();
        }

        static bool Stopped(MonoBehaviour mb) => mb.destroyed || !mb.gameObject.activeInHierarchy;
        static bool Runs(Behaviour b) => !b.destroyed && b.awoken && b.enabled && b.started && b.gameObject.activeInHierarchy;

        // ---- destroy ----

        internal static void Destroy(Object obj, float delay)
        {
            if (Object.IsNull(obj)) return;
            pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy && go.IsLive) Deactivate(go);
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (var c in go.components.ToList()) DestroyComponent(c);
                go.destroyed = true;
                go.transform.parentTransform?.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b && b.awoken && b.enabled && c.gameObject.activeInHierarchy) Call(b, "OnDisable");
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is Behaviour b && b.awoken) Call(b, "OnDestroy");
            if (c is MonoBehaviour mb) mb.coroutines.Clear();
            c.destroyed = true;
        }

        // ---- scenes ----

        internal static void RequestScene(string name) => pendingScene = name;

        /// <summary>Loads a scene now: objects not kept by DontDestroyOnLoad go, the builder makes the new ones, then they wake.</summary>
        public static void LoadScene(string name) => Load(name, true);

        /// <summary>The first scene keeps what the BeforeSceneLoad methods made: it is part of that scene.</summary>
        static void Load(string name, bool unloadCurrent)
        {
            if (!Scenes.TryGetValue(name, out var builder))
            {
                Error("Scene '" + name + "' couldn't be loaded: the host has no builder for it.");
                return;
            }
            if (unloadCurrent)
                foreach (var go in Live().Where(g => g.transform.parent == null && !g.kept).ToList()) DestroyNow(go);
            pendingDestroy.RemoveAll(d => Object.IsNull(d.Key));
            ActiveScene = name;
            sceneHandle++;
            Print("[scene] " + name);
            Build(builder);
            SceneManagement.SceneManager.RaiseLoaded(name, sceneHandle);
        }

        // ---- instantiate ----

        internal static GameObject Clone(GameObject source, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = null;
            Build(() =>
            {
                copy = CloneTree(source, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
                foreach (var c in map.Values.OfType<Component>()) c.AfterClone();
                copy.name = source.name + "(Clone)";
                if (parent != null) copy.transform.SetParent(parent, false);
            });
            return copy;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { selfActive = source.selfActive };
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (var c in source.components.Skip(1))
            {
                var nc = (Component)Activator.CreateInstance(c.GetType());
                nc.gameObject = go;
                go.components.Add(nc);
                map[c] = nc;
            }
            foreach (var child in source.transform.children)
            {
                var cc = CloneTree(child.gameObject, map);
                cc.transform.parentTransform = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Transform ft)
            {
                var tt = (RectTransform)to;
                tt.localPosition = ft.localPosition; tt.localScale = ft.localScale; tt.localEulerAngles = ft.localEulerAngles;
                tt.sizeDelta = ((RectTransform)ft).sizeDelta;
                return;
            }
            for (var t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component) && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
            {
                // Every instance field is copied, private and non-serialized ones included.
                // Unity's Instantiate copies only serialized fields and leaves the rest of the
                // copy at its defaults.
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
            if (from is Behaviour fb) ((Behaviour)to).enabled = fb.enabled;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return o != null && map.TryGetValue(o, out var m) ? m : value;
            if (value is IList list && value.GetType().IsGenericType && !(value is Array))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            if (value is Array arr)
            {
                var copy = (Array)arr.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            // Other reference values are shared by the original and the copy, while Unity's
            // serializer gives the copy its own instances of serializable classes.
            return value;
        }
    }

    public sealed class Coroutine
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitingFor;
        float resumeAt;
        int lastFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Ready()
        {
            if (done || lastFrame == Time.frameCount) return false;
            switch (waitingFor)
            {
                case WaitForSeconds _: return Time.time >= resumeAt;
                case Coroutine c: return c.done;
                case WWW w: return w.isDone;
                // Any other yielded value, such as WaitUntil, WaitForEndOfFrame or
                // WaitForFixedUpdate, resumes on the next frame here. Unity waits for that
                // condition, for the end of the frame or for the next fixed step.
                default: return true;
            }
        }

        internal void Step()
        {
            lastFrame = Time.frameCount;
            while (stack.Count > 0)
            {
                var top = stack.Peek();
                bool more = false;
                Engine.Guard(() => more = top.MoveNext());
                if (!more) { stack.Pop(); continue; }
                waitingFor = top.Current;
                if (waitingFor is IEnumerator nested) { stack.Push(nested); continue; }
                if (waitingFor is WaitForSeconds w) resumeAt = Time.time + w.seconds;
                return;
            }
            done = true;
            owner.coroutines.Remove(this);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
