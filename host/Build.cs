// host: builder helpers that make scene and prefab objects in code, as Unity's scene files would.
using System;
using System.Reflection;
using I2.Loc;
using TMPro;
using UnityEngine;

public static class Build
{
    /// <summary>A new object, under parent when one is given, at local (x, y).</summary>
    public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        if (!active) go.SetActive(false);
        return go;
    }

    public static GameObject Child(this GameObject parent, string name, float x = 0, float y = 0, bool active = true)
        => Obj(name, parent, x, y, active);

    /// <summary>A child holding a T (and what T needs on its object: a sprite for a fade, an item and collider for a control).</summary>
    public static T Child<T>(this GameObject parent, string name, float x = 0, float y = 0) where T : Component
        => (T)With(Obj(name, parent, x, y), typeof(T));

    public static T Add<T>(this GameObject go) where T : Component => go.AddComponent<T>();

    static Component With(GameObject go, Type type)
    {
        if (type == typeof(Transform)) return go.transform;
        if (type == typeof(SpriteFadeInOut)) Sprite(go, "black", new Color(0, 0, 0, 1));
        if (type == typeof(tk2dUIItem) || typeof(tk2dUIBaseItemControl).IsAssignableFrom(type))
        {
            go.AddComponent<BoxCollider>();
            if (type != typeof(tk2dUIItem)) go.AddComponent<tk2dUIItem>();
        }
        if (typeof(tk2dBaseSprite).IsAssignableFrom(type) || type == typeof(TextMeshPro)) go.AddComponent<MeshRenderer>();
        var c = go.AddComponent(type);
        if (c is tk2dUIBaseItemControl control) control.uiItem = go.GetComponent<tk2dUIItem>();
        return c;
    }

    /// <summary>For every serialized GameObject/Component field of c still empty: a child named after the field, holding that component.</summary>
    public static void FillReferences(Component c)
    {
        for (var t = c.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsNotSerialized) continue;
                if (f.FieldType != typeof(GameObject) && !typeof(Component).IsAssignableFrom(f.FieldType)) continue;
                if (f.GetValue(c) is UnityEngine.Object o && o != null) continue;
                var go = Obj(f.Name, c.gameObject);
                f.SetValue(c, f.FieldType == typeof(GameObject) ? go : With(go, f.FieldType));
            }
    }

    public static tk2dSprite Sprite(GameObject go, string spriteName, Color? color = null)
    {
        var s = go.GetComponent<tk2dSprite>() ?? (tk2dSprite)With(go, typeof(tk2dSprite));
        s.SetSprite(spriteName);
        if (color.HasValue) s.color = color.Value;
        return s;
    }

    public static tk2dSprite Sprite(this GameObject parent, string name, string spriteName, float x = 0, float y = 0)
        => Sprite(Obj(name, parent, x, y), spriteName);

    /// <summary>A black full-screen fade (SpriteFadeInOut on a black sprite), shown or not.</summary>
    public static SpriteFadeInOut Fade(this GameObject parent, string name = "Black", bool active = true)
    {
        var f = parent.Child<SpriteFadeInOut>(name);
        f.gameObject.SetActive(active);
        return f;
    }

    /// <summary>A text label; with a term, it shows the term's text in the current language.</summary>
    public static TextMeshPro Label(this GameObject parent, string name, string term = null, float x = 0, float y = 0)
    {
        var label = parent.Child<TextMeshPro>(name, x, y);
        if (term != null) label.gameObject.AddComponent<Localize>().Term = term;
        return label;
    }

    /// <summary>A button (tk2d UI item with a collider and a caption) calling target's method when clicked, or on release.</summary>
    public static tk2dUIItem Button(this GameObject parent, string name, string term, GameObject target, string method,
        float x = 0, float y = 0, bool onRelease = false)
    {
        var item = parent.Child<tk2dUIItem>(name, x, y);
        item.gameObject.Label("label", term);
        Wire(item, target, method, onRelease);
        return item;
    }

    /// <summary>A button whose state a tk2dUIHoverDisabledItem keeps (disabled: its collider is off).</summary>
    public static tk2dUIHoverDisabledItem HoverButton(this GameObject parent, string name, string term, GameObject target, string method,
        float x = 0, float y = 0, bool onRelease = false)
    {
        var item = Button(parent, name, term, target, method, x, y, onRelease);
        var control = item.gameObject.AddComponent<tk2dUIHoverDisabledItem>();
        control.uiItem = item;
        return control;
    }

    /// <summary>A toggle button or control (T) with a caption; clicking it may also call target's method.</summary>
    public static T Toggle<T>(this GameObject parent, string name, string term, float x = 0, float y = 0,
        GameObject target = null, string method = null) where T : tk2dUIToggleButton
    {
        var toggle = parent.Child<T>(name, x, y);
        toggle.gameObject.Label("label", term);
        toggle.onStateGO = toggle.gameObject.Sprite("on", "checkbox_on").gameObject;
        toggle.offStateGO = toggle.gameObject.Sprite("off", "checkbox_off").gameObject;
        if (target != null) Wire(toggle.uiItem, target, method);
        return toggle;
    }

    public static void Wire(tk2dUIItem item, GameObject target, string method, bool onRelease = false)
    {
        if (target == null || method == null) return;
        item.sendMessageTarget = target;
        if (onRelease) item.SendMessageOnReleaseMethodName = method; else item.SendMessageOnClickMethodName = method;
    }

    /// <summary>A dialog root (inactive, as dialogs wait to be shown) with the "Black" backdrop Utils dims behind it.</summary>
    public static GameObject Dialog(string name, GameObject parent = null, string titleTerm = null)
    {
        var dialog = Obj(name, parent, 0, 0, false);
        Sprite(dialog.Child("Black"), "black", new Color(0, 0, 0, 0));
        dialog.Sprite("Background", "dialog_background");
        if (titleTerm != null) dialog.Label("labelTitle", titleTerm, 0, 150);
        return dialog;
    }

    /// <summary>Return/Escape act on the dialog's ok/cancel buttons while it is the top one (Utils adds this component anyway).</summary>
    public static void Keys(GameObject dialog, tk2dUIHoverDisabledItem ok, tk2dUIHoverDisabledItem cancel)
    {
        var keys = dialog.AddComponent<UISaveOriginalPosition>();
        keys.ReturnButton = ok;
        keys.CancelButton = cancel;
    }

    /// <summary>A camera as the game's scenes have it: tk2d camera, KeepAspect, audio listener, tagged MainCamera
    /// (not main, as the board's cameras: the tk2d camera only).</summary>
    public static GameObject Camera(string name = "Camera", bool main = true)
    {
        var go = Obj(name);
        if (main) go.tag = "MainCamera";
        go.transform.localPosition = new Vector3(0, 0, -10);
        go.AddComponent<Camera>();
        go.AddComponent<tk2dCamera>();
        if (!main) return go;
        go.AddComponent<KeepAspect>();
        go.AddComponent<AudioListener>();
        return go;
    }
}
