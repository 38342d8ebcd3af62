/*
 * Fills one row of a race list from a Race and starts that race when the row is chosen. Populate
 * writes the labels and keeps the race; StartRace then checks the wager against cash and gold,
 * hands online races to MultiplayerManager, and turns any other race into a quick race against a
 * generated opponent.
 */
using System;
using UnityEngine;


public class MultiplayerRaceLine : MonoBehaviour, IListItem
{
	public UILabel name;
	public UILabel comboDetails;
	public UILabel dial;
	public UILabel wager;
	public GameObject membershipIcon;
	public Race race;
	public UILabel treeType;
	/// <summary>
	/// Entry point for the list; the data object must be a Race, or the cast throws.
	/// </summary>
	public void SetData(object dataObject)
	{
		Populate((Race)dataObject);
	}

	public void IsActive()
	{
	}

	public void Populate(Race race)
	{
		this.race = race;
		
		this.name.text = race.opponentName;
		this.wager.text = race.payout.ToString("$0,0");
		if(race.payout == 0)
		{
			this.wager.text = "Friendly";
		}

		if(race.opponentDialIn == 0)
		{
			this.dial.text = "N/A";
		}
		else
		{
			this.dial.text = race.opponentDialIn.ToString("0.00");
		}

		// Bracket races replace the dial text with one computed from the opponent's minimum power,
		// rounded to 3 places; StartRace later parses this text back.
		if(race.isBracket)
		{
			this.dial.text = Utility.Round(TuneTable.CalculateDialIn(race.opponentPowerMin), 3).ToString();
		}

        if (race.treeType == TreeType.PRO)
        {
            this.treeType.text = "Pro Tree";
        }
        else
        {
            this.treeType.text = "Full Tree";
        }

        if (race is MultiplayerRace)
        {
            membershipIcon.SetActive(((MultiplayerRace)race).hostedByMember);
        }
        else
            membershipIcon.SetActive(false);

		if(race is MultiplayerRace)
		{
				this.comboDetails.text = "Tier: "+race.opponentTier+", Stage: "+race.opponentStage;
		}
		else
		{
			this.comboDetails.text = string.Empty;
		}
	}

	public void StartRace()
	{	
		Debug.Log("Trying to start race");
		
		// Blocks only when neither balance covers the wager: payout above cash and its gold
		// equivalent above gold.
		if(this.race.payout > GameState.Cash && Utility.CashCostToGoldCost(this.race.payout) > GameState.Gold)
		{
			UIController.Instance.BuyGold("You don't have enough cash for that wager. You can buy gold to continue.");
			return;
		}
		
		if(this.race is MultiplayerRace)
		{
			MultiplayerManager.Instance.JoinRace((MultiplayerRace)this.race);
			Debug.Log("Multiplayer race");
			return;
		}
		else
		{
			Debug.Log(race.opponentName);
			Debug.Log(race.opponentResourceName);
			
			var power = GameState.CurrentVehicle.TotalPower;
			
			race.type = RaceType.QUICK;
			race.opponentSkill = 0.9f;
			
			if(!race.isBracket)
			race.opponentPowerMin = UnityEngine.Random.Range(power, power * 1.05f);
			else race.opponentDialIn = float.Parse(dial.text);
			
			Debug.Log("Set current race");
			GameState.currentRace = race;
			// Random.Range with int bounds excludes the upper bound, so this passes 0 or 1.
			UIController.Instance.StartRace(UnityEngine.Random.Range(0,2), true);
		}
	}
}
