// Stand-in for ootii's message dispatcher (com.ootii.Messages): the game's files import the namespace
// and use nothing from it.
namespace com.ootii.Messages { internal static class Namespace { } }
