/*
 * Checks the settings screen and what survives a restart. Toggles and choices are written to the
 * saved user and applied at the next start, and a saved user's states show on the toggles.
 * Language and uniform choices stay separate, a repeated translation id takes its later text, and
 * reset wipes saved preferences and quits. Every restart goes through RestartFromDisk, so tests
 * see only data that reached disk.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests
{
    /// <summary>Starts again from what is saved on disk only, so unsaved changes are lost as in a new process.</summary>
    private static void RestartFromDisk(string culture = "en-US")
    {
        PlayerPrefs.Reload();
        // The culture is passed as the system language, which lets tests check that a saved user
        // keeps its own language.
        GameHost.Restart(culture);
    }

    private static void OpenSettingsOfSavedUser(string userJson)
    {
        GameHost.FirstStart();
        // The JSON must be saved before the restart, because the reload reads only what is on
        // disk.
        PlayerPrefs.SetString("user_state", userJson);
        PlayerPrefs.Save();
        RestartFromDisk();
        GameHost.Do("tap Home OnSettings", "wait 1");
    }

    private static bool IsOn(string toggle)
    {
        // Find looks up the toggle by its object name in the running program.
        return Player.Program.Find(toggle).GetComponent<Toggle>().isOn;
    }

    [Fact]
    public void SettingsShowTheSavedUsersStates()
    {
        OpenSettingsOfSavedUser("{\"language\":\"it\",\"uniform\":1,\"musicActive\":false,\"sfxActive\":true,"
            + "\"enableVideoAds\":false,\"enableSelectVehicle\":true,\"purchases\":{\"vehicles\":[\"Helicopter\"]}}");

        // Each toggle mirrors its saved flag, and a saved Helicopter purchase on its own keeps the
        // video ads toggle shown.
        Assert.False(IsOn("MusicToggle"));
        Assert.True(IsOn("SoundToggle"));
        Assert.False(IsOn("VideoAdsToggle"));
        Assert.True(IsOn("SelectVehicleToggle"));
        Assert.Equal("European", GameHost.Text("Uniform"));
        Assert.Equal("it", GameHost.Text("Language"));
    }

    [Fact]
    public void VideoAdsToggleIsHiddenOnlyWhenEveryVehicleIsBought()
    {
        OpenSettingsOfSavedUser("{\"language\":\"en\",\"purchases\":{\"vehicles\":[\"Helicopter\",\"Boat\"]}}");

        // With both Helicopter and Boat bought, the video ads toggle is hidden while the other
        // toggles stay shown.
        Assert.False(GameHost.Active("VideoAdsToggle"));
        Assert.True(GameHost.Active("MusicToggle"));
    }

    [Theory]
    [InlineData("OnMusicToggled", false, true, true, true)]
    [InlineData("OnSoundFXToggled", true, false, true, true)]
    [InlineData("OnVideoAdsToggled", true, true, false, true)]
    [InlineData("OnSelectVehicleToggled", true, true, true, false)]
    public void ToggleIsSavedAndSetsTheAudioAtTheNextStart(string toggle, bool music, bool sound, bool videoAds, bool selectVehicle)
    {
        // Every setting is on at first start, so each row expects only its own flag to be false.
        GameHost.FirstStart();
        GameHost.Do("tap Home OnSettings", "wait 1", "tap Settings " + toggle);
        // The audio service follows the toggle at once, and again after the restart reads the
        // saved user.
        Assert.Equal(music, GameHost.Model<AudioService>().musicActive);
        Assert.Equal(sound, GameHost.Model<AudioService>().effectsActive);

        RestartFromDisk();
        var user = GameHost.Model<UserState>();
        Assert.Equal(new[] { music, sound, videoAds, selectVehicle },
            new[] { user.musicActive, user.sfxActive, user.enableVideoAds, user.enableSelectVehicle });
        Assert.Equal(music, GameHost.Model<AudioService>().musicActive);
        Assert.Equal(sound, GameHost.Model<AudioService>().effectsActive);
    }

    [Fact]
    public void ChosenUniformIsSavedAndUsedAtTheNextStart()
    {
        GameHost.FirstStart("en-US");
        GameHost.Do("tap Home OnSettings", "wait 1", "tap Settings SelectUniform European");
        Assert.Equal("European", GameHost.Text("Uniform"));

        RestartFromDisk();
        // The uniform shown in settings is saved and read back into localization at the next
        // start.
        Assert.Equal(CharacterUniformId.European, GameHost.Model<Localization>().uniformId);
    }

    [Fact]
    public void ChosenLanguageIsSavedAndShownOnHomeWhileTheUniformFromTheFirstLanguageStays()
    {
        GameHost.FirstStart("en-US");
        // A first start in en-US picks the American uniform. Choosing French later changes the
        // text but keeps that uniform, also after a restart.
        Assert.Equal(CharacterUniformId.American, GameHost.Model<Localization>().uniformId);

        GameHost.Do("tap Home OnSettings", "wait 1", "tap Settings SelectLanguage fr", "wait 1");
        // Choosing a language closes settings and goes back to home with the new text.
        Assert.Contains(SceneNames.Home, Engine.loadedScenes);
        Assert.DoesNotContain(SceneNames.Settings, Engine.loadedScenes);
        Assert.Equal("Jouer", GameHost.Text("HomePlay"));
        Assert.Equal(CharacterUniformId.American, GameHost.Model<Localization>().uniformId);

        RestartFromDisk();
        Assert.Equal("fr", GameHost.Model<UserState>().language);
        Assert.Equal(CharacterUniformId.American, GameHost.Model<Localization>().uniformId);
    }

    [Fact]
    public void AnIdGivenTwiceInTheTranslationsTakesItsLaterText()
    {
        var root = Resources.root;
        // Resources are copied to a unique temporary folder, so the real translations file is not
        // changed.
        var copy = Path.Combine(Path.GetTempPath(), "game-resources-" + Guid.NewGuid());
        foreach (var file in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
        {
            var to = Path.Combine(copy, Path.GetRelativePath(root, file));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(file, to);
        }
        var translations = Path.Combine(copy, "locale", "translations.json");
        // Strips the trailing bracket of the JSON array and appends a second home_play entry. The
        // file must end with the array's closing bracket for the result to stay valid JSON.
        File.WriteAllText(translations, File.ReadAllText(translations).TrimEnd().TrimEnd(']') + ",{\"id\": \"home_play\", \"fr\": \"On joue\"}]");
        try
        {
            Resources.root = copy;
            GameHost.FirstStart();
            GameHost.Do("tap Home OnSettings", "wait 1", "tap Settings SelectLanguage fr", "wait 1");
            Assert.Equal("On joue", GameHost.Text("HomePlay"));
        }
        finally
        {
            // The root is restored in finally, so later tests read the real resources even if this
            // one fails.
            Resources.root = root;
        }
    }

    [Fact]
    public void CreditsReplaceSettings()
    {
        GameHost.FirstStart();
        GameHost.Do("tap Home OnSettings", "wait 1", "tap Settings OnCredits", "wait 1");

        Assert.Contains(SceneNames.Credits, Engine.loadedScenes);
        Assert.DoesNotContain(SceneNames.Settings, Engine.loadedScenes);
    }

    [Theory]
    [InlineData("tap Settings OnBack")]
    [InlineData("back")]
    public void BackReturnsToHomeAndAFurtherBackIsHarmless(string back)
    {
        GameHost.FirstStart();
        GameHost.Do("tap Home OnSettings", "wait 1", back, "wait 1");
        Assert.Contains(SceneNames.Home, Engine.loadedScenes);
        Assert.DoesNotContain(SceneNames.Settings, Engine.loadedScenes);

        // A back on home, and a back from settings opened again, leave home shown and log no
        // error.
        GameHost.Do("back", "wait 1", "tap Home OnSettings", "wait 1", "back", "wait 1");
        Assert.True(GameHost.Active("HomeContent"));
        Assert.Empty(GameHost.errors);
    }

    [Fact]
    public void ResetDeletesEverySavedPreferenceAndQuitsSoTheNextStartMakesANewUser()
    {
        GameHost.FirstStart("de-DE");
        // Music is turned off before the reset, so the new user's music being on shows that the
        // change was wiped.
        GameHost.Do("tap Home OnSettings", "wait 1", "tap Settings OnMusicToggled", "tap Settings OnResetUser");
        Assert.True(Engine.quitRequested);

        // Reload reads the preferences as the reset left them on disk.
        PlayerPrefs.Reload();
        Assert.False(PlayerPrefs.HasKey("user_state"));
        Assert.False(PlayerPrefs.HasKey("Rating_sessions"));
        // A different culture shows that the new user takes the system language again, not
        // anything saved.
        RestartFromDisk("fr-FR");
        Assert.Contains("Creating new user", GameHost.Output);
        Assert.True(GameHost.Model<UserState>().musicActive);
        Assert.Equal("fr", GameHost.Model<UserState>().language);
    }
}
