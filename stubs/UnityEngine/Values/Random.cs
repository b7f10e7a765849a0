// Stand-in of the Unity engine: Random (one seedable System.Random behind it; not Unity's code).
using System;

namespace UnityEngine
{
    public static class Random
    {
        static int s_seed = Environment.TickCount;
        static System.Random s_rng = new System.Random(s_seed);

        static Random() { EngineHost.OnReset += () => InitState(Environment.TickCount); }

        /// <summary>When set (the tests), every seeding starts from this seed instead, so a run repeats.</summary>
        public static int? FixedSeed;
        public static int seed { get => s_seed; set => InitState(value); }
        static void InitState(int value) { s_seed = FixedSeed ?? value; s_rng = new System.Random(s_seed); }

        /// <summary>Integer overload: min inclusive, max exclusive (returns min when they are equal).</summary>
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            return min < max ? min + s_rng.Next(max - min) : min - s_rng.Next(min - max);
        }
        /// <summary>Float overload: both ends inclusive.</summary>
        public static float Range(float min, float max) => min + (max - min) * value;
        public static float value => (float)s_rng.NextDouble();
    }
}
