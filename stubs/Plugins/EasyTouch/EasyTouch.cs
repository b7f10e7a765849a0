// Replacement of EasyTouch (Hedgehog Team): the static gesture events, raised by the host's touch input.
using System;
using UnityEngine;

public class Gesture
{
    public GameObject pickObject;
    public Vector2 position, deltaPosition, swipeVector;
    public float deltaPinch;
    public int touchCount = 1;
}

public class EasyTouch : MonoBehaviour
{
    /// <summary>The one handler type a caller names; the other events take any Action&lt;Gesture&gt;.</summary>
    public delegate void PinchInHandler(Gesture gesture);

    public static event Action<Gesture> On_TouchStart, On_TouchUp, On_SimpleTap, On_DragStart, On_Drag, On_DragEnd,
        On_Drag2Fingers, On_Swipe, On_Swipe2Fingers, On_PinchOut, On_PinchEnd;
    public static event PinchInHandler On_PinchIn;

    /// <summary>Layers whose objects a touch can pick (all by default).</summary>
    public static int PickableLayers = -1;

    static EasyTouch()
    {
        EngineHost.OnReset += () =>
        {
            On_TouchStart = null; On_TouchUp = null; On_SimpleTap = null; On_DragStart = null; On_Drag = null;
            On_DragEnd = null; On_Drag2Fingers = null; On_Swipe = null; On_Swipe2Fingers = null;
            On_PinchIn = null; On_PinchOut = null; On_PinchEnd = null; PickableLayers = -1;
        };
    }

    public static void SetPickableLayer(LayerMask mask) { PickableLayers = mask.value; }

    static Gesture Make(GameObject picked, Vector2 pos, int fingers) => new Gesture
    {
        pickObject = picked != null && (PickableLayers & (1 << picked.layer)) != 0 ? picked : null,
        position = pos, touchCount = fingers
    };

    // Host side: each call is one whole gesture, its events in the order a finger produces them.

    /// <summary>A tap on `picked` (null: nothing under the finger): TouchStart, TouchUp, SimpleTap.</summary>
    public static void RaiseTap(GameObject picked, Vector2 screenPos)
    {
        var g = Make(picked, screenPos, 1);
        On_TouchStart?.Invoke(g); On_TouchUp?.Invoke(g); On_SimpleTap?.Invoke(g);
    }

    /// <summary>A drag from `from` to `to` starting on `picked`: TouchStart, DragStart, Drag (Drag2Fingers
    /// with two fingers), DragEnd, TouchUp.</summary>
    public static void RaiseDrag(GameObject picked, Vector2 from, Vector2 to, int fingers = 1)
    {
        var g = Make(picked, from, fingers);
        On_TouchStart?.Invoke(g); On_DragStart?.Invoke(g);
        g.position = to; g.deltaPosition = to - from; g.swipeVector = to - from;
        if (fingers >= 2) On_Drag2Fingers?.Invoke(g); else On_Drag?.Invoke(g);
        On_DragEnd?.Invoke(g); On_TouchUp?.Invoke(g);
    }
}
