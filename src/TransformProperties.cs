/// <summary>
/// The three transform values that can be chosen: Position, Rotaition or Scale.
/// </summary>
public enum TransformProperties
{
    Position,
    Rotaition,
    Scale
}
