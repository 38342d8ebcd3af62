/*
 * Edits and stores the current vehicle's tune. LoadTune fills the sliders from
 * GameState.CurrentVehicle.tune, and SaveTune writes them into a new TuneTable that replaces the
 * vehicle's tune and is saved. Tuning sections sit behind blocker objects that stay visible until
 * the vehicle has the matching modification, and buying one charges its cost and hides the
 * blocker. A prebuilt tune can be bought for gold, or the tune can be reset to defaults; both
 * paths save the vehicle and then call LoadTune so the sliders show the new values.
 */
using UnityEngine;

public class TuneScreen : ScreenController {
	
	public static TuneScreen Instance;


	public GameObject[] screens;
	
	// Sliders
	public TuningSlider firstRatio;
	public TuningSlider secondRatio;
	public TuningSlider thirdRatio;
	public TuningSlider fourthRatio;
	public TuningSlider fifthRatio;
	public TuningSlider sixthRatio;
	public TuningSlider rearRatio;
	
	public TuningSlider launchRPM;
	public TuningSlider revLimiter;
	public TuningSlider wheelieBarHeight;
	
	public TuningSlider tirePSI;
	public TuningSlider rearRebound;
	public TuningSlider rearCompression;
	public TuningSlider rearTravel;
	public TuningSlider rearStiffness;
	public TuningSlider shiftLight;

	public UILabel clearTuneLabel;
	/// <summary>
	/// Armed by the first ClearTune call and consumed by the second; it keeps its value between
	/// calls until that confirming tap.
	/// </summary>
	public bool reallyClearTune;
	
	/// <summary>
	/// Price labels for a bought tune, one in cash and one converted to gold.
	/// </summary>
	public UILabel customeTuneCashCost;
	public UILabel customeTuneGoldCost;

	public GameObject transmissionBlock;
	public GameObject suspensionBlock;
	public GameObject launchBlock;
	public GameObject mechanicBlock;


	private Modification transmissionModification;
	private Modification suspensionModification;
	private Modification launchModification;

	private void OnEnable() {
		Instance = this;
		ShowScreen("Launch");
		// Only the launch modification is looked up here, so only the launch blocker is refreshed
		// when the screen opens.
		launchModification = Modification.GetByName("Adjustable Tune");
		ApplyBlock(launchModification, launchBlock);
		// Both labels start from the same discounted base of 5000 that BuyTune charges; the gold
		// label converts that cash figure.
		customeTuneCashCost.text = Utility.MemberDiscount(5000).ToString("$0,0");
		customeTuneGoldCost.text = Utility.CashCostToGoldCost(Utility.MemberDiscount(5000)).ToString();
	}
	
	public void ApplyMechanicBlock() {
	}


	private void OnStart () {
	}
	
	// Set the blocker off and on
	public void ApplyBlock (Modification modification, GameObject block) {
		// A visible block means the section is locked; it is hidden exactly when the current
		// vehicle has this modification's id installed.
		if(GameState.CurrentVehicle.HasModificationInstalled(modification.id)) {
			block.SetActive(false);
		}
		else {
			block.SetActive(true);
		}
	}
	
	public void BuyModification(Modification modification, GameObject block) {
		
		// Uses the overload without a payment type, unlike BuyTune, which charges gold explicitly.
		PurchaseStatus status = Purchase.Item(modification.cost);
		if(status == PurchaseStatus.COMPLETE) {
			if(GameState.CurrentVehicle!=null) {
				GameState.CurrentVehicle.AddModification(modification.id, true);
			}
			
			// Hide the block
			block.SetActive(false);
		}
		else if(status == PurchaseStatus.INSUFFICIENT_FUNDS) {
			// Any status other than complete or insufficient funds is ignored without a message.
			UIController.Instance.BuyGold();
		}
	}
	
	public void BuyTransmission() {
		BuyModification(transmissionModification, transmissionBlock);
	}
	
	public void BuySuspension() {
		BuyModification(suspensionModification, suspensionBlock);
	}
	
	public void BuyLaunch() {
		BuyModification(launchModification, launchBlock);
	}
	
