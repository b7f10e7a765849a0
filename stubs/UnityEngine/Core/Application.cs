// Stand-in of the Unity engine: Application, scenes loaded through the host's registered builders (plain stand-in, not Unity's code).
using System;
using System.Globalization;

namespace UnityEngine
{
    public static class Application
    {
        public static string dataPath => EngineHost.DataPath;
        public static string persistentDataPath => EngineHost.PersistentDataPath;
        public static string streamingAssetsPath => dataPath + "/StreamingAssets";
        /// <summary>
        /// These are fixed values: this always reports a Windows player that is playing and not in
        /// the editor, whatever the real host, unlike Unity, which reports where it actually runs.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.WindowsPlayer;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }

        public static string loadedLevelName => Engine.LoadedLevelName;
        public static int loadedLevel => Engine.LoadedLevel;
        public static void LoadLevel(string name) => Engine.RequestLoad(name, false);
        public static void LoadLevelAdditive(string name) => Engine.RequestLoad(name, true);
        public static AsyncOperation LoadLevelAsync(string name) => Engine.RequestLoadAsync(name, false);
        public static AsyncOperation LoadLevelAdditiveAsync(string name) => Engine.RequestLoadAsync(name, true);

        public static SystemLanguage systemLanguage
        {
            get
            {
                var c = CultureInfo.CurrentUICulture;
                if (c.TwoLetterISOLanguageName == "zh")
                    return c.Name.Contains("Hant") || c.Name.EndsWith("TW") || c.Name.EndsWith("HK") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                // "Portuguese (Brazil)" -> Portuguese; the invariant culture -> English
                return Enum.TryParse(c.EnglishName.Split(' ')[0], out SystemLanguage l) ? l : SystemLanguage.English;
            }
        }

        /// <summary>
        /// Opens nothing: it only records the URL and prints it, unlike Unity, which hands it to
        /// the system's browser or handler.
        /// </summary>
        public static void OpenURL(string url)
        {
            EngineHost.OpenedUrls.Add(url);
            Console.WriteLine("open URL: " + url);
        }

        public static void Quit()
        {
            Engine.Quit();
            EngineHost.QuitRequested = true;
        }
    }

    public enum SystemLanguage
    {
        Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7,
        Danish = 8, Dutch = 9, English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15,
        Greek = 16, Hebrew = 17, Hugarian = 18, Icelandic = 19, Indonesian = 20, Italian = 21, Japanese = 22,
        Korean = 23, Latvian = 24, Lithuanian = 25, Norwegian = 26, Polish = 27, Portuguese = 28, Romanian = 29,
        Russian = 30, SerboCroatian = 31, Slovak = 32, Slovenian = 33, Spanish = 34, Swedish = 35, Thai = 36,
        Turkish = 37, Ukrainian = 38, Vietnamese = 39, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42,
        Hungarian = 18,
    }
}
