// The job "play a match-3 level", and the rules the board rests on: swaps, gravity and refill, obstacles, bombs,
// objectives, hint and shuffle, timed mode. Tokens are painted in a pattern with no run, so each swap does one known thing.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : TestGame
{
    static readonly string[] Others = { "blue", "green", "yellow", "purple" }; // level files' tokens after red (Token1's goal)

    static Board B => Board.board;
    static Token T(int col, int row) => B.Tabs[col, row].Token;

    /// <summary>The level scene started first (it plays as a new player), at the given level, past its "click to start" cover.</summary>
    void Play(int level = 1, bool help = false)
    {
        System.Globalization.CultureInfo.CurrentUICulture = System.Globalization.CultureInfo.InvariantCulture;
        GameHost.Start("level", dataPath: data);
        Main.main.player.ShowHelp = help;
        if (level != 1) { Main.main.player.Level = level; Application.LoadLevel("level"); }
        Run("wait 5", "click LevelInterface/BlackLevelStart", "wait 1.5");
        Assert.Equal(BoardStatus.bsPlaying, B.Status);
    }

    /// <summary>Plain tokens recoloured so no two neighbours match: (col + 2 row) picks among four colours.</summary>
    static void Paint()
    {
        for (int c = 1; c <= 7; c++)
            for (int r = 1; r <= 7; r++)
                if (T(c, r) && T(c, r).Info.TipoToken == TipoToken.Token) T(c, r).TrocaTipo(Others[(c + 2 * r) % 4]);
    }

    static void Swap(int c1, int r1, int c2, int r2) => Run($"click Board/Token{c1}_{r1}", $"click Board/Token{c2}_{r2}");

    /// <summary>The tab's token replaced by one of that kind.</summary>
    static Token Put(int col, int row, TipoToken kind)
    {
        T(col, row).Despawn();
        return B.Tabs[col, row].SpawnToken(false, kind);
    }

    [Fact]
    public void Level1_SwapThatMatches_ClearsTheRun_TokensAboveFall_CountsTowardTheObjective()
    {
        Play();
        Assert.Equal(15, B.Objectives.Token1.Qtde); // level 1: 15 red, 15 blue
        Assert.Equal("red", B.Objectives.Token1.spriteID);
        Paint();
        T(1, 7).TrocaTipo("red"); T(2, 7).TrocaTipo("red"); T(3, 6).TrocaTipo("red");
        Token above1 = T(1, 6), above2 = T(2, 6);
        var grid = GameHost.Execute("board");
        Assert.Contains("7  x            red          red          " + Others[(3 + 14) % 4], grid);

        Swap(3, 6, 3, 7);
        Run("wait 2");
        Assert.Same(above1, T(1, 7));
        Assert.Same(above2, T(2, 7));
        Assert.True(B.Objectives.Token1.QtdeCompleted >= 3);
        Assert.Equal(1, B.Statistics.Movements);
        Assert.All(Enumerable.Range(1, 7), c => Assert.NotNull(T(c, 1))); // the spawners refilled the top row
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void SwapWithoutMatch_SwapsBack()
    {
        Play();
        Paint();
        Token a = T(4, 4), b = T(5, 4);
        Swap(4, 4, 5, 4);
        Assert.Same(b, T(4, 4)); // swapped...
        Run("wait 1");
        Assert.Same(a, T(4, 4)); // ...and back
        Assert.Same(b, T(5, 4));
        Assert.Equal(0, B.Statistics.Movements);
        Assert.Equal(B.Tabs[4, 4].transform.position.x, a.transform.position.x, 3);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void Gravity_CellUnderAHoleFillsFromTheSide_AndASpawnerlessColumnToo()
    {
        Play(4); // level 4: no cells at (4,1) and (4,4); (4,2) marked NoSpawn: column 4 fills from its sides
        Assert.False(B.Tabs[4, 4].Visible);
        Assert.False(B.Tabs[4, 2].Spawn);
        Assert.True(B.Tabs[3, 1].Spawn);
        T(4, 5).Despawn();
        T(4, 2).Despawn();
        Run("wait 2");
        Assert.NotNull(T(4, 5)); // slid in diagonally from column 3 or 5
        Assert.NotNull(T(4, 2));
        Assert.Equal("x", GameHost.Execute("board").Split('\n')[5].Split(' ', StringSplitOptions.RemoveEmptyEntries)[5]);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void Obstacles_BreakAsTheyShould_FirstABoxNextToAMatch()
    {
        Play(2); // level 2: boxes at (1,7) and (7,7)
        Assert.Equal(TipoToken.Box, T(1, 7).Info.TipoToken);
        Paint();
        T(2, 7).TrocaTipo("red"); T(3, 7).TrocaTipo("red"); T(4, 6).TrocaTipo("red");
        Swap(4, 6, 4, 7);
        Run("wait 2");
        Assert.True(T(1, 7) == null || T(1, 7).Info.TipoToken == TipoToken.Token); // the box broke

        // Each kind under hits at (5,5): the sprites it shows before each hit; after the last one a plain token is there.
        string Hits(TipoToken kind, string pattern, int hits)
        {
            var t = Put(5, 5, kind);
            if (pattern != null) t.PresoPattern = pattern;
            var seen = "";
            for (int i = 1; i <= hits; i++)
            {
                Assert.True(T(5, 5) == t && t.Info.TipoToken == kind, kind + " " + pattern + " gone before hit " + i);
                seen += t.tokenSprite.CurrentSprite.name + (pattern != null ? "+" + t.PresoPattern : "") + " ";
                if (!B.Tabs[5, 5].QuebraSeTiverAlgo() && !t.CheckPreso()) t.Mata(true);
                GameHost.Execute("wait 0.1");
            }
            Run("wait 1");
            Assert.True(T(5, 5) && T(5, 5).Info.TipoToken == TipoToken.Token && T(5, 5).PresoPattern == "", kind + " " + pattern + " still there");
            return seen.Trim();
        }
        Assert.Equal("box1", Hits(TipoToken.Box, null, 1));
        Assert.Equal("earth1 earth2", Hits(TipoToken.Earth, null, 2));
        Assert.Equal("rolling_rock", Hits(TipoToken.RollingRock, null, 1));
        Assert.Equal("weed07", Hits(TipoToken.Weed, null, 1));
        Assert.Matches("^rock([123]) rock\\1a rock\\1b rock\\1c$", Hits(TipoToken.Rock, null, 4));
        Assert.Matches("^(\\w+)\\+chain_2 \\1\\+chain_1$", Hits(TipoToken.Token, "chain_2", 2));
        Assert.EndsWith("+ice2", Hits(TipoToken.Token, "ice2", 1));
        Assert.EndsWith("+vines", Hits(TipoToken.Token, "vines", 1));
        Assert.StartsWith("earth_gem1", Hits(TipoToken.EarthGem, null, 1));
        Run("wait 1.5");
        Assert.Equal(1, B.Objectives.Gem.QtdeCompleted); // the gem flew to the interface
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>Tokens given names of their own (no two match); true while none of them is left on the board.</summary>
    static Func<bool> Mark((int c, int r)[] cells)
    {
        foreach (var (c, r) in cells) T(c, r).TrocaTipo("m" + c + r);
        return () => !B.TokenList.Any(t => t.tokenSprite.CurrentSprite.name.StartsWith("m"));
    }

    [Fact]
    public void Bomb_SelectedAndClickedAgain_Clears3x3()
    {
        Play();
        Paint();
        Put(4, 4, TipoToken.Bomb);
        var gone = Mark(new[] { (3, 3), (4, 3), (5, 3), (3, 4), (5, 4), (3, 5), (4, 5), (5, 5) });
        var outside = T(4, 6);
        Run("wait 1", "click Board/Token4_4", "click Board/Token4_4", "wait 3");
        Assert.True(gone());
        Assert.Same(outside, T(4, 6));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void SuperBomb_ClearsItsRowAndColumn()
    {
        Play();
        Paint();
        Put(4, 4, TipoToken.SuperBomb);
        var gone = Mark(Enumerable.Range(1, 7).Where(i => i != 4).SelectMany(i => new[] { (i, 4), (4, i) }).ToArray());
        var kept = T(1, 7);
        Run("wait 1", "click Board/Token4_4");
        T(1, 4).Despawn(); // a cell of its row left empty, as a match just before clears it
        Run("click Board/Token4_4", "wait 3");
        Assert.True(gone());
        Assert.Same(kept, T(1, 7));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void Objectives_GoldTileAndButterflyCount_AllDoneCompletesTheLevel()
    {
        Play(3); // level 3: gold tiles (two hits each) at (2,5), (6,5), (4,6); butterflies at (2,1), (6,1)
        Assert.Equal(3, B.Objectives.SpecialToken1.Qtde);
        Assert.Equal(2, B.Objectives.Butterfly.Qtde);
        Assert.Equal(2, LevelObjectives.instance.Objectives.Count);
        for (int i = 0; i < 2; i++) { T(4, 6).Mata(true); Run("wait 1.5"); }
        Assert.Equal(0, B.Tabs[4, 6].TokenSpecial);
        Assert.Equal(1, B.Objectives.SpecialToken1.QtdeCompleted);
        var butterfly = B.TokenList.First(t => t.Info.TipoToken == TipoToken.Butterfly);
        butterfly.Despawn();
        Run("wait 2.5");
        Assert.Equal(1, B.Objectives.Butterfly.QtdeCompleted);

        B.Objectives.SpecialToken1.QtdeCompleted = 3;
        B.Objectives.Butterfly.QtdeCompleted = 2;
        Run("wait 8");
        Assert.Equal(BoardStatus.bsNotCompleted, B.Status); // completed, faded out
        Assert.True(LevelInterface.instance.formLevelCompleted.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void Hint_PointsAtAMoveAfter10s_NoMoveLeft_Shuffles()
    {
        Play();
        Paint();
        Assert.False(B.ShowHint(true));
        T(1, 7).TrocaTipo("red"); T(2, 7).TrocaTipo("red"); T(3, 6).TrocaTipo("red");
        Assert.True(B.ShowHint(true));
        Run("wait 10.5");
        Assert.True(LevelInterface.instance.HintArrow.gameObject.activeSelf);
        Assert.Equal(0, B.Statistics.Shuffle);

        Paint();
        Run("wait 6");
        Assert.Equal(1, B.Statistics.Shuffle);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TimedMode_TimeOverOpensTheDialog_RelaxedModeGoesOn_EscapeOpensTheMenu()
    {
        Play();
        Main.main.player.GameMode = GameMode.gmTimed;
        B.Info.TimeLimit = 3;
        Run("wait 1");
        Assert.True(LevelInterface.instance.TimeLeft.activeSelf);
        Run("wait 3");
        Assert.True(LevelInterface.instance.formTimeOver.activeSelf);
        Run("wait 1", "click LevelInterface/formTimeOver/btRelaxedMode", "wait 1");
        Assert.Equal(GameMode.gmUntimed, Main.main.player.GameMode);
        Assert.False(LevelInterface.instance.formTimeOver.activeSelf);
        Assert.True(B.isPlaying());

        Time.fixedDeltaTime = 1f; // frames outpace the fixed steps: the key's frame has none
        Run("key Escape", "wait 1");
        Assert.True(LevelInterface.instance.formMenu.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }
}
