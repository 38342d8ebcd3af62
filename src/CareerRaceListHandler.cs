using UnityEngine;

/// <summary>
/// The races of one career group.
/// </summary>
public class CareerRaceListHandler : MonoBehaviour
{
	public static CareerRaceListHandler Instance;

	public void Populate(int groupID)
	{
	}
}
