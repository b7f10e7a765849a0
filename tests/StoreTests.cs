// The job "the store": buy an item, place it, a gardener builds it; select, move, flip, remove, buy another; and the rules under it.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class StoreTests
{
    static string NewData() => Path.Combine(Path.GetTempPath(), "game-store-" + Guid.NewGuid().ToString("N"));
    static CTile Tile(int x, int y) => IsoManager.instance.GetCTile(x, y);
    static string Run(params string[] commands) => string.Concat(commands.Select(GameHost.Execute));
    static string TapTile(int x, int y) => GameHost.Execute("tap \"GridWrapper/PlanoGrid (" + x + " " + y + ")\"");
    static BuyPlantCard Card(string name) => GardenPlants.instance.getPlantCard(name);
    static BaseSprite Building() => IsoManager.instance._selectedBuilding;
    const string Panel = "click Interface/interfaceItemSelected/Buttons/", Create = "click Interface/interfaceCreateItem/Buttons/";

    /// <summary>The garden with a player holding these coins; the store opened on its first tab.</summary>
    static Player OpenGarden(int coins, string data = null)
    {
        GameHost.Start("garden", dataPath: data ?? NewData());
        GameHost.Execute("wait 2");
        Main.main.player.Coin = coins;
        Run("click Interface/btStore", "wait 1.5");
        return Main.main.player;
    }

    /// <summary>Turns the card of the first tab and presses its buy button.</summary>
    static void Buy(string name) => Run("click Interface/dialogStore/GardenPlantsGroup/" + name, "wait 1",
        "click Interface/dialogStore/GardenPlantsGroup/" + name + "/BackCard/btBuy", "wait 1.5");

    /// <summary>A finished plant on tile (x, y), put there as the garden's load puts a bought item.</summary>
    static CSprite Plant(string name, int x, int y)
    {
        var go = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Garden/Items/" + name));
        go.GetComponent<CTileSnap>().Data.GridPosition = new Vector2(x, y);
        go.GetComponent<CTileSnap>().Loaded();
        var sprite = go.GetComponent<CSprite>();
        sprite.SaveData.BuldingCompleted = true;
        sprite.Loaded();
        GameHost.Execute("wait 1.1"); // placed, and counted by the garden's once-a-second count
        return sprite;
    }

    [Fact]
    public void NewPlayer_BuysPlacesFlipsAndConfirmsAPlant_AGardenerBuildsIt_ThenBuysAnotherAndRemovesTheFirst_TheGardenKeepsIt()
    {
        var player = OpenGarden(200);
        Buy("rose1");
        var rose = Building();
        Assert.Equal((SpriteStatus.BuildMode, new Vector2(15, 15)), (rose.Status, rose.Runtime.GridPosition.Data.GridPosition));
        TapTile(20, 15); // the plant follows a tap on a tile...
        Assert.Equal(new Vector2(20, 15), rose.Runtime.GridPosition.Data.GridPosition);
        GameHost.Execute("drag rose1/Graphic/Collider \"GridWrapper/PlanoGrid (21 15)\" \"GridWrapper/PlanoGrid (21 16)\""); // ...and a drag
        Assert.Equal(new Vector2(21, 16), rose.Runtime.GridPosition.Data.GridPosition);
        Run(Create + "btFlip", "wait 0.5", Create + "btConfirm", "wait 0.5");
        Assert.True(rose.SaveData.Flipped && rose.Runtime.myTK2DFrontSprite.FlipX);
        Assert.Equal(170, player.Coin);
        Assert.Contains("gardeners at work: 1", GardenScene.Describe());
        var scr = GameHost.Execute("screen"); File.WriteAllText("/tmp/store-scr.txt", scr);
        Assert.Contains("\"- 30\"  GardenPool/Coin_use(Clone)/labelAmmount", scr);
        Assert.Contains("rose1 (21 16, building)", GardenScene.Describe());
        GameHost.Execute("wait 3.5");
        Assert.True(rose.SaveData.BuldingCompleted);
        Assert.False(rose.GetComponentsInChildren<CBuildProgressBar>(true)[0].gameObject.activeSelf);
        Assert.Equal((6, 0), (player.XP, Garden.garden.GardenerList.Count(g => !g.LivrePraTrabalhar())));
        GameHost.Execute("wait 2");
        Assert.Equal(5, Garden.garden.GardenRuntime.TotalWalker);

        // tapped, the finished plant opens its panel: buy another starts beside it
        var screen = GameHost.Execute("tap rose1/Graphic/Collider") + GameHost.Execute("wait 1");
        Assert.Contains("dialog opens: Interface/interfaceItemSelected  (Red roses | Remove | x3 | 0 | Flip | Buy another | x30 | 6)", screen);
        Run(Panel + "btBuyAnother", "wait 1");
        var second = Building();
        Assert.Equal(1, (second.Runtime.GridPosition.Data.GridPosition - new Vector2(21, 16)).magnitude);
        Run(Create + "btConfirm", "wait 3.5");
        Assert.Equal(140, player.Coin);
        var at = second.Runtime.GridPosition.Data.GridPosition;

        // the first one removed for its remove price (10% of 30): a gardener clears it, the tile is free again
        Run("tap rose1/Graphic/Collider", "wait 1", Panel + "btRemove", "wait 1");
        Assert.Equal(137, player.Coin);
        Assert.Equal(rose, Tile(21, 16).GameObjectBuilt);
        GameHost.Execute("wait 3");
        Assert.True(!rose && Tile(21, 16).isEmpty());

        // the scenery is not the player's: a tap on the castle selects nothing
        Run("tap IsoObjectsWrapper/Scenario/castle/Graphic/Collider", "wait 0.5");
        Assert.Null(Building());

        Run("click Interface/TopInterface/btMenu", "wait 2", "click Interface/formMenuGarden/btMainMenu", "wait 5");
        Run("click mainmenu/interfaceBase/btPlay", "wait 6");
        Assert.Equal("garden", Application.loadedLevelName);
        var again = Tile((int)at.x, (int)at.y).GameObjectBuilt;
        Assert.Equal(("rose1", true), (again.MyName, again.SaveData.BuldingCompleted));
        Assert.Empty(EngineHost.Exceptions);
    }
}
