/*
 * Drives multiplayer hosting, joining and racing against a scripted rival in the InProcess scene.
 * It checks the network calls that PhotonNetwork prints, the lobby lines and the money that moves.
 * The constructor resets the network, names the racer Speedy, owns a car and records its dial-in
 * and the XP. Dispose leaves the game, resets the network again and puts the dial-in and XP back,
 * so each test starts alike. List posts a rival's race, Play feeds input lines, RaceAgainst
 * supplies the rival's side of a race and drives ours, and Keys types a PIN.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class OnlineTests : IDisposable
	{
		/// <summary>
		/// Play turns the embedded newlines into separate input lines. The 1.5-second wait gives
		/// the lobby time to connect before the next tap.
		/// </summary>
		const string Lobby = "tap UIController.ShowScreen Race\ntap RaceScreen.ShowScreen Multiplayer\nwait 1.5";

		/// <summary>
		/// Dial-in and XP at the start of each test, put back by Dispose.
		/// </summary>
		readonly float dial;
		readonly long xp;

		public OnlineTests()
		{
			InProcess.Start();
			PhotonNetwork.Reset();
			GameState.IsMember = false;
			GameState.RacerName = "Speedy";
			Vehicle car = InProcess.OwnCar();
			dial = car.dialIn;
			xp = GameState.XP;
			InProcess.Play("tap UIController.HideMessage", "tap UIController.ExitGame");
			// Balances are set after the exit, so every test starts with 5000 cash and no gold.
			InProcess.SetBalances(5000, 0);
		}

		public void Dispose()
		{
			InProcess.Play("tap UIController.HideMessage", "tap UIController.ExitGame");
			PhotonNetwork.Reset();
			GameState.CurrentVehicle.dialIn = dial;
			GameState.CurrentVehicle.Save();
			// AddXP takes a difference, so this returns XP to its recorded value.
			GameState.AddXP(xp - GameState.XP);
		}

		// The other player lists a race it hosts, in a tier 3 car, stage 1.
		static void List(string host, MultiplayerRaceType type, int wager, string pin = "none", float dial = 0f)
		{
			// Builds one rival command line. Car, tree, lane, location and membership are fixed.
			Play("rival host name=" + host + " type=" + type + " wager=" + wager + " pin=" + pin + " dial=" + dial + " car=Exotic_1 tree=FULL lane=0 location=2 member=false");
		}

		// Runs input lines in this process (several to a string, by line), with the stand-ins' prints.
		static string Play(params string[] lines)
		{
			// Joining on newline and then splitting lets callers pass multi-line strings, such as
			// Lobby or the output of Keys, as one argument.
			return InProcess.Play(string.Join("\n", lines).Split('\n'));
		}

		// The other side: their car, the tree's delay when they host, their staging and their finished run.
		static string RaceAgainst(string run)
		{
			// The rival's tree delay is sent only when we are not the host; otherwise an empty
			// line is passed. The run string gives reaction time, 60-foot time, 330 time and
			// speed, and quarter time and speed, in the order the timeslip test reads them back.
			Play("rival car Exotic_14 0", MultiplayerManager.Instance.isHost ? "" : "rival delay 1", "rival stage", "rival run " + run);
			return InProcess.Drive() + Play("screen");
		}

		static string Keys(string pin)
		{
			// "1234" becomes taps Entry1 to Entry4, one per line, followed by Done.
			return string.Join("\n", pin.Select(c => "tap EnterPINScreen.Entry" + c)) + "\ntap EnterPINScreen.Done";
		}

		[Fact]
		public void AHostWhoWinsIsPaidOnceAndHostsNothingMore()
		{
			// NextWager sets the hosted wager to 100, as the create room line in the hosting test
			// shows, so the win leaves 5100.
			string hosted = Play(Lobby, "tap MultiplayerScreen.HostRace HEADS_UP", "tap HostScreen.NextWager", "tap HostScreen.Host", "rival join Rival");
			string raced = RaceAgainst("0.5 5 18 45.5 30 61.25");
			// Exactly one create room call must appear across hosting and racing.
			Assert.Single(Regex.Matches(hosted + raced, "create room"));
			Assert.Contains("You won!", raced);
			Assert.Contains("theirName: Rival", raced);
			Assert.Equal(5100, GameState.Cash);
		}

		[Fact]
		public void InABracketTheRivalWhoBreaksOutOfItsDialLosesToASlowerRun()
		{
			// We set a dial of 5. The rival dials 12 but runs 11.5, which is 0.5 under its dial,
			// so it loses to our slower run.
			Play(Lobby, "tap MultiplayerScreen.HostRace BRACKET", "tap HostScreen.Host", "tap SetDialIn.Entry5", "tap SetDialIn.Done", "wait 0.1", "rival join Rival", "rival dial 12");
			string end = RaceAgainst("0.3 1.8 7 90 11.5 115");
			Assert.Contains("dialIn them: 12", end);
			Assert.Contains("overUnder them: -0.5", end);
			Assert.Contains("wonLost: You won!", end);
		}

		[Fact]
		public void OpeningMultiplayerConnectsAndShowsOpenRaceCountsAndTheLobbyLines()
		{
			List("Rival", MultiplayerRaceType.HEADS_UP, 500);
			string shown = Play(Lobby, "screen");
			Assert.Contains("[Photon] connect", shown);
			Assert.Contains("headsupCount: 1 races", shown);
			Assert.Contains("bracketCount: -- races", shown);
			Assert.Contains("name: Rival | comboDetails: Tier: 3, Stage: 1 | dial: N/A | wager: $500 | treeType: Full Tree", shown);
			List("Short", MultiplayerRaceType.HEADS_UP, 250);
			// The second room is given a color property with two parts. The lobby must still count
			// and list it.
			PhotonNetwork.GetRoomList()[1].customProperties["color"] = "0.5,0.5";
			string more = Play(Lobby, "screen");
			Assert.Contains("headsupCount: 2 races", more);
			Assert.Contains("name: Short |", more);
		}

		[Fact]
		public void HostingListsThePrivateRaceWithItsPinAndABracketRaceAsksTheDialInFirst()
		{
			using (Runner game = new Runner())
			{
				string shown = game.Play("tap UIController.TutorialNever", "tap UIController.HideNoCar", "tap UIController.BuyVehicle", "tap UIController.ShowScreen Race", "tap RaceScreen.ShowScreen Multiplayer", "wait 1.5",
					"tap MultiplayerScreen.HostRace HEADS_UP", "tap HostScreen.NextWager", "tap HostScreen.SetRightLane", "tap HostScreen.SetTreePro", "tap HostScreen.SetPrivate", "tap HostScreen.Host", "wait 1", "screen", "tap UIController.ExitGame",
					"tap UIController.ShowScreen Race", "tap RaceScreen.ShowScreen Multiplayer", "wait 1.5", "tap MultiplayerScreen.HostRace BRACKET", "tap HostScreen.SetPublic", "tap HostScreen.Host", "screen",
					"tap SetDialIn.Entry1", "tap SetDialIn.Entry2", "tap SetDialIn.EntryPoint", "tap SetDialIn.Entry5", "tap SetDialIn.Done", "wait 1", "screen");
				// The PIN is the six digits after "Race PIN: ", at the end of a line.
				string pin = Regex.Match(shown, @"Race PIN: (\d{6})\r?\n").Groups[1].Value;
				Assert.NotEqual("", pin);
				Assert.Matches(@"\[Photon\] create room \S+ \{racerName=Guest, password=" + pin + ", type=0, wager=100, .*treeType=1, lane=1,", shown);
				string bracket = shown.Substring(shown.IndexOf("HostRace BRACKET"));
				// The dial-in prompt must be shown before the bracket room is created.
				Assert.True(bracket.IndexOf("dialIn: 0") < bracket.IndexOf("[Photon] create room"));
				// Entries 1, 2, point and 5 give a dial of 12.5, which is sent with the room. A
				// public room has an empty password.
				Assert.Matches(@"create room \S+ \{racerName=Guest, password=, type=1, .*dial=12.5,", bracket);
				Assert.Contains("waitingLabel: Waiting for competitor to join.\n", bracket.Replace("\r", ""));
			}
		}

		[Fact]
		public void JoiningFromTheLobbyRacesTheOtherPlayerAndPaysTheWagerToTheWinner()
		{
			List("Rival", MultiplayerRaceType.HEADS_UP, 500);
			string joined = Play(Lobby, "tap MultiplayerRaceLine.StartRace @Lobby 1", "wait 0.1");
			Assert.Contains("[Photon] join room room-1-", joined);
			// Joining takes the 500 wager at once. The win returns it and pays 500 more, ending at
			// 5500.
			Assert.Equal(4500, GameState.Cash);
			string end = RaceAgainst("0.3 6.7 24 45.5 40 61.25");
			Assert.Contains("messageLabel: Now racing: Rival", end);
			Assert.Contains("Screens: RaceOver", end);
			Assert.Contains("wonLost: You won!", end);
			Assert.Contains("myName: Speedy", end);
			Assert.Contains("theirName: Rival", end);
			Assert.Equal(5500, GameState.Cash);
		}

		[Fact]
		public void TheirTimeslipCrossesIntactAndOursIsSentAsShownAndALossKeepsTheWager()
		{
			List("Rival", MultiplayerRaceType.HEADS_UP, 500);
			Play(Lobby, "tap MultiplayerRaceLine.StartRace @Lobby 1");
			string end = RaceAgainst("0.125 0.583 2.1 45.5 3.5 61.25");
			Assert.Contains("wonLost: You lost!", end);
			Assert.Contains("payout: -$500", end);
			// A loss keeps the 500 taken when joining.
			Assert.Equal(4500, GameState.Cash);
			foreach (string shown in new string[] { "rt them: 0.125", "sixty them: 0.583", "sixSixtyET them: 2.1", "sixSixtyMPH them: 45.5", "quarterET them: 3.5", "quarterMPH them: 61.25" })
				Assert.Contains(shown, end);
			// Our own run is read back from the ReceiveRunComplete print and must match the
			// rounded times shown.
			Timeslip sent = new Timeslip(Regex.Match(end, "ReceiveRunComplete\\(1, \"([^\"]*)\"\\)").Groups[1].Value);
			Assert.True(sent.finishTime > 0f);
			Assert.Contains("quarterET you: " + Utility.Round(sent.finishTime), end);
			Assert.Contains("quarterMPH you: " + Utility.Round(sent.trap1320MPH), end);
			Assert.Contains("rt you: " + Utility.Round(sent.reactionTime), end);
		}

		[Fact]
		public void TypingAListedPinJoinsThatPrivateRaceAndAnyOtherPinIsNotFound()
		{
			List("Hidden", MultiplayerRaceType.HEADS_UP, 250, "123456");
			// 123455 differs from the listed 123456 in its last digit, so no room is joined.
			string wrong = Play(Lobby, "tap UIController.EnterPIN", Keys("123455"), "screen");
			Assert.Contains("messageLabel: Race not found!", wrong);
			Assert.DoesNotContain("join room", wrong);
			string right = Play("tap UIController.HideMessage", "tap EnterPINScreen.Clear", Keys("123456"), "wait 0.1", "screen");
			Assert.Contains("[Photon] join room room-", right);
			Assert.Contains("Screens: Play", right);
			// The private race's 250 wager is taken on joining: 5000 - 250 = 4750.
			Assert.Equal(4750, GameState.Cash);
		}

		[Fact]
		public void AWagerBeyondCashAndGoldOpensBuyGoldWhetherHostingOrJoiningAndTakesNothing()
		{
			List("Rival", MultiplayerRaceType.HEADS_UP, 500);
			List("Hidden", MultiplayerRaceType.HEADS_UP, 500, "424242");
			InProcess.SetBalances(50, 0);
			// Three routes lead to a wager: the lobby line, a typed PIN, and hosting with one
			// NextWager step. Each must stop at BuyCoins with the 50 cash untouched and no room
			// created or joined.
			foreach (string way in new string[] { "tap MultiplayerRaceLine.StartRace @Lobby 1", "tap UIController.EnterPIN\n" + Keys("424242"), "tap MultiplayerScreen.HostRace HEADS_UP\ntap HostScreen.NextWager\ntap HostScreen.Host" })
			{
				string shown = Play(Lobby, way, "screen");
				Assert.Contains("Screens: BuyCoins", shown);
				Assert.Contains("messageLabel: You don't have enough cash for that wager.", shown);
				Assert.DoesNotContain(" room ", shown);
				Assert.Equal(50, GameState.Cash);
			}
		}

		[Fact]
		public void APrivateRaceGetsASixDigitPinNoListedRaceHas()
		{
			string host = Lobby + "\ntap MultiplayerScreen.HostRace HEADS_UP\ntap HostScreen.SetPrivate";
			// Reseeding with 7 and drawing once with Range(1, 9) before RandomString(6) predicts
			// the PIN that hosting draws after the same reseed.
			UnityEngine.Random.InitState(7);
			UnityEngine.Random.Range(1, 9);
			string drawn = Utility.RandomString(6);
			Play(host);
			UnityEngine.Random.InitState(7);
			Assert.Contains("Race PIN: " + drawn, Play("tap HostScreen.Host", "screen", "tap UIController.ExitGame"));
			// Once a listed race holds that PIN, the same seed must give a different six-digit
			// PIN.
			List("Taken", MultiplayerRaceType.GRUDGE, 0, drawn);
			Play(host);
			UnityEngine.Random.InitState(7);
			string shown = Play("tap HostScreen.Host", "screen");
			Assert.Matches(@"Race PIN: \d{6}", shown);
			Assert.DoesNotContain("PIN: " + drawn, shown);
		}

		[Fact]
		public void EachLobbyCountsAndListsOnlyOpenPublicRacesOfItsType()
		{
			List("Rival", MultiplayerRaceType.HEADS_UP, 0);
			// The private race is left out of both the count and the list.
			List("Hidden", MultiplayerRaceType.HEADS_UP, 0, "123456");
			List("Brax", MultiplayerRaceType.BRACKET, 250, "none", 12.5f);
			string shown = Play(Lobby, "screen", "tap MultiplayerScreen.ShowBracketLobby", "screen");
			Assert.Contains("headsupCount: 1 races", shown);
			Assert.Contains("bracketCount: 1 races", shown);
			Assert.DoesNotContain("name: Hidden", shown);
			string bracket = shown.Substring(shown.IndexOf("ShowBracketLobby"));
			Assert.Contains("name: Brax | comboDetails: Tier: 3, Stage: 1 | dial: 12.50 | wager: $250", bracket);
			Assert.DoesNotContain("name: Rival", bracket);
			Assert.Contains("name: Rival", shown.Substring(0, shown.IndexOf("ShowBracketLobby")));
			// After Rival's race is joined and left, the lobby no longer lists it and the count
			// shows --.
			string after = Play("tap MultiplayerScreen.ShowHeadsupLobby", "tap MultiplayerRaceLine.StartRace @Lobby 1", "tap UIController.ExitGame", Lobby, "screen");
			Assert.Contains("join room room-1-", after);
			Assert.Contains("headsupCount: -- races", after);
			Assert.DoesNotContain("name: Rival", after);
		}

		[Fact]
		public void IndexRacesUseTheirFixedDialsWithoutAskingWhetherHostingOrJoining()
		{
			// Each entry gives the host button, the type field expected in the room and the race's
			// fixed dial.
			foreach (string index in new string[] { "INDEX1050 type=3 10.5", "INDEX590 type=5 5.9" })
			{
				string[] part = index.Split(' ');
				string shown = Play(Lobby, "tap MultiplayerScreen.HostRace " + part[0], "tap HostScreen.SetPublic", "tap HostScreen.Host", "screen", "tap UIController.ExitGame");
				Assert.Matches(@"create room \S+ \{racerName=Speedy, password=, " + part[1] + ", .*dial=" + part[2] + ",", shown);
				Assert.Contains("ReceiveDialIn(" + part[2] + ")", shown);
				// No dial-in prompt appears. The fixed dial is sent at once through ReceiveDialIn.
				Assert.DoesNotContain("dialIn: ", shown);
			}
			List("Indy", MultiplayerRaceType.INDEX890, 0);
			string joined = Play(Lobby, "tap MultiplayerScreen.Show890Lobby", "tap MultiplayerRaceLine.StartRace @Lobby 1", "screen");
			Assert.Contains("join room room-", joined);
			// Joining an INDEX890 race sends its fixed dial of 8.9.
			Assert.Contains("ReceiveDialIn(8.9)", joined);
			Assert.DoesNotContain("dialIn: ", joined);
		}
	}
}
