// The host's part: the LuckyWheel scene: the wheel with an item of each prize around it, the gift dialog and the back button.
using System;
using System.Collections.Generic;
using UnityEngine;
using static Make;

public static class LuckyWheelScene
{
    public static void Build()
    {
        var canvas = Go("Canvas");
        var wheel = Go("wheel", canvas);
        var items = new List<SpinItem>();
        var types = (SpinItemType[])Enum.GetValues(typeof(SpinItemType));
        for (int i = 0; i < types.Length; i++)
        {
            var item = Go("wheelItem" + types[i], wheel);
            item.transform.localEulerAngles = new Vector3(0, 0, i * 360f / types.Length);
            items.Add(Add<SpinItem>(item, "spinIcon", Add<UnityEngine.UI.Image>(Go("icon", item), "sprite", Sprite("prize" + types[i])), "Type", types[i]));
        }
        var dialog = Go("SpinGiftDialog", canvas, false);
        var content = Go("content", dialog);
        content.transform.localScale = Vector3.zero;
        var gift = Add<SpinGiftDialog>(dialog, "content", content.transform, "iconImage", Image("giftIcon", content),
            "okButton", Button("okButton", content), "descriptionText", Text("descriptionText", content));
        var spin = Add<SpinController>(Go("SpinController"), "wheelTransform", wheel.transform, "CanSpinSprite", Sprite("canSpin"),
            "CantSpinSprite", Sprite("cantSpin"), "VideoSpinSprite", Sprite("videoSpin"), "spinButton", Button("spinButton", canvas),
            "RoundMin", 3, "RoundMax", 6, "DurationMin", 3f, "DurationMax", 5f, "wheelContent", wheel.transform,
            "spinGiftDialog", gift, "wheelItems", items);
        Button("backButton", canvas, spin.Back);
    }
}

public static class CubeScene
{
    /// <summary>The cube mode, which nothing in the game loads by name: open it with "scene Cube".</summary>
    public static void Build()
    {
        var cube = Engine.Prefab("EnemyCube");
        Add<UnityEngine.UI.Image>(cube, "sprite", Sprite("cube"));
        Add<SpawnCubeManager>(Go("SpawnCubeManager"), "enemyPrefab", Add<EnemyCube>(cube), "Number", 5, "StartDistance", 2f, "Spacing", 1.5f);
        Add<GameControllerCube>(Go("GameControllerCube"));
    }
}
