/*
 * Keeps the player's saved state in static members backed by DataStore: settings flags, race and
 * career counters, the current vehicle and its wear, and the Cash, XP, Gold and Rep balances. Each
 * balance is stored beside a check string from Utility.MD5, and its getter returns the value only
 * when Utility.HashMatch accepts the pair, else 0. The Add and Spend methods read through those
 * getters, then a Set*Balance method writes value and check together and asks UIController to
 * refresh. The static constructor runs before any member is used and seeds or repairs the
 * balances.
 */
using System.Linq;
using UnityEngine;

public class GameState
{
	public const int MAX_POWER = 3300;
	public const int MIN_POWER = 400;
	
	public const int MAX_GRIP = 40;
	public const int MIN_GRIP = 2;
	
	public const int MAX_WEIGHT = 1200;
	
	public const int MAX_STRENGTH = 96;
	public const int MIN_STRENGTH = 50;
	
	public const int TUNE_PAYOUT = 100;
	
	public const int MIN_WEIGHT = 880;

	public const int COST_EXPRESS_SERVICE = 200;

	/// <summary>
	/// FirstLoad defaults to 1, so on an empty store this wipes it, marks it loaded and seeds 21000
	/// cash and 0 gold; every run then bumps TotalLoads and resets a negative Gold or Cash to 0.
	/// </summary>
	static GameState()
	{
		if(DataStore.GetInt("FirstLoad", 1) == 1)
		{
			Debug.Log("First load of game. Clearing prefs.");
			DataStore.Clear();
			DataStore.SetInt("FirstLoad", 0);

			SetCashBalance(21000L);
			SetGoldBalance(0);
		}
		
		int loads = DataStore.GetInt("TotalLoads", 0);
		loads++;
		DataStore.SetInt("TotalLoads", loads);
		
		if(Gold < 0)
		SetGoldBalance(0);
		
		if(Cash < 0)
		SetCashBalance(0);

		if(UIController.Instance != null)
	        UIController.Instance.RefreshBalances();
	}

	/// <summary>
	/// Memory only, so it restarts at 0 each run, unlike the saved RaceCount.
	/// </summary>
	public static int sessionRaceCount = 0;
	public static bool isIOS { get { return false; } }

    public static bool isAmazon { get { return UIController.Instance.isAmazon; } }

	public static bool EnableGooglePlay { get { return DataStore.GetInt ("EnableGooglePlay", 1) == 1; } set { DataStore.SetInt ("EnableGooglePlay", (value ? 1 : 0)); } }

	public static bool EnableSound { get { return DataStore.GetInt ("EnableSound", 1) == 1; } set { DataStore.SetInt ("EnableSound", (value ? 1 : 0)); } }

	public static bool EnableErrorLogging { get { return DataStore.GetInt ("EnableErrorLogging", 0) == 1; } set { DataStore.SetInt ("EnableErrorLogging", (value ? 1 : 0)); } }

	public static bool EnableEveryplay { get { return DataStore.GetInt ("EnableEveryplay", 0) == 1; } set { DataStore.SetInt ("EnableEveryplay", (value ? 1 : 0)); } }

	public static bool EnableAds { get { return DataStore.GetInt ("EnableAds", 1) == 1; } set { DataStore.SetInt ("EnableAds", (value ? 1 : 0)); } }

	public static bool EnableVideoAds { get { return DataStore.GetInt ("EnableVideoAds", 1) == 1; } set { DataStore.SetInt ("EnableVideoAds", (value ? 1 : 0)); } }

	public static MultiplayerRace[] MultiplayerRaces { get { return _multiplayerRaces; } set { _multiplayerRaces = value; } }

	public static int RaceCount { get { return DataStore.GetInt("RaceCount", 0); } set { DataStore.SetInt("RaceCount", value); } }

	static string _racerName = "Guest";

	/// <summary>
	/// Returns the saved name, or Guest when none is saved; the setter logs the name before saving
	/// it.
	/// </summary>
	public static string RacerName { get { _racerName = "Guest"; return DataStore.GetString("RacerName", _racerName); } set { Debug.Log(value); DataStore.SetString("RacerName", value); } }

	public static Race currentRace;

	public static bool IsMultiplayer { get { return currentRace.type == RaceType.MULTIPLAYER; } }

	public static bool IsMember { get { return DataStore.GetInt ("IsMember", 0) == 1; } set { DataStore.SetInt("IsMember", value ? 1 : 0); } }

