// Stand-in for FullInspector (an inspector library): the game's files only import its namespace.
namespace FullInspector { internal static class Namespace { } }
