/*
 * Checks the store, keypad codes, ads and prompts. Runner tests drive a fresh process on its own
 * save file and read the lines printed for outside services. InProcess tests share one scene: the
 * constructor clears membership and turns ads on, and Dispose also resets the race count and that
 * stored value and closes any keypad, offer or message. Taps on screens that are absent print
 * "Nothing to tap" instead of failing, so Dispose can close them all.
 */
using System;
using System.Linq;
using Xunit;

namespace Tests
{
	public class StoreTests : IDisposable
	{
		/// <summary>
		/// Buys a car, starts a tuning run, waits 14.5 seconds, launches without shifting and dumps
		/// the screen once the race is over.
		/// </summary>
		static readonly string[] race = { "tap UIController.TutorialNever", "tap UIController.HideNoCar", "tap UIController.BuyVehicle", "tap UIController.ShowScreen Race", "tap RaceScreen.ShowScreen Tune", "tap RaceScreen.StartTuningRace", "wait 14.5", "press LaunchControl", "wait 60", "screen" };

		public StoreTests()
		{
			InProcess.Start();
			GameState.IsMember = false;
			GameState.EnableAds = true;
			InProcess.Play("tap UIController.HideMessage", "tap UIController.ShowScreen Main");
		}

		public void Dispose()
		{
			GameState.IsMember = false;
			GameState.EnableAds = true;
			GameState.RaceCount = 0;
			DataStore.SetInt("TwistedAd", 0);
			InProcess.Play("tap EnterPINScreen.Cancel", "tap UIController.HideTwistedAd", "tap UIController.HideMessage", "tap UIController.ShowScreen Main");
		}

		[Fact]
		public void BuyingGoldIsAnsweredUnpaidAndRestoringFindsNothing()
		{
			using (Runner game = new Runner())
			{
				// The purchase service answers unpaid and restoring finds nothing, so the last
				// BuyCoins dump must still show 0 gold.
				string output = game.Play("tap UIController.TutorialNever", "tap UIController.ShowScreen BuyCoins", "tap PurchaseButton.Purchase @100gold", "screen", "tap UIController.HideMessage", "tap UIController.RestorePurchases", "screen");
				Assert.Contains("[Unibill] purchase of com.rendavo.exotics.100gold asked: not paid", output);
				Assert.Contains("Purchase failed. Maybe try again later?", output);
				Assert.Contains("[Unibill] restore transactions asked: nothing to restore", output);
				Assert.DoesNotContain("Transaction complete!", output);
				Assert.Contains("Gold: 0", output.Substring(output.LastIndexOf("Screens: BuyCoins")));
			}
		}

		[Fact]
		public void ACompletedPurchaseOfEachButtonAddsExactlyItsGoldAndTurnsAdsOff()
		{
			string[] buttons = { "100gold", "250gold", "500gold", "750gold", "tip" };
			// The totals run up from 7: adding 100, 250, 500 and 750 gives 107, 357, 857 and
			// 1,607. The tip leaves 1,607 unchanged.
			string[] golds = { "Gold: 107", "Gold: 357", "Gold: 857", "Gold: 1,607", "Gold: 1,607" };
			InProcess.SetBalances(500, 7);
			InProcess.Play("tap UIController.ShowScreen BuyCoins");
			for (int i = 0; i < buttons.Length; i++)
			{
				PurchaseButton button = Array.Find(UnityEngine.Object.FindObjectsOfType<PurchaseButton>(), b => b.gameObject.name == buttons[i]);
				// Ads are turned back on before each purchase, so each purchase on its own must
				// turn them off.
				GameState.EnableAds = true;
				Unibiller.CompletePurchase(button.itemID);
				string screen = InProcess.Play("screen", "tap UIController.HideMessage");
				// The trailing newline stops "Gold: 107" from matching the start of a larger
				// number.
				Assert.Contains(golds[i] + Environment.NewLine, screen);
				Assert.Contains("Transaction complete! Good luck with your racing!", screen);
				Assert.False(GameState.EnableAds);
			}
			Assert.Equal(500, GameState.Cash);
			Assert.False(GameState.IsMember);
		}

