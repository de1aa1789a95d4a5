/*
 * Drives the parent area from the home screen and checks that each outward action, whether app
 * icon, link, rating or support, has to pass a parent gate first. The gate shows a sum of two
 * single digits; PassGate reads it from the GateTask text and taps the answer. Whether something
 * opened is judged by OpenURL lines in the captured output. Back-button handling and the rating
 * prompt on later starts are covered too, the latter through restarts that keep preferences.
 */
using UnityEngine;
using Xunit;

public class ParentAreaTests
{
    private static void OpenParentArea()
    {
        GameHost.FirstStart();
        // The wait gives the parent area time to open before any test checks it.
        GameHost.Do("tap Home OnParentArea", "wait 1");
    }

    /// <summary>Answers the gate's sum ("a + b =") rightly.</summary>
    private static void PassGate()
    {
        // Splitting on spaces gives "a", "+", "b" and "=", so the operands are parts 0 and 2. For
        // "3 + 4 =" it taps 7.
        var sum = GameHost.Text("GateTask").Split(' ');
        GameHost.Do("tap Gate OnNumberClick " + (int.Parse(sum[0]) + int.Parse(sum[2])), "wait 2");
    }

    [Fact]
    public void AppIconOpensItsStoreOnlyPastTheParentGate()
    {
        OpenParentArea();
        Assert.True(GameHost.Active("ParentAreaContent"));
        Assert.False(GameHost.Active("HomeContent"));

        GameHost.Do("tap AppIcon_RhinoHero OnTouch");
        Assert.True(GameHost.Active("GateContainer"));
        Assert.Matches(@"^\d \+ \d =$", GameHost.Text("GateTask"));
        // 99 cannot be the sum of two digits, so the gate closes without opening anything; the
        // close button has the same result.
        GameHost.Do("tap Gate OnNumberClick 99", "wait 1");
        Assert.False(GameHost.Active("GateContainer"));
        GameHost.Do("tap AppIcon_RhinoHero OnTouch", "tap Gate OnCloseClick");
        Assert.False(GameHost.Active("GateContainer"));
        Assert.DoesNotContain("OpenURL", GameHost.Output);

        GameHost.Do("tap AppIcon_RhinoHero OnTouch");
        PassGate();
        // Passing the gate logs a cross-linking event and opens the app's store page.
        Assert.Contains("ClickedCrossLinking", GameHost.Output);
        Assert.Contains("[Application] OpenURL market://details?id=com.dortetro.rhinohero", GameHost.Output);
        Assert.False(GameHost.Active("GateContainer"));
    }

    [Theory]
    [InlineData("OnNewsletter", "http://www.dortetro.example")]
    [InlineData("OnTeamSite", "http://www.dortetro.example/team/")]
    [InlineData("OnFacebook", "https://www.facebook.com/dortetro")]
    [InlineData("OnTwitter", "https://twitter.com/_dortetro")]
    [InlineData("OnYoutube", "https://www.youtube.com/channel/YOUTUBE_CHANNEL_ID")]
    public void LinkOpensItsUrlPastTheParentGate(string link, string url)
    {
        OpenParentArea();
        GameHost.Do("tap ParentArea " + link);
        Assert.DoesNotContain("OpenURL", GameHost.Output);
        PassGate();
        // The newline after the address makes the match exact, so a longer address that merely
        // starts with it would not pass.
        Assert.Contains("[Application] OpenURL " + url + System.Environment.NewLine, GameHost.Output);
    }

    [Theory]
    [InlineData("OnMoreApps", "MoreApps")]
    [InlineData("OnTeam", "Team")]
    public void BackClosesThePageThenTheParentArea(string open, string page)
    {
        OpenParentArea();
        GameHost.Do("tap ParentArea " + open, "wait 1");
        Assert.True(GameHost.Active(page));

        // The first back closes the page and leaves the parent area open; the second back closes
        // the parent area and home shows again.
        GameHost.Do("back", "wait 1");
        Assert.False(GameHost.Active(page));
        Assert.True(GameHost.Active("ParentAreaContent"));

        GameHost.Do("back", "wait 1");
        Assert.False(GameHost.Active("ParentAreaContent"));
        Assert.True(GameHost.Active("HomeContent"));
    }

    [Fact]
    public void RatingPastTheGateOpensTheStoreMarksTheVersionAndHidesRateUs()
    {
        OpenParentArea();
        GameHost.Do("tap ParentArea ShowRateUs", "wait 1");
        Assert.True(GameHost.Active("LikeUs"));

        GameHost.Do("tap RateUs OnLikeYes", "wait 1");
        Assert.True(GameHost.Active("RatePopup"));
        Assert.False(GameHost.Active("LikeUs"));
        GameHost.Do("tap RateUs OnRateYes");
        Assert.True(GameHost.Active("GateContainer"));
        PassGate();

        Assert.Contains("[Application] OpenURL market://details?id=" + Application.identifier, GameHost.Output);
        // Rating stores the running version as the reviewed one.
        Assert.Equal(Application.version, ReviewState.appVersionReviewed);
        Assert.False(GameHost.Active("RateUsContent"));
    }

    [Fact]
    public void NotLikingLeadsPastTheGateToSupport()
    {
        OpenParentArea();
        GameHost.Do("tap ParentArea ShowRateUs", "wait 1", "tap RateUs OnLikeNo", "wait 1");
        Assert.True(GameHost.Active("SupportPopup"));

        GameHost.Do("tap RateUs OnSupportYes");
        PassGate();
        Assert.Contains("[Application] OpenURL http://www.company.example/help/", GameHost.Output);
        Assert.False(GameHost.Active("RateUsContent"));
    }

    [Theory]
    [InlineData("back")]
    [InlineData("tap RateUs OnLikeYes", "wait 1", "tap RateUs OnRateNo")]
    [InlineData("tap RateUs OnLikeNo", "wait 1", "tap RateUs OnSupportNo")]
    public void DecliningHidesRateUsWithoutOpeningAnything(params string[] steps)
    {
        OpenParentArea();
        GameHost.Do("tap ParentArea ShowRateUs", "wait 1");
        // Each way of declining must close the prompt, open nothing and leave the reviewed version
        // at "-1". The three ways are pressing back, refusing to rate, and refusing support.
        GameHost.Do(steps);
        GameHost.Do("wait 2");

        Assert.False(GameHost.Active("RateUsContent"));
        Assert.DoesNotContain("OpenURL", GameHost.Output);
        Assert.Equal("-1", ReviewState.appVersionReviewed);
        Assert.True(GameHost.Active("ParentAreaContent"));
    }

    [Fact]
    public void HomeAsksForARatingFromTheThirdStartUntilThisVersionIsRated()
    {
        // Restart keeps the preferences, so each start adds to the count. There is no prompt on
        // the second start, the prompt appears on the third, and it stops once this version has
        // been rated.
        GameHost.FirstStart();
        GameHost.Restart();
        GameHost.Do("wait 1");
        Assert.False(GameHost.Active("LikeUs"));

        GameHost.Restart();
        GameHost.Do("wait 1");
        Assert.True(GameHost.Active("LikeUs"));

        GameHost.Do("tap RateUs OnLikeYes", "wait 1", "tap RateUs OnRateYes");
        PassGate();
        GameHost.Restart();
        GameHost.Do("wait 1");
        Assert.False(GameHost.Active("LikeUs"));
    }
}
