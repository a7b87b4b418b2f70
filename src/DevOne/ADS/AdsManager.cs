/*
 * Chooses between two IAds providers for rewarded and full-screen ads, trying the AdMob one first
 * and the Unity one second. It rebroadcasts their reward results as static events tagged with the
 * RewardType passed to ShowReward. The first instance becomes a persistent singleton, and later
 * copies destroy themselves. Full-screen ads are gated by an ads-removed flag, by a 30 second gap
 * since the last ad of either kind, and by a stored show count that must exceed three.
 */
using UnityEngine;
using System;

namespace DevOne.ADS
{
    public class AdsManager : MonoBehaviour
    {
        public enum RewardType
	    {
            ForCoin,
            ForX2,
            ForContinue,
            ForPlusCoin,
	    }

        /// <summary>
        /// Set by the first Awake, and other scripts reach the manager through it.
        /// </summary>
        public static AdsManager Instance;
        public const float AllowShowFullTime = 30; 

        [SerializeField] private GameObject admobAdsGo;
        [SerializeField] private GameObject unityAdsGo;

        private IAds admobAds;
        private IAds unityAds;

        public static event Action<RewardType> OnRewarded = null;
        public static event Action OnRewardFail = null;

        /// <summary>
        /// Saved at show time and read when a provider later reports the reward, so a second
        /// ShowReward before that changes the type that gets reported.
        /// </summary>
        public RewardType currentRewardType;

        /// <summary>
        /// Starts above AllowShowFullTime so the gap check passes at launch. Update adds scaled
        /// delta time, which is 0 while an ad has paused the game.
        /// </summary>
        private float showFullTime = 60;

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                admobAds = admobAdsGo.GetComponent<IAds>();
                unityAds = unityAdsGo.GetComponent<IAds>();

                admobAds.OnRewarded += AdmobAds_OnRewarded;
                unityAds.OnRewarded += UnityAds_OnRewarded;

                admobAds.OnRewardFail += AdmobAds_OnRewardFail;
                unityAds.OnRewardFail += UnityAds_OnRewardFail;

                DontDestroyOnLoad(gameObject);
            }
            else if (Instance != this)
                Destroy(gameObject);
        }

        private void UnityAds_OnRewardFail()
        {
            if (OnRewardFail != null)
                OnRewardFail();
        }

        private void AdmobAds_OnRewardFail()
        {
            if (OnRewardFail != null)
                OnRewardFail();
        }

        private void Update()
        {
            showFullTime += Time.deltaTime;
        }

        public void ShowReward(RewardType type) 
        {
            currentRewardType = type;

            if (admobAds.IsRewardLoaded())
            {
                admobAds.ShowReward();
                // Resetting here also keeps a full-screen ad from following a rewarded one within
                // 30 seconds.
                showFullTime = 0;
            }
            else if (unityAds.IsRewardLoaded())
            {
                unityAds.ShowReward();
                showFullTime = 0;
            }
            else
            {
                Debug.LogWarning("No one reward Ads loaded");
            }
        }

        public void ShowFull()
        {
            if (GameInfo.AdsRemoved.Value) return;
            if (showFullTime < AllowShowFullTime)
                return;

            
            // Counted only after the time gate passes. The ad shows only once the incremented
            // count exceeds 3; for example, a count of 3 becomes 4 and the ad shows.
            GameInfo.AdsShowCount.Value++;
            if (GameInfo.AdsShowCount.Value <= 3)
                return;



            if (admobAds.IsFullLoaded())
            {
                admobAds.ShowFull();
                showFullTime = 0;
                Time.timeScale = 0;
            }
            else if (unityAds.IsFullLoaded())
            {
                unityAds.ShowFull();
                showFullTime = 0;
            }
            else
            {
                Debug.LogWarning("No one Full Ads loaded");
            }
        }

        private void UnityAds_OnRewarded()
        {
            if (OnRewarded != null)
                OnRewarded(currentRewardType);
        }

        private void AdmobAds_OnRewarded()
        {
            if (OnRewarded != null)
                OnRewarded(currentRewardType);
        }

        public void ShowTestReward()
	    {
            ShowReward(RewardType.ForCoin);
	    }

        public bool IsRewardLoaded()
	    {
            return admobAds.IsRewardLoaded() || unityAds.IsRewardLoaded();
	    }
    }
}