		[Fact]
		public void AnUnknownProductGrantsNothingAndAMemberIsNotSentToTheStore()
		{
			InProcess.SetBalances(500, 7);
			// No button carries this product, so gold stays at 7 and ads stay on.
			Unibiller.CompletePurchase("com.rendavo.exotics.1000gold");
			Assert.DoesNotContain("Transaction complete!", InProcess.Play("screen"));
			Assert.Equal(7, GameState.Gold);
			Assert.True(GameState.EnableAds);

			// A member is told so at once, and no purchase service line is printed.
			GameState.IsMember = true;
			string output = InProcess.Play("tap UIController.RestorePurchases", "screen");
			Assert.Contains("You're already a member!", output);
			Assert.DoesNotContain("[Unibill]", output);
		}

		[Fact]
		public void FourTapsOnSettingsOpenTheKeypadAndTheServerRefusesTheCode()
		{
			using (Runner game = new Runner())
			{
				// Four Settings taps open the keypad, and the wait gives the code server time to
				// refuse 1234. The final dump must show the starting balances.
				string output = game.Play("tap UIController.TutorialNever", "tap UIController.ShowScreen Settings", "tap UIController.ShowScreen Settings", "tap UIController.ShowScreen Settings", "tap UIController.ShowScreen Settings", "tap EnterPINScreen.Entry1", "tap EnterPINScreen.Entry2", "tap EnterPINScreen.Entry3", "tap EnterPINScreen.Entry4", "screen", "tap EnterPINScreen.Done", "wait 1", "screen");
				Assert.Contains("pin: 1234", output);
				Assert.Contains("[Code server] code 1234 refused", output);
				string after = output.Substring(output.LastIndexOf("Screens:"));
				Assert.Contains("Cash: $21,000", after);
				Assert.Contains("Gold: 0", after);
				Assert.Contains("XP: 0", after);
			}
		}

		[Fact]
		public void TheKeypadTakesSixCharactersAndOnePointAndForgetsTheCodeWhenReopened()
		{
			// The second point is ignored and Entry6 is dropped once six characters are in, which
			// gives "1.2345". Backspace then gives "1.234".
			string output = InProcess.Play("tap UIController.EnterCode", "tap EnterPINScreen.Entry1", "tap EnterPINScreen.EntryPoint", "tap EnterPINScreen.EntryPoint", "tap EnterPINScreen.Entry2", "tap EnterPINScreen.Entry3", "tap EnterPINScreen.Entry4", "tap EnterPINScreen.Entry5", "tap EnterPINScreen.Entry6", "screen", "tap EnterPINScreen.Backspace", "screen");
			Assert.Contains("pin: 1.2345" + Environment.NewLine, output);
			Assert.Contains("pin: 1.234" + Environment.NewLine, output);

			// Reopening through EnterPIN starts empty, and Done with 7 answers "Race not found!"
			// without asking the code server.
			output = InProcess.Play("tap EnterPINScreen.Cancel", "tap UIController.EnterPIN", "screen", "tap EnterPINScreen.Entry7", "tap EnterPINScreen.Done", "wait 1", "screen");
			Assert.DoesNotContain("pin: 1.234", output);
			Assert.DoesNotContain("[Code server]", output);
			Assert.Contains("Race not found!", output);

			// Opening Main after three Settings taps breaks the count, so the next Settings tap
			// opens no keypad.
			output = InProcess.Play("tap EnterPINScreen.Cancel", "tap UIController.ShowScreen Settings", "tap UIController.ShowScreen Settings", "tap UIController.ShowScreen Settings", "tap UIController.ShowScreen Main", "tap UIController.ShowScreen Settings", "tap EnterPINScreen.Entry1");
			Assert.Contains("Nothing to tap: no active EnterPINScreen", output);
		}

		[Fact]
		public void AfterRacesNoVideoIsOfferedAndEverySecondResultAsksAnInterstitial()
		{
			using (Runner game = new Runner())
			{
				string[] again = { "tap DisplayResults.RetryRace", "wait 14.5", "press LaunchControl", "wait 60", "screen" };
				string output = game.Play(race.Concat(again).ToArray());
				// Splitting gives one more piece than there are matches, so this requires exactly
				// two race results.
				Assert.Equal(2, output.Split("Screens: RaceOver").Length - 1);
				Assert.DoesNotContain("Watch a video for gold", output);
				Assert.Contains("[Ads] AdMob interstitial asked: no ad network, none shown", output);
				Assert.Contains("Gold: 0", output.Substring(output.LastIndexOf("Screens:")));
			}
		}

