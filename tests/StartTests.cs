/*
 * Checks the game's start-up through GameHost. A first start creates a user in a supported system
 * language, unlocks every room and mission scene and shows home, and a later start loads the saved
 * user instead. It also covers a saved user that is not JSON, and the back button on home.
 */
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstStartMakesAUserInTheSystemLanguageUnlocksEverythingAndShowsHome()
    {
        GameHost.FirstStart("de-DE");

        var config = GameHost.Model<Configuration>();
        Assert.NotEmpty(config.hiddenObject.rooms);
        Assert.NotEmpty(config.mission.idMissionSceneMap);
        // The room or scene id is the assert message, so a failure names the one still locked.
        Assert.All(config.hiddenObject.rooms.Values, room => Assert.True(room.unlocked, room.id));
        Assert.All(config.mission.idMissionSceneMap.Values, scene => Assert.True(scene.unlocked, scene.id));
        Assert.Contains("Creating new user", GameHost.Output);
        Assert.Equal("de", GameHost.Model<UserState>().language);
        Assert.Contains(SceneNames.PERSISTENT_UI, Engine.loadedScenes);
        Assert.Contains(SceneNames.Home, Engine.loadedScenes);
        Assert.Equal("Spielen", GameHost.Text("HomePlay"));
        Assert.Empty(GameHost.errors);
    }

    [Fact]
    public void NextStartLoadsTheSavedUserAndKeepsItsLanguageUnderAnotherSystemLanguage()
    {
        GameHost.FirstStart("de-DE");
        // Reloading, then restarting under another culture, shows that the saved language wins
        // over the system language.
        PlayerPrefs.Reload();
        GameHost.Restart("en-US");

        Assert.DoesNotContain("Creating new user", GameHost.Output);
        Assert.Equal("de", GameHost.Model<UserState>().language);
        Assert.Equal("Spielen", GameHost.Text("HomePlay"));
    }

    [Theory]
    [InlineData("ja-JP", "en", "Play")]
    [InlineData("fr-FR", "fr", "Jouer")]
    public void FirstStartTakesASupportedSystemLanguageElseEnglish(string culture, string language, string play)
    {
        // Japanese is not supported, so the first start falls back to English, while French is
        // supported and used.
        GameHost.FirstStart(culture);

        Assert.Equal(language, GameHost.Model<UserState>().language);
        Assert.Equal(play, GameHost.Text("HomePlay"));
    }

    [Fact]
    public void SavedUserThatIsNotJsonIsLoggedAndReplacedByANewSavedUser()
    {
        GameHost.FirstStart();
        // The stored text cannot be parsed, so the start logs an error, creates a new user and
        // saves it over the bad value.
        PlayerPrefs.SetString("user_state", "not json");
        PlayerPrefs.Save();
        GameHost.Restart();

        Assert.Contains(GameHost.errors, e => e.Contains("Failed to parse userState"));
        Assert.Contains("Creating new user", GameHost.Output);
        PlayerPrefs.Reload();
        // Reading disk again with LitJson shows the new user was saved as valid JSON.
        Assert.Equal("en", JsonMapper.ToObject<UserState>(PlayerPrefs.GetString("user_state")).language);
    }

    [Fact]
    public void BackOnHomeWithNothingOpenRaisesNoErrorAndKeepsHome()
    {
        GameHost.FirstStart();
        GameHost.Do("back", "wait 1");

        // Back is handled and logged, yet with nothing open it neither raises an error nor opens
        // the parent area.
        Assert.Contains("Back button pressed", GameHost.Output);
        Assert.Empty(GameHost.errors);
        Assert.True(GameHost.Active("HomeContent"));
        Assert.False(GameHost.Active("ParentAreaContent"));
    }
}
