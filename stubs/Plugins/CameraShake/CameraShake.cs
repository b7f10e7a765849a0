// Plain stand-in of Thinksquirrel Camera Shake (Thinksquirrel.Utilities): moves nothing.
using UnityEngine;

namespace Thinksquirrel.Utilities
{
    public class CameraShake : MonoBehaviour
    {
        public static void ShakeAll() { }
    }
}
