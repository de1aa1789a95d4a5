using System.Collections.Generic;
using strange.extensions.command.impl;
using UnityEngine;

public class CollectCurrentItem : EventCommand
{
	[Inject]
	public HiddenObjects hiddenObjects { get; set; }

	[Inject]
	public UserState userState { get; set; }

	[Inject]
	public Configuration configuration { get; set; }

	/// <summary>
	/// Collects current item (ie: the one the player has just found) by adding it to the appropriate collection
	/// and potentially upgrading the collection. Implement as a command so we can test this functionality.
	/// </summary>
	public override void Execute ()
	{
		Debug.Log("[CollectCurrentItem::Execute] Collecting current item");

		// 1. Add collected item to current collection
		string collectionId = hiddenObjects.currentItem.roomId;
		userState.AddItemToCollection(hiddenObjects.currentItem.id, collectionId);

		// 2. Try to upgrade collection if all pieces have been collected
		UserState.Collection collection = userState.collections.Find(obj => obj.id == collectionId);
		Dictionary<string, List<string>> collections = configuration.hiddenObject.collections;
		bool isUpgradeCollection = true;
		// collectionId must be a key in the configured collections, or this indexer throws.
		foreach (string collectionItemId in collections[collectionId])
		{
			if (!collection.collectedItems.Contains(collectionItemId))
			{
				// The collection is only upgraded when all items have been collected ...
				isUpgradeCollection = false;
				break;
			}
		}

		if (isUpgradeCollection)
		{
			// ... so upgrade collection level and start again for current collection
			collection.upgradeLevel++;
			// Capped at level three; a completed collection already at the cap still clears its
			// items.
			collection.upgradeLevel = Mathf.Min(collection.upgradeLevel, UserState.Collection.UPGRADE_LEVEL_THREE);
			collection.collectedItems.Clear();

			Debug.LogFormat("[CollectCurrentItem::Execute] Upgraded collection id={0} to level={1}", collection.id, collection.upgradeLevel);
		}

		// 3. Update current items and item history
		hiddenObjects.currentItems.Remove(hiddenObjects.currentItem);
		hiddenObjects.itemHistory.Add(hiddenObjects.currentItem.id);
		// Drops the oldest ids first: with a length of 3, [a,b,c,d] becomes [b,c,d]. A length of 0
		// or less empties the list.
		while (hiddenObjects.itemHistory.Count > 0 && hiddenObjects.itemHistory.Count > configuration.hiddenObject.itemHistoryLength)
		{
			hiddenObjects.itemHistory.RemoveAt(0);
		}

		// 4. Persist changes to disk
		dispatcher.Dispatch(EventId.SAVE_USER_STATE);
	}
}
