/*
 * Checks models and config parsers without starting the game. It covers UserState through a JSON
 * round trip and its collection helpers, the back-button action stack in UIState, and the
 * configuration read from the shipped config files. The round trip copies into a fresh UserState
 * through Update, so each field has to survive both the mapper and Update.
 */
using System.Collections.Generic;
using System.Linq;
using LitJson;
using Xunit;

public class ModelTests
{
    [Fact]
    public void UserStateRoundTripsThroughJsonWithCollectionsUniformAndPurchases()
    {
        var saved = new UserState { language = "de", uniform = CharacterUniformId.American, sessions = 4, enableVideoAds = false };
        saved.AddItemToCollection("kitchen_pan", "kitchen");
        saved.collections[0].upgradeLevel = 2;
        saved.purchases.vehicles.Add("Boat");

        var loaded = new UserState();
        // Serializing and then parsing gives a separate object, and Update moves its values onto
        // an existing instance.
        loaded.Update(JsonMapper.ToObject<UserState>(JsonMapper.ToJson(saved)));

        Assert.Equal("de", loaded.language);
        Assert.Equal(CharacterUniformId.American, loaded.uniform);
        Assert.Equal(4, loaded.sessions);
        Assert.False(loaded.enableVideoAds);
        Assert.Equal(new[] { "kitchen_pan" }, loaded.collections.Single(c => c.id == "kitchen").collectedItems);
        Assert.Equal(2, loaded.GetCollectionUpgradeLevel("kitchen"));
        // Only the boat was bought, yet both truck and boat count as unlocked, truck first, and
        // buying all vehicles is still false.
        Assert.Equal(new[] { MissionVehicleId.Truck, MissionVehicleId.Boat }, loaded.GetUnlockedVehicles());
        Assert.False(loaded.purchases.HasBoughtAllVehicles());
    }

    [Fact]
    public void AddItemToCollectionCreatesTheCollectionWhenNewAndAddsAnItemOnce()
    {
        var user = new UserState();
        // Adding the same id twice keeps only one copy. A new room's collection is created at
        // level 0, and a room with no collection also reports 0.
        user.AddItemToCollection("dock_rope", "dock");
        user.AddItemToCollection("dock_rope", "dock");
        user.AddItemToCollection("dock_anchor", "dock");

        Assert.Equal(new[] { "dock_rope", "dock_anchor" }, user.collections.Single().collectedItems);
        Assert.Equal(0, user.GetCollectionUpgradeLevel("dock"));
        Assert.Equal(0, user.GetCollectionUpgradeLevel("kitchen"));
    }

    [Fact]
    public void BackActionsAnswerNewestFirstReplaceTheSameIdAndAreRemovedById()
    {
        var uiState = new UIState();
        var pressed = new List<string>();
        uiState.AddBackButtonAction("parentarea", () => pressed.Add("parentarea"));
        uiState.AddBackButtonAction("moreapps", () => pressed.Add("moreapps"));
        // Popping returns the newest action without removing it. Trace: after the first pop runs
        // moreapps, adding parentarea again replaces the old entry and makes it newest, so the
        // next pop runs "parentarea again". Removing parentarea leaves moreapps for the third pop.
        // Once both are removed, the pop still returns something callable that adds nothing, so
        // exactly three presses are recorded.
        uiState.PopBackButtonAction()();
        uiState.AddBackButtonAction("parentarea", () => pressed.Add("parentarea again"));
        uiState.PopBackButtonAction()();
        uiState.RemoveBackButtonAction("parentarea");
        uiState.PopBackButtonAction()();
        uiState.RemoveBackButtonAction("moreapps");
        uiState.PopBackButtonAction()();

        Assert.Equal(new[] { "moreapps", "parentarea again", "moreapps" }, pressed);
    }

    [Fact]
    public void ConfigParsersReadTheShippedConfig()
    {
        var configService = new ConfigService();
        configService.LoadConfigFiles();
        var hiddenObject = Configuration.HiddenObject.FromConfigService(configService);
        var mission = Configuration.Mission.FromConfigService(configService);
        var purchases = Configuration.Purchase.FromConfigService(configService);

        // Subset checks that the three named rooms are among the configured rooms.
        Assert.Subset(hiddenObject.rooms.Keys.ToHashSet(), new HashSet<string> { "workshop", "helipad", "dock" });
        // Every item appears in its own room's collection, and the sizes of all collections add up
        // to the item count.
        Assert.All(hiddenObject.items.Values, item => Assert.Contains(item.id, hiddenObject.collections[item.roomId]));
        Assert.Equal(hiddenObject.items.Count, hiddenObject.collections.Values.Sum(items => items.Count));
        // There is one draw weight for each upgrade level from 0 to 3, four in all.
        Assert.Equal(UserState.Collection.UPGRADE_LEVEL_THREE + 1, hiddenObject.drawProbabilities.Count);
        Assert.True(hiddenObject.amountItemsSpawnMin < hiddenObject.amountItemsSpawnMax);
        Assert.Equal(new[] { SceneNames.MISSION_TRUCK_CITY, SceneNames.MISSION_TRUCK_COUNTRYSIDE, SceneNames.MISSION_TRUCK_FOREST },
            mission.idMissionSceneMap.Values.Where(scene => scene.vehicle == MissionVehicleId.Truck).Select(scene => scene.name).OrderBy(name => name));
        // Every mission that a package suggests must be a configured mission id.
        Assert.All(purchases.packages, package => Assert.All(package.suggestedMissions, id => Assert.Contains(id, mission.idMissionSceneMap.Keys)));
    }
}
