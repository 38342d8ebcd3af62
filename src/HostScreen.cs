using UnityEngine;

/// <summary>
/// Hosting an online race of the type chosen on the multiplayer screen: the wager, the lane, the
/// tree and whether the race is private (joined by PIN only).
/// </summary>
public class HostScreen : MonoBehaviour
{
	public MultiplayerRaceType raceType;

	public UILabel typeLabel;
	public UILabel wagerLabel;
	public UIButton leftLane, rightLane;
	public UIButton fullTree, proTree;
	public UIButton publicRace, privateRace;

	public int[] wagers = new int[] { 0, 100, 250, 500, 1000, 2500, 5000 };

	int wagerIndex;
	int laneIndex;
	TreeType treeType = TreeType.FULL;
	bool isPrivate;

	void OnEnable()
	{
		Refresh();
	}

	public void NextWager()
	{
		wagerIndex = Mathf.Min(wagerIndex + 1, wagers.Length - 1);
		Refresh();
	}

	public void PreviousWager()
	{
		wagerIndex = Mathf.Max(wagerIndex - 1, 0);
		Refresh();
	}

	public void SetLeftLane()
	{
		laneIndex = 0;
		Refresh();
	}

	public void SetRightLane()
	{
		laneIndex = 1;
		Refresh();
	}

	public void SetTreeFull()
	{
		treeType = TreeType.FULL;
		Refresh();
	}

	public void SetTreePro()
	{
		treeType = TreeType.PRO;
		Refresh();
	}

	public void SetPublic()
	{
		isPrivate = false;
		Refresh();
	}

	public void SetPrivate()
	{
		isPrivate = true;
		Refresh();
	}

	/// <summary>
	/// A wager beyond both balances sends the player to buy gold; a private race gets its PIN when
	/// MultiplayerManager creates it.
	/// </summary>
	public void Host()
	{
		int wager = wagers[wagerIndex];
		if (wager > GameState.Cash && Utility.CashCostToGoldCost(wager) > GameState.Gold)
		{
			UIController.Instance.BuyGold("You don't have enough cash for that wager. You can buy gold to continue.");
			return;
		}
		Vehicle vehicle = GameState.CurrentVehicle;
		MultiplayerRace race = new MultiplayerRace(GameState.RacerName, vehicle.dialIn, wager, vehicle.PowerAdder, vehicle.tires, raceType, isPrivate ? "private" : string.Empty, treeType, laneIndex, vehicle.Stage, vehicle.tier);
		race.locationID = Random.Range(1, 9);
		gameObject.SetActive(false);
		MultiplayerManager.Instance.CreateRace(race);
	}

	void Refresh()
	{
		typeLabel.text = raceType.ToString();
		wagerLabel.text = wagers[wagerIndex] == 0 ? "Friendly" : wagers[wagerIndex].ToString("$0,0");
		UIUtility.SetState(leftLane, laneIndex == 0);
		UIUtility.SetState(rightLane, laneIndex == 1);
		UIUtility.SetState(fullTree, treeType == TreeType.FULL);
		UIUtility.SetState(proTree, treeType == TreeType.PRO);
		UIUtility.SetState(publicRace, !isPrivate);
		UIUtility.SetState(privateRace, isPrivate);
	}
}
