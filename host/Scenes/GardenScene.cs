// host: does Unity's part, builds the scene `garden` in code (the 30 x 30 iso grid, its cameras, Garden with its store,
// the interface with its panels, the tutorial, level-up and menu dialogs, the pop-up pool).
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PathologicalGames;
using UnityEngine;
using B = Build;

public static class GardenScene
{
    /// <summary>The grid point the iso camera looks at first (the castle and its road fill the view).</summary>
    static readonly Vector2 CameraTarget = new Vector2(21.5f, 15.5f);

    public static void Build()
    {
        B.Obj("StartPlayer").Add<StartPlayer>(); // a game started here plays as the save's first player, or an editor player
        // IsoManager first: its Start picks day or night before UIScript shows the matching button.
        var manager = B.Obj("IsoManager");
        var iso = manager.Add<IsoManager>();
        manager.Add<MobileInputs>();
        var gardenTutorial = manager.Add<GardenTutorial>();
        B.Obj("EasyTouch").Add<EasyTouch>();

        // the interface's camera first: it is tk2dCamera.Instance, the one FitScreen measures
        var uiCamera = B.Camera("CameraUI");
        uiCamera.tag = "Untagged";
        var camWrapper = B.Obj("CameraWrapper");
        camWrapper.tag = "CameraWrapper";
        var cam = camWrapper.Child("CameraISO");
        cam.tag = "MainCamera";
        cam.transform.rotation = Quaternion.Euler(30, 45, 0);
        cam.transform.position = Tile(CameraTarget) - cam.transform.forward * 3000;
        cam.Add<Camera>().farClipPlane = 6000; // the whole grid is in front of it
        iso.isoCamera = cam.Add<tk2dCamera>();
        cam.Add<KeepAspect>();
        var zoom = cam.Add<CameraZoom>();
        zoom.ISOCamObject = cam;
        zoom.distMin = 0.4f;
        zoom.distMax = 1f;
        var rain = cam.Child<ParticleSystem>("Rain", 0, 0).gameObject;

        var grid = B.Obj("Grid");
        grid.tag = "Grid";
        grid.Add<GFRectGrid>().spacing = new Vector3(128, 128, 128);
        var tiles = B.Obj("GridWrapper");
        for (int x = 1; x <= 30; x++)
            for (int y = 1; y <= 30; y++)
            {
                var t = tiles.Child("PlanoGrid (" + x + " " + y + ")");
                t.tag = "ISOTiles";
                t.transform.position = Tile(new Vector2(x, y));
                t.Add<MeshRenderer>();
                t.Add<BoxCollider>();
                t.Add<CTile>().GridPosition = new Vector2(x, y);
                t.Sprite("Even", "tile_even").gameObject.SetActive((x + y) % 2 == 0);
                t.Sprite("Odd", "tile_odd").gameObject.SetActive((x + y) % 2 != 0);
                t.Sprite("MyGraphic", "s");
                // the tile's grid position, a development aid the scene keeps switched off
                t.Child<tk2dTextMesh>("DebugLabel", 0, 0).gameObject.Add<PlanoGridDebugLabel>().gameObject.SetActive(false);
            }
        // the grid's layout as the scene file keeps it (StartGrid laid the tiles out in the editor)
        var layout = grid.Add<StartGrid>();
        (layout.isoManagerScript, layout.TileSize, layout.floor) = (iso, new Vector2(128, 128), tiles);
        B.Obj("IsoObjectsWrapper").tag = "IsoObjectsWrapper";
        iso.IsoWidth = iso.IsoHeight = 30 * 128;
        iso.LayerMaskDefault = -1;
        iso.LayerMaskDefaultCreatingObject = 1 << LayerMask.NameToLayer("Default");

        var ui = Interface(iso, uiCamera.GetComponent<tk2dCamera>(), zoom, gardenTutorial);
        // Garden after the interface: GardenPlants and Player read UIScript.garden, set in its Start
        var garden = B.Obj("Garden");
        var plants = garden.Add<GardenPlants>(); // before Garden: the catalogue's prices are on the items before the garden loads
        var g = garden.Add<Garden>();
        g.Rain = rain;
        g.LabelCoin = ui.TopInterface.transform.Find("labelCoin").GetComponent<TMPro.TextMeshPro>();
        g.GardenLabel = ui.TopInterface.transform.Find("GardenLabel").GetComponent<TMPro.TextMeshPro>();
        Store(ui, plants);

        var pool = B.Obj("GardenPool").Add<SpawnPool>();
        pool.poolName = "GardenPool";
        foreach (var name in new[] { "XP_win", "Coin_use", "Gem_use" })
            pool.AddPrefab(((GameObject)Resources.Load("Prefabs/Garden/Pool/" + name)).transform);
    }

