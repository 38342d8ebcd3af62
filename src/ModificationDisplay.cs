/*
 * Shows one vehicle modification as a list row and handles its buy, install and uninstall buttons.
 * SetModification reads whether the current vehicle owns or has installed the modification. It
 * previews how the vehicle's stats would change and turns the price labels and buttons on or off.
 * Each button handler changes the vehicle and then calls SetModification again, so the row shows
 * the new state. The handlers act on the modification field that SetModification stores, so
 * SetModification must run before any button is used.
 */
using UnityEngine;

public class ModificationDisplay : MonoBehaviour, IListItem
{
	public UILabel name;

	public UILabel cashCost;

	public UILabel goldCost;

	public UITexture texture;

	public UISlider power;

	public UISlider newPower;

	public UILabel powerAddition;

	public UISlider grip;

	public UISlider newGrip;

	public UILabel gripAddition;

	public UISlider weight;

	public UISlider newWeight;

	public UILabel weightRemoval;

	public UISlider strength;

	public UISlider newStrength;

	public UILabel strengthAddition;

	public GameObject installedLabel;

	public GameObject buyNowButton;

	public GameObject installNowButton;

	public GameObject goldCoins;

	public GameObject orLabel;

	public GameObject addGold;

	public GameObject membersOnly;

	public GameObject goldOnly;

	public UILabel stageUpgrade;

	public UILabel stageUpgradeLevel;

	/// <summary>
	/// Set only at the end of SetModification; the buy, install and uninstall handlers read it.
	/// </summary>
	public Modification modification;

	public void Start()
	{
	}

	/// <summary>
	/// List entry point: any object that is not a Modification is ignored and the row keeps its
	/// previous contents.
	/// </summary>
	public void SetData(object dataObject)
	{
		if (dataObject is Modification)
		{
			this.SetModification((Modification)dataObject);
		}
	}

	public void IsActive()
	{
	}

