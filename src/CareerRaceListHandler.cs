using UnityEngine;

/// <summary>
/// The races of one career group, one CareerRaceLine each.
/// </summary>
public class CareerRaceListHandler : MonoBehaviour
{
	public static CareerRaceListHandler Instance;

	public ItemList list;
	public GameObject linePrefab;

	void Awake()
	{
		Instance = this;
	}

	public void Populate(int groupID)
	{
		list.Instantiate(linePrefab, Race.GroupRaces(groupID));
	}
}
