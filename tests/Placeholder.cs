using Xunit;

public class EngineTests
{
    [Fact]
    public void SolutionBuilds() { Assert.True(true); }
}
