/*
 * Drives a prize wheel screen. Start and each finished spin choose the button sprite from the spin
 * flag and whether a rewarded ad is loaded. A click either spins or shows a rewarded ad, and the
 * ad's reward handler turns spinning back on. A spin picks a random slice, rotates the wheel with
 * a relative DOTween tween, and on completion plays a sound, opens the gift dialog and resets the
 * button. IsRotating stops overlapping spins.
 */
using DevOne.ADS;

using DG.Tweening;

using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SpinController : MonoBehaviour
{
    [SerializeField] private Transform wheelTransform = null;
    [SerializeField] private Sprite CanSpinSprite;
    [SerializeField] private Sprite CantSpinSprite;
    [SerializeField] private Sprite VideoSpinSprite;
    [SerializeField] private Button spinButton;

    [SerializeField] private int RoundMin = 3;
    [SerializeField] private int RoundMax = 4;
    [SerializeField] private float DurationMin = 3f;
    [SerializeField] private float DurationMax = 5f;

    [Header("Load Items")]
    [SerializeField] private Transform wheelContent = default;
    [SerializeField] private SpinGiftDialog spinGiftDialog = default;
    [SerializeField] private List<SpinItem> wheelItems = new List<SpinItem>();

    private int currentIndex;
    /// <summary>
    /// There is no backing field here, so every read and write goes through GameInfo.CanSpin.Value.
    /// </summary>
    private bool CanSpin { get => GameInfo.CanSpin.Value; 
        set { 
            Debug.Log("SetSpin!!!!!!!!!!!!!!! : " + value);
            GameInfo.CanSpin.Value = value;
        } }

    /// <summary>
    /// This is true from the start of Spin until the tween completes, and it blocks both a second
    /// spin and showing an ad mid-spin.
    /// </summary>
    private bool IsRotating = false;

    private void Start()
    {
        SoundManager.Instance.PlaySpinBackgroundMusic();
        // The event is static, so the handler is removed again in OnDestroy to avoid calling into
        // a destroyed screen.
        AdsManager.OnRewarded += AdsManager_OnRewarded;
        if (CanSpin)
        {
            SetSpin();
        }
        else if(AdsManager.Instance.IsRewardLoaded() && CanSpin == false)
        {
            SetRewardSpin();
        }
        else
        {
            SetCantSpin();
        }

        spinButton.onClick.AddListener(OnSpinClick);
    }

    private void OnSpinClick()
    {
        if (CanSpin)
        {
            Spin();
        }
        else if(AdsManager.Instance.IsRewardLoaded() && CanSpin == false && !IsRotating)
        {
            AdsManager.Instance.ShowReward(AdsManager.RewardType.ForCoin);
        }
    }

    /// <summary>
    /// The reward type is ignored, so any rewarded ad re-enables spinning.
    /// </summary>
    private void AdsManager_OnRewarded(AdsManager.RewardType obj)
    {
        SetSpin();
    }

    void SetSpin()
    {
        spinButton.GetComponent<Image>().sprite = CanSpinSprite;
        CanSpin = true;
    }

    void SetCantSpin()
    {
        CanSpin = false;
        spinButton.GetComponent<Image>().sprite = CantSpinSprite;
    }

    void SetRewardSpin()
    {
        // Keeps the spin sprite when a spin is already allowed.
        if (CanSpin)
            return;
        spinButton.GetComponent<Image>().sprite = VideoSpinSprite;
    }
    private void Spin()
    {
        if (IsRotating)
            return;
        Debug.Log("Spin.");
        CanSpin = false;
        SoundManager.Instance.PlaySpinTachTachTach();
        IsRotating = true;
        // Resetting to identity first means the relative tween below ends at exactly the computed
        // angle.
        wheelTransform.localRotation = Quaternion.identity;
        float duration = UnityEngine.Random.Range(DurationMin, DurationMax);
        // The int overload of Random.Range excludes its max, so the defaults 3 and 4 always give 3
        // rounds.
        int round = UnityEngine.Random.Range(RoundMin, RoundMax);

        currentIndex = GetRandomItemIndex();
        Debug.Log("Current Index: " + currentIndex);

        RectTransform item = wheelItems[currentIndex].GetComponent<RectTransform>();
        // The wheel was just reset, so the item's z angle is its offset on the wheel. With 3
        // rounds and an angle of 45, final is 1080 - 45 = 1035, and the wheel ends at -45 degrees,
        // turning that item back to angle zero.
        float final = (round * 360 - item.eulerAngles.z);
        Vector3 targetAngle = new Vector3(0f, 0f, final);

        // FastBeyond360 keeps the full rounds instead of taking the shortest path, and SetRelative
        // adds the target to the current rotation.
        wheelTransform.DOLocalRotate(targetAngle, duration, RotateMode.FastBeyond360)
            .SetRelative()
            .Play()
            .OnComplete(() => OnRotateComplete());
    }

    private void OnRotateComplete()
    {
        IsRotating = false;

        if (wheelItems[currentIndex].Type == SpinItemType.Lucky)
        {
            SoundManager.Instance.PlayLuckyAgain();
        }
        else
        {
            SoundManager.Instance.PlayWinSpin();
        }

        spinGiftDialog.Show(wheelItems[currentIndex]);

        Debug.Log("spin: " + wheelItems[currentIndex].gameObject.name);

        // After a spin, the button shows the video sprite if an ad is ready, and the can't-spin
        // sprite otherwise.
        if (AdsManager.Instance.IsRewardLoaded())
        {
            SetRewardSpin();
        }
        else
        {
            SetCantSpin();
        }

    }
    /// <summary>
    /// Redraws while NoAds3Day comes up, but at most 10 draws, so it can still be returned. With 8
    /// slices, one of them NoAds3Day, that chance is (1/8)^10. wheelItems must not be empty.
    /// </summary>
    public int GetRandomItemIndex()
    {
        int count = 0;
        SpinItem item = null;
        int index = 0;
        do
        {
            index = UnityEngine.Random.Range(0, wheelItems.Count);
            item = wheelItems[index];
            count++;
        }
        while (item.Type == SpinItemType.NoAds3Day && count < 10);


        return index;
    }
    public void Back()
    {
        SceneManager.LoadScene("MainMenu");
    }

    private void OnDestroy()
    {
        AdsManager.OnRewarded -= AdsManager_OnRewarded;
    }
}
