/*
 * List row for one race. SetData fills the labels from the race, and StartRace fixes the
 * opponent's strength, stores the race as current and starts it.
 */
using UnityEngine;

public class RaceLine : MonoBehaviour, IListItem {
	
	public Race race;

	// Objects
	public UILabel name;
	public UILabel wager;
	public UILabel type;
	public UILabel dial;
	
	public void SetData (object dataObject)
	{
		SetData((Race)dataObject);
	}
	
	public void IsActive ()
	{
	}
	
	// Set Data
	public void SetData (Race race)
	{
		this.race = race;
		
		name.text = race.opponentName;
		wager.text = race.payout.ToString("$0,0");
		
		if (race.isBracket)
		{
			type.text = "Bracket";
			dial.text = Utility.Round(TuneTable.CalculateDialIn(race.opponentPowerMin), 3).ToString();
		}
		else
		{
			type.text = "Heads Up";
		}
	}
	
	// Show the race
	public void StartRace()
	{
		float playerPower = GameState.CurrentVehicle.TotalPower;
		
		// Set Opponent Power
		if (!race.isBracket)
		{
			// A heads-up opponent gets a power drawn between the player's and 5% above it, e.g.
			// 400 to 420.
			race.opponentPowerMin = Random.Range(playerPower, playerPower * 1.05f);
		}
		else
		{
			// Bracket races read the dial-in back from the label text that SetData wrote.
			race.opponentDialIn = float.Parse(this.dial.text);
		}
		
		// Setup and load race
		GameState.currentRace = race;
		UIController.Instance.StartRace (Random.Range (0, 2), true);
	}
}
