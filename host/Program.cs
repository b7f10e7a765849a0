// host: the console start — `dotnet run --project host [scene] [--debug] [--external-translation] [--data DIR] [--assets DIR]`, then one command a line.
using System;

public static class Program
{
    /// <summary>
    /// Reads options and a scene name, starts GameHost, then passes each input line to
    /// GameHost.Execute until a quit is requested or input ends. Returns 2 on an unknown option,
    /// else 0.
    /// </summary>
    public static int Main(string[] args)
    {
        string scene = "splash", data = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
        bool debug = false, external = false;
        for (int i = 0; i < args.Length; i++)
        {
            // A --data or --assets given last, with no value after it, fails its check and reaches
            // the unknown-option branch, exiting with 2.
            if (args[i] == "--debug") debug = true;
            else if (args[i] == "--external-translation") external = true;
            else if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
            else if (args[i] == "--assets" && i + 1 < args.Length) UnityEngine.EngineHost.DataPath = args[++i]; // Application.dataPath: where the editor saves levels
            else if (args[i].StartsWith("--")) { Console.Error.WriteLine("options: [scene] [--debug] [--external-translation] [--data DIR] [--assets DIR]"); return 2; }
            else scene = args[i];
        }
        // An empty GAME_DATA_PATH or an empty --data value is passed on as null.
        if (string.IsNullOrEmpty(data)) data = null;
        Console.WriteLine("commands: wait S, click [PATH], rclick PATH, drag PATH PATH..., rdrag PATH PATH..., tap PATH, key NAME, hold NAME, release NAME, type PATH TEXT|VALUE, screen, board, quit");
        GameHost.Live = Console.Out;
        GameHost.Start(scene, debug, external, data);
        string line;
        while (!GameHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // Echoes each command when input is redirected, so the output reads as a transcript.
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            GameHost.Execute(line);
        }
        return 0;
    }
}
