/*
 * Touch input handler that caches the grid, IsoManager and the camera zoom component at start, and
 * turns pinch gestures into a zoom speed.
 */
using UnityEngine;

public class MobileInputs : MonoBehaviour
{
    internal IsoManager isoManagerScript;
    GFRectGrid grid;
    GameObject ISOCamObject;
    CameraZoom cameraZoomScript;

    float dragFingerDistance;

    // Use this for initialization
    void Start()
    {
        // Requires an object tagged "Grid" that carries a GFRectGrid.
        grid = GameObject.FindGameObjectWithTag("Grid").GetComponent<GFRectGrid>();
        isoManagerScript = IsoManager.instance;
        ISOCamObject = IsoManager.instance.isoCamera.gameObject;
        cameraZoomScript = ISOCamObject.GetComponent<CameraZoom>();
    }

    void On_PinchIn(Gesture gesture)
    {
        // Pinch in uses deltaPinch as the speed and pinch out uses its negation, so the two zoom
        // in opposite directions.
        cameraZoomScript.zoomSpeed = gesture.deltaPinch;
    }

    void On_PinchOut(Gesture gesture)
    {
        cameraZoomScript.zoomSpeed = -gesture.deltaPinch;
    }
}
