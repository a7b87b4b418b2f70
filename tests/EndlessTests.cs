/*
 * Drives endless mode from the menu's arenaButton. Each test launches, enters the Endless scene
 * and may seed the saved wave count. It then runs frames through Host.Wait, Bot.FightUntil or
 * BossBot and checks scene names, on-screen texts and GameInfo counters. Shown and Alive read the
 * live scene on each call, so they report the state after the last frame that ran. A seeded count
 * of 14 or 29 leads into the EndlessBoss scene.
 */
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using Xunit;

/// <summary>Endless mode: the Endless and EndlessBoss scenes, as the menu's endless button opens them.</summary>
public class EndlessTests
{
    static bool Shown(string name) => Play.Find<Transform>(name) != null;
    /// <summary>
    /// Only enemies outside the Dead state count, however many EnemyBase objects the scene still
    /// holds.
    /// </summary>
    static int Alive() => Object.FindObjectsOfType<EnemyBase>().Count(e => e.state != EnemyBase.EnemyBaseState.Dead);

    static void StartEndless(int wavesDone = 0)
    {
        Play.Launch();
        Host.Click("arenaButton");
        Assert.Equal("Endless", Engine.ActiveScene);
        // The count is set after the scene switch, and the boss tests show that the scene reads it
        // later. With 14 set, the next wave is the fifteenth.
        GameInfo.EndlessWave.Value = wavesDone;
    }

    [Fact]
    public void EachKillIsASoulAndTheNextWaveComesOnceTheFieldIsClear()
    {
        StartEndless();
        Host.Wait(1.5f);
        Assert.Equal("WAVE 1", Play.Text("waveText"));
        int first = Alive();
        Assert.InRange(first, 4, 8);
        Assert.True(Bot.FightUntil(() => Alive() == 0));
        Assert.Equal(first, GameInfo.EndlessEnemyDeadNumber.Value);
        Assert.Equal(first.ToString(), Play.Text("soulText"));
        // Pins the gap after the last kill: the text still reads WAVE 1 at 0.7 seconds and WAVE 2
        // by 0.9.
        Host.Wait(0.7f);
        Assert.Equal("WAVE 1", Play.Text("waveText"));
        Host.Wait(0.2f);
        Assert.Equal("WAVE 2", Play.Text("waveText"));
        Assert.True(Alive() >= 4);
    }

    [Fact]
    public void TheFifteenthWaveIsABossFightThatReturnsToTheNextWave()
    {
        StartEndless(14);
        Host.Wait(1.5f);
        Assert.Equal("EndlessBoss", Engine.ActiveScene);
        Assert.Contains(FB.Logged, l => l.StartsWith("fb_mobile_level_achieved"));
        Host.Wait(1);
        var boss = Play.Find<BossController>("Boss2");
        Assert.Null(Play.Find<BossController>("Boss1"));
        Assert.InRange(boss.Health, 37, 46);
        Assert.NotNull(Play.Find<Transform>("bossAvatar2"));
        Assert.Equal(1, Play.Find<BossPlayer>("Player").Health);

        // Winning every arrow wave returns to Endless, counts one boss kill and resumes at wave
        // 16, not at 1.
        Assert.True(BossBot.WinWavesUntil(() => Engine.ActiveScene == "Endless"));
        Assert.Equal(1, GameInfo.EndlessBossDeadNumber.Value);
        Host.Wait(1.5f);
        Assert.Equal("WAVE 16", Play.Text("waveText"));
    }

    [Fact]
    public void ADeathOffersTheEndlessContinuesOfTheRunThenTheEndlessDialog()
    {
        StartEndless();
        GameInfo.COIN.Value = 100;
        // With strike off the bot never attacks, so enemies reach the player and this wait ends at
        // a death dialog.
        Assert.True(Bot.FightUntil(() => Shown("ContinueDialog"), 30, strike: false));
        Host.Click("continueCoinButton");
        Assert.Equal(1, GameInfo.EndlessUseCoinCount.Value);
        Assert.Equal(global::Player.PlayerState.Idle, global::Player.Instance.state);
        Assert.Equal(0, Alive());
        Host.Wait(1.1f);
        Assert.Equal("WAVE 1", Play.Text("waveText"));
        Assert.True(Alive() >= 4);

        Assert.True(Bot.FightUntil(() => Shown("ContinueDialog"), 30, strike: false));
        // The coin continue is offered once per run, so the click is refused the second time.
        Assert.False(Host.Click("continueCoinButton"));
        Host.Click("continueVideoButton");
        Host.Wait(1.2f);
        Assert.Equal(1, GameInfo.EndlessUseAdsCount.Value);
        Assert.False(Shown("ContinueDialog"));

        // Once both continues are spent, a death opens EndlessDialog directly.
        Assert.True(Bot.FightUntil(() => Shown("EndlessDialog"), 30, strike: false));
        Assert.False(Shown("ContinueDialog"));
        Assert.Equal("WAVE 1", Play.Text("waveText"));
        Host.Click("replayButton");
        // Replay must zero coin uses, ad uses and the saved wave; the test checks all three
        // through one sum.
        Assert.Equal(0, GameInfo.EndlessUseCoinCount.Value + GameInfo.EndlessUseAdsCount.Value + GameInfo.EndlessWave.Value);
        Host.Wait(1.5f);
        Assert.Equal("WAVE 1", Play.Text("waveText"));
        Assert.True(Bot.FightUntil(() => Shown("ContinueDialog"), 30, strike: false));
        Host.Click("noThanksButton");
        Host.Click("homeButton");
        Assert.Equal("MainMenu", Engine.ActiveScene);
    }

    [Fact]
    public void InTheBossFightAFailedWaveKillsAndAContinueGivesOneHeartAndAFreshWave()
    {
        StartEndless(29);
        Host.Wait(3);
        Assert.NotNull(Play.Find<BossController>("Boss1"));
        while (!BossBot.TapNextArrow(fail: true)) Engine.Frame();
        Host.Wait(2.5f);
        Assert.Equal(0, Play.Find<BossPlayer>("Player").Health);
        Assert.True(Shown("ContinueDialog"));
        Host.Click("continueVideoButton");
        Host.Wait(2);
        Assert.Equal(1, Play.Find<BossPlayer>("Player").Health);
        Assert.Equal(1, GameInfo.EndlessUseAdsCount.Value);
        Assert.True(BossBot.TapNextArrow());
    }

    [Fact]
    public void PauseStopsTheEndlessRunUntilResume()
    {
        StartEndless();
        Host.Click("pauseButton");
        Assert.Equal(0, Time.timeScale);
        Host.Click("resumeButton");
        Assert.Equal(1, Time.timeScale);
    }
}
