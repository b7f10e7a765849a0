// host: the player's mouse — clicks, drags and taps on objects found by path, with the messages Unity sends.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

static class Pointer
{
    static GameObject hovered, pressed;

    internal static void Reset() { hovered = null; pressed = null; }

    /// <summary>An object by its path from its root ("mainmenu/interfaceBase/btPlay"); a name may leave out "(Clone)"; active ones first.</summary>
    internal static GameObject Find(string path)
    {
        var parts = path.Trim('/').Split('/');
        GameObject found = null;
        foreach (var root in EngineHost.SceneObjects.Where(r => Is(r.name, parts[0])))
        {
            var go = Walk(root.transform, parts, 1);
            if (go != null && go.activeInHierarchy) return go;
            found = found ?? go;
        }
        return found;
    }

    static bool Is(string name, string part) => name == part || name == part + "(Clone)";

    static GameObject Walk(Transform t, string[] parts, int i)
    {
        if (i == parts.Length) return t.gameObject;
        GameObject found = null;
        foreach (Transform c in t)
        {
            if (!Is(c.name, parts[i])) continue;
            var go = Walk(c, parts, i + 1);
            if (go != null && go.activeInHierarchy) return go;
            found = found ?? go;
        }
        return found;
    }

    /// <summary>Unity's per-frame mouse messages: OnMouseOver on the object under the pointer, OnMouseDrag on the pressed one.</summary>
    internal static void BeforeFrame()
    {
        if (hovered && hovered.activeInHierarchy && HasCollider(hovered)) Send(hovered, "OnMouseOver");
        if (pressed && pressed.activeInHierarchy && HasCollider(pressed)) Send(pressed, "OnMouseDrag");
    }

    static bool HasCollider(GameObject go) { var c = go.GetComponent<Collider>(); return c != null && c.enabled; }

    static void Send(GameObject go, string message) => GameHost.Guard(() => go.SendMessage(message, SendMessageOptions.DontRequireReceiver));

    /// <summary>The object at path, if a player could click it now (else why not, printed).</summary>
    static GameObject Target(string path, bool ui = true)
    {
        var go = Find(path);
        string why = go == null ? "nothing at " + path
            : !go.activeInHierarchy ? path + " is not shown"
            : go.GetComponent<Collider>() is Collider c && !c.enabled || go.GetComponent<tk2dUIItem>() is tk2dUIItem i && !i.enabled ? path + " is disabled"
            : ui && go.GetComponent<tk2dUIItem>() != null && !tk2dUIManager.Instance.enabled ? "the interface ignores clicks right now"
            : Covered(go) is GameObject top ? path + " is behind the dialog " + top.name
            : null;
        if (why != null) GameHost.Print(why);
        return why == null ? go : null;
    }

    /// <summary>The open dialog on top (Utils' stack) whose backdrop covers go, if go is not in it.</summary>
    internal static GameObject Covered(GameObject go)
    {
        var top = Utils.ModalDialogs.LastOrDefault(d => d && d.activeInHierarchy);
        return top != null && !go.transform.IsChildOf(top.transform) ? top : null;
    }

    /// <summary>The pointer moves onto go: exit/enter (hover) messages, mouse position on screen.</summary>
    static void MoveTo(GameObject go)
    {
        var cam = Camera.main;
        if (go != null && cam != null)
        {
            var p = cam.WorldToScreenPoint(go.transform.position);
            EngineHost.MousePosition = new Vector3(p.x, p.y, 0);
        }
        if (hovered == go) return;
        if (hovered)
        {
            var old = hovered;
            GameHost.Guard(() => old.GetComponent<tk2dUIItem>()?.SimulateHover(false));
            if (HasCollider(old)) Send(old, "OnMouseExit");
        }
        hovered = go;
        if (go == null) return;
        GameHost.Guard(() => go.GetComponent<tk2dUIItem>()?.SimulateHover(true));
        if (HasCollider(go)) Send(go, "OnMouseEnter");
    }

    static void Down(GameObject go, int button)
    {
        EngineHost.MouseButton(button, true);
        if (go == null || button != 0) return;
        pressed = go;
        var item = go.GetComponent<tk2dUIItem>();
        if (item != null) GameHost.Guard(item.SimulateDown); else Send(go, "OnMouseDown");
    }

    static void Up(int button)
    {
        EngineHost.MouseButton(button, false);
        var go = pressed;
        pressed = null;
        if (go == null || button != 0) return;
        var item = go.GetComponent<tk2dUIItem>();
        if (item != null) { GameHost.Guard(() => item.SimulateUp(hovered == go)); return; }
        Send(go, "OnMouseUp");
        if (hovered == go) Send(go, "OnMouseUpAsButton");
    }

    /// <summary>A click (button 0) or right click (1): press for one frame, release for one; with no path, a click on nothing.</summary>
    internal static void Click(string path, int button)
    {
        GameObject go = null;
        if (path != "" && (go = Target(path, button == 0)) == null) return;
        MoveTo(go);
        Down(go, button);
        GameHost.Step();
        Up(button);
        GameHost.Step();
    }

    /// <summary>Press on the first object, move onto each next one (a frame each), release on the last: one EasyTouch drag
    /// with a Drag for each move; with button 1, the right button held instead (no touch drag).</summary>
    internal static void Drag(List<string> paths, int button = 0)
    {
        if (paths.Count < 2) { GameHost.Print("drag needs two paths or more"); return; }
        var objects = paths.Select(p => Find(p.Trim('"'))).ToList();
        int missing = objects.FindIndex(o => o == null);
        if (missing >= 0) { GameHost.Print("nothing at " + paths[missing]); return; }
        if (Target(paths[0].Trim('"')) == null) return;
        MoveTo(objects[0]);
        Down(objects[0], button);
        GameHost.Step();
        // the game's touch layer sees the same finger (EasyTouch turns a mouse drag into its gesture)
        if (button == 0) GameHost.Guard(() => EasyTouch.RaiseDragStart(objects[0], EngineHost.MousePosition));
        foreach (var go in objects.Skip(1))
        {
            MoveTo(go);
            if (button == 0) GameHost.Guard(() => EasyTouch.RaiseDrag(EngineHost.MousePosition));
            GameHost.Step();
        }
        Up(button);
        if (button == 0) GameHost.Guard(EasyTouch.RaiseDragEnd);
        GameHost.Step();
    }

    /// <summary>An EasyTouch tap on the object at path.</summary>
    internal static void Tap(string path)
    {
        var go = Find(path);
        if (go == null) { GameHost.Print("nothing at " + path); return; }
        MoveTo(go);
        GameHost.Guard(() => EasyTouch.RaiseTap(go, EngineHost.MousePosition));
        GameHost.Step();
    }

    /// <summary>Sets the text of the text input at path (or in it), or moves the scrollbar there to a value 0..1.</summary>
    internal static void Type(string path, string text)
    {
        var go = Find(path);
        var bar = go != null ? go.GetComponentInChildren<tk2dUIScrollbar>() : null;
        if (bar != null && float.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float v))
        { GameHost.Guard(() => bar.Value = v); return; }
        var input = go != null ? go.GetComponentInChildren<tk2dUITextInput>() : null;
        if (input == null) { GameHost.Print("no text input or scrollbar shown at " + path); return; }
        GameHost.Guard(() => input.Text = text);
    }
}
