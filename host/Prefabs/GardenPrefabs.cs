// host: does Unity's part, builds the garden's prefabs in code: the tiles' hover mark, gardener, walker and their
// animations, the catalogue's items, the scenery and fences, the level-up card and the pool's pop-ups.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;

public static class GardenPrefabs
{
    /// <summary>The walkers' characters by day and the Halloween ones (each with an animation library, and its night one).</summary>
    public static readonly string[] Visitors = { "boy", "girl", "granny", "gardenlady" }, Monsters = { "witch", "ghost", "vampire", "mummy" };
    /// <summary>The fence shapes Fence.Change names.</summary>
    public static readonly string[] Fences = { "upleft", "downleft", "upright", "downright", "cross", "cross1", "cross2", "cross3", "cross4", "fence01", "fence02" };

    public static string FencePath(string shape) => "Prefabs/Garden/Fence/prefab_" +
        (shape.StartsWith("fence") ? shape : shape.StartsWith("cross") ? "fence" + shape : "fence_" + shape);

    /// <summary>The store catalogue (Buildings/plants.xml): each item's name and category.</summary>
    public static List<(string name, string category)> Catalogue()
    {
        var xml = new XmlDocument { XmlResolver = null };
        xml.Load(Path.Combine(EngineHost.DataPath, "Resources", "Buildings", "plants.xml"));
        return xml.GetElementsByTagName("plant").Cast<XmlNode>().Select(n => (n.Attributes["name"].Value, n.Attributes["category"].Value)).ToList();
    }

    /// <summary>Pavings and delete have no object of their own: their card makes a prefab_csprite.</summary>
    public static bool HasItem(string category) => category != "pavings" && category != "delete";

    /// <summary>Every garden prefab by its Resources path.</summary>
    public static IEnumerable<(string path, Func<GameObject> build)> All()
    {
        yield return ("Prefabs/MouseOver", MouseOver);
        yield return ("Prefabs/Garden/Gardener", Gardener);
        yield return ("Prefabs/Garden/Walkers/prefab_walker", Walker);
        yield return ("Prefabs/Garden/prefab_csprite", CSpriteReference);
        yield return ("Prefabs/Garden/Interface/CardLevelUp", CardLevelUp);
        yield return ("Prefabs/Garden/Scenario/castle", () => Item("Garden/Scenario/castle", "castle", true));
        foreach (var pop in new[] { ("XP_win", "xp"), ("Coin_use", "coin"), ("Gem_use", "gem") })
            yield return ("Prefabs/Garden/Pool/" + pop.Item1, () => PopUp(pop.Item1, pop.Item2));
        foreach (var shape in Fences)
            yield return (FencePath(shape), () => Fence(shape));
        foreach (var (name, category) in Catalogue().Where(c => HasItem(c.category)))
            yield return ("Prefabs/Garden/Items/" + name, () => Item("Garden/Items/" + name, name, false, category));
        foreach (var who in Visitors.Concat(Monsters))
            foreach (var anim in new[] { "anim_" + who, "anim_" + who + "_night" })
                yield return ("Personagens/" + anim, () => { var go = Build.Obj(anim); go.Add<tk2dSpriteAnimation>(); return go; });
    }

    /// <summary>Lets GameHost's prefab table take the whole list as one entry.</summary>
    public static void Add(this Dictionary<string, Func<GameObject>> table, IEnumerable<(string path, Func<GameObject> build)> more)
    {
        foreach (var (path, build) in more) table.Add(path, build);
    }

    static GameObject MouseOver()
    {
        var go = Build.Obj("MouseOver");
        Build.Sprite(go, "mouseover");
        go.GetComponent<Renderer>().enabled = false; // shown by CTile while paving
        return go;
    }

    /// <summary>A garden object: CTileSnap and CSprite on the root, its picture with the tap collider two levels down, the build bar.</summary>
    static GameObject Item(string prefabName, string name, bool scenery, string category = "levelobjects")
    {
        var go = Build.Obj(name);
        go.Add<CTileSnap>();
        var s = go.Add<CSprite>();
        s.MyName = name;
        s.MyPrefabName = prefabName;
        s.Data.Category = category;
        var picture = go.Sprite("Graphic", name);
        s.Runtime.myTK2DFrontSprite = picture;
        picture.gameObject.Child<BoxCollider>("Collider").gameObject.Add<DragObjectMobile>();
        go.Add<PulseSpriteColor>();
        go.Add<CSpriteSave>().SaveType = scenery ? CSpriteSaveType.ScenarioItem : CSpriteSaveType.BoughtItem;
        if (scenery)
        {
            // part of the garden from the start: built, fixed in place
            s.SaveData.BuldingCompleted = true;
            s.Information.CanMove = s.Information.CanFlip = s.Information.CanBuyAnother = false;
            return go;
        }
        var bar = go.Child<CBuildProgressBar>("BuildBar", 0, 120);
        bar.myTK2DProgressBar = bar.gameObject.Child<tk2dUIProgressBar>("ProgressBar");
        bar.spriteBar = bar.myTK2DProgressBar.gameObject.Child<tk2dClippedSprite>("Bar");
        bar.spriteBar.SetSprite("build_bar");
        bar.labelName = bar.gameObject.Label("labelName", null, 0, 25);
        bar.labelTime = bar.gameObject.Label("labelTime");
        return go;
    }

    static GameObject Fence(string shape)
    {
        var go = Item(FencePath(shape).Substring("Prefabs/".Length), "fence_" + shape, true);
        go.Add<Fence>().FenceName = shape;
        return go;
    }

    /// <summary>The object a paving or delete card sells: a reference copy, kept out of the garden's counts.</summary>
    static GameObject CSpriteReference()
    {
        var go = Build.Obj("prefab_csprite");
        go.Sprite("Graphic", "pathway");
        go.Add<CSprite>().referenceSprite = true;
        return go;
    }

    /// <summary>A walking figure: its route, its animation with a shadow (MultipleAnimation), then what drives it.</summary>
    static GameObject Walking(string name)
    {
        var go = Build.Obj(name);
        go.Add<MovePathGrid>();
        var m = go.Add<MultipleAnimation>();
        m.Shadow = go.Sprite("Shadow", "shadow");
        var anim = go.Child("Animation");
        anim.tag = "MultipleAnimation";
        Build.Sprite(anim, "walk_down");
        m.Animation = anim.Add<tk2dSpriteAnimator>();
        return go;
    }

    static GameObject Gardener()
    {
        var go = Walking("Gardener");
        go.GetComponent<MovePathGrid>().Velocidade = 512; // a gardener hurries: four tiles a second, a visitor strolls one
        go.Add<Gardener>();
        return go;
    }

    static GameObject Walker()
    {
        var go = Walking("prefab_walker");
        var w = go.Add<Walker>();
        w.VisitorNames = Visitors;
        w.HalloweenNames = Monsters;
        return go;
    }

    static GameObject CardLevelUp()
    {
        var go = Build.Obj("CardLevelUp");
        go.Add<CardLevelUp>().sprite = go.Sprite("sprite", "card");
        go.Label("label", null, 0, -80);
        return go;
    }

    /// <summary>The pool's pop-up: an amount rising over its icon (XP gained, coins or gems spent).</summary>
    static GameObject PopUp(string name, string icon)
    {
        var go = Build.Obj(name);
        go.Add<XP_win>();
        go.Label("labelAmmount", null, 30, 0);
        go.Sprite("icon", icon);
        return go;
    }
}
