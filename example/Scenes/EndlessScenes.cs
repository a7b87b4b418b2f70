// The host's part: the Endless scene (waves of enemies without end) and the EndlessBoss scene (a boss every fifteenth wave).
using UnityEngine;
using static Make;

public static class EndlessScenes
{
    public static void Build()
    {
        var canvas = Go("Canvas");
        var hearts = Go("hearts", canvas);
        Fight.Player(1, hearts);
        Fight.Enemies();
        Fight.Camera();
        Add<EndlessSceneController>(Go("EndlessSceneController"), "waveText", Text("waveText", canvas), "soulText", Text("soulText", canvas),
            "endlessDialog", Dialog(canvas, Ui(canvas)), "contineDialog", Fight.Continue(canvas));
    }

    public static void BuildBoss()
    {
        var canvas = Go("Canvas");
        var bossUI = Go("bossUI", canvas, false);
        var player = Fight.Player(1, bossUI);
        player.enabled = false;
        player.GetComponent<BossPlayer>().enabled = true;
        player.transform.position = new Vector3(0, -2.29f, 0);
        Fight.Camera();
        Fight.Perfect(canvas);
        Add<EndlessBossSceneController>(Go("EndlessBossSceneController"), "bossControllers", Fight.Bosses(bossUI),
            "bossPlayer", player.GetComponent<BossPlayer>(), "waveUI", Fight.Waves(canvas), "bossUI", bossUI,
            "endlessDialog", Dialog(canvas, Ui(canvas)), "soulText", Text("soulText", canvas), "continueDialog", Fight.Continue(canvas));
    }

    static EndlessUI Ui(GameObject canvas) =>
        Add<EndlessUI>(Go("EndlessUI", canvas), "pauseButton", Button("pauseButton", canvas), "pauseDialog", Fight.Pause(canvas, null));

    static EndlessDialog Dialog(GameObject canvas, EndlessUI ui)
    {
        var go = Go("EndlessDialog", canvas, false);
        Button("replayButton", go, ui.Replay);
        return Add<EndlessDialog>(go, "waveText", Text("waveText", go), "soulText", Text("soulText", go), "bossText", Text("bossText", go),
            "homeButton", Button("homeButton", go));
    }
}
