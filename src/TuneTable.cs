/*
 * Holds gearing, suspension, RPM and launch settings for a car. A static table of 21 rows ordered
 * by rising power feeds two methods. GetTune picks the row at or below a power and derives the
 * rear ratio from it. CalculateDialIn interpolates a dial-in time between rows. User tunes
 * round-trip as 21 pipe-delimited values through the string constructor and Serialized.
 */
using UnityEngine;

public class TuneTable
{
	public float powerLevel;
	public int launchRPM;
	public int shiftRPM;
	public float maxRPM;
	public float grip;
	public float reaction;
	public float weight;
	public float firstRatio;
	public float secondRatio;
	public float thirdRatio;
	public float fourthRatio;
	public float fifthRatio;
	public float sixthRatio;
	public float rearRatio;
	public float dialIn;
	public float rearRebound;
	public float rearCompression;
	public float rearTravel;
	public float rearStiffness;
	public float frontRebound;
	public float frontCompression;
	public float frontTravel;
	public float frontStiffness;
	public float antiRoll;
	public float tirePSI;
	public bool isUserTune;
	public float wheelieBarHeight = 4f;
	public int shiftLight;
	
	private static TuneTable[] tables;
	
	public TuneTable ()
	{
		
	}
	
	// Deserialize
	public TuneTable (string data)
	{
		string[] parts = data.Split('|');
		// A string without exactly 21 fields falls back to the defaults and is marked as not
		// user-made. A field that fails to parse throws instead.
		if (parts.Length == 21)
		{
			firstRatio = float.Parse(parts[0]);
			secondRatio = float.Parse(parts[1]);
			thirdRatio = float.Parse(parts[2]);
			fourthRatio = float.Parse(parts[3]);
			fifthRatio = float.Parse(parts[4]);
			sixthRatio = float.Parse(parts[5]);
			rearRatio = float.Parse(parts[6]);
			rearRebound = float.Parse(parts[7]);
			rearCompression = float.Parse(parts[8]);
			rearTravel = float.Parse(parts[9]);
			rearStiffness = float.Parse(parts[10]);
			frontRebound = float.Parse(parts[11]);
			frontCompression = float.Parse(parts[12]);
			frontTravel = float.Parse(parts[13]);
			frontStiffness = float.Parse(parts[14]);
			antiRoll = float.Parse(parts[15]);
			tirePSI = float.Parse(parts[16]);
			launchRPM = int.Parse(parts[17]);
			maxRPM = float.Parse(parts[18]);
			shiftLight = int.Parse(parts[19]);
			wheelieBarHeight = float.Parse(parts[20]);
			// Fields the string does not carry, such as powerLevel, shiftRPM, grip and dialIn,
			// keep their zero initial values on this path.
			isUserTune = true;
		}
		else
		{
			LoadDefaults();
			isUserTune = false;
		}
	}
	
	// Overload constructor
	private TuneTable(
		float powerLevel,
		int launchRPM,
		int shiftRPM,
		float maxRPM,
		float grip,
		float reaction,
		float weight,
		float dialIn)
	{
		// Defaults load first so gearing and rear suspension get values, then the arguments
		// overwrite launchRPM and maxRPM.
		LoadDefaults();
		this.powerLevel = powerLevel;
		this.launchRPM = launchRPM;
		this.shiftRPM = shiftRPM;
		this.maxRPM = maxRPM;
		this.grip = grip;
		this.reaction = reaction;
		this.weight = weight;
		this.dialIn = dialIn;
	}
	
	// Static constructor
	static TuneTable()
	{
		// Rows must stay in ascending powerLevel order. GetTune stops at the first higher row, and
		// CalculateDialIn takes the first row at or above the power as its upper bound.
		tables = new TuneTable[21];
				
		//powerLevel, launchRPM, shiftRPM, maxRPM, grip, reaction, weight, dialIn
		tables[0] = new TuneTable(	600,	3500,	6800,	7600,	4f,		.25f,	1200,	13f);
		tables[1] = new TuneTable(	650,	3600,	7200,	7650,	4f,		.05f,	1175,	13f);
		tables[2] = new TuneTable(	700,	3700,	7300,	7700,	4.5f,	0f,		1150,	12.55f);
		tables[3] = new TuneTable(	750,	3800,	7400,	7750,	5f,		0f,		1150,	12.1f);
		tables[4] = new TuneTable(	825,	4000,	7500,	7800,	6f,		0f,		1125,	11.7f);
		tables[5] = new TuneTable(	875,	4100,	7600,	7850,	8f,		-.02f,	1125,	10.7f);
		tables[6] = new TuneTable(	1000,	4200,	7600,	7900,	12f,	-.02f,	1125,	10.2f);
		tables[7] = new TuneTable(	1200,	4300,	7700,	7950,	15f,	-.04f,	1100,	9.9f);
		tables[8] = new TuneTable(	1400,	4400,	7750,	8000,	20f,	-.03f,	1075,	9.5f);
		tables[9] = new TuneTable(	1600,	4500,	7900,	8100,	25f,	-.03f,	1055,	8.8f);
		tables[10] = new TuneTable(	1800,	4500,	8000,	8200,	30f,	-.03f,	1035,	8.7f);
		tables[11] = new TuneTable(	2000,	4500,	8100,	8300,	35f,	-.03f,	1015,	8.5f);
		tables[12] = new TuneTable(	2200,	4600,	8300,	8500,	40f,	-.03f,	1000,	8.3f);
		tables[13] = new TuneTable(	2400,	4700,	8500,	8800,	45f,	-.03f,	1000,	7.7f);
		tables[14] = new TuneTable(	2600,	4800,	8600,	9000,	50f,	-.02f,	1000,	7.6f);
		tables[15] = new TuneTable(	2800,	4900,	8800,	9200,	50f,	-.02f,	1000,	7.2f);
		tables[16] = new TuneTable(	3000,	5000,	9200,	9500,	50f,	-.005f,	950,	7f);
		tables[17] = new TuneTable(	3100,	5100,	9200,	9800,	50f,	0f,		900,	6.6f);
		tables[18] = new TuneTable(	3200,	5200,	9200,	10000,	50f,	0,		900,	6.1f);
		tables[19] = new TuneTable(	3300,	5300,	9200,	10000,	50f,	0,		880,	6f);
		tables[20] = new TuneTable(	3400,	5400,	9200,	10000,	50f,	0,		870,	5.6f);
	}
	