    /// <summary>Where a tile of the grid sits in the world (as CTileSnapData places objects on it).</summary>
    static Vector3 Tile(Vector2 gridPosition) => new CTileSnapData { GridPosition = gridPosition }.TransformPosition();

    static UIScript Interface(IsoManager iso, tk2dCamera uiCamera, CameraZoom zoom, GardenTutorial tutorial)
    {
        var root = B.Obj("Interface");
        var s = root.Add<UIScript>();
        s.UICamera = uiCamera;
        s.Black = root.Fade("Black");

        var top = s.TopInterface = root.Child("TopInterface", 0, 345);
        top.Add<SomeAparece>().OffSet = new Vector2(0, 200);
        var fit = top.Add<FitScreen>();
        fit.InterfaceBackground = top.Child<tk2dSlicedSprite>("Background");
        fit.InterfaceBackground.dimensions = new Vector2(1024, 70);
        s.labellevel = top.Label("labellevel", null, -440, 0);
        // the coin icon glows while the player's coins are counting up
        var glow = top.Sprite("coin", "coin", -330, 0).gameObject.Add<GlowCoin>();
        glow.Glow = (glow.GlowSprite = glow.gameObject.Sprite("Glow", "coin_glow").gameObject.Add<Glow>()).gameObject;
        top.Label("labelCoin", null, -290, 0).gameObject.Add<PlayerLabel>().Info = PlayerLabelInfo.Coin;
        top.Sprite("gem", "gem", -210, 0);
        top.Label("labelGem", null, -170, 0).gameObject.Add<PlayerLabel>().Info = PlayerLabelInfo.Gem;
        var xp = top.Child<XPBar>("XPBar", -20, 0);
        xp.Bar = xp.gameObject.Child<tk2dClippedSprite>("Bar");
        xp.Bar.SetSprite("xp_bar");
        xp.XPLabel = xp.gameObject.Label("XPLabel", null, -70, 0);
        xp.XPValue = xp.gameObject.Label("XPValue", null, 30, 0);
        top.Sprite("garden", "garden_icon", 150, 0);
        top.Label("GardenLabel", null, 180, 0);
        s.btDay = top.Button("btDay", "day", root, "Day", 290, 0).gameObject;
        s.btNight = top.Button("btNight", "night", root, "Night", 290, 0).gameObject;
        var menu = top.Button("btMenu", "menu", root, "ShowMenu", 430, 0).gameObject;
        fit.LeftAlign = new List<GameObject> { s.labellevel.gameObject };
        fit.RightAlign = new List<GameObject> { menu };

        s.CameraZoomUI = root.Child("CameraZoomUI", 470, 40);
        s.CameraZoomUI.Add<SomeAparece>().OffSet = new Vector2(200, 0);
        s.CameraZoomUI.Button("btZoomPlus", "zoomin", root, "ZoomPlus", 0, 100);
        zoom.ZoomScroll = s.CameraZoomUI.Child<tk2dUIScrollbar>("ZoomScroll");
        zoom.ZoomScroll.sendMessageTarget = zoom.gameObject;
        zoom.ZoomScroll.SendMessageOnScrollMethodName = "CameraZoomControl";
        s.CameraZoomUI.Button("btZoomMinus", "zoomout", root, "ZoomMinus", 0, -100);
        root.Button("btShowHide", "showhide", root, "ShowHide", -460, -330);

        // the three default buttons at the bottom (shown when no panel is, hidden with the interface)
        s.btStore = Bottom(root, "btStore", "store", "Buy", -150);
        s.btBuyPathway = Bottom(root, "btBuyPathway", "pathway", "BuyPathWay", 0);
        s.btPlay = Bottom(root, "btPlay", "play", "PlayLevel", 150);
        var arrow = root.Sprite("ArrowStore", "arrow", -150, -240).gameObject.Add<ArrowTutorial>();
        arrow.AnimY = 20;
        tutorial.Arrows = new[] { arrow };

        s.Caveira = root.Sprite("Caveira", "skull").gameObject;
        s.CursorPathway = root.Sprite("CursorPathway", "pathway");
        s.CursorPathway.gameObject.SetActive(false);
        s.interfaceCreateItem = CreatePanel(root);
        s.interfaceItemSelected = SelectedPanel(root);
        var panels = iso.gameObject.Add<IsoManagerInterface>();
        panels.interfaceCreateObject = s.interfaceCreateItem.gameObject;
        panels.interfaceBaseObject = s.interfaceItemSelected.gameObject;
        s.interfacePathway = PathwayPanel(root);

        s.dialogTutorial = TutorialDialog(root);
        s.interfaceLevelUp = LevelUp(root);
        s.formMenuGarden = Menu(root);
        s.dialogGardens = B.Dialog("dialogGardens", root, "gardens");
        s.dialogStore = B.Dialog("dialogStore", root, "store");
        B.FillReferences(s); // intefaceBuyButton: a panel nothing shows
        return s;
    }