	public static int CareerProgress { get { return DataStore.GetInt("CareerProgress", 1); } set { DataStore.SetInt("CareerProgress", value); } }

	/// <summary>
	/// Wear is saved per vehicle under its resource name, defaults to 20 and is clamped to 0..20 on
	/// read and write; with no current vehicle it reads 0, while the setter needs one.
	/// </summary>
	public static int EngineState { get { if(CurrentVehicle == null) return 0; return (Mathf.Clamp(DataStore.GetInt(CurrentVehicle.resourceName + "_EngineState", 20), 0, 20)); } set { DataStore.SetInt(CurrentVehicle.resourceName + "_EngineState", Mathf.Clamp(value, 0, 20)); } }

	public static int TireState { get { if(CurrentVehicle == null) return 0; return (Mathf.Clamp(DataStore.GetInt(CurrentVehicle.resourceName + "_TireState", 20), 0, 20)); } set { DataStore.SetInt(CurrentVehicle.resourceName + "_TireState", Mathf.Clamp(value, 0, 20)); } }

	static MultiplayerRace[] _multiplayerRaces;

	static Vehicle currentVehicle;

	/// <summary>
	/// state is the two wear percentages summed times 100, so it runs from 160 to 200 and is 200
	/// only when both wears are 20. The multiplier is TotalPower/300 rounded, times 4, with 4, 8,
	/// 12 and 16 remapped to 1, 4, 8 and 14; each wear band then caps the cost. Example: power 600
	/// gives 8, remapped to 4; tire 20 and engine 12 give state 192, so the cost is min(120*4, 120)
	/// = 120.
	/// </summary>
	public static int RepairCosts
	{
		get
		{
			if(CurrentVehicle == null) 
				return 0;
			
			float state = ((TireStatePercentage + EngineStatePercentage) * 100f);
			
			int multiplier = Mathf.RoundToInt(CurrentVehicle.TotalPower / 300f) * 4;
			
			if(multiplier == 4) multiplier = 1;
			
			if(multiplier == 8) multiplier = 4;
			
			if(multiplier == 12) multiplier = 8;
			
			if(multiplier == 16) multiplier = 14;

			if(state == 200f) return 0;
			
			if(state > 195) return Mathf.Min(100 * multiplier, 100);
			
			if(state > 190) return Mathf.Min(120 * multiplier, 120);
			
			if(state > 185) return Mathf.Min(150 * multiplier, 200);
			
			if(state > 180) return Mathf.Min(160 * multiplier, 300);
			
			if(state > 175) return Mathf.Min(200 * multiplier, 400);
			
			if(state > 170) return Mathf.Min(200 * multiplier, 600);
			
			if(state > 165) return Mathf.Min(200 * multiplier, 800);
			
			return Mathf.Min(200 * multiplier, 1000);
		}			
	}

	/// <summary>
	/// Maps wear 0..20 to 0.8..1.0, e.g. 12 gives 0.92.
	/// </summary>
	public static float TireStatePercentage { get { return ((80f + (TireState)) / 100f); } }

	public static float EngineStatePercentage { get{ return ((80f + (EngineState)) / 100f); } }

    /// <summary>
    /// Re-resolves the cached vehicle when the saved name differs from it; the setter only saves
    /// the name, so the next read picks up the change.
    /// </summary>
    public static Vehicle CurrentVehicle { get
        {
            if (currentVehicle == null || DataStore.GetString("CurrentVehicle") != currentVehicle.resourceName)
            {
                currentVehicle = Vehicle.GetByResourceName(DataStore.GetString("CurrentVehicle"));
            }

            return currentVehicle;
        } set
        {
            DataStore.SetString("CurrentVehicle", value.resourceName);
        }

    }
    public static Vehicle CurrentHiredGunVehicle;

	public static int Rep
	{
		get
		{
			// A zero with no saved check counts as a fresh balance: SetRepBalance(0) writes its
			// check so the match below can pass.
			if(DataStore.GetInt("Rep", 0) == 0 && DataStore.GetString("RepCheck", string.Empty) == string.Empty)
			{
				SetRepBalance(0);
			}
			
			// On a mismatch the balance reads 0, so a later AddRep saves 1 with a fresh check.
			if(Utility.HashMatch(DataStore.GetInt ("Rep").ToString(), DataStore.GetString ("RepCheck")))
			{
				return DataStore.GetInt("Rep");
			}
			else
			{
				Debug.Log("REP CHECK DID NOT MATCH");
				return 0;
			}
		}
	}

