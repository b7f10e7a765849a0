// The tests' runs repeat: every start seeds the game's random numbers the same way.
using System.Runtime.CompilerServices;

static class Seed
{
    [ModuleInitializer]
    internal static void Fix() => UnityEngine.Random.FixedSeed = 1;
}
