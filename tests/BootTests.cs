using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BootTests : GameTest
{
	[Fact]
	public void BootShowsLevelSelectWithLevelButtons()
	{
		Boot();

		string screen = Show();
		Assert.Contains("scene: menu", screen);
		Assert.Contains("LevelSelectPanel", screen);
		Assert.Contains("buttons: PrevWorldButton Meadow Canyon NextWorldButton Meadow1 Meadow2 MeadowBonus ", screen);
	}
}
