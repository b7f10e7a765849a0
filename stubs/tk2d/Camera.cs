// Replacement of 2D Toolkit (tk2d): the tk2d camera, sizing its Camera from the native resolution and the zoom (written from the game's calls).
using System;
using UnityEngine;

[Serializable]
public class tk2dCameraResolutionOverride
{
    public enum AutoScaleMode { FitHeight, StretchToFit }

    /// <summary>FitHeight: the native height fills the screen, the width follows the screen's aspect.
    /// StretchToFit: the native width and height both fill the screen.</summary>
    public AutoScaleMode autoScaleMode = AutoScaleMode.FitHeight;
}

/// <summary>One world unit is one native pixel at ZoomFactor 1.</summary>
public class tk2dCamera : MonoBehaviour
{
    static tk2dCamera s_instance;
    static tk2dCamera() => EngineHost.OnReset += () => s_instance = null;

    public int nativeResolutionWidth = 1024, nativeResolutionHeight = 768;
    [SerializeField] float zoomFactor = 1;
    [SerializeField] tk2dCameraResolutionOverride resolutionOverride = new tk2dCameraResolutionOverride();

    /// <summary>The first tk2d camera of the scene.</summary>
    public static tk2dCamera Instance
    {
        get
        {
            if (!s_instance) s_instance = FindObjectOfType<tk2dCamera>();
            return s_instance;
        }
    }

    void Awake()
    {
        if (!s_instance) s_instance = this;
        UpdateCameraMatrix();
    }

    void LateUpdate() => UpdateCameraMatrix(); // follows screen size and scale-mode changes

    Camera Cam
    {
        get
        {
            var c = GetComponent<Camera>();
            return c ? c : gameObject.AddComponent<Camera>();
        }
    }

    public void UpdateCameraMatrix()
    {
        var c = Cam;
        c.orthographic = true;
        c.orthographicSize = nativeResolutionHeight / 2f / zoomFactor;
        if (resolutionOverride.autoScaleMode == tk2dCameraResolutionOverride.AutoScaleMode.StretchToFit)
            c.aspect = (float)nativeResolutionWidth / nativeResolutionHeight;
        else c.ResetAspect();
    }

    /// <summary>Above 1 shows less of the world, larger.</summary>
    public float ZoomFactor
    {
        get => zoomFactor;
        set { zoomFactor = Mathf.Max(value, 0.0001f); UpdateCameraMatrix(); }
    }

    public tk2dCameraResolutionOverride CurrentResolutionOverride => resolutionOverride;

    /// <summary>The screen's size in pixels.</summary>
    public Vector2 TargetResolution => new Vector2(Screen.width, Screen.height);

    /// <summary>The visible area in world units, relative to the camera's position.</summary>
    public Rect ScreenExtents
    {
        get
        {
            UpdateCameraMatrix();
            var c = Cam;
            float h = 2 * c.orthographicSize, w = h * c.aspect;
            return new Rect(-w / 2, -h / 2, w, h);
        }
    }
}
