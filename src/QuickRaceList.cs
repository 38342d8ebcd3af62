using UnityEngine;

/// <summary>
/// Shows the quick races that RaceScreen draws: one RaceLine per race in its list.
/// </summary>
public class QuickRaceList : MonoBehaviour
{
	public RaceScreen raceScreen;
	public ItemList list;

	void Awake()
	{
		raceScreen.QuickRacesLoaded += Show;
	}

	void Show(Race[] races)
	{
		list.Instantiate(raceScreen.raceLine, races);
	}
}
