// Stand-in of the Unity engine: Input, whose state the host sets through EngineHost (plain stand-in, not Unity's code).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pulses = new HashSet<KeyCode>();
        static HashSet<KeyCode> now = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
        internal static Vector3 mouse;
        static Vector3 mouseBefore, mouseDelta;

        internal static void NextFrame()
        {
            (before, now) = (now, before);
            now.Clear();
            now.UnionWith(held);
            now.UnionWith(pulses);
            pulses.Clear();
            mouseDelta = mouse - mouseBefore;
            mouseBefore = mouse;
        }

        internal static void Reset()
        {
            held.Clear(); pulses.Clear(); now.Clear(); before.Clear();
            mouse = mouseBefore = mouseDelta = Vector3.zero;
        }

        public static bool GetKey(KeyCode key) => now.Contains(key);
        public static bool GetKeyDown(KeyCode key) => now.Contains(key) && !before.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !now.Contains(key) && before.Contains(key);
        public static bool GetKeyUp(string name) => GetKeyUp(KeyFromName(name));
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
        public static bool anyKey => now.Count > 0;
        public static bool anyKeyDown { get { foreach (var k in now) if (!before.Contains(k)) return true; return false; } }
        public static Vector3 mousePosition => mouse;
        /// <summary>
        /// This is fixed at 0 because touches are never simulated; Unity reports the current
        /// touches.
        /// </summary>
        public static int touchCount => 0;

        /// <summary>
        /// Only the two mouse axes exist here, each scaled to a tenth of the mouse movement since
        /// the previous frame; for example, a 30-pixel move to the right gives 3. Any other name
        /// gives 0, whereas Unity reads configured axes such as keyboard ones and throws for an
        /// axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            if (axisName == "Mouse X") return mouseDelta.x * 0.1f;
            if (axisName == "Mouse Y") return mouseDelta.y * 0.1f;
            return 0f;
        }

        /// Unity's key names: "a", "1", "left", "left ctrl", "escape", "f5", "mouse 0", "[1]"...
        static KeyCode KeyFromName(string name)
        {
            var n = name.ToLowerInvariant();
            if (n.Length == 1 && n[0] >= 'a' && n[0] <= 'z') return KeyCode.A + (n[0] - 'a');
            if (n.Length == 1 && n[0] >= '0' && n[0] <= '9') return KeyCode.Alpha0 + (n[0] - '0');
            if (n.Length == 3 && n[0] == '[' && char.IsDigit(n[1])) return KeyCode.Keypad0 + (n[1] - '0');
            if (n.StartsWith("mouse ") && int.TryParse(n.Substring(6), out int b)) return KeyCode.Mouse0 + b;
            switch (n)
            {
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
                case "left ctrl": return KeyCode.LeftControl;
                case "right ctrl": return KeyCode.RightControl;
                case "left cmd": return KeyCode.LeftCommand;
                case "right cmd": return KeyCode.RightCommand;
                case "enter": return KeyCode.KeypadEnter;
            }
            if (Enum.TryParse(n.Replace(" ", ""), true, out KeyCode k)) return k;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40,
        RightParen = 41, Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
        LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod = 266, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
        Numlock = 300, CapsLock, ScrollLock, RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        RightCommand = 309, RightApple = 309, LeftCommand = 310, LeftApple = 310, LeftWindows = 311, RightWindows = 312,
        AltGr = 313, Help = 315, Print = 316, SysReq = 317, Break = 318, Menu = 319,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
    }
}
