// host: does Unity's part, builds the scene `level` in code: the match-3 board with its cameras and the
// `BoardItems` pool, the level's interface (top bar, objectives, start overlay, hint, shuffle), its dialogs and tutorial.
using System.Linq;
using PathologicalGames;
using UnityEngine;
using B = Build;

public static class LevelScene
{
    public static void Build()
    {
        var level = B.Obj("level");
        level.Add<StartPlayer>(); // before the scene's other scripts wake: they read the player
        var lv = level.Add<Level>();
        lv.btBackToEditor = level.Button("btBackToEditor", "backtoeditor", level, "BackToEditor", 400, 330).gameObject;

        var uiCamera = B.Camera("CameraInterface");
        // Tabs sit at (80 col, 80 (13 - row)): this centres a 9 x 9 board on the board camera.
        BoardWithPool(-320, -720);

        var ui = Interface(level, uiCamera);
        Tutorial(ui);
    }

    /// <summary>The board at (x, y) with its cameras (the board camera at that zoom) and the BoardItems pool; the editor's scene has the same.</summary>
    public static Board BoardWithPool(float x, float y, float zoom = 1)
    {
        var boardCamera = B.Camera("CameraBoard", false);
        boardCamera.Add<BoardCamera>().selectedCamera = boardCamera.GetComponent<tk2dCamera>();
        boardCamera.GetComponent<tk2dCamera>().ZoomFactor = zoom;

        // The pool lists its prefabs (BoardItems/<name>), as the scene's SpawnPool does (built once as assets, kept until the engine resets);
        // tokens are preloaded beyond a board's worth, so a despawned one still shrinking is not reused at once.
        var pool = B.Obj("BoardItems").Add<SpawnPool>();
        pool.poolName = "BoardItems";
        foreach (var p in LevelPrefabs.Pool)
            pool.AddPrefab(Resources.Load<GameObject>("BoardItems/" + p.Key).transform, p.Key == "Token" ? 100 : 0);

        var boardObject = B.Obj("Board", null, x, y);
        var board = boardObject.Add<Board>();
        board.BoardCamera = boardCamera.GetComponent<Camera>();
        board.CameraBackground = B.Camera("CameraBackground", false).GetComponent<tk2dCamera>();
        board.Foco = boardObject.Sprite("Foco", "focus").gameObject;
        board.Foco.GetComponent<Renderer>().enabled = false;
        board.cachedTrasnform = boardObject.transform;
        return board;
    }

    static LabelIncreasing Counter(GameObject parent, string name)
    {
        var label = parent.Label(name, null, 40, 0);
        var counter = label.gameObject.Add<LabelIncreasing>();
        counter.label = label;
        return counter;
    }

    static GameObject Interface(GameObject level, GameObject uiCamera)
    {
        var go = B.Obj("LevelInterface");
        var li = go.Add<LevelInterface>();
        li.CameraInterface = uiCamera.GetComponent<tk2dCamera>();
        li.topBar = go.Child("topBar", 0, 340);
        li.labelLevel = li.topBar.Label("labelLevel", null, -420, 0);
        li.topBar.Child<LevelObjectives>("Objectives");
        li.RewardCoin = li.topBar.Sprite("RewardCoin", "coin", 220, 0).gameObject;
        li.RewardCoinLabel = Counter(li.RewardCoin, "RewardCoinLabel");
        li.GemLabel = li.topBar.Sprite("GemLabel", "gem", 340, 0).gameObject;
        li.RewardGemLabel = Counter(li.GemLabel, "RewardGemLabel");
        li.topBar.Button("btMenu", "menu", go, "Menu", 460, 0);
        li.TimeLeft = go.Child("TimeLeft", 0, 280);
        li.TimeLeftLabel = li.TimeLeft.Label("TimeLeftLabel");
        li.HintArrow = go.Child<HintArrow>("HintArrow");
        li.HintArrow.Arrow = li.HintArrow.gameObject.Sprite("Arrow", "hint_arrow");
        li.HintArrow.gameObject.SetActive(false);
        li.AutoShuffle = go.Child<AutoShuffle>("AutoShuffle");
        li.AutoShuffle.gameObject.Label("label", "shuffling");
        li.AutoShuffle.gameObject.SetActive(false);
        li.Black = go.Fade("Black");
        // The "click to start" cover: a click on it calls Level.FadeOutBlack.
        li.BlackLevelStart = go.Fade("BlackLevelStart", false);
        li.BlackLevelStart.gameObject.Add<BoxCollider>().size = new Vector3(1024, 768, 1);
        B.Wire(li.BlackLevelStart.gameObject.Add<tk2dUIItem>(), level, "FadeOutBlack");
        li.LabelClickToStart = li.BlackLevelStart.gameObject.Label("LabelClickToStart", "clicktostart").gameObject;
        li.formMenu = Menu(go, Help(go));
        li.formTimeOver = TimeOver(go);
        li.formLevelCompleted = LevelCompleted(go, level);
        return go;
    }

