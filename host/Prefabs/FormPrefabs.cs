// host: does Unity's part, builds the prefabs `Prefabs/formOptions`, `formGameMode`, `formQuitGame` and `formExtras` in code.
using UnityEngine;

/// <summary>The menu forms MainConfig.LoadPrefabs puts under Main. Each is saved inactive: its scripts wake when first shown.</summary>
public static class FormPrefabs
{
    /// <summary>
    /// Builds the options dialog; each control is made as a child of the dialog and stored in the
    /// matching interfaceOptions field.
    /// </summary>
    public static GameObject Options()
    {
        var d = Build.Dialog("formOptions", null, "options");
        var o = d.Add<interfaceOptions>();
        d.Label("labelMusic", "music", -150, 100);
        o.MusicVolume = d.Child<tk2dUIScrollbar>("MusicVolume", 100, 100);
        d.Label("labelSound", "sound", -150, 60);
        o.SFXVolume = d.Child<tk2dUIScrollbar>("SFXVolume", 100, 60);
        // The slider's own thumb item, found under the SFX scrollbar just made, is handed over as
        // a separate button.
        o.SfxSliderButton = o.SFXVolume.gameObject.Child<tk2dUIItem>("thumb");
        o.cbFullScreen = d.Toggle<tk2dUIToggleControl>("cbFullScreen", "fullscreen", -150, 20);
        o.cbCustomCursor = d.Toggle<tk2dUIToggleControl>("cbCustomCursor", "customcursor", -150, -20);
        o.cbShowHelp = d.Toggle<tk2dUIToggleControl>("cbShowHelp", "showhelp", -150, -60);
        o.labelGameMode = d.Label("labelGameMode", null, 150, -100);
        // The button sends ChangeGameMode to the dialog object, which carries interfaceOptions.
        o.btOptions = d.Button("btGameMode", "gamemode", d, "ChangeGameMode", -150, -100);
        d.Label("labelLanguage", "language", 250, 100);
        o.GroupLanguage = d.Child<tk2dUIToggleButtonGroup>("GroupLanguage", 250, 60);
        // index order as interfaceOptions.OnEnable reads the saved language
        var languages = new[] { "English", "French", "German", "Dutch", "Portuguese", "Italian", "Spanish" };
        var buttons = new tk2dUIToggleButton[languages.Length];
        // Makes one toggle per language, stacked 30 units apart inside the group: English at y 0,
        // French at -30, down to Spanish at -180. Each is named bt plus the language and captioned
        // lang_ plus its lower-case name, e.g. btGerman with lang_german.
        for (int i = 0; i < languages.Length; i++)
            buttons[i] = o.GroupLanguage.gameObject.Toggle<tk2dUIToggleButton>("bt" + languages[i], "lang_" + languages[i].ToLowerInvariant(), 0, -30 * i, d, languages[i]);
        o.GroupLanguage.ToggleBtns = buttons;
        o.btCredits = d.Button("btCredits", "credits", d, "btCredits_OnReleaseUIItem", 0, -180, onRelease: true);
        // Ok and Cancel get no target or method here; only their ui items are given to
        // interfaceOptions.
        var ok = d.HoverButton("btOk", "ok", null, null, -80, -230);
        var cancel = d.HoverButton("btCancel", "cancel", null, null, 80, -230);
        o.btOk = ok.uiItem;
        o.btCancel = cancel.uiItem;
        // The confirm button goes first and the dismiss button second, the same order QuitGame
        // uses.
        Build.Keys(d, ok, cancel);
        return d;
    }

    public static GameObject GameMode()
    {
        var d = Build.Dialog("formGameMode", null, "gamemode");
        var f = d.Add<formGameMode>();
        f.GameModeGroup = d.Child<tk2dUIToggleButtonGroup>("GameModeGroup");
        var group = f.GameModeGroup.gameObject;
        // index = (int)GameMode
        f.GameModeGroup.ToggleBtns = new[]
        {
            group.Toggle<tk2dUIToggleButton>("btUntimed", "untimed", 0, 60),
            group.Toggle<tk2dUIToggleButton>("btTimed", "timed", 0, 0),
            group.Toggle<tk2dUIToggleButton>("btPieceOfCake", "pieceofcake", 0, -60),
        };
        // Each change of selection in the group is sent as GameModeChange to the dialog, where
        // formGameMode sits.
        f.GameModeGroup.sendMessageTarget = d;
        f.GameModeGroup.SendMessageOnChangeMethodName = "GameModeChange";
        var ok = d.HoverButton("btOk", "ok", d, "Ok", -80, -150);
        // Only Cancel is kept on formGameMode; Ok is reached through its Ok message and
        // Build.Keys.
        f.btCancel = d.HoverButton("btCancel", "cancel", d, "Cancel", 80, -150);
        Build.Keys(d, ok, f.btCancel);
        return d;
    }

    public static GameObject QuitGame()
    {
        var d = Build.Dialog("formQuitGame", null, "quitgame");
        d.Add<formQuitGame>();
        // Yes sends QuitGame and No sends CloseQuitGame, both to the dialog carrying formQuitGame.
        var yes = d.HoverButton("btYes", "yes", d, "QuitGame", -80, -100);
        var no = d.HoverButton("btNo", "no", d, "CloseQuitGame", 80, -100);
        Build.Keys(d, yes, no);
        return d;
    }

    public static GameObject Extras()
    {
        var d = Build.Dialog("formExtras", null, "extras");
        d.Add<formExtras>();
        d.HoverButton("btCredits", "credits", d, "Credits", 0, 50);
        d.HoverButton("btPrivacy", "privacy", d, "Privacy", 0, 0);
        // More Games opens the store page of the platform the game runs on
        var more = d.HoverButton("btMoreGames", "moregames", null, null, 0, -50).uiItem;
        // MoreGames sits on the button's own object and holds one link per platform.
        var links = more.gameObject.Add<MoreGames>();
        links.DefaultLink = "http://www.studio.example/games/";
        links.MacLink = "http://www.studio.example/games/mac/";
        links.AndroidLink = "http://www.studio.example/games/android/";
        links.IOSLink = "http://www.studio.example/games/ios/";
        // Wires the button to send Click to its own object, where MoreGames was just added.
        Build.Wire(more, more.gameObject, "Click");
        var close = d.HoverButton("btClose", "close", d, "CloseExtras", 0, -100);
        // With a single button, Close fills both the confirm and the dismiss place.
        Build.Keys(d, close, close);
        return d;
    }
}
