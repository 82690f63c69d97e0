using Xunit;
public class SmokeTests
{
    [Fact]
    public void LauncherOpens()
    {
        TestApp.Launcher();
        Assert.Contains("精选", TestApp.Do("screen"));
        TestApp.NoErrors();
    }
}
