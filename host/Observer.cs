// host: what a player notices — scenes loading, dialogs opening and closing, texts changing — and the `screen` and `board` views.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;

static class Observer
{
    class Seen { public string shown, pending; public int stable; }
    static readonly Dictionary<GameObject, bool> dialogs = new Dictionary<GameObject, bool>(ReferenceEqualityComparer.Instance);
    static readonly Dictionary<GameObject, Seen> labels = new Dictionary<GameObject, Seen>(ReferenceEqualityComparer.Instance);
    static readonly List<(string scene, List<GameObject> roots)> loaded = new List<(string, List<GameObject>)>();
    const int StableFrames = 10; // a text is told once it has stayed 0.2 s (counters and fades are not read out frame by frame)

    internal static void Reset() { dialogs.Clear(); labels.Clear(); loaded.Clear(); }

    /// <summary>The scene's builder, wrapped: tells that the scene loads and remembers its root objects.</summary>
    internal static Action Scene(string name, Action build) => () =>
    {
        var before = new HashSet<GameObject>(EngineHost.SceneObjects, ReferenceEqualityComparer.Instance);
        GameHost.Print(Application.loadedLevelName == name ? "scene: " + name : "scene added: " + name);
        build();
        loaded.RemoveAll(s => s.roots.All(r => !r));
        loaded.Add((name, EngineHost.SceneObjects.Where(g => !before.Contains(g)).ToList()));
    };

    /// <summary>Every scene object, tree by tree, each with whether it is active in the hierarchy (its parent's state and its own).</summary>
    static IEnumerable<(GameObject go, bool active)> Tree()
    {
        var stack = new Stack<(Transform, bool)>(EngineHost.SceneObjects.Reverse().Select(g => (g.transform, true)));
        while (stack.Count > 0)
        {
            var (t, parentActive) = stack.Pop();
            bool active = parentActive && t.gameObject.activeSelf;
            yield return (t.gameObject, active);
            for (int i = t.childCount - 1; i >= 0; i--) stack.Push((t.GetChild(i), active));
        }
    }

    static IEnumerable<GameObject> All() => Tree().Select(n => n.go);

    internal static string Path(GameObject go)
    {
        var sb = new StringBuilder(go.name);
        for (var t = go.transform.parent; t != null; t = t.parent) sb.Insert(0, t.name + "/");
        return sb.ToString();
    }

    static bool IsDialog(GameObject go) =>
        go.name.StartsWith("form", StringComparison.Ordinal) || go.name.StartsWith("dialog", StringComparison.Ordinal)
        || go.name.StartsWith("interface", StringComparison.Ordinal) || Utils.ModalDialogs.Contains(go);

    static Camera[] cameras = new Camera[0]; // the enabled cameras, taken once per frame

    /// <summary>Shown: active, its renderer on, not scaled to nothing nor turned edge-on, and inside a camera's view.</summary>
    static bool Visible(GameObject go)
    {
        if (!go.activeInHierarchy) return false;
        var r = go.GetComponent<Renderer>();
        if (r != null && !r.enabled) return false;
        var scale = go.transform.lossyScale;
        if (scale.x == 0 || scale.y == 0) return false;
        if (Mathf.Abs(go.transform.forward.z) < 0.01f) return false; // turned edge-on (the editor's token panel, put away)
        if (cameras.Length == 0) return true;
        foreach (var c in cameras)
        {
            var v = c.WorldToViewportPoint(go.transform.position);
            if (v.x >= -0.01f && v.x <= 1.01f && v.y >= -0.01f && v.y <= 1.01f) return true;
        }
        return false;
    }

    static string Text(TextMeshPro label) =>
        label != null && label.enabled && label.color.a > 0 && Visible(label.gameObject) ? label.text ?? "" : null;

    static string Texts(GameObject go) => string.Join(" | ", go.GetComponentsInChildren<TextMeshPro>()
        .Select(l => l.text).Where(t => !string.IsNullOrEmpty(t)));

    // numbers, counters and timers ("x 3", "01m:05s") are read with `screen`, not told as they tick
    static bool Counter(string text) => !text.Any(char.IsLetter) || Regex.IsMatch(text, @"^[\d\s.,:/x%+\-hms]*$");

    /// <summary>After each frame: dialogs that opened or closed, visible texts that changed (and stayed).</summary>
    internal static void AfterFrame()
    {
        cameras = Camera.allCameras;
        foreach (var (go, active) in Tree())
        {
            if (IsDialog(go))
            {
                if (!dialogs.TryGetValue(go, out var was)) dialogs[go] = active;
                else if (was != active)
                {
                    dialogs[go] = active;
                    var texts = active ? Texts(go) : "";
                    GameHost.Print((active ? "dialog opens: " : "dialog closes: ") + Path(go) + (texts != "" ? "  (" + texts + ")" : ""));
                }
            }
            var text = active ? Text(go.GetComponent<TextMeshPro>()) : null; // an inactive object shows no text: no need to look
            if (text == null) continue;
            if (!labels.TryGetValue(go, out var s)) { labels[go] = new Seen { shown = text }; continue; }
            if (text == s.shown) { s.pending = null; continue; }
            if (text != s.pending) { s.pending = text; s.stable = 0; }
            if (++s.stable < StableFrames) continue;
            s.shown = text;
            s.pending = null;
            if (text != "" && !Counter(text)) GameHost.Print("text: \"" + text + "\"  (" + Path(go) + ")");
        }
        if (Time.frameCount % 50 == 0)
        {
            foreach (var dead in dialogs.Keys.Where(k => !k).ToList()) dialogs.Remove(dead);
            foreach (var dead in labels.Keys.Where(k => !k).ToList()) labels.Remove(dead);
        }
    }

