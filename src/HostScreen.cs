using UnityEngine;

/// <summary>
/// Hosting an online race.
/// </summary>
public class HostScreen : MonoBehaviour
{
	public MultiplayerRaceType raceType;
}
