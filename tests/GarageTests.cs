/*
 * Exercises the garage, upgrade, tune and settings screens. GarageTests drives a fresh Runner from
 * the game's start, closing the tutorial offer and the no-car notice, and splits its output at
 * each screen command so that s[1] is the first dump. GarageStateTests works in the shared
 * InProcess scene instead. It sets ownership, installed upgrades, XP, balances and wear directly
 * through Vehicle and GameState before tapping. It then undoes the ownership and wear it changed,
 * so later tests find cars as they were.
 */
using System.Linq;
using Xunit;
using Color = UnityEngine.Color;

namespace Tests
{
	public class GarageTests
	{
		const string Next = "tap UIController.NextVehicle", Previous = "tap UIController.PreviousVehicle", Buy = "tap UIController.BuyVehicle";
		/// <summary>
		/// Tapped first in each Runner test so that the garage receives the later input.
		/// </summary>
		static readonly string[] Start = { "tap UIController.TutorialNever", "tap UIController.HideNoCar" };

		static string[] Screens(string output)
		{
			// s[0] is the output before the first screen command. s[n] is the n-th dump and
			// whatever follows it up to the next one.
			return output.Split("> screen");
		}

		static string Card(string screen, int n)
		{
			// The first line of the dump that holds the card for upgrade n. First throws if no
			// such card is shown.
			return screen.Split('\n').First(l => l.Contains("[Upgrade " + n + "]"));
		}

		static string[] Lines(params object[] parts)
		{
			// Flattens a mix of single strings and string arrays into one input list. Any other
			// argument type fails the cast.
			return parts.SelectMany(p => p as string[] ?? new[] { (string)p }).ToArray();
		}

		[Fact]
		public void TheGarageShowsEachCarsTierStagePriceAndBars()
		{
			using (Runner game = new Runner())
			{
				// s[1] is the starting car and s[2] is one Next on. s[3] comes after two Previous
				// taps: one goes back to the start and one goes past it, to the $19,000 car.
				string[] s = Screens(game.Play(Lines(Start, "screen", Next, "screen", Previous, Previous, "screen")));
				Assert.Contains("tierLabel: Tier: 1", s[1]);
				Assert.Contains("stageLabel: Stage: 1", s[1]);
				Assert.Contains("vehicleCostCash: $18,000", s[1]);
				Assert.Contains("vehiclePower: 0.07", s[1]);
				Assert.Contains("tierLabel: Tier: 4", s[2]);
				Assert.Contains("vehicleCostCash: $75,000", s[2]);
				Assert.Contains("vehiclePower: 0.10", s[2]);
				Assert.Contains("vehicleCostCash: $19,000", s[3]);
			}
		}

		[Fact]
		public void ASwipeInTheGarageMovesBetweenCarsAsItsButtonsDoAndElsewhereNothing()
		{
			using (Runner game = new Runner())
			{
				// The first swipe is sent before the start prompts close. s[1] matches a single
				// Next, which shows that the first swipe moved nothing.
				string[] s = Screens(game.Play(Lines("swipe left", Start, "swipe left", "screen", "swipe right", "swipe right", "screen")));
				Assert.Contains("vehicleCostCash: $75,000", s[1]);
				Assert.Contains("vehicleCostCash: $19,000", s[2]);
			}
		}

		[Fact]
		public void ACarIsBoughtWithCashOrItsShortfallOpensBuyGold()
		{
			using (Runner game = new Runner())
			{
				// Five Previous taps reach a car that needs 100 XP to be bought for cash, so Buy
				// opens BuyCoins and cash stays at 21,000. Five Next taps come back to the $18,000
				// starting car, and buying it leaves 3,000. The $19,000 car one step back is then
				// out of reach.
				string[] s = Screens(game.Play(Lines(Start, Previous, Previous, Previous, Previous, Previous, Buy, "screen", "tap UIController.HideMessage", "tap UIController.ShowScreen Main",
					Next, Next, Next, Next, Next, Buy, "screen", Previous, Buy, "screen")));
				Assert.Contains("Screens: BuyCoins", s[1]);
				Assert.Contains("must be purchased with gold unless you have at least 100 XP - you have 0XP", s[1]);
				Assert.Contains("Cash: $21,000", s[1]);
				Assert.Contains("Cash: $3,000", s[2]);
				Assert.Contains("Active: Active", s[2]);
				Assert.Contains("Looks like you're out of cash!", s[3]);
			}
		}

