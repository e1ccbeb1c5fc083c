// The FingerGestures library's namespace, which the game's files import without using anything from it.
namespace FingerGestures { internal static class Namespace { } }