    static GardenInterface Bottom(GameObject root, string name, string term, string method, float x)
    {
        var button = root.Button(name, term, root, method, x, -330).gameObject;
        button.Add<SomeAparece>().OffSet = new Vector2(0, -200);
        var panel = button.Add<GardenInterface>();
        panel.Padrao = true;
        return panel;
    }

    /// <summary>A panel the garden shows and hides (GardenInterface), shown alone.</summary>
    static GameObject Panel(GameObject root, string name)
    {
        var go = root.Child(name, 0, 0, false);
        go.Add<GardenInterface>().ExclusiveOnScreen = true;
        return go;
    }

    /// <summary>Build mode's panel under the object being placed: its name and price, flip, cancel, confirm.</summary>
    static GardenInterface CreatePanel(GameObject root)
    {
        var go = Panel(root, "interfaceCreateItem");
        var p = go.Add<ISOCreateObject>();
        p.LabelName = go.Label("LabelName", null, 0, 60);
        p.ChildInterface = go.Child("Buttons");
        p.BuyCurrency = p.ChildInterface.Sprite("BuyCurrency", "micro_coin_price", -40, 20);
        p.BuyPriceLabel = p.ChildInterface.Label("BuyPriceLabel", null, 10, 20);
        p.btFlip = p.ChildInterface.Button("btFlip", "flip", go, "Flip", -110, -30);
        p.btCancel = p.ChildInterface.Button("btCancel", "cancel", go, "Cancel", 0, -30);
        p.btConfirm = p.ChildInterface.HoverButton("btConfirm", "confirm", go, "Confirm", 110, -30).uiItem;
        return go.GetComponent<GardenInterface>();
    }

    /// <summary>The panel under a selected object: its name, remove (price, XP), flip, buy another (price, XP).</summary>
    static GardenInterface SelectedPanel(GameObject root)
    {
        var go = Panel(root, "interfaceItemSelected");
        var p = go.Add<ISOBaseObject>();
        p.LabelName = go.Label("LabelName", null, 0, 60);
        p.Buttons = go.Child("Buttons");
        p.btRemove = p.Buttons.HoverButton("btRemove", "remove", null, null, -110, -30).uiItem;
        p.RemoveCurrency = p.btRemove.gameObject.Sprite("RemoveCurrency", "micro_coin_price", -30, -30);
        p.RemovePriceLabel = p.btRemove.gameObject.Label("RemovePriceLabel", null, 10, -30);
        p.RemoveXPLabel = p.btRemove.gameObject.Label("RemoveXPLabel", null, 10, -55);
        p.btFlip = p.Buttons.Button("btFlip", "flip", null, null, 0, -30);
        p.btBuyAnother = p.Buttons.HoverButton("btBuyAnother", "buyanother", null, null, 110, -30).uiItem;
        p.BuyCurrency = p.btBuyAnother.gameObject.Sprite("BuyCurrency", "micro_coin_price", -30, -30);
        p.BuyPriceLabel = p.btBuyAnother.gameObject.Label("BuyPriceLabel", null, 10, -30);
        p.BuyXPLabel = p.btBuyAnother.gameObject.Label("BuyXPLabel", null, 10, -55);
        return go.GetComponent<GardenInterface>();
    }

