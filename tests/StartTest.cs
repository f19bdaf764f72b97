using Xunit;

public class StartTest : GameTest
{
    [Fact]
    public void StartsOnTheMap()
    {
        string output = Start("frames 60; show");
        Assert.Contains("MapView", output);
        Assert.DoesNotContain("Exception", output);
    }
}
