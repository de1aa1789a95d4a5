/*
 * Drives the game through GameHost from a first start to check how the phone picks and loads
 * missions. It covers which vehicles the house phone offers, how two settings skip that choice,
 * and how a scene is chosen from the asked vehicle, the recent scenes and the suggested scenes.
 * Select sets the mission model's next vehicle and dispatches the select-scene event directly, so
 * the selection rules are tested without tapping through the UI.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameHost;

public class PhoneTests
{
    private static Mission Select(MissionVehicleId vehicle = MissionVehicleId.None)
    {
        // The mission model is shared state: the vehicle is set before the dispatch so the
        // selection can read it, and the same object is returned so callers can read selectedScene
        // afterwards.
        var mission = Model<Mission>();
        mission.nextVehicle = vehicle;
        Dispatch(EventId.MISSION_SELECT_SCENE);
        return mission;
    }

    [Fact]
    public void PhoneOffersTheTruckAndTheChoiceLoadsATruckMission()
    {
        FirstStart();
        Do("tap Home OnHouse", "tap House OnPhone");
        Assert.True(Active("SelectVehicleContent"));
        Assert.True(Active("Truck"));
        Assert.False(Active("Helicopter") || Active("Boat"));

        // The helicopter is not offered, so tapping it must leave selectedScene null.
        Do("tap SelectVehicle SelectVehicle Helicopter");
        Assert.Null(Model<Mission>().selectedScene);

        // The wait gives the scene load time to finish before the test checks that the mission
        // scene replaced House.
        Do("tap SelectVehicle SelectVehicle Truck", "wait 1");
        var scene = Model<Mission>().selectedScene;
        Assert.Equal(MissionVehicleId.Truck, scene.vehicle);
        Assert.Contains(scene.name, Engine.loadedScenes);
        Assert.DoesNotContain(SceneNames.House, Engine.loadedScenes);
    }

    [Theory]
    [InlineData("OnSelectVehicleToggled")]
    [InlineData("OnVideoAdsToggled")]
    public void WithoutAChoiceToOfferThePhoneGoesStraightToAMission(string setting)
    {
        FirstStart();
        // Each row turns off one setting that is on at first start, and either one alone removes
        // the vehicle choice.
        Do("tap Home OnSettings", "tap Settings " + setting, "tap Settings OnBack", "tap Home OnHouse", "tap House OnPhone");
        Assert.False(Active("SelectVehicleContent"));
        Do("wait 1");
        Assert.Contains(Model<Mission>().selectedScene.name, Engine.loadedScenes);
        Assert.DoesNotContain(SceneNames.House, Engine.loadedScenes);
    }

    [Fact]
    public void RecentScenesComeBackOnlyAfterEveryCandidateWasUsed()
    {
        FirstStart();
        var all = Model<Configuration>().mission.idMissionSceneMap.Keys.OrderBy(k => k);
        for (int cycle = 0; cycle < 30; cycle++)
        {
            // Three selections per cycle must equal the full sorted id list. That only holds if
            // the configuration has three scenes and none repeats before all have been used.
            // Thirty cycles make a chance pass unlikely.
            var picked = Enumerable.Range(0, 3).Select(_ => Select().selectedScene.id).OrderBy(k => k);
            Assert.Equal(all, picked);
        }
    }

    [Fact]
    public void AskedVehicleLimitsTheChoiceAndABoatFindsNone()
    {
        FirstStart();
        Model<Configuration>().mission.idMissionSceneMap["heli"] =
            new Configuration.Mission.Scene { id = "heli", name = "Mission_Heli", unlocked = true, vehicle = MissionVehicleId.Helicopter };
        Assert.Equal("heli", Select(MissionVehicleId.Helicopter).selectedScene.id);
        // The asked vehicle is cleared after one selection, so it does not carry over to the next
        // one.
        Assert.Equal(MissionVehicleId.None, Model<Mission>().nextVehicle);
        for (int i = 0; i < 20; i++)
            Assert.Equal(MissionVehicleId.Truck, Select(MissionVehicleId.Truck).selectedScene.vehicle);

        var before = Model<Mission>().selectedScene;
        // No boat scene exists, so the previous selection stays the same object and exactly one
        // error is logged.
        Assert.Same(before, Select(MissionVehicleId.Boat).selectedScene);
        Assert.Contains("Unable to select scene", Assert.Single(errors));
    }

    [Fact]
    public void SuggestedSceneGoesFirstOnceWhenNoVehicleIsAsked()
    {
        FirstStart();
        var mission = Model<Mission>();
        mission.recentSceneIds.Add("truck_city");
        mission.suggestedSceneIds.Add("truck_city");
        // A suggestion is kept while a vehicle is asked. The next unasked selection then uses it
        // once, even though it is also recent, and after that it is gone and recency applies
        // again.
        Select(MissionVehicleId.Truck);
        Assert.Equal(new[] { "truck_city" }, mission.suggestedSceneIds);

        Assert.Equal("truck_city", Select().selectedScene.id);
        Assert.Empty(mission.suggestedSceneIds);
        Assert.NotEqual("truck_city", Select().selectedScene.id);
    }
}
