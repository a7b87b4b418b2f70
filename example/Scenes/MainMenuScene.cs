// The host's part: the MainMenu scene, built in code with the objects and fields its scripts read.
using System.Collections.Generic;
using UnityEngine;
using static Make;

public static class MainMenuScene
{
    public static void Build()
    {
        var canvas = Go("Canvas");
        var menu = Go("MainMenu", canvas);
        var endless = Button("endlessButton", menu);
        var arena = Button("arenaButton", menu);
        var shop = Button("shopButton", menu);
        var spin = Button("spinButton", menu);
        var loading = Go("loadingGo", canvas);
        Text("loadingText", loading, "LOADING...");
        var test = Go("testGo", canvas);

        var saleDialogGo = Go("SaleOffDialog", canvas, false);
        var saleDialog = Add<SaleOffDialog>(saleDialogGo);
        var packs = new List<GameObject>();
        var packButtons = new List<UnityEngine.UI.Button>();
        for (int i = 1; i <= 3; i++)
        {
            var pack = Go("saleOffPack0" + i, saleDialogGo);
            Text("packText", pack, "HOT SALE PACK " + i);
            packs.Add(pack);
        }
        packButtons.Add(Button("saleoffPack01Button", packs[0].gameObject, saleDialog.OnSaleOff01Clicked));
        packButtons.Add(Button("saleoffPack02Button", packs[1].gameObject, saleDialog.OnSaleOff02Clicked));
        packButtons.Add(Button("saleoffPack03Button", packs[2].gameObject, saleDialog.OnSaleOff03Clicked));
        var saleDialogTime = Text("timeSaleDialogText", saleDialogGo);
        Add<SaleOffDialog>(saleDialogGo, "closeButton", Button("closeButton", saleDialogGo), "saleoffPack01Button", packButtons[0],
            "saleoffPack02Button", packButtons[1], "saleoffPack03Button", packButtons[2], "saleOffPacks", packs);

        var hotSale = Go("hotSaleButton", canvas);
        var saleOffButton = Button("saleOffButton", hotSale);
        var saleButtonTime = Text("timeSaleButtonText", hotSale);

        var moreGame = Button("MoreGameButton", canvas);
        var moreGameButton = Add<MoreGameButton>(moreGame.gameObject, "iconImage", Image("iconImage", moreGame.gameObject));

        Add<MainMenuUI>(menu, "endlessButton", endless, "arenaButton", arena, "shopButton", shop, "spinButton", spin,
            "loadingGo", loading, "IsTest", false, "testGo", test, "saleOffDialog", saleDialog,
            "hotSaleButtonGos", new List<GameObject> { hotSale }, "timeSaleButtonText", saleButtonTime,
            "timeSaleDialogText", saleDialogTime, "saleOffButton", saleOffButton, "moreGameButton", moreGameButton);
        Add<SaleOffController>(Go("SaleOffController"));

        var setting = Go("SettingPanel", canvas);
        var content = Image("settingContentPanel", setting);
        ((RectTransform)content.transform).sizeDelta = new Vector2(200, 300);
        Add<SettingPanel>(setting, "settingButton", Button("settingButton", setting),
            "musicBgButton", Button("musicBgButton", content.gameObject), "soundButton", Button("soundButton", content.gameObject),
            "exitButton", Button("exitButton", content.gameObject),
            "soundOnSprite", Sprite("soundOn"), "soundOffSprite", Sprite("soundOff"),
            "backgroundSoundOnSprite", Sprite("musicOn"), "backgroundSoundOffSprite", Sprite("musicOff"),
            "panelContentImage", content);

        var reward = Go("TimeRewardItem", canvas);
        Add<TimeRewardItem>(reward, "mButton", Button("timeRewardButton", reward), "coinText", Text("coinText", reward),
            "timeText", Text("timeText", reward), "progessingSprite", Sprite("rewardProgressing"),
            "clampSprite", Sprite("rewardReady"), "clampDoneSprite", Sprite("rewardTaken"),
            "tapCoinParticle", Go("tapCoinParticle", reward, false), "Coin", 100, "TimeForReward", 300);

        Add<MainMenuTutorialController>(Go("MainMenuTutorialController"),
            "adventurePointer", Text("adventurePointer", canvas, "TAP TO FIGHT").gameObject,
            "shopPointer", Text("shopPointer", canvas, "TAP TO SHOP").gameObject);
    }
}
