// The host's part: the GamePlay scene (the level map, a level's fight, boss levels, win, lose, continue and pause),
// and GamePlayTutorial, which adds the in-game tutorial to it.
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using static Make;

public static class GamePlayScene
{
    public static void Build()
    {
        var canvas = Go("Canvas");
        var manager = Go("GameManager");
        Add<GameManager>(manager);
        var uiGo = Go("GameplayUI", canvas);
        var ui = Add<GameplayUI>(uiGo);

        var topBar = Go("TopUIDrop", canvas);
        Add<TopUIDrop>(topBar);
        var pauseButton = Button("pauseButton", topBar);

        var mapGo = Go("SelectMapDialog", canvas, false);
        var scroll = Add<ScrollSnapRect>(Go("ScrollSnapRect", mapGo));
        for (int page = 0; page < 5; page++)
        {
            var pageGo = Go("page" + (page + 1), scroll.gameObject);
            var grid = Go("levelGrid", pageGo);
            for (int i = 1; i <= 10; i++)
            {
                var button = Button("level" + (page * 10 + i), grid);
                Add<LevelUIItem>(button.gameObject, "completeSprite", Sprite("levelUnlocked"), "lockSprite", Sprite("levelLocked"),
                    "stateImage", button.GetComponent<UnityEngine.UI.Image>(), "selectButton", button, "levelText", Text("levelText", button.gameObject));
            }
            Add<SelectMapItem>(pageGo, "levelGrid", grid.transform, "StartLevel", page, "growGo", Go("growGo", pageGo).transform);
        }
        Add<SelectMapDialog>(mapGo, "scrollSnap", scroll);

        var win = Go("WinDialog", canvas, false);
        var winDialog = Add<WinDialog>(win, "nextButton", Button("nextButton", win), "x2CoinButton", Button("x2CoinButton", win),
            "homeButton", Button("homeButton", win), "shopButton", Button("shopButton", win), "coinText", Text("coinText", win));
        var lose = Go("LoseDialog", canvas, false);
        var loseDialog = Add<LoseDialog>(lose, "refreshButton", Button("replayButton", lose), "moreCoinButton", Button("x2CoinButton", lose),
            "homeButton", Button("homeButton", lose), "shopButton", Button("shopButton", lose), "coinText", Text("coinText", lose),
            "moreGameButton", MoreGame("moreGameButton", lose), "moreGameButton2", MoreGame("moreGameButton2", lose));

        var continueDialog = Fight.Continue(canvas);
        Add<GameplayUI>(uiGo, "selectMapDialog", mapGo.GetComponent<SelectMapDialog>(), "winDialog", winDialog, "loseDialog", loseDialog,
            "pauseDialog", Fight.Pause(canvas, ui.ReplayClick), "pauseButton", pauseButton, "coinEffectText", Text("coinEffectText", canvas),
            "backButtonGo", Button("backButton", canvas).gameObject);

        var bossUI = Go("bossUI", canvas, false);
        var player = Fight.Player(3, bossUI);
        Fight.Enemies();
        Fight.Camera();
        var bosses = Go("BossSceneController");
        var bossScene = Add<BossSceneController>(bosses, "player", player.GetComponent<BossPlayer>(), "waveUI", Fight.Waves(canvas),
            "bossUI", bossUI, "bosses", Fight.Bosses(bossUI));
        Fight.Perfect(canvas);

        Add<GameManager>(manager, "skeGraphicReady", Fight.Ready(canvas), "bossSceneController", bossScene,
            "player", player, "bossPlayer", player.GetComponent<BossPlayer>(), "continueDialog", continueDialog);
    }

    static MoreGameButton MoreGame(string name, GameObject parent)
    {
        var button = Button(name, parent);
        return Add<MoreGameButton>(button.gameObject, "iconImage", Image("iconImage", button.gameObject));
    }

    public static void BuildTutorial()
    {
        Build();
        var canvas = GameObject.Find("Canvas");
        var dialog = Go("TutorialDialog", canvas);
        Text("tutorialText", dialog, "WELL DONE! NOW YOU KNOW HOW TO FIGHT");
        var left = Go("leftHand", canvas);
        var right = Go("rightHand", canvas);
        Add<InGameTutorialController>(Go("InGameTutorialController"), "leftHand", left, "rightHand", right,
            "leftText", Text("leftHandText", left), "rightText", Text("rightHandText", right),
            "tutorialDialog", dialog, "okButton", Button("okButton", dialog));
    }
}
