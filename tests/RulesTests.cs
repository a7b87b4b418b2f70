/*
 * Checks behaviours of supporting classes that the game's flows depend on: saved choices surviving
 * a relaunch, launch and day counting, a listener leaving while an event is posted, and the store
 * and ads staying unpaid by default. Most tests start from Play.Launch, which wipes the prefs
 * file. They use Play.Relaunch to act as a new process that keeps only what PlayerPrefs saved.
 */
using System;
using DevOne.ADS;
using DevOne.LocalAnalytic;
using DevOne.Patterns;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>The rules of the missing classes that the jobs rest on, as the game uses them.</summary>
public class RulesTests
{
    [Fact]
    public void ChosenWeaponAndSkinAndUnlocksAreKeptAfterARelaunch()
    {
        Play.Launch();
        Assert.Equal("0", WeaponManager.Instance.CurrentWeapon.ID);
        Assert.False(WeaponManager.Instance.weapons[0].IsLock);
        Assert.True(WeaponManager.Instance.weapons[2].IsLock);
        Assert.Equal("default", SkinManager.Instance.CurrentSkin.SkinName);

        // Unlocks are set before equipping, and the relaunch must restore both the lock states and
        // the current items; an untouched entry such as skins[2] stays locked.
        WeaponManager.Instance.weapons[2].IsLock = false;
        WeaponManager.Instance.CurrentWeapon = WeaponManager.Instance.weapons[2];
        SkinManager.Instance.skins[1].IsLock = false;
        SkinManager.Instance.CurrentSkin = SkinManager.Instance.skins[1];
        Play.Relaunch();

        Assert.Equal("2", WeaponManager.Instance.CurrentWeapon.ID);
        Assert.True(WeaponManager.Instance.weapons[2].IsCurrent);
        Assert.False(WeaponManager.Instance.weapons[2].IsLock);
        Assert.Equal("ninja", SkinManager.Instance.CurrentSkin.SkinName);
        Assert.False(SkinManager.Instance.skins[1].IsLock);
        Assert.True(SkinManager.Instance.skins[2].IsLock);
    }

    [Fact]
    public void LaunchesAreCountedOnceEachAndANewDayStartsTheDayCountsAgain()
    {
        Play.Launch();
        // Reloading MainMenu inside the same run must not count as a launch, so after the relaunch
        // the total is 2, not 3.
        Engine.LoadScene("MainMenu");
        Engine.Frame();
        Play.Relaunch();
        Assert.Equal(2, LocalAnalytic.Instance.logAppNumber);
        Assert.Equal(2, LocalAnalytic.Instance.logAppNumberInDay);
        Assert.Equal(1, LocalAnalytic.Instance.logAppDay);

        // CanSpin is cleared so the new-day reset can be seen restoring it.
        GameInfo.CanSpin.Value = false;
        // The before hook runs after Host.Setup and before the scene launches, so the stored last
        // day is already yesterday when the launch is counted: the in-day count restarts at 1 and
        // the day count goes to 2.
        Play.Relaunch(before: () => PlayerPrefs.SetString("LocalAnalytic_LastDay", DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd")));
        Assert.Equal(3, LocalAnalytic.Instance.logAppNumber);
        Assert.Equal(1, LocalAnalytic.Instance.logAppNumberInDay);
        Assert.Equal(2, LocalAnalytic.Instance.logAppDay);
        Assert.True(GameInfo.CanSpin.Value);
        // Precision 1 compares the values after rounding to one decimal place.
        Assert.Equal(0, LocalAnalytic.Instance.timeInGameToDay, 1);
    }

    [Fact]
    public void AListenerThatLeavesDuringAnEventLetsTheNextOneHearIt()
    {
        // Nothing is launched here, so the static listener table is cleared by hand to drop
        // handlers left by earlier tests.
        Dispatcher.actionDic.Clear();
        int heard = 0;
        Action<object> leave = null;
        leave = o => Dispatcher.RemoveListener(EventID.EnemyDead, leave);
        Dispatcher.RegisterListener(EventID.EnemyDead, leave);
        Dispatcher.RegisterListener(EventID.EnemyDead, o => heard++);
        // The first post removes the leaving listener mid-dispatch and the counter still runs; on
        // the second post the counter is alone, giving 2.
        Dispatcher.PostEvent(EventID.EnemyDead, null);
        Dispatcher.PostEvent(EventID.EnemyDead, null);
        Assert.Equal(2, heard);
    }

    [Fact]
    public void TheStoreAnswersUnpaidUnlessATestMakesItPay()
    {
        Play.Launch();
        InAppController.Instance.BuyPack(1);
        InAppController.Instance.BuySalePack02();
        Assert.Equal(0, GameInfo.COIN.Value);
        Assert.False(GameInfo.AdsRemoved.Value);

        // Purchases stay unpaid until this flag is set; pack 4 is then expected to add 6000 coins
        // and remove ads.
        UnityPurchasing.PayNextPurchase = true;
        InAppController.Instance.BuyPack(4);
        Assert.Equal(6000, GameInfo.COIN.Value);
        Assert.True(GameInfo.AdsRemoved.Value);
        Assert.Contains(FB.Logged, l => l.Contains("coin_pack_4"));

        // With ads removed, ShowFull must show nothing even at this show count.
        GameInfo.AdsShowCount.Value = 10;
        AdsManager.Instance.ShowFull();
        Assert.False(Play.Logged("full-screen ad showing"));
    }
}
