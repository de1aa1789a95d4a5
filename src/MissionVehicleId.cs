/// <summary>
/// Vehicle kinds; the config names them as strings that Enum.Parse maps.
/// </summary>
public enum MissionVehicleId
{
    None,
    Truck,
    Helicopter,
    Boat
}
