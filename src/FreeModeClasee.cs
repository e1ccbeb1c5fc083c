/// <summary>
/// An enum whose only value, Free_Plane, has the underlying value 0.
/// </summary>
public enum FreeModeClasee
{
	Free_Plane
}
