// host: does Unity's part, builds in code the prefabs of the match-3 level: the `BoardItems` pool's prefabs (registered
// as `BoardItems/<name>`), `Prefabs/LevelObjective` and `Prefabs/Backgrounds/bk1`..`bk7`.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using B = Build;

public static class LevelPrefabs
{
    /// <summary>Effects the board spawns: particles that return to the pool once burnt out.</summary>
    static readonly string[] Effects =
    {
        "particle_explodetoken", "particle_sparkle", "prefab_earth", "prefab_rockbreak", "prefab_rollingrockbreak",
        "prefab_weed", "prefab_woodbreak", "prefab_chainbreak", "prefab_icebreak", "prefab_vinebreak", "rock_free",
        "token_explode", "token_special_free", "bomb_explode", "bombexplode", "bombsmoke", "TokenMatchEffect",
    };

    /// <summary>Every prefab of the BoardItems pool, by name.</summary>
    public static readonly Dictionary<string, Func<GameObject>> Pool = new Dictionary<string, Func<GameObject>>
    {
        { "Token", Token }, { "Tab", Tab }, { "CoinBonus", CoinBonus }, { "CoinBonusLevelCompleted", CoinBonusLevelCompleted },
        { "SpecialTokenFound", SpecialTokenFound }, { "ButterflyFound", ButterflyFound }, { "particle_token", TokenParticle },
        { "Power2", Power2 }, { "power_arrow", PowerArrow }, { "prefab_dragonfire", DragonFire },
        { "UseHammingBird", UseHammingBird }, { "WeedCreate", WeedCreate }, { "prefab_gem", Gem },
    };

    static LevelPrefabs() { foreach (var e in Effects) Pool[e] = () => Effect(e); }

    /// <summary>Every level prefab by its Resources path.</summary>
    public static IEnumerable<(string path, Func<GameObject> build)> All()
    {
        foreach (var p in Pool) yield return ("BoardItems/" + p.Key, p.Value);
        yield return ("Prefabs/LevelObjective", LevelObjective);
        foreach (var i in Enumerable.Range(1, 7)) yield return ("Prefabs/Backgrounds/bk" + i, () => Background(i));
    }

    /// <summary>A pooled object: its sprite (and collider) on the root, its script, then children for its other references.</summary>
    static T Root<T>(string name, string sprite, params string[] keepEmpty) where T : MonoBehaviour
    {
        var go = B.Obj(name);
        if (sprite != null) B.Sprite(go, sprite);
        var c = go.Add<T>();
        Fill(c, keepEmpty);
        return c;
    }

    /// <summary>Build.FillReferences, except the fields named: references the script sets itself at run time (its tab, its token).</summary>
    static void Fill(Component c, params string[] keepEmpty)
    {
        B.FillReferences(c);
        foreach (var name in keepEmpty)
        {
            var f = c.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (f.GetValue(c) is Component made) UnityEngine.Object.DestroyImmediate(made.gameObject);
            f.SetValue(c, null);
        }
    }

    static tk2dSprite Animated(GameObject parent, string name, string sprite)
    {
        var s = parent.Sprite(name, sprite);
        s.gameObject.Add<tk2dSpriteAnimator>();
        return s;
    }

    /// <summary>A board piece: its sprite, a collider the mouse hits, the pulse and selection effects, the layers Token shows.</summary>
    static GameObject Token()
    {
        var go = B.Obj("Token");
        var sprite = B.Sprite(go, "token");
        go.Add<BoxCollider>().size = new Vector3(76, 76, 1);
        var pulse = go.Add<ScaleUpDown>();
        go.Add<TokenSelecionadoEffect>();
        go.Add<CellName>();
        var t = go.Add<Token>();
        t.tokenSprite = sprite;
        t.ScaleUpDown = pulse;
        t.ButterflyAnimation = Animated(go, "ButterflyAnimation", "silver_butterfly01").gameObject;
        t.PresoSprite = Animated(go, "PresoSprite", "chain_1");
        t.PresoChainSprite = Animated(go, "PresoChainSprite", "chain_2");
        t.PoweredSprite = go.Child("PoweredSprite");
        t.PoweredSpriteToken = t.PoweredSprite.Sprite("PoweredSpriteToken", "token (glow)");
        t.PoweredArrowUp = t.PoweredSprite.Sprite("PoweredArrowUp", "arrow_power", 0, 30).gameObject;
        t.PoweredArrowDown = t.PoweredSprite.Sprite("PoweredArrowDown", "arrow_power", 0, -30).gameObject;
        t.BatSprite = go.Sprite("BatSprite", "bat00").gameObject;
        Fill(t, "_anexasdoem", "LastAnexadoEm", "_lastanexasdoem");
        return go;
    }

    /// <summary>A board cell: its own sprite and collider (the editor's clicks), borders, gold tile, focus, editor labels.</summary>
    static GameObject Tab()
    {
        var go = B.Obj("Tab");
        var t = go.Add<BoardTab>();
        t.TabSprite = B.Sprite(go, "tab");
        go.Add<BoxCollider>().size = new Vector3(80, 80, 1);
        t.cachedTrasnform = go.transform;
        t.SpriteTokenSpecial = go.Sprite("SpriteTokenSpecial", "token_special_1");
        t.SpriteTokenSpecialGlow = go.Sprite("SpriteTokenSpecialGlow", "token_special_glow");
        t.labelEmptyEditor = EditorLabel(go, "labelEmptyEditor", "empty");
        t.labelNoSpawnEditor = EditorLabel(go, "labelNoSpawnEditor", "no spawn");
        Fill(t, "Board", "_token");
        return go;
    }

