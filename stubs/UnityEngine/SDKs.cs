// Part of the engine stand-in: a clock in unscaled time that the ad SDK stand-ins use to close an ad on a later frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class SDKs
    {
        static readonly List<KeyValuePair<float, Action>> timers = new List<KeyValuePair<float, Action>>();

        internal static void After(float unscaledSeconds, Action action) =>
            timers.Add(new KeyValuePair<float, Action>(Time.unscaledTime + unscaledSeconds, action));

        internal static void Tick()
        {
            foreach (var t in timers.ToArray())
                if (Time.unscaledTime >= t.Key) { timers.Remove(t); Engine.Guard(t.Value); }
        }

        internal static void Reset()
        {
            timers.Clear();
            GoogleMobileAds.Api.RewardBasedVideoAd.ResetForTests();
            UnityEngine.Advertisements.Advertisement.ResetForTests();
            Facebook.Unity.FB.Logged.Clear();
            UnityEngine.Purchasing.UnityPurchasing.PayNextPurchase = false;
        }
    }
}
