using UnityEngine;

/// <summary>
/// Guides the first race, one message a step. The tutorial counts as done once its race is over,
/// and is not offered again.
/// </summary>
public class Tutorial : MonoBehaviour
{
	public static Tutorial Instance;

	public UILabel message;

	public void Initialize()
	{
		Instance = this;
		RaceTiming.Instance.RaceComplete -= HandleRaceComplete;
		RaceTiming.Instance.RaceComplete += HandleRaceComplete;
		message.text = "Welcome to the strip! First your car does a burnout to heat its tyres for grip.";
	}

	public void BurnoutComplete()
	{
		message.text = "Nice burnout! Now the car rolls up to the pre-stage beam.";
	}

	public void PreStaged()
	{
		message.text = "Pre-staged: the top bulbs are lit. Next the car creeps forward to stage.";
	}

	public void Staged()
	{
		message.text = "Staged! Watch the tree and hold LaunchControl the moment the green comes on.";
	}

	public void Launched()
	{
		message.text = "Go! Tap ShiftUp when the shift light comes on, before the limiter.";
	}

	void HandleRaceComplete(Timeslip[] timeslips)
	{
		RaceTiming.Instance.RaceComplete -= HandleRaceComplete;
		DataStore.SetInt("TutorialComplete", 1);
	}
}
