/*
 * Launches the game twice on one save file. The first launch shows $21,000 and the tutorial, and
 * buying a car leaves $3,000. The second launch keeps $3,000 and shows neither the tutorial nor
 * the no-car notice.
 */
using Xunit;

namespace Tests
{
	public class StartTests
	{
		[Fact]
		public void FirstLaunchShowsStartingBalancesAndTutorialThenLaterLaunchKeepsWhatWasSaved()
		{
			using (Runner game = new Runner())
			{
				string first = game.Play("screen", "tap UIController.TutorialNever", "tap UIController.HideNoCar", "tap UIController.BuyVehicle", "screen");
				Assert.Contains("Screens: Main", first);
				Assert.Contains("Cash: $21,000", first);
				Assert.Contains("Gold: 0", first);
				Assert.Contains("XP: 0", first);
				Assert.Contains("Take the tutorial?", first);
				Assert.Contains("Cash: $3,000", first);

				string later = game.Play("screen");
				Assert.Contains("Cash: $3,000", later);
				Assert.DoesNotContain("Take the tutorial?", later);
				Assert.DoesNotContain("You have no car yet", later);
			}
		}
	}
}