		[Fact]
		public void UpgradesAreBoughtInstalledAndUninstalledOnePerGroup()
		{
			using (Runner game = new Runner())
			{
				string on = "tap ModificationDisplay.On", exhaust = "tap UpgradeListHandler.ShowType EXHAUST";
				string[] s = Screens(game.Play(Lines(Start, Buy, "tap UIController.ShowScreen Upgrade", exhaust, "screen",
					on + "BuyNow @Upgrade 1", "screen", on + "BuyNow @Upgrade 2", "screen", on + "InstallNow @Upgrade 1", "screen",
					on + "UninstallNow @Upgrade 1", "screen", "tap UpgradeListHandler.ShowType APPEARANCE", on + "BuyNow @Upgrade 1", "screen",
					"tap UIController.HideMessage", "tap UIController.ShowScreen Upgrade", exhaust, on + "BuyNow @Upgrade 4", "screen")));
				Assert.Contains("Stage 1 Intake | cashCost: $500 | goldCost: 5 | power: 0.17 | newPower: 0.17", Card(s[1], 1));
				Assert.Contains("Installed", Card(s[2], 1));
				// The car left 3,000, and the $500 first card took it to 2,500. Reaching 1,500
				// means the second card cost 1,000.
				Assert.Contains("Cash: $1,500", s[3]);
				Assert.Contains("Install (OnInstallNow)", Card(s[3], 1));
				// Only one exhaust upgrade is installed at a time. The newer one replaces card 1,
				// which drops back to Install.
				Assert.Contains("Installed", Card(s[3], 2));
				Assert.Contains("power: 0.18", Card(s[3], 3));
				Assert.Contains("Installed", Card(s[4], 1));
				Assert.Contains("Install (OnInstallNow)", Card(s[4], 2));
				Assert.Contains("Install (OnInstallNow)", Card(s[5], 1));
				// Appearance card 1 cannot be bought with cash.
				Assert.Contains("must be purchased with gold", s[6]);
				// Card 4 costs more than the 1,500 left.
				Assert.Contains("Looks like you're out of cash!", s[7]);
			}
		}

		[Fact]
		public void TheTuneIsKeptOnLeavingAndClearedOnTheSecondTap()
		{
			using (Runner game = new Runner())
			{
				string[] s = Screens(game.Play(Lines(Start, Buy, "tap UIController.ShowScreen Tune", "tap TuneScreen.ShowScreen Gears",
					"tap TuningSlider.Increase @firstRatio", "tap TuningSlider.Increase @firstRatio", "tap TuningSlider.Decrease @rearRatio",
					"tap UIController.ShowScreen Main", "tap UIController.ShowScreen Tune", "tap TuneScreen.ShowScreen Gears", "screen",
					"tap TuneScreen.ClearTune", "screen", "tap UIController.HideMessage", "tap TuneScreen.ClearTune", "screen",
					"tap UIController.HideMessage", "tap TuneScreen.BuyTune", "screen")));
				// After the revert, s[3] shows stock first gear at 3.66. Two Increase steps show
				// 3.68 here, so one step is 0.01. The values survive leaving the screen and
				// opening it again.
				Assert.Contains("firstRatio value: 3.68", s[1]);
				Assert.Contains("rearRatio value: 6.08", s[1]);
				// The first ClearTune only warns. The second one reverts the tune to stock.
				Assert.Contains("you must tap the clear button again", s[2]);
				Assert.Contains("Tune reverted to stock!", s[3]);
				Assert.Contains("firstRatio value: 3.66", s[3]);
				Assert.Contains("Screens: BuyCoins", s[4]);
			}
		}

