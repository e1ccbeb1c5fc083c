/// <summary>
/// The kind of vehicle the player drives.
/// </summary>
public enum CarType
{
    Truck
}
