// The host: launches the game as the phone does (managers, then MainMenu) or opens a scene as the editor's Play does,
// then takes the player's typed commands, one a line, from standard input.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class Program
{
    const string Usage = "commands: scene NAME | click NAME[#N] | tap left|right | key left|right|y | wait SECONDS | look | quit\n" +
                         "options: --prefs FILE (PlayerPrefs, loaded at launch, written at quit) --remote FILE (RemoteSettings JSON)";

    public static int Main(string[] args)
    {
        string prefs = null, remote = null;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--prefs") prefs = args[i + 1];
            else if (args[i] == "--remote") remote = args[i + 1];
            else { Console.WriteLine(Usage); return 2; }
        }
        Host.Setup(prefs, remote);
        var lines = new List<string>();
        string line;
        bool launched = false;
        Console.WriteLine(Usage);
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            string arg = words.Length > 1 ? words[1].Trim() : "";
            if (!launched)
            {
                launched = true;
                Engine.Launch(words[0] == "scene" ? arg : "MainMenu");
                Host.Frame();
                if (words[0] == "scene") continue;
            }
            Run(words[0], arg);
        }
        if (!launched) { Engine.Launch("MainMenu"); Engine.Frame(); }
        PlayerPrefs.Save();
        return 0;
    }

    static void Run(string command, string arg)
    {
        switch (command)
        {
            case "scene": Engine.LoadScene(arg); Host.Frame(); break;
            case "click": if (!Host.Click(arg)) Console.WriteLine("> no button " + arg + " to click"); break;
            case "tap": Host.Tap(arg == "left"); break;
            case "key": Host.Key(arg == "left" ? KeyCode.LeftArrow : arg == "right" ? KeyCode.RightArrow : KeyCode.Y); break;
            case "wait": Host.Wait(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
            case "look": Console.Write(Host.Look()); break;
            case "quit": Application.Quit(); break;
            default: Console.WriteLine(Usage); break;
        }
    }
}
