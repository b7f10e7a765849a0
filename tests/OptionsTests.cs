// Options, saving and resuming, language, quit, extras and credits: the jobs and the rules they rest on.
using System.IO;
using System.Linq;
using I2.Loc;
using UnityEngine;
using Xunit;
using static ProfileTests;

/// <summary>
/// Every test starts at the main menu through ProfileTests.Menu, which the using static brings in,
/// and works against the save in the data folder; several tests quit and start again so that the
/// next start shows what the save kept.
/// </summary>
public class OptionsTests : TestGame
{
    /// <summary>
    /// The legacy save.sav is looked for in this same folder, so a converted save replaces it here.
    /// </summary>
    string SaveFile => Path.Combine(data, "save.dat");
    /// <summary>
    /// Because this is a property, each read goes through Main.main again, so after a new start it
    /// gives the data that start loaded, not the earlier object.
    /// </summary>
    static SaveData Save => Main.main.SaveData;
    static interfaceOptions Options => Main.main.formOptions.GetComponent<interfaceOptions>();

    /// <summary>A main menu with the saved player Ann, the options dialog open.</summary>
    void OpenOptions(bool newStart = true)
    {
        // With newStart false, a test can reopen the dialog in a running game without a second
        // start or a second player.
        if (newStart) { Menu(data); Create("Ann"); }
        // The wait lets the dialog finish opening before its controls are read or clicked.
        Run("click mainmenu/interfaceBase/btOptions", "wait 2");
    }

