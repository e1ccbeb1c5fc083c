// A utility library's namespace (Util), which the game's files import without using anything from it.
namespace Util { internal static class Namespace { } }