    /// <summary>Paving mode's panel: the paving (road or pond) or delete toggles, count, price and XP, back.</summary>
    static GardenInterface PathwayPanel(GameObject root)
    {
        var go = Panel(root, "interfacePathway");
        go.transform.localPosition = new Vector3(0, -300, 0);
        var p = go.Add<interfacePathWay>();
        p.btPathWay = go.Toggle<tk2dUIToggleButton>("btPathWay", "pathway", -200, 0, go, "Pathway");
        p.BtPathWayOn = p.btPathWay.onStateGO.GetComponent<tk2dSprite>();
        p.BtPathWayOff = p.btPathWay.offStateGO.GetComponent<tk2dSprite>();
        p.btDelete = go.Toggle<tk2dUIToggleButton>("btDelete", "delete", -80, 0, go, "Delete");
        var group = go.Add<tk2dUIToggleButtonGroup>();
        group.ToggleBtns = new[] { p.btPathWay, p.btDelete };
        group.SelectedIndex = -1;
        p.labelLeft = go.Label("labelLeft", null, 40, 20);
        p.labelRight = go.Label("labelRight", null, 40, -20);
        p.labelPathWayCoin = go.Label("labelPathWayCoin", null, 150, 20);
        p.labelPathWayXP = go.Label("labelPathWayXP", null, 150, -20);
        go.Button("btBack", "close", null, null, 280, 0);
        return go.GetComponent<GardenInterface>();
    }

    static Tutorial TutorialDialog(GameObject root)
    {
        var d = B.Dialog("dialogTutorial", root);
        var t = d.Add<Tutorial>();
        t.Jack = d.Sprite("Jack", "jack", -300, -100).gameObject;
        t.Princess = d.Sprite("Princess", "princess", -300, -100).gameObject;
        var speak = t.labelTutorialText = d.Child<SpeakDialog>("labelTutorialText", 80, 0);
        speak.Dialog = speak.gameObject.Sprite("Balloon", "balloon").gameObject;
        speak.Label = speak.Dialog.Label("Label");
        d.Button("btClose", "ok", d, "Close", 80, -150);
        return t;
    }

    /// <summary>The level-up scroll: title, star with the new level, the cards it unlocks, fireworks, continue.</summary>
    static GameObject LevelUp(GameObject root)
    {
        var go = root.Child("interfaceLevelUp", 0, 0, false);
        var l = go.Add<interfaceLevelUp>();
        l.Pergaminho = go.Child<tk2dSlicedSprite>("Pergaminho");
        l.Pergaminho.SetSprite("scroll");
        l.labelLevelUp = go.Label("labelLevelUp", "levelup", 0, 260).gameObject;
        l.Star = go.Sprite("Star", "star", 0, 170).gameObject;
        l.labelXPValue = go.Label("labelXPValue", null, 0, 170);
        l.labelNewItems = go.Label("labelNewItems", "newitems", 0, 60).gameObject;
        l.NewItems = go.Child<tk2dUIScrollableArea>("NewItems", 0, -60).gameObject;
        l.UpgradeCardsArea = l.NewItems.Child("UpgradeCardsArea");
        l.FireWorks = go.Child<ParticleSystem>("FireWorks", 0, 200);
        l.btContinue = go.Button("btContinue", "continue", go, "CloseLevelUp", 0, -280).gameObject;
        return go;
    }

    static GameObject Menu(GameObject root)
    {
        var d = B.Dialog("formMenuGarden", root, "menu");
        d.Add<formGardenMenu>();
        d.HoverButton("btOptions", "options", d, "GardenOptions", 0, 90);
        d.HoverButton("btQuit", "quit", d, "GardenQuit", 0, 30);
        d.HoverButton("btMainMenu", "mainmenu", d, "GardenMainMenu", 0, -30);
        var close = d.HoverButton("btClose", "close", d, "GardenMenuClose", 0, -120);
        B.Keys(d, close, close);
        return d;
    }

