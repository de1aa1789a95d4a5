/*
 * AddPackage applies the pending purchase package: it queues the package's suggested missions,
 * requests a save and clears the pending slot. UnlockPurchases marks every configured room and
 * mission scene as unlocked.
 */
using UnityEngine;

public class AddPackage : strange.extensions.command.impl.EventCommand
{
    [Inject]
    public Purchase purchase { get; set; }

    [Inject]
    public Configuration configuration { get; set; }

    [Inject]
    public House house { get; set; }

    [Inject]
    public UserState userState { get; set; }

    [Inject]
    public Mission mission {get; set; }

    public override void Execute()
    {
        // With no pending package, the command returns before touching anything.
        if (purchase.packageToAdd == null)
        {
            Debug.LogErrorFormat("[AddPackage] No package to add");
            return;
        }

        var packageId = purchase.packageToAdd.id;

        Debug.LogFormat("[AddPackage] Adding package with id={0}", packageId);

        Debug.LogWarningFormat("[AddPackage] User already owns package id={0}", packageId);

        // Suggested missions are appended in package order, and SelectMissionScene takes them from
        // the front.
        foreach (var suggestedMissionId in purchase.packageToAdd.suggestedMissions)
        {
            mission.suggestedSceneIds.Add(suggestedMissionId);
        }
        
        dispatcher.Dispatch(EventId.SAVE_USER_STATE);

        // Clearing the slot makes a repeated dispatch hit the null check instead of queueing the
        // missions twice.
        purchase.packageToAdd = null;
    }
}

public class UnlockPurchases : strange.extensions.command.impl.EventCommand
{
    [Inject]
    public UserState userState { get; set; }

    [Inject]
    public Configuration configuration { get; set; }

    public override void Execute()
    {
        Debug.Log("[UnlockPurchases] Unlocking purchases");

        // Unlocking changes the shared Configuration objects in memory, and SetUpAvailableItems
        // and SelectMissionScene read those objects.
        foreach (var room in configuration.hiddenObject.rooms.Values)
        {
            Debug.LogFormat("[UnlockPurchases] Unlocking roomId={0}", room.id);
            room.unlocked = true;
        }

        foreach (var scene in configuration.mission.idMissionSceneMap.Values)
        {
            Debug.LogFormat("[UnlockPurchases] Unlocking sceneId={0}", scene.id);
            scene.unlocked = true;
        }
    }
}
