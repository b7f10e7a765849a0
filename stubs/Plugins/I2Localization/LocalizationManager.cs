// Replacement of I2 Localization (I2.Loc): LocalizationManager, the current language and the term look-up.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        static List<LanguageSource> sources;
        static string currentLanguage;

        /// <summary>Raised by LocalizeAll (and by a language change): labels re-read their terms.</summary>
        public static event Action OnLocalizeEvent;

        static LocalizationManager() { EngineHost.OnReset += () => { sources = null; currentLanguage = null; OnLocalizeEvent = null; }; }

        public static List<LanguageSource> Sources { get { InitializeIfNeeded(); return sources; } }

        /// <summary>On first use, the term table is read from the text asset "I2Languages" (Key;Type;Desc;English;...).</summary>
        public static void InitializeIfNeeded()
        {
            if (sources != null) return;
            var source = new LanguageSource();
            var asset = Resources.Load("I2Languages") as TextAsset;
            if (asset != null) source.Import_CSV(string.Empty, asset.text, eSpreadsheetUpdateMode.Replace, ';');
            if (source.mLanguages.Count == 0) source.mLanguages.Add(new LanguageData { Name = "English" });
            sources = new List<LanguageSource> { source };
            currentLanguage = source.mLanguages[0].Name;
        }

        /// <summary>Setting a language no source has keeps the current one; the name stored is the source's.</summary>
        public static string CurrentLanguage
        {
            get { InitializeIfNeeded(); return currentLanguage; }
            set
            {
                InitializeIfNeeded();
                foreach (var s in sources)
                {
                    int i = s.GetLanguageIndex(value);
                    if (i < 0) continue;
                    string name = s.mLanguages[i].Name;
                    if (name != currentLanguage) { currentLanguage = name; LocalizeAll(); }
                    return;
                }
            }
        }

        /// <summary>The current language's text; the first language's when that is empty; "" for unknown terms.</summary>
        public static string GetTermTranslation(string Term, bool FixForRTL = true)
        {
            foreach (var s in Sources)
            {
                var t = s.GetTermData(Term);
                if (t == null) continue;
                int i = s.GetLanguageIndex(currentLanguage);
                string text = i >= 0 && i < t.Languages.Count ? t.Languages[i] : null;
                return string.IsNullOrEmpty(text) && t.Languages.Count > 0 ? t.Languages[0] : text ?? "";
            }
            return string.Empty;
        }

        public static void LocalizeAll(bool Force = false) { OnLocalizeEvent?.Invoke(); }
    }
}