    /// <summary>The store (interfaceGardenPlants): a tab a group of cards, each with its category toggles, and a card
    /// per catalogue entry (GardenPlants files them once it has read the catalogue).</summary>
    static void Store(UIScript ui, GardenPlants plants)
    {
        var d = ui.dialogStore;
        var store = plants.interfaceGardenPlants = d.Add<interfaceGardenPlants>();
        d.Add<StoreCardNames>();
        store.btClose = d.Button("btClose", "close", d, "Close", 450, 330);
        var tabs = d.Child<tk2dUIToggleButtonGroup>("Tabs", 0, 270);
        var defs = new[]
        {
            ("GardenPlants", "gardenplants", new[] { "withoutflower", "withflowers", "groundcovers", "gravels" }),
            ("ManMade", "manmade", new[] { "pavings", "delete", "misc" }),
            ("Halloween", "halloween", new[] { "halloween" }),
        };
        var toggles = new tk2dUIToggleButton[3];
        var groups = new BuyCardGroups[3];
        var contents = new GameObject[3];
        var scrolls = new tk2dUIScrollableArea[3];
        for (int i = 0; i < 3; i++)
        {
            var (tab, term, categories) = defs[i];
            // the group holds the cards; its tab shows it, and it shows its content (category toggles, scroll area)
            var group = groups[i] = d.Child<BuyCardGroups>(tab + "Group", -400, -300);
            contents[i] = group.Dialog = d.Child("Content" + tab);
            scrolls[i] = group.ScrollArea = contents[i].Child<tk2dUIScrollableArea>("ScrollArea" + tab);
            group.Groups = contents[i].Child<tk2dUIToggleButtonGroup>("Categories", 0, 210);
            group.Groups.ToggleBtns = new[] { "all" }.Concat(categories).Select((c, k) =>
                group.Groups.gameObject.Toggle<tk2dUIToggleButton>(c, c, -300 + 150 * k, 0)).ToArray();
            group.Groups.sendMessageTarget = group.gameObject;
            group.Groups.SendMessageOnChangeMethodName = "UpdateCards";
            toggles[i] = tabs.gameObject.Toggle<tk2dUIToggleButton>("bt" + tab, term, -300 + 300 * i, 0, group.gameObject, "UpdateCards");
            toggles[i].onStateGO = group.gameObject;
            group.gameObject.SetActive(i == 0);
            contents[i].SetActive(i == 0);
        }
        tabs.ToggleBtns = toggles;
        (store.GardenPlantsGroup, store.ManMadeGroup, store.HalloweenGroup) = (groups[0], groups[1], groups[2]);
        (store.ContentGardenPlants, store.ContentManMade, store.ContentHaloween) = (contents[0], contents[1], contents[2]);
        (store.ScrollAreaGardenPlants, store.ScrollAreaManMade, store.ScrollAreaHaloween) = (scrolls[0], scrolls[1], scrolls[2]);

        var cards = d.Child("Cards");
        plants.BuyPlantCards = GardenPrefabs.Catalogue().Select(c => Card(cards, c.name, c.category)).ToList();
    }

    /// <summary>A store card: the front (picture, title, price, XP or the unlock level) and the info face (name, info, buy, close).</summary>
    static BuyPlantCard Card(GameObject parent, string name, string category)
    {
        var item = parent.Child<tk2dUIHoverItem>(name);
        var go = item.gameObject;
        var c = go.Add<BuyPlantCard>();
        if (GardenPrefabs.HasItem(category))
            c.prefabObject = ((GameObject)Resources.Load("Prefabs/Garden/Items/" + name)).GetComponent<CSprite>();
        var (b, i) = (c.BaseInterface, c.Interface);
        b.FrontCard = go.Child("FrontCard");
        b.BackCard = go.Child("BackCard");
        i.FrontCardSprite = b.FrontCard.Sprite("Card", "card_front");
        i.BackCardSprite = b.BackCard.Sprite("Card", "card_back");
        b.GlowSprite = b.FrontCard.Sprite("Glow", "card_glow").gameObject;
        b.spriteItem = b.FrontCard.Sprite("spriteItem", name);
        i.labelTitle = b.FrontCard.Label("labelTitle", null, 0, 100);
        b.labelPrice = b.FrontCard.Label("labelPrice", null, 0, -80);
        b.labelXPFront = b.FrontCard.Child("XP", 0, -105).Label("labelXPFront");
        i.Unlock_Level = b.FrontCard.Label("Unlock_Level", null, 0, -80);
        b.spriteItemBackCard = b.BackCard.Sprite("spriteItem", name, 0, 60);
        i.labelTitle2 = b.BackCard.Label("labelTitle2", null, 0, 100);
        i.labelName = b.BackCard.Label("labelName", null, 0, 0);
        i.labelInfo = b.BackCard.Label("labelInfo", null, 0, -30);
        b.labelPriceBackCard = b.BackCard.Label("labelPriceBackCard", null, 0, -70);
        b.labelNotEnough = b.BackCard.Label("labelNotEnough", null, 0, -70);
        b.btBuy = b.BackCard.Button("btBuy", "buy", null, null, 0, -105);
        b.btClose = b.BackCard.Button("btClose", "close", null, null, 80, 120);
        return c;
    }

