using UnityEngine;

/// <summary>
/// Shows the quick races that RaceScreen draws: one RaceLine per race in its join area.
/// </summary>
public class QuickRaceList : MonoBehaviour
{
	public RaceScreen raceScreen;

	GameObject[] lines = new GameObject[0];

	void Awake()
	{
		raceScreen.QuickRacesLoaded += Show;
	}

	void Show(Race[] races)
	{
		foreach (GameObject line in lines)
			Destroy(line);
		lines = new GameObject[races.Length];
		for (int i = 0; i < races.Length; i++)
		{
			lines[i] = (GameObject)Instantiate(raceScreen.raceLine);
			lines[i].name = "Race " + (i + 1);
			lines[i].transform.parent = raceScreen.joinArea;
			lines[i].SetActive(true);
			lines[i].GetComponent<RaceLine>().SetData(races[i]);
		}
	}
}
