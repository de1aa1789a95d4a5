/*
 * Plays the truck mission through the host's tap, contact and wait commands, from the phone in the
 * house back to the house. Each test first reaches the mission by choosing the truck, and reads
 * the chosen scene from the Mission model so that its unloading can be checked later. Animations
 * are read by name from track 0 of each skeleton, the ladder by its z rotation, and engine events
 * from the captured console output.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Spine.Unity;
using UnityEngine;
using Xunit;
using static GameHost;

public class MissionTests
{
    /// <summary>
    /// The closing wait lets the mission scene load before the Mission model's selected scene is
    /// read.
    /// </summary>
    private static string ReachMission(string culture = "en-US")
    {
        FirstStart(culture);
        Do("tap Home OnHouse", "tap House OnPhone", "tap SelectVehicle SelectVehicle Truck", "wait 1");
        return Model<Mission>().selectedScene.name;
    }

    private static SkeletonAnimation Spine(string name) { return Engine.AllObjects.First(o => o.name == name).GetComponent<SkeletonAnimation>(); }
    private static string Anim(string name) { return Spine(name).state.GetCurrent(0).Animation.Name; }
    private static string Anim(CatMissionStaffController c) { return c.spineCharacterController.skeletonAnimation.state.GetCurrent(0).Animation.Name; }
    private static float Ladder() { return Engine.AllObjects.First(o => o.name == "FixedLadder").transform.eulerAngles.z; }

    [Theory]
    [InlineData("en-US", "american-us", AudioId.TruckReverseAlarmUS)]
    [InlineData("de-DE", "european-eu", AudioId.TruckReverseAlarmEU)]
    public void TruckMissionRunsFromTheDriveToTheRescueAndBackHome(string culture, string look, AudioId alarm)
    {
        var scene = ReachMission(culture);
        // Inactive children are included, so both staff copies are found even while they are
        // hidden.
        var copies = Engine.AllObjects.First(o => o.name == "Staff").GetComponentsInChildren<CatMissionStaffController>(true);
        Assert.Equal(2, copies.Length);
        // The culture chooses the look: US English gives the American-US skins and German gives
        // the European-EU skins, for the crew and the truck alike.
        Assert.All(copies.Select(c => c.spineCharacterController.skeletonAnimation).Append(Spine("StaffLeadCharacter")).Append(Spine("BossCharacter")),
            s => Assert.Equal("crew-" + look, s.skeleton.Skin.Name));
        Assert.Equal("truck-" + look, Spine("Truck").skeleton.Skin.Name);
        Assert.StartsWith("scared", Anim("CatContainer"));
        Assert.Equal("drive-regular", Anim("Truck"));

        Do("tap TruckTouch OnTouch");
        Assert.Equal("drive-fast", Anim("Truck"));
        Assert.True(Playing(alarm));
        Do("tap TruckTouch OnTouchReleased");
        Assert.Equal("drive-regular", Anim("Truck"));
        Assert.False(Playing());

        // Running a wheel through the puddle spawns a splash clone and logs the effect. The clone
        // is gone 1.6 seconds later.
        Do("contact Puddle WheelFront");
        Assert.True(Active("Splash(Clone)"));
        Assert.Contains("PlayEffect] id=TruckPuddleWet", Output);
        Do("wait 1.6");
        Assert.False(Active("Splash(Clone)"));

        Do("wait 3");
        var location = Engine.AllObjects.First(o => o.name == "Location").transform.position.x;
        // After 3 more seconds, an inactive scenery object must sit exactly at the location's x.
        Assert.Contains(Engine.AllObjects, o => o.name.StartsWith("Scenery") && !o.activeSelf && o.transform.position.x == location);

        Do("contact Location WheelFront");
        // The output must show the hard stop before the boss hops off, in that order.
        Assert.Matches(new Regex("Truck animation=stop-hard.*Truck animation=hop-off-boss", RegexOptions.Singleline), Output);
        Do("wait 3");
        Assert.Equal("walk", Anim("BossCharacter"));
        Assert.All(copies, c => Assert.Equal("run", Anim(c)));

        // Holding the location touch for 3.1 seconds leaves the ladder at about -10 degrees.
        Do("tap LocationTouch OnTouch", "wait 3.1");
        Assert.InRange(Ladder(), -10.1f, -9.8f);
        Do("wait 5");
        Assert.Equal("lure-level", Anim("StaffLeadCharacter"));
        Assert.All(copies, c => Assert.Contains(Anim(c), new[] { "idle", "idle-special", "lure-up" }));
        // A second tap on the location makes the cat jump.
        Do("tap LocationTouch OnTouch", "wait 0.1");
        Assert.Equal("jump", Anim("CatContainer"));
        Do("wait 7");
        Assert.Equal("cheer", Anim("BossCharacter"));
        Assert.True(Active("FinishedContent"));
        Assert.True(Playing(AudioId.KidsCheer));

        // Continuing once the celebration has started unloads the mission scene, loads the house
        // and stops all audio.
        Do("wait 4", "tap FinishedMission OnContinue", "wait 1");
        Assert.False(Playing());
        Assert.Contains(SceneNames.House, Engine.loadedScenes);
        Assert.DoesNotContain(scene, Engine.loadedScenes);
    }

    [Fact]
    public void LadderRisesOnlyWhileHeldInProportionToTheMissionDuration()
    {
        ReachMission();
        Do("contact Location WheelFront", "wait 2", "tap LocationTouch OnTouch", "wait 1.5");
        // Holding for 1.5 seconds turns the ladder by about -5 degrees, and it keeps that angle
        // while released. Holding for 0.75 seconds more adds about -2.5 degrees.
        Assert.InRange(Ladder(), -5.2f, -4.8f);
        Do("tap LocationTouch OnTouchReleased", "wait 1");
        Assert.InRange(Ladder(), -5.2f, -4.8f);
        Do("tap LocationTouch OnTouch", "wait 0.75");
        Assert.InRange(Ladder(), -7.8f, -7.3f);
        // The lead staff member appears only after a further second of holding, and at that point
        // the location touch is turned off.
        Assert.False(Active("StaffLeadCharacter"));
        Do("wait 1");
        Assert.True(Active("StaffLeadCharacter"));
        Assert.False(Active("LocationTouch"));
    }

    [Fact]
    public void ContinueIsInertForFourSecondsAndTheCelebrationEndsByItselfAfterFifteen()
    {
        var scene = ReachMission();
        Do("tap TruckTouch OnTouch");
        Dispatch(EventId.MISSION_FINISHED);
        // Taps on continue at 0 and at 3.8 seconds after the finish are both ignored: the mission
        // scene stays loaded and audio keeps playing.
        Do("tap FinishedMission OnContinue", "wait 3.8", "tap FinishedMission OnContinue", "wait 1");
        Assert.Contains(scene, Engine.loadedScenes);
        Assert.True(Playing());

        // Without a working tap, the scene is still loaded at 14.3 seconds after the finish and
        // gone at 15.8 seconds, when the house is back and audio has stopped.
        Do("wait 9.5");
        Assert.Contains(scene, Engine.loadedScenes);
        Do("wait 1.5");
        Assert.False(Playing());
        Assert.Contains(SceneNames.House, Engine.loadedScenes);
        Assert.DoesNotContain(scene, Engine.loadedScenes);
    }
}
