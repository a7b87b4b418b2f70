using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game as the host does: a fresh engine, the launch, and the player's clicks, taps and waits.</summary>
public static class Play
{
    static readonly string prefsFile = Path.Combine(Path.GetTempPath(), "game-tests.prefs.json");

    /// <summary>A first launch on a new phone, into the given scene (MainMenu, as the phone does, by default).</summary>
    public static void Launch(string scene = "MainMenu", Action before = null)
    {
        Engine.Reset();
        File.Delete(prefsFile);
        Relaunch(scene, before);
    }

    /// <summary>Quits (PlayerPrefs written) and launches again with what the phone kept, and the game's statics fresh as in a new process.</summary>
    public static void Relaunch(string scene = "MainMenu", Action before = null)
    {
        PlayerPrefs.Save();
        Logic.IsEndLess = false;
        DevOne.Patterns.Dispatcher.actionDic.Clear();
        Host.Setup(prefsFile);
        UnityEngine.Random.InitState(7);
        before?.Invoke();
        Engine.Launch(scene);
        Engine.Frame();
    }

    public static bool Logged(string text) => Engine.Log.Any(l => l != null && l.Contains(text));

    public static T Find<T>(string name) where T : Component =>
        UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.name == name);

    public static string Text(string name) => Find<UnityEngine.UI.Text>(name)?.text;
}
