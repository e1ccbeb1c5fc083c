// The A* Pathfinding library's namespace, which the game's files import without using anything from it.
namespace Pathfinding { internal static class Namespace { } }
