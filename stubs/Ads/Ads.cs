// Stand-ins for the ad SDKs (GoogleMobileAds.Api and UnityEngine.Advertisements): an ad loads once asked for,
// shows for about a second of unscaled time and closes on a later frame; a rewarded one is watched to the end
// unless a test's own call makes it close early or not load.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class Reward : EventArgs
    {
        public string Type = "coins";
        public double Amount = 1;
    }

    public class BannerView { }

    public class InterstitialAd
    {
        bool loaded, shown;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdOpening;

        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) => loaded = !shown;
        public bool IsLoaded() => loaded;
        public void Destroy() => loaded = false;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            shown = true;
            Engine.Print("[ad] full-screen ad showing");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            SDKs.After(1f, () => { Engine.Print("[ad] full-screen ad closed"); OnAdClosed?.Invoke(this, EventArgs.Empty); });
        }
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; private set; } = new RewardBasedVideoAd();
        /// <summary>Test controls: no ad is served, or the player closes the ad before its end.</summary>
        public static bool NoFill, CloseEarly;
        bool loaded;

        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) => loaded = !NoFill;
        public bool IsLoaded() => loaded && !NoFill;

        public void Show()
        {
            if (!IsLoaded()) return;
            loaded = false;
            Engine.Print("[ad] rewarded video showing");
            SDKs.After(1f, () =>
            {
                if (!CloseEarly) { Engine.Print("[ad] rewarded video watched"); OnAdRewarded?.Invoke(this, new Reward()); }
                Engine.Print("[ad] rewarded video closed");
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            });
        }

        internal static void ResetForTests()
        {
            Instance = new RewardBasedVideoAd();
            NoFill = CloseEarly = false;
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>Test controls: no ad is served, or the player skips the video.</summary>
        public static bool NoFill, CloseEarly;
        static bool initialized, showing;

        public static void Initialize(string gameId) => initialized = true;
        public static bool IsReady(string placementId) => initialized && !showing && !NoFill;

        public static void Show(string placementId, ShowOptions options = null)
        {
            if (!IsReady(placementId)) return;
            showing = true;
            Engine.Print("[ad] " + placementId + " showing");
            SDKs.After(1f, () =>
            {
                showing = false;
                Engine.Print("[ad] " + placementId + " closed");
                options?.resultCallback?.Invoke(CloseEarly ? ShowResult.Skipped : ShowResult.Finished);
            });
        }

        internal static void ResetForTests() { initialized = showing = NoFill = CloseEarly = false; }
    }
}
