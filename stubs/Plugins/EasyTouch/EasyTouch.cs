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
            On_PinchIn = null; On_PinchOut = null; On_PinchEnd = null; PickableLayers = -1; dragging = null;
        };
    }

    public static void SetPickableLayer(LayerMask mask) { PickableLayers = mask.value; }

    static Gesture Make(GameObject picked, Vector2 pos) => new Gesture
    {
        pickObject = picked != null && (PickableLayers & (1 << picked.layer)) != 0 ? picked : null,
        position = pos
    };

    // Host side: a finger's gestures, their events in the order the finger produces them.

    /// <summary>A tap on `picked` (null: nothing under the finger): TouchStart, TouchUp, SimpleTap.</summary>
    public static void RaiseTap(GameObject picked, Vector2 screenPos)
    {
        var g = Make(picked, screenPos);
        On_TouchStart?.Invoke(g); On_TouchUp?.Invoke(g); On_SimpleTap?.Invoke(g);
    }

    static Gesture dragging;

    /// <summary>A drag begins on `picked` (null: nothing under the finger): TouchStart, DragStart.</summary>
    public static void RaiseDragStart(GameObject picked, Vector2 screenPos)
    {
        dragging = Make(picked, screenPos);
        On_TouchStart?.Invoke(dragging); On_DragStart?.Invoke(dragging);
    }

    /// <summary>The dragging finger moves to `screenPos`: Drag, with this move's delta.</summary>
    public static void RaiseDrag(Vector2 screenPos)
    {
        dragging.deltaPosition = screenPos - dragging.position;
        dragging.position = screenPos;
        On_Drag?.Invoke(dragging);
    }

    /// <summary>The dragging finger is lifted: DragEnd, TouchUp.</summary>
    public static void RaiseDragEnd()
    {
        On_DragEnd?.Invoke(dragging); On_TouchUp?.Invoke(dragging);
        dragging = null;
    }
}
