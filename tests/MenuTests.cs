using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void LogoLeadsToTheMenu()
    {
        string seen = Do("wait 4", "screen");
        Assert.Contains("[scene Menu]", seen);
    }
}
