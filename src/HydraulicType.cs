/// <summary>
/// How a hydraulic item with support rotations turns: toward its target in a plane, or in the 3D world.
/// </summary>
public enum HydraulicType
{
    Planle,
    Word3D
}
