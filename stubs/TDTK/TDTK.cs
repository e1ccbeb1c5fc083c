// Stand-in for TDTK (a tower-defence toolkit): the game's files import the namespace and use nothing
// from it.
namespace TDTK { internal static class Namespace { } }
