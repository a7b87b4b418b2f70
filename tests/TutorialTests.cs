/*
 * Plays the adventure tutorial frame by frame until its closing dialog shows, handling each hand
 * hint as it appears. While time is stopped and a hand is shown, the test records the hint text
 * and taps the hand's side, which must resume time. On the first hint it first checks that tapping
 * the other side or the back button leaves time stopped and the scene unchanged.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The in-game tutorial: the GamePlayTutorial scene that the menu's adventure button opens first.</summary>
public class TutorialTests
{
    [Fact]
    public void HandsStopTimeUntilTheirSideIsTappedAndTheLastKillFinishesTheTutorial()
    {
        Play.Launch();
        Host.Click("endlessButton");
        Assert.Equal("GamePlayTutorial", Engine.ActiveScene);
        Assert.Null(Play.Find<Transform>("SelectMapDialog"));

        var hints = new List<string>();
        // The loop gives up after at most 3600 frames, one minute at 60 frames per second.
        for (int frame = 0; frame < 60 * 60 && Play.Find<Transform>("TutorialDialog") == null; frame++)
        {
            var left = Play.Find<Transform>("leftHand");
            var right = Play.Find<Transform>("rightHand");
            if (Time.timeScale == 0 && (left != null || right != null))
            {
                bool isLeft = left != null;
                hints.Add(Play.Text(isLeft ? "leftHandText" : "rightHandText"));
                // On the sixth hint the enemy must be on the player's left, matching TAP LEFT.
                if (hints.Count == 6) Assert.True(Object.FindObjectOfType<Enemy03>().transform.position.x < global::Player.Instance.transform.position.x);
                if (hints.Count == 1)
                {
                    Host.Tap(!isLeft);
                    Host.Click("backButton");
                    Assert.Equal(0, Time.timeScale);
                    Assert.Equal("GamePlayTutorial", Engine.ActiveScene);
                }
                Host.Tap(isLeft);
                // On failure the message lists the hints so far and the last 25 log lines.
                Assert.True(Time.timeScale == 1, string.Join(",", hints) + "\n" + string.Join("\n", System.Linq.Enumerable.TakeLast(Engine.Log, 25)));
            }
            else Engine.Frame();
        }

        // The last hint keeps its trailing space.
        Assert.Equal(new[] { "TAP RIGHT", "TAP LEFT", "TAP RIGHT", "TAP RIGHT MORE", "TAP RIGHT", "TAP LEFT " }, hints);
        Assert.NotNull(Play.Find<Transform>("TutorialDialog"));
        Assert.True(TutorialController.Instance.IsTutorialed(TutorialController.TutorialBuyInGame));
        Host.Click("okButton");
        Host.Click("endlessButton");
        Assert.Equal("GamePlay", Engine.ActiveScene);
    }
}
