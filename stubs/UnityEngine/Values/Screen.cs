// Stand-in of the Unity engine: Screen, Resolution, Cursor (a display device that shows nothing; not Unity's code).
using System;

namespace UnityEngine
{
    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
        public override string ToString() => width + " x " + height + " @ " + refreshRate + "Hz";
    }

    public static class Screen
    {
        static int s_w, s_h; static bool s_full; static Resolution s_desktop;
        static Screen() { Defaults(); EngineHost.OnReset += Defaults; }
        static void Defaults() { s_w = 1024; s_h = 768; s_full = false; s_desktop = new Resolution { width = 1280, height = 960, refreshRate = 60 }; }

        /// <summary>Window size in pixels (default 1024x768); changed by SetResolution.</summary>
        public static int width => s_w;
        public static int height => s_h;
        public static bool fullScreen { get => s_full; set => s_full = value; }
        /// <summary>The desktop's resolution (default 1280x960; the setter stands for the machine the game runs on).</summary>
        public static Resolution currentResolution { get => s_desktop; set => s_desktop = value; }
        public static void SetResolution(int w, int h, bool full) { s_w = w; s_h = h; s_full = full; }
    }

    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor
    {
        static bool s_visible = true;
        static Cursor() { EngineHost.OnReset += () => s_visible = true; }
        public static bool visible { get => s_visible; set => s_visible = value; }
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
    }
}
