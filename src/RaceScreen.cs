/*
 * Drives the race menu by switching between child screen objects by name, recording the player's
 * lane, ghost, tree and location choices from paired toggle buttons, and starting a test-and-tune
 * race from those choices. Each setter turns one button of its pair on and the other off, then
 * stores the choice in a public field. StartTuningRace later copies those fields into a new Race
 * on GameState. Showing some screens also does side work, such as generating quick races for
 * QuickRacesLoaded subscribers or connecting to the multiplayer service.
 */
using UnityEngine;

public class RaceScreen : ScreenController {
	
	/// <summary>
	/// Set to this object in OnEnable, so it only points at a screen once one has been enabled.
	/// </summary>
	public static RaceScreen Instance;

	/// <summary>
	/// Raised from SetupRaces with ten newly generated races each time the QuickRace screen is
	/// shown.
	/// </summary>
	public event QuickRacesLoadedHandler QuickRacesLoaded;

	public GameObject[] screens;
	
	public UIButton leftLane, rightLane;
	public UIButton ghostYes, ghostNo;
	public UIButton fullTree, proTree;
	public UIButton streetLocation, stripLocation;


	public Transform joinArea;
	public GameObject raceLine;
	public MultiplayerScreen multiplayerScreen;

	public GameObject careerRaces;
	public GameObject careerRaceGroups;
	
	/// <summary>
	/// 0 for the left lane and 1 for the right, passed unchanged to UIController.StartRace.
	/// </summary>
	public int playerLaneIndex = 0;
	public bool ghostOn = true;
	/// <summary>
	/// Location ID copied into the tuning race; the strip and street setters pick it at random from
	/// separate ranges.
	/// </summary>
	public int location = 1;
	public TreeType treeType; 
	
	
	private GameObject[] raceLines = new GameObject[5];
	
	public void ShowCareerRaces () {
		careerRaces.SetActive(true);
		careerRaceGroups.SetActive(false);
	}
	
	public void ShowRaceGroups () {
		careerRaces.SetActive(false);
		careerRaceGroups.SetActive(true);
	}
	
	
	public void SetRightLane () {
		UIUtility.SetState(leftLane, false);
		UIUtility.SetState(rightLane, true);
		playerLaneIndex = 1;
	}
	
	public void SetLeftLane () {
		UIUtility.SetState(leftLane, true);
		UIUtility.SetState(rightLane, false);
		playerLaneIndex = 0;
	}
	
	public void SetGhostOn () {
		UIUtility.SetState(ghostYes, true);
		UIUtility.SetState(ghostNo, false);
		ghostOn = true;
	}
	
	public void SetGhostOff () {
		UIUtility.SetState(ghostYes, false);
		UIUtility.SetState(ghostNo, true);
		ghostOn = false;
	}
	
	public void SetLocationStreet () {
		UIUtility.SetState(streetLocation, true);
		UIUtility.SetState(stripLocation, false);
		// Unity's integer Random.Range excludes its upper bound, so this gives 7 or 8.
		location = Random.Range(7, 9);
	}
	
	public void SetTreePro () {
		UIUtility.SetState(fullTree, false);
		UIUtility.SetState(proTree, true);
		treeType = TreeType.PRO;
	}
	
	public void SetTreeFull () {
		UIUtility.SetState(fullTree, true);
		UIUtility.SetState(proTree, false);
		treeType = TreeType.FULL;
	}

	
	/// <summary>
	/// With the exclusive upper bound, the strip location is one of 1 through 6, never overlapping
	/// the street values 7 and 8.
	/// </summary>
	public void SetLocationStrip () {
		UIUtility.SetState(streetLocation, false);
		UIUtility.SetState(stripLocation, true);
		
		// Pick a random strip to run at
		location = Random.Range(1, 7);	
	}
	
	// Starts the currently selected tuning race
	public void StartTuningRace () {		
		// A new Race replaces any previous current race and takes the chosen location and tree;
		// the lane goes to StartRace instead of the Race.
		GameState.currentRace = new Race(RaceType.TESTNTUNE);
		GameState.currentRace.locationID = location;
		GameState.currentRace.treeType = treeType;
		UIController.Instance.StartRace(playerLaneIndex, false);
	}
	
	public void StartMultiplayerRace () {
	}
	
	public void StartCareerRace () {
	}
	
	public void ModifyTune () {
		UIController.Instance.ShowScreen("Tune");
	}
	
	/// <summary>
	/// Runs on every enable, so the menu always reopens on Main, which in turn shows the race
	/// groups.
	/// </summary>
	private void OnEnable() {
		Instance = this;
		ShowScreen("Main");
	}
	
	public void SetupRaces() {
		Debug.Log("SETTING UP RACES");
		Race[] races = Race.RandomRaces(10);
		// The null check skips raising the event when nothing is subscribed, since invoking a null
		// delegate would throw.
		if(QuickRacesLoaded!=null) QuickRacesLoaded(races);
		else Debug.Log("Nothing subscribed");
	}
	
	public override void ShowScreen (string name) {
		
		// Loop through all of the controlled game objects and show the requested one, hiding
		// the rest
		foreach (GameObject screen in screens) {
			// Matching is by exact GameObject name; if no screen matches, every screen is hidden.
			if (screen.name == name) {
				screen.SetActive(true);
				if(screen.name=="Main") {
					ShowRaceGroups();
				}
				if(screen.name=="Tune") {
					careerRaces.SetActive(false);
				}
				if(screen.name=="QuickRace") {
					SetupRaces();
					careerRaces.SetActive(false);
				}
				if(screen.name=="Multiplayer") {
					// Connects only when Photon reports no connection, so returning to this screen
					// does not reconnect.
					if(!PhotonNetwork.connected) {
						MultiplayerManager.Instance.Connect();
					}
					multiplayerScreen.HideHostScreen();
					multiplayerScreen.ShowHeadsupLobby();
					careerRaces.SetActive(false);
				}
			}
			else
				screen.SetActive(false);
		}
	}
}
