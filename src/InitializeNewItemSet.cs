/*
 * Draws a new set of items to find, without replacement, from the available items that are not in
 * the history. Each item is weighted by the configured draw probability for its room's upgrade
 * level. Picks are made against running weight totals, which are updated after each draw.
 */
using System.Collections.Generic;
using DorteTro.Shared.Extensions;
using UnityEngine;

public class InitializeNewItemSet : strange.extensions.command.impl.EventCommand
{
    [Inject]
    public HiddenObjects hiddenObjects { get; set; }

    [Inject]
    public UserState userState { get; set; }

    [Inject]
    public Configuration configuration { get; set; }

    public override void Execute()
    {
        Debug.Log("[InitializeNewItemSet::Execute] Initializing new item set");

        // clear current items
        hiddenObjects.currentItems.Clear();

        // generate list of items for user to find
        var remainingItems = new List<HiddenObjects.Item>(hiddenObjects.availableItems.FindAll(obj => !hiddenObjects.itemHistory.Contains(obj.id)));

        // failed to filter items with history, just use every available one?
        if (remainingItems.Count == 0)
        {
            Debug.LogError("[InitializeNewItemSet::Execute] Failed to filter items with history. Using all items instead.");
            remainingItems = new List<HiddenObjects.Item>(hiddenObjects.availableItems);
        }

        // -> we need to know which room the item belongs to <-
        var drawProbabilities = this.configuration.hiddenObject.drawProbabilities;

        var probabilitiesSum = 0;
        var cummulatedProbabilities = new List<int>();
        var itemWeights = new List<int>();

        foreach(var item in remainingItems) {

            var roomUpgradeLevel = this.userState.GetCollectionUpgradeLevel(item.roomId);
            // do not exceed weighting definition length
            roomUpgradeLevel = Mathf.Min(roomUpgradeLevel, drawProbabilities.Count - 1);

            // Levels past the end use the last entry: with three probabilities, level 5 reads
            // index 2.
            var weight = drawProbabilities[roomUpgradeLevel];

            itemWeights.Add(weight);

            probabilitiesSum += weight;
            // cummulatedProbabilities holds running totals, so weights 3, 1, 2 give 3, 4, 6 with a
            // sum of 6.
            cummulatedProbabilities.Add(probabilitiesSum);
        }

        // determine amount of items, then select them randomly
        var amount = Random.Range(this.configuration.hiddenObject.amountItemsSpawnMin, this.configuration.hiddenObject.amountItemsSpawnMax);

        var rng = new System.Random();
        // The count check ends the loop early when fewer items remain than were requested.
        for (var i = 0; i < amount && remainingItems.Count > 0; i++)
        {
            // Next(sum) yields 0 to sum minus 1, and the first running total above it marks the
            // pick. With totals 3, 4, 6, a value of 3 selects index 1.
            var rnd = rng.Next(probabilitiesSum);
            
            var selectedItemCummulatedWeightedProbability = cummulatedProbabilities.FindIndex(obj => obj > rnd);

            hiddenObjects.currentItems.Add(remainingItems[selectedItemCummulatedWeightedProbability]);
            probabilitiesSum -= itemWeights[selectedItemCummulatedWeightedProbability];
            // The running totals after the pick no longer include its weight.
            for (var j = selectedItemCummulatedWeightedProbability + 1; j < cummulatedProbabilities.Count; j++)
            {
                cummulatedProbabilities[j] -= itemWeights[selectedItemCummulatedWeightedProbability];
            }

            // All three lists are trimmed at the same index so they stay aligned. After index 1 is
            // taken from weights 3, 1, 2, the totals become 3, 5 and the sum becomes 5.
            remainingItems.RemoveAt(selectedItemCummulatedWeightedProbability);
            cummulatedProbabilities.RemoveAt(selectedItemCummulatedWeightedProbability);
            itemWeights.RemoveAt(selectedItemCummulatedWeightedProbability);
        }
    }
}
