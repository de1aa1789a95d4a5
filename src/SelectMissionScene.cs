/*
 * Picks the next mission scene and records it in Mission. Candidates are filtered by unlock state
 * and by the requested vehicle. Scenes in the recent history are avoided until all candidates have
 * been played. A queued suggested scene takes priority when no vehicle was requested, and the
 * requested vehicle is reset after a pick.
 */
using DorteTro.Shared.Extensions;
using System.Linq;
using UnityEngine;

public class SelectMissionScene : strange.extensions.command.impl.EventCommand
{
    [Inject]
    public House house { get; set; }

    [Inject]
    public Mission mission { get; set; }

    [Inject]
    public UserState userState { get; set; }

    [Inject]
    public Configuration configuration { get; set; }

    public override void Execute()
    {
        // get scenes with restrictions and unlok status
        var unlockedScenes = configuration.mission.idMissionSceneMap.Keys.ToList().FindAll(obj => configuration.mission.idMissionSceneMap[obj].unlocked && mission.nextVehicle == MissionVehicleId.None || configuration.mission.idMissionSceneMap[obj].vehicle == mission.nextVehicle);

        // safety nets
        if (unlockedScenes.Count == 0)
        {
            Debug.LogError("[SelectMissionScene] Unable to select scene. No matching unlocked or vehicle scenes available.");
            // Returning here leaves selectedScene and nextVehicle unchanged.
            return;
        }

        var notRecentlyVisitedScenes = unlockedScenes.FindAll(obj => !mission.recentSceneIds.Contains(obj));

        // pick a scene, scenes can reoccur if max iterations was reached (temp)
        if (notRecentlyVisitedScenes.Count == 0)
        {
            // Once every candidate is recent, the history is cleared so the cycle restarts.
            mission.recentSceneIds.Clear();
            notRecentlyVisitedScenes = unlockedScenes;
        }

        notRecentlyVisitedScenes.Shuffle ();

        var randomSceneId = notRecentlyVisitedScenes[0];

        Debug.LogWarning("suggested mission count: " + mission.suggestedSceneIds.Count);

        if (mission.nextVehicle == MissionVehicleId.None && mission.suggestedSceneIds.Count != 0) {
            
            Debug.LogWarning("use suggested mission: " + mission.suggestedSceneIds[0]);

            // The suggested id is used as is, so it must be a key of idMissionSceneMap.
            randomSceneId = mission.suggestedSceneIds[0];
            mission.suggestedSceneIds.RemoveAt(0);
        }

        Debug.LogWarning("suggested mission count after: " + mission.suggestedSceneIds.Count);

        mission.selectedScene = configuration.mission.idMissionSceneMap[randomSceneId];
        mission.recentSceneIds.Add(randomSceneId);

        Debug.LogFormat("[SelectMissionScene::Execute] Selected mission with id={0} scene={1}", mission.selectedScene.id, mission.selectedScene.name);

        mission.nextVehicle = MissionVehicleId.None;
    }
}
