/*
 * Drives one timed reward button. Each frame it subtracts today's in-game time from TimeForReward,
 * shows the countdown and sets the button sprite to one of three states: progressing, claimable or
 * claimed. A click in the claimable state adds Coin to GameInfo.COIN and saves a claimed flag in
 * PlayerPrefs. Start clears that flag when the day's app count is 1 and MainMenu is loading for
 * the first time.
 */
using DevOne.LocalAnalytic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class TimeRewardItem : MonoBehaviour
{
    /// <summary>
    /// Only Update sets this to true, and only once the timer has run out and the reward is
    /// unclaimed, so clicks before then are ignored.
    /// </summary>
    private bool canClamp;

    [SerializeField] private Button mButton;
    [SerializeField] private Text coinText;
    [SerializeField] private Text timeText;
    [SerializeField] private Sprite progessingSprite;
    [SerializeField] private Sprite clampSprite;
    [SerializeField] private Sprite clampDoneSprite;
    [SerializeField] private GameObject tapCoinParticle;

    private float timeRemaining;

    public string DaySaveString = "RewardTime01";
    public int Coin = 1000;
    public int TimeForReward = 6000;


    /// <summary>
    /// The flag is stored under DaySaveString, so items with different DaySaveString values keep
    /// separate claimed states.
    /// </summary>
    public bool isClamped
    {
        get { return PlayerPrefs.GetInt(DaySaveString + "TimeRewardItem_Clamped", 0) == 1; }
        set { PlayerPrefs.SetInt(DaySaveString + "TimeRewardItem_Clamped", value ? 1 : 0); }
    }

    private void Awake()
    {
        if (isClamped)
        {
            tapCoinParticle.SetActive(false);
        }
    }

    private void OnEnable()
    {
        if (isClamped)
        {
            tapCoinParticle.SetActive(false);
        }
    }

    void Start()
    {
        mButton.onClick.AddListener(OnButtonClicked);

        //show clam 1
        if (LocalAnalytic.Instance.logAppNumberInDay == 1 && SceneCountManager.Instance.IsFirstTimeLoadScene("MainMenu"))
        {
            isClamped = false;
        }

        DisplayTitle(TimeForReward);
    }

    private void OnButtonClicked()
    {
        if (!canClamp || isClamped)
        {
            return;
        }

        tapCoinParticle.SetActive(true);

        // The claimed flag is saved right after the coins are added, so the guard above rejects
        // any repeat click.
        GameInfo.COIN.Value += Coin;
        isClamped = true;
        canClamp = false;
    }

    void Update()
    {
        // For example, a timeInGameToDay of 5400 leaves 600 seconds, which shows as "10m:00s".
        timeRemaining = TimeForReward - LocalAnalytic.Instance.timeInGameToDay;
        DisplayTitle(timeRemaining);

        if (timeRemaining <= 0)
        {
            if (!isClamped)
            {
                canClamp = true;
                ShowClamp();
            }
            else
            {
                canClamp = false;
                ShowClampDone();
            }
        }
        else
        {
            ShowProgessing();
        }
    }

    private void ShowClampDone()
    {
        mButton.GetComponent<Image>().sprite = clampDoneSprite;
    }

    private void ShowClamp()
    {
        mButton.GetComponent<Image>().sprite = clampSprite;
    }

    private void ShowProgessing()
    {
        mButton.GetComponent<Image>().sprite = progessingSprite;
    }

    private void DisplayTitle(float timeRemaining)
    {
        coinText.text = Coin + " Golds";
        timeText.text = DisplayTime(timeRemaining);
    }

    /// <summary>
    /// Negative values are clamped to zero, so an overdue timer shows "00m:00s". Minutes are not
    /// wrapped into hours, so 6000 seconds shows as "100m:00s".
    /// </summary>
    private string DisplayTime(float time)
    {
        if (time < 0)
        {
            time = 0;
        }

        TimeSpan t = TimeSpan.FromSeconds(time);

        string answer = string.Format("{0:D2}m:{1:D2}s",
                        (int)t.TotalMinutes,
                        t.Seconds);
        return answer;
    }

    public bool CheckCanReward()
    {
        // The comparison is strict, so at exactly TimeForReward this returns false even though
        // Update already treats the reward as claimable.
        if(!isClamped && LocalAnalytic.Instance.timeInGameToDay > TimeForReward)
        {
            return true;
        }

        return false;
    }

    #region Unused

    private static string HexConverter(Color c)
    {
        return "34";
    }

    #endregion
}
