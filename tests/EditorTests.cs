// The job "paint a level in the board editor, save it, step through levels, play-test it", and the editor's rules:
// a special painted twice is cleared, the right button erases, the limits step by 10 / 1 (Ctrl) / 100 (Alt) and stop at 0.
// The editor saves under Application.dataPath: the tests point it at a copy of src/Resources, never at the shipped levels.
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the board editor through scripted clicks, drags and held keys, then checks the board's
/// cells, the editor's labels, the saved files and the player's level. The constructor copies every
/// file under the shipped Resources folder into data/assets and points EngineHost.DataPath at that
/// copy, and Dispose puts the shipped path back before the base cleanup. Each test begins with
/// Open, and E, Tab and Kind read the live editor and board.
/// </summary>
public class EditorTests : TestGame
{
    /// <summary>
    /// Field initializers run before the constructor body, so this holds the shipped folder before
    /// the constructor redirects it.
    /// </summary>
    readonly string shipped = EngineHost.DataPath;

    public EditorTests()
    {
        // GetRelativePath keeps the Resources prefix, so shipped Resources/Levels/1.xml is copied
        // to data/assets/Resources/Levels/1.xml, the file the first test reads back after saving.
        foreach (var f in Directory.GetFiles(Path.Combine(shipped, "Resources"), "*", SearchOption.AllDirectories))
        {
            var to = Path.Combine(data, "assets", Path.GetRelativePath(shipped, f));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(f, to);
        }
        EngineHost.DataPath = Path.Combine(data, "assets");
    }

    public override void Dispose()
    {
        // The path is restored before the base cleanup, so a later test's field initializer
        // captures the shipped folder rather than this copy.
        EngineHost.DataPath = shipped;
        base.Dispose();
    }

    static BoardEditor E => BoardEditor.instance;
    static BoardTab Tab(int col, int row) => Board.board.Tabs[col, row];
    /// <summary>
    /// Null for a cell without a token, which lets tests assert an empty cell.
    /// </summary>
    static TipoToken? Kind(int col, int row) => Tab(col, row).Token ? Tab(col, row).Token.Info.TipoToken : (TipoToken?)null;

    /// <summary>
    /// The editor's save data goes under data/save, where the first test looks for goldlog.csv
    /// after saving.
    /// </summary>
    void Open()
    {
        GameHost.Start("editor", dataPath: Path.Combine(data, "save"));
        Run("wait 1");
        Assert.True(Board.board.EditorMode);
        Assert.Equal(1, Board.board.Info.Level); // a new player's level
    }

