using UnityEngine;

/// <summary>
/// Mod ID filter for vehicles: a vehicle matches when it has every ID in mustHaves installed and
/// none of the IDs in cannotHaves.
/// </summary>
public class RaceFilter
{
	// Filter options
	public int[] mustHaves = new int[0];
	public int[] cannotHaves = new int[0];
	
	public void SetMustHaves(string data)
	{
		SetArray(data, ref mustHaves);
	}
	
	public void SetCannotHaves(string data)
	{
		SetArray(data, ref cannotHaves);
	}
	
	/// <summary>
	/// Empty filter arrays match any vehicle.
	/// </summary>
	public bool VehicleMatches(Vehicle vehicle)
	{
		int[] neededMods = new int[0];
		int[] badMods = new int[0];
		
		// Check mods listed in mustHaves
		foreach (int mod in mustHaves)
			if (!vehicle.HasModificationInstalled(mod))
				neededMods = Utility.AddToIntArray(mod, neededMods);
		
		foreach (int mod in cannotHaves)
			if (vehicle.HasModificationInstalled(mod))
				badMods = Utility.AddToIntArray(mod, badMods);
		
		return neededMods.Length <= 0 && badMods.Length <= 0;
	}
	
	// Takes a string of comma delimited numbers and sets them to the specified array
	private void SetArray(string data, ref int[] array)
	{
		// Blank entries such as "3,,5" or a trailing comma are skipped; any other non-numeric
		// entry makes int.Parse throw.
		string[] temp = data.Split(',');
		array = new int[0];
		
		foreach (string element in temp)
			if (element != null && element.Trim().Length > 0)
				array = Utility.AddToIntArray(int.Parse(element), array);
	}
}