	public void SetModification(Modification modification)
	{
		bool outrankedInGroup = false;
		bool owned = GameState.CurrentVehicle.HasModification(modification.id);
		bool installed = owned && GameState.CurrentVehicle.HasModificationInstalled(modification.id);
		this.name.text = modification.name;
		int cashCost = Utility.MemberDiscount(modification.cost);
		this.cashCost.text = cashCost.ToString("$0,0");
		this.goldCost.text = Utility.CashCostToGoldCost(cashCost).ToString();
		this.membersOnly.SetActive(false);
		this.goldOnly.SetActive(false);
		// Holds the installed modification that shares this one's group, if any; a modification in
		// group NONE never matches.
		Modification installedInGroup = null;
		// Status 1 is what this loop treats as installed; if several entries match, the last one
		// in the array is kept.
		for (int i = 0; i < GameState.CurrentVehicle.modifications.Length; i++)
		{
			if (GameState.CurrentVehicle.modificationStatus[i] == 1 && Modification.Modifications[GameState.CurrentVehicle.modifications[i]].group == modification.group && modification.group != ModificationGroup.NONE)
			{
				installedInGroup = Modification.Modifications[GameState.CurrentVehicle.modifications[i]];
			}
		}
		// Within a group, a higher id ranks higher. For example, with id 7 installed and this row
		// showing id 5, the row counts as outranked and shows no gain.
		if (installedInGroup != null && installedInGroup.id > modification.id)
		{
			outrankedInGroup = true;
		}
		this.texture.mainTexture = (Resources.Load(modification.icon) as Texture);
		float totalPower = GameState.CurrentVehicle.TotalPower;
		float totalGrip = GameState.CurrentVehicle.TotalGrip;
		float totalWeight = GameState.CurrentVehicle.TotalWeight;
		float totalStrength = GameState.CurrentVehicle.TotalStrength;
		// Each slider maps its stat over the MIN..MAX range and adds 0.1, except weight. For
		// example, power 150 with min 100 and max 600 gives 0.1 + 50/500 = 0.2.
		this.power.value = 0.1f + (totalPower - GameState.MIN_POWER) / (GameState.MAX_POWER - GameState.MIN_POWER);
		this.grip.value = 0.1f + (totalGrip - GameState.MIN_GRIP) / (GameState.MAX_GRIP - GameState.MIN_GRIP);
		this.weight.value = (totalWeight - GameState.MIN_WEIGHT) / (GameState.MAX_WEIGHT - GameState.MIN_WEIGHT);
		this.strength.value = 0.1f + (totalStrength - GameState.MIN_STRENGTH) / (GameState.MAX_STRENGTH - GameState.MIN_STRENGTH);
		// Installed or outranked rows show zero gain; newWeight copies the current weight so the
		// bar shows no removal.
		if (installed || outrankedInGroup)
		{
			this.newPower.value = 0f;
			this.newGrip.value = 0f;
			this.newWeight.value = this.weight.value;
			this.newStrength.value = 0f;
			this.powerAddition.text = "+0%";
			this.gripAddition.text = "+0%";
			this.weightRemoval.text = "-0%";
			this.strengthAddition.text = "+0%";
			this.stageUpgrade.gameObject.SetActive(false);
			this.stageUpgradeLevel.gameObject.SetActive(false);
		}
		else
		{
			if (installedInGroup != null)
			{
				Debug.Log("Current grip: " + totalGrip);
				// When replacing an installed group member, the base stats leave that member out,
				// so the preview does not add both bonuses together.
				totalPower = GameState.CurrentVehicle.TotalPowerExcluded(installedInGroup.id);
				totalGrip = GameState.CurrentVehicle.TotalGripExcluded(installedInGroup.id);
				totalWeight = GameState.CurrentVehicle.TotalWeightExcluded(installedInGroup.id);
				totalStrength = GameState.CurrentVehicle.TotalStrengthExcluded(installedInGroup.id);
				Debug.Log("Current grip: " + totalGrip);
			}
			// The percentage applies to the base stat: 200 power with modification.power 10 gives
			// 220. The stage labels appear only if that total gives a higher stage than the
			// current one.
			float newTotalPower = totalPower + totalPower * (modification.power / 100f);
			if (GameState.CurrentVehicle.Stage < Vehicle.GetStage(newTotalPower))
			{
				Debug.Log("Old stage: " + GameState.CurrentVehicle.Stage.ToString() + " New: " + Vehicle.GetStage(newTotalPower).ToString());
				this.stageUpgrade.gameObject.SetActive(true);
				this.stageUpgradeLevel.gameObject.SetActive(true);
				this.stageUpgradeLevel.text = Vehicle.GetStage(newTotalPower).ToString();
			}
			else
			{
				this.stageUpgrade.gameObject.SetActive(false);
				this.stageUpgradeLevel.gameObject.SetActive(false);
			}
			this.newPower.value = 0.1f + (totalPower + totalPower * (modification.power / 100f) - GameState.MIN_POWER) / (GameState.MAX_POWER - GameState.MIN_POWER);
			this.newGrip.value = 0.1f + (totalGrip + totalGrip * (modification.grip / 100f) - GameState.MIN_GRIP) / (GameState.MAX_GRIP - GameState.MIN_GRIP);
			// Weight goes down by its percentage, while the other three stats go up.
			this.newWeight.value = (totalWeight - totalWeight * (modification.weight / 100f) - GameState.MIN_WEIGHT) / (GameState.MAX_WEIGHT - GameState.MIN_WEIGHT);
			this.newStrength.value = 0.1f + (totalStrength + totalStrength * (modification.strength / 100f) - GameState.MIN_STRENGTH) / (GameState.MAX_STRENGTH - GameState.MIN_STRENGTH);
			// The labels show the modification's own rounded percentages, not the change in the
			// vehicle's totals.
			this.powerAddition.text = "+" + Mathf.RoundToInt(modification.power).ToString() + "%";
			this.gripAddition.text = "+" + Mathf.RoundToInt(modification.grip).ToString() + "%";
			this.weightRemoval.text = "-" + Mathf.RoundToInt(modification.weight).ToString() + "%";
			this.strengthAddition.text = "+" + Mathf.RoundToInt(modification.strength).ToString() + "%";
		}
		// An owned modification hides every price and purchase control, leaving only the install
		// button or the installed marker.
		if (GameState.CurrentVehicle != null && owned)
		{
			this.cashCost.gameObject.SetActive(false);
			this.goldCost.gameObject.SetActive(false);
			this.goldCoins.SetActive(false);
			this.orLabel.SetActive(false);
			this.addGold.SetActive(false);
			this.membersOnly.SetActive(false);
			this.goldOnly.SetActive(false);
			if (installed)
			{
				this.buyNowButton.SetActive(false);
				this.installNowButton.SetActive(false);
				this.installedLabel.SetActive(true);
			}
			else
			{
				this.buyNowButton.SetActive(false);
				this.installNowButton.SetActive(true);
				this.installedLabel.SetActive(false);
			}
		}
		else
		{
			this.cashCost.gameObject.SetActive(true);
			this.goldCost.gameObject.SetActive(true);
			this.goldCoins.SetActive(true);
			this.orLabel.SetActive(true);
			this.addGold.SetActive(true);
			this.buyNowButton.SetActive(true);
			this.installNowButton.SetActive(false);
			this.installedLabel.SetActive(false);
			// Appearance items can be bought with gold only, so the cash price and the "or" label
			// are hidden.
			if (modification.type == ModificationType.APPEARANCE)
			{
				this.cashCost.text = string.Empty;
				this.membersOnly.SetActive(false);
				this.orLabel.SetActive(false);
				this.goldOnly.GetComponent<UILabel>().text = "This is a premium item - you must use gold to purchase!";
				this.goldOnly.SetActive(true);
			}
		}
		this.modification = modification;
	}