    /// <summary>A cell's mark for the board editor (shown only in the editor).</summary>
    static TMPro.TextMeshPro EditorLabel(GameObject tab, string name, string text)
    {
        var label = tab.Label(name);
        label.text = text;
        label.gameObject.SetActive(false);
        return label;
    }

    static GameObject CoinBonus() => Root<CoinBonus>("CoinBonus", "coin_single").gameObject;

    static GameObject CoinBonusLevelCompleted() => Root<CoinBonusLevelCompleted>("CoinBonusLevelCompleted", null).gameObject;

    static GameObject SpecialTokenFound() => Root<SpecialTokenFound>("SpecialTokenFound", "token_special_1", "Destino").gameObject;

    static GameObject ButterflyFound() => Root<Butterfly>("ButterflyFound", "silver_butterfly04", "Destino").gameObject;

    static GameObject TokenParticle()
    {
        var go = B.Obj("particle_token");
        var p = go.Add<TokenParticle>();
        p.Sprite = B.Sprite(go, "token");
        Fill(p, "Destino");
        return go;
    }

    static GameObject Power2() => Root<Power2>("Power2", null).gameObject;

    /// <summary>The powered token's arrow: it flies along a row or column and hits what it meets (ArrowContacts).</summary>
    static GameObject PowerArrow()
    {
        var a = Root<power_arrow>("power_arrow", "arrow_power", "LastTab");
        a.gameObject.Add<BoxCollider>().size = new Vector3(20, 20, 1);
        a.gameObject.Add<ArrowContacts>();
        return a.gameObject;
    }

    static GameObject DragonFire() => Root<Power_Dragon>("prefab_dragonfire", "dragon", "Tab").gameObject;

    static GameObject UseHammingBird() => Root<UseHammingBird>("UseHammingBird", "hummingbird", "Token").gameObject;

    static GameObject WeedCreate()
    {
        var go = B.Obj("WeedCreate");
        B.Sprite(go, "weed_create");
        go.Add<tk2dSpriteAnimator>();
        go.Add<WeedCreate>();
        return go;
    }

    static GameObject Gem() => Root<GemToInterface>("prefab_gem", "gem").gameObject;

    /// <summary>A particle effect (TokenMatchScript returns it to the pool when its particles are gone).</summary>
    static GameObject Effect(string name)
    {
        var go = B.Obj(name);
        go.Add<MeshRenderer>();
        go.Add<ParticleSystem>();
        go.Add<TokenMatchScript>();
        return go;
    }

    /// <summary>One icon of the objectives row: the goal's sprite, its count, a check mark once done.</summary>
    public static GameObject LevelObjective()
    {
        var go = B.Obj("LevelObjective");
        var o = go.Add<LevelObjective>();
        go.Add<CellName>();
        o.ObjectiveSprite = go.Sprite("ObjectiveSprite", "goal");
        o.label = go.Label("label", null, 40, 0);
        o.Completed = go.Sprite("Completed", "check", 20, -20).gameObject;
        o.Completed.SetActive(false);
        return go;
    }

    public static GameObject Background(int i)
    {
        var go = B.Obj("bk" + i);
        go.Sprite("Background", "bk" + i);
        return go;
    }
}

/// <summary>Host: names a board token after the cell it sits in ("Token3_4", as the tabs are "Tab3_4"), so a player's click
/// can name it; and an objective icon after its goal ("red", "goal_gold"), so the screen tells the counts apart.</summary>
public class CellName : MonoBehaviour
{
    void LateUpdate()
    {
        var tab = GetComponent<Token>() is Token t ? t.Anexasdoem : null;
        var goal = GetComponent<LevelObjective>();
        name = goal ? goal.ObjectiveSprite.CurrentSprite.name : tab ? "Token" + tab.Coluna + "_" + tab.Linha : "Token";
    }
}

/// <summary>
/// Host: stands in for Unity's trigger physics on the powered arrow (the engine stand-in simulates none):
/// OnTriggerEnter when its box meets a board token's box, OnBecameInvisible when it leaves the board camera's view.
/// </summary>
public class ArrowContacts : MonoBehaviour
{
    readonly HashSet<Collider> touching = new HashSet<Collider>();
    bool seen;

    void OnDisable() { touching.Clear(); seen = false; }

    void LateUpdate()
    {
        var board = Board.board;
        if (!board) return;
        var mine = GetComponent<BoxCollider>();
        foreach (var token in board.TokenList.ToArray())
        {
            if (!gameObject.activeInHierarchy) break;
            if (!token) continue;
            var other = token.GetComponent<BoxCollider>();
            Vector3 d = token.transform.position - transform.position, reach = (mine.size + other.size) / 2;
            if (Mathf.Abs(d.x) < reach.x && Mathf.Abs(d.y) < reach.y) { if (touching.Add(other)) SendMessage("OnTriggerEnter", other); }
            else touching.Remove(other);
        }
        var v = board.BoardCamera.WorldToViewportPoint(transform.position);
        bool inView = v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1;
        if (seen && !inView && gameObject.activeInHierarchy) SendMessage("OnBecameInvisible");
        seen = inView;
    }
}
