/*
 * Tests the hidden-object game that opens when the house is tapped on the home screen. The
 * HiddenObjects model holds the available items, the current set and a history of recent ids.
 * Tests drive it either by tapping objects in the scene or by dispatching the game's events
 * straight onto its context. The configuration is changed in memory between dispatches to set item
 * counts, history length, unlocked rooms and draw weights. UserState is then read to check
 * collected items, room upgrades and what a restart reloads from saved preferences.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static GameHost;

public class HouseTests
{
    /// <summary>
    /// Each test starts with no saved preferences, so collections begin empty and item sets come
    /// only from the configuration.
    /// </summary>
    private static HiddenObjects EnterHouse()
    {
        FirstStart();
        Do("tap Home OnHouse");
        return Model<HiddenObjects>();
    }

    [Fact]
    public void FoundItemsAreCollectedSavedAndKeptAfterRestart()
    {
        var ho = EnterHouse();
        // At a first start with all rooms unlocked, every configured item is available and a set
        // holds three to five of them.
        Assert.Equal(Model<Configuration>().hiddenObject.items.Count, ho.availableItems.Count);
        Assert.InRange(ho.currentItems.Count, 3, 5);
        var first = ho.currentItem;
        Assert.Equal(first.id, Text("CurrentItem"));

        // A wrong tap leaves both the current item and the collections unchanged.
        Do("tap HiddenObject OnItemTapped wrong");
        Assert.Same(first, ho.currentItem);
        Assert.Empty(Model<UserState>().collections);

        Do("tap HiddenObject OnItemTapped " + first.id);
        // A right tap files the item under its room's collection and saves user state straight
        // away, so the preferences already hold the id.
        Assert.Contains(first.id, Model<UserState>().collections.Single(c => c.id == first.roomId).collectedItems);
        Assert.Contains(first.id, PlayerPrefs.GetString("user_state"));
        // Once the first item is collected, the next item in the set becomes current and its id is
        // shown.
        Assert.Equal(ho.currentItems[0].id, Text("CurrentItem"));

        while (ho.currentItems.Count > 1) Do("tap HiddenObject OnItemTapped " + ho.currentItem.id);
        // Collecting the last item of a set starts a new set, and none of its items are in the
        // history of recent ids.
        var last = ho.currentItem.id;
        Do("tap HiddenObject OnItemTapped " + last);
        Assert.NotEmpty(ho.currentItems);
        Assert.DoesNotContain(ho.currentItems, i => ho.itemHistory.Contains(i.id));
        Assert.Equal(ho.currentItem.id, Text("CurrentItem"));

        // A set may complete a room's collection, which upgrades it and empties its items: compare whole collections.
        string Collections() { return string.Join(";", Model<UserState>().collections.Select(c => c.id + c.upgradeLevel + string.Join(",", c.collectedItems))); }
        // The room is found through the configured room id of the last item collected.
        var lastRoom = Model<UserState>().collections.Single(c => c.id == Model<Configuration>().hiddenObject.items[last].roomId);
        Assert.True(lastRoom.collectedItems.Contains(last) || lastRoom.upgradeLevel > 0);
        var saved = Collections();
        Restart();
        Assert.Equal(saved, Collections());
    }

    [Fact]
    public void NewSetsTakeUnlockedItemsOutsideTheHistoryInTheConfiguredCount()
    {
        var ho = EnterHouse();
        var config = Model<Configuration>().hiddenObject;
        // Locking the kitchen and dispatching the set-up event again removes exactly that room's
        // items from the available list.
        config.rooms["kitchen"].unlocked = false;
        Dispatch(EventId.HO_SET_UP_AVAILABLE_ITEMS);
        Assert.Equal(config.items.Count - config.collections["kitchen"].Count, ho.availableItems.Count);
        Assert.DoesNotContain(ho.availableItems, i => i.roomId == "kitchen");

        ho.itemHistory.Clear();
        // Putting every bedroom id into the history keeps bedroom items out of new sets, as well
        // as the locked kitchen's items.
        ho.itemHistory.AddRange(config.collections["bedroom"]);
        // Across 300 draws the set sizes seen must be exactly 3, 4 and 5, and no set may hold the
        // same item twice.
        var counts = Enumerable.Range(0, 300).Select(_ =>
        {
            Dispatch(EventId.HO_INITIALIZE_NEW_ITEM_SET);
            Assert.All(ho.currentItems, i => Assert.True(i.roomId != "kitchen" && i.roomId != "bedroom", i.id));
            Assert.Equal(ho.currentItems.Count, ho.currentItems.Distinct().Count());
            return ho.currentItems.Count;
        }).Distinct().OrderBy(c => c);
        Assert.Equal(new[] { 3, 4, 5 }, counts);

        // Even with every available id in the history, a new set still gets three to five items
        // rather than none.
        ho.itemHistory.AddRange(ho.availableItems.Select(i => i.id));
        Dispatch(EventId.HO_INITIALIZE_NEW_ITEM_SET);
        Assert.InRange(ho.currentItems.Count, 3, 5);
    }

    [Fact]
    public void UpgradedRoomsItemsAreDrawnMoreOften()
    {
        var ho = EnterHouse();
        var config = Model<Configuration>().hiddenObject;
        // With these bounds every set holds exactly one item, which Single below requires. A
        // history length of 0 lets the same item be drawn again and again.
        config.amountItemsSpawnMin = 1;
        config.amountItemsSpawnMax = 2;
        config.itemHistoryLength = 0;
        ho.itemHistory.Clear();
        // Giving the kitchen upgrade level 3 makes its items weigh more in each draw.
        Model<UserState>().collections.Add(new UserState.Collection { id = "kitchen", upgradeLevel = 3 });

        double KitchenShare()
        {
            // The kitchen share is the number of kitchen draws over 3000 dispatches, checked
            // against a range around the expected ratio.
            int n = 3000, kitchen = 0;
            for (int i = 0; i < n; i++)
            {
                Dispatch(EventId.HO_INITIALIZE_NEW_ITEM_SET);
                if (ho.currentItems.Single().roomId == "kitchen") kitchen++;
            }
            return (double)kitchen / n;
        }

        // 4 kitchen items weigh 80 each against 16 others at 10: 320 / 480.
        Assert.InRange(KitchenShare(), 0.60, 0.73);
        // A table shorter than the level: its last weight, 20: 80 / 240.
        config.drawProbabilities = new System.Collections.Generic.List<int> { 10, 20 };
        Assert.InRange(KitchenShare(), 0.27, 0.40);

        // Later picks of a set are weighed among the items left: after the pan, teddy and lamp are even.
        config.amountItemsSpawnMin = 2;
        config.amountItemsSpawnMax = 3;
        // Only three items are left. The loop counts the second pick whenever the pan came first.
        // Even counts for the teddy and the lamp show that the pan's weight drops out once it is
        // taken.
        ho.availableItems.RemoveAll(item => item.id != "kitchen_pan" && item.id != "bedroom_teddy" && item.id != "livingroom_lamp");
        int teddy = 0, lamp = 0;
        for (int i = 0; i < 2000; i++)
        {
            Dispatch(EventId.HO_INITIALIZE_NEW_ITEM_SET);
            if (ho.currentItems[0].id == "kitchen_pan")
            {
                if (ho.currentItems[1].id == "bedroom_teddy") teddy++; else lamp++;
            }
        }
        Assert.InRange((double)teddy / (teddy + lamp), 0.4, 0.6);
    }

    [Fact]
    public void CompletedRoomsUpgradeUpToLevelThreeAndStartEmpty()
    {
        var ho = EnterHouse();
        var config = Model<Configuration>().hiddenObject;
        // Four rounds each collect every kitchen item. A completed room goes up one level to at
        // most three and empties its collected items, so after the fourth round it is still at
        // three.
        for (int round = 1; round <= 4; round++)
        {
            foreach (var id in config.collections["kitchen"])
            {
                // Setting the current item directly and dispatching the collect event skips the
                // taps.
                ho.currentItem = config.items[id];
                Dispatch(EventId.HO_COLLECT_CURRENT_ITEM);
            }
            var collection = Model<UserState>().collections.Single(c => c.id == "kitchen");
            Assert.Equal(Mathf.Min(round, UserState.Collection.UPGRADE_LEVEL_THREE), collection.upgradeLevel);
            Assert.Empty(collection.collectedItems);
        }
        Restart();
        // The upgrade level survives a restart through the saved user state.
        Assert.Equal(3, Model<UserState>().GetCollectionUpgradeLevel("kitchen"));
    }

    [Fact]
    public void HistoryDropsTheOldestIdsAndKeepsNoneAtLengthZero()
    {
        var ho = EnterHouse();
        var config = Model<Configuration>().hiddenObject;
        // With a length of 3, collecting five ids keeps the last three in order, and the oldest
        // two are dropped.
        config.itemHistoryLength = 3;
        ho.itemHistory.Clear();
        var ids = new[] { "kitchen_pan", "kitchen_cup", "bedroom_ball", "livingroom_lamp", "dock_rope" };
        void Collect(string id)
        {
            ho.currentItem = config.items[id];
            Dispatch(EventId.HO_COLLECT_CURRENT_ITEM);
        }
        foreach (var id in ids) Collect(id);
        Assert.Equal(ids.Skip(2), ho.itemHistory);

        // Length 0 empties the history on the next collect instead of only capping its size.
        config.itemHistoryLength = 0;
        Collect("kitchen_spoon");
        Assert.Empty(ho.itemHistory);
    }
}
