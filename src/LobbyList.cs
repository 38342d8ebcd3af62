using UnityEngine;

/// <summary>
/// One lobby of the multiplayer screen: a MultiplayerRaceLine for each open, public race of its
/// type, redrawn whenever the races are loaded.
/// </summary>
public class LobbyList : MonoBehaviour
{
	public MultiplayerScreen multiplayerScreen;
	public MultiplayerRaceType type;
	public ItemList list;
	public GameObject linePrefab;

	void Awake()
	{
		multiplayerScreen.RacesLoaded += Show;
	}

	void OnEnable()
	{
		if (GameState.MultiplayerRaces != null)
			Show();
	}

	void Show()
	{
		MultiplayerRace[] races = new MultiplayerRace[0];
		foreach (MultiplayerRace race in GameState.MultiplayerRaces)
		{
			if (race.multiplayerRaceType == type && string.IsNullOrEmpty(race.password))
				races = Utility.AddToMultiplayerRaceArray(race, races);
		}
		list.Instantiate(linePrefab, races);
	}
}
