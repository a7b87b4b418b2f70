/*
 * Shows the continue offer. The coin button is enabled only when the player has Price coins, and
 * the video button only when a reward ad is loaded. Either path hides the dialog and raises
 * OnContinueCallBack. A coin continue pays at once, while a video continue waits for
 * AdsManager.OnRewarded with the ForContinue type while isWaitingReward is set. Level continues
 * are counted in useCount on this instance and endless ones in GameInfo by kind, so Show or
 * ShowEndless must set isEndless before any button is pressed.
 */
using System;
using DevOne.ADS;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Offers to go on after a death, paid with Price coins or a rewarded video. A level allows MaxUse continues; an
/// endless run allows MaxUse of each kind, counted in GameInfo so they last from one scene to the other.
/// OnContinueCallBack gets true for a continue and false for game over.
/// </summary>
public class ContinueDialog : MonoBehaviour
{
    /// <summary>
    /// It starts with an empty delegate, so raising it needs no null check.
    /// </summary>
    public event Action<bool> OnContinueCallBack = delegate { };

    [SerializeField] private Button coinButton;
    [SerializeField] private Button videoButton;
    [SerializeField] private Button noThanksButton;
    [SerializeField] private Text priceText;
    [SerializeField] private int Price = 100;
    [SerializeField] private int MaxUse = 1;

    private int useCount;
    private bool isEndless;
    private bool isWaitingReward;

    public bool CanUse
    {
        // This counts level continues only. With MaxUse 1, CanUse stays true until the first level
        // continue, then false for the rest of this dialog's life.
        get { return useCount < MaxUse; }
    }

    private void Awake()
    {
        coinButton.onClick.AddListener(OnCoinButtonClicked);
        videoButton.onClick.AddListener(OnVideoButtonClicked);
        noThanksButton.onClick.AddListener(OnNoThanksButtonClicked);
        AdsManager.OnRewarded += AdsManager_OnRewarded;
    }

    public bool CanUseEndless()
    {
        // This is true while either kind has uses left. For example, with MaxUse 1, one coin
        // continue used and none by video, it still gives true.
        return GameInfo.EndlessUseCoinCount.Value < MaxUse || GameInfo.EndlessUseAdsCount.Value < MaxUse;
    }

    public void Show()
    {
        isEndless = false;
        Open(GameInfo.COIN.Value >= Price, AdsManager.Instance.IsRewardLoaded());
    }

    public void ShowEndless()
    {
        isEndless = true;
        Open(GameInfo.EndlessUseCoinCount.Value < MaxUse && GameInfo.COIN.Value >= Price,
            GameInfo.EndlessUseAdsCount.Value < MaxUse && AdsManager.Instance.IsRewardLoaded());
    }

    private void Open(bool canPay, bool canWatch)
    {
        gameObject.SetActive(true);
        priceText.text = Price.ToString();
        coinButton.interactable = canPay;
        videoButton.interactable = canWatch;
    }

    private void OnCoinButtonClicked()
    {
        GameInfo.COIN.Value -= Price;
        if (isEndless)
        {
            GameInfo.EndlessUseCoinCount.Value++;
        }
        Continue();
    }

    private void OnVideoButtonClicked()
    {
        isWaitingReward = true;
        AdsManager.Instance.ShowReward(AdsManager.RewardType.ForContinue);
    }

    private void AdsManager_OnRewarded(AdsManager.RewardType type)
    {
        // Rewards for other purposes, or ones that arrive when this dialog did not start the
        // video, are ignored. Clearing the flag makes one reward grant one continue.
        if (type != AdsManager.RewardType.ForContinue || !isWaitingReward)
            return;
        isWaitingReward = false;
        if (isEndless)
        {
            GameInfo.EndlessUseAdsCount.Value++;
        }
        Continue();
    }

    private void Continue()
    {
        if (!isEndless)
        {
            useCount++;
        }
        gameObject.SetActive(false);
        OnContinueCallBack(true);
    }

    private void OnNoThanksButtonClicked()
    {
        gameObject.SetActive(false);
        OnContinueCallBack(false);
    }

    private void OnDestroy()
    {
        AdsManager.OnRewarded -= AdsManager_OnRewarded;
    }
}
