/*
 * Pans and zooms a tk2dCamera from EasyTouch two-finger gestures. OnEnable subscribes the three
 * handlers and OnDisable removes them, so gestures move the camera only while the component is
 * enabled. A swipe shifts the camera a fixed step against the swipe direction and clamps it to a
 * rectangle. Pinches change ZoomFactor within a band 0.2 wider than ZoomMin..ZoomMax on each side.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BoardCamera : MonoBehaviour
{
    public tk2dCamera selectedCamera;

    /// <summary>
    /// Swipe clamps y between UpBound and DownBound and x between LeftBound and RightBound, so
    /// UpBound is expected to stay below DownBound.
    /// </summary>
    public int DownBound = 130;
    public int LeftBound = -60;
    public int RightBound = 120;
    public int UpBound = -194;


    /// <summary>
    /// The pinch handlers allow 0.2 past each limit, so the defaults give an effective range of 0.8
    /// to 2.2.
    /// </summary>
    public float ZoomMax = 2f;
    public float ZoomMin = 1f;

    void Start()
    {

    }

    public void OnEnable()
    {
        EasyTouch.On_PinchIn += ZoomIn;
        EasyTouch.On_PinchOut += ZoomOut;
        EasyTouch.On_Swipe2Fingers += Swipe;

    }

    public void OnDisable()
    {
        EasyTouch.On_PinchIn -= ZoomIn;
        EasyTouch.On_PinchOut -= ZoomOut;
        EasyTouch.On_Swipe2Fingers -= Swipe;

    }

    private void Swipe(Gesture gesture)
    {

        // The swipe vector is normalized, so every swipe moves the camera 10 units whatever its
        // length; z is pinned to -10. E.g. a rightward swipe (1,0) moves x from 50 to 40.
        selectedCamera.transform.position = new Vector3(selectedCamera.transform.position.x - (gesture.swipeVector.normalized.x * 10), selectedCamera.transform.position.y - (gesture.swipeVector.normalized.y * 10), -10);
       
        if (selectedCamera.transform.position.y < UpBound)
            selectedCamera.transform.position = new Vector3(selectedCamera.transform.position.x, UpBound, -10);

        if (selectedCamera.transform.position.y > DownBound)
            selectedCamera.transform.position = new Vector3(selectedCamera.transform.position.x, DownBound, -10);

        if (selectedCamera.transform.position.x < LeftBound)
            selectedCamera.transform.position = new Vector3(LeftBound, selectedCamera.transform.position.y ,-10);

        if (selectedCamera.transform.position.x > RightBound)
            selectedCamera.transform.position = new Vector3(RightBound, selectedCamera.transform.position.y, -10);

    }

    void ZoomOut(Gesture gesture)
    {
        // A 50-unit pinch adds 50/500 = 0.1 to ZoomFactor.
        selectedCamera.ZoomFactor += (gesture.deltaPinch / 500);

        if (selectedCamera.ZoomFactor > ZoomMax + 0.2f)
            selectedCamera.ZoomFactor = ZoomMax+0.2f;


    }

    void ZoomIn(Gesture gesture)
    {
        selectedCamera.ZoomFactor -= (gesture.deltaPinch / 500);

        if (selectedCamera.ZoomFactor < ZoomMin - 0.2f)
            selectedCamera.ZoomFactor = ZoomMin - 0.2f;
    }


    // Update is called once per frame
    void Update()
    {

    }
}
