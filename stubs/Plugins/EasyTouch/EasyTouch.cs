// Replacement of EasyTouch (Hedgehog Team): the static gesture events, raised by the host's touch input.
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
    public delegate void TouchStartHandler(Gesture gesture);
    public delegate void TouchUpHandler(Gesture gesture);
    public delegate void SimpleTapHandler(Gesture gesture);
    public delegate void DragStartHandler(Gesture gesture);
    public delegate void DragHandler(Gesture gesture);
    public delegate void DragEndHandler(Gesture gesture);
    public delegate void Drag2FingersHandler(Gesture gesture);
    public delegate void SwipeHandler(Gesture gesture);
    public delegate void Swipe2FingersHandler(Gesture gesture);
    public delegate void PinchInHandler(Gesture gesture);
    public delegate void PinchOutHandler(Gesture gesture);
    public delegate void PinchEndHandler(Gesture gesture);

    public static event TouchStartHandler On_TouchStart;
    public static event TouchUpHandler On_TouchUp;
    public static event SimpleTapHandler On_SimpleTap;
    public static event DragStartHandler On_DragStart;
    public static event DragHandler On_Drag;
    public static event DragEndHandler On_DragEnd;
    public static event Drag2FingersHandler On_Drag2Fingers;
    public static event SwipeHandler On_Swipe;
    public static event Swipe2FingersHandler On_Swipe2Fingers;
    public static event PinchInHandler On_PinchIn;
    public static event PinchOutHandler On_PinchOut;
    public static event PinchEndHandler On_PinchEnd;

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

    /// <summary>A swipe from `from` to `to`: TouchStart, Swipe (Swipe2Fingers with two fingers), TouchUp.</summary>
    public static void RaiseSwipe(GameObject picked, Vector2 from, Vector2 to, int fingers = 1)
    {
        var g = Make(picked, from, fingers);
        On_TouchStart?.Invoke(g);
        g.position = to; g.deltaPosition = to - from; g.swipeVector = to - from;
        if (fingers >= 2) On_Swipe2Fingers?.Invoke(g); else On_Swipe?.Invoke(g);
        On_TouchUp?.Invoke(g);
    }

    /// <summary>A pinch changing the fingers' distance by `delta` pixels (negative: in, positive: out), then PinchEnd.</summary>
    public static void RaisePinch(float delta, Vector2 center)
    {
        var g = Make(null, center, 2);
        g.deltaPinch = Mathf.Abs(delta);
        if (delta < 0) On_PinchIn?.Invoke(g); else On_PinchOut?.Invoke(g);
        On_PinchEnd?.Invoke(g);
    }
}