    /// <summary>The level menu (Escape or the menu button): back, restart, to the garden, options, help on/off, the help dialog.</summary>
    static GameObject Menu(GameObject ui, formHelp help)
    {
        var d = B.Dialog("formMenu", ui, "menu");
        var f = d.Add<formMenu>();
        var back = d.HoverButton("btBack", "back", ui, "Back", 0, 100);
        d.HoverButton("btRestart", "restart", ui, "RestartLevel", 0, 50);
        d.HoverButton("btBackToGarden", "backtogarden", ui, "BackToGarden", 0, 0);
        f.btOptions = d.Button("btOptions", "options", null, null, 0, -50); // formMenu hooks it
        HelpToggle(d, ui, 0, -100);
        var btHelp = d.HoverButton("btHelp", null, null, null, 0, -150).uiItem;
        btHelp.GetComponentsInChildren<TMPro.TextMeshPro>(true)[0].text = "?";
        btHelp.OnClick += () => help.Show(null);
        B.Keys(d, back, back);
        return d;
    }

    static tk2dUIToggleButton HelpToggle(GameObject dialog, GameObject ui, float x, float y, string method = "ChangeShowHelp")
    {
        var help = dialog.Toggle<tk2dUIToggleButton>("cbShowHelp", "showhelp", x, y);
        help.IsOn = true; // a new player's help is on
        help.gameObject.Add<ShowsHelpSetting>();
        help.sendMessageTarget = ui;
        help.SendMessageOnToggleMethodName = method;
        return help;
    }

    /// <summary>The help dialog: its text, three pages of tips (PageControl, a tab each), the arrows its video points with
    /// (hidden until faded in), help on/off, close.</summary>
    static formHelp Help(GameObject ui)
    {
        var d = B.Dialog("formHelp", ui);
        var f = d.Add<formHelp>();
        f.labelHelp = d.Label("labelHelp", "tip1", 0, 110);
        var pages = d.Child<PageControl>("Pages", 0, 60);
        pages.Groups = new[] { "tip2", "tip5", "tip6" }.Select((tip, i) => Page(d, pages.gameObject, i, tip)).ToList();
        SpriteFadeInOut Arrow(string name, float x, float y)
        {
            var a = d.Child<SpriteFadeInOut>(name, x, y);
            B.Sprite(a.gameObject, "help_arrow", Color.white).gameObject.SetActive(false);
            return a;
        }
        (f.ArrowTaskBar, f.ArrowShuffle, f.ArrowRotate, f.ArrowTimer) =
            (Arrow("ArrowTaskBar", 0, 300), Arrow("ArrowShuffle", -450, 0), Arrow("ArrowRotate", 450, 0), Arrow("ArrowTimer", 0, 240));
        HelpToggle(d, d, 0, -100, "HelpToggle");
        var close = d.HoverButton("btClose", "close", d, "CloseHelpVideo", 0, -150);
        B.Keys(d, close, close);
        return f;
    }

    /// <summary>A tab of the help's pages (its bar, clicked to show it) and the page's content below.</summary>
    static PageControlPage Page(GameObject dialog, GameObject pages, int i, string tip)
    {
        var bar = pages.Child<tk2dSlicedSprite>("Page" + (i + 1), -100 + 100 * i, 0).gameObject;
        bar.Add<BoxCollider>();
        B.Wire(bar.Add<tk2dUIItem>(), bar, "ActivatePage");
        bar.Label("label").text = (i + 1).ToString();
        var page = bar.Add<PageControlPage>();
        page.PageContent = dialog.Label("Content" + (i + 1), tip, 0, 10).gameObject;
        return page;
    }

    static GameObject TimeOver(GameObject ui)
    {
        var d = B.Dialog("formTimeOver", ui, "timeover");
        d.Label("message", "timeovermessage", 0, 60);
        var relaxed = d.HoverButton("btRelaxedMode", "relaxedmode", ui, "RelaxedMode", 0, 0);
        d.HoverButton("btRestart", "restart", ui, "RestartLevel", 0, -50);
        d.HoverButton("btBackToGarden", "backtogarden", ui, "BackToGarden", 0, -100);
        B.Keys(d, relaxed, null);
        return d;
    }

