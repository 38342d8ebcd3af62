using UnityEngine;

/// <summary>
/// Race replay. Nothing records in this build, so the scene leaves UIController's replay
/// references empty and ExitGame never calls these.
/// </summary>
public class Replay : MonoBehaviour
{
	public void StopRecording()
	{
	}

	public void StopReplay()
	{
	}
}
