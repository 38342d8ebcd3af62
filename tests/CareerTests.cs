/*
 * Drives career and quick races end to end through InProcess input lines and reads the printed
 * screens back with regular expressions. The constructor puts every test on an owned car at career
 * progress 1 with zero XP and no sponsors, then closes any message and leaves the game. Race runs
 * one career race by its career id and returns its output. Cash, Line and Wager pull numbers out
 * of that output, always from the last matching line, because one output string holds several
 * screen dumps.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
	public class CareerTests
	{
		public CareerTests()
		{
			InProcess.Start();
			GameState.IsMember = false;
			InProcess.OwnCar();
			GameState.CareerProgress = 1;
			// AddXP takes a difference, so adding the negative of the current XP brings it to
			// zero.
			GameState.AddXP(-GameState.XP);
			foreach (string sponsor in new string[] { "YellowBullet.com", "BangShift.com", "RaceIQ.com" })
				DataStore.SetInt("Sponsor_" + sponsor, 0);
			InProcess.Play("tap UIController.HideMessage", "tap UIController.ExitGame");
		}

		/// <summary>
		/// Runs career race id (1-based) from the race screen and returns everything printed up to
		/// the results dump. For a win, the opponent's power base and minimum are cut to 0.3 and 0.
		/// The finally block puts them back even if the run throws, because the race objects in
		/// CareerRaces are shared and a later test would otherwise meet the weakened opponent.
		/// </summary>
		static string Race(int id, bool win)
		{
			Race race = global::Race.CareerRaces[id - 1];
			float powerBase = race.opponentPowerBase, powerMin = race.opponentPowerMin;
			race.opponentPowerBase = win ? 0.3f : powerBase;
			race.opponentPowerMin = win ? 0f : powerMin;
			try
			{
				string shown = InProcess.Play("tap UIController.ShowScreen Race", "tap RaceGroupDisplay.GoRacing @RaceGroup " + race.groupID, "tap CareerRaceLine.StartRace @CareerRace " + (id - global::Race.GroupRaces(race.groupID)[0].id + 1));
				// Drive gets !win, so it gets true when a loss is wanted. HideMessage closes any
				// pop-up before the final screen dump.
				return shown + InProcess.Drive(!win) + InProcess.Play("tap UIController.HideMessage", "screen");
			}
			finally
			{
				race.opponentPowerBase = powerBase;
				race.opponentPowerMin = powerMin;
			}
		}

		/// <summary>
		/// Returns the last cash figure printed, with thousands commas removed, so "Cash: $5,300"
		/// gives 5300. With no match the index is -1 and the collection indexer throws.
		/// </summary>
		static int Cash(string screen)
		{
			MatchCollection all = Regex.Matches(screen, @"Cash: \$([\d,]+)");
			return int.Parse(all[all.Count - 1].Groups[1].Value.Replace(",", ""));
		}

		[Fact]
		public void TutorialNowRunsTheGuidedRaceBackToMainAndIsNotOfferedAgain()
		{
			using (Runner game = new Runner())
			{
				List<string> lines = new List<string> { "tap UIController.TutorialNow" };
				// Forty half-second waits give the guided race about 20 seconds. A screen dump
				// after each wait makes every tutorial prompt land somewhere in the output.
				for (int i = 0; i < 40; i++)
					lines.AddRange(new string[] { "wait 0.5", "screen" });
				// The launch, shift and release presses drive the tutorial race. The final
				// 30-second wait leaves time for it to end on Main.
				lines.AddRange(new string[] { "press LaunchControl", "wait 1", "screen", "press ShiftUp", "release", "press LaunchControl", "wait 2", "press ShiftUp", "release", "press LaunchControl", "wait 2", "release", "wait 30", "screen" });
				string first = game.Play(lines.ToArray());
				Assert.Contains("Nice burnout!", first);
				Assert.Contains("Pre-staged:", first);
				Assert.Contains("Staged!", first);
				Assert.Contains("Go! Tap ShiftUp", first);
				// Only the text after the last screen command shows the end state.
				string end = first.Substring(first.LastIndexOf("> screen"));
				Assert.Contains("Screens: Main", end);
				Assert.Contains("XP: 20", end);
				Assert.DoesNotContain("Take the tutorial?", first);
				Assert.DoesNotContain("Take the tutorial?", game.Play("screen"));
			}
		}

		[Fact]
		public void TutorialLaterAsksAgainNextLaunchAndNeverDoesNot()
		{
			using (Runner game = new Runner())
			{
				Assert.DoesNotContain("Take the tutorial?", game.Play("tap UIController.TutorialLater", "screen"));
				// A new Play on the same Runner is expected to act as the next launch, so Later
				// brings the prompt back and Never stops it.
				Assert.Contains("Take the tutorial?", game.Play("screen", "tap UIController.TutorialNever", "screen"));
				Assert.DoesNotContain("Take the tutorial?", game.Play("screen"));
			}
		}

		[Fact]
		public void CareerListsGroupsRefusesALockedRacePaysAWinOffersNextAndRetriesALoss()
		{
			InProcess.SetBalances(5000, 0);
			// Tapping the locked race 2 must show the lock message and start nothing, so Play
			// never appears.
			string list = InProcess.Play("tap UIController.ShowScreen Race", "screen", "tap RaceGroupDisplay.GoRacing @RaceGroup 1", "tap CareerRaceLine.StartRace @CareerRace 2", "screen");
			Assert.DoesNotContain("Locked", Line(list, "RaceGroup 1"));
			Assert.Contains("Locked", Line(list, "RaceGroup 2"));
			Assert.Contains("opponent: Bobby Butterfield | payout: $300 | status: Open", Line(list, "CareerRace 1"));
			Assert.Contains("This race is locked", list);
			Assert.DoesNotContain("Screens: Play", list);

			string won = Race(1, true);
			Assert.Contains("wonLost: You won!", won);
			Assert.Contains("totalWinnings: $300", won);
			// Starting cash of 5000 plus the $300 payout of race 1.
			Assert.Equal(5300, Cash(won));
			Assert.True(GameState.XP >= 20);
			Assert.Contains("engineState: 99%", won);
			Assert.Contains("tiresState: 99%", won);
			Assert.Contains("note: 4 more races until a hired gun race!", won);
			Assert.Contains("Next race (NextRace)", won);
			Assert.DoesNotContain("Retry (RetryRace)", won);
			Assert.Equal(2, GameState.CareerProgress);

			Assert.Contains("Screens: Play", InProcess.Play("tap DisplayResults.NextRace", "screen"));
			// Next race is career race 2. Drive(true) loses it.
			string lost = InProcess.Drive(true) + InProcess.Play("screen");
			Assert.Contains("wonLost: You lost!", lost);
			Assert.Contains("Retry (RetryRace)", lost);
			Assert.DoesNotContain("Next race (NextRace)", lost);
			// A career loss costs nothing: cash stays at 5300 and progress stays at 2.
			Assert.Equal(5300, Cash(lost));
			Assert.Equal(2, GameState.CareerProgress);
			Assert.Contains("Screens: Play", InProcess.Play("tap DisplayResults.RetryRace", "screen"));
			InProcess.Play("tap UIController.ExitGame");
		}

		[Fact]
		public void QuickRaceTakesTheWagerAtTheStartReturnsItWithThePayoutOnAWinAndKeepsItOnALoss()
		{
			InProcess.SetBalances(5000, 0);
			string list = InProcess.Play("tap UIController.ShowScreen Race", "tap RaceScreen.ShowScreen QuickRace", "screen");
			Assert.Contains("[Race 1]", list);
			Assert.Contains("[Race 10]", list);
			Assert.DoesNotContain("[Race 11]", list);
			int wager = Wager(list, "Race 3");
			InProcess.Play("tap RaceLine.StartRace @Race 3");
			// Quick races take the listed wager at the start, so cash drops to 5000 - wager before
			// any driving.
			Assert.Equal(5000 - wager, GameState.Cash);
			string won = InProcess.Drive() + InProcess.Play("tap UIController.HideMessage", "screen");
			Assert.Contains("wonLost: You won!", won);
			// A win gives back the stake and pays as much again. With a wager of 500, cash goes
			// from 5000 to 4500 and then to 5500.
			Assert.Equal(5000 + wager, Cash(won));
			Assert.Contains("xpTotalLabel: +" + GameState.XP, won);

			InProcess.SetBalances(5000, 0);
			wager = Wager(InProcess.Play("tap UIController.ShowScreen Race", "tap RaceScreen.ShowScreen QuickRace", "screen"), "Race 1");
			string lost = InProcess.Play("tap RaceLine.StartRace @Race 1") + InProcess.Drive(true) + InProcess.Play("screen");
			Assert.Contains("wonLost: You lost!", lost);
			// The loss shows the stake as a negative payout, formatted with thousands separators.
			Assert.Contains("payout: -$" + wager.ToString("0,0"), lost);
			Assert.Equal(5000 - wager, Cash(lost));
			InProcess.Play("tap UIController.ExitGame");
		}

		[Fact]
		public void AMemberStakesEightyPercentAndAWinStillNetsThePayout()
		{
			GameState.IsMember = true;
			InProcess.SetBalances(5000, 0);
			int wager = Wager(InProcess.Play("tap UIController.ShowScreen Race", "tap RaceScreen.ShowScreen QuickRace", "screen"), "Race 2");
			string lost = InProcess.Play("tap RaceLine.StartRace @Race 2") + InProcess.Drive(true) + InProcess.Play("screen");
			// Members stake 80 percent, worked out in integer arithmetic. A wager of 1000 stakes
			// 800 and leaves 4200.
			Assert.Contains("payout: -$" + (wager * 8 / 10).ToString("0,0"), lost);
			Assert.Equal(5000 - wager * 8 / 10, Cash(lost));

			InProcess.SetBalances(5000, 0);
			wager = Wager(InProcess.Play("tap UIController.ShowScreen Race", "tap RaceScreen.ShowScreen QuickRace", "screen"), "Race 2");
			InProcess.Play("tap RaceLine.StartRace @Race 2");
			Assert.Equal(5000 - wager * 8 / 10, GameState.Cash);
			string won = InProcess.Drive() + InProcess.Play("tap UIController.HideMessage", "screen");
			Assert.Contains("wonLost: You won!", won);
			// A member's win still ends at 5000 plus the full wager. For a 1000 wager, cash goes
			// to 4200 after the 800 stake and then to 6000.
			Assert.Equal(5000 + wager, Cash(won));
			GameState.IsMember = false;
			InProcess.Play("tap UIController.ExitGame");
		}

		[Fact]
		public void WinningAnEarlierRacePaysButLeavesProgressWhereItWas()
		{
			// Progress 5 makes race 3 an earlier race. Winning it pays $300 but must not move
			// progress.
			GameState.CareerProgress = 5;
			InProcess.SetBalances(5000, 0);
			string won = Race(3, true);
			Assert.Contains("wonLost: You won!", won);
			Assert.Equal(5300, Cash(won));
			Assert.Equal(5, GameState.CareerProgress);
			string list = InProcess.Play("tap UIController.ShowScreen Race", "tap RaceGroupDisplay.GoRacing @RaceGroup 1", "screen");
			Assert.Contains("status: Won", Line(list, "CareerRace 4"));
			Assert.Contains("status: Open", Line(list, "CareerRace 5"));
			Assert.Contains("status: Locked", Line(list, "CareerRace 6"));
			InProcess.Play("tap UIController.ExitGame");
		}

		[Fact]
		public void WinningTheChampionshipFinalCompletesTheGroupAndUnlocksTheNext()
		{
			// Race 17 ends group 1. Winning it moves progress to 18, marks group 1 Completed and
			// unlocks group 2 only.
			GameState.CareerProgress = 17;
			string won = Race(17, true);
			Assert.Contains("wonLost: You won!", won);
			Assert.Equal(18, GameState.CareerProgress);
			string groups = InProcess.Play("tap UIController.ShowScreen Race", "screen");
			Assert.Contains("completedText: Completed", Line(groups, "RaceGroup 1"));
			Assert.DoesNotContain("Locked", Line(groups, "RaceGroup 2"));
			Assert.DoesNotContain("Completed", Line(groups, "RaceGroup 2"));
			Assert.Contains("Locked", Line(groups, "RaceGroup 3"));
			InProcess.Play("tap UIController.ExitGame");
		}

		[Fact]
		public void AHiredGunRaceIsRunInTheHiredCarAndLeavesTheOwnCarUnworn()
		{
			GameState.CareerProgress = 6;
			string won = Race(6, true);
			Assert.Contains("wonLost: You won!", won);
			// The player's lane holds the hired car, not the owned one.
			Assert.StartsWith("Exotic_12", UIController.Instance.activeVehicles[GameState.playerLaneIndex].name);
			Assert.Contains("engineState: --", won);
			Assert.Contains("tiresState: --", won);
			Assert.DoesNotContain("Repair (Repair)", won);
			// The owned car's engine and tyre state stay at 20, so the race wore nothing.
			Assert.Equal(20, GameState.EngineState);
			Assert.Equal(20, GameState.TireState);
			Assert.Equal(7, GameState.CareerProgress);
			Assert.Null(global::Race.HiredGunVehicle(1));
			InProcess.Play("tap UIController.ExitGame");
		}

		[Fact]
		public void ASponsorshipWinAddsTheSponsorBonusToLaterWins()
		{
			GameState.CareerProgress = 24;
			InProcess.SetBalances(5000, 0);
			string sponsored = Race(24, true);
			Assert.Contains("YellowBullet.com will now pay you a bonus of $100 for each race win!", sponsored);
			Assert.DoesNotContain("will now pay you", InProcess.Play("tap DisplayResults.CloseSponsorWindow", "screen"));
			int cash = Cash(sponsored);
			// Race 18, run after the sponsorship, must show the $100 bonus and add exactly the
			// $550 total shown to cash.
			string later = Race(18, true);
			Assert.Contains("sponsorBonus: $100", later);
			Assert.Contains("totalWinnings: $550", later);
			Assert.Equal(cash + 550, Cash(later));
			DataStore.SetInt("Sponsor_YellowBullet.com", 0);
			InProcess.Play("tap UIController.ExitGame");
		}

		/// <summary>
		/// Returns the last line that starts with [item]. The item text goes into the pattern as it
		/// stands, so it must hold no regex special characters. With no match the indexer throws.
		/// </summary>
		static string Line(string screen, string item)
		{
			MatchCollection all = Regex.Matches(screen, @"\[" + item + @"\][^\n]*");
			return all[all.Count - 1].Value;
		}

		/// <summary>
		/// Reads the wager from that line, so "wager: $1,250" gives 1250.
		/// </summary>
		static int Wager(string screen, string item)
		{
			return int.Parse(Regex.Match(Line(screen, item), @"wager: \$([\d,]+)").Groups[1].Value.Replace(",", ""));
		}
	}
}
