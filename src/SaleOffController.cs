/*
 * Runs a timed sale offer. The chosen pack index and its start time persist in PlayerPrefs, so a
 * sale keeps counting down across launches. InitInAwake either starts a new sale and opens the
 * dialog, or resumes the stored one while time remains. Update counts down from values that
 * InitInAwake caches, and hides the buttons and dialog once the offer expires.
 */
using UnityEngine;
using System;
using Facebook.Unity;
using DevOne;
using DevOne.Patterns;
using DevOne.LocalAnalytic;

public class SaleOffController : Singleton<SaleOffController>
{
    public int SaleIndex
    {
        get
        {
            Debug.Log("AAAAAA == > GETIN SALE OFF" + PlayerPrefs.GetInt("SALE_INDEX", 0));
            return PlayerPrefs.GetInt("SALE_INDEX", 0);
        }

        set
        {
            Debug.Log("AAAAAA == > SET SALE OFF" + value);
            PlayerPrefs.SetInt("SALE_INDEX", value);
        }
    }

    /// <summary>
    /// The sale start time, stored as seconds since local midnight (see NowDayToSecond).
    /// </summary>
    public int LastTime
    {
        get
        {
            return PlayerPrefs.GetInt("SALE_LAST_TIME", 0);
        }

        set
        {
            PlayerPrefs.SetInt("SALE_LAST_TIME", value);
        }
    }

    /// <summary>
    /// Copies of LastTime and the pack's duration, taken in InitInAwake and read every frame by
    /// Update.
    /// </summary>
    int lastTimeForUsing;
    bool isInTimeForSale;
    int TimeForPack;

    public override void InitInAwake()
    {
        // Buttons start hidden, so the early return below leaves no sale showing.
        ShowButtonHotSale(false);

        // No sale on the very first app launch, or until both named tutorials are done.
        // isInTimeForSale then stays false, so Update does nothing.
        if (LocalAnalytic.Instance.logAppNumber == 1 || TutorialController.Instance.IsTutorialed("Tutorial_FirstShopButton") == false || TutorialController.Instance.IsTutorialed("Tutorial_InGameTuroial") == false)
        {
            Debug.LogWarning("CAnt TUTORIAL");
            return;
        }

        // A new sale starts on the second launch of day one, or on the 1st or 6th launch of any
        // later day.
        bool isDayOneShow = LocalAnalytic.Instance.logAppNumber == 2 && LocalAnalytic.Instance.logAppDay == 1;
        bool isNextDayShow = LocalAnalytic.Instance.logAppDay > 1 && (LocalAnalytic.Instance.logAppNumberInDay == 1 || LocalAnalytic.Instance.logAppNumberInDay == 6);
        Debug.Log("isDayOneShow: " + isDayOneShow);
        Debug.Log("isNextDayShow: " + isNextDayShow);
        Debug.Log("First: " + SceneCountManager.Instance.IsFirstTimeLoadScene("MainMenu"));

        if (isDayOneShow || isNextDayShow)
        {
            // Only on the first load of MainMenu, so returning to the menu in the same session
            // does not re-roll the pack.
            if (SceneCountManager.Instance.IsFirstTimeLoadScene("MainMenu"))
            {
                SaleIndex = MainMenuUI.Instance.saleOffDialog.GetRandomIndex();
                Debug.Log("SSSSS Sale off Controller InitInAwake RANDOM " + SaleIndex);

                MainMenuUI.Instance.saleOffDialog.Show(SaleIndex);
                LastTime = NowDayToSecond();
                isInTimeForSale = true;
                ShowButtonHotSale(true);
                lastTimeForUsing = LastTime;
                TimeForPack = GetTimeForSale(SaleIndex);
                return;
            }
        }

        int timeForSale = GetTimeForSale(SaleIndex);
        int second = NowDayToSecond();
        Debug.Log("second: " + second);
        Debug.Log("LastTime: " + LastTime);
        // Example: a sale started at 13:53:20 (50000) and resumed at 14:30:05 (52205) gives a
        // delta of 2205. That is under the 7200 seconds for indices 0–3, so the sale is still
        // running.
        int delta = second - LastTime;
        Debug.Log("Delta: " + delta);
        if (delta < timeForSale)
        {
            isInTimeForSale = true;
            ShowButtonHotSale(true);
            Debug.Log("Sale off case 1");
        }
        else
        {
            Debug.Log("Sale off case 2");
            isInTimeForSale = false;
            ShowButtonHotSale(false);
        }

        lastTimeForUsing = LastTime;
        TimeForPack = GetTimeForSale(SaleIndex);
    }

    void Update()
    {
        if (MainMenuUI.Instance == null)
        {
            return;
        }

        if (!isInTimeForSale)
        {
            return;
        }

        int second = NowDayToSecond();
        int delta = second - lastTimeForUsing;
        // With TimeForPack 7200 and delta 2205, the 4995 seconds left display as 01:23:15.
        if (delta < TimeForPack)
        {
            ShowButtonHotSale(true);
            ShowTime(TimeForPack - delta);
        }
        else
        {
            isInTimeForSale = false;
            ShowButtonHotSale(false);
            MainMenuUI.Instance.saleOffDialog.Hide();
        }
    }

    /// <summary>
    /// Seconds since local midnight, from 0 to 86399. For example, 14:30:05 gives 14*3600 + 30*60 +
    /// 5 = 52205.
    /// </summary>
    public static int NowDayToSecond()
    {
        var second = DateTime.Now.Hour * 3600 + DateTime.Now.Minute * 60 + DateTime.Now.Second;
        return second;
    }

    /// <summary>
    /// Indices 0–3 last two hours (7200 s), and any other index lasts one hour.
    /// </summary>
    int GetTimeForSale(int index)
    {
        switch (index)
        {
            case 0:
                return 2 * 60 * 60;
            case 1:
                return 2 * 60 * 60;

            case 2:
                return 2 * 60 * 60;


            case 3:
                return 2 * 60 * 60;


            default:
                return 1 * 60 * 60;
        }
    }

    /// <summary>
    /// Reopens the dialog on the persisted pack, not a new random one.
    /// </summary>
    public void ShowCurrentDialog()
    {
        Debug.Log("Sale off ShowCurrentDialog " + SaleIndex);
        MainMenuUI.Instance.saleOffDialog.Show(SaleIndex);
    }

    private void ShowButtonHotSale(bool isShow)
    {
        foreach (var go in MainMenuUI.Instance.hotSaleButtonGos)
        {
            go.SetActive(isShow);
        }
    }

    private void ShowTime(int second)
    {
        // Negative input is shown as 00:00:00.
        if (second < 0)
        {
            second = 0;
        }
        TimeSpan t = TimeSpan.FromSeconds(second);
        var timeString = string.Format("{0:D2}:{1:D2}:{2:D2}", t.Hours, t.Minutes, t.Seconds);
        MainMenuUI.Instance.timeSaleButtonText.text = timeString;
        MainMenuUI.Instance.timeSaleDialogText.text = timeString;
    }
}
