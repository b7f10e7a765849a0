// host: does Unity's part, builds the scene `editor` in code: the board editor (BoardEditor) over the level's board in
// editor mode, its tool toggles, available-token toggles, counters, limits, level buttons, and the load, save and objectives dialogs.
using System.Linq;
using TMPro;
using UnityEngine;
using B = Build;

public static class EditorScene
{
    static readonly string[] Cells = { "btTab", "btSpecial1", "btSpecial2", "btSpecial3", "btSpecial4", "btSpecial5", "btNoSpawn", "btEmpty" };
    static readonly string[] Pieces = { "btBox", "btEarth", "btEarthGem", "btRock", "btRolling", "btWeed", "btIce", "btChain1", "btChain2", "btButterfly" };
    static readonly string[] TokenSprites = { "red", "blue", "green", "yellow", "purple", "orange", "white" };

    public static void Build()
    {
        var go = B.Obj("editor");
        go.Add<StartPlayer>(); // a game started here edits as the save's first player, or a new one
        B.Camera("CameraInterface");
        // The board first: its Start (background) runs before the editor's loads the level.
        var board = LevelScene.BoardWithPool(-640, -560, 0.7f); // 17 x 12 fits
        board.EditorMode = true;
        var e = go.Add<BoardEditor>();
        board.Editor = e;
        e.Board = board;

        // Tools: one on at a time, each toggle calls SetOperation with itself; cell marks in one column, pieces in the next.
        var tools = go.Child("Tools", -470, 330);
        GameObject cells = tools.Child("Cells"), pieces = tools.Child("Pieces", 80);
        tools.Add<tk2dUIToggleButtonGroup>().ToggleBtns =
            Cells.Select((n, i) => Tool(cells, n, i, go)).Concat(Pieces.Select((n, i) => Tool(pieces, n, i, go))).ToArray();

        var top = go.Child("topBar", 0, 350);
        e.labelLevelName = Row(top, "labelLevelName", "Level", -330, 0);
        e.btNew = Btn(top, "btNew", "New", go, "EditorNew", -200, 0);
        Btn(top, "btLoad", "Load", go, "Load", -120, 0);
        e.btSave = Btn(top, "btSave", "Save", go, "Save", -40, 0);
        Btn(top, "btSaveAs", "Save As", go, "SaveAs", 40, 0);
        e.btPrior = Btn(top, "btPrior", "Prior", go, "PriorLevel", 120, 0);
        e.btNext = Btn(top, "btNext", "Next", go, "NextLevel", 200, 0);
        Btn(top, "btPlay", "Play", go, "Play", 280, 0);
        Btn(top, "btObjectives", "Objectives", go, "ShowObjectives", 380, 0);

        var side = go.Child("Counters", 360, 280);
        e.labelSize = Row(side, "labelSize", "Size", 0, 0);
        e.labelChain1 = Row(side, "labelChain1", "Chain 1", 0, -30);
        e.labelChain2 = Row(side, "labelChain2", "Chain 2", 0, -60);
        e.labelRock = Row(side, "labelRock", "Rocks", 0, -90);
        e.labelBox = Row(side, "labelBox", "Boxes", 0, -120);
        e.labelEarth = Row(side, "labelEarth", "Earth", 0, -150);
        e.labelEarthGem = Row(side, "labelEarthGem", "Earth gems", 0, -180);
        e.labelBackground = Limit(side, "labelBackground", "Background", "PriorBackground", "NextBackground", -220);
        e.labelTimeLimitValue = Limit(side, "labelTimeLimitValue", "Time limit", "LessTimeLimit", "MoreTimeLimit", -260);
        e.labelMovimentsLimitValue = Limit(side, "labelMovimentsLimitValue", "Move limit", "LessMoviments", "MoreMovimentsLimit", -300);
        e.labelLevelGoldValue = Limit(side, "labelLevelGoldValue", "Level gold", "LessLevelGold", "MoreLevelGold", -340);
        e.labelTotalGoldValue = Row(side, "labelTotalGoldValue", "Total gold", 0, -380);

        // The available tokens: the button opens the panel (its toggles first set from the level), a toggle sets the list.
        var show = Btn(go, "btAvailableTokens", "", go, "ShowHideAvailableTokens", 0, -300);
        show.GetComponent<tk2dUIItem>().SendMessageOnDownMethodName = "LoadAvailableTokens";
        e.labelAvailableTokens = show.GetComponentInChildren<TextMeshPro>();
        e.AvailableTokens = go.Child("AvailableTokens", 0, -200);
        for (int i = 0; i < TokenSprites.Length; i++)
        {
            var t = e.AvailableTokens.Toggle<tk2dUIToggleButton>(TokenSprites[i], null, -300 + 80 * i, 0, go, "SetAvailableTokens");
            Caption(t.gameObject, TokenSprites[i]);
            t.gameObject.Sprite("token", TokenSprites[i], 0, 30);
            t.IsOn = i < 5;
        }
        Btn(e.AvailableTokens, "btShuffle", "Shuffle", go, "ShuffleTokens", 300, 0);
        var previews = go.Child("LevelTokens", -200, -350);
        var slots = Enumerable.Range(1, 6).Select(i => previews.Sprite("Token" + i, "token", 60 * i, 0).gameObject).ToArray();
        e.LevelTokens.Token1 = slots[0]; e.LevelTokens.Token2 = slots[1]; e.LevelTokens.Token3 = slots[2];
        e.LevelTokens.Token4 = slots[3]; e.LevelTokens.Token5 = slots[4]; e.LevelTokens.Token6 = slots[5];

        e.formLoad = LevelForm(go, "formLoad", "Load level", "Load", false);
        e.formSave = LevelForm(go, "formSave", "Save level as", "Save", true);
        e.dialogObjectives = Objectives(go);
    }

