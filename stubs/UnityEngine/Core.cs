// Stand-in for UnityEngine's small static services: Time, Input, Screen, Application, Debug, Random,
// and the attributes and enums that src/ names.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Time moves only when the host steps a frame. The screen size, system language and touch
    /// count are fixed values, not read from a device.
    /// </summary>
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float seconds)
        {
            frameCount++;
            unscaledDeltaTime = seconds;
            deltaTime = seconds * timeScale;
            time += deltaTime;
            unscaledTime += seconds;
        }

        internal static void Reset()
        {
            timeScale = 1; deltaTime = unscaledDeltaTime = time = unscaledTime = 0; frameCount = 0;
        }
    }

    public enum KeyCode { None, LeftArrow, RightArrow, Y }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public int fingerId;
    }

    /// <summary>What the player does in the coming frame, set by the host and cleared after it.</summary>
    public static class Input
    {
        static bool mouseDown;
        static KeyCode key;
        internal static bool pointerOverUI;

        public static Vector3 mousePosition { get; private set; }
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => new Touch();
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetKeyDown(KeyCode code) => code != KeyCode.None && key == code;
        /// <summary>
        /// Every axis reads 0 and no name is checked, while Unity throws for an axis that is not
        /// set up.
        /// </summary>
        public static float GetAxisRaw(string axis) => 0;

        /// <summary>The host: a tap on the play field (not on a UI element) at screen x.</summary>
        public static void Tap(float x)
        {
            mouseDown = true;
            mousePosition = new Vector3(x, Screen.height / 2f, 0);
            pointerOverUI = false;
        }

        public static void PressKey(KeyCode code) => key = code;

        internal static void Clear()
        {
            mouseDown = false; key = KeyCode.None; pointerOverUI = false;
        }
    }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
        public static bool fullScreen { get; set; }
    }

    public enum SystemLanguage { English, Vietnamese }

    public static class Application
    {
        public static SystemLanguage systemLanguage => SystemLanguage.English;

        public static void OpenURL(string url) => Engine.Print("[open url] " + url);

        public static void Quit()
        {
            Engine.Print("[quit]");
            PlayerPrefs.Save();
            Engine.QuitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print(message?.ToString());
        public static void LogWarning(object message) => Engine.Print("Warning: " + message);
        public static void LogError(object message) => Engine.Print("Error: " + message);
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) => rng = new System.Random(seed);
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        /// <summary>
        /// The result is always below max, while Unity's float Range can return max itself; the
        /// same holds for value and 1.
        /// </summary>
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
        public static float value => (float)rng.NextDouble();
    }

    public static class Mathf
    {
        public static float Clamp01(float v) => v < 0 ? 0 : v > 1 ? 1 : v;
        public static float Abs(float v) => Math.Abs(v);
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SpaceAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public enum RuntimeInitializeLoadType { AfterSceneLoad, BeforeSceneLoad }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public readonly RuntimeInitializeLoadType loadType;
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) { this.loadType = loadType; }
    }
}