    static bool InsideItem(Transform t)
    {
        for (; t != null; t = t.parent)
            if (t.GetComponent<tk2dUIItem>() != null || t.GetComponent<tk2dUITextInput>() != null) return true;
        return false;
    }

    static readonly Dictionary<Type, bool> mouseHandlers = new Dictionary<Type, bool>();
    static bool HandlesMouse(GameObject go) => go.GetComponents<MonoBehaviour>().Any(mb =>
    {
        var type = mb.GetType();
        if (!mouseHandlers.TryGetValue(type, out var has))
            mouseHandlers[type] = has = new[] { "OnMouseDown", "OnMouseUp", "OnMouseUpAsButton", "OnMouseEnter" }.Any(n =>
                type.GetMethod(n, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null);
        return has;
    });

    /// <summary>The `screen` command: the scene, open dialogs, visible texts, clickable items and text inputs.</summary>
    internal static void Screen()
    {
        cameras = Camera.allCameras;
        var scene = Application.loadedLevelName;
        var others = loaded.Where(s => s.scene != scene && s.roots.Any(r => r)).Select(s => s.scene).Distinct().ToList();
        GameHost.Print("scene: " + scene + (others.Count > 0 ? " (with " + string.Join(", ", others) + ")" : ""));
        var all = All().ToList();
        var open = Utils.ModalDialogs.Where(d => d && d.activeInHierarchy)
            .Concat(all.Where(g => (g.name.StartsWith("form") || g.name.StartsWith("dialog")) && g.activeInHierarchy)).Distinct().ToList();
        GameHost.Print("dialogs: " + (open.Count == 0 ? "none" : string.Join(", ", open.Select(Path))));
        GameHost.Print("texts:");
        foreach (var go in all)
        {
            var text = Text(go.GetComponent<TextMeshPro>());
            if (!string.IsNullOrEmpty(text) && !InsideItem(go.transform)) GameHost.Print("  \"" + text + "\"  " + Path(go));
        }
        var clickable = new List<(GameObject go, string what)>();
        foreach (var go in all.Where(Visible))
        {
            var collider = go.GetComponent<Collider>();
            string state = collider != null && !collider.enabled ? " (disabled)" : Pointer.Covered(go) != null ? " (behind the dialog)" : "";
            var item = go.GetComponent<tk2dUIItem>();
            var toggle = go.GetComponent<tk2dUIToggleButton>();
            if (toggle != null) state += toggle.IsOn ? " (on)" : " (off)";
            var input = go.GetComponent<tk2dUITextInput>();
            var bar = go.GetComponent<tk2dUIScrollbar>();
            if (input != null) clickable.Add((go, "text input: \"" + input.Text + "\""));
            else if (bar != null) clickable.Add((go, "scrollbar: " + bar.Value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)));
            else if (item != null)
                clickable.Add((go, "\"" + (go.GetComponentsInChildren<TextMeshPro>().Select(l => l.text).FirstOrDefault(t => !string.IsNullOrEmpty(t)) ?? "") + "\"" + (item.enabled ? state : " (disabled)")));
            else if (collider != null && collider.enabled && HandlesMouse(go)) clickable.Add((go, ""));
        }
        GameHost.Print("clickable:" + (tk2dUIManager.Instance.enabled ? "" : " (the interface ignores clicks for now)"));
        foreach (var group in clickable.GroupBy(c => c.go.transform.parent))
        {
            var list = group.ToList();
            foreach (var c in list.Take(list.Count > 12 ? 3 : list.Count)) GameHost.Print("  " + Path(c.go) + "  " + c.what);
            if (list.Count > 12) GameHost.Print("  ... and " + (list.Count - 3) + " more under " + Path(group.Key.gameObject));
        }
        var garden = GardenScene.Describe();
        if (garden != null) GameHost.Print(garden);
    }

    /// <summary>The `board` command: the match-3 board, a row a line, each cell its token's sprite name ("-" empty, "x" no
    /// cell; a chain or ice after a "+"); columns and rows numbered as the tokens are named (Board/Token3_4: column 3, row 4).</summary>
    internal static string Board()
    {
        var tabs = global::Board.board ? global::Board.board.Tabs : null;
        if (tabs == null) return "no board";
        var sb = new StringBuilder("   " + string.Join(" ", Enumerable.Range(0, tabs.GetLength(0)).Select(c => c.ToString().PadRight(12))).TrimEnd() + "\n");
        for (int row = 0; row < tabs.GetLength(1); row++)
        {
            var cells = new List<string>();
            for (int col = 0; col < tabs.GetLength(0); col++)
            {
                var tab = tabs[col, row];
                var token = tab ? tab.Token : null;
                cells.Add(!tab || !tab.Visible ? "x" : !token ? "-"
                    : token.tokenSprite.CurrentSprite.name + (token.PresoPattern != "" ? "+" + token.PresoPattern : ""));
            }
            sb.AppendLine(row.ToString().PadRight(3) + string.Join(" ", cells.Select(c => c.PadRight(12))).TrimEnd());
        }
        return sb.ToString().TrimEnd();
    }
}
