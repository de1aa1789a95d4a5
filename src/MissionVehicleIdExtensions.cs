/*
 * Maps a mission vehicle to the id of the room it belongs to; None and any value not listed give
 * an empty string.
 */
using DorteTro;

public static class MissionVehicleIdExtensions
{
    public static string GetRoomId(this MissionVehicleId id)
    {
        switch (id)
        {
            case MissionVehicleId.None:
                return string.Empty;

            case MissionVehicleId.Truck:
                return "workshop";

            case MissionVehicleId.Helicopter:
                return "helipad";

            case MissionVehicleId.Boat:
                return "dock";
        }

        return string.Empty;
    }
}
