/*
 * Checks the lucky wheel's spin button states and prizes, and the cube mode's tap rules. OpenWheel
 * launches fresh, waits 1.1 seconds, then clicks the menu's spin button to open LuckyWheel. The
 * button sprite, canSpin, videoSpin or cantSpin, shows whether a free spin, a video spin or
 * nothing is offered. A before hook on the relaunch sets CanSpin or the ad fill before the scene
 * reads them.
 */
using System.Collections.Generic;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>The lucky wheel (the LuckyWheel scene) and the cube mode (the Cube scene).</summary>
public class WheelAndCubeTests
{
    static string SpinSprite() => Play.Find<Image>("spinButton").sprite.name;

    static void OpenWheel()
    {
        Play.Launch();
        Host.Wait(1.1f);
        Host.Click("spinButton");
        Assert.Equal("LuckyWheel", Engine.ActiveScene);
    }

    [Fact]
    public void TheFreeSpinTurnsTheWheelToAPrizeThatOkPaysAndItStaysUsed()
    {
        // Maps each prize text the dialog can show to the coins OK must add; prizes that are not
        // coins add 0.
        var prizes = new Dictionary<string, int> { ["+ 50 Golds"] = 50, ["+ 100 Golds"] = 100, ["+ 150 Golds"] = 150,
            ["+ 200 Golds"] = 200, ["Good Lucky Again"] = 0, ["NoAds In 3 Days"] = 0 };
        OpenWheel();
        Assert.True(Play.Logged("[music] spinBackgroundClip"));
        Assert.Equal("canSpin", SpinSprite());
        Host.Click("spinButton");
        // The dialog must not be up 2.9 seconds after the spin, but must be by 5.1 seconds.
        Host.Wait(2.9f);
        Assert.Null(Play.Find<Transform>("SpinGiftDialog"));
        Host.Wait(2.2f);
        string text = Play.Text("descriptionText");
        Assert.Contains(text, prizes.Keys);
        Host.Click("okButton");
        Assert.Equal(prizes[text], GameInfo.COIN.Value);
        Assert.Null(Play.Find<Transform>("SpinGiftDialog"));
        Assert.False(GameInfo.CanSpin.Value);

        Play.Relaunch("LuckyWheel");
        Host.Wait(0.1f);
        Assert.Equal("videoSpin", SpinSprite());
        Host.Click("backButton");
        Assert.Equal("MainMenu", Engine.ActiveScene);
    }

    [Fact]
    public void WithoutAFreeSpinAWatchedVideoGivesOneAndWithNoVideoTheButtonDoesNothing()
    {
        OpenWheel();
        GameInfo.CanSpin.Value = false;
        Play.Relaunch("LuckyWheel");
        Host.Wait(0.1f);
        Assert.Equal("videoSpin", SpinSprite());
        Host.Click("spinButton");
        Host.Wait(1.2f);
        Assert.True(GameInfo.CanSpin.Value);
        Assert.Equal("canSpin", SpinSprite());
        Host.Click("spinButton");
        Host.Wait(0.5f);
        // A second click right after the free spin must not start another rewarded video.
        int ads = Engine.Log.Count(l => l.Contains("rewarded video showing"));
        Host.Click("spinButton");
        Assert.Equal(ads, Engine.Log.Count(l => l.Contains("rewarded video showing")));

        // With no fill from either ad source the button shows cantSpin and does nothing.
        Play.Relaunch("LuckyWheel", () => { RewardBasedVideoAd.NoFill = true; Advertisement.NoFill = true; GameInfo.CanSpin.Value = false; });
        Host.Wait(0.1f);
        Assert.Equal("cantSpin", SpinSprite());
        Host.Click("spinButton");
        Host.Wait(1.2f);
        Assert.False(GameInfo.CanSpin.Value);
        Assert.False(Play.Logged("rewarded video showing"));
    }

    [Fact]
    public void ATapOnTheFrontCubesSideClearsItAndTheLineMovesUpWhileTheOtherSideIsGameOver()
    {
        Play.Launch("Cube");
        // Sorted by distance from x = 0, so cubes[0] is the front cube and cubes[1] the next one.
        var cubes = Object.FindObjectsOfType<EnemyCube>().OrderBy(c => System.Math.Abs(c.transform.position.x)).ToList();
        Assert.Equal(5, cubes.Count);
        // Host.Tap takes a left flag; this call taps the side away from the front cube, which ends
        // the game without removing a cube.
        Host.Tap(cubes[0].side > 0);
        Assert.True(Play.Logged("GameOver"));
        Assert.Equal(5, Object.FindObjectsOfType<EnemyCube>().Length);

        float second = System.Math.Abs(cubes[1].transform.position.x);
        Host.Tap(cubes[0].side < 0);
        Host.Wait(0.2f);
        // A destroyed Unity object compares as false. A new cube takes its place so five remain,
        // and the next cube moves 1.5 closer, checked to 2 decimals.
        Assert.False(cubes[0]);
        Assert.Equal(5, Object.FindObjectsOfType<EnemyCube>().Length);
        Assert.Equal(second - 1.5f, System.Math.Abs(cubes[1].transform.position.x), 2);
    }
}
