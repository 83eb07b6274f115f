using Xunit;

public class SmokeTests : GameTest
{
	[Fact]
	public void HomeOpens()
	{
		Scenes.Start();
		Assert.Contains("== Home ==", Show());
	}
}
