// The job "the store": buy an item, place it, a gardener builds it; select, move, flip, remove, buy another; and the rules under it.
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class StoreTests : TestGame
{
    static string TapTile(int x, int y) => GameHost.Execute("tap \"GridWrapper/PlanoGrid (" + x + " " + y + ")\"");
    static BuyPlantCard Card(string name) => GardenPlants.instance.getPlantCard(name);
    static BaseSprite Building() => IsoManager.instance._selectedBuilding;
    static Vector3 Camera() => CameraZoom.cameraZoom.ISOCamObject.transform.position;
    const string Panel = "click Interface/interfaceItemSelected/Buttons/", Create = "click Interface/interfaceCreateItem/Buttons/";

    /// <summary>The garden with a player holding these coins.</summary>
    Player OpenGarden(int coins)
    {
        GameHost.Start("garden", dataPath: data);
        GameHost.Execute("wait 2");
        Main.main.player.Coin = coins;
        return Main.main.player;
    }

    /// <summary>Opens the store, turns the card (first tab) and presses its buy button.</summary>
    static string Buy(string name) => Run("click Interface/btStore", "wait 1.5", "click Interface/dialogStore/GardenPlantsGroup/" + name,
        "wait 1", "click Interface/dialogStore/GardenPlantsGroup/" + name + "/BackCard/btBuy", "wait 1.5");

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
        Assert.Equal("- 30", EngineHost.FindPath("GardenPool/Coin_use(Clone)/labelAmmount").GetComponent<TMPro.TextMeshPro>().text);
        Assert.Contains("rose1 (21 16, building)", GardenScene.Describe());
        GameHost.Execute("wait 2.2"); // the gardener hurries over from the castle and plants while the bar counts down
        var gardener = Garden.garden.GardenerList.Single(g => !g.LivrePraTrabalhar());
        Assert.Equal((Tile(21, 16), false, rose), (gardener.Path.CTileNow, gardener.Path.Playing, gardener.ObjetoAcaoAtual));
        GameHost.Execute("wait 0.5");
        Assert.True(rose.SaveData.BuldingCompleted);
        Assert.False(rose.GetComponentsInChildren<CBuildProgressBar>(true)[0].gameObject.activeSelf);
        Assert.Equal((6, true), (player.XP, gardener.LivrePraTrabalhar()));
        GameHost.Execute("wait 2");
        Assert.Equal(5, Garden.garden.GardenRuntime.TotalWalker);

        // tapped, the finished plant pulses and opens its panel; it follows a drag; buy another starts beside it
        var screen = GameHost.Execute("tap rose1/Graphic/Collider") + GameHost.Execute("wait 1");
        Assert.Contains("dialog opens: Interface/interfaceItemSelected  (Red roses | Remove | x3 | 0 | Flip | Buy another | x30 | 6)", screen);
        Assert.Equal(0.8f, rose.Runtime.myTK2DFrontSprite.color.a, 3);
        var camera = Camera();
        Run("drag rose1/Graphic/Collider \"GridWrapper/PlanoGrid (20 16)\" \"GridWrapper/PlanoGrid (19 16)\" \"GridWrapper/PlanoGrid (18 16)\"", "wait 2");
        Assert.InRange((Camera() - camera).magnitude, 0, 24); // still, give or take the first step's pan
        Assert.Equal((rose, true), (Tile(18, 16).GameObjectBuilt, Tile(21, 16).isEmpty()));
        screen = GameHost.Execute("screen");
        foreach (var seen in new[] { "rose1/Graphic/Collider", "Interface/interfaceItemSelected/Buttons/btRemove", "Scenario/castle" })
            Assert.Contains(seen, screen);
        Run(Panel + "btBuyAnother", "wait 1");
        var second = Building();
        var at = second.Runtime.GridPosition.Data.GridPosition;
        Assert.Equal(1, (at - new Vector2(18, 16)).magnitude);
        TapTile(18, 16); // the first one's tile: taken, so the new one cannot be confirmed there
        Assert.Contains("btConfirm is not shown", Run("wait 0.1", Create + "btConfirm"));
        TapTile((int)at.x, (int)at.y);
        Run(Create + "btConfirm", "wait 3.5");
        Assert.Equal(140, player.Coin);

        // moved onto the new one's tile and let go there, the first one goes back to the last tile where it fitted
        Run("tap rose1/Graphic/Collider", "wait 1", "drag rose1/Graphic/Collider \"GridWrapper/PlanoGrid (" + at.x + " " + at.y + ")\"");
        Assert.True(rose.Runtime.Blocked);
        Run("tap IsoObjectsWrapper/Scenario/castle/Graphic/Collider", "wait 0.5"); // the scenery is not the player's: selects nothing
        Assert.Null(Building());
        Assert.Equal((rose, second, new Vector2(18, 16)), (Tile(18, 16).GameObjectBuilt, Tile((int)at.x, (int)at.y).GameObjectBuilt, rose.Runtime.GridPosition.Data.GridPosition));
        camera = Camera();
        Run("drag \"GridWrapper/PlanoGrid (20 13)\" \"GridWrapper/PlanoGrid (21 13)\"", "wait 1"); // nothing selected: a drag on the grass pans
        Assert.True((Camera() - camera).magnitude > 24);

        // the first one removed for its remove price (10% of 30): a gardener clears it, the tile is free again
        Run("tap rose1/Graphic/Collider", "wait 1", Panel + "btRemove", "wait 1");
        Assert.Equal((137, rose), (player.Coin, Tile(18, 16).GameObjectBuilt));
        GameHost.Execute("wait 3");
        Assert.True(!rose && Tile(18, 16).isEmpty());

        Run("click Interface/TopInterface/btMenu", "wait 2", "click Interface/formMenuGarden/btMainMenu", "wait 5");
        Run("click mainmenu/interfaceBase/btPlay", "wait 6");
        Assert.Equal("garden", Application.loadedLevelName);
        var again = Tile((int)at.x, (int)at.y).GameObjectBuilt;
        Assert.Equal(("rose1", true), (again.MyName, again.SaveData.BuldingCompleted));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void Cards_LockedOnesShowTheirLevel_UnaffordableOnesOrAtTheirMaximum_SayNotEnough()
    {
        var player = OpenGarden(0);
        Assert.Contains("tree1 is disabled", Buy("tree1")); // level 2: locked, it never turns
        var tree = Card("tree1");
        Assert.Equal(("Unlocks at level 2", true, false), (tree.Interface.Unlock_Level.text, tree.Interface.Unlock_Level.gameObject.activeSelf, tree.BaseInterface.BackCard.activeSelf));
        Buy("bush1"); // 20 coins, none held
        var bush = Card("bush1").BaseInterface;
        Assert.Equal(("Not enough coins", Vector3.one), (bush.labelNotEnough.text, bush.labelNotEnough.transform.localScale));
        Assert.Null(Building());
        player.Coin = 100;
        Plant("rose1", 20, 15);
        Card("rose1").QtdeMaxima = 1; // one placed of at most one
        Buy("rose1");
        Assert.True(Card("rose1").BaseInterface.labelNotEnough.gameObject.activeSelf);
        Assert.Equal((ActiveOperationType.Normal, 100), (IsoManager.instance.ActiveOperation, player.Coin));
        Buy("bush1"); // placed where it waits, as the store's own placing does
        Assert.True(IsoManager.instance.PlaceBuild());
        Assert.Contains(Object.FindObjectsOfType<CSprite>(), c => c.name == "build_bush1");
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void Confirming_ChargesOnlyOnceAGardenerIsFree_CancellingChargesNothing()
    {
        var player = OpenGarden(100);
        Buy("rose1");
        var rose = Building();
        Run(Create + "btCancel", "wait 0.5");
        Assert.True(!rose && !Building() && Tile(15, 15).isEmpty());
        Buy("rose1");
        rose = Building();
        foreach (var g in Garden.garden.GardenerList) g.ObjetoAcaoAtual = Tile(25, 11).GameObjectBuilt; // all five at work
        Run(Create + "btConfirm", "wait 0.5"); // no gardener to build it: the purchase is given up
        Assert.True(!rose && !Building() && Tile(15, 15).isEmpty() && IsoManager.instance.ActiveOperation == ActiveOperationType.Normal);
        Assert.Equal(100, player.Coin);
        var gardener = Garden.garden.GardenerList[2];
        gardener.ObjetoAcaoAtual = null;
        Buy("rose1");
        rose = Building();
        Run(Create + "btConfirm", "wait 0.5");
        Assert.Equal((70, SpriteStatus.Placed), (player.Coin, rose.Status));
        Assert.Equal((rose, rose), (gardener.ObjetoAcaoAtual, Tile(15, 15).GameObjectBuilt));

        // the garden loaded again (its gardener drawn facing down from the start): five gardeners, waiting unseen
        ((GameObject)Resources.Load("Prefabs/Garden/Gardener")).GetComponent<MultipleAnimation>()._activeAnimation = "Down";
        Main.main.player.LoadGarden();
        GameHost.Execute("wait 0.5");
        var drawn = Object.FindObjectsOfType<MultipleAnimation>().Where(m => m.name == "Gardener(Clone)").ToList();
        Assert.Equal(5, drawn.Count);
        Assert.All(drawn, m => Assert.Equal(0f, m.Animation.Sprite.color.a));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void Removing_NeedsTheRemovePrice_ThenAGardenerClearsTheTileOverTheRemoveTime()
    {
        var player = OpenGarden(2);
        var rose = Plant("rose1", 20, 15);
        Run("tap rose1/Graphic/Collider", "wait 1");
        Assert.Contains("btRemove is disabled", GameHost.Execute(Panel + "btRemove")); // 10% of 30 is 3
        player.Coin = 3;
        Run("wait 0.1", Panel + "btRemove", "wait 1");
        Assert.Equal((0, "build_remove_bar", rose), (player.Coin, rose.GetComponentsInChildren<CBuildProgressBar>(true)[0].spriteBar.CurrentSprite.name, Tile(20, 15).GameObjectBuilt));
        Assert.Contains("gardeners at work: 1", GardenScene.Describe());
        GameHost.Execute("wait 2.5");
        Assert.True(!rose && Tile(20, 15).isEmpty() && Garden.garden.GardenerList.All(g => g.LivrePraTrabalhar()));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AHalfBuiltItem_IsSavedWithItsTileSideAndClock_AndGoesOnBuildingOnTheNextVisit()
    {
        OpenGarden(100);
        Buy("rose1");
        Run(Create + "btFlip", "wait 0.5", Create + "btConfirm", "wait 1");
        Main.main.Save(); // what leaving the garden does; the next start reads it back
        OpenGarden(100);
        var rose = Tile(15, 15).GameObjectBuilt;
        Assert.Equal(("rose1", true, true, false), (rose.MyName, rose.SaveData.Flipped, rose.Runtime.myTK2DFrontSprite.FlipX, rose.SaveData.BuldingCompleted));
        Assert.Equal(3, (rose.SaveData.TimeWillComplete - rose.SaveData.TimeStarted).TotalSeconds, 2);
        GameHost.Execute("wait " + ((rose.SaveData.TimeWillComplete - GameEconomy.CurrentTime).TotalSeconds + 0.1).ToString(System.Globalization.CultureInfo.InvariantCulture));
        Assert.True(rose.SaveData.BuldingCompleted);
        Assert.Empty(EngineHost.Exceptions);
    }
}
