// The host's part: the Shop scene (weapons, skins, coins and skills tabs) and ShopTutorial, which adds the
// tutorial skin row and a buy dialog that closes only by buying.
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using static Make;

public static class ShopScenes
{
    /// <summary>
    /// Build and BuildTutorial differ only in the flag passed on. The flag reaches BuyYesNoDialog
    /// as its Tutorial value and decides whether the extra tutorial skin row is made.
    /// </summary>
    public static void Build() => Build(false);
    public static void BuildTutorial() => Build(true);

    static void Build(bool tutorial)
    {
        var canvas = Go("Canvas");
        var buyGo = Go("BuyYesNoDialog", canvas, false);
        var buy = Add<BuyYesNoDialog>(buyGo, "buyButton", Button("buyButton", buyGo), "cancelButton", Button("cancelButton", buyGo),
            "coinText", Text("priceText", buyGo), "Tutorial", tutorial);
        var checkGo = Go("CheckMoneyDialog", canvas, false);
        Text("checkMoneyText", checkGo, "NOT ENOUGH GOLD");
        var check = Add<CheckMoneyDialog>(checkGo, "buyGoldButton", Button("buyGoldButton", checkGo), "closeButton", Button("closeButton", checkGo),
            "viewRewardButton", Button("viewRewardButton", checkGo));
        var playerGo = Go("ShopPlayer");
        // The shop's player preview gets its own SkeletonAnimation with the player's skeleton art,
        // and PlayerShop receives that animation.
        var playerShop = Add<PlayerShop>(playerGo, "skeAni", Add<SkeletonAnimation>(playerGo, "skeletonData", Art.Player()));
        // The dialogs, back button and preview are built first because ShopSceneController is
        // handed all of them as its references.
        var shop = Add<ShopSceneController>(Go("ShopSceneController"), "buyYesNoDialog", buy, "checkMoneyDialog", check,
            "backButton", Button("backButton", canvas), "playerShop", playerShop);

        // The order of names fixes the index in every list handed to TabShopController. Tabs,
        // buttons, active and idle sprites and circles line up by position: weapon 0, skin 1, coin
        // 2, skill 3. Adding one name adds an entry to each list.
        var names = new[] { "weapon", "skin", "coin", "skill" };
        var tabs = names.Select(n => Go(n + "Tab", canvas)).ToList();
        Add<WeaponTab>(tabs[0], "weaponItemUI", WeaponRow(), "content", tabs[0].transform);
        Add<SkinTab>(tabs[1], "skinItemUI", SkinRow(), "content", tabs[1].transform);
        // The coin tab calls BuyInApp with 0 for the video coin button and 1 to 4 for the packs.
        Button("videoCoinButton", tabs[2], () => shop.BuyInApp(0));
        // pack copies i so that each lambda keeps its own number. Without the copy, every button
        // would call BuyInApp(5), the value i holds after the loop.
        for (int i = 1; i <= 4; i++) { int pack = i; Button("coinPack" + i, tabs[2], () => shop.BuyInApp(pack)); }
        Add<SkillTab>(tabs[3], "skillUIItemPrefab", SkillRow(), "content", tabs[3].transform);
        Add<TabShopController>(Go("TabShopController", canvas), "tabs", tabs,
            "buttons", names.Select(n => Button(n + "TabButton", canvas)).ToList(),
            "activeButtonImages", names.Select(n => Sprite(n + "TabActive")).ToList(),
            "disableButtonImages", names.Select(n => Sprite(n + "TabIdle")).ToList(),
            "circleButtons", names.Select(n => Go(n + "Circle", canvas)).ToList());

        if (tutorial)
        {
            // The tutorial row is a fresh copy of a skin row placed straight on the canvas,
            // outside the skin tab's content. Its SkinUIItem is given the isTutorial flag and the
            // Skin1 asset loaded from Resources.
            var row = Object.Instantiate(SkinRow(), canvas.transform, false);
            row.name = "TutorialSkinRow";
            Add<SkinUIItem>(row, "isTutorial", true, "skinTutotiralInfo", Resources.Load<SkinInfo>("Skins/Skin1"));
        }
    }

    /// <summary>
    /// Weapon and skin rows share Row. Each supplies only its icon field and its two text fields.
    /// </summary>
    static GameObject WeaponRow() => Row<WeaponUIItem>("weapon", (row, icon) => new object[] { "iconImage", icon,
        "nameText", Text("weaponName", row), "rangeText", Text("weaponRange", row) });

    static GameObject SkinRow() => Row<SkinUIItem>("skin", (row, icon) => new object[] { "skinIconImage", icon,
        "nameText", Text("skinName", row), "descriptionText", Text("skinDescription", row) });

    /// <summary>A shop row of weapons or skins: an icon button that previews or equips, a state button that buys or equips, a price.</summary>
    static GameObject Row<T>(string kind, System.Func<GameObject, Image, object[]> fields) where T : Component
    {
        var row = Engine.Prefab(typeof(T).Name);
        var main = Button(kind + "IconButton", row);
        // fields runs after the icon button exists so that it can receive that button's Image as
        // the icon. Any texts it creates are made before the state button.
        var info = fields(row, main.GetComponent<Image>());
        var state = Button(kind + "StateButton", row);
        var price = Go("coinPricePanel", row);
        // The locked, unlocked and equipped sprites are the same for every row of both kinds. Only
        // the button and text names change with kind.
        Add<T>(row, "mainButton", main, "stateButton", state, "stateImage", state.GetComponent<Image>(),
            "lockStateSprite", Sprite("stateLocked"), "unlockStateSprite", Sprite("stateUnlocked"), "selectStateSprite", Sprite("stateEquipped"),
            "coinPricePanel", price, "priceText", Text(kind + "Price", price));
        // The kind-specific pairs from fields go to a second Add on the same row, after the shared
        // pairs.
        Add<T>(row, info);
        return row;
    }

    static GameObject SkillRow()
    {
        // Skill rows are built apart from Row. They have two buttons, upgrade and buy, each with a
        // child label text, plus icon, name, lock, description and count texts.
        var row = Engine.Prefab("SkillUIItem");
        var upgrade = Button("skillUpgradeButton", row);
        Text("label", upgrade.gameObject);
        var buy = Button("skillBuyButton", row);
        Text("label", buy.gameObject);
        Add<SkillUIItem>(row, "skillIconImage", Image("skillIcon", row), "skillName", Text("skillName", row),
            "lockAtLevelText", Text("skillLock", row), "descriptionText", Text("skillDescription", row),
            "numberText", Text("skillNumber", row), "upgradeButton", upgrade, "buyButton", buy);
        return row;
    }
}
