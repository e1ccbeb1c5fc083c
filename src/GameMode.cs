/// <summary>
/// An enum whose only value, Normal, is 0, the default of any GameMode field.
/// </summary>
public enum GameMode
{
	Normal
}
