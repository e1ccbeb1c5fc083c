// Stand-in for Extensibility (an IDE add-in library): the game's files only import its namespace.
namespace Extensibility { internal static class Namespace { } }
