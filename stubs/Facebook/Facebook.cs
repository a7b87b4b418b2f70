// Stand-in for the Facebook SDK (Facebook.Unity): it initialises at once and records and prints the events it is sent.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class AppEventName
    {
        public const string AchievedLevel = "fb_mobile_level_achieved";
    }

    public static class AppEventParameterName
    {
        public const string ContentID = "fb_content_id";
        public const string Description = "fb_description";
        public const string Success = "fb_success";
    }

    public static class FB
    {
        /// <summary>What the game sent, one line an event.</summary>
        public static readonly List<string> Logged = new List<string>();
        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// onHideUnity is never called, though the Facebook SDK calls it whenever its own dialogs
        /// hide or reshow the game.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void ActivateApp() => Record("activate app");

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null) =>
            Record(logEvent + (valueToSum.HasValue ? " " + valueToSum.Value : "") + Describe(parameters));

        public static void LogPurchase(float logPurchase, string currency = null, Dictionary<string, object> parameters = null) =>
            Record("purchase " + logPurchase + " " + currency + Describe(parameters));

        static string Describe(Dictionary<string, object> parameters) =>
            parameters == null ? "" : " {" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}";

        static void Record(string line)
        {
            Logged.Add(line);
            Engine.Print("[facebook] " + line);
        }
    }
}
