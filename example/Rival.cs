/*
 * Turns one text line into what a remote player's game would send. The first word picks the verb
 * and the rest carry figures or key=value pairs. "host" builds room properties through Pairs,
 * Value and List; "join" adds a named remote player to a room we host. The remaining verbs deliver
 * RPCs through Send, which calls Other first to require a rival in the room. "stage" and "run"
 * also need Lane, so they work only once RaceTiming has a non-negative remoteLane. Missing words,
 * keys, cars or race state throw ArgumentException, and figures that will not parse fail in the
 * parse calls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// The other player's device, played from "rival" lines through the Photon stand-in's seams.
	/// Each verb is one thing that device's copy of the game sends, made as the game's own online
	/// code makes it; every name, figure and choice comes from the line.
	/// </summary>
	public static class Rival
	{
		public static void Play(string text)
		{
			// RemoveEmptyEntries keeps repeated spaces from producing empty words. A blank line
			// gives no words, reaches the switch as an empty verb and lands in default.
			string[] words = text.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			switch (words.Length > 0 ? words[0] : string.Empty)
			{
				case "host":
					List(Pairs(words));
					break;
				case "join":
					if (!PhotonNetwork.inRoom || !PhotonNetwork.isMasterClient || PhotonNetwork.otherPlayers.Length > 0)
						throw new ArgumentException("No race we host is waiting for a rival");
					// Everything after the four letters of "join" becomes the player's name, inner
					// spaces included, so "join  Fast Eddie" yields "Fast Eddie".
					PhotonNetwork.RemotePlayerJoins(text.Substring(4).Trim());
					break;
				case "car":
					// The dial-in is read before words[1] is indexed, so a line under three words
					// throws from Number instead of going out of range.
					float dialIn = Number(words, 2);
					Vehicle car = Car(words[1]);
					// The payload is the rival's name, dial-in and serialized car joined by '|'.
					Send("ReceiveVehicle", Other().name + "|" + dialIn + "|" + car.Serialized());
					PhotonNetwork.InstantiateRemote(car.resourceName, Vector3.zero, Quaternion.identity);
					break;
				case "delay":
					// A host never receives the tree delay from its rival, so sending it while we
					// host is refused.
					if (MultiplayerManager.Instance.isHost)
						throw new ArgumentException("The rival sends the tree's delay only when it hosts");
					Send("ReceiveBaseDelay", Number(words, 1));
					break;
				case "dial":
					Send("ReceiveDialIn", Number(words, 1));
					break;
				case "stage":
					// A fresh, empty Timeslip goes with the staged state, because no run has
					// happened yet.
					Send("ReceiveUpdate", (int)TreeStatus.STAGED, (int)RunStage.STAGED, new Timeslip().Serialize(), Lane());
					break;
				case "run":
					int lane = Lane();
					Timeslip slip = new Timeslip();
					slip.reactionTime = Number(words, 1);
					slip.sixtyFootTime = Number(words, 2);
					slip.sixSixtyFootTime = Number(words, 3);
					slip.trap660MPH = Number(words, 4);
					slip.finishTime = Number(words, 5);
					slip.trap1320MPH = Number(words, 6);
					// The dial comes from our own RaceTiming for the rival's lane, not from the
					// line.
					slip.dialTime = RaceTiming.Instance.dialIn[lane];
					// Example: a finish of 9.52 against a dial of 9.40 gives an over/under of
					// 0.12, and a negative result means the run beat its dial.
					slip.overUnderTime = slip.finishTime - slip.dialTime;
					Send("ReceiveRunComplete", lane, slip.Serialize());
					break;
				default:
					throw new ArgumentException("Rival needs host, join, car, delay, dial, stage or run: " + text);
			}
		}

		/// <summary>
		/// Lists an open race the rival hosts, its room properties under the keys the game's own
		/// MultiplayerManager writes, the car's own from that car.
		/// </summary>
		static void List(Dictionary<string, string> line)
		{
			// The car is looked up first, so an unknown car name throws before any other key is
			// read.
			Vehicle car = Car(Value(line, "car"));
			string pin = Value(line, "pin");
			ExitGames.Client.Photon.Hashtable room = new ExitGames.Client.Photon.Hashtable() {
				{ "racerName", Value(line, "name") },
				{ "password", pin == "none" ? string.Empty : pin },
				{ "type", (int)Enum.Parse<MultiplayerRaceType>(Value(line, "type"), true) },
				{ "wager", int.Parse(Value(line, "wager")) },
				{ "powerAdder", car.PowerAdder },
				{ "tires", car.tires },
				{ "dial", float.Parse(Value(line, "dial"), CultureInfo.InvariantCulture) },
				{ "treeType", (int)Enum.Parse<TreeType>(Value(line, "tree"), true) },
				{ "lane", int.Parse(Value(line, "lane")) },
				{ "isMember", bool.Parse(Value(line, "member")) },
				{ "color", car.color.r + "," + car.color.g + "," + car.color.b },
				{ "wheelieBars", car.hasWheelieBar },
				{ "stage", car.Stage },
				{ "tier", car.tier },
				{ "location", int.Parse(Value(line, "location")) }
			};
			// The racer's name is passed again as the room's own name, beside its "racerName"
			// property.
			PhotonNetwork.ListRemoteRoom(room, Value(line, "name"));
		}

		static Dictionary<string, string> Pairs(string[] words)
		{
			Dictionary<string, string> pairs = new Dictionary<string, string>();
			for (int i = 1; i < words.Length; i++)
			{
				// The limit of 2 keeps later '=' signs in the value, so "pin=a=b" gives key "pin"
				// and value "a=b".
				string[] pair = words[i].Split('=', 2);
				if (pair.Length != 2)
					throw new ArgumentException("Rival host takes key=value words: " + words[i]);
				// A repeated key overwrites the earlier one, so the last word with that key wins.
				pairs[pair[0]] = pair[1];
			}
			return pairs;
		}

		static string Value(Dictionary<string, string> line, string key)
		{
			if (!line.ContainsKey(key))
				throw new ArgumentException("Rival host needs name, type, wager, pin, dial, car, tree, lane, location and member; " + key + "= is missing");
			return line[key];
		}

		static float Number(string[] words, int index)
		{
			// index counts words after the verb. "run" with only five figures has six words, so
			// Number(words, 6) throws "needs 6 figure(s)".
			if (index >= words.Length)
				throw new ArgumentException("Rival " + words[0] + " needs " + index + " figure(s) after its verb");
			return float.Parse(words[index], CultureInfo.InvariantCulture);
		}

		static Vehicle Car(string name)
		{
			Vehicle car = Vehicle.GetByResourceName(name);
			if (car == null)
				throw new ArgumentException("No car named " + name);
			return car;
		}

		static PhotonPlayer Other()
		{
			if (!PhotonNetwork.inRoom || PhotonNetwork.otherPlayers.Length == 0)
				throw new ArgumentException("No rival is in a race with us");
			return PhotonNetwork.otherPlayers[0];
		}

		// The rival's lane: the one opposite ours in the online race under way.
		static int Lane()
		{
			// Called only for its check that a rival is present; the returned player is not used.
			Other();
			if (RaceTiming.Instance.remoteLane < 0)
				throw new ArgumentException("No online race is under way");
			return RaceTiming.Instance.remoteLane;
		}

		static void Send(string methodName, params object[] args)
		{
			Other();
			// Goes through the MultiplayerManager's PhotonView, so the RPC reaches the same
			// handlers the game registers there.
			PhotonNetwork.DeliverRPC(MultiplayerManager.Instance.photonView, methodName, args);
		}
	}
}