		[Fact]
		public void SettingsRefuseABadNameAndKeepTheCleanNameAndToggles()
		{
			using (Runner game = new Runner())
			{
				string first = game.Play("tap UIController.TutorialNever", "tap UIController.ShowScreen Settings", "type racerName Bob", "screen",
					"tap UIController.HideMessage", "type racerName Fast|Eddie", "type racerName ABCDEFGHIJKLMNOPQRSTU", "screen",
					"tap SettingsScreen.DisableSound", "tap SettingsScreen.DisableGooglePlay", "tap SettingsScreen.EnableErrorLogging",
					"tap SettingsScreen.DisableVideoAds", "tap SettingsScreen.ChooseLow");
				// Bob is under the length minimum. Fast|Eddie is stored as FastEddie. The
				// 21-letter name is refused, so FastEddie stays.
				Assert.Contains("Name must be more than 4 characters long.", Screens(first)[1]);
				Assert.Contains("Name must be less than 20 characters long.", Screens(first)[2]);
				// Reopening Settings shows the stored values: the accepted name and each toggled
				// option.
				string later = game.Play("tap UIController.ShowScreen Settings", "screen");
				foreach (string shown in new string[] { "racerName: FastEddie", "low: on", "enableSound: off", "enableGooglePlay: off", "enableErrorLogging: on", "enableVideoAds: off" })
					Assert.Contains(shown, later);
			}
		}
	}

	// Jobs and rules needing money, gold or wear set up in the shared scene.
	public class GarageStateTests
	{
		/// <summary>
		/// Each test starts from InProcess.Start with membership off and with the tutorial and any
		/// message closed.
		/// </summary>
		public GarageStateTests()
		{
			InProcess.Start();
			GameState.IsMember = false;
			InProcess.Play("tap UIController.TutorialNever", "tap UIController.HideMessage");
		}

		// The car at index, owned with only these upgrades, made current.
		static Vehicle Own(int index, params string[] installed)
		{
			Vehicle car = Vehicle.Vehicles[index];
			car.isOwned = true;
			car.modifications = new int[0];
			car.modificationStatus = new int[0];
			// Both arrays are cleared and saved first, so the car is stored with no upgrades.
			// AddModification then adds each named upgrade as installed.
			car.Save();
			foreach (string name in installed)
				car.AddModification(Modification.GetByName(name).id, true);
			// Making the car current points later garage, tune and upgrade taps at it.
			GameState.CurrentVehicle = car;
			return car;
		}

		// Main as a later launch shows it, then the garage from the current car, stepped back.
		static string Garage(int back, params string[] lines)
		{
			// The flag is cleared first. The start lines then show Main and close the no-car
			// notice, and the back Previous taps step from the current car before the given lines
			// run.
			Example.Scene.ui.inGarage = false;
			string[] start = { "tap UIController.ShowScreen Main", "tap UIController.HideNoCar" };
			return InProcess.Play(start.Concat(Enumerable.Repeat("tap UIController.PreviousVehicle", back)).Concat(lines).ToArray());
		}

		static void Unown(int index)
		{
			Vehicle.Vehicles[index].isOwned = false;
			Vehicle.Vehicles[index].Save();
		}

		/// <summary>
		/// AddXP takes a difference, so passing the target minus the current total sets XP exactly.
		/// At 40 XP, SetXP(100) adds 60.
		/// </summary>
		static void SetXP(long xp)
		{
			GameState.AddXP(xp - GameState.XP);
		}

		[Fact]
		public void AnOwnedCarIsActivated()
		{
			Own(1);
			Own(0);
			// The output is split at the ActivateVehicle tap. s[0] holds the dump before
			// activation and s[1] the dump after it.
			string[] s = Garage(1, "screen", "tap UIController.ActivateVehicle", "screen").Split("> tap UIController.ActivateVehicle");
			// Ownership of car 1 is undone before the asserts, so a failing check cannot leave the
			// car owned.
			Unown(1);
			Assert.Contains("Activate (ActivateVehicle)", s[0]);
			Assert.Contains("Active: Active", s[1]);
			// Activation stores the car's name under CurrentVehicle in DataStore.
			Assert.Equal("Exotic_13", DataStore.GetString("CurrentVehicle"));
		}

		[Fact]
		public void CustomPaintCostsGoldAndItsSlidersRepaintAndSave()
		{
			Vehicle car = Own(0);
			InProcess.SetBalances(20000, 100);
			// Sliding before the paint upgrade is bought finds no slider.
			Assert.Contains("Slide needs a slider on screen", Garage(0, "slide red 0.9"));
			string shown = InProcess.Play("tap UIController.ShowScreen Upgrade", "tap UpgradeListHandler.ShowType APPEARANCE", "tap ModificationDisplay.OnBuyNow @Upgrade 7",
				"tap UIController.ShowScreen Main", "slide red 0.9", "slide green 0.1", "slide blue 0.2", "screen");
			// Paint upgrade 7 takes all 100 gold and no cash.
			Assert.Contains("Cash: $20,000", shown);
			Assert.Contains("Gold: 0", shown);
			Assert.Equal(0.9f, Example.Scene.ui.vehicles[0].GetComponent<ApplyVehicleStyle>().mainMaterial.color.r, 3);
			// The color is set to black and reloaded, which shows the slider values were saved and
			// not only displayed.
			car.color = Color.black;
			car.LoadUserData();
			Assert.Equal(new Color(0.9f, 0.1f, 0.2f), car.color);
		}

