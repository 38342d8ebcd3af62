using System.Globalization;

/// <summary>
/// One lane's timeslip. Times are in seconds from the green light (the reaction time from the
/// green to the car leaving), speeds in mph.
/// </summary>
public class Timeslip
{
	public float reactionTime;
	public float sixtyFootTime;
	public float sixSixtyFootTime;
	public float trap660MPH;
	public float finishTime;
	public float trap1320MPH;
	public float dialTime;
	public float overUnderTime;
	public float margin;
	public bool won;

	public Timeslip()
	{
	}

	/// <summary>
	/// Reads a timeslip written by Serialize; a string of any other shape leaves it blank.
	/// </summary>
	public Timeslip(string data)
	{
		string[] parts = data.Split('|');
		if (parts.Length != 10)
			return;
		reactionTime = Parse(parts[0]);
		sixtyFootTime = Parse(parts[1]);
		sixSixtyFootTime = Parse(parts[2]);
		trap660MPH = Parse(parts[3]);
		finishTime = Parse(parts[4]);
		trap1320MPH = Parse(parts[5]);
		dialTime = Parse(parts[6]);
		overUnderTime = Parse(parts[7]);
		margin = Parse(parts[8]);
		won = parts[9] == "1";
	}

	/// <summary>
	/// Fields joined by "|", numbers in the invariant culture so both players read them alike.
	/// </summary>
	public string Serialize()
	{
		float[] values = { reactionTime, sixtyFootTime, sixSixtyFootTime, trap660MPH, finishTime, trap1320MPH, dialTime, overUnderTime, margin };
		string data = string.Empty;
		foreach (float value in values)
			data += value.ToString("R", CultureInfo.InvariantCulture) + "|";
		return data + (won ? "1" : "0");
	}

	static float Parse(string value)
	{
		float result;
		float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result);
		return result;
	}
}
