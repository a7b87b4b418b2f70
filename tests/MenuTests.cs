/*
 * Covers the launch and the main menu. Play.Launch and Play.Relaunch take before actions that seed
 * PlayerPrefs, GameInfo or RemoteSettings, so a relaunch starts from a chosen saved state. The
 * tests click menu buttons and check the active scene, sprites, texts, audio mutes and coins. The
 * settings test shows that PlayerPrefs survive a relaunch, so it can check what persists: sound
 * switches, the sale index, tutorial flags and the daily reward.
 */
using System;
using System.IO;
using System.Linq;
using DevOne.LocalAnalytic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The start: the launch as the phone does it, and the main menu's jobs.</summary>
public class MenuTests
{
    static bool Shown(string name) => Play.Find<Transform>(name) != null;
    static string SpriteOf(string button) => Play.Find<Image>(button).sprite.name;

    /// <summary>
    /// Marks both tutorials as done; the hot sale test needs this before the sale is offered.
    /// </summary>
    static void TutorialsDone()
    {
        TutorialController.Instance.SetTutorial(TutorialController.FirstShopButton);
        TutorialController.Instance.SetTutorial(TutorialController.TutorialBuyInGame);
    }

    [Fact]
    public void TheLaunchWakesTheManagersOnceForEveryScenePlaysTheMenuMusicAndCountsIt()
    {
        Play.Launch();
        Assert.Equal("MainMenu", Engine.ActiveScene);
        Assert.True(Play.Logged("[music] mainMenuBackgroundClip"));
        Assert.False(Play.Logged("Exception"));
        Assert.Equal(1, LocalAnalytic.Instance.logAppNumber);
        Assert.True(GameInfo.CanSpin.Value);
        var sound = SoundManager.Instance;
        Host.Click("arenaButton");
        // Coming back to MainMenu must keep the same SoundManager, create no second LocalAnalytic
        // and not count another launch.
        Engine.LoadScene("MainMenu");
        Host.Wait(0.1f);
        Assert.Same(sound, SoundManager.Instance);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<SoundManager>());
        Assert.Single(UnityEngine.Object.FindObjectsOfType<LocalAnalytic>());
        Assert.Equal(1, LocalAnalytic.Instance.logAppNumber);
    }

    [Fact]
    public void MenuButtonsOpenTheirScenesOnceWithTheTutorialsFirst()
    {
        Play.Launch();
        Assert.False(Shown("loadingGo"));
        var adventure = Play.Find<Button>("endlessButton");
        // Two clicks come before any frame runs. Only one GamePlayTutorial load may reach the
        // scene log, and loadingGo shows until Host.Frame performs the switch.
        adventure.Click();
        adventure.Click();
        Assert.True(Shown("loadingGo"));
        Host.Frame();
        Assert.Equal("GamePlayTutorial", Engine.ActiveScene);
        Assert.Equal(1, Engine.Log.Count(l => l == "[scene] GamePlayTutorial"));

        Play.Relaunch();
        Host.Click("shopButton");
        Assert.Equal("ShopTutorial", Engine.ActiveScene);

        Play.Relaunch(before: () => PlayerPrefs.SetInt("TutorialSaveKeyTutorial_FirstShopButton", 1));
        Host.Click("shopButton");
        Assert.Equal("Shop", Engine.ActiveScene);

        Play.Relaunch(before: () => PlayerPrefs.SetInt("TutorialSaveKeyTutorial_InGameTuroial", 1));
        Host.Click("endlessButton");
        Assert.Equal("GamePlay", Engine.ActiveScene);
        Assert.True(GameInfo.IsNew.Value);

        // arenaButton resets the stored endless continue count, here seeded to 1, and marks the
        // run as endless.
        Play.Relaunch(before: () => { GameInfo.EndlessWave.Value = 7; GameInfo.EndlessUseCoinCount.Value = 1; });
        Host.Click("arenaButton");
        Assert.Equal("Endless", Engine.ActiveScene);
        Assert.True(Logic.IsEndLess);
        Assert.Equal(0, GameInfo.EndlessUseCoinCount.Value);

        Play.Relaunch();
        Host.Click("spinButton");
        Assert.Equal("MainMenu", Engine.ActiveScene);
        Host.Wait(1);
        Host.Click("spinButton");
        Assert.Equal("LuckyWheel", Engine.ActiveScene);
    }

    [Fact]
    public void TheSettingPanelSlidesAndItsSoundSwitchesAreKeptAfterARelaunch()
    {
        Play.Launch();
        var panel = Play.Find<Transform>("settingContentPanel");
        Assert.Equal(-300, panel.localPosition.y);
        Host.Click("settingButton");
        Host.Wait(0.3f);
        Assert.Equal(0, panel.localPosition.y);
        Host.Click("musicBgButton");
        Host.Click("soundButton");
        Assert.False(GameInfo.MusicBgOn.Value);
        Assert.False(GameInfo.SoundOn.Value);
        Assert.Equal("musicOff", SpriteOf("musicBgButton"));
        Assert.Equal("soundOff", SpriteOf("soundButton"));
        Assert.True(Play.Find<AudioSource>("backgroundAudio").mute);
        Assert.True(Play.Find<AudioSource>("playOneShotAudio").mute);
        Host.Click("settingButton");
        Host.Wait(0.3f);
        Assert.Equal(-300, panel.localPosition.y);
        Host.Click("exitButton");
        Assert.True(Engine.QuitRequested);
        // The preferences file on disk holds the background-music key, so the switch is saved.
        Assert.Contains("BG_SOUND_KEY", File.ReadAllText(PlayerPrefs.FilePath));

        Play.Relaunch();
        Assert.Equal("musicOff", SpriteOf("musicBgButton"));
        Assert.True(Play.Find<AudioSource>("backgroundAudio").mute);
        // With music off at launch, no music track is logged.
        Assert.False(Play.Logged("[music]"));
        Host.Click("musicBgButton");
        Assert.False(Play.Find<AudioSource>("backgroundAudio").mute);
    }

    [Fact]
    public void TheHotSaleIsOfferedOnTheSecondLaunchOfDayOneAndResumedUntilItEnds()
    {
        Play.Launch();
        Assert.False(Shown("hotSaleButton"));
        TutorialsDone();
        Play.Relaunch();
        Host.Wait(1);
        Assert.True(Shown("SaleOffDialog"));
        Assert.True(Shown("hotSaleButton"));
        int index = PlayerPrefs.GetInt("SALE_INDEX");
        // The shown pack is saleOffPack0N and its buy button is saleoffPack0NButton, with N =
        // index + 1; for example, index 2 gives saleOffPack03.
        Assert.True(Shown("saleOffPack0" + (index + 1)));
        string left = Play.Text("timeSaleButtonText");
        // The countdown reads 02:00:00 or within its first minute, so the sale has just started a
        // two-hour run.
        Assert.Matches(@"^(01:59:\d\d|02:00:00)$", left);
        Assert.Equal(left, Play.Text("timeSaleDialogText"));

        Host.Click("saleoffPack0" + (index + 1) + "Button");
        Assert.Equal(0, GameInfo.COIN.Value);
        // The purchase is not paid, so no coins are added.
        Assert.True(Play.Logged("not paid"));
        Host.Click("closeButton");
        Assert.False(Shown("SaleOffDialog"));
        Host.Click("saleOffButton");
        Assert.True(Shown("SaleOffDialog"));

        Play.Relaunch();
        Host.Wait(0.1f);
        Assert.False(Shown("SaleOffDialog"));
        Assert.True(Shown("hotSaleButton"));
        Assert.Equal(index, PlayerPrefs.GetInt("SALE_INDEX"));

        // A sale begun three hours ago has ended, so the button is gone.
        Play.Relaunch(before: () => PlayerPrefs.SetInt("SALE_LAST_TIME", SaleOffController.NowDayToSecond() - 3 * 3600));
        Host.Wait(0.1f);
        Assert.False(Shown("hotSaleButton"));
    }

    [Fact]
    public void TheTimeRewardPaysOnceADayAfterItsPlayTime()
    {
        Play.Launch(before: () => { });
        Assert.Equal("04m:59s", Play.Text("timeText"));
        Host.Click("timeRewardButton");
        Assert.Equal(0, GameInfo.COIN.Value);
        // 299 seconds already played today; the 1.5-second wait carries the play time past the
        // threshold.
        Play.Relaunch(before: () => PlayerPrefs.SetFloat("LocalAnalytic_TimeInGameToDay", 299));
        Host.Wait(1.5f);
        Assert.Equal("rewardReady", SpriteOf("timeRewardButton"));
        // Two clicks pay only once: 100 coins, and the sprite turns to rewardTaken.
        Host.Click("timeRewardButton");
        Host.Click("timeRewardButton");
        Assert.Equal(100, GameInfo.COIN.Value);
        Assert.Equal("rewardTaken", SpriteOf("timeRewardButton"));

        Play.Relaunch();
        Host.Click("timeRewardButton");
        Assert.Equal(100, GameInfo.COIN.Value);

        // A last day of yesterday starts a new day, so the reward goes back to progressing.
        Play.Relaunch(before: () => PlayerPrefs.SetString("LocalAnalytic_LastDay", DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd")));
        Assert.Equal("rewardProgressing", SpriteOf("timeRewardButton"));
        Engine.LoadScene("MainMenu");
        Host.Wait(0.1f);
        // Setting both the saved value and the live LocalAnalytic field makes the reward ready
        // without five minutes of play.
        PlayerPrefs.SetFloat("LocalAnalytic_TimeInGameToDay", 300);
        LocalAnalytic.Instance.timeInGameToDay = 300;
        Host.Wait(0.1f);
        Host.Click("timeRewardButton");
        Assert.Equal(200, GameInfo.COIN.Value);
    }

    [Fact]
    public void ARemoteMoreGameShowsItsIconAndOpensItsStorePage()
    {
        string icon = Path.Combine(Path.GetTempPath(), "more-game-icon.png");
        var png = new byte[24];
        new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, 64, 0, 0, 0, 32 }.CopyTo(png, 0);
        File.WriteAllBytes(icon, png);
        string remote = Path.Combine(Path.GetTempPath(), "more-game-remote.json");
        // The MoreGame value is itself JSON stored inside a JSON string, so its quotes are escaped
        // twice: once for C# and once for the outer JSON.
        string data = "{\\\"items\\\":[{\\\"GameID\\\":\\\"com.example.other\\\",\\\"GameName\\\":\\\"Other\\\",\\\"IconUrl\\\":\\\"file://" + icon + "\\\"}]}";
        File.WriteAllText(remote, "{\"MoreGame\": \"" + data + "\"}");

        Play.Launch();
        Host.Wait(0.1f);
        Assert.False(Shown("MoreGameButton"));
        Play.Relaunch(before: () => RemoteSettings.Load(remote));
        Host.Wait(0.1f);
        Assert.True(Shown("MoreGameButton"));
        // The sprite is named after the icon file without its extension.
        Assert.Equal("more-game-icon", Play.Find<Image>("iconImage").sprite.name);
        Host.Click("MoreGameButton");
        Assert.True(Play.Logged("[open url] market://details?id=com.example.other"));
    }
}
