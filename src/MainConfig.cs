/*
 * Holds the build's language and publisher settings and drives localization, the cheat key and
 * creation of the menu forms. Main.Load calls CheckExternalTranslation and, only when it returns
 * false, ConfiguraGameLanguage; Main.FinishLoading calls LoadPrefabs, which stores the created
 * forms on Main.main for other code to show. Start reports the publisher and language as an
 * analytics event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using I2.Loc;
using UnityEngine;
using UnityEngine.Analytics;
using Debug = UnityEngine.Debug;

public class MainConfig : MonoBehaviour
{
    public bool CheatMode;
    public bool ExternalTranslation;

    public GameLanguage GameLanguage;
    public Publisher Publisher;

    private void Start()
    {
        // Debug builds always get the cheat key; other builds keep whatever CheatMode was set to.
        if (Debug.isDebugBuild)
        {
            CheatMode = true;
        }
        Analytics.CustomEvent("Game Started", new Dictionary<string, object> { { "Publisher", Publisher.ToString() }, { "GameLanguage", GameLanguage.ToString() } });
    }

    private void Update()
    {
        if (CheatMode)
        {
            // Each press of F5 flips the time scale between 1 and 5, however long it is held.
            if (Input.GetKeyDown(KeyCode.F5))
            {
                Time.timeScale = Time.timeScale == 1.0f ? 5 : 1;
            }
        }
    }

    public bool CheckExternalTranslation()
    {
        Debug.Log(LocalizationManager.CurrentLanguage);
        if (ExternalTranslation)
        {
            var csv = string.Empty;
            // Each fixed language reads its own CSV from StreamingAssets, AutoDetect reads
            // lang.csv, and any other enum value throws.
            switch (GameLanguage)
            {
                case GameLanguage.AutoDetect:
                    csv = File.ReadAllText(Application.streamingAssetsPath + "/lang.csv");
                    break;
                case GameLanguage.English:
                    csv = File.ReadAllText(Application.streamingAssetsPath + "/en.csv");
                    break;
                case GameLanguage.Frech:
                    csv = File.ReadAllText(Application.streamingAssetsPath + "/fr.csv");
                    break;
                case GameLanguage.German:
                    csv = File.ReadAllText(Application.streamingAssetsPath + "/de.csv");
                    break;
                case GameLanguage.Portuguese:
                    csv = File.ReadAllText(Application.streamingAssetsPath + "/br.csv");
                    break;
                case GameLanguage.Spanish:
                    csv = File.ReadAllText(Application.streamingAssetsPath + "/es.csv");
                    break;
                case GameLanguage.Italian:
                    csv = File.ReadAllText(Application.streamingAssetsPath + "/it.csv");
                    break;
                case GameLanguage.Dutch:
                    csv = File.ReadAllText(Application.streamingAssetsPath + "/nl.csv");
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            // The semicolon-separated CSV replaces the contents of the first localization source,
            // and the first language listed in it becomes current, so the wanted language must
            // come first in the file.
            LocalizationManager.Sources[0].Import_CSV(string.Empty, csv, eSpreadsheetUpdateMode.Replace, ';');
            LocalizationManager.CurrentLanguage = LocalizationManager.Sources[0].mLanguages[0].Name;
            LocalizationManager.LocalizeAll(false);
            // Returning true tells Main.Load to skip ConfiguraGameLanguage.
            return true;
        }
        return false;
    }

    public void ConfiguraGameLanguage()
    {
        // An empty saved language is filled with the system language's enum name, so
        // SystemLanguage.French gives "French".
        if (Main.main.SaveData.GameLanguage == string.Empty)
        {
            Main.main.SaveData.GameLanguage = Application.systemLanguage.ToString();
        }
        // A fixed GameLanguage then overrides the saved value; AutoDetect keeps it, and any other
        // value throws.
        switch (GameLanguage)
        {
            case GameLanguage.AutoDetect:
                break;
            case GameLanguage.English:
                Main.main.SaveData.GameLanguage = "English";
                break;
            case GameLanguage.Frech:
                Main.main.SaveData.GameLanguage = "French";
                break;
            case GameLanguage.German:
                Main.main.SaveData.GameLanguage = "German (Standard)";
                break;
            case GameLanguage.Portuguese:
                Main.main.SaveData.GameLanguage = "Portuguese";
                break;
            case GameLanguage.Spanish:
                Main.main.SaveData.GameLanguage = "Spanish";
                break;
            case GameLanguage.Italian:
                Main.main.SaveData.GameLanguage = "Italian";
                break;
            case GameLanguage.Dutch:
                Main.main.SaveData.GameLanguage = "Dutch";
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
        LocalizationManager.CurrentLanguage = Main.main.SaveData.GameLanguage;
    }

    public void LoadPrefabs()
    {
        Debug.Log("Starting Form Options...");
        // Desktop players and the Windows editor get the desktop options form; every other
        // platform gets the mobile one.
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.LinuxPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            Main.main.formOptions = (GameObject)Instantiate(Resources.Load("Prefabs/formOptions"));
        }
        else
        {
            Main.main.formOptions = (GameObject)Instantiate(Resources.Load("Prefabs/formOptionsMobile"));
        }
        // Each form is parented under this component and deactivated, so it stays hidden until
        // other code enables it through Main.main.
        Main.main.formOptions.transform.parent = transform;
        Main.main.formOptions.gameObject.SetActive(false);

        Debug.Log("Starting Form GameMode...");
        Main.main.formGameMode = (GameObject)Instantiate(Resources.Load("Prefabs/formGameMode"));
        Main.main.formGameMode.transform.parent = transform;
        Main.main.formGameMode.gameObject.SetActive(false);
        Debug.Log("Starting Form Quit Game...");
        Main.main.formQuitGame = (GameObject)Instantiate(Resources.Load("Prefabs/formQuitGame"));
        Main.main.formQuitGame.transform.parent = transform;
        Main.main.formQuitGame.gameObject.SetActive(false);
        Debug.Log("Starting Form Extras");
        // One publisher value selects its own extras prefab; all others share the default one.
        if (Publisher == Publisher.BigFish)
        {
            Main.main.formExtras = (GameObject)Instantiate(Resources.Load("Prefabs/formExtrasBigFish"));
        }
        else
        {
            Main.main.formExtras = (GameObject)Instantiate(Resources.Load("Prefabs/formExtras"));
        }
        Main.main.formExtras.transform.parent = transform;
        Main.main.formExtras.gameObject.SetActive(false);
    }
}
