// The job "finish a level": the results dialog counts up, Continue brings the rewards back to the garden; and the reward rules.
using System;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class FinishTests : TestGame
{
    static Board B => Board.board;
    static void Until(Func<bool> done) { for (int i = 0; i < 300 && !done(); i++) Run("wait 0.1"); }
    const string Form = "LevelInterface/formLevelCompleted/";

    /// <summary>The level scene started first (a new player, help off), at this level and mode, past its start cover.</summary>
    void Play(bool debug, int level = 1, GameMode mode = GameMode.gmUntimed)
    {
        GameHost.Start("level", debug, dataPath: data);
        (Main.main.player.ShowHelp, Main.main.player.GameMode) = (false, mode);
        if (level != 1) { Main.main.player.Level = level; Application.LoadLevel("level"); }
        Run("wait 5", "click LevelInterface/BlackLevelStart", "wait 1.5");
    }

    /// <summary>A gem dug out of the earth at (5, 5): it flies to the interface (gem objective +1, RewardsGem +10).</summary>
    static void DigGem()
    {
        B.Tabs[5, 5].Token.Despawn();
        B.Tabs[5, 5].SpawnToken(false, TipoToken.EarthGem);
        B.Tabs[5, 5].QuebraSeTiverAlgo();
        Run("wait 2");
    }

    [Fact]
    public void Level1_CheatSkip_ResultsCountUp_ContinueGoesToTheGarden_OneLevelUp_CoinsGemsXpAdded_Saved()
    {
        Play(debug: true);
        DigGem();
        B.Statistics.Movements = 7;
        Run("key N");
        Until(() => formLevelCompleted.instance); // after the cascades settle (5 s at most) and the fade
        Assert.Equal(BoardStatus.bsNotCompleted, B.Status);
        var screen = Run("wait 12", "screen");
        foreach (var seen in new[] { "\"Level 1 completed!\"", "\"0:02\"  " + Form + "lbTime", "\"N/A\"  " + Form + "lbTimeLimit",
            "\"7\"  " + Form + "lbMovements", "\" x15\"  " + Form + "Objective1/labelQtde", "\" x15\"  " + Form + "Objective2/labelQtde",
            "\" x 280\"  " + Form + "GoldRow/lbLevelGold", "\"x 0\"  " + Form + "GemRow/lbLevelGem", "\"+50 XP\"  " + Form + "lbLevelXP/label",
            Form + "btContinue  \"Continue\"" })
            Assert.Contains(seen, screen);
        Assert.DoesNotContain("Objective3", screen);
        var log = File.ReadAllLines(Path.Combine(data, "log.csv"));
        Assert.Equal("Level;Total Gold;Total Gems;Time;Movements;Matchs", log[0]);
        Assert.Matches(@"^1;280;10;2;7;\d+;$", log[1]); // matches: what the refills happened to line up

        Run("click " + Form + "btContinue");
        for (int i = 0; i < 100 && Application.loadedLevelName != "garden"; i++) Run("wait 0.1");
        var player = Main.main.player;
        Assert.Equal((2, 280, 10, 50), (player.Level, player.Coin, player.Gem, player.XPToReceive));
        screen = Run("wait 3", "screen");
        Assert.Contains("\"Level 2\"  Interface/TopInterface/labellevel", screen);
        Assert.Contains("\"280\"  Interface/TopInterface/labelCoin", screen);
        Assert.Contains("\"10\"  Interface/TopInterface/labelGem", screen);
        Assert.Equal((0, 2), (player.XPToReceive, player.XPLevel)); // 50 XP credited: level 2

        Run("quit");
        GameHost.Start("level", dataPath: data);
        Assert.Equal((2, 280, 10), (Main.main.player.Level, Main.main.player.Coin, Main.main.player.Gem));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void Rewards_LevelGoldScaledPast132_TimedGoldForTimeLeft_GemRowPaysTenAGem_KeyHeldSpeedsUp()
    {
        Play(debug: false, level: 265, mode: GameMode.gmTimed); // level file 1 (265 - 2 x 132), 180 s limit
        Assert.Equal((750, 750), (B.Info.LevelGold, B.Statistics.RewardsCoin)); // 250 + 250 x (265 / 132)

        // A gem objective of 2, met by digging; the red and blue ones met too: the board completes by itself.
        var icon = ((GameObject)Object.Instantiate(Resources.Load("Prefabs/LevelObjective"))).GetComponent<LevelObjective>();
        B.Objectives.Gem.Qtde = 2;
        icon.Set("goal_gem", B.Objectives.Gem);
        DigGem();
        DigGem();
        Assert.Equal((2, 20), (B.Objectives.Gem.QtdeCompleted, B.Statistics.RewardsGem));
        B.Objectives.Token1.QtdeCompleted = B.Objectives.Token2.QtdeCompleted = 15;
        Run("wait 0.1");
        Assert.NotEqual(BoardStatus.bsPlaying, B.Status);
        B.Statistics.TimePlaying = 100.5f; // 79.5 s left: 27 gold (one for every 3 s, rounded up)

        Until(() => formLevelCompleted.instance);
        var f = formLevelCompleted.instance;
        Run("hold Space", "wait 3", "release Space");
        Assert.Equal(5, f.Turbo);
        Assert.True(f.btContinue.activeSelf); // the whole count took 3 s, not 10
        var screen = Run("wait 3", "screen");
        foreach (var seen in new[] { "\"3:00\"  " + Form + "lbTimeLimit", "\" x2\"  " + Form + "Objective3/labelQtde", "\"x 20\"  " + Form + "GemRow/lbLevelGem", "\" x 807\"  " + Form + "GoldRow/lbLevelGold" })
            Assert.Contains(seen, screen); // 807 = 750 + 15 + 15 + 27 (a gem row pays gems, no gold)
        Assert.Equal("+27", f.labelTimeGold.text); // told by its coin flying to the gold (the label itself stays hidden)
        Assert.Equal("gem", f.Objectives[2].spriteObjective.CurrentSprite.name);
        Assert.False(File.Exists(Path.Combine(data, "log.csv"))); // written by debug builds only
        Assert.Empty(EngineHost.Exceptions);
    }
}
