/*
 * Wraps Google Mobile Ads interstitial and rewarded video behind IAds, using the Android IDs from
 * the Inspector. Start loads one ad of each kind. Showing an ad pauses the game with
 * Time.timeScale 0, and each close sets it back to 1 and loads the next ad. Closing a rewarded
 * video raises OnRewardFail unless OnAdRewarded fired since the last ShowReward.
 */
using UnityEngine;
using GoogleMobileAds.Api;

namespace DevOne.ADS
{
    public class AdmobAdsController : MonoBehaviour, IAds
    {
        [Header("Android ID")]
        [SerializeField] private string androidAppID;
        [SerializeField] private string androidBannerID;
        [SerializeField] private string androidFullID;
        [SerializeField] private string androidRewardID;
        [Space]
        [Header("Ios ID")]
        [SerializeField] private string iosAppID;
        [SerializeField] private string iosBannerID;
        [SerializeField] private string iosFullID;
        [SerializeField] private string iosRewardID;

        private string appID;
        private string bannerID;
        private string fullID;
        private string rewardID;

        private InterstitialAd interstitial;
        private BannerView bannerView;

        /// <summary>
        /// Assigned in Start, so IsRewardLoaded and ShowReward need Start to have run first.
        /// </summary>
        private RewardBasedVideoAd rewardBase;
        /// <summary>
        /// Set by the reward callback and read on close to decide whether the video ended without a
        /// reward.
        /// </summary>
        private bool isRewarded;
        /// <summary>
        /// Empty default handlers let OnFullClosed be raised without a null check.
        /// </summary>
        public event System.Action OnFullClosed = () => { };
        public event System.Action OnRewarded = () => { };
        public event System.Action OnRewardFail = () => { };
        private void Start()
        {
            appID = androidAppID;
            bannerID = androidBannerID;
            fullID = androidFullID;
            rewardID = androidRewardID;
            RequestInterstitial();

            // The SDK hands out one shared instance, so its handlers are attached once here rather
            // than on every load.
            rewardBase = RewardBasedVideoAd.Instance;
            rewardBase.OnAdClosed += RewardBase_OnAdClosed;
            rewardBase.OnAdRewarded += RewardBase_OnAdRewarded;

            RequestVideoReward();
        }

        private void Interstitial_OnAdOpening(object sender, System.EventArgs e)
        {
        }

        private void RewardBase_OnAdRewarded(object sender, Reward e)
        {
            isRewarded = true;
            if (OnRewarded != null)
                OnRewarded();
        }

        private void RewardBase_OnAdClosed(object sender, System.EventArgs e)
        {
            Time.timeScale = 1;
            // Loading the next video here lets IsRewardLoaded turn true again.
            RequestVideoReward();
            if (OnRewardFail != null && !isRewarded)
                OnRewardFail();
        }

        private AdRequest CreateRequest()
        {
            return new AdRequest.Builder().Build();
        }

        private void RequestVideoReward()
        {
            rewardBase.LoadAd(CreateRequest(), rewardID);
        }

        private void RequestInterstitial()
        {
            // A fresh InterstitialAd is built for each load, since each closed one is destroyed.
            interstitial = new InterstitialAd(this.fullID);
            interstitial.OnAdClosed += Interstitial_OnAdClosed;
            interstitial.OnAdOpening += Interstitial_OnAdOpening;

            interstitial.LoadAd(CreateRequest());
        }

        private void Interstitial_OnAdClosed(object sender, System.EventArgs e)
        {
            Time.timeScale = 1;
            // Destroyed before RequestInterstitial overwrites the field, while it can still be
            // reached.
            this.interstitial.Destroy();
            RequestInterstitial();
            OnFullClosed();
        }

        public bool IsFullLoaded()
        {
            return this.interstitial.IsLoaded();
        }

        public bool IsRewardLoaded()
        {
            return rewardBase.IsLoaded();
        }

        public void ShowFull()
        {
            // With nothing loaded the call does nothing, and time keeps running.
            if (this.interstitial.IsLoaded())
            {
                Time.timeScale = 0;
                this.interstitial.Show();
            }
        }

        public void ShowReward()
        {
            if (rewardBase.IsLoaded())
            {
                Time.timeScale = 0;
                // Reset before showing so that a reward from an earlier video cannot hide this
                // video's failure.
                isRewarded = false;
                rewardBase.Show();
            }
        }
    }
}
