/*
 * Drives the boat mission controller directly, with no scene around it. A helper builds the
 * controller with its editor-set fields filled in, then each test calls its touch, speed, arrival
 * or skin methods and advances time through the host's wait commands. The controller acts on wheel
 * joints, a camera follower, a wave mover, water particles and two animated skeletons, so the
 * asserts read those objects back. Each test begins with FirstStart, so the audio service and
 * preferences start fresh.
 */
using Spine.Unity;
using UnityEngine;
using Xunit;
using static GameHost;

public class BoatTests
{
    private static MissionBoatController Boat()
    {
        // Make keeps the object inactive while these fields are set, so the controller wakes with
        // them already in place. The first test relies on waking to activate the touch trigger,
        // disable the wave mover and put the camera at the slow offset.
        return Make<MissionBoatController>(boat =>
        {
            boat.wheelJoints = new[] { Joint(boat), Joint(boat) };
            boat.objectFollower = new GameObject("Camera").AddComponent<ObjectFollower>();
            boat.waveMover = new GameObject("Wave").AddComponent<WaveMover>();
            boat.waterParticles = new[] { new GameObject("Water").AddComponent<ParticleSystem>(), new GameObject("Spray").AddComponent<ParticleSystem>() };
            boat.driverSkeletonAnimation = new GameObject("Driver").AddComponent<SkeletonAnimation>();
            boat.alarmLightSkeletonAnimation = new GameObject("AlarmLight").AddComponent<SkeletonAnimation>();
            boat.baseSkinId = "boat-driver";
            boat.touchTrigger = new GameObject("BoatTouch");
            // The trigger starts inactive so that a test can show waking turns it on.
            boat.touchTrigger.SetActive(false);
            // The particles are playing before the controller wakes so that the arrival test can
            // show they get stopped.
            foreach (var water in boat.waterParticles) water.Play();
        });
    }

    private static WheelJoint2D Joint(MissionBoatController boat)
    {
        var joint = boat.gameObject.AddComponent<WheelJoint2D>();
        // Both joints start at the slow speed, which is also the value the release test expects
        // them to return to.
        joint.motor = new JointMotor2D { motorSpeed = boat.slowSpeed };
        return joint;
    }

    /// <summary>
    /// Reads the name of the animation on track 0 of the alarm light; the asserts expect "on" or
    /// "off".
    /// </summary>
    private static string Light(MissionBoatController boat) { return boat.alarmLightSkeletonAnimation.state.GetCurrent(0).Animation.Name; }

    /// <summary>
    /// The culture given at start picks the alarm clip: US English gets the US alarm and German
    /// gets the EU alarm.
    /// </summary>
    [Theory]
    [InlineData("en-US", AudioId.Missions_Boat_USAlarm)]
    [InlineData("de-DE", AudioId.Missions_Boat_EUAlarm)]
    public void BoatSpeedsUpWithTheAlarmWhileTouchedAndSlowsDownWhenReleased(string culture, AudioId alarm)
    {
        FirstStart(culture);
        var boat = Boat();
        Assert.True(boat.touchTrigger.activeSelf);
        Assert.False(boat.waveMover.enabled);
        Assert.Equal(boat.cameraOffsetSlow, boat.objectFollower.offset.x);

        boat.OnTouch();
        // The speed change gets 1.6 seconds to finish before the joints are checked. The camera
        // offset gets a further 1.5 seconds and is compared only to three decimal places.
        Do("wait 1.6");
        Assert.All(boat.wheelJoints, joint => Assert.Equal(boat.fastSpeed, joint.motor.motorSpeed));
        Assert.Equal("on", Light(boat));
        Assert.True(Playing(alarm));
        Assert.True(Playing(AudioId.BoatDriveFast));
        Do("wait 1.5");
        Assert.Equal(boat.cameraOffsetFast, boat.objectFollower.offset.x, 3);

        boat.OnTouchReleased();
        Do("wait 1.6");
        Assert.All(boat.wheelJoints, joint => Assert.Equal(boat.slowSpeed, joint.motor.motorSpeed));
        Assert.Equal("off", Light(boat));
        // Playing with no id checks that no audio source of any clip is still playing after
        // release, so both the alarm and the drive loop must stop.
        Assert.False(Playing());
    }

    [Fact]
    public void BoatStopsSlowlyAndStartsTheWavesThenStopsTheWaterOnArrival()
    {
        FirstStart();
        var boat = Boat();
        boat.SetSpeed(MissionBoatController.Speed.Zero);
        // After 3.1 seconds the boat is still braking: the first joint's speed lies between the
        // slow speed and -1, so speeds here are negative. The full stop at zero is checked only
        // after 3 more seconds.
        Do("wait 3.1");
        Assert.True(boat.waveMover.enabled);
        // A nonzero y shows that the wave mover, now enabled, has already moved its transform.
        Assert.NotEqual(0f, boat.waveMover.transform.localPosition.y);
        Assert.Equal(boat.cameraOffsetZero, boat.objectFollower.offset.x, 3);
        Assert.InRange(boat.wheelJoints[0].motor.motorSpeed, boat.slowSpeed, -1f);
        Do("wait 3");
        Assert.All(boat.wheelJoints, joint => Assert.Equal(0f, joint.motor.motorSpeed));

        boat.OnArrivedAtMissionLocation();
        Assert.All(boat.waterParticles, water => Assert.False(water.isPlaying));
    }

    [Fact]
    public void BoatDriverWearsTheUniformAndRegionFacingTheOtherWay()
    {
        FirstStart();
        var boat = Boat();
        // The expected skin name joins the base skin id, the uniform in lower case and the region
        // with hyphens. FlipX being true shows the driver is turned the other way.
        boat.SetSkin(new CharacterSkinData { uniform = CharacterUniformId.European, region = "eu" });
        Assert.Equal("boat-driver-european-eu", boat.driverSkeletonAnimation.skeleton.Skin.Name);
        Assert.True(boat.driverSkeletonAnimation.skeleton.FlipX);
    }
}
