/// <summary>
/// The three spaces a transform adjustment can work in: Self, Local or World.
/// </summary>
public enum TransformAdjustSpace
{
    Self,
    Local,
    World
}
