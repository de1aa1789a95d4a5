/*
 * Creates single scene components through Make, setting them up before they run, then advances
 * simulated time with wait commands and checks what each component visibly does. Timed checks
 * place one wait just before and one just after the allowed range, so they pass for any value
 * inside it. Screen size is changed only inside one test and put back before its assert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameHost;

public class ScenePartTests
{
    [Fact]
    public void WeatherIsRainFogBothOrSunnyAndWavesStayWithinTheirAmplitude()
    {
        FirstStart();
        var weathers = new HashSet<(bool, bool)>();
        for (int i = 0; i < 200; i++)
        {
            var weather = Make<RandomWeather>(w => { w.rain = new GameObject("Rain"); w.fog = new GameObject("Fog"); });
            weathers.Add((weather.rain.activeSelf, weather.fog.activeSelf));
        }
        // Two hundred random draws must produce all four rain and fog combinations, including
        // neither, so every weather outcome can occur.
        Assert.Equal(4, weathers.Count);

        var wave = Make<WaveMover>(w => { w.amplitudeY = 2f; w.transform.localPosition = new Vector3(0f, 5f, 0f); });
        var heights = new List<float>();
        for (int i = 0; i < 400; i++)
        {
            Do("wait 0.02");
            heights.Add(wave.transform.localPosition.y);
        }
        // The wave starts at y 5 with amplitudeY 2, and eight simulated seconds must reach about 4
        // and about 6. So it swings one unit either side of its start, a full height of 2.
        Assert.InRange(heights.Min(), 3.99f, 4.1f);
        Assert.InRange(heights.Max(), 5.9f, 6.01f);
    }

    [Fact]
    public void ParticlesPlayAtStartThenToggleAndASwitchComesOnOnlyAfterItsDelay()
    {
        FirstStart();
        var particles = Make<ToggleParticleSystem>(p => { p.gameObject.AddComponent<ParticleSystem>(); p.active = true; });
        // One frame lets the component start, and it plays the particles because active was set.
        Do("wait 0.02");
        Assert.True(particles.GetComponent<ParticleSystem>().isPlaying);
        particles.Toggle();
        Assert.False(particles.GetComponent<ParticleSystem>().isPlaying);
        particles.Toggle();
        Assert.True(particles.GetComponent<ParticleSystem>().isPlaying);

        var delayed = Make<DelayedSwitchOn>(d => { d.target = new GameObject("Target"); d.durationMin = 0.3f; d.durationMax = 0.4f; });
        // The delay falls between 0.3 and 0.4 seconds, so checking at 0.25 and again at 0.45 holds
        // for any value drawn.
        Do("wait 0.25");
        Assert.False(delayed.target.activeSelf);
        Do("wait 0.2");
        Assert.True(delayed.target.activeSelf);
    }

    [Fact]
    public void SliderMovesTheMaskToTheValueAndACanvasGroupFadesOverItsDurationThenCallsBack()
    {
        FirstStart();
        var slider = Make<SimpleSlider>(s => { s.mask = new GameObject("Mask"); s.barHeight = 100f; s.max = 2f; });
        Do("wait 0.02");
        slider.val = 0.5f;
        Do("wait 0.6");
        // Value 0.5 over max 2 is a quarter of the range, so after the wait the mask sits at -100
        // * (1 - 0.25) = -75.
        Assert.Equal(-75f, slider.mask.transform.localPosition.y, 3);
        slider.min = 1f;
        slider.max = 5f;
        slider.val = 2f;
        Do("wait 0.6");
        // Min is subtracted first: (2 - 1) / (5 - 1) is again 0.25, so the position is unchanged.
        Assert.Equal(-75f, slider.mask.transform.localPosition.y, 3);

        var group = Make<FadeableCanvasGroup>(g => g.gameObject.AddComponent<CanvasGroup>());
        int calls = 0;
        group.FadeOut(() => calls++);
        Do("wait 0.25");
        // About half the alpha is gone at 0.25 seconds, roughly half of the fade, and the callback
        // waits until the fade ends.
        Assert.InRange(group.GetComponent<CanvasGroup>().alpha, 0.4f, 0.6f);
        Assert.Equal(0, calls);
        Do("wait 0.3");
        Assert.Equal(0f, group.GetComponent<CanvasGroup>().alpha);
        Assert.Equal(1, calls);
    }

    [Theory]
    [InlineData(SceneryElementSpawner.Direction.Left, -17f)]
    [InlineData(SceneryElementSpawner.Direction.Right, 17f)]
    public void FinishedSceneryPutsTheProtectedElementAgainstTheSceneryLeftBehind(SceneryElementSpawner.Direction direction, float x)
    {
        FirstStart();
        var prefab = Make<SceneryElement>(e => e.width = 10f);
        var spawner = Make<SceneryElementSpawner>(s => { s.direction = direction; s.shiftDistance = 15f; s.positionAnchor = s.transform; s.prefabs = new[] { prefab.gameObject }; });
        var hotspot = Make<SceneryElement>(e => e.width = 4f);
        spawner.FinishWith(hotspot);
        // Widths 10 and 4 with a shift of 15 give the same distance on either side, so only the
        // sign follows the direction.
        Assert.Equal(x, hotspot.transform.position.x);
    }

    [Theory]
    [InlineData(1024, 768, 1.333f)]
    [InlineData(1920, 1080, 1f)]
    public void WidthScalerGivesTheCameraFactorOfTheScreen(int width, int height, float factor)
    {
        FirstStart();
        Screen.width = width;
        Screen.height = height;
        var scaler = Make<AspectRatioWidthScaler>();
        // The factor is 16:9 divided by the screen's ratio: 1.778 / 1.333 = 1.333 for 1024x768,
        // and 1 for 1920x1080.
        scaler.UpdateCameraSizeScaleFactor();
        // The screen size is put back before the assert, so a failure cannot leave the odd size
        // for later tests.
        Screen.width = 1920;
        Screen.height = 1080;
        Assert.Equal(factor, scaler.cameraSizeScaleFactor, 3);
    }

    [Fact]
    public void CyclingControllersAdvanceAndWrapAround()
    {
        FirstStart();
        var spine = Make<CycleThroughSpineAnimationsController>(c =>
        {
            c.animationIds = new[] { "idle", "walk", "run" };
            c.skeletonAnimation = c.gameObject.AddComponent<SkeletonAnimation>();
        });
        var played = new List<string>();
        for (int i = 0; i < 3; i++)
        {
            // The first call moves from idle to walk, so the controller starts on the first id,
            // and the third call wraps back to idle.
            spine.NextState();
            played.Add(spine.skeletonAnimation.state.GetCurrent(0).Animation.Name);
        }
        Assert.Equal(new[] { "walk", "run", "idle" }, played);

        var audio = Make<CycleThroughAudioLoopsController>(c => c.audioLoops = new[] { AudioId.TruckAccelerate, AudioId.BoatDriveFast });
        // Starting plays the first loop. Each NextState stops the current loop before playing the
        // next one and wraps after the last.
        Do("wait 0.05");
        Assert.True(Playing(AudioId.TruckAccelerate));
        audio.NextState();
        Assert.False(Playing(AudioId.TruckAccelerate));
        Assert.True(Playing(AudioId.BoatDriveFast));
        audio.NextState();
        Assert.True(Playing(AudioId.TruckAccelerate));
        Assert.False(Playing(AudioId.BoatDriveFast));
    }

    [Fact]
    public void PlatformSwitchShowsTheAndroidPartsAndHidesTheIOSOnes()
    {
        FirstStart();
        var platformSwitch = Make<AndroidIOSSwitch>(s =>
        {
            s.androidOnly = new[] { new GameObject("PlayStoreBadge") };
            s.androidOnly[0].SetActive(false);
            s.iOSOnly = new[] { new GameObject("AppStoreBadge") };
        });
        // After start, the Android part is on even though it was created inactive, and the iOS
        // part is off.
        Do("wait 0.02");
        Assert.True(platformSwitch.androidOnly[0].activeSelf);
        Assert.False(platformSwitch.iOSOnly[0].activeSelf);
    }

    [Fact]
    public void CollectionItemDimsWhenInactiveAndIsCheckedAndHighlightedWhenActive()
    {
        FirstStart();
        var item = Make<CollectionItem>(c =>
        {
            c.gameObject.AddComponent<Toggle>();
            c.highlightAnimation = c.gameObject.AddComponent<DOTweenAnimation>();
            c.particles = new GameObject("Particles");
            c.particles.AddComponent<ParticleSystem>();
        });
        Do("wait 0.02");
        Assert.False(item.particles.activeSelf);
        var toggle = item.GetComponent<Toggle>();

        // An inactive item is unchecked, cannot be used and is dimmed by a disabled alpha of 0.75.
        item.IsActive = false;
        Assert.False(toggle.isOn);
        Assert.False(toggle.interactable);
        Assert.Equal(0.75f, toggle.colors.disabledColor.a);

        item.IsActive = true;
        // Highlighting an active item checks it, moves it forward to z -10, plays its particles
        // and starts the scale_up tween, which is logged.
        item.Highlight();
        Assert.True(toggle.isOn);
        Assert.Equal(-10f, item.transform.position.z);
        Assert.True(item.particles.GetComponent<ParticleSystem>().isPlaying);
        Assert.Contains("play id=scale_up", Output);
    }

    [Theory]
    [InlineData(typeof(MoreAppsView))]
    [InlineData(typeof(TeamPageView))]
    public void PagesSlideInFromTheRightAndOutAgain(Type page)
    {
        FirstStart();
        var go = new GameObject(page.Name);
        go.transform.position = new Vector3(100f, 50f, 0f);
        // Dynamic lets one theory call Setup, Show and Hide on either view type.
        dynamic view = go.AddComponent(page);
        view.Setup();
        Assert.False(go.activeSelf);

        view.Show();
        Assert.True(go.activeSelf);
        // Show puts the page one screen width to the right of where it was, then slides it back
        // within 0.6 seconds.
        Assert.Equal(100f + Screen.width, go.transform.position.x);
        Do("wait 0.6");
        Assert.Equal(new Vector3(100f, 50f, 0f), go.transform.position);

        view.Hide();
        // The page stays active while it slides out and is turned off once the slide ends, left at
        // the offset position.
        Do("wait 0.25");
        Assert.True(go.activeSelf);
        Do("wait 0.3");
        Assert.False(go.activeSelf);
        Assert.Equal(100f + Screen.width, go.transform.position.x);
    }
}
