// The cross-promotion system's PromotSystemLibrary namespace, which the game's files import without using
// anything from it.
namespace PromotSystemLibrary { internal static class Namespace { } }
