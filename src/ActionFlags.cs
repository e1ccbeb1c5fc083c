/// <summary>
/// The loader's automatic work under way: none, loading or unloading.
/// </summary>
public enum ActionFlags
{
    None,
    LoadObject,
    UnloadObject
}
