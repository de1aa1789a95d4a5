/*
 * Makes the first entry of currentItems the current item. The item stays in the list, and an empty
 * list leaves currentItem unchanged.
 */
using UnityEngine;

public class SetNewCurrentItem : strange.extensions.command.impl.EventCommand
{
    [Inject]
    public HiddenObjects hiddenObjects { get; set; }

    [Inject]
    public UserState userState { get; set; }

    [Inject]
    public ConfigService configService { get; set; }

    public override void Execute()
    {
        Debug.Log("[DrawNewCurrentItem::Execute] Drawing new current item");

        if (hiddenObjects.currentItems.Count == 0)
        {
            Debug.LogWarningFormat("[DrawNewCurrentItem::Execute] Failed to draw new item, no currentItems available");
            return;
        }

        hiddenObjects.currentItem = hiddenObjects.currentItems[0];
    }
}