    /// <summary>What the garden shows, for `screen`: the day or night, the objects on its tiles, its paved tiles, who walks.</summary>
    public static string Describe()
    {
        var iso = IsoManager.instance;
        if (!iso || !Garden.garden) return null;
        var sb = new StringBuilder("garden: " + (iso.Night ? "night" : "day") + (Garden.garden.Rain.activeSelf ? ", rain" : ""));
        string At(CTile t) => t ? (int)t.GridPosition.x + " " + (int)t.GridPosition.y : "?";
        var built = iso.gridTileScripts.Cast<CTile>().Where(t => t && t.GameObjectBuilt).Select(t => t.GameObjectBuilt.MyName + " (" + At(t) +
            (t.GameObjectBuilt.SaveData.BuldingCompleted ? "" : ", building") + ")");
        sb.Append("\n  objects: " + string.Join(", ", built));
        foreach (var (what, list) in new[] { ("road", Garden.garden.GardenPathWay), ("pond", Garden.garden.GardenPool) })
            if (list.Count > 0) sb.Append("\n  " + what + " (" + list.Count + " tiles): " + Runs(list.Select(t => t.GridPosition).ToList()));
        // each paved tile's picture (its paving and which neighbours it joins: up, right, down, left), tiles grouped by it
        var pictures = iso.gridTileScripts.Cast<CTile>().Where(t => t && t.PathWay != null)
            .GroupBy(t => t.transform.Find("MyGraphic").GetComponent<tk2dSprite>().CurrentSprite.name).OrderBy(g => g.Key).ToList();
        if (pictures.Count > 0) sb.Append("\n  paving sprites: " + string.Join("; ", pictures.Select(g => g.Key + " " + Runs(g.Select(t => t.GridPosition).ToList()))));
        var walkers = Object.FindObjectsOfType<Walker>().Where(w => w.Path.CTileNow)
            .Select(w => w.character + " (" + At(w.Path.CTileNow) + (w.Path.Playing ? ", walking" : "") + ")").ToList();
        if (walkers.Count > 0) sb.Append("\n  visitors: " + string.Join(", ", walkers));
        int working = Garden.garden.GardenerList.Count(x => x && !x.LivrePraTrabalhar());
        if (working > 0) sb.Append("\n  gardeners at work: " + working);
        return sb.ToString();
    }

    /// <summary>Tiles as rows and columns of neighbours: "17..26 12" is a row, "17 13..18" a column.</summary>
    static string Runs(List<Vector2> tiles)
    {
        var left = new HashSet<Vector2>(tiles);
        var runs = new List<string>();
        foreach (var horizontal in new[] { true, false })
            foreach (var t in tiles.OrderBy(p => horizontal ? p.y : p.x).ThenBy(p => horizontal ? p.x : p.y))
            {
                var step = horizontal ? new Vector2(1, 0) : new Vector2(0, 1);
                if (!left.Contains(t) || left.Contains(t - step)) continue;
                var end = t;
                while (left.Contains(end + step)) end += step;
                if (end == t && horizontal) continue; // a lone tile may still start a column
                for (var p = t; p != end + step; p += step) left.Remove(p);
                runs.Add(horizontal ? t.x + ".." + end.x + " " + t.y : end == t ? t.x + " " + t.y : t.x + " " + t.y + ".." + end.y);
            }
        return string.Join(", ", runs);
    }
}

/// <summary>The store's filing names each card after its item, and the pavings and delete cards' common item has no name:
/// those keep their catalogue id (as a scene's distinct objects would), so a player's path finds each one.</summary>
public class StoreCardNames : MonoBehaviour
{
    void Awake()
    {
        foreach (var card in GardenPlants.instance.BuyPlantCards.Where(c => c.name == "")) card.name = card.id;
    }
}
