/*
 * Holds one car's catalogue stats, ownership, paint, tune and modification list, and derives its
 * power, strength, weight and grip from installed modifications. A static constructor builds the
 * fixed roster of fourteen cars. Each constructor, GetByResourceName and Serialized reload the
 * car's saved state from DataStore, using keys made of resourceName plus a suffix. Modification
 * changes go through AddModification, InstallModification or RemoveModification, and each of them
 * calls Save, so the store is rewritten after every step. The Total properties compound
 * percentages from the Modification catalogue, and the Excluded variants leave out one
 * modification group to preview a swap.
 */
using UnityEngine;
using System;
using System.Globalization;

public class Vehicle {
	public float dialIn;
	public string displayName;
	public string resourceName;
	public bool isOwned;
	public Color color;
	public int xpLimit;

	/// <summary>
	/// Parallel arrays: modifications[i] is an index into Modification.Modifications, and
	/// modificationStatus[i] is 1 when that modification is installed or 0 when it is only owned.
	/// Every method indexes both arrays with the same i, so their lengths must stay equal.
	/// </summary>
	public int[] modifications = new int[0];
	public int[] modificationStatus = new int[0];
	public bool hasBlower;
	public bool hasNitrous;
	public bool hasTurbo;
	public bool hasWheelieBar;
	public bool hidden;
	public string tires;

	public int basePower = 300;
	public int baseWeight = 800;
	public int baseStrength = 50;
	public int cost =  20000;
	public TuneTable tune = new TuneTable();
	public int tier = 1;

	/// <summary>
	/// Fixed roster, built once in the static constructor and exposed through Vehicles and
	/// GetByResourceName.
	/// </summary>
	static Vehicle[] vehicles;

	public float baseGrip = 1.5f;

	/// <summary>
	/// Both constructors end with LoadUserData, so stored ownership, colour, tune, dial-in and
	/// modifications replace the field defaults at creation. This overload leaves cost, xpLimit and
	/// tier at their initial values.
	/// </summary>
	public Vehicle(string resourceName, string displayName,  int basePower, int baseWeight, float baseGrip) {
		this.resourceName = resourceName;
		this.displayName = displayName;
		this.basePower = basePower;
		this.baseWeight = baseWeight;
		this.baseGrip = baseGrip;
		this.hidden = false;
		LoadUserData(this);
	}

	public Vehicle(string resourceName, string displayName,  int basePower, int baseWeight, float baseGrip, bool hidden, int cost, int xpLimit, int tier) {
		this.resourceName = resourceName;
		this.displayName = displayName;
		this.basePower = basePower;
		this.baseWeight = baseWeight;
		this.baseGrip = baseGrip;
		this.hidden = hidden;
		this.cost = cost;
		this.xpLimit = xpLimit;
		this.tier = tier;
		LoadUserData(this);
	}

	/// <summary>
	/// Slots are filled out of index order, but all 14 end up set. Creating each car reads
	/// DataStore during type initialisation, so the first use of Vehicle performs fourteen loads.
	/// </summary>
	static Vehicle() {
		vehicles = new Vehicle[14];
		vehicles[10] = new Vehicle("Exotic_8", "Exotic_8", 700, 1200, 5.0f, false, 60000, 3500, 4);
		vehicles[11] = new Vehicle("Exotic_6", "Exotic_6", 700, 1200, 5.0f, false, 62000, 4000, 4);
		vehicles[12] = new Vehicle("Exotic_2", "Exotic_2", 700, 1200, 5.0f, false, 68000, 4500, 4);
		vehicles[13] = new Vehicle("Exotic_5", "Exotic_5", 700, 1200, 5.0f, false, 75000, 5000, 4);
		vehicles[6] = new Vehicle("Exotic_1", "Exotic_1", 650, 1200, 4.7f, false, 40000, 500, 3);
		vehicles[7] = new Vehicle("Exotic_4", "Exotic_4", 650, 1200, 4.7f, false, 42000, 1000, 3);
		vehicles[8] = new Vehicle("Exotic_9", "Exotic_9", 650, 1200, 4.7f, false, 46000, 1500, 3);
		vehicles[9] = new Vehicle("Exotic_3", "Exotic_3", 650, 1200, 4.7f, false, 50000, 2000, 3);
		vehicles[3] = new Vehicle("Exotic_7", "Exotic_7", 620, 1200, 4.4f, false, 35000, 200, 2);
		vehicles[4] = new Vehicle("Exotic_10", "Exotic_10", 620, 1200, 4.4f, false, 35000, 200, 2);
		vehicles[5] = new Vehicle("Exotic_11", "Exotic_11", 620, 1200, 4.4f, false, 28000, 100, 2);
		vehicles[2] = new Vehicle("Exotic_12", "Exotic_12", 600, 1200, 4f, false, 21000, 0, 1);
		vehicles[1] = new Vehicle("Exotic_13", "Exotic_13", 600, 1200, 4f, false, 19000, 0, 1);
		vehicles[0] = new Vehicle("Exotic_14", "Exotic_14", 600, 1200, 4f, false, 18000, 0, 1);
	}

