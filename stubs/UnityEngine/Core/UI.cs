// Stand-in of the Unity engine: the UnityEngine.UI namespace, named in using lines only (plain stand-in, not Unity's code).
namespace UnityEngine.UI
{
    internal static class NamespaceMarker { }
}
