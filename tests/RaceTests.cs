/*
 * Checks drag races by two routes. Runner tests start the game as a fresh process, feed it input
 * lines and split the printed output on "> screen" so each dump can be checked. InProcess tests
 * use the one shared scene, reading RaceTiming, the drivetrain and GameState directly and stepping
 * frames with Host.Frame. The constructor runs before every test: it starts the scene only on the
 * first call, records XP and race count, owns the first car and returns to the Tune screen with
 * left lane and full tree. Dispose puts XP and race count back, and tests that change the car or
 * culture restore them in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class RaceTests : IDisposable
	{
		/// <summary>
		/// A fresh process has no car, so this skips the tutorial, dismisses the no-car notice,
		/// buys a vehicle and opens the Race screen before any race.
		/// </summary>
		static readonly string[] BuyCar = { "tap UIController.TutorialNever", "tap UIController.HideNoCar", "tap UIController.BuyVehicle", "tap UIController.ShowScreen Race" };
		/// <summary>
		/// After waiting 1.5 seconds it shifts, then presses LaunchControl again because "release"
		/// lets go of the held input; five copies in a row take the car up through the gears.
		/// </summary>
		static readonly string[] ShiftUp = { "wait 1.5", "press ShiftUp", "release", "press LaunchControl" };

		RaceTiming timing;
		/// <summary>
		/// XP and race count as they were before the test, put back by Dispose.
		/// </summary>
		long xp;
		int raceCount;

		public RaceTests()
		{
			InProcess.Start();
			timing = Example.Scene.timing;
			xp = GameState.XP;
			raceCount = GameState.RaceCount;
			GameState.IsMember = false;
			InProcess.OwnCar();
			// The leading "release" drops any input held by an earlier test, and ExitGame leaves
			// any race still running, so every test starts on the Tune screen with left lane and
			// full tree.
			InProcess.Play("release", "tap UIController.ExitGame", "tap UIController.HideMessage", "tap UIController.ShowScreen Race", "tap RaceScreen.ShowScreen Tune", "tap RaceScreen.SetLeftLane", "tap RaceScreen.SetTreeFull");
		}

		public void Dispose()
		{
			// XP is restored through AddXP with the difference rather than by assignment: starting
			// at 500 and ending at 620 adds -120.
			GameState.AddXP(xp - GameState.XP);
			GameState.RaceCount = raceCount;
		}

		/// <summary>
		/// Flattens single lines and string arrays into one script, so Lines(BuyCar, "screen")
		/// gives five lines. Any part that is neither type throws InvalidCastException.
		/// </summary>
		static string[] Lines(params object[] parts)
		{
			List<string> lines = new List<string>();
			foreach (object part in parts)
				lines.AddRange(part as string[] ?? new string[] { (string)part });
			return lines.ToArray();
		}

		/// <summary>
		/// Takes the token after "&lt;label&gt; you: " in a screen dump and parses it invariantly,
		/// so '.' is the decimal point in any culture. A missing label yields "", and float.Parse
		/// then throws, failing the test.
		/// </summary>
		static float Read(string screen, string label)
		{
			return float.Parse(Regex.Match(screen, label + " you: (\\S+)").Groups[1].Value, CultureInfo.InvariantCulture);
		}

		[Fact]
		public void TestAndTuneRunsWithTheChosenLaneTreeAndPlaceAndPaysAHundredThenRetries()
		{
			// Each Runner has its own prefs file, deleted on Dispose, so this game starts from a
			// fresh save.
			using (Runner game = new Runner())
			{
				string output = game.Play(Lines(BuyCar, "tap RaceScreen.ShowScreen Tune", "tap RaceScreen.SetRightLane", "tap RaceScreen.SetTreePro", "tap RaceScreen.SetLocationStreet",
					"tap RaceScreen.StartTuningRace", "screen", "tap UIController.HideMessage", "wait 16", "screen", "press LaunchControl", ShiftUp, ShiftUp, ShiftUp, ShiftUp, ShiftUp, "wait 20", "screen",
					"release", "tap DisplayResults.RetryRace", "screen", "tap UIController.HideMessage", "wait 16", "screen"));
				// Index 0 holds the output before the first dump. The entries are: 1 after the
				// race starts, 2 after the 16-second wait for the tree, 3 at race over, 4 after
				// the retry and 5 after the retry's wait.
				string[] screens = output.Split("> screen");
				Assert.Contains("This is a Pro Tree race", screens[1]);
				Assert.Matches("location: (City Center|Warehouse District)", screens[1]);
				Assert.Contains("Right lane: green", screens[2]);
				// Only the player's right lane takes part, so the left lane never stages.
				Assert.DoesNotContain("Left lane: stage", screens[2]);
				Assert.Contains("Screens: RaceOver", screens[3]);
				Assert.Contains("Nice run!", screens[3]);
				// Buying the car leaves $3,000, so $3,100 means the tuning run paid $100.
				Assert.Contains("Cash: $3,100", screens[3]);
				Assert.DoesNotContain("XP: 0", screens[3]);
				Assert.True(Read(screens[3], "rt") > 0f);
				// The timeslip must be ordered: the 60-foot time comes before the 660-foot time,
				// which comes before the quarter-mile time.
				Assert.True(0f < Read(screens[3], "sixty") && Read(screens[3], "sixty") < Read(screens[3], "sixSixtyET") && Read(screens[3], "sixSixtyET") < Read(screens[3], "quarterET"));
				Assert.True(0f < Read(screens[3], "sixSixtyMPH") && Read(screens[3], "sixSixtyMPH") < Read(screens[3], "quarterMPH"));
				// The retry returns to play and keeps the Pro tree and the street location.
				Assert.Contains("Screens: Play", screens[4]);
				Assert.Contains("This is a Pro Tree race", screens[4]);
				Assert.Matches("location: (City Center|Warehouse District)", screens[4]);
				Assert.Contains("Right lane: green", screens[5]);
			}
		}

		[Fact]
		public void LeavingBeforeTheGreenLightsTheRedAndLosesAsLeftTooEarly()
		{
			using (Runner game = new Runner())
			{
				// LaunchControl is pressed after only 5 seconds, well before the green of a tuning
				// run waited 16, so the car leaves early.
				string output = game.Play(Lines(BuyCar, "tap RaceGroupDisplay.GoRacing @RaceGroup 1", "tap CareerRaceLine.StartRace @CareerRace 1", "tap UIController.HideMessage",
					"wait 5", "press LaunchControl", "wait 12", "screen", ShiftUp, ShiftUp, ShiftUp, ShiftUp, ShiftUp, "wait 60", "screen"));
				string[] screens = output.Split("> screen");
				// The player may be in either lane, so the lane comes from whichever one shows
				// red, and the other lane must show green.
				string lane = Regex.Match(screens[1], "(\\w+) lane: red").Groups[1].Value;
				string other = lane == "Left" ? "Right" : "Left";
				Assert.Contains(other + " lane: green", screens[1]);
				Assert.DoesNotContain(lane + " lane: green", screens[1]);
				Assert.DoesNotContain(other + " lane: red", screens[1]);
				Assert.Contains("margin: Left Too Early", screens[2]);
				Assert.Contains("You lost!", screens[2]);
				// A negative reaction time means the car left before the green.
				Assert.True(Read(screens[2], "rt") < 0f);
				// Cash stays at the $3,000 left after buying the car, so the loss paid nothing.
				Assert.Contains("Cash: $3,000", screens[2]);
			}
		}

		[Fact]
		public void DashboardFollowsTheCarAndAStrongerCarRunsAQuickerQuarter()
		{
			Vehicle car = Vehicle.Vehicles[0];
			// The stock setup is saved and cleared so the first run is unmodified; the finally
			// block restores and saves it.
			int[] mods = car.modifications, status = car.modificationStatus;
			car.modifications = new int[0];
			car.modificationStatus = new int[0];
			try
			{
				InProcess.Play("tap RaceScreen.StartTuningRace", "wait 16", "press LaunchControl");
				Drivetrain drivetrain = timing.playerCarController.GetComponent<Drivetrain>();
				float shiftLight = timing.playerCarController.GetComponent<Dashboard>().shiftLightRPM;
				bool lit = false, spun = false;
				// Over 100 frames the dashboard text must match the live drivetrain. The factor
				// 2.23 turns metres per second into miles per hour: 10 m/s shows "speed: 22".
				for (int frame = 0; frame < 100; frame++)
				{
					Host.Frame();
					string shown = InProcess.Play("screen");
					Assert.Contains("tachometer: " + Mathf.RoundToInt(drivetrain.rpm), shown);
					Assert.Contains("speed: " + Mathf.RoundToInt(drivetrain.GetComponent<Rigidbody>().velocity.magnitude * 2.23f), shown);
					Assert.Contains("shiftLight: " + (drivetrain.rpm > shiftLight ? "lit" : "dark"), shown);
					lit |= shown.Contains("shiftLight: lit");
					spun |= shown.Contains("tractionControl: lit");
				}
				// Within those frames both the shift light and traction control must have lit at
				// least once.
				Assert.True(lit && spun);
				// The launch sets the rear grip from the tyre temperature that the burnout left.
				float launchGrip = drivetrain.GetComponent<Axles>().rearAxle.forwardGripFactor;
				// The upper bound is 0.01 below the car's original rear grip, so the launch grip
				// must be strictly lower than it.
				Assert.InRange(launchGrip, 1.5f, timing.playerCarController.originalRearGrip - 0.01f);
				// Shifting up and then down shows gear 2 and then gear 1, each followed by
				// LaunchControl to hold the throttle again.
				string shifted = InProcess.Play("press ShiftUp", "release", "press LaunchControl", "screen", "press ShiftDown", "release", "press LaunchControl", "screen");
				Assert.Contains("gear: 2", shifted.Split("> screen")[1]);
				Assert.Contains("gear: 1", shifted.Split("> screen")[2]);
				float speed = drivetrain.GetComponent<Rigidbody>().velocity.magnitude;
				InProcess.Play("press Brake", "wait 0.5");
				Assert.True(drivetrain.GetComponent<Rigidbody>().velocity.magnitude < speed);
				// This starts a new tuning race, and Drive runs it to the end, so the first
				// timeslip holds the stock finish time.
				InProcess.Play("release", "tap UIController.ExitGame", "tap UIController.ShowScreen Race", "tap RaceScreen.ShowScreen Tune", "tap RaceScreen.StartTuningRace");
				InProcess.Drive();
				float stock = timing.timeslips[0].finishTime;
				// With these four parts installed, the retried run must finish quicker than the
				// stock run.
				car.InstallModifications(new int[] { Modification.GetByName("Stage 4 Heads").id, Modification.GetByName("Stage 4 Block").id, Modification.GetByName("Stage 2 Cam").id, Modification.GetByName("Stage 4 Tires").id });
				InProcess.Play("tap UIController.HideMessage", "tap DisplayResults.RetryRace");
				InProcess.Drive();
				Assert.True(timing.timeslips[0].finishTime < stock);
			}
			finally
			{
				car.modifications = mods;
				car.modificationStatus = status;
				car.Save();
				// Leaving the race here stops the next test from starting in the middle of one.
				InProcess.Play("tap UIController.ExitGame");
			}
		}

		[Fact]
		public void PauseStopsTheClockResumeRestartsItViewsCycleAndExitRemovesTheCars()
		{
			long cash = GameState.Cash;
			InProcess.Play("tap RaceScreen.StartTuningRace", "wait 2", "tap UIController.PauseGame");
			float paused = Time.time;
			Assert.Contains("Paused", InProcess.Play("wait 10", "screen"));
			// While paused, Time.time does not move through the 10-second wait.
			Assert.Equal(paused, Time.time);
			InProcess.Play("tap UIController.PauseOff", "wait 1");
			// One second after resuming, the clock must have moved 0.99 to 1.05 seconds, which
			// allows for frame steps.
			Assert.InRange(Time.time - paused, 0.99f, 1.05f);

			HashSet<string> views = new HashSet<string>();
			// Each of seven ChangeView taps must show exactly one view, and all seven must be
			// different, so the cycle does not repeat within seven taps.
			for (int i = 0; i < 7; i++)
			{
				MatchCollection on = Regex.Matches(InProcess.Play("tap UIController.ChangeView", "screen"), "view: (\\w+)");
				Assert.Single(on);
				views.Add(on[0].Groups[1].Value);
			}
			Assert.Equal(7, views.Count);

			string exit = InProcess.Play("tap UIController.PauseGame", "tap UIController.ExitGame", "screen", "wait 30", "screen");
			Assert.Contains("Screens: Main", exit);
			Assert.DoesNotContain("Paused", exit);
			Assert.DoesNotContain("RaceOver", exit);
			// Exiting from pause returns the time scale to 1.
			Assert.Equal(1f, Time.timeScale);
			// No car controller may remain under the track after exit.
			foreach (Transform child in UIController.Instance.track.transform)
				Assert.Null(child.GetComponent<MobileCarControllerProxy>());
			Assert.Equal(cash, GameState.Cash);
		}

		[Fact]
		public void FullTreeLightsAmbersHalfASecondApartAndProTreeAllAtOnce()
		{
			foreach (string tree in new string[] { "SetTreeFull", "SetTreePro" })
			{
				float staged = 0f, green = 0f;
				List<float> ambers = new List<float>();
				// The time is recorded only for a full stage; a partial stage leaves the value
				// unchanged.
				StagedHandler onStaged = (lane, full) => staged = full ? Time.time : staged;
				YellowLightHandler onAmber = (lane, light) => ambers.Add(Time.time);
				GreenLightHandler onGreen = lane => green = Time.time;
				timing.Staged += onStaged;
				timing.YellowLight += onAmber;
				timing.GreenLight += onGreen;
				InProcess.Play("tap RaceScreen." + tree, "tap RaceScreen.StartTuningRace", "tap UIController.HideMessage");
				float delay = timing.baseDelay;
				// The loop stops at the first green, or after 1500 frames.
				for (int frame = 0; frame < 1500 && green == 0f; frame++)
					Host.Frame();
				// Handlers are removed before the asserts, so a failure leaves none attached for
				// the next tree.
				timing.Staged -= onStaged;
				timing.YellowLight -= onAmber;
				timing.GreenLight -= onGreen;
				InProcess.Play("tap UIController.ExitGame", "tap UIController.ShowScreen Race", "tap RaceScreen.ShowScreen Tune");

				Assert.Equal(3, ambers.Count);
				Assert.InRange(ambers[0] - staged - delay, -0.025f, 0.025f);
				// Full tree: with staged at 3.0 and a delay of 1.0, the ambers come at 4.0, 4.5
				// and 5.0 and green at 5.5. Pro tree: all three ambers come together and green
				// follows 0.4 later, each within 25 ms.
				float gap = tree == "SetTreeFull" ? 0.5f : 0f;
				Assert.InRange(ambers[1] - ambers[0], gap - 0.025f, gap + 0.025f);
				Assert.InRange(ambers[2] - ambers[1], gap - 0.025f, gap + 0.025f);
				Assert.InRange(green - ambers[2], (tree == "SetTreeFull" ? 0.5f : 0.4f) - 0.025f, (tree == "SetTreeFull" ? 0.5f : 0.4f) + 0.025f);
			}
		}

		/// <summary>
		/// Turns a tuning race into a race against lane 1 by setting lane, mode and dial-ins and
		/// feeding that lane's staged update and finished timeslip. The player then drives, and the
		/// result is read with index 0 as the player and index 1 as the other lane.
		/// </summary>
		Timeslip[] RunAgainst(bool bracket, float playerDial, float reaction, float finishTime, float overUnder)
		{
			InProcess.Play("tap UIController.HideMessage", "tap UIController.ExitGame", "tap UIController.ShowScreen Race", "tap RaceScreen.ShowScreen Tune", "tap RaceScreen.StartTuningRace");
			timing.remoteLane = 1;
			timing.isBracket = bracket;
			timing.dialIn[0] = playerDial;
			timing.dialIn[1] = playerDial;
			Timeslip remote = new Timeslip();
			remote.reactionTime = reaction;
			remote.finishTime = finishTime;
			remote.overUnderTime = overUnder;
			timing.MultiplayerUpdate(TreeStatus.STAGED, RunStage.STAGED, remote, 1);
			timing.MultiplayerRunComplete(1, remote);
			InProcess.Drive();
			Assert.True(timing.raceOver);
			return timing.timeslips;
		}

		[Fact]
		public void HeadsUpGoesToTheFirstAtTheLineAndABracketToTheSmallerBreakout()
		{
			// The other lane crosses at 0.5 + 100 = 100.5, so the player's margin is 100.5 minus
			// the player's own reaction and finish times.
			Timeslip[] slips = RunAgainst(false, 0f, 0.5f, 100f, 0f);
			Assert.True(slips[0].won && !slips[1].won);
			float margin = 100.5f - slips[0].reactionTime - slips[0].finishTime;
			Assert.InRange(slips[0].margin, margin - 0.001f, margin + 0.001f);
			Assert.Equal(-slips[0].margin, slips[1].margin);
			string shown = Regex.Match(InProcess.Play("screen"), "margin: (\\S+)").Groups[1].Value;
			Assert.InRange(float.Parse(shown), margin - 0.001f, margin + 0.001f);

			// Bracket races with a dial of 1000: the other lane wins at an over/under of 1, and
			// loses at -5000, which is far beyond the player's.
			slips = RunAgainst(true, 1000f, 0.5f, 100f, 1f);
			Assert.True(slips[1].won && !slips[0].won);
			slips = RunAgainst(true, 1000f, 0.5f, 1f, -5000f);
			Assert.True(slips[0].won && !slips[1].won);
			InProcess.Play("tap UIController.HideMessage", "tap UIController.ExitGame");
		}

		[Fact]
		public void TimeslipReadsBackWhatItWroteWhateverTheCulture()
		{
			CultureInfo culture = CultureInfo.CurrentCulture;
			// German culture writes decimals with a comma, so this checks that Serialize and the
			// string constructor agree in any culture.
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				Timeslip slip = new Timeslip { reactionTime = -0.123f, sixtyFootTime = 1.5f, sixSixtyFootTime = 6.25f, trap660MPH = 101.7f, finishTime = 9.875f, trap1320MPH = 140.3f, dialTime = 9.9f, overUnderTime = -0.025f, margin = 0.33f, won = true };
				Timeslip copy = new Timeslip(slip.Serialize());
				Assert.Equal(new float[] { -0.123f, 1.5f, 6.25f, 101.7f, 9.875f, 140.3f, 9.9f, -0.025f, 0.33f }, new float[] { copy.reactionTime, copy.sixtyFootTime, copy.sixSixtyFootTime, copy.trap660MPH, copy.finishTime, copy.trap1320MPH, copy.dialTime, copy.overUnderTime, copy.margin });
				Assert.True(copy.won);
				// A string with only three fields gives a reaction time of 0, not 1.5.
				Assert.Equal(0f, new Timeslip("1.5|2|3").reactionTime);
			}
			finally
			{
				CultureInfo.CurrentCulture = culture;
			}
		}
	}
}