    [Fact]
    public void PaintBoxesAndASpecial_Save_StepAway_AndBack_ThenPlayTheLevelAndReturn()
    {
        Open();
        // Dragging from Tab3_3 to Tab4_3 paints exactly two boxes, so the box label reads 2.
        Run("click editor/Tools/Pieces/btBox", "drag Board/Tab3_3 Board/Tab4_3",
            "click editor/Tools/Cells/btSpecial1", "click Board/Tab5_5", "click editor/Tools/Pieces/btButterfly", "click Board/Tab2_6",
            "click editor/Tools/Pieces/btEarthGem", "click Board/Tab6_6", "wait 0.2");
        Assert.Equal(TipoToken.Box, Kind(3, 3));
        Assert.Equal(TipoToken.Box, Kind(4, 3));
        Assert.Null(Kind(5, 3)); // only the cells the pointer crossed
        Assert.Equal("2", E.labelBox.text);
        Assert.Equal(1, Tab(5, 5).TokenSpecial);

        // After level 1 is saved, the next level shows an empty (3, 3); stepping back must reload
        // the boxes and the special from the saved file.
        Run("click editor/topBar/btSave", "click editor/topBar/btNext", "wait 0.5");
        Assert.Equal(2, Board.board.Info.Level);
        Assert.Null(Kind(3, 3));
        Assert.True(File.Exists(Path.Combine(data, "save", "goldlog.csv")));
        Run("click editor/topBar/btPrior", "wait 0.5");
        Assert.Equal(1, Board.board.Info.Level);
        Assert.Equal(TipoToken.Box, Kind(3, 3));
        Assert.Equal(TipoToken.Box, Kind(4, 3));
        Assert.Equal(1, Tab(5, 5).TokenSpecial);
        Assert.Equal(1, Board.board.Objectives.SpecialToken1.Qtde); // the objectives were rebuilt from the board
        Assert.Contains("<TipoToken>Box</TipoToken>", File.ReadAllText(Path.Combine(data, "assets", "Resources", "Levels", "1.xml")));

        Run("click editor/topBar/btPlay", "wait 4.5"); // the level's interface waits for its start
        Assert.Equal("level", Application.loadedLevelName);
        Assert.False(Board.board.EditorMode);
        Assert.Equal(TipoToken.Box, Kind(3, 3));
        Assert.Equal(1, Tab(5, 5).TokenSpecial);
        // The red token is picked by its sprite name and killed, and that single kill raises
        // Token1's completed count to 1.
        var red = Board.board.TokenList.Find(t => t.tokenSprite.CurrentSprite.name == "red");
        red.Mata(true);
        Run("wait 2"); // it flies to its goal icon, which glows
        Assert.Equal(1, Board.board.Objectives.Token1.QtdeCompleted);
        Assert.All(LevelObjectives.instance.Objectives, o => Assert.Equal(0.75f, o.transform.localScale.x, 3)); // gold, butterfly, gem: icons shrunk
        Run("click level/btBackToEditor", "wait 1");
        Assert.Equal("editor", Application.loadedLevelName);
        Assert.Equal(TipoToken.Box, Kind(4, 3));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void SpecialPaintedTwiceIsCleared_RightButtonErases_NewBoardSavesAs()
    {
        Open();
        Run("click editor/Tools/Cells/btSpecial3", "click Board/Tab2_2");
        Assert.Equal(3, Tab(2, 2).TokenSpecial);
        // A second click with the same special clears the cell, from 3 to 0; painting it again and
        // right clicking also ends at 0.
        Run("click Board/Tab2_2");
        Assert.Equal(0, Tab(2, 2).TokenSpecial);
        Run("click Board/Tab2_2", "rclick Board/Tab2_2");
        Assert.Equal(0, Tab(2, 2).TokenSpecial);

        // Three rocks go on row 3 and the right drag removes the first two, leaving one rock and a
        // rock count of 1.
        Run("click editor/Tools/Pieces/btRock", "drag Board/Tab2_3 Board/Tab3_3 Board/Tab4_3", "rdrag Board/Tab2_3 Board/Tab3_3", "wait 0.2");
        Assert.Null(Kind(2, 3));
        Assert.Null(Kind(3, 3));
        Assert.Equal(TipoToken.Rock, Kind(4, 3));
        Assert.Equal("1", E.labelRock.text);
        Run("click editor/Tools/Pieces/btIce", "click Board/Tab6_6");
        Assert.Equal("ice2", Tab(6, 6).Token.PresoPattern); // the ice the board breaks

        Run("click editor/Tools/Cells/btTab", "rclick Board/Tab4_3");
        Assert.False(Tab(4, 3).Visible); // the cell is gone, with its rock
        Assert.Null(Kind(4, 3));
        Run("click Board/Tab4_3");
        Assert.True(Tab(4, 3).Visible);

        Run("click editor/topBar/btNew", "wait 0.2");
        Assert.Equal(17, Board.board.Info.TotalColunas);
        Assert.Equal("15 x 10", E.labelSize.text);
        Run("click editor/topBar/btPlay", "wait 1"); // an unsaved board asks for a level number first
        Assert.Equal("editor", Application.loadedLevelName);
        Run("type editor/formSave/edLevel 9", "click editor/formSave/btOk", "wait 1");
        Assert.True(File.Exists(Path.Combine(data, "assets", "Resources", "Levels", "9.xml")));
        Assert.Equal(9, Main.main.player.Level);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void Limits_StepBy10_Ctrl1_Alt100_NeverBelowZero()
    {
        Open();
        var info = Board.board.Info;
        int time = info.TimeLimit, moves = info.MovementsLimit;
        Run("click editor/Counters/btMoreTimeLimit");
        Assert.Equal(time + 10, info.TimeLimit);
        // With LeftControl held, each click steps by 1: the time reaches time + 11 and the moves
        // drop by 1.
        Run("hold LeftControl", "click editor/Counters/btMoreTimeLimit", "click editor/Counters/btLessMoviments", "release LeftControl");
        Assert.Equal(time + 11, info.TimeLimit);
        Assert.Equal(moves - 1, info.MovementsLimit);
        // With LeftAlt held, the step is 100, so moves - 1 + 100 gives moves + 99, and the label
        // shows the same sum after the wait.
        Run("hold LeftAlt", "click editor/Counters/btMoreMovimentsLimit", "release LeftAlt", "wait 0.1");
        Assert.Equal(moves + 99, info.MovementsLimit);
        Assert.Equal((moves + 99).ToString(), E.labelMovimentsLimitValue.text);

        info.LevelGold = 120;
        // Two Alt steps from 120: 120 - 100 = 20, then 20 - 100 would be -80, which stops at 0.
        Run("hold LeftAlt", "click editor/Counters/btLessLevelGold", "click editor/Counters/btLessLevelGold", "release LeftAlt");
        Assert.Equal(0, info.LevelGold);
        info.TimeLimit = 5;
        Run("click editor/Counters/btLessTimeLimit");
        Assert.Equal(0, info.TimeLimit);
        info.MovementsLimit = 3;
        // A plain step is 10: moves 3 - 10 stops at 0, while gold goes from 0 to 10.
        Run("click editor/Counters/btLessMoviments", "click editor/Counters/btMoreLevelGold");
        Assert.Equal(0, info.MovementsLimit);
        Assert.Equal(10, info.LevelGold);
        Assert.Empty(EngineHost.Exceptions);
    }
}
