using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BootTests
{
	[Fact]
	public void BootShowsLevelSelectWithLevelButtons()
	{
		GameHost.Boot(new[] { "--save", Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) });

		string screen = GameHost.Show();
		Assert.Contains("scene: menu", screen);
		Assert.Contains("LevelSelectPanel", screen);
		Assert.Contains("buttons: PrevWorldButton Meadow Canyon NextWorldButton Meadow1 Meadow2 MeadowBonus ", screen);
	}
}
