/*
 * Shared mission state: suggested and recent scene ids, the vehicle for the next mission and the
 * selected scene.
 */
using System.Collections.Generic;

public class Mission
{
    public List<string> suggestedSceneIds = new List<string>();
    public List<string> recentSceneIds = new List<string>();
    public MissionVehicleId nextVehicle;
    public Configuration.Mission.Scene selectedScene;
}
