/// <summary>
/// Each id names its clip, Resources/Audio/&lt;id&gt;.
/// </summary>
public enum AudioId
{
    BoatDriveFast,
    CatJumping,
    CatMewing,
    KidsCheer,
    Missions_Boat_EUAlarm,
    Missions_Boat_USAlarm,
    TruckAccelerate,
    TruckPuddleWet,
    TruckReverseAlarmEU,
    TruckReverseAlarmUS,
    UIButtonClickedStandard
}