	public static Vehicle[] Vehicles {
		get { return Vehicle.vehicles; }
	}

	/// <summary>
	/// Maps strength linearly onto 7500–9000 rpm across 50 strength points. Example: with
	/// baseStrength 50 and TotalStrength 75, (75 − 50) / 50 = 0.5, and 7500 + 1500 × 0.5 = 8250.
	/// The result is not clamped, so a strength of 125 gives 9750.
	/// </summary>
	public float MaxRevs(){
		float diffFrom7500 = this.TotalStrength - this.baseStrength;
		// When no strength is gained, the offset is measured from 50 instead of from baseStrength.
		// With baseStrength 60, that gives 10 / 50 and 7800 rather than 7500.
		if (this.TotalStrength == this.baseStrength) diffFrom7500 = this.TotalStrength - 50;
		float maxRev = 9000;
		float minRev = 7500;
		float revDiff = maxRev - minRev;
		float rev = minRev + (revDiff * (diffFrom7500 / 50));
		return rev;
	}

	public void Save() {
		SaveUserData(this);
	}

	/// <summary>
	/// Gives an upper bound over the whole catalogue, not over the car's own list. It walks
	/// modifications with positive power in catalogue order. Within each run of consecutive entries
	/// in one group, only the last percentage is kept; that percentage is compounded in when the
	/// group changes, and once more after the loop. Example: base 300, a run ending at 10, then one
	/// at 20, gives 330 and then 396. Starting at BLOCK with 0% means the first group change adds
	/// nothing.
	/// </summary>
	public float PotentialPower {
		get {
			float pow = basePower;
			ModificationGroup modGroup = ModificationGroup.BLOCK;
			float percent = 0;
			foreach( Modification mod in Modification.Modifications) {
				if (mod.power > 0)
				{
					if (mod.group == modGroup) {
						percent = mod.power;
					}
					else {
						pow += pow * (percent/100f);
						percent = mod.power;
					}
					modGroup = mod.group;
				}
			}
			pow += pow * (percent/100f);
			return pow;
		}
	}
	/// <summary>
	/// Returns power with every installed modification in the given one's group left out, to
	/// preview a swap within that group. A NONE group excludes nothing, so the result is
	/// TotalPower.
	/// </summary>
	public float TotalPowerExcluded(int modificationID){
		if (Modification.Modifications[modificationID].group == ModificationGroup.NONE) {
				return this.TotalPower;
		} else {
			float pow = basePower;
			for (int i = 0; i < modifications.Length; i++)
			{
				if(modificationStatus[i] == 1 && Modification.Modifications[modifications[i]].group != Modification.Modifications[modificationID].group){
					pow += pow * (Modification.Modifications[modifications[i]].power / 100f);		
				}
			}
			return pow;
		}
	}
	/// <summary>
	/// Each installed percentage compounds on the running total: 300 with 10% and 20% installed
	/// gives 330, then 396. Owned entries with status 0 are ignored.
	/// </summary>
	public float TotalPower {
		get {
			float pow = basePower;
			for (int i = 0; i < modifications.Length; i++) 
			{ 
				if (modificationStatus[i] == 1)
				pow += pow * (Modification.Modifications[modifications[i]].power / 100f);		
			}
			return pow;
		}
	}
	/// <summary>
	/// Thresholds are strict: exactly 1000 is stage 1, 1000.5 is stage 2, exactly 2500 is stage 3,
	/// and anything above 2500 is stage 4.
	/// </summary>
	public static int GetStage(float power){
		if (power > 2500){
			return 4;
		}
		else if (power > 1750){
			return 3;
		}
		else if (power > 1000){
			return 2;
		}
		return 1;
	}
	public int Stage
	{
		get {
			return GetStage(this.TotalPower);
		}
	}
	/// <summary>
	/// Uses the same exclusion rule as TotalPowerExcluded. Unlike TotalStrength, the result is not
	/// capped at GameState.MAX_STRENGTH.
	/// </summary>
	public float TotalStrengthExcluded(int modificationID){
		if (Modification.Modifications[modificationID].group == ModificationGroup.NONE) {
				return this.TotalStrength;
		} else {
			float strength = baseStrength;
			for (int i = 0; i < modifications.Length; i++)
			{
				if(modificationStatus[i] == 1 && Modification.Modifications[modifications[i]].group != Modification.Modifications[modificationID].group){
					strength += strength * (Modification.Modifications[modifications[i]].strength / 100f);		
				}
			}
			return strength;
		}
	}
	/// <summary>
	/// Compounds like TotalPower, then caps the result at GameState.MAX_STRENGTH. MaxRevs reads
	/// this capped value.
	/// </summary>
	public float TotalStrength {
		get {
			float strength = baseStrength;
			for (int i = 0; i < modifications.Length; i++) 
			{ 
				if (modificationStatus[i] == 1)
				strength += strength * (Modification.Modifications[modifications[i]].strength / 100f);		
			}
			return Mathf.Min(GameState.MAX_STRENGTH, strength);
		}
	}
	/// <summary>
	/// Uses the same exclusion rule, but does not apply the GameState.MIN_WEIGHT floor that
	/// TotalWeight uses.
	/// </summary>
	public float TotalWeightExcluded(int modificationID){
		if (Modification.Modifications[modificationID].group == ModificationGroup.NONE) {
				return this.TotalWeight;
		} else {
			float weight = baseWeight;
			for (int i = 0; i < modifications.Length; i++)
			{
				if(modificationStatus[i] == 1 && Modification.Modifications[modifications[i]].group != Modification.Modifications[modificationID].group){
					weight -= weight * (Modification.Modifications[modifications[i]].weight / 100f);		
				}
			}
			return weight;
		}
	}
	/// <summary>
	/// Weight modifications subtract compounding percentages: 800 with 10% and 5% gives 720, then
	/// 684. The result is floored at GameState.MIN_WEIGHT.
	/// </summary>
	public float TotalWeight {
		get {
			float weight = baseWeight;
			for (int i = 0; i < modifications.Length; i++) 
			{ 
				if (modificationStatus[i] == 1)
				weight -= weight * (Modification.Modifications[modifications[i]].weight / 100f);		
			}
			return Mathf.Max(weight, GameState.MIN_WEIGHT);
		}
	}

