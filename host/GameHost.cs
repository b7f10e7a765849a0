// host: does Unity's part — registers the scenes and prefabs, runs the frames, takes the player's commands and tells what happens.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public static class GameHost
{
    /// <summary>When set (the console), every line is also written here as it happens.</summary>
    public static TextWriter Live;
    static readonly StringBuilder output = new StringBuilder();

    static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>
    {
        { "splash", SplashScene.Build }, { "loading", LoadingScene.Build },
        { "mainmenu", MainMenuScene.Build }, { "musicsfx", MusicSfxScene.Build },
        { "credits", CreditsScene.Build },
        { "level", LevelScene.Build }, { "editor", EditorScene.Build },
        { "garden", GardenScene.Build },
    };
    static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>
    {
        { "Main", MainPrefab.MainObject }, { "Prefabs/Cursor", MainPrefab.Cursor }, { "Prefabs/prefab_loading", MainPrefab.Loading },
        { "Prefabs/formOptions", FormPrefabs.Options }, { "Prefabs/formGameMode", FormPrefabs.GameMode },
        { "Prefabs/formQuitGame", FormPrefabs.QuitGame }, { "Prefabs/formExtras", FormPrefabs.Extras },
        { "MainMenuBackground", MenuBackgroundPrefab.Build },
        GardenPrefabs.All(), // the garden's prefabs: tiles' hover mark, gardener, walker, items, scenery, fences, animations...
        LevelPrefabs.All(), // the level's prefabs: the BoardItems pool's, the objectives' icon, the backgrounds
    };

    /// <summary>A fresh engine and game, the scenes and prefabs registered, the first scene loaded and its first frame run.</summary>
    public static string Start(string firstScene = "splash", bool debugBuild = false, bool externalTranslation = false, string dataPath = null)
    {
        EngineHost.Reset();
        ResetGameStatics();
        Pointer.Reset();
        Observer.Reset();
        output.Clear();
        lastLog = null;
        repeats = 0;
        quitTold = false;
        EngineHost.IsDebugBuild = debugBuild;
        Screen.fullScreen = true; // the build's player setting: a desktop game starts full screen
        if (dataPath != null) { Directory.CreateDirectory(dataPath); EngineHost.PersistentDataPath = dataPath; }
        EngineHost.LogHandler = Log;
        MainPrefab.ExternalTranslation = externalTranslation;
        foreach (var s in scenes) EngineHost.RegisterScene(s.Key, s.Key == "splash" ? Observer.Scene(s.Key, s.Value) : HoldingMain(Observer.Scene(s.Key, s.Value)));
        foreach (var p in prefabs) EngineHost.RegisterPrefab(p.Key, p.Value);
        Application.LoadLevel(firstScene);
        Step();
        return Flush();
    }

    /// <summary>A first scene other than splash holds the Main object itself (Main.Awake allows it): made before the scene's objects, it wakes first.</summary>
    static Action HoldingMain(Action build) => () => { if (!Main.main) MainPrefab.MainObject(); build(); };

    /// <summary>Runs one command of the player (wait, click, rclick, drag, rdrag, tap, key, hold, release, type, screen, board, quit) and returns what it printed.</summary>
    public static string Execute(string commandLine)
    {
        var line = commandLine.Trim();
        int sp = line.IndexOf(' ');
        string cmd = sp < 0 ? line : line.Substring(0, sp), rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
        switch (cmd)
        {
            case "": case "#": break;
            case "wait":
                if (!float.TryParse(rest, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float s)) { Print("wait needs seconds, e.g. wait 2"); break; }
                for (int i = 0, n = (int)Math.Round(s * 50); i < n && !EngineHost.QuitRequested; i++) Step();
                break;
            case "click": Pointer.Click(Unquote(rest), 0); break;
            case "rclick": Pointer.Click(Unquote(rest), 1); break;
            case "drag": Pointer.Drag(Words(rest)); break;
            case "rdrag": Pointer.Drag(Words(rest), 1); break;
            case "tap": Pointer.Tap(Unquote(rest)); break;
            case "key": case "hold": case "release":
                if (rest.Length == 1 && char.IsDigit(rest[0])) rest = "Alpha" + rest;
                if (!Enum.TryParse(rest, true, out KeyCode key) || char.IsDigit(rest[0])) { Print("no key named " + rest + " (KeyCode names: A, Alpha1, Escape, Return, F5, LeftControl...)"); break; }
                if (cmd == "hold") EngineHost.KeyHold(key);
                else if (cmd == "release") EngineHost.KeyRelease(key);
                else { EngineHost.KeyPress(key); Step(); Step(); }
                break;
            case "type":
                var m = Regex.Match(rest, "^(\"[^\"]*\"|\\S+)\\s+(.*)$");
                if (!m.Success) { Print("type needs a path and a text"); break; }
                Pointer.Type(Unquote(m.Groups[1].Value), Unquote(m.Groups[2].Value));
                break;
            case "screen": Observer.Screen(); break;
            case "board": Print(Observer.Board()); break;
            case "quit": Guard(Application.Quit); break;
            default: Print("unknown command: " + cmd + " (wait S, click [PATH], rclick PATH, drag PATH PATH..., rdrag PATH PATH..., tap PATH, key NAME, hold NAME, release NAME, type PATH TEXT|VALUE, screen, board, quit)"); break;
        }
        if (EngineHost.QuitRequested && !quitTold)
        {
            quitTold = true;
            Print("the game has quit" + (File.Exists(Path.Combine(Application.persistentDataPath, "save.dat")) ? " (saved)" : ""));
        }
        return Flush();
    }

    static bool quitTold;

    public static bool QuitRequested => EngineHost.QuitRequested;

    /// <summary>One frame: the mouse's per-frame messages, the engine's frame, then what the player notices.</summary>
    internal static void Step()
    {
        Pointer.BeforeFrame();
        EngineHost.Frame();
        Observer.AfterFrame();
    }

    internal static void Print(string text)
    {
        if (repeats > 0 && !text.StartsWith("  (the same")) Repeats();
        output.AppendLine(text);
        Live?.WriteLine(text);
    }

    static string Flush() { Repeats(); var s = output.ToString(); output.Clear(); return s; }

    static string lastLog;
    static int repeats;

    /// <summary>Debug lines of the game; a line repeated frame after frame (an exception in Update) is told once with its count.</summary>
    static void Log(LogType type, string text)
    {
        text = type == LogType.Log ? "  log: " + text : "  " + type.ToString().ToLowerInvariant() + ": " + text;
        if (text == lastLog) { repeats++; return; }
        Repeats();
        lastLog = text;
        Print(text);
    }

    static void Repeats()
    {
        if (repeats > 0) Print("  (the same " + (lastLog.StartsWith("  log") ? "line" : "message") + " " + repeats + " more times)");
        repeats = 0;
        lastLog = null;
    }

    /// <summary>Game code run by the host outside a frame: its exception is logged and kept, as the engine does in a frame.</summary>
    internal static void Guard(Action action)
    {
        try { action(); }
        catch (Exception ex) { EngineHost.Exceptions.Add(ex); Debug.LogException(ex); }
    }

    static string Unquote(string s) => s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"' ? s.Substring(1, s.Length - 2) : s;

    /// <summary>Space-separated words; "a quoted path" is one word (names may hold spaces).</summary>
    static List<string> Words(string s) => Regex.Matches(s, "\"[^\"]*\"|\\S+").Select(m => m.Value).ToList();

    // ---- the game's statics live once per process: a new start puts them back as they were before the first one

    static List<(FieldInfo field, object value, bool empty)> initial;

    static void ResetGameStatics()
    {
        const BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        var game = typeof(Main).Assembly;
        if (initial == null)
        {
            initial = new List<(FieldInfo, object, bool)>();
            foreach (var t in game.GetTypes().Where(t => !t.ContainsGenericParameters))
                foreach (var f in t.GetFields(flags).Where(f => !f.IsLiteral))
                {
                    var v = f.GetValue(null);
                    initial.Add((f, v, v is IList l && !l.IsFixedSize && l.Count == 0 || v is IDictionary d && d.Count == 0));
                }
            return;
        }
        foreach (var (f, v0, empty) in initial)
        {
            if (empty) { (v0 as IList)?.Clear(); (v0 as IDictionary)?.Clear(); }
            if (f.IsInitOnly) continue;
            // a plain game object made by the initializer (e.g. a list holder) is made anew
            bool remake = !empty && v0 != null && v0.GetType().Assembly == game && !(v0 is UnityEngine.Object) && v0.GetType().GetConstructor(Type.EmptyTypes) != null;
            f.SetValue(null, remake ? Activator.CreateInstance(v0.GetType()) : v0);
        }
    }
}
