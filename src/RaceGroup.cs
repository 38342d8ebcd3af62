/*
 * Holds the fixed list of career race groups, each owning a contiguous range of race IDs, and
 * looks groups up by name. The list is built once, lazily, by the Groups getter, which the static
 * constructor calls so the shared array exists before GetByName runs.
 */
using UnityEngine;

public class RaceGroup
{
	public int groupID;
	public string name;
	public string description;
	public string background;
	public int firstRaceID;
	public int lastRaceID;
	
	private static RaceGroup[] groups;
	
	public RaceGroup(int groupID, string name, string description, string background, int firstRaceID, int lastRaceID)
	{
		// Set Properties
		this.groupID = groupID;
		this.name = name;
		this.description = description;
		this.background = background;
		this.firstRaceID = firstRaceID;
		this.lastRaceID = lastRaceID;
	}
	
	static RaceGroup()
	{
		groups = Groups;
	}
	
	// Get by Name
	public static RaceGroup GetByName(string name)
	{
		// Linear, case-insensitive match that logs and returns the first group found, or null when
		// no name matches.
		foreach (RaceGroup group in groups)
		{
			if (group.name.ToLower() == name.ToLower())
			{
				Debug.Log("Found group: " + group.name);
				return group;
			}
		}
		
		// No group by the name
		return null;
	}
	
	// Generate all of the groups
	public static RaceGroup[] Groups
	{
		get
		{
			if (groups == null)
			{
				// The ranges run back to back (1–17, 18–46, 47–68, 69–92, 93–116), so each race ID
				// falls in exactly one group.
				groups = new RaceGroup[5];
				groups[0] = new RaceGroup(1, "Amateur", "Not bad. Lets see how you handle some\r\nracers from the next town over.", "CountyBackground", 1, 17);
				groups[1] = new RaceGroup(2, "Semi-Pro", "Ready to go Pro? Not yet you aren't!\r\nWin these races to earn your pro card.", "StateBackground", 18, 46);
				groups[2] = new RaceGroup(3, "Pro", "You've made quite a name for yourself. \r\nIt's time for the big leagues.", "RegionalBackground", 47, 68);
				groups[3] = new RaceGroup(4, "Elite", "You're on fire! These racers are sure to\r\ncool you down though.", "WorldBackground", 69, 92);
				groups[4] = new RaceGroup(5, "World", "You're on your own now. These are the best racers \r\nin the world. They don't all play fair, so \r\nkeep your head up and pay attention!", "CountyBackground", 93, 116);
			}
			
			return groups;
		}
	}
}
