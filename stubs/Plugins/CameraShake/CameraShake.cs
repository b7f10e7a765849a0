// Plain stand-in of Thinksquirrel Camera Shake (Thinksquirrel.Utilities): counts shakes, moves nothing.
using UnityEngine;

namespace Thinksquirrel.Utilities
{
    public class CameraShake : MonoBehaviour
    {
        public static int ShakeCount;
        static CameraShake() { EngineHost.OnReset += () => ShakeCount = 0; }
        public static void ShakeAll() { ShakeCount++; }
    }
}
