/*
 * Exercises level mode in the GamePlay scene. A setup action passed to Play.Launch seeds
 * LevelManager and GameInfo before the scene runs. Map clicks, Bot and BossBot then play, and the
 * tests check unlocking, payouts, continues and pause. The assertions treat CurrentLevel as the
 * highest unlocked level and ChoiceLevel as the level being played. Winning the newest level
 * raises CurrentLevel; replaying an older one leaves it as it was. BossLevelTests covers levels 10
 * and 20, which are fought as arrow waves against a boss.
 */
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using Xunit;

/// <summary>Level mode: the GamePlay scene.</summary>
public class LevelTests
{
    static bool Shown(string name) => Play.Find<Transform>(name) != null;

    /// <summary>
    /// Sets ChoiceLevel and clears IsNew, so the scene goes into the chosen level; the two-second
    /// wait lets the fight begin.
    /// </summary>
    static void StartLevel(int level, int unlocked)
    {
        Play.Launch("GamePlay", () => { LevelManager.CurrentLevel = unlocked; LevelManager.ChoiceLevel = level; GameInfo.IsNew.Value = false; });
        Host.Wait(2);
    }

    [Fact]
    public void TheMapShowsTheLevelsFromTheCurrentOneAndStartsAnUnlockedLevel()
    {
        Play.Launch("GamePlay", () => LevelManager.CurrentLevel = 12);
        Assert.True(Shown("SelectMapDialog"));
        // With level 12 unlocked the map opens on page 1. The relaunch below, with level 10
        // unlocked, expects page 0.
        Assert.Equal(1, Play.Find<ScrollSnapRect>("ScrollSnapRect").startingPage);
        Assert.NotNull(Play.Find<LevelUIItem>("level12").GetComponent<UnityEngine.UI.Outline>());
        Assert.Equal("levelLocked", Play.Find<UnityEngine.UI.Image>("level13").sprite.name);
        Assert.Equal("levelUnlocked", Play.Find<UnityEngine.UI.Image>("level11").sprite.name);

        // Level 13 is still locked, so the click leaves the map open; level 11 is unlocked and
        // starts.
        Host.Click("level13");
        Assert.True(Shown("SelectMapDialog"));
        Host.Click("level11");
        Assert.Equal(11, LevelManager.ChoiceLevel);
        Assert.False(Shown("SelectMapDialog"));
        Assert.False(Shown("backButton"));
        Host.Wait(2);
        Assert.True(GameManager.Instance.IsGameStarted);
        // With a precision of 2, xUnit rounds both values to two decimals before comparing them.
        Assert.Equal(-2.29f, global::Player.Instance.transform.position.y, 2);
        Assert.False(Play.Find<MeleeWeaponTrail>("Player").Emit);

        Play.Relaunch("GamePlay", () => LevelManager.CurrentLevel = 10);
        Assert.Equal(0, Play.Find<ScrollSnapRect>("ScrollSnapRect").startingPage);

        // With IsNew set, the map offers backButton, which leads to MainMenu.
        Play.Relaunch("GamePlay", () => GameInfo.IsNew.Value = true);
        Host.Click("backButton");
        Assert.Equal("MainMenu", Engine.ActiveScene);
    }

    [Fact]
    public void ClearingTheWavesOfTheNewestLevelWinsItAndUnlocksTheNext()
    {
        Play.Launch("GamePlay");
        Assert.True(Host.Click("level1"));
        Assert.True(Bot.FightUntil(() => Shown("WinDialog")));

        Assert.Equal(2, LevelManager.CurrentLevel);
        Assert.Contains("LEVEL_2 1", FB.Logged);
        Assert.True(Play.Logged("[sound] enemyDeadClips_"));
        int soul = GameManager.Instance.Soul;
        Assert.True(soul >= 2);
        // The win pays three coins per soul; for example, 4 souls give 12 coins, shown in coinText
        // and saved in COIN.
        Assert.Equal((soul * 3).ToString(), Play.Text("coinText"));
        Assert.Equal(soul * 3, GameInfo.COIN.Value);

        Host.Wait(2);
        // x2 pays the same sum again (4 souls: 24 coins in total) and accepts one click only.
        Assert.True(Host.Click("x2CoinButton"));
        Host.Wait(1.5f);
        Assert.Equal(soul * 6, GameInfo.COIN.Value);
        Assert.False(Host.Click("x2CoinButton"));
        Host.Click("nextButton");
        Assert.Equal(2, LevelManager.ChoiceLevel);
        Assert.Equal("GamePlay", Engine.ActiveScene);
        // After nextButton reloads GamePlay, EnemyDead must still have exactly 2 listeners, not a
        // growing number.
        Assert.Equal(2, DevOne.Patterns.Dispatcher.actionDic[DevOne.Patterns.EventID.EnemyDead].Count);
        Assert.False(Shown("SelectMapDialog"));
    }

    [Fact]
    public void ATapWithNothingInReachStumblesAndAReplayedLevelUnlocksNothing()
    {
        StartLevel(1, 5);
        // A tap with no enemy in reach puts the player into Recovery, and the player is Idle again
        // within about a second.
        Host.Tap(true);
        Host.Wait(0.1f);
        Assert.Equal(global::Player.PlayerState.Recovery, global::Player.Instance.state);
        Host.Wait(1);
        Assert.Equal(global::Player.PlayerState.Idle, global::Player.Instance.state);
        Assert.True(Bot.FightUntil(() => Shown("WinDialog")));
        // Winning level 1 with 5 unlocked unlocks nothing new.
        Assert.Equal(5, LevelManager.CurrentLevel);
    }

