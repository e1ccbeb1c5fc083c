/// <summary>
/// The two calculations a transform adjustment can use: Addition or multiply.
/// </summary>
public enum TransformAdjustCalculation
{
    Addition,
    multiply
}