		[Fact]
		public void RepairRestoresEngineAndTyresForItsCostOrOpensBuyGold()
		{
			Own(0);
			GameState.EngineState = 10;
			GameState.TireState = 12;
			InProcess.SetBalances(1000, 0);
			string shown = Garage(0, "screen", "tap UIController.RepairNow", "screen");
			// Before repair, an engine state of 10 reads 90% and the repair costs $300.
			Assert.Contains("engineState: 90%", shown);
			Assert.Contains("repairCost: $300", shown);
			string after = shown.Split("> tap UIController.RepairNow")[1];
			// Paying 300 of the 1000 leaves 700 and brings the engine to 100%.
			Assert.Contains("Cash: $700", after);
			Assert.Contains("engineState: 100%", after);
			GameState.EngineState = 10;
			InProcess.SetBalances(0, 0);
			// With no money, repair opens BuyCoins and wear stays at 10. The value is then set
			// back to 20.
			Assert.Contains("Screens: BuyCoins", InProcess.Play("tap UIController.RepairNow", "screen"));
			Assert.Equal(10, GameState.EngineState);
			GameState.EngineState = 20;
		}

		[Fact]
		public void UnderItsXPLimitACarSellsForGoldOnly()
		{
			Unown(5);
			Own(0);
			SetXP(0);
			InProcess.SetBalances(30000, 0);
			// At 0 XP, car 5 cannot be bought with cash, even with 30,000.
			Assert.Contains("at least 100 XP", Garage(5, "tap UIController.BuyVehicle", "screen"));
			Assert.False(Vehicle.Vehicles[5].isOwned);
			InProcess.SetBalances(30000, 300);
			InProcess.Play("tap UIController.HideMessage", "tap UIController.BuyVehicle");
			// With 300 gold the car is bought in gold and cash stays at 30,000. The end state
			// shows 20 gold left, so the gold purchase took 280.
			Assert.Equal(30000, GameState.Cash);
			Unown(5);
			Own(0);
			SetXP(100);
			// At 100 XP the same car sells for cash: 30,000 - 28,000 = 2,000, and gold stays at
			// 20.
			Garage(5, "tap UIController.BuyVehicle");
			SetXP(0);
			Unown(5);
			Assert.Equal(2000, GameState.Cash);
			Assert.Equal(20, GameState.Gold);
		}