    static tk2dUIToggleButton Tool(GameObject parent, string name, int i, GameObject editor)
    {
        var toggle = parent.Toggle<tk2dUIToggleButton>(name, null, 0, -40 * i);
        Caption(toggle.gameObject, name.Substring(2));
        toggle.sendMessageTarget = editor;
        toggle.SendMessageOnToggleMethodName = "SetOperation";
        return toggle;
    }

    /// <summary>The text of parent's child label of that name (a button's or toggle's "label"), made if missing.</summary>
    static TextMeshPro Caption(GameObject parent, string text, string name = "label", float x = 0, float y = 0)
    {
        var child = parent.transform.Find(name);
        var label = child ? child.GetComponent<TextMeshPro>() : parent.Label(name, null, x, y);
        label.text = text;
        return label;
    }

    static GameObject Btn(GameObject parent, string name, string text, GameObject target, string method, float x, float y)
    {
        var b = parent.HoverButton(name, null, target, method, x, y);
        Caption(b.gameObject, text);
        return b.gameObject;
    }

    /// <summary>A caption and, right of it, the value label the editor keeps.</summary>
    static TextMeshPro Row(GameObject parent, string name, string caption, float x, float y)
    {
        Caption(parent, caption, name + "Caption", x - 60, y);
        return parent.Label(name, null, x + 40, y);
    }

    /// <summary>A value row with "-" and "+" buttons (left Ctrl: by 1, left Alt: by 100, else by 10).</summary>
    static TextMeshPro Limit(GameObject parent, string name, string caption, string less, string more, float y)
    {
        var label = Row(parent, name, caption, 0, y);
        var editor = parent.transform.parent.gameObject;
        Btn(parent, "bt" + less, "-", editor, less, 90, y);
        Btn(parent, "bt" + more, "+", editor, more, 130, y);
        return label;
    }

    /// <summary>A dialog asking for a level number: loads that level, or saves the board as that level.</summary>
    static GameObject LevelForm(GameObject editor, string name, string title, string ok, bool save)
    {
        var d = B.Dialog(name, editor);
        Caption(d, title, "labelTitle", 0, 150);
        var f = d.Add<EditorLevelForm>();
        f.Save = save;
        Caption(d, "Level number", "labelLevel", -100, 40);
        f.LevelInput = d.Child<tk2dUITextInput>("edLevel", 60, 40);
        var okButton = d.HoverButton("btOk", null, d, "Ok", -80, -100);
        Caption(okButton.gameObject, ok);
        var cancel = d.HoverButton("btCancel", null, editor, "Close", 80, -100);
        Caption(cancel.gameObject, "Cancel");
        B.Keys(d, okButton, cancel);
        return d;
    }

    static GameObject Objectives(GameObject editor)
    {
        var d = B.Dialog("dialogObjectives", editor);
        Caption(d, "Objectives", "labelTitle", 0, 150);
        var o = d.Add<EditorObjectives>();
        o.Rows = Enumerable.Range(0, 8).Select(i => d.Label("Objective" + (i + 1), null, 0, 110 - 30 * i)).ToArray();
        var close = d.HoverButton("btClose", null, editor, "Close", 0, -150);
        Caption(close.gameObject, "Close");
        B.Keys(d, close, close);
        return d;
    }
}
