/*
 * Wraps Unity Ads behind IAds. Start initializes the SDK, the IsReady checks report whether each
 * placement can show, and the Show methods play a placement only when it is ready. Rewarded
 * results arrive later through a callback that raises OnRewarded or OnRewardFail.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

namespace DevOne.ADS
{
    public class UnityAdsController : MonoBehaviour, IAds
    {
        [SerializeField] private string gameIdAndroid;
        [SerializeField] private string gameIdIOs;
        [SerializeField]  string fullPlacementID  = "video";
        [SerializeField]  string videoPlacementID = "rewardedVideo";
        
        public event Action OnFullClosed;
        public event Action OnRewarded;
        public event Action OnRewardFail;

        /// <summary>
        /// Placements can only become ready after this initialization.
        /// </summary>
        void Start()
        {
            var gameId = "YOUR_UNITY_ADS_GAME_ID";
            Advertisement.Initialize(gameId);
        }

        private void TestIphoneX()
        {
            Screen.fullScreen = true;
        }

        public bool IsFullLoaded()
        {
            return Advertisement.IsReady(fullPlacementID);
        }

        public bool IsRewardLoaded()
        {
            return Advertisement.IsReady(videoPlacementID);
        }

        /// <summary>
        /// When the placement is not ready, the call is dropped without being queued.
        /// </summary>
        public void ShowFull()
        {
            if (Advertisement.IsReady(fullPlacementID))
            {
                Advertisement.Show(fullPlacementID);
            }
        }

        public void ShowReward()
        {
            if (Advertisement.IsReady(videoPlacementID))
            {
                // Only rewarded shows pass a result callback, so only they reach HandleShowResult.
                var options = new ShowOptions {resultCallback = HandleShowResult};
                Advertisement.Show(videoPlacementID, options);
            }
        }
        
        void HandleShowResult(ShowResult result)
        {
            // Finished grants the reward, while Skipped and Failed both count as a failed reward.
            // Each event is null-checked because it holds no delegate until something subscribes.
            switch (result) 
            {
                case ShowResult.Finished:
                    if (OnRewarded != null) OnRewarded();
                    break;
                case ShowResult.Skipped:
                    if (OnRewardFail != null) OnRewardFail();
                    break;
                case ShowResult.Failed:
                    if (OnRewardFail  != null) OnRewardFail();
                    break;
            }
        }
    }
}
