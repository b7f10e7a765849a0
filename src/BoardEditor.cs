/*
 * Runs an in-game level editor. Mouse clicks on the focused board tab apply the selected editing
 * operation, and toolbar callbacks change level settings, save and load levels, and step through
 * them by number. All edits go to the shared Board.board instance. The global
 * Main.main.player.Level holds the level number passed to BoardSaveLoad.Load. Update reads the
 * mouse each frame, applies the active operation once per tab while a button is held, and recounts
 * objectives. FixedUpdate refreshes the statistics labels and the size of the visible board, and
 * BoardEditorLevelTokens mirrors the available token list onto six sprite slots.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using DG.Tweening;
using TMPro;
using UnityEngine;
using Vexe.Runtime.Extensions;
using Random = System.Random;

/// <summary>
/// Six sprite slots showing the level's available tokens in list order; marked Serializable so
/// Unity can assign the slot objects in the inspector.
/// </summary>
[Serializable]
public class BoardEditorLevelTokens{
    public GameObject Token1;
    public GameObject Token2;
    public GameObject Token3;
    public GameObject Token4;
    public GameObject Token5;
    public GameObject Token6;

    /// <summary>
    /// Slot n shows AvailableTokens[n-1] when the list has at least n entries and is hidden
    /// otherwise, and entries past the sixth are not shown. E.g. with three tokens, slots 1-3 show
    /// them and slots 4-6 are deactivated.
    /// </summary>
    public void Update(){
        if (Board.board.Info.AvailableTokens.Count >= 1){
            UpdateToken(Token1, Board.board.Info.AvailableTokens[0]);
        } else{
            Token1.gameObject.SetActive(false);
        }
        if (Board.board.Info.AvailableTokens.Count >= 2){
            UpdateToken(Token2, Board.board.Info.AvailableTokens[1]);
        } else{
            Token2.gameObject.SetActive(false);
        }
        if (Board.board.Info.AvailableTokens.Count >= 3){
            UpdateToken(Token3, Board.board.Info.AvailableTokens[2]);
        } else{
            Token3.gameObject.SetActive(false);
        }
        if (Board.board.Info.AvailableTokens.Count >= 4){
            UpdateToken(Token4, Board.board.Info.AvailableTokens[3]);
        } else{
            Token4.gameObject.SetActive(false);
        }
        if (Board.board.Info.AvailableTokens.Count >= 5){
            UpdateToken(Token5, Board.board.Info.AvailableTokens[4]);
        } else{
            Token5.gameObject.SetActive(false);
        }
        if (Board.board.Info.AvailableTokens.Count >= 6){
            UpdateToken(Token6, Board.board.Info.AvailableTokens[5]);
        } else{
            Token6.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The slot is reactivated first because an earlier call may have hidden it; the token string
    /// is used directly as the sprite name.
    /// </summary>
    private void UpdateToken(GameObject slot, string availableToken){
        slot.gameObject.SetActive(true);
        slot.GetComponent<tk2dSprite>().SetSprite(availableToken);
    }
}

public class BoardEditor : MonoBehaviour{
    /// <summary>
    /// Static flag set true at the end of Start, after a level has been loaded or created.
    /// </summary>
    public static bool Running;
    /// <summary>
    /// Operation Update applies to clicked tabs; SetOperation picks it from the name of the toolbar
    /// button.
    /// </summary>
    public EditorOperation ActiveOperation;
    /// <summary>
    /// Parent of the token toggle buttons. Each button's name is a token sprite name, and the panel
    /// is opened and closed by rotating it about y.
    /// </summary>
    public GameObject AvailableTokens;
    public Board Board;
    public BoardEditorLevelTokens LevelTokens;
    public GameObject btNew;
    public GameObject btNext;
    public GameObject btPrior;
    public GameObject btSave;
    public GameObject dialogObjectives;
    public GameObject formLoad;
    public GameObject formSave;
    /// <summary>
    /// Set by SetOperation so the press on a toolbar button is not also applied to a board tab;
    /// Update clears it at the end of every frame.
    /// </summary>
    public bool IgnoreClick;
    public TextMeshPro labelAvailableTokens;
    public TextMeshPro labelBackground;
    public TextMeshPro labelLevelName;
    public TextMeshPro labelSize;
    public TextMeshPro labelChain1;
    public TextMeshPro labelChain2;
    public TextMeshPro labelRock;
    public TextMeshPro labelBox;
    public TextMeshPro labelEarth;
    public TextMeshPro labelEarthGem;
    public TextMeshPro labelTimeLimitValue;
    public TextMeshPro labelMovimentsLimitValue;
    public TextMeshPro labelLevelGoldValue;
    public TextMeshPro labelTotalGoldValue;
    /// <summary>
    /// Tab the last operation was applied to. It keeps a held button from reapplying the operation
    /// to the same tab every frame, and it is reset when no button is held.
    /// </summary>
    public BoardTab LastTabEdited;
    public BoardTab LastTabFocused;

    public static BoardEditor instance = null;

    // Use this for initialization
    void Start(){
        // Tabs are fixed at 80x80 before the board is built. The available-token list is first
        // read from the toggle states, then the player's level is loaded. Level -1 marks an
        // unsaved new level and is mapped to 1, and if that level fails to load a fresh editable
        // board is created.
        Board.Info.TabWidth = 80;
        Board.Info.TabHeight = 80;
        AvailableTokens.transform.eulerAngles = new Vector3(0, -90, 0);
        SetAvailableTokens();
        Board.NewBoard();
        if (Main.main.player.Level == -1){
            Main.main.player.Level = 1;
        }
        if (!BoardSaveLoad.Load(Main.main.player.Level)){
            EditorNew();
        }
        instance = this;
        Running = true;
    }

    void FixedUpdate(){
        labelBackground.text = Board.board.Info.Background.ToString();
        labelChain1.text = Board.board.Statistics.Chain1.ToString();
        labelChain2.text = Board.board.Statistics.Chain2.ToString();
        labelBox.text = Board.board.Statistics.Box.ToString();
        labelEarth.text = Board.board.Statistics.Earth.ToString();
        labelEarthGem.text = Board.board.Statistics.EarthGem.ToString();
        labelRock.text = Board.board.Statistics.Rock.ToString();
        labelTimeLimitValue.text = Board.board.Info.TimeLimit.ToString();
        labelMovimentsLimitValue.text = Board.board.Info.MovementsLimit.ToString();
        labelLevelGoldValue.text = " x" + Board.board.Info.LevelGold.ToString();
        // Total gold is the level's base gold plus whatever the objectives add.
        labelTotalGoldValue.text = " x" + (Board.board.Info.LevelGold + Board.board.Objectives.TotalGold());
        // Finds the bounding box of visible tabs, with i as column and j as row; -1 means nothing
        // found yet. E.g. visible tabs over columns 2..9 and rows 1..6 give "8 x 6". With no
        // visible tabs all four stay -1 and the label reads "1 x 1".
        int minline = -1, mincoluna = -1, maxline = -1, maxcoluna = -1;
        for (int i = 0; i < Board.board.Info.TotalColunas - 1; i++){
            for (int j = 0; j < Board.board.Info.TotalLinhas - 1; j++){
                if (Board.board.Tabs[i, j].Visible){
                    if (mincoluna == -1 || i < mincoluna)
                        mincoluna = i;
                    if (minline == -1 || j < minline)
                        minline = j;
                    if (maxcoluna == -1 || i > maxcoluna)
                        maxcoluna = i;
                    if (maxline == -1 || j > maxline)
                        maxline = j;
                }
            }
        }
        labelSize.text = (maxcoluna - mincoluna + 1) + " x " + (maxline - minline + 1);
    }

    // Update is called once per frame
    void Update(){
        // -1 is the marker for an unsaved new level.
        labelLevelName.text = Board.board.Info.Level == -1 ? "New" : Board.board.Info.Level.ToString();
        // There is no level below 1, so Prior is hidden at level 1.
        btPrior.gameObject.SetActive(Main.main.player.Level > 1);
        LevelTokens.Update();
        // Editing needs a focused tab that allows edits and no toolbar press this frame. The left
        // button applies the operation and the right button undoes it, and objectives are
        // recounted on every frame either button is held.
        if (!IgnoreClick && BoardTab.TabFocused && BoardTab.TabFocused.CanBeEdited()){
            if (Input.GetMouseButton(0)){
                // The operation is applied once per tab during a drag: the same tab is skipped
                // until the pointer reaches another tab or the button is released.
                if (LastTabEdited != BoardTab.TabFocused){
                    LastTabEdited = BoardTab.TabFocused;
                    switch (ActiveOperation){
                        // Makes the tab playable and removes any token, leaving it empty.
                        case EditorOperation.CreateTab:
                            SetLastTabVisible();
                            if (LastTabEdited.Token){
                                LastTabEdited.Token.Despawn();
                            }
                            break;
                        case EditorOperation.Special1:
                        case EditorOperation.Special2:
                        case EditorOperation.Special3:
                        case EditorOperation.Special4:
                        case EditorOperation.Special5:
                            // The special number is the last character of the enum name, e.g.
                            // Special3 gives 3, so these names must end in one digit. Clicking a
                            // tab that already has this special sets it back to 0, so the left
                            // button toggles the special.
                            int special = Int32.Parse(ActiveOperation.ToString().Substring(ActiveOperation.ToString().Length - 1, 1));
                            if (LastTabEdited.TokenSpecial != special){
                                SetLastTabVisible();
                                LastTabEdited.TokenSpecial = special;
                            } else{
                                LastTabEdited.TokenSpecial = 0;
                            }
                            LastTabEdited.Configure();
                            break;
                        // Each token operation clears the tab's special, makes the tab visible and
                        // replaces any existing token with one of the chosen type.
                        case EditorOperation.Box:
                            SetLastTabVisible();
                            if (LastTabEdited.Token){
                                LastTabEdited.Token.Despawn();
                            }
                            LastTabEdited.SpawnToken(false, TipoToken.Box);
                            break;
                        case EditorOperation.Earth:
                            SetLastTabVisible();
                            if (LastTabEdited.Token){
                                LastTabEdited.Token.Despawn();
                            }
                            LastTabEdited.SpawnToken(false, TipoToken.Earth);
                            break;
                        case EditorOperation.EarthGem:
                            SetLastTabVisible();
                            if (LastTabEdited.Token){
                                LastTabEdited.Token.Despawn();
                            }
                            LastTabEdited.SpawnToken(false, TipoToken.EarthGem);
                            break;
                        case EditorOperation.Rock:
                            SetLastTabVisible();
                            if (LastTabEdited.Token){
                                LastTabEdited.Token.Despawn();
                            }
                            LastTabEdited.SpawnToken(false, TipoToken.Rock);
                            break;
                        case EditorOperation.RollingRock:
                            SetLastTabVisible();
                            if (LastTabEdited.Token){
                                LastTabEdited.Token.Despawn();
                            }
                            LastTabEdited.SpawnToken(false, TipoToken.RollingRock);
                            break;
                        case EditorOperation.Weed:
                            SetLastTabVisible();
                            if (LastTabEdited.Token){
                                LastTabEdited.Token.Despawn();
                            }
                            LastTabEdited.SpawnToken(false, TipoToken.Weed);
                            break;
                        case EditorOperation.Ice:
                            SetLastTabVisible();
                            if (LastTabEdited.Token){
                                LastTabEdited.Token.Despawn();
                            }
                            // Ice and chains are plain tokens marked by PresoPattern. The
                            // assignment reads LastTabEdited.Token, so it depends on SpawnToken
                            // having placed a token on the tab.
                            LastTabEdited.SpawnToken(false, TipoToken.Token);
                            LastTabEdited.Token.PresoPattern = "ice2";
                            break;
                        case EditorOperation.Chain1:
                            SetLastTabVisible();
                            if (LastTabEdited.Token){
                                LastTabEdited.Token.Despawn();
                            }
                            LastTabEdited.SpawnToken(false, TipoToken.Token);
                            LastTabEdited.Token.PresoPattern = "chain_1";
                            break;
                        case EditorOperation.Chain2:
                            SetLastTabVisible();
                            if (LastTabEdited.Token){
                                LastTabEdited.Token.Despawn();
                            }
                            LastTabEdited.SpawnToken(false, TipoToken.Token);
                            LastTabEdited.Token.PresoPattern = "chain_2";
                            break;
                        case EditorOperation.Butterfly:
                            SetLastTabVisible();
                            if (LastTabEdited.Token){
                                LastTabEdited.Token.Despawn();
                            }
                            LastTabEdited.SpawnToken(false, TipoToken.Butterfly);
                            break;
                        // NoSpawn and EmptyAtStart toggle a flag, and only on visible tabs,
                        // without touching tokens.
                        case EditorOperation.NoSpawn:
                            if (LastTabEdited.Visible){
                                LastTabEdited.NoSpawn = !LastTabEdited.NoSpawn;
                            }
                            break;
                        case EditorOperation.EmptyAtStart:
                            if (LastTabEdited.Visible){
                                LastTabEdited.Emptyatstart = !LastTabEdited.Emptyatstart;
                            }
                            break;
                        default:
                            // Any EditorOperation without a case above throws here, so each new
                            // operation value needs its own left-click case.
                            throw new ArgumentOutOfRangeException();
                    }
                }
                UpdateBoardObjectives();
            } else if (Input.GetMouseButton(1)){
                if (LastTabEdited != BoardTab.TabFocused){
                    LastTabEdited = BoardTab.TabFocused;
                    // This switch has no default, so Ice and any other operation not listed do
                    // nothing on right click.
                    switch (ActiveOperation){
                        // Removing a tab hides it, despawns its token, clears its special and
                        // rebuilds the borders; tabs that are already hidden are left untouched.
                        case EditorOperation.CreateTab:
                            if (LastTabEdited.Visible){
                                LastTabEdited.Visible = false;
                                if (LastTabEdited.Token){
                                    LastTabEdited.Token.Despawn();
                                }
                                LastTabEdited.TokenSpecial = 0;
                                LastTabEdited.Configure();
                                Board.board.CreateBorders();
                            }
                            break;
                        // These operations remove whatever token the tab holds, whatever its type.
                        case EditorOperation.Box:
                        case EditorOperation.Rock:
                        case EditorOperation.Butterfly:
                        case EditorOperation.Earth:
                        case EditorOperation.EarthGem:
                        case EditorOperation.Weed:
                        case EditorOperation.RollingRock:
                            if (LastTabEdited.Token){
                                LastTabEdited.Token.Despawn();
                            }
                            break;
                        case EditorOperation.Special1:
                        case EditorOperation.Special2:
                        case EditorOperation.Special3:
                        case EditorOperation.Special4:
                        case EditorOperation.Special5:
                            LastTabEdited.TokenSpecial = 0;
                            LastTabEdited.Configure();
                            break;
                        case EditorOperation.Chain1:
                        case EditorOperation.Chain2:
                            // The chain pattern is cleared before the token is despawned, and the
                            // tab is then reconfigured.
                            if (LastTabEdited.Token){
                                LastTabEdited.Token.PresoPattern = string.Empty;
                            }
                            if (LastTabEdited.Token){
                                LastTabEdited.Token.Despawn();
                            }
                            LastTabEdited.Configure();
                            break;
                        // Right click always clears the flag instead of toggling it.
                        case EditorOperation.NoSpawn:
                            if (LastTabEdited.Visible){
                                LastTabEdited.NoSpawn = false;
                            }
                            break;
                        case EditorOperation.EmptyAtStart:
                            if (LastTabEdited.Visible){
                                LastTabEdited.Emptyatstart = false;
                            }
                            break;
                    }
                }
                UpdateBoardObjectives();
            } else{
                // Releasing both buttons forgets the last tab, so a new click on the same tab
                // applies again.
                LastTabEdited = null;
            }
        }
        // Cleared every frame, so a toolbar press suppresses only the Update that follows it.
        IgnoreClick = false;
    }

    /// <summary>
    /// Rebuilds the objectives from scratch. The first five available tokens become token goals,
    /// with an empty sprite id where fewer exist, and every tab is scanned to count specials,
    /// butterflies and earth gems. Save calls this first so the stored objectives match the board.
    /// </summary>
    public void UpdateBoardObjectives(){
        Board.board.Objectives.Clear();
        Board.board.Objectives.Token1.spriteID = Board.board.Info.AvailableTokens.Count >= 1 ? Board.board.Info.AvailableTokens[0] : string.Empty;
        Board.board.Objectives.Token2.spriteID = Board.board.Info.AvailableTokens.Count >= 2 ? Board.board.Info.AvailableTokens[1] : string.Empty;
        Board.board.Objectives.Token3.spriteID = Board.board.Info.AvailableTokens.Count >= 3 ? Board.board.Info.AvailableTokens[2] : string.Empty;
        Board.board.Objectives.Token4.spriteID = Board.board.Info.AvailableTokens.Count >= 4 ? Board.board.Info.AvailableTokens[3] : string.Empty;
        Board.board.Objectives.Token5.spriteID = Board.board.Info.AvailableTokens.Count >= 5 ? Board.board.Info.AvailableTokens[4] : string.Empty;
        // foreach over the 2D array visits every tab, hidden ones included.
        foreach (BoardTab tab in Board.board.Tabs){
            if (tab.TokenSpecial == 1){
                Board.board.Objectives.SpecialToken1.Qtde += 1;
            }
            if (tab.TokenSpecial == 2){
                Board.board.Objectives.SpecialToken1.Qtde += 1;
            }

            if (tab.Token && tab.Token.Info.TipoToken == TipoToken.Butterfly)
                Board.board.Objectives.Butterfly.Qtde++;

            if (tab.Token && tab.Token.Info.TipoToken == TipoToken.EarthGem)
                Board.board.Objectives.Gem.Qtde++;
        }
    }

    /// <summary>
    /// Clears the special and makes the tab visible; borders are rebuilt only when the visibility
    /// actually changes.
    /// </summary>
    void SetLastTabVisible(){
        LastTabEdited.TokenSpecial = 0;
        LastTabEdited.Configure();
        if (!LastTabEdited.Visible){
            LastTabEdited.Visible = true;
            Board.board.CreateBorders();
        }
    }

    /// <summary>
    /// Starts an unsaved 17x12 level, with -1 in both the board and the player, and makes its tabs
    /// visible. Next, Save and New stay hidden until Load or SaveOk shows them again.
    /// </summary>
    public void EditorNew(){
        Board.Info.TotalColunas = 17;
        Board.Info.TotalLinhas = 12;
        btNext.gameObject.SetActive(false);
        btSave.gameObject.SetActive(false);
        btNew.gameObject.SetActive(false);
        Board.NewBoard();
        Board.board.Info.Level = -1;
        Main.main.player.Level = -1;
        // The loops stop at TotalColunas-1 and TotalLinhas-1, the same range FixedUpdate scans.
        for (int i = 0; i < Board.board.Info.TotalColunas - 1; i++){
            for (int j = 0; j < Board.board.Info.TotalLinhas - 1; j++){
                Board.board.Tabs[i, j].Visible = true;
            }
        }
    }

    /// <summary>
    /// Maps the toggle button's GameObject name to an operation; an unknown name leaves the
    /// operation unchanged. IgnoreClick is set in every case so this press is not applied to a tab.
    /// </summary>
    public void SetOperation(tk2dUIToggleButton item){
        if (item.name == "btTab"){
            ActiveOperation = EditorOperation.CreateTab;
        }
        if (item.name == "btSpecial1"){
            ActiveOperation = EditorOperation.Special1;
        }
        if (item.name == "btSpecial2"){
            ActiveOperation = EditorOperation.Special2;
        }
        if (item.name == "btSpecial3"){
            ActiveOperation = EditorOperation.Special3;
        }
        if (item.name == "btSpecial4"){
            ActiveOperation = EditorOperation.Special4;
        }
        if (item.name == "btSpecial5"){
            ActiveOperation = EditorOperation.Special5;
        }
        if (item.name == "btBox"){
            ActiveOperation = EditorOperation.Box;
        }
        if (item.name == "btEarth"){
            ActiveOperation = EditorOperation.Earth;
        }
        if (item.name == "btEarthGem"){
            ActiveOperation = EditorOperation.EarthGem;
        }
        if (item.name == "btRock"){
            ActiveOperation = EditorOperation.Rock;
        }
        if (item.name == "btRolling"){
            ActiveOperation = EditorOperation.RollingRock;
        }
        if (item.name == "btWeed"){
            ActiveOperation = EditorOperation.Weed;
        }
        if (item.name == "btIce"){
            ActiveOperation = EditorOperation.Ice;
        }
        if (item.name == "btChain1"){
            ActiveOperation = EditorOperation.Chain1;
        }
        if (item.name == "btChain2"){
            ActiveOperation = EditorOperation.Chain2;
        }
        if (item.name == "btButterfly"){
            ActiveOperation = EditorOperation.Butterfly;
        }
        if (item.name == "btNoSpawn"){
            ActiveOperation = EditorOperation.NoSpawn;
        }
        if (item.name == "btEmpty"){
            ActiveOperation = EditorOperation.EmptyAtStart;
        }
        IgnoreClick = true;
    }

    public void ShowHideAvailableTokens(){
        // The y angle serves as the open/closed state. The -90 set in Start reads back as 270, so
        // at 270 the panel rotates open to 0; otherwise it rotates back to -90. Each turn takes
        // 0.5 s.
        if (AvailableTokens.transform.eulerAngles.y == 270){
            AvailableTokens.transform.DORotate(Vector3.zero, 0.5f).SetEase(Ease.OutBounce);
        } else{
            AvailableTokens.transform.DORotate(new Vector3(0, -90, 0), 0.5f).SetEase(Ease.InBounce);
        }
    }

    /// <summary>
    /// Turns every token toggle off, orders the toggles by fresh GUIDs to shuffle them, then turns
    /// the first five on and stores their names. At least five toggle buttons must exist or
    /// tokens[i] goes out of range.
    /// </summary>
    public void ShuffleTokens(){
        Board.board.Info.AvailableTokens.Clear();
        tk2dUIToggleButton[] allButtons = AvailableTokens.GetComponentsInChildren<tk2dUIToggleButton>();
        foreach (tk2dUIToggleButton button in allButtons){
            button.IsOn = false;
        }
        tk2dUIToggleButton[] tokens = allButtons.OrderBy(n => Guid.NewGuid()).ToArray();
        for (int i = 0; i < 5; i++){
            tokens[i].IsOn = true;
            Board.board.Info.AvailableTokens.Add(tokens[i].name);
        }
        labelAvailableTokens.text = "Available Tokens (" + Board.board.Info.AvailableTokens.Count + ")";
    }

    public void ShowObjectives(){
        Utils.ShowDialog(dialogObjectives, 0f, 1f, true);
    }

    /// <summary>
    /// Does the reverse of SetAvailableTokens: pushes the stored token list onto the toggles and
    /// leaves the list unchanged.
    /// </summary>
    public void LoadAvailableTokens(){
        tk2dUIToggleButton[] allButtons = AvailableTokens.GetComponentsInChildren<tk2dUIToggleButton>();
        foreach (tk2dUIToggleButton button in allButtons){
            button.IsOn = Board.board.Info.AvailableTokens.Contains(button.name);
        }
        labelAvailableTokens.text = "Available Tokens (" + Board.board.Info.AvailableTokens.Count + ")";
    }

    /// <summary>
    /// The list is rebuilt in child order, so the order of the buttons under the panel sets the
    /// token order and with it which tokens fill the slots and objectives.
    /// </summary>
    public void SetAvailableTokens(){
        Board.board.Info.AvailableTokens.Clear();
        tk2dUIToggleButton[] allButtons = AvailableTokens.GetComponentsInChildren<tk2dUIToggleButton>();
        foreach (tk2dUIToggleButton button in allButtons){
            if (button.IsOn){
                Board.board.Info.AvailableTokens.Add(button.name);
            }
        }
        labelAvailableTokens.text = "Available Tokens (" + Board.board.Info.AvailableTokens.Count + ")";
    }

    /// <summary>
    /// An unsaved level (-1) has no number yet, so it opens the Save As form; otherwise it saves in
    /// place.
    /// </summary>
    public void Save(){
        UpdateBoardObjectives();
        if (Board.board.Info.Level != -1){
            SaveOk();
        } else{
            SaveAs();
        }
    }

    public void SaveAs(){
        Utils.ShowDialog(formSave, 0f, 1f, true);
    }

    public void Close(){
        // Closes the topmost modal dialog; at least one dialog must be open or the index is out of
        // range.
        Utils.CloseDialog(Utils.ModalDialogs[Utils.ModalDialogs.Count-1], 0f);
    }

    public void Load(){
        btNext.gameObject.SetActive(true);
        btSave.gameObject.SetActive(true);
        btNew.gameObject.SetActive(true);
        Utils.ShowDialog(formLoad, 0f, 1f, true);
    }

    public void SaveOk(){
        btNext.gameObject.SetActive(true);
        btSave.gameObject.SetActive(true);
        btNew.gameObject.SetActive(true);
        // The player's level follows the board's, so later Next and Prior steps start from the
        // saved level.
        Main.main.player.Level = Board.board.Info.Level;
        BoardSaveLoad save = new BoardSaveLoad(Board.board);
        save.Save();
    }

    /// <summary>
    /// Saves, rewrites goldlog.csv in persistentDataPath with one more row, then tries the next
    /// level number. If that level fails to load, the counter steps back so it still names the
    /// current level.
    /// </summary>
    public void NextLevel(){
        SaveOk();
        var logPath = Path.Combine(Application.persistentDataPath, "goldlog.csv");
        string logdata = string.Empty;
        if (File.Exists(logPath)){
            var r = new StreamReader(logPath);
            logdata = r.ReadToEnd();
            r.Close();
        } else{
            // A new log starts with a header row that ends in a line break.
            logdata = string.Format("{0};{1};{2}\r\n", "Level", "Total Gold", "Total Gem");
        }
        // The gem column is earth gems times 10, e.g. 3 gems log 30.
        logdata += Board.board.Info.Level + ";" + Board.board.Statistics.TotalGold() + ";" + Board.board.Statistics.EarthGem * 10;
        var w = new StreamWriter(logPath);
        // The file is rewritten whole with the old content plus the new row; WriteLine ends the
        // row with a line break, so the next row starts on a new line.
        w.WriteLine(logdata);
        w.Close();
        Main.main.player.Level++;
        if (!BoardSaveLoad.Load(Main.main.player.Level)){
            Main.main.player.Level--;
        }
    }

    public void PriorLevel(){
        SaveOk();
        // The load result is ignored here, so the counter moves back even if loading fails.
        Main.main.player.Level--;
        BoardSaveLoad.Load(Main.main.player.Level);
    }

    public void Play(){
        // A new level must be saved first to get a number; otherwise the level is saved and the
        // scene named "level" is loaded.
        if (Board.board.Info.Level == -1){
            SaveAs();
            return;
        }
        SaveOk();
        Application.LoadLevel("level");
    }

    public void NextBackground(){
        Board.board.Info.Background++;
        // Stepping past 7 wraps to 1.
        if (Board.board.Info.Background > 7){
            Board.board.Info.Background = 1;
        }
        Board.board.LoadBackground();
    }

    public void PriorBackground(){
        Board.board.Info.Background--;
        // Stepping below 1 wraps to 12.
        if (Board.board.Info.Background < 1){
            Board.board.Info.Background = 12;
        }
        Board.board.LoadBackground();
    }

    public void MoreTimeLimit(){
        // The step comes from held keys: Left Ctrl gives 1, Left Alt gives 100, otherwise 10, and
        // Ctrl wins when both are held. The other limit and gold buttons use the same rule.
        Board.board.Info.TimeLimit += (Input.GetKey(KeyCode.LeftControl) ? 1 : (Input.GetKey(KeyCode.LeftAlt) ? 100 : 10));
    }

    public void LessTimeLimit(){
        Board.board.Info.TimeLimit -= (Input.GetKey(KeyCode.LeftControl) ? 1 : (Input.GetKey(KeyCode.LeftAlt) ? 100 : 10));
        // Lowering clamps at zero, e.g. 5 minus 10 gives -5, which becomes 0.
        if (Board.board.Info.TimeLimit < 0){
            Board.board.Info.TimeLimit = 0;
        }
    }

    public void MoreMovimentsLimit(){
        Board.board.Info.MovementsLimit += (Input.GetKey(KeyCode.LeftControl) ? 1 : (Input.GetKey(KeyCode.LeftAlt) ? 100 : 10));
    }

    public void LessMoviments(){
        Board.board.Info.MovementsLimit -= (Input.GetKey(KeyCode.LeftControl) ? 1 : (Input.GetKey(KeyCode.LeftAlt) ? 100 : 10));
        if (Board.board.Info.MovementsLimit < 0){
            Board.board.Info.MovementsLimit = 0;
        }
    }

    public void MoreLevelGold(){
        Board.board.Info.LevelGold += (Input.GetKey(KeyCode.LeftControl) ? 1 : (Input.GetKey(KeyCode.LeftAlt) ? 100 : 10));
    }

    public void LessLevelGold(){
        Board.board.Info.LevelGold -= (Input.GetKey(KeyCode.LeftControl) ? 1 : (Input.GetKey(KeyCode.LeftAlt) ? 100 : 10));
        if (Board.board.Info.LevelGold < 0){
            Board.board.Info.LevelGold = 0;
        }
    }
}
