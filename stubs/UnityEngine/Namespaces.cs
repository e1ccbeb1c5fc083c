// Namespaces of the engine that the game's files import without using anything from them.
namespace UnityEngine.AI { internal static class Namespace { } }
namespace UnityEngine.U2D { internal static class Namespace { } }
namespace UnityEngine.Assertions { internal static class Namespace { } }
