using Xunit;

public class SmokeTests
{
    [Fact]
    public void Starts()
    {
        GameHost.FirstStart("de-DE");
        Assert.Equal("Spielen", GameHost.Text("HomePlay"));
        Assert.Equal("de", GameHost.Model<UserState>().language);
    }
}