		[Fact]
		public void AFailedVideoGrantsNothingAndAdsOffAskNoInterstitial()
		{
			InProcess.SetBalances(500, 70);
			// Opening RaceOver directly and failing the video leaves gold at 70.
			string output = InProcess.Play("tap UIController.ShowScreen RaceOver", "tap DisplayResults.WatchVideo", "screen");
			Assert.Contains("No gold earned. Video failed or skipped.", output);
			Assert.Contains("Gold: 70" + Environment.NewLine, output);

			// With ads off, showing RaceOver twice asks for no interstitial.
			GameState.EnableAds = false;
			output = InProcess.Play("tap UIController.ShowScreen Main", "tap UIController.ShowScreen RaceOver", "tap UIController.ShowScreen Main", "tap UIController.ShowScreen RaceOver");
			Assert.DoesNotContain("[Ads]", output);
		}

		[Fact]
		public void LeaderboardsAskALoginAndARaceSubmitsNothing()
		{
			using (Runner game = new Runner())
			{
				// After a race, the leaderboards ask only for a login that stays signed out, and
				// no score or achievement is sent.
				string output = game.Play(race.Append("tap UIController.ShowLeaderboards").ToArray());
				Assert.Contains("Screens: RaceOver", output);
				Assert.Contains("[Google Play] login asked: stays signed out", output);
				Assert.DoesNotContain("[Google Play] leaderboards asked", output);
				Assert.DoesNotContain("[Google Play] score", output);
				Assert.DoesNotContain("[Google Play] achievement", output);
			}
		}

		[Fact]
		public void CreditsFacebookAndQuitEndsTheStart()
		{
			using (Runner game = new Runner())
			{
				string output = game.Play("tap UIController.ShowCredits", "screen", "tap UIController.ShowFacebook", "tap UIController.Quit", "screen");
				Assert.Contains("Screens: Credits", output);
				Assert.Contains("Credits: the drag racing team. Thanks for playing!", output);
				Assert.Contains("[Application] OpenURL http://www.facebook.com/NoLimitDragRacing", output);
				// A length of 2 means exactly one screen dump: the dump after Quit never prints,
				// and the output ends with the echoed Quit line.
				Assert.Equal(2, output.Split("Screens:").Length);
				Assert.EndsWith("> tap UIController.Quit", output.TrimEnd());
			}
		}

		[Fact]
		public void TheRatePromptComesAfterTenRacesAndTheOtherGameEveryFifthFromThirtyFive()
		{
			// The Race screen needs an owned current car.
			Vehicle.Vehicles[0].isOwned = true;
			Vehicle.Vehicles[0].Save();
			GameState.CurrentVehicle = Vehicle.Vehicles[0];
			// A count of 10 shows no rate prompt, and a count of 11 shows it.
			GameState.RaceCount = 10;
			Assert.DoesNotContain("[Rate me]", InProcess.Play("tap UIController.ShowScreen Race"));
			GameState.RaceCount = 11;
			Assert.Contains("[Rate me] Be nice!", InProcess.Play("tap UIController.ShowScreen Main", "tap UIController.ShowScreen Race"));

			GameState.EnableAds = false;
			string offer = "Try our other game!";
			string[] results = { "tap UIController.ShowScreen Main", "tap UIController.ShowScreen RaceOver", "screen" };
			// At 35 the offer shows and Later hides it. At 36 it does not show. At 40 it shows
			// again and Never hides it. At 45 it does not show.
			int[] counts = { 35, 36, 40, 45 };
			string[] answers = { "tap UIController.TwistedLater", null, "tap UIController.TwistedNever", null };
			bool[] shown = { true, false, true, false };
			for (int i = 0; i < counts.Length; i++)
			{
				GameState.RaceCount = counts[i];
				Assert.Equal(shown[i], InProcess.Play(results).Contains(offer));
				if (answers[i] != null)
					Assert.DoesNotContain(offer, InProcess.Play(answers[i], "screen"));
			}
			// Tapping download opens the other game's store page.
			Assert.Contains("[Application] OpenURL https://play.google.com/store/apps/details?id=com.rendavo.twisted", InProcess.Play("tap UIController.DownloadTwisted"));
		}
	}
}