	/// <summary>
	/// Uses the same exclusion rule. The result is clamped to the range 0 to GameState.MAX_GRIP,
	/// whereas TotalGrip caps only the top.
	/// </summary>
	public float TotalGripExcluded(int modificationID){
		if (Modification.Modifications[modificationID].group == ModificationGroup.NONE) {
				return this.TotalGrip;
		} else {
			float grip = baseGrip;
			for (int i = 0; i < modifications.Length; i++)
			{
				if(modificationStatus[i] == 1 && Modification.Modifications[modifications[i]].group != Modification.Modifications[modificationID].group){
					grip += grip * (Modification.Modifications[modifications[i]].grip / 100f);		
				}
			}
			return Mathf.Clamp(grip, 0f, GameState.MAX_GRIP);
		}
	}
	/// <summary>
	/// Compounds like TotalPower: a base of 4.0 with a 25% grip modification gives 5.0, capped at
	/// GameState.MAX_GRIP.
	/// </summary>
	public float TotalGrip {
		get {
			float grip = baseGrip;
			for (int i = 0; i < modifications.Length; i++) 
			{ 
				if (modificationStatus[i] == 1){
					grip += grip * (Modification.Modifications[modifications[i]].grip / 100f);		
				}
			}
			return Mathf.Min(grip, GameState.MAX_GRIP);
		}
	}
	/// <summary>
	/// Grows both arrays by one and writes the new entry at the same last index, which keeps them
	/// aligned. It does not check for an existing entry, so duplicates can occur;
	/// InstallModifications calls HasModification first.
	/// </summary>
	public void AddModification(int id, bool installed) {
		int[] newMods = new int[modifications.Length + 1];
		int[] newMStatus = new int[modificationStatus.Length + 1];
		modifications.CopyTo(newMods, 0);
		modificationStatus.CopyTo(newMStatus, 0);
		newMods[newMods.Length - 1] = id;
		newMStatus[newMods.Length - 1] = installed ? 1 : 0;
		this.modifications = newMods;
		this.modificationStatus = newMStatus;
		Save();
	}
	/// <summary>
	/// Marks every entry with this id as uninstalled but keeps it in the arrays, so the car still
	/// owns it and HasModification stays true.
	/// </summary>
	public void RemoveModification(int id) {
		for (int i = 0; i < modifications.Length; i++) {
			if (modifications[i] == id)
				modificationStatus[i] = 0;
		}
		Save();
	}
	
