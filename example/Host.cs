// The host's part: registers the manager prefabs and a builder per scene name, and says what the player sees.
using System.Linq;
using System.Text;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>A fresh engine with the game's prefabs and scenes registered.</summary>
    public static void Setup(string prefsFile = null, string remoteFile = null)
    {
        Engine.Reset();
        if (prefsFile != null) PlayerPrefs.Load(prefsFile);
        if (remoteFile != null) RemoteSettings.Load(remoteFile);
        Engine.ResourceFolders["Managers"] = Managers.Build();
        Engine.Scenes["MainMenu"] = MainMenuScene.Build;
        Engine.Scenes["GamePlay"] = GamePlayScene.Build;
        Engine.Scenes["GamePlayTutorial"] = GamePlayScene.BuildTutorial;
        Engine.Scenes["Endless"] = EndlessScenes.Build;
        Engine.Scenes["EndlessBoss"] = EndlessScenes.BuildBoss;
        Engine.Scenes["Shop"] = ShopScenes.Build;
        Engine.Scenes["ShopTutorial"] = ShopScenes.BuildTutorial;
        Engine.Scenes["LuckyWheel"] = LuckyWheelScene.Build;
        Engine.Scenes["Cube"] = CubeScene.Build;
    }

    /// <summary>Runs frames of 1/60 s for the given seconds.</summary>
    public static void Wait(float seconds)
    {
        for (int i = 0; i < System.Math.Max(1, (int)System.Math.Round(seconds * 60)); i++) Frame();
    }

    /// <summary>The player's click on the named button (NAME#2 for the second of that name); false when it can't be clicked.</summary>
    public static bool Click(string name)
    {
        int index = 1;
        int hash = name.LastIndexOf('#');
        if (hash > 0) { index = int.Parse(name.Substring(hash + 1)); name = name.Substring(0, hash); }
        var button = Object.FindObjectsOfType<Button>().Where(b => b.name == name).Skip(index - 1).FirstOrDefault();
        bool clicked = button != null && button.Click();
        Frame();
        return clicked;
    }

    /// <summary>A tap on one half of the play field, and the next frame, in which the game answers it.</summary>
    public static void Tap(bool left)
    {
        Input.Tap(left ? Screen.width / 4f : Screen.width * 3 / 4f);
        Engine.Frame();
        Frame();
    }

    public static void Key(KeyCode key)
    {
        Input.PressKey(key);
        Frame();
    }

    /// <summary>A frame; when it loaded a scene, one more, so that the new scene has started before the player acts.</summary>
    public static void Frame()
    {
        int scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().handle;
        Engine.Frame();
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().handle != scene) Engine.Frame();
    }

    /// <summary>What the player sees: the open dialogs and panels, the visible texts and buttons, and the characters on the field.</summary>
    public static string Look()
    {
        var sb = new StringBuilder();
        sb.AppendLine("scene " + Engine.ActiveScene + "   coins " + GameInfo.COIN.Value + (Time.timeScale == 0 ? "   (time stopped)" : ""));
        var dialogs = Object.FindObjectsOfType<Transform>().Where(t => (t.name.EndsWith("Dialog") || t.name.EndsWith("Panel")) && !t.parent.name.EndsWith("(Clone)"));
        sb.AppendLine("dialogs: " + string.Join(", ", dialogs.Select(t => t.name + (t.localPosition.y != 0 ? " (y " + t.localPosition.y + ")" : ""))));
        foreach (var text in Object.FindObjectsOfType<Text>().Where(t => t.text != ""))
            sb.AppendLine("  text " + text.name + ": " + text.text);
        var buttons = Object.FindObjectsOfType<Button>().ToList();
        sb.AppendLine("buttons: " + string.Join(", ", buttons.Select((b, i) =>
        {
            int n = buttons.Take(i + 1).Count(o => o.name == b.name);
            var image = b.GetComponent<Image>();
            return b.name + (n > 1 ? "#" + n : "") + (image != null && image.sprite != null && image.sprite.name != b.name ? " [" + image.sprite.name + "]" : "")
                + (b.interactable ? "" : " (disabled)") + (b.GetComponent<Outline>() != null ? " (outlined)" : "");
        })));
        var arrows = Object.FindObjectsOfType<WaveButton>();
        if (arrows.Length > 0 && Object.FindObjectOfType<WaveUI>().transform.localScale.x > 0)
            sb.AppendLine("arrows: " + string.Join(" ", arrows.Select(a => (a.Side < 0 ? "left" : "right") + (a.Type == WaveButton.WaveButtonType.Correct ? "(ok)" : a.Type == WaveButton.WaveButtonType.Fail ? "(failed)" : "")))
                + "   time bar " + Object.FindObjectOfType<Slider>().value.ToString("0.00"));
        var cubes = Object.FindObjectsOfType<EnemyCube>();
        if (cubes.Length > 0) sb.AppendLine("cubes: " + string.Join(", ", cubes.OrderBy(c => System.Math.Abs(c.transform.position.x)).Select(c => (c.side < 0 ? "left" : "right") + " x " + c.transform.position.x.ToString("0.0"))));
        foreach (var ske in Object.FindObjectsOfType<SkeletonAnimation>())
        {
            var entry = ske.AnimationState.GetCurrent(0);
            var boss = ske.GetComponent<BossController>();
            var bossPlayer = ske.GetComponent<BossPlayer>();
            var trail = ske.GetComponent<MeleeWeaponTrail>();
            sb.AppendLine("  character " + ske.name + " x " + ske.transform.position.x.ToString("0.0") + (entry != null ? " " + entry.Animation.Name : "")
                + (ske.Skeleton.Skin != null ? " skin " + ske.Skeleton.Skin.Name : "") + (trail != null ? (trail.Emit ? " trail emitting" : " no trail") : "")
                + (boss != null ? " health " + boss.Health + "/" + boss.healthMax : "") + (bossPlayer != null && bossPlayer.enabled ? " hearts " + bossPlayer.Health : ""));
        }
        return sb.ToString();
    }
}
