// The job "the garden": Play opens it, visitors walk its road, day and night, XP and level-up, its menu; and the rules under it.
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Runs the garden scene, reached from the main menu or started directly, through GameHost.Execute
/// commands, and checks visitors, the day and night switch, XP crediting, mover routes and fence
/// shapes through the game's singletons. Each test starts its own game with its data under data and
/// ends by asserting that EngineHost caught no exceptions. Local functions hold the repeated steps:
/// Walk sends a fresh mover across the garden and records its tiles, At finds a fence by grid
/// position, and Put places a fence prefab and waits for its neighbours to reshape.
/// </summary>
public class GardenTests : TestGame
{
    [Fact]
    public void NewPlayer_PlaysIntoTheGarden_VisitorsWalkTheRoad_NightAndDay_MenuSavesAndComesBack()
    {
        // A new player, Ann, is made and the game mode form is confirmed, each step followed by a
        // wait for its form.
        GameHost.Start("mainmenu", dataPath: data);
        GameHost.Execute("wait 3");
        GameHost.Execute("type mainmenu/formCreatePlayer/edName Ann");
        GameHost.Execute("click mainmenu/formCreatePlayer/btOk");
        GameHost.Execute("wait 2");
        GameHost.Execute("click Main/formGameMode(Clone)/btOk");
        GameHost.Execute("wait 2");
        var player = Main.main.player;
        (player.Coin, player.Gem, player.XPToReceive) = (120, 3, 20); // what a finished level leaves
        GameHost.Execute("click mainmenu/interfaceBase/btPlay");
        // Polls in 0.1 s steps, up to 10 s, for the scene to become the garden, since the load
        // takes an uncertain time.
        for (int i = 0; i < 100 && Application.loadedLevelName != "garden"; i++) GameHost.Execute("wait 0.1");
        GameHost.Execute("wait 1");
        var screen = GameHost.Execute("screen");
        foreach (var seen in new[] { "\"Level 1\"  Interface/TopInterface/labellevel", "\"120\"  Interface/TopInterface/labelCoin",
            "\"3\"  Interface/TopInterface/labelGem", "\"1\"  Interface/TopInterface/GardenLabel", "Scenario/castle", "btDay  \"Day\"" })
            Assert.Contains(seen, screen);
        // The 20 waiting XP are still waiting a second after arrival and are credited 1.5 s later.
        Assert.Equal((0, 20), (player.XP, player.XPToReceive));
        GameHost.Execute("wait 1.5");
        Assert.Equal((20, 0), (player.XP, player.XPToReceive));
        // 32 road tiles: columns 17..26 on rows 12 and 19 give 10 + 10, and rows 13..18 on columns
        // 17 and 26 give 6 + 6.
        Assert.Contains("road (32 tiles): 17..26 12, 17..26 19, 17 13..18, 26 13..18", GardenScene.Describe());

        // a plant brings visitors (a new player's garden starts at night: 2 people, 3 Halloween characters)
        Plant("rose1", 20, 15);
        // Sixty waits of 0.5 s, 30 s in all, gather every tile a visitor stood on, and the set
        // counts each tile once.
        var tiles = new HashSet<CTile>();
        for (int i = 0; i < 60; i++)
        {
            GameHost.Execute("wait 0.5");
            foreach (var w in Object.FindObjectsOfType<Walker>().Where(w => w.Path.CTileNow)) tiles.Add(w.Path.CTileNow);
        }
        var walkers = Object.FindObjectsOfType<Walker>();
        Assert.Equal(5, walkers.Length);
        Assert.Equal(3, walkers.Count(w => w.Config.VisitorType == VisitorType.Halloween));
        Assert.All(tiles, t => Assert.True(t.TemRoad(), "a visitor left the road at " + t.name));
        Assert.True(tiles.Count > 10, "the visitors hardly moved");

        // Switching to day must stop the night ambience, show the Night button and take every
        // walker off any night animation library.
        GameHost.Execute("click Interface/TopInterface/btDay");
        GameHost.Execute("wait 3");
        Assert.False(IsoManager.instance.Night);
        Assert.Equal("Ambience_Day", MasterAudio.History.Last(s => s.StartsWith("Ambience_Day") || s.StartsWith("Ambience_Night")));
        Assert.Contains("btNight  \"Night\"", GameHost.Execute("screen"));
        Assert.All(walkers, w => Assert.DoesNotContain("_night", w.GetComponent<MultipleAnimation>().Animation.Library.name));
        GameHost.Execute("click Interface/TopInterface/btNight");
        GameHost.Execute("wait 3");
        Assert.True(IsoManager.instance.Night);
        Assert.True(UIScript.garden.btDay.activeSelf && !UIScript.garden.btNight.activeSelf);

        // Leaving by the menu and coming back through Play must find the rose, the 32 road tiles
        // and the castle again.
        GameHost.Execute("click Interface/TopInterface/btMenu");
        GameHost.Execute("wait 2");
        GameHost.Execute("click Interface/formMenuGarden/btMainMenu");
        GameHost.Execute("wait 5");
        Assert.Equal("mainmenu", Application.loadedLevelName);
        GameHost.Execute("click mainmenu/interfaceBase/btPlay");
        GameHost.Execute("wait 6");
        Assert.Equal("garden", Application.loadedLevelName);
        Assert.Equal("rose1", Tile(20, 15).GameObjectBuilt.MyName);
        Assert.Equal(32, Garden.garden.GardenPathWay.Count);
        Assert.Equal("castle", Tile(25, 11).GameObjectBuilt.MyName);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void Visitors_ComeOnlyWithAPlant_MostlyPeopleByDay()
    {
        GameHost.Start("garden", dataPath: data);
        var runtime = Garden.garden.GardenRuntime;
        // Set before the first wait so that the visitor counts use the day split.
        IsoManager.instance.Night = false;
        GameHost.Execute("wait 1");
        Assert.Equal(0, runtime.TotalWalker); // no plant yet
        // 32 road tiles: ceil((32 - 4) * 15%) = 5 visitors, split 70/30 by day, the rounding loss to people
        Assert.Equal((5, 4, 1), (runtime.Visitors.TotalVisitors, runtime.Visitors.People, runtime.Visitors.Halloween));
        Plant("bush1", 20, 15);
        // The plant brings all five visitors straight away, four of them people, as counted above.
        Assert.Equal(5, runtime.TotalWalker);
        Assert.Equal(4, Object.FindObjectsOfType<Walker>().Count(w => w.Config.VisitorType == VisitorType.People));

        // a visitor asleep is not drawn, nor its shadow
        GameHost.Execute("wait 1");
        var sleeper = Object.FindObjectsOfType<Walker>()[0];
        // Forced to sleep; one short wait later, both its sprite and its shadow must have alpha 0.
        sleeper.Status = WalkerMoveStatus.Sleeping;
        GameHost.Execute("wait 0.1");
        var look = sleeper.GetComponent<MultipleAnimation>();
        Assert.Equal((0f, 0f), (look.Animation.Sprite.color.a, look.Shadow.color.a));
        // every road tile the goal of some other mover: a visitor still sets off
        foreach (var road in Garden.garden.GardenPathWay) new GameObject("mover").AddComponent<MovePathGrid>().Destino = road.GridPosition;
        var walker = Object.FindObjectsOfType<Walker>()[1];
        // Run on a worker thread with a 5 s timeout, so a search that never ends fails the test
        // instead of hanging it.
        Assert.True(System.Threading.Tasks.Task.Run(() => walker.MoveToAnotherRandomPosition()).Wait(5000), "the visitor looks for a road tile for ever");
        Assert.Equal(WalkerMoveStatus.Walking, walker.Status);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void WaitingXP_IsCreditedAfterTwoSeconds_AndLevelingUpShowsTheCardsItUnlocks()
    {
        GameHost.Start("garden", dataPath: data);
        var player = Main.main.player;
        // With 60 XP waiting, nothing is credited at 1.5 s, and all of it is credited after one
        // more second.
        player.XPToReceive = 60;
        GameHost.Execute("wait 1.5");
        Assert.Equal((1, 0, 60), (player.XPLevel, player.XP, player.XPToReceive));
        // The text this wait returns carries the dialog messages, which are checked for the
        // level-up dialog.
        var said = GameHost.Execute("wait 1");
        // 50 XP leave level 1 (then 5 more each level): one level up, 10 XP left over
        Assert.Equal((2, 10, 0), (player.XPLevel, player.XP, player.XPToReceive));
        Assert.Contains("dialog opens: Interface/interfaceLevelUp", said);
        // The card names are the TextMeshPro texts under the dialog's card area, in hierarchy
        // order.
        var cards = UIScript.garden.interfaceLevelUp.GetComponent<interfaceLevelUp>().UpgradeCardsArea.GetComponentsInChildren<TMPro.TextMeshPro>();
        Assert.Equal(new[] { "Oak tree", "White gravel", "Pond", "Garden bench", "Jack-o'-lantern" }, cards.Select(c => c.text));
        GameHost.Execute("wait 3");
        // The click's and the wait's outputs are joined, so the closing message counts whichever
        // command reports it.
        Assert.Contains("dialog closes: Interface/interfaceLevelUp", GameHost.Execute("click Interface/interfaceLevelUp/btContinue") + GameHost.Execute("wait 3"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void OnlyRoadRoutes_GoRoundByTheRoad_OthersCrossTheGrass()
    {
        GameHost.Start("garden", dataPath: data);
        // Walk starts a new mover on tile (17, 15), sends it to (26, 15) and adds each tile it
        // moves onto, polling up to 300 times at 0.1 s while it plays; it must end on the target
        // and is destroyed so that the next walk runs alone.
        List<CTile> Walk(bool onlyRoad)
        {
            var mover = new GameObject("mover").AddComponent<MovePathGrid>();
            mover.LastValidGridTile = new Vector2(17, 15);
            mover.Position = Tile(17, 15).transform.position;
            mover.MoveTo(new Vector2(26, 15), onlyRoad);
            var route = new List<CTile>();
            for (int i = 0; i < 300 && mover.Playing; i++)
            {
                GameHost.Execute("wait 0.1");
                if (route.LastOrDefault() != mover.CTileNow) route.Add(mover.CTileNow);
            }
            Assert.Equal(new Vector2(26, 15), mover.LastValidGridTile);
            Object.Destroy(mover.gameObject);
            return route;
        }
        var road = Walk(true);
        Assert.All(road, t => Assert.True(t.TemRoad(), t.name + " is off the road"));
        Assert.Equal(16, road.Count); // up the side to row 12, along it, down the other side
        var free = Walk(false);
        Assert.Equal(10, free.Count); // straight across
        Assert.Contains(free, t => !t.TemRoad());
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void Fences_TakeTheShapeThatJoinsTheirNeighbours()
    {
        GameHost.Start("garden", dataPath: data);
        // Null when no fence stands at (x, y).
        Fence At(int x, int y) => Fence.FenceList.FirstOrDefault(f => f.Snap.Data.GridPosition == new Vector2(x, y));
        GameHost.Execute("wait 1");
        Assert.Equal(7, Fence.FenceList.Count);
        Assert.Equal("cross1", At(21, 8).FenceName); // the base garden's T already joins
        // Killing the foot at (21, 9) also takes away the lone piece at (21, 10), so 7 - 2 leaves
        // 5.
        At(21, 9).Morre();
        GameHost.Execute("wait 1.5");
        Assert.Equal("fence01", At(21, 8).FenceName); // the T lost its foot: a straight piece now
        Assert.Equal("fence_fence01", Tile(21, 8).GameObjectBuilt.MyName);
        Assert.Null(At(21, 10)); // a piece left alone is taken away
        Assert.Equal(5, Fence.FenceList.Count);
        // The prefab's snap gets its grid position before Loaded, and the 1.5 s wait lets the
        // neighbouring fences take their new shapes before the asserts.
        void Put(int x, int y)
        {
            var snap = ((GameObject)Object.Instantiate(Resources.Load("Prefabs/Garden/Fence/prefab_fence02"))).GetComponent<CTileSnap>();
            snap.Data.GridPosition = new Vector2(x, y);
            snap.Loaded();
            GameHost.Execute("wait 1.5");
        }
        Put(23, 9);
        Assert.Equal("upleft", At(23, 8).FenceName); // the row's end turns down to the new piece
        Put(24, 8);
        Assert.Equal("cross1", At(23, 8).FenceName); // and, the row going on, it becomes a T
        Put(21, 9);
        Assert.Equal("cross1", At(21, 8).FenceName); // the straight piece gets its foot back
        Assert.Empty(EngineHost.Exceptions);
    }
}