	// Populates the sliders and switches to whatever the user data says
	public void LoadTune() {
		// Reloads the vehicle's user data before reading its tune, so the sliders show what that
		// data holds.
		GameState.CurrentVehicle.LoadUserData();
		TuneTable tune = GameState.CurrentVehicle.tune;

		firstRatio.Value = tune.firstRatio;
		secondRatio.Value = tune.secondRatio;
		thirdRatio.Value = tune.thirdRatio;
		fourthRatio.Value = tune.fourthRatio;
		fifthRatio.Value = tune.fifthRatio;
		sixthRatio.Value = tune.sixthRatio;
		rearRatio.Value = tune.rearRatio;

		launchRPM.Value = tune.launchRPM;
		// The rev limiter slider maps to the tune's maxRPM field, and SaveTune writes it back the
		// same way.
		revLimiter.Value = tune.maxRPM;

		tirePSI.Value = tune.tirePSI;
		rearRebound.Value = tune.rearRebound;
		rearCompression.Value = tune.rearCompression;
		rearTravel.Value = tune.rearTravel;
		rearStiffness.Value = tune.rearStiffness;
		shiftLight.Value = tune.shiftLight;
		wheelieBarHeight.Value = tune.wheelieBarHeight;
	}

	public override void ShowScreen(string name) {
		// Same name-matching scheme as RaceScreen: the named child screen is activated and every
		// other one deactivated.
		foreach (GameObject screen in screens) {
			
			ApplyMechanicBlock();
			
			if (screen.name == name) {
				screen.SetActive(true);
			}
			else
				screen.SetActive(false);
		}
	}
	
	public void BuyTune() {
		
		// charge the member
		PurchaseStatus status = Purchase.Item(Utility.MemberDiscount(5000), PaymentType.GOLD);
		// Complete means the discounted gold price was taken; the new tune is chosen by the
		// vehicle's TotalPower.
		if(status == PurchaseStatus.COMPLETE) {
			Debug.Log("Getting tune for power level: " + GameState.CurrentVehicle.TotalPower);
			GameState.CurrentVehicle.tune = TuneTable.GetTune(GameState.CurrentVehicle.TotalPower);
			GameState.CurrentVehicle.Save();
			// Pushes the purchased tune into the sliders so a later SaveTune keeps it rather than
			// overwriting it with old slider values.
			LoadTune();
			UIController.Instance.PopMessage("Tune has been applied. Good luck!");
		}
		else if(status == PurchaseStatus.INSUFFICIENT_FUNDS) {
			UIController.Instance.BuyGold(true);
		}
		else {
			UIController.Instance.PopMessage("There was an error :(");
		}
	}
	
	public void ClearTune() {
		
		// Two-step confirmation: the first call only warns and arms the flag, and the second
		// applies the default table, saves, refreshes the sliders and disarms.
		if(reallyClearTune) {
			TuneTable table = new TuneTable();
			table.LoadDefaults();
			GameState.CurrentVehicle.tune = table;
			GameState.CurrentVehicle.Save();
			LoadTune();
			reallyClearTune = false;
			clearTuneLabel.text = "Stock Tune";
			UIController.Instance.PopMessage("Tune reverted to stock!");
		}
		else {
			UIController.Instance.PopMessage("Doing this will revert the tune back to stock! After tapping \"OK\" you must tap the clear button again to confirm this is really what you want to do!");
			clearTuneLabel.text = "Tap again to confirm.";
			reallyClearTune = true;
		}
	}
	
	public void SaveTune() {
		// Builds a whole new table from the sliders, so the saved tune reflects the current slider
		// positions.
		TuneTable table = new TuneTable();
		table.firstRatio = firstRatio.Value;
		table.secondRatio = secondRatio.Value;
		table.thirdRatio = thirdRatio.Value;
		table.fourthRatio = fourthRatio.Value;
		table.fifthRatio = fifthRatio.Value;
		table.sixthRatio = sixthRatio.Value;
		table.rearRatio = rearRatio.Value;

		// launchRPM and shiftLight are stored as whole numbers, so a slider value of 4250.6 is
		// saved as 4251; the other values are copied unchanged.
		table.launchRPM = Mathf.RoundToInt(launchRPM.Value);
		table.maxRPM = revLimiter.Value;

		table.tirePSI = tirePSI.Value;
		table.rearRebound = rearRebound.Value;
		table.rearCompression = rearCompression.Value;
		table.rearTravel = rearTravel.Value;
		table.rearStiffness = rearStiffness.Value;

		table.shiftLight = Mathf.RoundToInt(shiftLight.Value);
		table.wheelieBarHeight = wheelieBarHeight.Value;
		
		// Replaces the vehicle's tune and saves; unlike BuyTune and ClearTune, this does not
		// reload the sliders, since they are the source.
		GameState.CurrentVehicle.tune = table;
		GameState.CurrentVehicle.Save();
		Debug.Log("Saved PSI: " + GameState.CurrentVehicle.tune.tirePSI);
	}
	
	void Update() {
	}
}
