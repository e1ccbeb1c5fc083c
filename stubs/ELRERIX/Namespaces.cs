// The ELRERIX UI library's namespaces, which the game's files import without using anything from them.
namespace ELRERIX.UI { internal static class Namespace { } }
namespace ELRERIX.Templaterization { internal static class Namespace { } }
