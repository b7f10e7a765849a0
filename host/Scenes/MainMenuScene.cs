// host: does Unity's part, builds the scene `mainmenu` in code (menu panel, its dialogs and the player dialogs).
using UnityEngine;

/// <summary>
/// Builds the main menu scene in code: a named camera, a root object carrying MainMenu and its
/// fade, the interface panel with its labelled buttons and character sprites, and three dialogs.
/// Each dialog comes from its own helper, which hooks its buttons up by target and method name, and
/// MainMenu keeps each result in a field. FillReferences is called last, after every field set here
/// has been filled.
/// </summary>
public static class MainMenuScene
{
    public static void Build()
    {
        global::Build.Camera("CameraMenu");
        var root = global::Build.Obj("mainmenu");
        var menu = root.Add<MainMenu>();
        menu.Black = root.Fade("Black", false);

        var panel = menu.interfaceBase = root.Child("interfaceBase");
        var fit = panel.Add<FitScreen>();
        fit.InterfaceBackground = panel.Child<tk2dSlicedSprite>("Background");
        fit.InterfaceBackground.dimensions = new Vector2(1024, 768);
        menu.edWelcome = panel.Label("edWelcome", null, 0, 250);
        // Buttons given no target or method are kept in MainMenu's fields. Extras and Credits are
        // not kept; instead they name root and a method.
        menu.btPlay = panel.Button("btPlay", "play", null, null, 0, 150);
        menu.btOptions = panel.Button("btOptions", "options", null, null, 0, 90);
        menu.btChangePlayer = panel.Button("btChangePlayer", "changeplayer", null, null, 0, 30);
        // The buttons go down in steps of 60, from 150 (Play) to -150 (Quit).
        panel.Button("btExtras", "extras", root, "Extras", 0, -30);
        panel.Button("btCredits", "credits", root, "Credits", 0, -90);
        menu.btQuit = panel.Button("btQuit", "quit", null, null, 0, -150);
        menu.jack = root.Sprite("jack", "jack", -380, -150).gameObject;
        menu.princess = root.Sprite("princess", "princess", 380, -150).gameObject;
        menu.BatSprite = root.Sprite("BatSprite", "bat", 300, 280).gameObject;

        menu.formCreatePlayer = CreatePlayer(root);
        menu.formError = Error(root);
        menu.formPlayers = Players(root);
        global::Build.FillReferences(menu); // interfaceBaseMobile: the touch layout, unused here
    }

    static GameObject CreatePlayer(GameObject root)
    {
        var d = global::Build.Dialog("formCreatePlayer", root, "newplayer");
        var f = d.Add<interfaceCreatePlayer>();
        d.Label("labelName", "typeyourname", 0, 60);
        f.edName = d.Child<tk2dUITextInput>("edName");
        // Text changes are sent as OnTextChanged to the dialog object, where interfaceCreatePlayer
        // sits.
        f.edName.sendMessageTarget = d;
        f.edName.SendMessageOnTextChangeMethodName = "OnTextChanged";
        // OK sends btOk_OnReleaseUIItem to the dialog when released. Cancel sends CloseDialog to
        // root instead.
        var ok = d.HoverButton("btOk", "ok", d, "btOk_OnReleaseUIItem", -80, -100, onRelease: true);
        f.btOk = ok.uiItem;
        f.btCancel = d.HoverButton("btCancel", "cancel", root, "CloseDialog", 80, -100);
        global::Build.Keys(d, ok, f.btCancel);
        return d;
    }

    /// <summary>
    /// Returns the formError component rather than its GameObject, which is the type menu.formError
    /// has.
    /// </summary>
    static formError Error(GameObject root)
    {
        var d = global::Build.Dialog("formError", root, "error");
        var f = d.Add<formError>();
        f.message = d.Label("message", null, 0, 40);
        var ok = d.HoverButton("btOk", "ok", root, "CloseDialog", 0, -100);
        // The one OK button is passed for both keys.
        global::Build.Keys(d, ok, ok);
        return f;
    }

    static GameObject Players(GameObject root)
    {
        var d = global::Build.Dialog("formPlayers", root, "players");
        var p = d.Add<MainMenu_Players>();
        // slots Player1..Player4: the players' names, one to choose
        var slots = new tk2dUIToggleButton[4];
        for (int i = 0; i < 4; i++)
        {
            // Gives the y positions 90, 45, 0 and -45 for Player1 to Player4.
            slots[i] = d.Child<tk2dUIToggleButton>("Player" + (i + 1), 0, 90 - 45 * i);
            // Each slot gets its own renderer and TextMeshPro to show a name.
            slots[i].gameObject.Add<MeshRenderer>();
            slots[i].gameObject.Add<TMPro.TextMeshPro>();
        }
        p.listPlayers = d.Child<tk2dUIToggleButtonGroup>("listPlayers");
        p.listPlayers.ToggleBtns = slots;
        p.btNew = d.HoverButton("btNew", "new", d, "New", -150, -140);
        p.btDelete = d.HoverButton("btDelete", "delete", d, "Delete", 0, -140);
        var ok = d.HoverButton("btOk", "ok", d, "Ok", 150, -140);
        global::Build.Keys(d, ok, null);

        // The delete confirmation is a separate dialog under root with no title key. Only it and
        // its text label are kept, on MainMenu_Players. Yes sends DeletePlayerOk to this dialog,
        // and No closes it through root.
        var dd = global::Build.Dialog("dialogDeletePlayer", root);
        dd.Add<formDeletePlayer>();
        p.deleteplayertext = dd.Label("deleteplayertext", null, 0, 40);
        var yes = dd.HoverButton("btYes", "yes", dd, "DeletePlayerOk", -80, -100);
        var no = dd.HoverButton("btNo", "no", root, "CloseDialog", 80, -100);
        global::Build.Keys(dd, yes, no);
        p.dialogDeletePlayer = dd;
        return d;
    }
}