    [Fact]
    public void ADeathOffersOneContinueThatRestartsTheWaveThenTheLoseDialogPays()
    {
        StartLevel(1, 1);
        GameInfo.COIN.Value = 150;
        Assert.True(Bot.FightUntil(() => Shown("ContinueDialog"), 20, strike: false));
        Assert.Equal(global::Player.PlayerState.Dead, global::Player.Instance.state);
        Assert.True(Play.Logged("[sound] playerDeadClips_"));
        // The Wave Config log lines are counted at death. The test expects exactly two more after
        // the continue and the win, since the continue restarts the wave.
        int waves = Engine.Log.Count(l => l.StartsWith("Wave Config"));

        Assert.True(Host.Click("continueCoinButton"));
        // The coin continue costs 100: 150 becomes 50.
        Assert.Equal(50, GameInfo.COIN.Value);
        Assert.Equal(global::Player.PlayerState.Idle, global::Player.Instance.state);
        Assert.DoesNotContain(Object.FindObjectsOfType<EnemyBase>(), e => e.state != EnemyBase.EnemyBaseState.Dead);
        Assert.True(Bot.FightUntil(() => Shown("WinDialog")));
        Assert.Equal(waves + 2, Engine.Log.Count(l => l.StartsWith("Wave Config")));

        StartLevel(2, 2);
        Assert.True(Bot.FightUntil(() => Shown("ContinueDialog"), 20, strike: false));
        Host.Click("noThanksButton");
        Host.Wait(0.5f);
        Assert.True(Shown("LoseDialog"));
        // With strike off no enemy dies, and the lose dialog pays 0 coins.
        Assert.Equal("0", Play.Text("coinText"));
    }

    [Fact]
    public void PauseStopsTimeUntilResumeAndHomeLeavesWithTimeRunning()
    {
        StartLevel(1, 1);
        Host.Click("pauseButton");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("PauseDialog"));
        Host.Click("resumeButton");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("PauseDialog"));
        Host.Click("pauseButton");
        // Home from the pause menu must set the time scale back to 1 before leaving.
        Host.Click("homeButton");
        Assert.Equal("MainMenu", Engine.ActiveScene);
        Assert.Equal(1, Time.timeScale);
    }
}

public class BossLevelTests
{
    [Fact]
    public void ArrowWavesStrikeTheBossOrCostAHeartAndTheBossDeathPaysForTheStrikes()
    {
        Play.Launch("GamePlay", () => { LevelManager.CurrentLevel = 10; LevelManager.ChoiceLevel = 10; GameInfo.IsNew.Value = false; });
        Host.Wait(6);
        var boss = Play.Find<BossController>("Boss2");
        Assert.NotNull(boss);
        Assert.Null(Play.Find<BossController>("Boss1"));
        Assert.Equal(40, boss.Health);

        while (!BossBot.TapNextArrow(fail: true)) Engine.Frame();
        Host.Wait(2);
        Assert.Equal(2, Play.Find<BossPlayer>("Player").Health);
        Assert.Null(Play.Find<Transform>("heart3"));
        Assert.Equal(40, boss.Health);

        while (Object.FindObjectOfType<WaveUI>().waveButtons.Count(b => b.Type == WaveButton.WaveButtonType.None) > 1) if (!BossBot.TapNextArrow()) Engine.Frame();
        while (!BossBot.TapNextArrow(atFill: 0.78f)) Engine.Frame();
        Host.Wait(1);
        Assert.True(Play.Logged("Perfect"));
        Assert.Equal(39, boss.Health);

        Assert.True(BossBot.WinWavesUntil(() => Play.Find<Transform>("WinDialog") != null));
        Assert.Equal(11, LevelManager.CurrentLevel);
        Assert.Equal("800", Play.Text("coinText"));
        Assert.True(Play.Logged("[sound] winGame"));
        Assert.False(Play.Logged("[sound] loseGame"));
    }

    [Fact]
    public void LosingTheLastHeartToTheBossLeadsToTheContinueDialog()
    {
        Play.Launch("GamePlay", () => { LevelManager.CurrentLevel = 20; LevelManager.ChoiceLevel = 20; GameInfo.IsNew.Value = false; });
        Host.Wait(6);
        Assert.NotNull(Play.Find<BossController>("Boss1"));
        for (int i = 0; i < 3; i++)
        {
            while (!BossBot.TapNextArrow(fail: true)) Engine.Frame();
            Host.Wait(2.5f);
        }
        Host.Wait(1.5f);
        Assert.NotNull(Play.Find<Transform>("ContinueDialog"));
        // Forces one more boss attack while the continue dialog is up. Health must stay at 0 and
        // no Exception line may appear in the log.
        Play.Find<BossController>("Boss1").Attack(false);
        Host.Wait(1.2f);
        Assert.Equal(0, Play.Find<BossPlayer>("Player").Health);
        Assert.False(Play.Logged("Exception"));
        Host.Click("noThanksButton");
        Host.Wait(0.5f);
        Assert.NotNull(Play.Find<Transform>("LoseDialog"));
        Assert.Equal("20", Play.Text("coinText"));
    }
}
