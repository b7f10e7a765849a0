// Stand-in of the Unity engine: Time, advanced by the host's frames of 0.02 s (plain stand-in, not Unity's code).
namespace UnityEngine
{
    public static class Time
    {
        internal const float FrameStep = 0.02f;
        internal static double timeD, fixedAccum;
        static bool inFixed;

        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float deltaTime => inFixed ? fixedDeltaTime : FrameStep * timeScale;
        public static float smoothDeltaTime => deltaTime;
        public static float time => (float)timeD;
        public static int frameCount { get; private set; }

        internal static void NextFrame()
        {
            frameCount++;
            timeD += 0.02 * timeScale;
            fixedAccum += 0.02 * timeScale;
        }

        /// Time.time has reached a moment (with a margin for float rounding of delays).
        internal static bool Reached(double moment) => timeD >= moment - 1e-5;

        /// True while a fixed step is due this frame (one per frame at timeScale 1).
        internal static bool TakeFixedStep()
        {
            inFixed = false;
            if (fixedDeltaTime <= 0f || fixedAccum < fixedDeltaTime - 1e-6) return false;
            fixedAccum -= fixedDeltaTime;
            return inFixed = true;
        }

        internal static void Reset()
        {
            timeD = fixedAccum = 0; inFixed = false;
            timeScale = 1f; fixedDeltaTime = 0.02f; frameCount = 0;
        }
    }
}
