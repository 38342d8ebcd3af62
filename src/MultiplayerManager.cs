/*
 * Connects the race screens to the Photon network for two-player drag races. A host creates a
 * two-seat room, and its lobby-visible properties describe the host's car and race settings. Other
 * clients list those rooms through GetRaces and join one through JoinRace. Creating and joining
 * both pass through DialInComplete, and joining continues in OnJoinedRoom, which exchanges dial-in
 * and vehicle data and starts the race. During the run, the Send and Set methods push state to the
 * opponent as RPCs, and the matching private Receive methods apply it to RaceTiming, GameState or
 * the opponent's car proxy.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

public class MultiplayerManager : Photon.MonoBehaviour {
    /// <summary>
    /// Proxy for the opponent's car. The throttle, RPM and burnout RPCs are ignored while it is
    /// null, and HaveNetworkCar applies the opponent's style to it.
    /// </summary>
    public MobileCarControllerProxy networkCar;
    /// <summary>
    /// Assigned in Start, so it stays null until this component's Start has run.
    /// </summary>
    public static MultiplayerManager Instance;
    public MultiplayerRace currentRace;
    public string currentRoom;
    public bool requestWaiting;
    public bool isHost;
    public RoomOptions currentRoomOptions;
    /// <summary>
    /// HaveNetworkCar sets this to true, and nothing in this class ever clears it.
    /// </summary>
    public bool hadNetworkedCar;
    /// <summary>
    /// Pipe-separated vehicle string from the opponent, received through ReceiveVehicle: player
    /// name, dial-in, then the vehicle's serialized fields. It is cleared whenever a race is
    /// created or joined, so a previous opponent's style is never reused.
    /// </summary>
    public string networkCarStyle = string.Empty;
    public string networkPlayerName = string.Empty;

    public void Start() {
        Instance = this;
    }

    public void Connect() {
        PhotonNetwork.autoJoinLobby = true;
        // With autoJoinLobby set, a successful connection leads to OnJoinedLobby. Leaving a room
        // also returns the client to the lobby, and DialInComplete relies on that return. The
        // argument is the game version string, and only clients with the same version see each
        // other's rooms.
        PhotonNetwork.ConnectUsingSettings("21");
    }

    public virtual void OnConnectedToMaster() {
        Debug.Log("Connected to Photon Master Server");
    }

    public virtual void OnFailedToConnectToPhoton(DisconnectCause cause) {
        Debug.LogError("Cause: " + cause);
    }

    public void OnPhotonPlayerConnected(PhotonPlayer player) {
        networkPlayerName = player.name;
    }

    public void OnPhotonCreateRoomFailed() {
        UIController.Instance.PopMessage("Could not create race right now. Please try back - sorry!");
    }

    public void OnPhotonJoinRoomFailed() {
        UIController.Instance.PopMessage("Could not join that race. It was either already full, or the host gave up.");
        UIController.Instance.HideWaiting();
        MultiplayerScreen.Instance.LoadRaces();
    }

    public void OnJoinedRoom() {
        Debug.Log("Race joined! Starting it up. Room name is: " + PhotonNetwork.room.name);
        UIController.Instance.enterDialIn.SetActive(false);
        currentRoom = PhotonNetwork.room.name;
        // The host's lane comes from the room property written in DialInComplete. It is unboxed as
        // an int, so the room must carry that key.
        int hostLane = (int)PhotonNetwork.room.customProperties["lane"];
        Debug.Log("Name: " + PhotonNetwork.room.customProperties["racerName"]);
        Debug.Log("Host lane: " + hostLane);
        if (isHost) {
            UIController.Instance.ShowWaiting();
        }
        if (isHost) {
            Debug.Log("I am the host.");
        } else {
            Debug.Log("Not the host.");
            // Once the second player is in, the joiner hides and closes the room. It then drops
            // out of other clients' lists and no one else can enter.
            PhotonNetwork.room.visible = false;
            PhotonNetwork.room.open = false;
        }
        // The joiner takes the other lane: hostLane 0 gives lane 1, hostLane 1 gives lane 0, and
        // any other value also gives 0.
        int laneIndex = isHost ? hostLane : (hostLane == 0 ? 1 : 0);
        // Only bracket and fixed-index races send a dial-in to the opponent. The cast assumes
        // CreateRace or JoinRace has set GameState.currentRace to a MultiplayerRace.
        if (((MultiplayerRace)GameState.currentRace).multiplayerRaceType == MultiplayerRaceType.BRACKET || ((MultiplayerRace)GameState.currentRace).multiplayerRaceType == MultiplayerRaceType.INDEX1050 || ((MultiplayerRace)GameState.currentRace).multiplayerRaceType == MultiplayerRaceType.INDEX590 || ((MultiplayerRace)GameState.currentRace).multiplayerRaceType == MultiplayerRaceType.INDEX890) {
            Debug.Log("Current dial: " + GameState.CurrentVehicle.dialIn);
            Instance.SetDialIn(GameState.CurrentVehicle.dialIn);

        }
        Debug.Log("Sending vehicle...");
        // Sent buffered, so the opponent receives it even if they enter after this call.
        // HaveNetworkCar later splits this string on '|' and reads the dial-in as token 1.
        Instance.SendVehicle(PhotonNetwork.playerName + "|" + GameState.CurrentVehicle.dialIn + "|" + GameState.CurrentVehicle.Serialized());
        UIController.Instance.StartRace(laneIndex, false);
    }

    public virtual void OnJoinedLobby() {
        Debug.Log("Lobby joined");
        if (MultiplayerScreen.Instance != null) {
            // Refreshes the race list through LoadRaces one second later, and only when the
            // multiplayer screen exists.
            Invoke("LoadRaces", 1f);
        }
        PhotonNetwork.playerName = GameState.RacerName;
        // Creates a room that DialInComplete set up while the host was still in another room. The
        // client has to be back in the lobby first. The options are cleared afterwards, so a later
        // lobby join does not create a second room.
        if (currentRoomOptions != null) {
            PhotonNetwork.CreateRoom(null, currentRoomOptions, null);
        }
        this.currentRoomOptions = null;
    }

    public void LoadRaces() {
        MultiplayerScreen.Instance.LoadRaces();
    }

    public void CreateRace(MultiplayerRace race) {
        Debug.Log("Creating race type" + race.multiplayerRaceType);
        GameState.currentRace = race;
        this.isHost = true;
        // Bracket races wait for the player to enter a dial-in. Index races use their fixed
        // dial-in (10.5, 5.9 or 8.9), other types use 0, and both go straight to DialInComplete.
        if (race.multiplayerRaceType == MultiplayerRaceType.BRACKET) {
            UIController.Instance.enterDialIn.SetActive(true);
        } else if (race.multiplayerRaceType == MultiplayerRaceType.INDEX1050) {
            DialInComplete(10.5f);
        } else if (race.multiplayerRaceType == MultiplayerRaceType.INDEX590) {
            DialInComplete(5.9f);
        } else if (race.multiplayerRaceType == MultiplayerRaceType.INDEX890) {
            DialInComplete(8.9f);
        } else {
            DialInComplete(0f);
        }
    }

    public void DialInComplete(float value) {
        networkCarStyle = string.Empty;
        MultiplayerRace currentRace = (MultiplayerRace)GameState.currentRace;
        Debug.Log("Dial in complete! " + value);
        // Same lane rule as OnJoinedRoom: the host uses hostLane and the joiner takes the other
        // lane.
        int lane = isHost ? currentRace.hostLane : (currentRace.hostLane == 0 ? 1 : 0);
        UIController.Instance.timing.dialIn[lane] = value;
        GameState.CurrentVehicle.dialIn = value;
        // The dial-in is written to the timing lane and to the current vehicle, and the vehicle is
        // saved.
        GameState.CurrentVehicle.Save();
        if (!isHost) {
            UIController.Instance.PopInfo("Joining race...");
            Debug.Log("Not the host...");
            // The room name here is the one GetRaces copied from the room list.
            PhotonNetwork.JoinRoom(currentRace.name);
        } else {
            UIController.Instance.PopInfo("Creating race...");
            currentRoomOptions = new RoomOptions();
			
            // A private race has its password replaced by a new random six-character string.
            if (currentRace.password != null && currentRace.password != string.Empty) {
                string tempPassword = string.Empty;
                Debug.Log("Private race!");
                bool found = false;
                // Keeps drawing strings until no room in the current list has the same password.
                // Rooms that are not in the list are not checked.
                while (!found) {
                    tempPassword = Utility.RandomString(6);
                    found = true;
                    foreach (RoomInfo room in PhotonNetwork.GetRoomList()) {
                        string foundPassword = (string)room.customProperties["password"];
                        if (foundPassword == tempPassword) {
                            found = false;
                            Debug.Log("Password in use.");
                        }
                    }
                }
                currentRace.password = tempPassword;
            }
            Debug.Log("Creating race.. " + GameState.CurrentVehicle.tires);
            // GetRaces reads these properties back. The color is written as invariant-culture
            // "r,g,b", so it parses the same way under any locale; a color of (1, 0.5, 0) becomes
            // "1,0.5,0".
            currentRoomOptions.customRoomProperties =
                new ExitGames.Client.Photon.Hashtable(){
                    {"racerName", GameState.RacerName},
                    {"password", currentRace.password},
                    {"type", (int)currentRace.multiplayerRaceType},
					{"wager", currentRace.payout},
					{"powerAdder", GameState.CurrentVehicle.PowerAdder},
					{"tires", GameState.CurrentVehicle.tires},
					{"dial", value},
					{"treeType", (int)currentRace.treeType},
					{"lane", currentRace.hostLane},
					{"isMember", GameState.IsMember},
					{"color", GameState.CurrentVehicle.color.r.ToString(CultureInfo.InvariantCulture) + "," + GameState.CurrentVehicle.color.g.ToString(CultureInfo.InvariantCulture) + "," + GameState.CurrentVehicle.color.b.ToString(CultureInfo.InvariantCulture)},
					{"wheelieBars", GameState.CurrentVehicle.hasWheelieBar},
					{"stage", GameState.CurrentVehicle.Stage},
					{"tier", GameState.CurrentVehicle.tier},
					{"location", currentRace.locationID}
                };
			// Two seats: the host and one opponent.
			currentRoomOptions.maxPlayers = 2;
			// Only the keys named here are sent with the room list, so every property GetRaces
			// reads has to appear in this list.
			currentRoomOptions.customRoomPropertiesForLobby = new string[]{"racerName", "password", "type", "wager", "powerAdder", "tires", "dial", "treeType", "lane", "isMember", "location", "color", "wheelieBars", "stage", "tier"};
			// Creating a room while already in one is deferred. The host leaves, and OnJoinedLobby
			// creates the room from currentRoomOptions once the client is back in the lobby.
			if (PhotonNetwork.inRoom) {
				PhotonNetwork.LeaveRoom();
			} else {
				PhotonNetwork.CreateRoom(null, currentRoomOptions, null);
			}
            Debug.Log("Finished creating race..");
        }
    }

    /// <summary>
    /// Builds race entries from the lobby's room list, leaving any current room first.
    /// </summary>
    public MultiplayerRace[] GetRaces() {
        MultiplayerRace[] races = new MultiplayerRace[0];
        if (PhotonNetwork.inRoom) {
            PhotonNetwork.LeaveRoom();
        }
        if (!PhotonNetwork.insideLobby) {
            Debug.Log("Wasn't in the lobby");
        }
        foreach (RoomInfo room in PhotonNetwork.GetRoomList()) {
            Debug.Log("Got a room: " + room.name);
            // Only open rooms with exactly one player are listed, meaning a host still waiting for
            // an opponent.
            if (room.open && room.playerCount == 1) {
                string name = (string)room.customProperties["racerName"];
                string password = (string)room.customProperties["password"];
                MultiplayerRaceType type = (MultiplayerRaceType)(int)room.customProperties["type"];
                int payout = (int)room.customProperties["wager"];
                string powerAdder = (string)room.customProperties["powerAdder"];
                string tires = (string)room.customProperties["tires"];
                float dial = (float)room.customProperties["dial"];
                TreeType treetype = (TreeType)(int)room.customProperties["treeType"];
                int hostLane = (int)room.customProperties["lane"];
                int stage = (int)room.customProperties["stage"];
                int tier = (int)room.customProperties["tier"];

                bool hasWheelieBars = false;
                // location and wheelieBars default to 1 and false when a room lacks them. The
                // other keys are cast directly.
                int locationID = 1;

                if (room.customProperties["location"] != null) locationID = (int)room.customProperties["location"];
				if (room.customProperties["wheelieBars"] != null) hasWheelieBars = (bool)room.customProperties["wheelieBars"];

				MultiplayerRace toAdd = new MultiplayerRace(name, dial, payout, powerAdder, tires, type, password, treetype, hostLane, stage, tier);
                toAdd.locationID = locationID;
                toAdd.hostedByMember = (bool)room.customProperties["isMember"];
                // A malformed color string is logged, and the entry is still added without
                // opponentColor being set.
                try {
                    string colorString = (string)room.customProperties["color"];
                    if (colorString != null) {
                        string[] values = colorString.Split(new char[]{','});
                        toAdd.opponentColor = new Color(float.Parse(values[0], CultureInfo.InvariantCulture), float.Parse(values[1], CultureInfo.InvariantCulture), float.Parse(values[2], CultureInfo.InvariantCulture));
                    }
                } catch (System.Exception e) {
                    Debug.Log("Could not set color: " + e.Message);
                }


                // The entry's name is replaced by the room name, which DialInComplete and JoinRace
                // pass to JoinRoom. The host's racer name reaches only the constructor argument.
                toAdd.name = room.name;
                races = Utility.AddToMultiplayerRaceArray(toAdd, races);
            }
        }
        Debug.Log("Multiplayer Race Count: " + races.Length);
        foreach (MultiplayerRace race in races) {
            Debug.Log(race.multiplayerRaceType);
        }
        return races;
    }

    /// <summary>
    /// Joins as a non-host, leaving any current room first through LeaveRace.
    /// </summary>
    public void JoinRace(MultiplayerRace race) {
        if (PhotonNetwork.inRoom) {
            LeaveRace();
        }
        networkCarStyle = string.Empty;
        this.isHost = false;
        GameState.currentRace = race;
        Debug.Log("Joining race: " + race.name);
        if (race.multiplayerRaceType == MultiplayerRaceType.BRACKET) {
            UIController.Instance.enterDialIn.SetActive(true);
            Debug.Log("It's a bracket race, should ask for dial-in");
        } else if (race.multiplayerRaceType == MultiplayerRaceType.INDEX1050) {
            DialInComplete(10.5f);
        } else if (race.multiplayerRaceType == MultiplayerRaceType.INDEX590) {
            DialInComplete(5.9f);
        } else if (race.multiplayerRaceType == MultiplayerRaceType.INDEX890) {
            DialInComplete(8.9f);
        } else {
            // Other race types join the room directly, skipping DialInComplete, so the stored
            // dial-in does not change.
            UIController.Instance.PopInfo("Joining race...");
            PhotonNetwork.JoinRoom(race.name);
        }
    }

    /// <summary>
    /// Leaves the room and rejoins the lobby, then clears the displayed cars. The room reference is
    /// cleared even if no room was joined.
    /// </summary>
    public void LeaveRace() {
        Debug.Log("Leaving race");
        if (PhotonNetwork.inRoom) {
            Debug.Log("Was in a room, now leaving.");
            PhotonNetwork.LeaveRoom();
            PhotonNetwork.JoinLobby();
        }
        currentRoom = null;
        UIController.Instance.ClearCars();
    }

    /// <summary>
    /// Styles the opponent's car from networkCarStyle and pops a message naming the opponent.
    /// </summary>
    public void HaveNetworkCar() {
        Instance.hadNetworkedCar = true;
        string mods = string.Empty;
        float dial = 0f;
        try {
            if (networkCar != null) {
                Debug.Log(networkCarStyle);
                // Token layout used below: 1 is the dial-in, 2 the "r,g,b" color, 3 the
                // supercharger flag, 6 the wheelie bar flag, 7 and 8 the mods text, and 9 to 11
                // the hood, wheels and spoiler when present.
                string[] toks = networkCarStyle.Split(new char[]{'|'});
                ApplyVehicleStyle styles = networkCar.gameObject.GetComponent<ApplyVehicleStyle>();
                if (styles != null && (toks.Length > 5)) {
                    Style stylesToApply = new Style();
                    stylesToApply.HasWheelieBar = bool.Parse(toks[6]);
                    string[] colorValues = toks[2].Split(new char[]{','});
                    stylesToApply.Color = new Color(float.Parse(colorValues[0], CultureInfo.InvariantCulture), float.Parse(colorValues[1], CultureInfo.InvariantCulture), float.Parse(colorValues[2], CultureInfo.InvariantCulture));
                    // Strings with more than eleven tokens carry explicit hood, wheels and
                    // spoiler. Shorter ones fall back to no wheels, a stock spoiler, and a
                    // supercharger hood when token 3 is true.
                    if (toks.Length > 11) {
                        stylesToApply.Hood = toks[9];
                        stylesToApply.Wheels = toks[10];
                        stylesToApply.Spoiler = toks[11];
                    } else {
                        stylesToApply.Wheels = null;
                        if (bool.Parse(toks[3])) stylesToApply.Hood = "Supercharger";
                        else stylesToApply.Hood = null;
                        stylesToApply.Spoiler = "Stock";
                    }
                    styles.useAlternativeMaterial = true;
                    styles.SetAccessories(stylesToApply);
                    // The mods line reads as token 8, then "on", then token 7.
                    mods = toks[8] + " on " + toks[7];
                    Debug.Log("Mods: " + mods);
                    float.TryParse(toks[1], out dial);
                    Debug.Log("Network car style set");
                } else {
                    Debug.Log("Network style was null");
                }
            } else {
                Debug.Log("Network car was null when trying to set style");
            }
        } catch (System.Exception e) {
            Debug.Log("Could not set network style: " + e.Message);
        }

        // The name comes from the first other player. An empty name, or no other player, shows as
        // "Guest".
        if (PhotonNetwork.otherPlayers.Length >= 1 && PhotonNetwork.otherPlayers[0].name != string.Empty) {
            networkPlayerName = PhotonNetwork.otherPlayers[0].name;
        } else {
            networkPlayerName = "Guest";
        }
        string toShow = "Now racing: " + networkPlayerName;
        if (mods != string.Empty) {
            toShow += "\r\n" + mods;
        }
        // The dial line appears only for bracket timing with a positive dial-in.
        if (dial > 0 && RaceTiming.Instance.isBracket) {
            toShow += "\r\nDial: " + dial;
        }
        UIController.Instance.PopMessage(toShow);

    }

    /// <summary>
    /// Buffered RPCs (base delay, dial-in and vehicle) are kept by the server and replayed to
    /// players who join later. Unbuffered ones reach only players already in the room.
    /// </summary>
    public void SetBaseDelay(float baseDelay) {
        photonView.RPC("ReceiveBaseDelay", PhotonTargets.OthersBuffered, baseDelay);
    }

    public void SetDialIn(float dialIn) {
        photonView.RPC("ReceiveDialIn", PhotonTargets.OthersBuffered, dialIn);
    }

    public void RunComplete(int laneIndex, Timeslip timeslip) {
        // Timeslips travel as their Serialize string, and the receiving side rebuilds them with
        // the Timeslip string constructor.
        photonView.RPC("ReceiveRunComplete", PhotonTargets.Others, laneIndex, timeslip.Serialize());
    }

    public void UpdateStatus(TreeStatus treeStatus, RunStage runStage, Timeslip timeslip, int laneIndex) {
        photonView.RPC("ReceiveUpdate", PhotonTargets.Others, (int)treeStatus, (int)runStage, timeslip.Serialize(), laneIndex);
    }

    public void SignalLeaveRace() {
        photonView.RPC("ReceiveLeaveRace", PhotonTargets.Others);
    }

    public void SendRep() {
        photonView.RPC("ReceiveRep", PhotonTargets.Others);
    }

    public void SendRPM(int rpm) {
        photonView.RPC("ReceiveRPM", PhotonTargets.Others, rpm);
    }

    public void SendBurnoutState(int state) {
        photonView.RPC("ReceiveBurnoutState", PhotonTargets.Others, state);
    }

    public void SendThrottle(bool full) {
        photonView.RPC("ReceiveThrottle", PhotonTargets.Others, full);
    }

    public void SendVehicle(string vehicle) {
        photonView.RPC("ReceiveVehicle", PhotonTargets.OthersBuffered, vehicle);
    }

    /// <summary>
    /// Stores the string for HaveNetworkCar to parse.
    /// </summary>
    [PunRPC]
    private void ReceiveVehicle(string vehicle) {
        networkCarStyle = vehicle;
    }

    [PunRPC]
    private void ReceiveRep() {
        GameState.AddRep();
    }

    [PunRPC]
    private void ReceiveLeaveRace() {

    }

    [PunRPC]
    private void ReceiveThrottle(bool full) {
        if (networkCar != null)
            networkCar.SetThrottle(full);

    }

    [PunRPC]
    private void ReceiveRPM(int rpm) {
        if (networkCar != null)
            networkCar.SetRPM(rpm);
    }

    [PunRPC]
    private void ReceiveBurnoutState(int state) {
        Debug.Log("Recieved Burnout State: " + state);
        if (networkCar != null)
            networkCar.SetBurnout(state);
    }

    [PunRPC]
    private void ReceiveRunComplete(int laneIndex, string timeslip) {
        Debug.Log("Received RunComplete");
        RaceTiming.Instance.MultiplayerRunComplete(laneIndex, new Timeslip(timeslip));
    }

    [PunRPC]
    private void ReceiveBaseDelay(float baseDelay) {
        Debug.Log("Received BaseDelay");
        Debug.Log("\tDelay is: " + baseDelay);
        RaceTiming.Instance.baseDelay = baseDelay;
    }

    [PunRPC]
    private void ReceiveDialIn(float dialIn) {
        RaceTiming.Instance.SetOpponentDialIn(dialIn);
    }

    /// <summary>
    /// Tree status and run stage arrive as ints and are cast back to their enums, so both sides
    /// must share the same enum values.
    /// </summary>
    [PunRPC]
    private void ReceiveUpdate(int treeStatus, int runStage, string timeslip, int laneIndex) {
        Debug.Log("Received Update!");
        Debug.Log("\t" + treeStatus);
        RaceTiming.Instance.MultiplayerUpdate((TreeStatus)treeStatus, (RunStage)runStage, new Timeslip(timeslip), laneIndex);
    }


}
