// Stand-in of BitStrap, Vexe, ArabicSupport and SevenUtils: these namespaces are only named in using lines.
// A namespace reaches the assembly only through a type, hence one empty internal marker in each.
namespace BitStrap { internal static class Marker { } }
namespace Vexe.Runtime.Extensions { internal static class Marker { } }
namespace ArabicSupport { internal static class Marker { } }
namespace Assets.SevenUtils.SpriteUtilities { internal static class Marker { } }
namespace Assets.SevenUtils.SkeletonAnimation { internal static class Marker { } }