	public static int Gold
	{
		get
		{
			if(DataStore.GetInt("Gold", 0) == 0 && DataStore.GetString("GoldCheck", string.Empty) == string.Empty)
			{
				SetGoldBalance(0);
			}
			
			if(Utility.HashMatch(DataStore.GetInt ("Gold").ToString(), DataStore.GetString ("GoldCheck")))
			{
				return DataStore.GetInt("Gold");
			}
			else
			{
				Debug.Log("GOLD CHECK DID NOT MATCH");
				return 0;
			}
		}
	}

	public static long Cash
	{
		get
		{
			// Cash is saved as a string to hold a long; when none exists yet, the int Cash key is
			// copied into it.
			if(DataStore.GetString("CashString", string.Empty) == string.Empty)
			{
				DataStore.SetString("CashString", DataStore.GetInt("Cash", 0).ToString());
			}
			
			// A parse failure reads as 0 instead of throwing.
			try{
				if(Utility.HashMatch(DataStore.GetString("CashString"), DataStore.GetString ("CashCheck")))
				{
					return long.Parse(DataStore.GetString("CashString"));
				}
				else
				{
					Debug.Log("CASH CHECK DID NOT MATCH");
					return 0;
				}
			}
			catch
			{
				return 0;
			}
		}
	}

	public static long XP
	{
		get
		{
			if(DataStore.GetString("XPString", string.Empty) == string.Empty)
			{
				DataStore.SetString("XPString", DataStore.GetInt("XP", 0).ToString());
			}
			
			try{
				if(Utility.HashMatch(DataStore.GetString("XPString"), DataStore.GetString ("XPCheck")))
				{
					return long.Parse(DataStore.GetString("XPString"));
				}
				else
				{
					Debug.Log("XP CHECK DID NOT MATCH");
					return 0;
				}
			}
			catch
			{
				return 0;
			}
		}
	}

    public static bool googlePlayReady = false;
    public static bool googlePlayLoggedIn = false;

    public static void AddCash(long amount)
	{
		SetCashBalance(Cash + amount);
	}
	
	public static void AddXP(long amount)
	{
		SetXPBalance(XP + amount);
	}
	
	public static void AddRep()
	{
		SetRepBalance(Rep + 1);
	}
	
	public static void AddGold(int amount)
	{
		SetGoldBalance(Gold + amount);
	}

	/// <summary>
	/// Pays cash when it covers the amount, otherwise the gold equivalent; unlike Spend, the gold
	/// balance is not checked.
	/// </summary>
	public static void SpendCashOrGold(long amount)
	{
		if(amount <= Cash)
			SpendCash(amount);
		else SpendGold(Utility.CashCostToGoldCost((int)amount));
	}
	
	public static void SpendCash(long amount)
	{
		SetCashBalance(Cash - amount);
	}
	
	public static void SpendGold(int amount)
	{
		SetGoldBalance(Gold - amount);
	}

	/// <summary>
	/// Tries cash, then the gold equivalent; when neither covers the amount nothing is spent and
	/// the caller is not told.
	/// </summary>
	public static void Spend(int amount)
	{
		if(Cash >= amount)
			SpendCash(amount);
		else if(Gold >= Utility.CashCostToGoldCost(amount))
			SpendGold(Utility.CashCostToGoldCost(amount));
	}

	/// <summary>
	/// Writes value and check together so the Cash getter can match them; UIController.Instance
	/// must exist for the refresh.
	/// </summary>
	static void SetCashBalance(long balance)
	{
		DataStore.SetString("CashString", balance.ToString());
		DataStore.SetString("CashCheck", Utility.MD5(balance.ToString()));
		
		UIController.Instance.RefreshBalances();
	}

	static void SetXPBalance(long balance)
	{
		DataStore.SetString("XPString", balance.ToString());
		DataStore.SetString("XPCheck", Utility.MD5(balance.ToString()));
		
		UIController.Instance.RefreshBalances();
	}

	/// <summary>
	/// Gold and Rep are saved as ints, unlike the string-backed Cash and XP.
	/// </summary>
	static void SetGoldBalance(int balance)
	{
		DataStore.SetInt("Gold", balance);
		DataStore.SetString("GoldCheck", Utility.MD5(balance.ToString())); 
		
		UIController.Instance.RefreshBalances();
	}

	static void SetRepBalance(int balance)
	{
		DataStore.SetInt("Rep", balance);
		DataStore.SetString("RepCheck", Utility.MD5(balance.ToString())); 

		UIController.Instance.RefreshBalances();
	}
	
	public static int playerLaneIndex = 0;
}