	private void Update()
	{
	}

	public void OnBuyNow()
	{
		// The price is the member-discounted cost, the same amount the row displays; the flag
		// marks appearance items, which the row shows as gold-only.
		PurchaseStatus purchaseStatus = Purchase.Item(Utility.MemberDiscount(this.modification.cost), this.modification.type == ModificationType.APPEARANCE);
		if (purchaseStatus == PurchaseStatus.COMPLETE)
		{
			// Members of a group replace each other, so the rest of the group is uninstalled
			// before the new item is added as installed.
			if (this.modification.group != ModificationGroup.NONE)
			{
				GameState.CurrentVehicle.UninstallGroup(this.modification.group);
			}
			if (GameState.CurrentVehicle != null)
			{
				GameState.CurrentVehicle.AddModification(this.modification.id, true);
			}
			// Redraw this row first, then filter the list again so other rows of the same type
			// pick up the change.
			this.SetModification(this.modification);
			UpgradeListHandler.Instance.ApplyFilter(this.modification.type, true);
		}
		else if (purchaseStatus == PurchaseStatus.INSUFFICIENT_FUNDS)
		{
			// Not enough funds opens the gold purchase screen, passing whether this is an
			// appearance item.
			UIController.Instance.BuyGold(true, this.modification.type == ModificationType.APPEARANCE, 0);
		}
	}

	public void OnBuyGold()
	{
		UIController.Instance.BuyGold();
	}

	public void OnInstallNow()
	{
		// Same group rule as a purchase, applied to a modification that is already owned.
		if (this.modification.group != ModificationGroup.NONE)
		{
			GameState.CurrentVehicle.UninstallGroup(this.modification.group);
		}
		if (GameState.CurrentVehicle != null)
		{
			GameState.CurrentVehicle.InstallModification(this.modification.id);
		}
		UpgradeListHandler.Instance.ApplyFilter(this.modification.type, true);
		this.SetModification(this.modification);
	}

	public void OnUninstallNow()
	{
		if (GameState.CurrentVehicle != null)
		{
			// Removes the modification by id; redrawing the row then shows the buy controls again,
			// because it is no longer owned.
			GameState.CurrentVehicle.RemoveModification(this.modification.id);
		}
		this.SetModification(this.modification);
	}
}
