// Stand-in of the Unity engine: LayerMask, AudioListener, RuntimePlatform (not Unity's code).
using System;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        // Unity's built-in layers and the project's user layers (8 and up).
        static readonly string[] s_names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Interface", "InterfaceISO" };

        int m_Mask;
        public int value { get => m_Mask; set => m_Mask = value; }
        public static implicit operator LayerMask(int v) => new LayerMask { m_Mask = v };

        public static int NameToLayer(string name) => string.IsNullOrEmpty(name) ? -1 : Array.IndexOf(s_names, name);
    }

    public class AudioListener : Behaviour { }

    // Unity 5's values.
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
        WindowsEditor = 7, IPhonePlayer = 8, PS3 = 9, XBOX360 = 10, Android = 11, LinuxPlayer = 13, LinuxEditor = 16,
        WebGLPlayer = 17, WP8Player = 21, TizenPlayer = 23,
    }
}
