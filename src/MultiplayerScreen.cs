/*
 * Lets the player browse and host multiplayer races by type. When enabled, it resets to no open
 * lobby and no host screen, then loads races through LoadRaces. LoadRaces copies the races from
 * MultiplayerManager.Instance into GameState.MultiplayerRaces, raises RacesLoaded, and fills one
 * count label per race type. The Show*Lobby methods hide every lobby and main and then activate
 * one lobby. HostRace hides the lobbies and opens hostScreen with the chosen race type.
 */
using UnityEngine;
using System;

public delegate void RacesLoadedHandler();

public class MultiplayerScreen : Photon.MonoBehaviour
{
	private int laneIndex = 0;
	/// <summary>
	/// Set by the first instance to be enabled; an instance enabled later leaves it pointing at the
	/// first one.
	/// </summary>
	public static MultiplayerScreen Instance;
	public GameObject grudgeLobby;
	public GameObject bracketLobby;
	public GameObject headsupLobby;
	public GameObject index1050Lobby;
	public GameObject index890Lobby;
	public GameObject index590Lobby;
	public HostScreen hostScreen;
	
	public UILabel grudgeCount;
	public UILabel bracketCount;
	public UILabel headsupCount;
	public UILabel index1050Count;
	public UILabel index890Count;
	public UILabel index590Count;

	public GameObject main;

	/// <summary>
	/// Raised from LoadRaces after GameState.MultiplayerRaces is replaced and before the count
	/// labels are written.
	/// </summary>
	public event RacesLoadedHandler RacesLoaded;
	
	/// <summary>
	/// Unlike the Show*Lobby methods this does not deactivate main, so main keeps whatever state it
	/// had.
	/// </summary>
	public void HostRace(MultiplayerRaceType type)
	{
		HideLobbys();
		hostScreen.raceType = type;
		hostScreen.gameObject.SetActive(true);
	}
	
	bool racesLoaded = false;
	
	void OnEnable()
	{
		if(Instance == null)
		{
			Instance = this;
			Debug.Log("Set MultiplayerScreen Instance");
		}
		
		// Clears any open host screen and lobby before refreshing the race data.
		if(!racesLoaded)
		{
			HideHostScreen();
			HideLobbys();
			LoadRaces();
		}
	}
	
	public void HideHostScreen()
	{
		hostScreen.gameObject.SetActive(false);
	}
	
	public void HideLobbys()
	{
		grudgeLobby.SetActive(false);
		bracketLobby.SetActive(false);
		headsupLobby.SetActive(false);
		index1050Lobby.SetActive(false);
		index890Lobby.SetActive(false);
		index590Lobby.SetActive(false);
	}
	
	public void Show1050Lobby()
	{
		HideLobbys();
		main.SetActive(false);
		index1050Lobby.SetActive(true);
	}
	
	public void Show890Lobby()
	{
		HideLobbys();
		main.SetActive(false);
		index890Lobby.SetActive(true);
	}
	
	public void Show590Lobby()
	{
		HideLobbys();
		main.SetActive(false);
		index590Lobby.SetActive(true);
	}
	
	public void ShowGrudgeLobby()
	{
		HideLobbys();
		main.SetActive(false);
		grudgeLobby.SetActive(true);	
	}
	
	public void ShowBracketLobby()
	{
		HideLobbys();
		main.SetActive(false);
		bracketLobby.SetActive(true);	
	}
	
	public void ShowHeadsupLobby()
	{
		HideLobbys();
		main.SetActive(false);
		headsupLobby.SetActive(true);	
	}
	
	public void LoadRaces()
	{
		Debug.Log("Loaded Races");
		GameState.MultiplayerRaces = MultiplayerManager.Instance.GetRaces();
		if(RacesLoaded != null)
		{
			RacesLoaded();
		}
		Debug.Log("Races: " + GameState.MultiplayerRaces.Length);
		
		bracketCount.text = RaceCount(MultiplayerRaceType.BRACKET) + " races";
		grudgeCount.text = RaceCount(MultiplayerRaceType.GRUDGE) + " races";
		headsupCount.text = RaceCount(MultiplayerRaceType.HEADS_UP) + " races";
		index1050Count.text = RaceCount(MultiplayerRaceType.INDEX1050) + " races";
		index590Count.text = RaceCount(MultiplayerRaceType.INDEX590) + " races";
		index890Count.text = RaceCount(MultiplayerRaceType.INDEX890) + " races";
	}
	
	/// <summary>
	/// Counts races of the given type whose password is null or empty, so password-protected races
	/// are left out. For example, two open GRUDGE races plus one with a password give "2". No match
	/// returns "--" rather than "0", so the label reads "-- races".
	/// </summary>
	public string RaceCount(MultiplayerRaceType type)
	{
		int count = 0;
		
		foreach(MultiplayerRace race in GameState.MultiplayerRaces)
		{
			if(race.multiplayerRaceType == type)
			{
				if(!(race.password != null && race.password != String.Empty))
				{
					count ++;
				}
			}
		}
		
		if(count == 0)
		{
			return "--";
		}
		
		return count.ToString();
	}
}
