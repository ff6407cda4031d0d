/*
 * Checks that the loading intro offers a skip prompt after a wait, and that a tap then leads to a
 * main menu showing zeroed stats.
 */
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void TheIntroGivesWayToTheMainMenuOnATap()
	{
		Assert.Contains("Text: Loading...", Run("show Intro"));
		Assert.Contains("Text: Tap to skip", Run("wait 1", "show Intro"));
		string menu = Run("tap", "wait 1", "show");
		Assert.Contains("Version: Version: 0.9(127)", menu);
		Assert.Contains("BestScore: 0", menu);
		Assert.Contains("Coins: 0", menu);
		Assert.Contains("Number: 1", menu);
		foreach (var button in new[] { "Play", "Shop", "Leaderboard", "Settings" })
			Assert.Contains(button, menu);
		// The skip prompt must be gone once the menu shows.
		Assert.DoesNotContain("Tap to skip", menu);
	}
}
