/*
 * Runs the hidden object game for one view. On register it dispatches the available-items, new-set
 * and new-current-item events in that order, then shows HiddenObjects.currentItem. Tapping the
 * current item collects it, starts a new set once currentItems is empty, picks the next item and
 * shows it. The injected HiddenObjects is read right after each dispatch, so the shown item
 * depends on the events being handled synchronously.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

public class HiddenObjectMediator : EventMediator
{
    [Inject]
    public HiddenObjectView view { get; set; }

    [Inject]
    public HiddenObjects hiddenObjects { get; set; }

    public override void OnRegister()
    {
        base.OnRegister();
        view.onItemTapped += OnItemTapped;

        dispatcher.Dispatch(EventId.HO_SET_UP_AVAILABLE_ITEMS);
        dispatcher.Dispatch(EventId.HO_INITIALIZE_NEW_ITEM_SET);
        dispatcher.Dispatch(EventId.HO_SET_NEW_CURRENT_ITEM);
        view.ShowItem(hiddenObjects.currentItem);
    }

    private void OnDestroy()
    {
        view.onItemTapped -= OnItemTapped;
    }

    private void OnItemTapped(string itemId)
    {
        // Only the item the player is asked for counts.
        if (hiddenObjects.currentItem == null || hiddenObjects.currentItem.id != itemId)
        {
            return;
        }

        Debug.LogFormat("[HiddenObjectMediator::OnItemTapped] Found item id={0}", itemId);
        dispatcher.Dispatch(EventId.HO_COLLECT_CURRENT_ITEM);
        // This is checked after the collect dispatch, so an empty list means the last item of the
        // set was just taken.
        if (hiddenObjects.currentItems.Count == 0)
        {
            dispatcher.Dispatch(EventId.HO_INITIALIZE_NEW_ITEM_SET);
        }
        dispatcher.Dispatch(EventId.HO_SET_NEW_CURRENT_ITEM);
        view.ShowItem(hiddenObjects.currentItem);
    }
}
