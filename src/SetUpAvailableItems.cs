using UnityEngine;

/// <summary>
/// Sets up all items which the player could possibly find
/// </summary>
public class SetUpAvailableItems : strange.extensions.command.impl.EventCommand
{
    [Inject]
    public HiddenObjects hiddenObjects { get; set; }

    [Inject]
    public Configuration configuration { get; set; }

    public override void Execute()
    {
        Debug.Log("[SetupAvailableItems::Execute] Setting up available items ...");

        var items = configuration.hiddenObject.items;
        var rooms = configuration.hiddenObject.rooms;

        // Cleared first so repeated runs don't add duplicates.
        hiddenObjects.availableItems.Clear();

        // filter all available items into a new list
        foreach (var currentItem in items.Values)
        {
            // Items whose roomId is not in rooms are skipped rather than throwing. Only unlocked
            // rooms count, so unlock state must be set before this runs.
            if (rooms.ContainsKey(currentItem.roomId) && rooms[currentItem.roomId].unlocked)
            {
                hiddenObjects.availableItems.Add(currentItem);
            }
        }

        Debug.LogFormat("[SetupAvailableItems::Execute] Added {0} items", hiddenObjects.availableItems.Count);
    }
}