		[Fact]
		public void TotalsAndShowroomFollowInstalledUpgradesOnePerGroup()
		{
			Vehicle car = Own(0, "Stage 1 Intake", "Stage 1 Headers", "Stage 2 Block", "Stage 3 Valves", "Stage 1 Tires");
			car.AddModification(Modification.GetByName("Stage 2 Intake").id, false);
			car.LoadUserData();
			// Power multiplies the base of 600 by one factor per installed power upgrade: 1.02 for
			// Stage 1 Intake, and 1.08, 1.08 and 1.1 for the others. The uninstalled Stage 2
			// Intake adds nothing.
			Assert.Equal(600 * 1.02 * 1.08 * 1.08 * 1.1, car.TotalPower, 1);
			// Excluding the Stage 3 Intake id also drops the installed intake's 1.02, so the
			// exclusion covers that upgrade's whole group.
			Assert.Equal(600 * 1.08 * 1.08 * 1.1, car.TotalPowerExcluded(Modification.GetByName("Stage 3 Intake").id), 1);
			Assert.Equal(50 * 1.1 * 1.15, car.TotalStrength, 2);
			Assert.Equal(1200 * 0.94, car.TotalWeight, 1);
			Assert.Equal(4 * 1.2, car.TotalGrip, 2);
			// Installing card 2 of the exhaust list swaps Stage 1 Intake out, and the intake
			// factor becomes 1.05.
			InProcess.Play("tap UIController.ShowScreen Upgrade", "tap UpgradeListHandler.ShowType EXHAUST", "tap ModificationDisplay.OnInstallNow @Upgrade 2");
			Assert.False(car.HasModificationInstalled("Stage 1 Intake"));
			Assert.True(car.HasModificationInstalled("Stage 1 Headers"));
			Assert.Equal(600 * 1.05 * 1.08 * 1.08 * 1.1, car.TotalPower, 1);
			Own(0, "Stage 4 Block", "Stage 4 Heads", "Stage 3 Valves");
			Assert.Equal(96, car.TotalStrength);
			// GetStage bands power: up to 1000 is stage 1, up to 1750 is stage 2, up to 2500 is
			// stage 3, and anything above is stage 4. 1000.5 already counts as stage 2.
			Assert.Equal(new int[] { 1, 1, 2, 2, 3, 3, 4 }, new float[] { 600, 1000, 1000.5f, 1750, 1751, 2500, 2501 }.Select(Vehicle.GetStage));
			Own(0, "Wheel 1", "Wheelie Bar", "Stage 1 Supercharger").LoadUserData();
			Garage(0);
			UnityEngine.Transform showroom = Example.Scene.ui.vehicles[0].transform;
			// The showroom model follows the upgrades: Wheel 1 puts a drag wheel under wheelFL,
			// and the wheelie bar and supercharger hood are switched on.
			Assert.Equal("02Whl Drag FL(Clone)", showroom.Find("wheelFL").GetChild(0).name);
			Assert.True(showroom.Find("wheelieBars").gameObject.activeSelf);
			Assert.True(showroom.Find("Car/Hood_Supercharger").gameObject.activeSelf);
			Vehicle other = Vehicle.Vehicles[1];
			// Installing two intakes in one call keeps only the later one.
			other.InstallModifications(new int[] { Modification.GetByName("Stage 1 Intake").id, Modification.GetByName("Stage 2 Intake").id });
			other.LoadUserData();
			Assert.False(other.HasModificationInstalled("Stage 1 Intake"));
			Assert.True(other.HasModificationInstalled("Stage 2 Intake"));
			// A car with a supercharger reads Blown. One with only an intake reads Naturally
			// Aspirated.
			Assert.Equal("Naturally Aspirated", other.PowerAdder);
			Assert.Equal("Blown", car.PowerAdder);
			// Car 1's upgrades are cleared and saved, so it is left bare.
			other.modifications = new int[0];
			other.modificationStatus = new int[0];
			other.Save();
		}

		[Fact]
		public void ATuneRoundTripsAndABadOneFallsBackToStock()
		{
			Vehicle car = Own(0);
			car.tune = TuneTable.GetTune(1500);
			string saved = car.tune.Serialized;
			car.Save();
			car.LoadUserData();
			// A tune from GetTune(1500) comes through Save and LoadUserData unchanged and is still
			// a user tune.
			Assert.True(car.tune.isUserTune);
			Assert.Equal(saved, car.tune.Serialized);
			// A string with only three values is not taken as a user tune and keeps a maxRPM of
			// 7500.
			TuneTable bad = new TuneTable("3.1|2.2|1.5");
			Assert.False(bad.isUserTune);
			Assert.Equal(7500, bad.maxRPM);
		}

		[Fact]
		public void AutoTuneCostsGoldAndAdjustableTuneOpensLaunch()
		{
			Vehicle car = Own(0);
			InProcess.SetBalances(6000, 60);
			string shown = InProcess.Play("tap UIController.ShowScreen Main", "tap UIController.ShowScreen Tune", "screen", "tap TuneScreen.BuyTune", "screen",
				"tap UIController.HideMessage", "tap TuneScreen.BuyLaunch", "screen");
			// s[1] is the tune screen before buying, s[2] is after BuyTune, and s[3] is after
			// BuyLaunch.
			string[] s = shown.Split("> screen");
			Assert.Contains("Adjustable Tune needed", s[1]);
			Assert.Contains("Tune has been applied. Good luck!", s[2]);
			// The auto tune takes 50 of the 60 gold and sets the shift light to 6800.
			Assert.Contains("Gold: 10", s[2]);
			Assert.Contains("shiftLight value: 6800.00", s[2]);
			// BuyLaunch takes 5,000 cash and installs Adjustable Tune, which clears the warning.
			Assert.Contains("Cash: $1,000", s[3]);
			Assert.DoesNotContain("Adjustable Tune needed", s[3]);
			Assert.True(car.HasModificationInstalled("Adjustable Tune"));
		}
	}
}
