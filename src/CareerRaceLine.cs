using UnityEngine;

/// <summary>
/// One career race in its group's list; tapping it starts the race unless it is still locked.
/// </summary>
public class CareerRaceLine : MonoBehaviour, IListItem
{
	public Race race;

	public UILabel name;
	public UILabel opponent;
	public UILabel payout;
	public UILabel status;

	public void SetData(object dataObject)
	{
		race = (Race)dataObject;
		name.text = race.name;
		opponent.text = race.opponentName;
		payout.text = race.payout.ToString("$0,0");
		status.text = race.IsLocked ? "Locked" : (race.id < GameState.CareerProgress ? "Won" : "Open");
	}

	public void IsActive()
	{
	}

	public void StartRace()
	{
		if (race.IsLocked)
		{
			UIController.Instance.PopMessage("This race is locked. Win the races before it to unlock it.");
			return;
		}
		GameState.currentRace = race;
		UIController.Instance.StartRace(Random.Range(0, 2), true);
	}
}
