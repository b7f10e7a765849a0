// Stand-in of the Unity engine: EngineHost, the control surface through which the host and the tests drive the engine (not part of Unity).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static event Action OnReset;

        /// Destroys every object (no messages), forgets scenes, prefabs, pending loads, Time and Input state,
        /// exceptions, opened URLs and the quit flag, then raises OnReset. Paths, IsDebugBuild and LogHandler stay.
        public static void Reset()
        {
            Engine.Clear();
            foreach (var p in Resources.prefabs.Values) Engine.MarkDestroyed(p);
            Resources.prefabs.Clear();
            Resources.builders.Clear();
            Time.Reset();
            Input.Reset();
            Exceptions.Clear();
            OpenedUrls.Clear();
            QuitRequested = false;
            OnReset?.Invoke();
        }

        public static void RegisterScene(string name, Action build)
        {
            int i = Engine.SceneIndex(name);
            if (i >= 0) Engine.Scenes[i] = (name, build); else Engine.Scenes.Add((name, build));
        }

        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            Resources.builders[path] = build;
            Resources.prefabs.Remove(path);
        }

        public static void Frame() => Engine.Frame();

        public static string DataPath { get; set; } = DefaultDataPath();
        static string persistent = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity3d-standin");
        public static string PersistentDataPath
        {
            get { Directory.CreateDirectory(persistent); return persistent; }
            set => persistent = value;
        }
        public static bool IsDebugBuild { get; set; }
        public static Action<LogType, string> LogHandler { get; set; } =
            (type, text) => Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
        public static List<Exception> Exceptions { get; } = new List<Exception>();

        public static void KeyPress(KeyCode key) => Input.pulses.Add(key);
        public static void KeyHold(KeyCode key) => Input.held.Add(key);
        public static void KeyRelease(KeyCode key) { Input.held.Remove(key); Input.pulses.Remove(key); }
        public static void MouseButton(int button, bool down)
        {
            if (down) { KeyHold(KeyCode.Mouse0 + button); KeyPress(KeyCode.Mouse0 + button); }
            else Input.held.Remove(KeyCode.Mouse0 + button);
        }
        public static Vector3 MousePosition { get => Input.mouse; set => Input.mouse = value; }

        public static IEnumerable<GameObject> SceneObjects =>
            Engine.Objects.Where(g => !g.destroyed && g.transform.parent == null).ToArray();

        public static GameObject FindPath(string path)
        {
            var parts = path.Trim('/').Split(new[] { '/' }, 2);
            foreach (var root in SceneObjects)
            {
                if (root.name != parts[0]) continue;
                var t = parts.Length > 1 ? root.transform.Find(parts[1]) : root.transform;
                if (t != null) return t.gameObject;
            }
            return null;
        }

        public static List<string> OpenedUrls { get; } = new List<string>();
        public static bool QuitRequested { get; internal set; }

        /// The repository's src/ folder: searched above this assembly, the current folder and this source file.
        static string DefaultDataPath([CallerFilePath] string sourceFile = "")
        {
            foreach (var start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory(), Path.GetDirectoryName(sourceFile) })
                for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                    if (File.Exists(Path.Combine(d.FullName, "src", "Game.csproj"))) return Path.Combine(d.FullName, "src");
            return Directory.GetCurrentDirectory();
        }
    }
}
