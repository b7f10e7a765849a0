// The job "pathways and ponds": pave and unpave tiles, ponds and bridges; and the rules under it.
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class PathwayTests : TestGame
{
    static void Tap(params (int x, int y)[] tiles) { foreach (var (x, y) in tiles) GameHost.Execute("tap \"GridWrapper/PlanoGrid (" + x + " " + y + ")\""); }
    static string Sprite(int x, int y) => Tile(x, y).transform.Find("MyGraphic").gameObject.activeSelf ? Tile(x, y).transform.Find("MyGraphic").GetComponent<tk2dSprite>().CurrentSprite.name : "-";
    static string Sprites(params (int x, int y)[] tiles) => string.Join(" ", tiles.Select(t => Sprite(t.x, t.y)));
    const string Back = "click Interface/interfacePathway/btBack", Confirm = "click Interface/interfaceCreateItem/Buttons/btConfirm";

    /// <summary>The garden with a level-3 player (ponds and bridges unlocked) holding these coins.</summary>
    Player OpenGarden(int coins)
    {
        GameHost.Start("garden", dataPath: data);
        GameHost.Execute("wait 2");
        (Main.main.player.Coin, Main.main.player.XPLevel) = (coins, 3);
        return Main.main.player;
    }

    /// <summary>Opens the store on its man-made tab, turns that card and presses its buy button.</summary>
    static string Buy(string name) => Run("click Interface/btStore", "wait 1.5", "click Interface/dialogStore/Tabs/btManMade", "wait 0.5",
        "click Interface/dialogStore/ManMadeGroup/" + name, "wait 1", "click Interface/dialogStore/ManMadeGroup/" + name + "/BackCard/btBuy", "wait 1.5");

    /// <summary>Whether a visitor's road-only route leads from one tile to the other.</summary>
    static bool Walkable((int x, int y) from, (int x, int y) to)
    {
        var mover = new GameObject("mover").AddComponent<MovePathGrid>();
        mover.LastValidGridTile = new Vector2(from.x, from.y);
        mover.MoveTo(new Vector2(to.x, to.y), true);
        Object.Destroy(mover.gameObject);
        return mover.Playing;
    }

    [Fact]
    public void PathwayMode_PavesFourTilesInARow_DeleteClearsOne_PondCardPavesPonds_ABuiltBridgeLetsWalkersCross_TheGardenKeepsIt()
    {
        var player = OpenGarden(1000);
        var said = Run("click Interface/btBuyPathway", "wait 1");
        Assert.Contains("dialog opens: Interface/interfacePathway  (Pathway | Delete | Pathway | 32/450 | x5 | x1 | Close)", said);
        Assert.Equal(ActiveOperationType.BuildingRoad, IsoManager.instance.ActiveOperation);
        Tap((19, 15), (20, 15), (21, 15), (22, 15));
        Assert.Equal((980, 36, 4), (player.Coin, Garden.garden.GardenPathWay.Count, player.XP)); // 5 coins and 1 XP a tile
        Assert.Equal("s0100 s0101 s0101 s0001", Sprites((19, 15), (20, 15), (21, 15), (22, 15)));
        Run("click Interface/interfacePathway/btDelete", "wait 0.5");
        Tap((20, 15));
        Assert.Equal((980, 35), (player.Coin, Garden.garden.GardenPathWay.Count));
        Assert.Equal("s0000 - s0100 s0001", Sprites((19, 15), (20, 15), (21, 15), (22, 15)));
        Run(Back, "wait 1");
        Assert.Equal(ActiveOperationType.Normal, IsoManager.instance.ActiveOperation);
        // closed and opened again at once, the panel stays open; one that shows in place closes too
        Assert.DoesNotContain("dialog closes", Run("click Interface/btBuyPathway", "wait 0.3", Back, "wait 0.3", "click Interface/btBuyPathway", "wait 1.5"));
        UIScript.garden.interfacePathway.Effect = GardenInterfaceEffect.SlideTop;
        Assert.Contains("dialog closes: Interface/interfacePathway", Run(Back, "wait 1"));

        Assert.Contains("(Pathway | Delete | Pond | 0/225 | x10", Buy("pond"));
        Tap((20, 20), (21, 20));
        Run(Back, "click Interface/btBuyPathway", "wait 1");
        Tap((20, 21));
        Run(Back, "wait 1");
        Assert.Equal((955, 2), (player.Coin, Garden.garden.GardenPool.Count));
        Assert.Equal("s0101 p0100 p0001 s0000", Sprites((20, 19), (20, 20), (21, 20), (20, 21)));
        Assert.False(Walkable((20, 19), (20, 21)));

        Buy("bridge1"); // placed on the pond nearest the middle, built, then visitors cross it
        var bridge = IsoManager.instance._selectedBuilding;
        Assert.Equal(new Vector2(20, 20), bridge.Runtime.GridPosition.Data.GridPosition);
        Run(Confirm, "wait 3.5");
        Assert.Equal((875, true), (player.Coin, bridge.SaveData.BuldingCompleted));
        Assert.True(Walkable((20, 19), (20, 21)));

        Main.main.Save(); // what leaving the garden does; the next start reads it back
        OpenGarden(1000);
        Assert.Equal((36, 2, "bridge1"), (Garden.garden.GardenPathWay.Count, Garden.garden.GardenPool.Count, Tile(20, 20).GameObjectBuilt.MyName));
        Assert.Equal("s0000 - s0100 s0001 p0100 p0001", Sprites((19, 15), (20, 15), (21, 15), (22, 15), (20, 20), (21, 20)));
        Assert.True(Walkable((20, 19), (20, 21)));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void Paving_ChargesEachNewTile_NothingOnTheSamePaving_DeletingIsFree_AndTheDeleteCardStartsIt()
    {
        var player = OpenGarden(12);
        Run("click Interface/btBuyPathway", "wait 1");
        Tap((20, 15), (21, 15), (22, 15)); // the third tile is not paid for, so not paved
        Assert.Equal((2, true, true, false), (player.Coin, Tile(20, 15).TemRoad(), Tile(21, 15).TemRoad(), Tile(22, 15).TemRoad()));
        player.Coin = 5;
        Tap((20, 15), (17, 15)); // already road: no charge
        Assert.Equal((5, 34), (player.Coin, Garden.garden.GardenPathWay.Count));
        Run(Back, "wait 1");
        Assert.Contains("(Pathway | Delete | Remove pathway", Buy("delete"));
        Assert.True(interfacePathWay.instance.Deleting);
        Tap((21, 15), (22, 15));
        Assert.Equal((5, false, 33), (player.Coin, Tile(21, 15).TemRoad(), Garden.garden.GardenPathWay.Count));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ABridge_GoesOnlyOverAPond_AndLetsNoVisitorCrossBeforeItIsBuilt()
    {
        OpenGarden(500);
        Assert.Contains("no room for a bridge", Buy("bridge1").ToLowerInvariant()); // no pond yet
        Assert.Null(IsoManager.instance._selectedBuilding);
        Run("wait 3", "click Interface/dialogTutorial/btClose", "wait 3");
        Buy("pond");
        Tap((20, 20));
        Run(Back, "click Interface/btBuyPathway", "wait 1");
        Tap((20, 21));
        Run(Back, "wait 1");
        Buy("bridge1");
        var bridge = IsoManager.instance._selectedBuilding;
        Tap((15, 15)); // grass: the bridge follows, but cannot be confirmed there
        Assert.Equal((new Vector2(15, 15), true), (bridge.Runtime.GridPosition.Data.GridPosition, bridge.IsBlocked()));
        GameHost.Execute("wait 0.1");
        Assert.False(UIScript.garden.interfaceCreateItem.GetComponent<ISOCreateObject>().btConfirm.gameObject.activeSelf);
        Tap((20, 20));
        Run(Confirm, "wait 1");
        Assert.False(Walkable((20, 19), (20, 21))); // still being built
        Assert.Empty(EngineHost.Exceptions);
    }
}
