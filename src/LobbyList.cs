using UnityEngine;

/// <summary>
/// One lobby of the multiplayer screen: a MultiplayerRaceLine for each open, public race of its
/// type, redrawn whenever the races are loaded.
/// </summary>
public class LobbyList : MonoBehaviour
{
	public MultiplayerScreen multiplayerScreen;
	public MultiplayerRaceType type;
	public GameObject linePrefab;

	GameObject[] lines = new GameObject[0];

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
		foreach (GameObject line in lines)
			Destroy(line);
		lines = new GameObject[0];
		foreach (MultiplayerRace race in GameState.MultiplayerRaces)
		{
			if (race.multiplayerRaceType != type || !string.IsNullOrEmpty(race.password))
				continue;
			GameObject line = (GameObject)Instantiate(linePrefab);
			line.name = race.opponentName;
			line.transform.parent = transform;
			line.SetActive(true);
			line.GetComponent<MultiplayerRaceLine>().Populate(race);
			lines = Utility.AddToGameObjectArray(line, lines);
		}
	}
}