	public float FinalRatio()
	{
		float superRatio = 5.2f;
		float limitedRatio = 2.9f;
		
		float lower = 350f;
		float higher = 3300f;
		
		// Linear from 5.2 at power 350 down to 2.9 at 3300, with no clamping. Power 1825 is
		// halfway, giving 5.2 − 2.3 × 0.5 = 4.05, and power above 3300 drops below 2.9.
		return superRatio - (superRatio - limitedRatio) * ((powerLevel - lower) / (higher - lower));
	}
	
	public static float CalculateDialIn(float power)
	{
		float dialLower = 13.5f;
		float dialHigher = 5.6f;
		float dialLowerPower = 350;
		float dialHigherPower = 1800;
		
		// The last row at or below the power becomes the lower bound, and the first row at or
		// above it the upper. The 5.6 check stops later rows from replacing the upper bound.
		foreach (TuneTable table in tables) 
		{
			if (table.powerLevel <= power)
			{
				dialLower = table.dialIn;
				dialLowerPower = table.powerLevel;
			}
			
			if (table.powerLevel >= power && dialHigher == 5.6f)
			{
				dialHigher = table.dialIn;
				dialHigherPower = table.powerLevel;
			}
		}
		
		// Power exactly on a row returns that row's dial-in. Power above 3400 leaves the upper
		// bound at its starting 5.6, which equals the last row, so 5.6 is returned.
		if (dialLower == dialHigher)
			return dialLower;
		
		// Power 900 lies 20% of the way from 875 (10.7) to 1000 (10.2), giving 10.2 + (0.5 − 0.5 ×
		// 0.2) = 10.6. Below 600 it interpolates from 13.5 at 350.
		return dialHigher + (dialLower - dialHigher - (dialLower - dialHigher) * ((power - dialLowerPower) / (dialHigherPower - dialLowerPower)));
	}
	
	// Tuning
	public string Serialized
	{
		get
		{
			// Must keep the string constructor's field order, 21 values. Otherwise saved tunes
			// land in the wrong fields or revert to defaults.
			return firstRatio.ToString() + "|" +
				secondRatio.ToString() + "|" +
				thirdRatio.ToString() + "|" +
				fourthRatio.ToString() + "|" +
				fifthRatio.ToString() + "|" +
				sixthRatio.ToString() + "|" +
				rearRatio.ToString() + "|" +
				rearRebound.ToString() + "|" +
				rearCompression.ToString() + "|" +
				rearTravel.ToString() + "|" +
				rearStiffness.ToString() + "|" +
				frontRebound.ToString() + "|" +
				frontCompression.ToString() + "|" +
				frontTravel.ToString() + "|" +
				frontStiffness.ToString() + "|" +
				antiRoll.ToString() + "|" +
				tirePSI.ToString() + "|" +
				launchRPM.ToString() + "|" +
				maxRPM.ToString() + "|" +
				shiftLight.ToString() + "|" +
				wheelieBarHeight.ToString();
		}
	}
	
	// Load default values
	public void LoadDefaults()
	{
		// Front suspension, anti-roll and tire pressure are not reset here and keep their current
		// values.
		maxRPM = 7500;
		launchRPM = 3500;
		firstRatio = 3.664f;
		secondRatio = 2.583f;
		thirdRatio = 2f;
		fourthRatio = 1.7f;
		fifthRatio = 1.3f;
		sixthRatio = 1f;
		rearRatio = 6.09f;
		rearRebound = 1f;
		rearCompression = 1.1f;
		rearStiffness = 17.8f;
		rearTravel = .23f;
		wheelieBarHeight = 4f;
		shiftLight = 7000;
	}
	
	public static TuneTable GetTune(float power)
	{
		// Power below the first row falls back to a copy of row 0 with the defaults loaded.
		TuneTable returnTable = (TuneTable)tables[0].MemberwiseClone();
		returnTable.LoadDefaults();
		
		// Power 900 keeps row 5 (875) and stops at row 6 (1000). Power 500 keeps the fallback
		// copy.
		foreach (TuneTable table in tables)
		{
			if (table.powerLevel > power)
				break;
			
			returnTable = table;
		}

		// Work on a copy so the shared lookup table is left intact
		returnTable = (TuneTable)returnTable.MemberwiseClone();
		// The shift light follows the row's shift RPM, and the rear ratio comes from the requested
		// power, not the row's.
		returnTable.shiftLight = returnTable.shiftRPM;
		returnTable.powerLevel = power;
		returnTable.rearRatio = returnTable.FinalRatio();
		
		return returnTable;
	}
}