	/// <summary>
	/// For each id, clears its whole group, adds it as owned if it is absent, then installs it,
	/// which leaves it the only installed member of its group. If it was already installed,
	/// UninstallGroup clears it and the last step reinstalls it. Each step that changes state
	/// saves, so one call can write the store several times.
	/// </summary>
	public void InstallModifications(int[] modificationIDs){
		foreach( int id in modificationIDs){
			Modification mod = Modification.Modifications[id];

			if (mod.group != ModificationGroup.NONE)
				UninstallGroup(mod.group);

			if (HasModification(id) == false)
				AddModification(id, false);

			if (HasModificationInstalled(id) == false)
				InstallModification(id);
		}
	}

	/// <summary>
	/// Entries whose ID is outside the catalogue are skipped.
	/// </summary>
	public void UninstallGroup(ModificationGroup group){
		for (int i = 0; i < modifications.Length; i++) {
			if (modifications[i] < Modification.Modifications.Length)
			{
				Modification mod = Modification.Modifications[modifications[i]];
				if (mod.group == group) {
					// The catalogue's mod.id is passed on, so RemoveModification clears every
					// entry with that id and saves once for each match.
					RemoveModification(mod.id);
				}
			}
		}
	}
	/// <summary>
	/// Sets status to 1 on each entry with this id. An id that is not in the list is not added, so
	/// AddModification must come first.
	/// </summary>
	public void InstallModification(int id) {
		for (int i = 0; i < modifications.Length; i++) {
			if (modifications[i] == id)
			modificationStatus[i] = 1;
		}
		Save();
	}

	/// <summary>
	/// Owned means present in the list, whether installed or not.
	/// </summary>
	public bool HasModification(int id) {
		foreach (int m in modifications) 
			if (m == id) return true;
		return false;
	}

	public bool HasModificationInstalled(int id) {
		for (int i = 0; i < modifications.Length; i++) {
			if (modifications[i] == id && modificationStatus[i] == 1) 
			return true;
		}
		return false;
	}

	/// <summary>
	/// Names not found in the catalogue count as not installed.
	/// </summary>
	public bool HasModificationInstalled(string name) {
		if (Modification.GetByName(name) != null)
			return HasModificationInstalled(Modification.GetByName(name).id);
		else
			return false;
	}

