using System;

namespace DevOne.ADS
{
    /// <summary>
    /// One ad network as AdsManager uses it: a full-screen ad and a rewarded video.
    /// </summary>
    public interface IAds
    {
        event Action OnFullClosed;
        event Action OnRewarded;
        event Action OnRewardFail;

        bool IsFullLoaded();
        bool IsRewardLoaded();
        void ShowFull();
        void ShowReward();
    }
}
