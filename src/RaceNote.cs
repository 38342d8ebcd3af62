/*
 * Supplies in-race message texts: named notes, which GetNote looks up case-insensitively, and
 * random tips. Both arrays are built on first access and then reused.
 */
using UnityEngine;

public class RaceNote
{
	private static RaceNote[] _notes = null;
	private static string[] _tips = null;
	
	public string name;
	public string note;
	
	public RaceNote (string name, string note)
	{
		this.name = name;
		this.note = note;
	}
	
	public static RaceNote[] Notes
	{
		get
		{
			if (_notes == null)
			{
				_notes = new RaceNote[6];

				// The "#" and "[p]" markers in these texts are not filled in here; GetNote returns
				// the notes with the markers still in place.
				_notes[0] = new RaceNote("Hiredgun", "# more race[p] until a hired gun race!");
				_notes[1] = new RaceNote("Sponsorship", "# more race[p] until a chance to win a sponsorship!");
				_notes[2] = new RaceNote("Championship", "# more race[p] and the championship is yours!");
				_notes[3] = new RaceNote("Blowup", "If you over-rev your car, it might blow up. Try shifting sooner!");
				_notes[4] = new RaceNote("Limiter", "Hitting the rev limiter slows you down. Shift earlier.");
				_notes[5] = new RaceNote("Best", "Congrats on running a new best time!");
			}
			
			return _notes;
		}
	}
	
	public static string RandomTip
	{
		get
		{
			if (_tips == null)
			{
				_tips = new string[6];
				_tips[0] = "Tip: Having trouble? Try tuning your car!";
				_tips[1] = "Tip: Not enough grip? Make sure to do a good burnout.";
				_tips[2] = "Tip: Shifting just before the limiter is best.";
				_tips[3] = "Tip: Set your shiftlight to about 200 RPM before your limiter.";
				_tips[4] = "Tip: With better parts, you can run more RPM.";
				_tips[5] = "Tip: Car too slow? Go upgrade it!";
			}
			
			// The int overload of Random.Range excludes its upper bound, so any of the six tips
			// (indices 0 to 5) can be picked.
			return _tips[Random.Range(0, _tips.Length)];
		}
	}
	
	public static RaceNote GetNote (string name)
	{
		// Returns the first note with a matching name, or null when none matches.
		foreach (RaceNote note in Notes)
		{
			if (note.name.ToLower() == name.ToLower())
				return note;
		}
		
		return null;
	}
}
