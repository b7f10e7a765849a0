/*
 * Stretches a tk2d sliced background to the camera's screen extents when it loads. The same width
 * change is applied to listed colliders and to objects pinned to the left or right edge. All of
 * the work happens once in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class FitScreen : MonoBehaviour
{
    public bool FitHeight;
    public bool FitWidth = true;
    public tk2dSlicedSprite InterfaceBackground;
    public List<GameObject> RightAlign;
    public List<GameObject> LeftAlign;
    public List<BoxCollider> CollidersToResize;
    /// <summary>
    /// Extra width added to the background: screen width minus the background's width. It is 0 when
    /// FitWidth is off.
    /// </summary>
    public float WidthDifference;

    private void Awake()
    {
        if (FitWidth)
        {
            // Example: screen 1136 and background 960 give 176. Each collider grows by 176 and its
            // centre moves 88 to the right.
            WidthDifference = tk2dCamera.Instance.ScreenExtents.width - InterfaceBackground.dimensions.x;
        }
        else
            WidthDifference = 0;

        InterfaceBackground.dimensions = new Vector2(FitWidth ? tk2dCamera.Instance.ScreenExtents.width : InterfaceBackground.dimensions.x,
            FitHeight ? tk2dCamera.Instance.ScreenExtents.height : InterfaceBackground.dimensions.y);

        foreach (BoxCollider Box in CollidersToResize)
        {
            Box.size = new Vector3(Box.size.x + WidthDifference, Box.size.y, Box.size.z);
            Box.center = new Vector3(Box.center.x + WidthDifference/2, Box.center.y, Box.center.z);
        }

        foreach (GameObject g in RightAlign)
        {
            // Half the difference moves each edge object outward, +88 to the right or -88 to the
            // left, because the stretched background grows equally on both sides.
            g.transform.Translate(WidthDifference / 2, 0, 0);
        }

        foreach (GameObject g in LeftAlign)
        {
            g.transform.Translate(-WidthDifference/2, 0, 0);
        }
    }

    void LateUpdate()
    {
    }
}