    [Fact]
    public void Options_FilledFromSave_ApplyAtOnce_OkKeepsThemAfterNewStart()
    {
        OpenOptions();
        // A fresh save holds 0.7 for music; the Cancel test expects the same for both volumes once
        // they are restored.
        Assert.Equal(0.7f, Options.MusicVolume.Value);
        Assert.Equal(Save.FullScreen, Options.cbFullScreen.IsOn);
        Assert.Equal("Untimed", Options.labelGameMode.text);
        Assert.Equal((true, false), (Main.main.GameCursor.gameObject.activeSelf, Cursor.visible)); // the game cursor in place of the system one
        // Each control applies its change as it moves, before OK, as the asserts below show while
        // the dialog is still open; the three checkbox clicks turn their true defaults to false.
        Run("type Main/formOptions/MusicVolume 0.2", "type Main/formOptions/SFXVolume 0.4", "click Main/formOptions/cbFullScreen",
            "click Main/formOptions/cbShowHelp", "click Main/formOptions/cbCustomCursor", "click Main/formOptions/GroupLanguage/btFrench", "wait 0.1");
        Assert.Equal((0.2f, 0.4f, false, false), (Save.MusicVolume, Save.SfxVolume, Save.FullScreen, Main.main.player.ShowHelp));
        Assert.Equal((false, true), (Main.main.GameCursor.gameObject.activeSelf, Cursor.visible));
        // MasterAudio's master level follows the SFX slider (0.4), not the music one (0.2).
        Assert.Equal(0.4f, DarkTonic.MasterAudio.MasterAudio.MasterVolumeLevel);
        Assert.Equal("French", LocalizationManager.CurrentLanguage);
        // The menu label shows that the switch translates text already on screen, not only the
        // manager's current language.
        Assert.Equal("Jouer", EngineHost.FindPath("mainmenu/interfaceBase/btPlay/label").GetComponent<TMPro.TextMeshPro>().text);
        Run("click Main/formOptions/btGameMode", "wait 2", "click Main/formGameMode/GameModeGroup/btPieceOfCake", "click Main/formGameMode/btOk", "wait 2");
        Assert.Equal("Facile comme tout", Options.labelGameMode.text);
        // OK and then quit write the save, and the next Menu start reads it back.
        Run("click Main/formOptions/btOk", "wait 1", "quit");

        Menu(data);
        Assert.Equal((0.2f, 0.4f, false, false), (Save.MusicVolume, Save.SfxVolume, Save.FullScreen, Main.main.player.ShowHelp));
        Assert.Equal(("French", GameMode.gmPieceOfCake), (LocalizationManager.CurrentLanguage, Main.main.player.GameMode));
        // Screen.fullScreen is false right after the start, so the saved flag is applied to the
        // screen at start.
        Assert.False(Screen.fullScreen);
        Assert.Equal((false, false, true), (Save.CustomCursor, Main.main.GameCursor.gameObject.activeSelf, Cursor.visible));
        Screen.fullScreen = true; // the player's own switch back to full screen (Alt+Enter), after the first two seconds
        Run("wait 1", "quit");
        Menu(data);
        Assert.True(Save.FullScreen);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void Cancel_RestoresEveryValue_AndLeavesTheSave()
    {
        OpenOptions();
        // These are the save's bytes before any change; they are compared byte for byte after
        // Cancel to show nothing was written.
        var before = File.ReadAllBytes(SaveFile);
        Run("type Main/formOptions/MusicVolume 0.1", "type Main/formOptions/SFXVolume 0.9", "click Main/formOptions/cbFullScreen",
            "click Main/formOptions/cbCustomCursor", "click Main/formOptions/cbShowHelp", "click Main/formOptions/GroupLanguage/btGerman");
        // set here: the game-mode dialog hides the options, whose OnEnable takes the backup again when they come back
        Main.main.player.GameMode = GameMode.gmTimed;
        Assert.Equal(("German", GameMode.gmTimed, false), (LocalizationManager.CurrentLanguage, Main.main.player.GameMode, Save.CustomCursor));
        Run("click Main/formOptions/btCancel", "wait 1");
        // These are the fresh save's values from OpenOptions: 0.7 for both volumes and all three
        // flags true.
        Assert.Equal((0.7f, 0.7f, true, true, true), (Save.MusicVolume, Save.SfxVolume, Save.FullScreen, Save.CustomCursor, Main.main.player.ShowHelp));
        Assert.Equal(("English", GameMode.gmUntimed), (LocalizationManager.CurrentLanguage, Main.main.player.GameMode));
        // The screen itself returns to full screen, so Cancel applies the restored values as well
        // as storing them.
        Assert.True(Screen.fullScreen);
        Assert.Equal(before, File.ReadAllBytes(SaveFile));
    }

    [Fact]
    public void SaveDat_BsonRoundTrip_KeepsPlayersAndGarden()
    {
        Menu(data);
        Create("Ann");
        var garden = Main.main.player.Garden;
        // The tile and item use Vector2, Vector3 and a nested snap object, so nested Unity types
        // go through the save and come back.
        garden.ListCTile.Add(new CTileSaveData { Position = new Vector2(3, 4), spriteNoChaoName = "grass", Locked = true });
        garden.ListScenarioItem.Add(new ScenarioItem { prefab_name = "tree", _CTileSnap = new CTileSnapData { GridPosition = new Vector2(5, 6), OffSet = new Vector3(1, 2, 3) } });
        Main.main.player.Coin = 1234;
        Run("quit");

        Menu(data);
        // Assert.Single checks that exactly one player came back and returns it for the field
        // checks.
        var player = Assert.Single(Save.playerList);
        Assert.Equal(("Ann", 1234, 0), (player.Name, player.Coin, Save.ActivePlayerIndex));
        var tile = Assert.Single(player.Garden.ListCTile);
        Assert.Equal((new Vector2(3, 4), "grass", true), (tile.Position, tile.spriteNoChaoName, tile.Locked));
        var item = Assert.Single(player.Garden.ListScenarioItem);
        Assert.Equal(("tree", new Vector2(5, 6), new Vector3(1, 2, 3)), (item.prefab_name, item._CTileSnap.GridPosition, item._CTileSnap.OffSet));
    }

    [Fact]
    public void LegacySaveSav_IsConvertedAndRemoved()
    {
        // The folder is created first, since File.WriteAllText does not create missing directories
        // and no start has run yet.
        Directory.CreateDirectory(data);
        File.WriteAllText(Path.Combine(data, "save.sav"),
            "{\"playerList\":[{\"Name\":\"Old\",\"Coin\":7,\"GameMode\":1}],\"ActivePlayerIndex\":0,\"MusicVolume\":0.3,\"GameLanguage\":\"Dutch\"}");
        Menu(data);
        // GameMode 1 in the old file is read as gmTimed.
        Assert.Equal(("Old", 7, GameMode.gmTimed), (Main.main.player.Name, Main.main.player.Coin, Main.main.player.GameMode));
        Assert.Equal((0.3f, "Dutch"), (Save.MusicVolume, LocalizationManager.CurrentLanguage));
        // After conversion the old file is gone and save.dat exists in its place.
        Assert.False(File.Exists(Path.Combine(data, "save.sav")));
        Assert.True(File.Exists(SaveFile));
    }

    [Fact]
    public void NoSave_StartsClean_WithTheSystemLanguage()
    {
        Menu(data);
        Assert.Empty(Save.playerList);
        // With no save, GameLanguage is the enum name of the system language.
        Assert.Equal(Application.systemLanguage.ToString(), Save.GameLanguage);
        Assert.True(MainMenu.instance.formCreatePlayer.activeSelf);
        // Starting with no players writes no save.
        Assert.False(File.Exists(SaveFile));
    }

    [Fact]
    public void Language_ChosenInTheOptions_FallsBackToEnglish_ExternalCsvReplacesTheTable()
    {
        OpenOptions();
        Run("click Main/formOptions/GroupLanguage/btGerman", "wait 0.1");
        Assert.Equal(("German", "Spielen"), (LocalizationManager.CurrentLanguage, LocalizationManager.GetTermTranslation("play")));
        // The term has no German text, so the English one is returned.
        Assert.Equal("Français", LocalizationManager.GetTermTranslation("lang_french")); // no German text: the English one

        // A second start in the same test reads the translation from lang.csv in the streaming
        // assets instead of the built-in table.
        GameHost.Start("mainmenu", externalTranslation: true, dataPath: data);
        var csv = File.ReadAllLines(Path.Combine(Application.streamingAssetsPath, "lang.csv"));
        // The fourth column of the header row names the language that must be current.
        Assert.Equal(csv[0].Split(';')[3], LocalizationManager.CurrentLanguage);
        // Skip(1) drops the header; the first column of each row is a term key, and every key must
        // have non-empty text in the external table.
        var keys = File.ReadAllLines(Path.Combine(Application.dataPath, "Resources/I2Languages.csv")).Skip(1).Select(l => l.Split(';')[0]);
        Assert.All(keys, k => Assert.True(LocalizationManager.GetTermTranslation(k) != "", "lang.csv lacks " + k + ": copy the term table over it"));
    }

    [Fact]
    public void QuitDialog_EscapeOpens_CloseCloses_QuitSaves()
    {
        Menu(data);
        Create("Ann");
        // Deleting the save here lets the last assert show that confirming quit writes it again.
        File.Delete(SaveFile);
        Run("key Escape", "wait 2");
        Assert.True(Main.main.formQuitGame.activeSelf);
        Run("click Main/formQuitGame/btNo", "wait 1");
        Assert.False(Main.main.formQuitGame.activeSelf);
        Time.fixedDeltaTime = 0.024f; // six frames to five fixed steps, as 60 frames a second (Main.Awake) to 50: this key's frame has none
        // This second Escape checks that the key is still seen in a frame with no fixed step.
        Run("key Escape", "wait 2");
        Assert.True(Main.main.formQuitGame.activeSelf);
        Run("click Main/formQuitGame/btNo", "wait 1");
        // The menu's Quit button opens the same dialog, and Yes asks the host to quit.
        Run("click mainmenu/interfaceBase/btQuit", "wait 2", "click Main/formQuitGame/btYes");
        Assert.True(GameHost.QuitRequested);
        Assert.True(File.Exists(SaveFile));
    }

    [Fact]
    public void Extras_PrivacyLink_MoreGames_CreditsScrollAndReturn()
    {
        Menu(data);
        Create("Ann");
        Run("click mainmenu/interfaceBase/btExtras", "wait 2", "click Main/formExtras/btPrivacy", "click Main/formExtras/btMoreGames");
        // OpenedUrls lists each URL opened, in click order.
        Assert.Equal(new[] { "http://www.studio.example/privacy/", "http://www.studio.example/games/" }, EngineHost.OpenedUrls);
        // The More Games click also records an analytics event keyed MoreGames.
        Assert.Contains(UnityEngine.Analytics.Analytics.Events, e => e.Key == "MoreGames");
        Run("click Main/formExtras/btCredits", "wait 4");
        Assert.Equal("credits", Application.loadedLevelName);
        var credits = UnityEngine.Object.FindObjectOfType<Credits>();
        Assert.Equal("Version 1.01", credits.LabelVersion.text);
        float y = credits.Scroll.transform.position.y;
        Run("wait 5");
        // In five seconds the scroll moves up by at least 300 units and stays at or below
        // credits.MaxY.
        Assert.InRange(credits.Scroll.transform.position.y, y + 300, credits.MaxY);
        Run("wait 20");
        // Once the scroll ends, the credits scene returns to the menu by itself.
        Assert.Equal("mainmenu", Application.loadedLevelName);

        // A bare click ends the credits early and goes back to the menu.
        Run("click mainmenu/interfaceBase/btCredits", "wait 4", "click", "wait 4");
        Assert.Equal("mainmenu", Application.loadedLevelName);
        Assert.Empty(EngineHost.Exceptions);
    }
}