    /// <summary>The level-completed dialog: play time, time limit (and timed gold), moves, four objective rows, the gold and
    /// gems won, the XP label, leaves, and Continue (Level.BackToEditor: the next level, the garden).</summary>
    static GameObject LevelCompleted(GameObject ui, GameObject level)
    {
        var d = B.Dialog("formLevelCompleted", ui);
        var f = d.Add<formLevelCompleted>();
        f.labelTitle = d.Label("labelTitle", null, 0, 150);
        foreach (var (term, y) in new[] { ("resulttime", 100), ("resulttimelimit", 70), ("resultmoves", 40) }) d.Label(term, term, -100, y);
        f.lbTime = d.Label("lbTime", null, 60, 100);
        f.lbTimeLimit = d.Label("lbTimeLimit", null, 60, 70);
        f.labelTimeGold = d.Label("labelTimeGold", null, 160, 70);
        f.lbMovements = d.Label("lbMovements", null, 60, 40);
        f.Objectives = Enumerable.Range(0, 4).Select(i => ObjectiveRow(d, i)).ToArray();
        // The coins and gems fly to 50 left of these labels: onto their icons.
        f.lbLevelGold = d.Sprite("GoldRow", "coin", -100, -60).gameObject.Label("lbLevelGold", null, 50, 0);
        var counter = f.lbLevelGold.gameObject.Add<labelCounter>(); // counts a value up when given one (the dialog sets the text itself)
        (counter.label, counter.StringFormat) = (f.lbLevelGold, " x {0:0}");
        f.lbLevelGem = d.Sprite("GemRow", "gem", 60, -60).gameObject.Label("lbLevelGem", null, 50, 0); // the row hides when the level has no gems
        f.lbLevelXP = d.Sprite("lbLevelXP", "xp", -40, -100).gameObject;
        f.lbLevelXP.Label("label", "levelxp", 50, 0);
        f.lbLevelXPMax = d.Sprite("lbLevelXPMax", "xp", -40, -100).gameObject; // at the top XP level, with 100 gold
        f.lbLevelXPMax.Label("label", "maxxp", 50, 0);
        f.Leaves1 = d.Sprite("Leaves1", "leaves", -300, 0).gameObject;
        f.Leaves2 = d.Sprite("Leaves2", "leaves", 300, 0).gameObject;
        f.Leaves1.SetActive(false);
        f.Leaves2.SetActive(false);
        var btContinue = d.HoverButton("btContinue", "continue", level, "BackToEditor", 0, -150);
        f.btContinue = btContinue.gameObject;
        B.Keys(d, btContinue, null);
        return d;
    }

    /// <summary>One objective's row on the results (hidden until it pops in): its sprite and its count.</summary>
    static ObjectiveCompleted ObjectiveRow(GameObject dialog, int i)
    {
        var row = dialog.Child<ObjectiveCompleted>("Objective" + (i + 1), -225 + 150 * i, -10);
        row.spriteObjective = row.gameObject.Sprite("spriteObjective", "goal");
        row.labelQtde = row.gameObject.Label("labelQtde", null, 40, 0);
        row.gameObject.SetActive(false);
        return row;
    }

    static void Tutorial(GameObject ui)
    {
        var go = B.Obj("LevelTutorial");
        var t = go.Add<LevelTutorial>();
        t.formTutorial = B.Dialog("formTutorial", go);
        t.labelTutorial = Speech(t.formTutorial, "labelTutorial");
        t.cbShowHelp = HelpToggle(t.formTutorial, ui, 0, -100);
        B.Keys(t.formTutorial, t.formTutorial.HoverButton("btClose", "close", go, "CloseTutorial", 0, -150), null);
        t.formTutorialImage = B.Dialog("formTutorialImage", go);
        t.TutorialSprite = t.formTutorialImage.Sprite("TutorialSprite", "tutorial", -200, 0);
        t.labelTutorialImage = Speech(t.formTutorialImage, "labelTutorialImage");
        t.cbShowHelpImage = HelpToggle(t.formTutorialImage, ui, 0, -100);
        B.Keys(t.formTutorialImage, t.formTutorialImage.HoverButton("btClose", "close", go, "CloseTutorial", 0, -150), null);
        // The arrow the first tutorial points at the objectives with.
        var arrow = ui.transform.Find("topBar").gameObject.Sprite("ArrowObjectives", "tutorial_arrow", 0, -60).gameObject;
        t.ArrowObjectives = arrow.Add<TutoritalItem>();
        arrow.SetActive(false);
    }

    static SpeakDialog Speech(GameObject dialog, string name)
    {
        var s = dialog.Child<SpeakDialog>(name, 50, 40);
        s.Dialog = s.gameObject;
        s.Label = s.gameObject.Label("label");
        return s;
    }
}

/// <summary>Host: a game started at a scene after the menu plays as the save's first player, or the editor's "Player(Editor)".</summary>
public class StartPlayer : MonoBehaviour
{
    void Awake()
    {
        var save = Main.main.SaveData;
        if (Main.main.player != null) return;
        if (save.playerList.Count == 0) save.playerList.Add(new Player("Player(Editor)"));
        save.ActivePlayerIndex = 0;
    }
}

/// <summary>Host: a help toggle shows the player's setting each time its dialog opens (other dialogs change it too).</summary>
public class ShowsHelpSetting : MonoBehaviour
{
    void OnEnable()
    {
        if (Main.main && Main.main.player != null) GetComponent<tk2dUIToggleButton>().IsOn = Main.main.player.ShowHelp;
    }
}