	//Separator Character for Store: |
    public static void SaveUserData(Vehicle vehicle) {
    	// Modifications are written as id,status pairs joined by |. For example, ids 3 and 7 with
    	// statuses 1 and 0 become 3,1|7,0, which is the form LoadUserData splits.
    	string modSaveFormat = string.Empty;
		for (int i = 0; i < vehicle.modifications.Length; i++) {
			modSaveFormat += vehicle.modifications[i].ToString();
			modSaveFormat += "," + vehicle.modificationStatus[i].ToString();
			if (i < vehicle.modifications.Length - 1) 
				modSaveFormat += "|";
		}
		DataStore.SetInt(vehicle.resourceName, vehicle.isOwned ? 1 : 0);
		DataStore.SetString(vehicle.resourceName + "Modifications", modSaveFormat);
		// Colour components are joined by | here, while Serialized joins them with commas;
		// LoadUserData splits this stored form on |.
		DataStore.SetString(vehicle.resourceName + "Color", vehicle.color.r + "|" + vehicle.color.g + "|" + vehicle.color.b);
		DataStore.SetString(vehicle.resourceName + "Tune", vehicle.tune.Serialized);
		DataStore.SetString(vehicle.resourceName + "Dial", vehicle.dialIn.ToString());
		// Hood, spoiler and wheelset names are derived from installed modification names and set
		// on the vehicle before being stored. With neither hood installed, HoodName becomes null,
		// whereas LoadUserData's default is Stock.
		if (vehicle.HasModificationInstalled("Cowl Hood")){
			vehicle.HoodName = "Cowl";
		} else if (vehicle.HasModificationInstalled("Pro Mod Scoop")){
			vehicle.HoodName = "Scoop";
		}else vehicle.HoodName = null;
		if (vehicle.HasModificationInstalled("Drag Spoiler")){
			vehicle.SpoilerName = "Drag";
		} else vehicle.SpoilerName = "Stock";
		// The first installed match wins, checking from Wheel 1 upward. Wheel N maps to wheelset
		// ID N + 1, so Wheel 3 stores 4, and no wheel stores an empty string.
		if (vehicle.HasModificationInstalled("Wheel 1")){
			vehicle.WheelsetID = "2";
		}else if 
			(vehicle.HasModificationInstalled("Wheel 2")){
			vehicle.WheelsetID = "3";
		} else if 
			(vehicle.HasModificationInstalled("Wheel 3")){
			vehicle.WheelsetID = "4";
		} else if 
			(vehicle.HasModificationInstalled("Wheel 4")){
			vehicle.WheelsetID = "5";
		} else if 
			(vehicle.HasModificationInstalled("Wheel 5")){
			vehicle.WheelsetID = "6";
		} else if 
			(vehicle.HasModificationInstalled("Wheel 6")){
			vehicle.WheelsetID = "7";
		} else if 
			(vehicle.HasModificationInstalled("Wheel 7")){
			vehicle.WheelsetID = "8";
		} else if 
			(vehicle.HasModificationInstalled("Wheel 8")){
			vehicle.WheelsetID = "9";
		} else if 
			(vehicle.HasModificationInstalled("Wheel 9")){
			vehicle.WheelsetID = "10";
		} else if 
			(vehicle.HasModificationInstalled("Wheel 10")){
			vehicle.WheelsetID = "11";
		} else if 
			(vehicle.HasModificationInstalled("Wheel 11")){
			vehicle.WheelsetID = "12";
		} else if 
			(vehicle.HasModificationInstalled("Wheel 12")){
			vehicle.WheelsetID = "13";
		} else if 
			(vehicle.HasModificationInstalled("Wheel 13")){
			vehicle.WheelsetID = "14";
		} else if 
			(vehicle.HasModificationInstalled("Wheel 14")){
			vehicle.WheelsetID = "15";
		} else if 
			(vehicle.HasModificationInstalled("Wheel 15")){
			vehicle.WheelsetID = "16";
		} else if 
			(vehicle.HasModificationInstalled("Wheel 16")){
			vehicle.WheelsetID = "17";
		} else vehicle.WheelsetID = string.Empty;

		DataStore.SetString(vehicle.resourceName + "Hood", vehicle.HoodName);
		DataStore.SetString(vehicle.resourceName + "Spoiler", vehicle.SpoilerName);
		DataStore.SetString(vehicle.resourceName + "Wheelset", vehicle.WheelsetID);

    }
    public void LoadUserData(){
    	LoadUserData(this);
    }
    /// <summary>
    /// Reads every per-car key with a default, so a car that was never saved loads as unowned, grey
    /// (.5|.5|.5), dial-in 0, stock hood and spoiler, and no modifications.
    /// </summary>
    public static void LoadUserData(Vehicle vehicle) {
    	int isOwned = DataStore.GetInt(vehicle.resourceName, 0);
    	string modificationRaw = DataStore.GetString(vehicle.resourceName + "Modifications", string.Empty);
		string colorRaw = DataStore.GetString(vehicle.resourceName + "Color", ".5|.5|.5");
		float dialIn = float.Parse(DataStore.GetString(vehicle.resourceName + "Dial", "0"));
		vehicle.HoodName = DataStore.GetString(vehicle.resourceName + "Hood", "Stock");
		vehicle.SpoilerName = DataStore.GetString(vehicle.resourceName+ "Spoiler", "Stock");
		vehicle.WheelsetID = DataStore.GetString(vehicle.resourceName + "Wheelset", string.Empty);
		vehicle.tires = "Street Tires";
		// Flags and tires are reset before parsing, so they reflect only the entries marked
		// installed in this load.
		vehicle.hasBlower = vehicle.hasNitrous = vehicle.hasTurbo = vehicle.hasWheelieBar = false;
		vehicle.isOwned = isOwned == 1 ? true : false;
		vehicle.tune.LoadDefaults(); 
		vehicle.tune = new TuneTable(DataStore.GetString(vehicle.resourceName + "Tune", string.Empty));
		vehicle.dialIn = dialIn;

		// A colour string that does not split into exactly three parts leaves the current colour
		// unchanged.
		string[] colorElements = colorRaw.Split('|');
		if (colorElements.Length == 3) {
			vehicle.color = new Color(float.Parse(colorElements[0]), float.Parse(colorElements[1]), float.Parse(colorElements[2]));
		}
		// An empty string leaves the existing arrays untouched.
		if (modificationRaw != string.Empty) {
			string[] legacy = modificationRaw.Split('|');
			vehicle.modifications = new int[legacy.Length];
			vehicle.modificationStatus = new int[legacy.Length];
			for (int i = 0; i < legacy.Length; i++) {
				// Entries of two characters or fewer are skipped, leaving id 0 and status 0 at
				// that index; a normal entry such as 3,1 has at least three characters.
				if (legacy[i].Length > 2) {
					string[] modificationData = legacy[i].Split(',');
					int modId = int.Parse(modificationData[0]);
					vehicle.modifications[i] = modId;
					// Any status text other than 1 counts as owned but not installed.
					if (modificationData[1] != "1") {
						vehicle.modificationStatus[i] = 0;
						continue;
					} else {
						// Flags come from substrings of the upper-cased catalogue name. For tires,
						// whichever matching check runs last wins, both within one name and across
						// later installed entries.
						string modName = Modification.Modifications[modId].name.ToUpper();
						if ( modName .Contains("SUPERCHARGER") ) vehicle.hasBlower = true;
						if ( modName.Contains("NITROUS") ) vehicle.hasNitrous = true;
						if ( modName.Contains("TURBO") ) vehicle.hasTurbo = true;
						if ( modName.Contains("WHEELIE") ) vehicle.hasWheelieBar = true;
						if ( modName.Contains("RADIALS") ) vehicle.tires = "Drag Radials";
						if ( modName.Contains("ET STREETS") ) vehicle.tires = "ET Streets";
						if ( modName.Contains("10.5") ) vehicle.tires = "10.5 Slicks";
						if ( modName.Contains("FULL SLICKS") ) vehicle.tires = "Full Slicks";

						vehicle.modificationStatus[i] = 1;
					}				
				}
			}
		}
    }
	/// <summary>
	/// Reloads from DataStore first, so unsaved in-memory changes are replaced by the stored
	/// values. The output has ten fields separated by |: r,g,b with invariant-culture decimals, the
	/// four flags as True or False, tires, PowerAdder, HoodName, WheelsetID and SpoilerName.
	/// </summary>
	public string Serialized(){
		LoadUserData();
		string vehicleOptions = string.Empty;
		vehicleOptions = color.r.ToString(CultureInfo.InvariantCulture) + "," + color.g.ToString(CultureInfo.InvariantCulture) + "," + color.b.ToString(CultureInfo.InvariantCulture) ;
		vehicleOptions += "|";
		vehicleOptions += hasBlower.ToString();
		vehicleOptions += "|";
		vehicleOptions += hasNitrous.ToString();
		vehicleOptions += "|";
		vehicleOptions += hasTurbo.ToString();
		vehicleOptions += "|";
		vehicleOptions += hasWheelieBar.ToString();
		vehicleOptions += "|";
		vehicleOptions += tires;
		vehicleOptions += "|";
		vehicleOptions += PowerAdder;
		vehicleOptions += "|";
		vehicleOptions += HoodName;
		vehicleOptions += "|";
		vehicleOptions += WheelsetID;
		vehicleOptions += "|";
		vehicleOptions += SpoilerName;
		return vehicleOptions;
	}

    public string HoodName { get; set; }
    public string WheelsetID { get; set; }
	public string SpoilerName { get; set; }

	/// <summary>
	/// Turbo outranks Nitrous, which outranks Blown.
	/// </summary>
	public string PowerAdder
	{
		get
		{
			string powerAdder = "Naturally Aspirated";
			if (hasBlower) powerAdder = "Blown";
			if (hasNitrous) powerAdder = "Nitrous";
			if (hasTurbo) powerAdder = "Turbo";
			return powerAdder;
		}
	}
	/// <summary>
	/// The match ignores case by calling ToLower on both sides. A matching car is reloaded from
	/// DataStore before it is returned, and no match returns null.
	/// </summary>
	public static Vehicle GetByResourceName(string resourceName){
		foreach (Vehicle v in vehicles) {
			if (v.resourceName.ToLower() == resourceName.ToLower()){
				LoadUserData(v);
				return v;
			}
		}
		return null;
	}
}
