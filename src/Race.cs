/*
 * Defines drag-race entries: the fixed career list, quick races that borrow opponents from it, and
 * lookups for locations, messages and hired-gun vehicles keyed by race id. Each career Race is
 * built by the long constructor, which turns an integer into a power-adder label and attaches a
 * sponsor bonus to a few fixed ids. CareerRaces fills a static 116-entry array the first time it
 * is read and returns that same array afterwards, and RandomRaces and GroupRaces both read through
 * it. Lock state and tire labels are worked out on each read from GameState, so they follow the
 * player's current progress and vehicle.
 */
using UnityEngine;

public class Race {
	
	/// <summary>
	/// Career ids run from 1 to 116, and each sits at array index id − 1 in CareerRaces. IsLocked,
	/// GetRaceMessage and the sponsor switch all use this value as their key.
	/// </summary>
	public int id = 0;
	/// <summary>
	/// Career tier from 1 to 5, used by GroupRaces to select entries; the single-argument
	/// constructor leaves it at 1.
	/// </summary>
	public int groupID = 1;
	public string name;
	/// <summary>
	/// Base prize. The long constructor stores its absolute value, so a negative argument such as
	/// -300 becomes 300.
	/// </summary>
	public int payout;
	public RaceType type;
	/// <summary>
	/// Set by the constructor, but IsLocked does not read it; lock state comes only from comparing
	/// id with GameState.CareerProgress.
	/// </summary>
	public bool defaultLocked = true;

	public string opponentName;
	public float opponentSkill;
	public int opponentStage = 0;
	public int opponentTier = 0;
	public float opponentPowerBase = 0f;
	public float opponentPowerRange = 0f;
	/// <summary>
	/// Power figure that OpponentTires uses for bracket races. The long constructor takes it as an
	/// int, so the career values are whole numbers.
	/// </summary>
	public float opponentPowerMin = 0f;
	/// <summary>
	/// Every shown career entry passes null here. HiredGunVehicle builds vehicles separately from
	/// an id.
	/// </summary>
	public Vehicle opponentVehicle = null;
	public Color opponentColor;
	/// <summary>
	/// Readable label set from poweradderType 0 to 3 in the long constructor; any other code leaves
	/// it null.
	/// </summary>
	public string opponentPoweradder;
	/// <summary>
	/// Resource key such as "Exotic_12" passed as the constructor's resourceName argument.
	/// RandomRaces copies it across from a career race.
	/// </summary>
	public string opponentResourceName;
	public float opponentDialIn;
	public int unlockCount = 0;
	public TreeType treeType;
	public bool isTutorial = false;
	/// <summary>
	/// Stays 0, with sponsorName null, unless the long constructor's id switch matches one of the
	/// seven sponsored qualifier ids.
	/// </summary>
	public int sponsorBonus = 0;
	public string sponsorName;
	
	/// <summary>
	/// Key for Location(); only values 1 to 8 map to a name.
	/// </summary>
	public int locationID = 1;
	
	//used for bracket races
	public int calculatedPayout;
	/// <summary>
	/// Decides which power OpponentTires uses: false takes the player's current vehicle, true takes
	/// opponentPowerMin.
	/// </summary>
	public bool isBracket = false;
	
	/// <summary>
	/// Lightweight constructor for generated races such as quick races. Everything except type
	/// stays at its field initializer or language default: id 0, locationID 1, payout 0, and null
	/// name and sponsor fields.
	/// </summary>
	public Race(RaceType type){
		groupID = 1;
		this.type = type;
	}
	
	/// <summary>
	/// Builds a fully described race, used by every CareerRaces entry and by Tutorial. Parameters
	/// are positional, and several neighbouring ones share a type, so swapped arguments compile
	/// silently; the order is id, groupID, locationID, name, payout, type, opponent name, skill,
	/// power base, power range, power min, vehicle, unlockCount, defaultLocked, resource name,
	/// color, power-adder code, tree type.
	/// </summary>
	public Race(int id, int groupID, int locationID, string name, int payout, RaceType type, string opponentName, float opponentSkill, 
		float opponentPowerBase, float opponentPowerRange, int opponentPowerMin, Vehicle opponentVehicle, int unlockCount, bool defaultLocked, string resourceName, Color color, int poweradderType, TreeType treeType ){
		this.id = id;
		this.groupID = groupID;
		this.name = name;
		// Both payout fields take the absolute value, so they start out equal and never negative.
		this.payout = Mathf.Abs(payout);
		this.calculatedPayout = Mathf.Abs(payout);
		this.type = type;
		this.treeType = treeType;
		// The parameter itself is reassigned, so the cleaned text is what the next line stores; a
		// null name skips the call and is stored as null.
		if(opponentName != null){ opponentName = Utility.CleanString(opponentName);	}
		this.opponentName = opponentName;
		this.opponentSkill = opponentSkill;
		this.opponentPowerBase = opponentPowerBase;
		this.opponentPowerRange = opponentPowerRange;
		this.opponentPowerMin = opponentPowerMin;
		this.opponentVehicle = opponentVehicle;
		this.locationID = locationID;
		this.unlockCount = unlockCount;
		this.defaultLocked = defaultLocked;
		this.opponentResourceName = resourceName;
		
		// Converts the numeric power-adder code into the label shown for the opponent. There is no
		// default branch, so a code outside 0 to 3 leaves opponentPoweradder null.
		switch(poweradderType){
			case 0:
				this.opponentPoweradder = "Naturally Aspirated";
				break;
			case 1:
				this.opponentPoweradder = "Blown";
				break;
			case 2:
				this.opponentPoweradder = "Nitrous";
				break;
			case 3:
				this.opponentPoweradder = "Turbo";
				break;
		}

		this.opponentColor = color;
		
		// Sponsor bonuses attach by id, not by type. Ids 24, 25 and 57 get 100, ids 39 and 40 get
		// 150, and ids 58 and 59 get 200. These ids are the SPONSORSHIP entries in CareerRaces,
		// and the two qualifiers with their own message or higher tier carry the larger amounts.
		switch(id){
			case(24):
				sponsorBonus = 100;
				sponsorName = "YellowBullet.com";
				break;
			case(25):
				sponsorBonus = 100;
				sponsorName = "BangShift.com";
				break;
			case(39):
				sponsorBonus = 150;
				sponsorName = "BangShift.com";
				break;
			case(40):
				sponsorBonus = 150;
				sponsorName = "YellowBullet.com";
				break;
			case(57):
				sponsorBonus = 100;
				sponsorName = "RaceIQ.com";
				break;
			case(58):
				sponsorBonus = 200;
				sponsorName = "YellowBullet.com";
				break;
			case(59):
				sponsorBonus = 200;
				sponsorName = "BangShift.com";
				break;
		}
		
		
	}
	
	/// <summary>
	/// Backing cache for CareerRaces. It is null until that getter first runs, and the same array
	/// is returned from then on.
	/// </summary>
	public static Race[] _careerRaces = null;
	
	/// <summary>
	/// Forwards to GetRaceMessage with this race's id, so only races with id 6 or 24 produce
	/// non-empty text.
	/// </summary>
	public string RaceMessage {
		get {
			return GetRaceMessage(id);
			
		}
	}

	/// <summary>
	/// Chooses a tire label from the grip of a tune looked up by power. The first lookup uses
	/// opponentPowerMin, and for non-bracket races it is replaced by a lookup on the player's
	/// current vehicle power. The thresholds are strict and checked from high to low. For example,
	/// grip 3.2 fails &gt; 4 and passes &gt; 3, so the result is "10.5 Slicks". Grip of exactly 2
	/// or less falls through to "Street Tires".
	/// </summary>
	public string OpponentTires{
		get {
			string tire = "Street Tires";
			TuneTable tune = TuneTable.GetTune(opponentPowerMin);
			// This branch reads GameState.CurrentVehicle, so a non-bracket race needs a current
			// vehicle to be set before this property is read.
			if(!isBracket){
				tune = TuneTable.GetTune(GameState.CurrentVehicle.TotalPower);	
			}
			if(tune.grip > 4f) {
				tire = "Full Slicks";
			} else if(tune.grip > 3f ){
				tire = "10.5 Slicks";	
			} else if(tune.grip > 2.5f){
				tire = "ET Streets"; 
			} else if(tune.grip > 2f){
				tire = "Drag Radials";
			}
			return tire;
			
		}
	}
		
	/// <summary>
	/// Makes count quick races, each borrowing the opponent's name, look, power figures and power
	/// adder from a career race chosen at random. The integer Random.Range excludes its upper
	/// bound, so any index from 0 to 115 can be chosen, and the same career race can be picked more
	/// than once. Skill and power range are not copied, so they keep their default of 0. A count of
	/// 0 returns an empty array.
	/// </summary>
	public static Race[] RandomRaces(int count){
		Race[] raceList = new Race[count];
		for(int i = 0; i < count; i++){
			Race race = new Race(RaceType.QUICK);
			// Reading CareerRaces here builds the career cache if it does not exist yet.
			Race opRace = CareerRaces[Random.Range(0, CareerRaces.Length)];
			race.opponentName = opRace.opponentName;
			race.opponentResourceName = opRace.opponentResourceName;
			race.opponentColor = opRace.opponentColor;
			race.opponentPowerBase = opRace.opponentPowerBase;
			race.opponentPowerMin = opRace.opponentPowerMin;
			race.opponentPoweradder = opRace.opponentPoweradder;
			// Payout grows with player power and is rounded down to whole hundreds. For example,
			// TotalPower 600 gives 600/120 = 5, so the upper bound is 500. Random.Range(100, 500)
			// yields 100 to 499, and integer division then multiplication by 100 turns that into
			// 100, 200, 300 or 400. At TotalPower 120 the bounds are equal, and Unity's
			// Random.Range returns 100.
			race.payout = (Random.Range(100, 100 * Mathf.RoundToInt(GameState.CurrentVehicle.TotalPower / 120f)) / 100) * 100;
			race.calculatedPayout = race.payout;
			race.isBracket = false;
			raceList[i] = race;
		}
		return raceList;
	}

	/// <summary>
	/// Recomputed on every read. With CareerProgress 5, ids 1 to 5 report unlocked and id 6 onward
	/// report locked. A race created with the short constructor has id 0, so it reports unlocked
	/// whenever progress is 0 or more.
	/// </summary>
	public bool IsLocked {
		get {
			return id > GameState.CareerProgress;
		}
	}

	/// <summary>
	/// Builds a stand-alone hired-gun race marked isTutorial. It is not stored in the CareerRaces
	/// cache, so each call returns a new object. Its id of 53 matches an entry in HiredGunVehicle's
	/// switch.
	/// </summary>
	public static Race Tutorial(){
		Race r = new Race(53, 2, 1, "Hired Gun Race", 0, RaceType.HIREDGUN, "Thora Troxler  ", 0.95f, 0.83F, 0.05F, 1200, null, 1, true, "Exotic_2", new Color(0f, 0.62f, 0f), 3, TreeType.FULL);
		r.isTutorial = true;
		return r;
	}
	
	/// <summary>
	/// Forwards to Location with locationID; ids outside 1 to 8 give an empty string.
	/// </summary>
	public string LocationName {
		get { return Location(locationID); 
		}
	}
	
	/// <summary>
	/// Maps a location id to its display name. Any value not in the switch, including 0 and
	/// negatives, returns string.Empty rather than null.
	/// </summary>
	public static string Location(int locationID){
		string name = string.Empty;
		switch(locationID){
			case 1:
				name = "City Dragway";
				break;
			case 2:
				name = "County Dragway";
				break;
			case 3:
				name = "State Dragway";
				break;
			case 4:
				name = "Regional Dragway";
				break;
			case 5:
				name = "National Dragway";
				break;
			case 6:
				name = "World Dragway";
				break;
			case 7:
				name = "City Center";
				break;
			case 8:
				name = "Warehouse District";
				break;	
		}
		return name;
	}
		
	

	/// <summary>
	/// Builds a new Vehicle for a hired-gun race, keyed by race id even though the parameter is
	/// named raceIndex. Its cases are exactly the ids of the HIREDGUN entries in CareerRaces: 6,
	/// 13, 14, 22, 23, 36–38, 53–56, 77–82 and 101–106. Any other value returns null, so callers
	/// must handle a null vehicle. Later cases set baseStrength higher, reaching 100 from id 79 on.
	/// Both the requested id and the result are written to the Unity log.
	/// </summary>
	public static Vehicle HiredGunVehicle(int raceIndex){
		Debug.Log("Race Index: "+raceIndex);
		Vehicle v = null;
		switch(raceIndex){
			case 6:
				v = new Vehicle("Exotic_12", "Exotic_12", 800, 1150, 5);
				v.baseStrength = 60;
				break;
			case 13:
				v = new Vehicle("Exotic_13", "Exotic_13", 850, 1100, 5);
				v.baseStrength = 65;
				break;
			case 14:
				v = new Vehicle("Exotic_13", "Exotic_14", 875, 1100, 5);
				v.baseStrength = 65;
				break;
			case 22:
				v = new Vehicle("Exotic_14", "Exotic_14", 900, 1100, 5);
				v.baseStrength = 70;
				break;
			case 23:
				v = new Vehicle("Exotic_7", "Exotic_7", 950, 1200, 5);
				v.baseStrength = 72;
				break;
			case 36:
				v = new Vehicle("Exotic_10", "Exotic_10", 1200, 980, 10);
				v.baseStrength = 73;
				break;
			case 37:
				v = new Vehicle("Exotic_11", "Exotic_7", 1400, 990, 10);
				v.baseStrength = 75;
				break;
			case 38:
				v = new Vehicle("Exotic_3", "Exotic_3", 1600, 980, 10);
				v.baseStrength = 77;
				break;
			case 53:
				v = new Vehicle("Exotic_9", "Exotic_9", 1800, 960, 10);
				v.baseStrength = 80;
				break;
			case 54:
				v = new Vehicle("Exotic_4", "Exotic_4", 2000, 950, 15);
				v.baseStrength = 85;
				break;
			case 55:
				v = new Vehicle("Exotic_1", "Exotic_1", 2200, 930, 15);
				v.baseStrength = 87;
				break;
			case 56:
				v = new Vehicle("Exotic_9", "Exotic_9", 2200, 920, 15);
				v.baseStrength = 90;
				break;
			case 77:
				v = new Vehicle("Exotic_3", "Exotic_3", 2400, 900, 20);
				v.baseStrength = 93;
				break;
			case 78:
				v = new Vehicle("Exotic_1", "Exotic_1", 2600, 900, 25);
				v.baseStrength = 95;
				break;
			case 79:
				v = new Vehicle("Exotic_8", "Exotic_8", 2600, 900, 50);
				v.baseStrength = 100;
				break;
			case 80:
				v = new Vehicle("Exotic_6", "Exotic_6", 2600, 900, 50);
				v.baseStrength = 100;
				break;
			case 81:
				v = new Vehicle("Exotic_2", "Exotic_2", 2800, 850, 50);
				v.baseStrength = 100;
				break;
			case 82:
				v = new Vehicle("Exotic_8", "Exotic_8", 2800, 800, 50);
				v.baseStrength = 100;
				break;
			case 101:
				v = new Vehicle("Exotic_6", "Exotic_6", 2800, 800, 50);
				v.baseStrength = 100;
				break;
			case 102:
				v = new Vehicle("Exotic_2", "Exotic_2", 3000, 800, 50);
				v.baseStrength = 100;
				break;
			case 103:
				v = new Vehicle("Exotic_5", "Exotic_5", 3000, 800, 50);
				v.baseStrength = 100;
				break;
			case 104:
				v = new Vehicle("Exotic_6", "Exotic_6", 3000, 800, 50);
				v.baseStrength = 100;
				break;
			case 105:
				v = new Vehicle("Exotic_8", "Exotic_8", 3100, 800, 50);
				v.baseStrength = 100;
				break;
			case 106:
				v = new Vehicle("Exotic_5", "Exotic_5", 3300, 800, 50);
				v.baseStrength = 100;
				break;	
		}
		// Logs "none" instead of reading resourceName when no case matched, so the log call cannot
		// fail on a null vehicle.
		Debug.Log("Hired Gun Vehicle: "+(v != null ? v.resourceName : "none"));
		return v;
	}
	
	/// <summary>
	/// Collects the career races whose groupID matches, keeping their CareerRaces order. The array
	/// grows by one element per match: it is copied into a new array one slot larger and the match
	/// goes in the last slot. The shown data has groups 1 to 5 with 17, 29, 22, 24 and 24 races;
	/// any other groupID returns an empty array, not null.
	/// </summary>
	public static Race[] GroupRaces(int groupID){
		Race[] groupRaces = new Race[0];
		for(int i = 0; i < CareerRaces.Length; i++){
			if(CareerRaces[i].groupID == groupID){
				Race[] tempRaces = new Race[groupRaces.Length + 1];
				groupRaces.CopyTo(tempRaces, 0);
				tempRaces[tempRaces.Length-1] = CareerRaces[i];
				groupRaces = tempRaces;
			}
		}
		return groupRaces;
	}

	/// <summary>
	/// Returns story text shown before a race. Only ids 6, the first hired-gun race, and 24, the
	/// first sponsorship qualifier, have messages; every other id gets string.Empty.
	/// </summary>
	public static string GetRaceMessage(int raceID){
		switch(raceID){
			case 6:
				return "Congrats! Your name is starting to make the rounds, " +
					"and people are willing to pay for your talents. This is your " +
					"first Hired Gun race. You will race someone else's car, and get a cut " +
					"of the winnings. That is, if you win.";
			case 24:
				return "Ready to get sponsored? You've attracted the attention of some " +
					"local companies. Win this race and you'll win a sponsor who will pay you a bonus " +
					"on all of your career wins from here on out.";
		}
		return string.Empty; 
	}
	

	/// <summary>
	/// Builds the career list once, on first read, and returns the same cached array on every later
	/// read. Entry i holds the race with id i + 1. Only entry 0 passes defaultLocked false, every
	/// entry passes a null vehicle and TreeType.FULL, and only ids 30 and 46 pass an unlockCount
	/// other than 1. The array size must stay equal to the number of assignments, or unfilled slots
	/// stay null and break GroupRaces and RandomRaces.
	/// </summary>
	public static Race[] CareerRaces {
		get {
			if(_careerRaces != null) return _careerRaces;
			_careerRaces = new Race[116];
	
	// Group 1, ids 1 to 17, holds the lowest power minimums, 400 to 975. It mixes heads-up and
	// hired-gun races and ends with a three-round championship at ids 15 to 17.
	_careerRaces[0] = new Race(1, 1, 7, "Heads Up Race", 300,RaceType.SINGLE, "Bobby Butterfield  ", .92F, .8000F, .05F, 400, null, 1, false, "Exotic_12", new Color(1f,.1f,.1f), 0, TreeType.FULL );
	_careerRaces[1] = new Race(2, 1, 7, "Heads Up Race", 300, RaceType.SINGLE, "Buster Bailer  ", .92F, .8025F, .05F, 400, null, 1, true, "Exotic_13", new Color(.824f,0f,0f), 0, TreeType.FULL );
	_careerRaces[2] = new Race(3, 1, 8, "Heads Up Race", 300, RaceType.SINGLE, "Marlon Mazurek  ", .92F, .8050F, .05F, 450, null, 1, true, "Exotic_14", new Color(0f,.62f,0f), 0, TreeType.FULL );
	_careerRaces[3] = new Race(4, 1, 1, "Heads Up Race", 300, RaceType.SINGLE, "Hai Hamlet  ", .92F, .8075F, .05F, 500, null, 1, true, "Exotic_13", new Color(0f,.443f,.822f), 0, TreeType.FULL );
	_careerRaces[4] = new Race(5, 1, 8, "Heads Up Race", 300, RaceType.SINGLE, "Yolanda Yocom  ", .94F, .9000F, .05F, 500, null, 1, true, "Exotic_11", new Color(.976f,.973f,.733f), 0, TreeType.FULL );
	_careerRaces[5] = new Race(6, 1, 8, "Hired Gun Race", 450, RaceType.HIREDGUN, "Slick Lane Runner", .94F, .8125F, .05F, 550, null, 1, true, "Exotic_12", new Color(.384f,0f,0f), 0, TreeType.FULL );
	_careerRaces[6] = new Race(7, 1, 1, "Heads Up Race", 450, RaceType.SINGLE, "Pete Varley", .96F, .8150F, .05F, 550, null, 1, true, "Exotic_14", new Color(.976f,.973f,.733f), 1, TreeType.FULL );
	_careerRaces[7] = new Race(8, 1, 1, "Heads Up Race", 600, RaceType.SINGLE, "Chas Crosland  ", .96F, .8175F, .05F, 650, null, 1, true, "Exotic_10", new Color(.294f,.294f,.294f), 0, TreeType.FULL );
	_careerRaces[8] = new Race(9, 1, 1, "Heads Up Race", 800, RaceType.SINGLE, "Rafael Reeve  ", .96F, .9600F, .05F, 700, null, 1, true, "Exotic_7", new Color(.169f,.325f,.169f), 1, TreeType.FULL );
	_careerRaces[9] = new Race(10, 1, 2, "Heads Up Race", 350, RaceType.SINGLE, "Emanuel Espinoza  ", .94F, .8225F, .05F, 800, null, 1, true, "Exotic_11", new Color(.824f,0f,0f), 0, TreeType.FULL );
	_careerRaces[10] = new Race(11, 1, 1, "Heads Up Race", 350, RaceType.SINGLE, "Dewitt Draeger  ", .94F, .8250F, .05F, 900, null, 1, true, "Exotic_10", new Color(1f,1f,0f), 2, TreeType.FULL );
	_careerRaces[11] = new Race(12, 1, 2, "Heads Up Race", 350, RaceType.SINGLE, "Alec Ahmad  ", .94F, .8275F, .05F, 900, null, 1, true, "Exotic_7", new Color(1f,.643f,0f), 1, TreeType.FULL );
	_careerRaces[12] = new Race(13, 1, 7, "Hired Gun Race", 450, RaceType.HIREDGUN, "Thora Troxler  ", .96F, .8300F, .05F, 900, null, 1, true, "Exotic_7", new Color(0f,.62f,0f), 3, TreeType.FULL );
	_careerRaces[13] = new Race(14, 1, 1, "Hired Gun Race", 450, RaceType.HIREDGUN, "Billie Bennette  ", .96F, .8325F, .05F, 900, null, 1, true, "Exotic_11", new Color(.094f,.094f,.094f), 0, TreeType.FULL );
	_careerRaces[14] = new Race(15, 1, 2, "Amateur Championship Round 1", 350, RaceType.CHAMPIONSHIP, "Darron Dickey  ", .96F, .8350F, .05F, 900, null, 1, true, "Exotic_7", new Color(.169f,.325f,.169f), 1, TreeType.FULL );
	_careerRaces[15] = new Race(16, 1, 2, "Amateur Championship Semi-Finals", 450, RaceType.CHAMPIONSHIP, "Tomas Titus  ", .96F, .8375F, .05F, 975, null, 1, true, "Exotic_10", new Color(.824f,0f,0f), 2, TreeType.FULL );
	_careerRaces[16] = new Race(17, 1, 2, "Amateur Championship Finals", 850, RaceType.CHAMPIONSHIP, "Lane Leng  ", .96F, .9800F, .05F, 975, null, 1, true, "Exotic_3", new Color(.804f,0f,.816f), 1, TreeType.FULL );
	
	// Group 2, ids 18 to 46, adds the first sponsorship qualifiers at ids 24, 25, 39 and 40, and
	// ends with a six-round championship at ids 41 to 46.
	_careerRaces[17] = new Race(18, 2, 3, "Heads Up Race", 450, RaceType.SINGLE, "Dusty Dafoe  ", .94F, .8425F, .05F, 1000, null, 1, true, "Exotic_10", new Color(.804f,0f,.816f), 2, TreeType.FULL );
	_careerRaces[18] = new Race(19, 2, 1, "Heads Up Race", 450, RaceType.SINGLE, "Mose Mara  ", .94F, .8450F, .05F, 1025, null, 1, true, "Exotic_3", new Color(.804f,0f,.816f), 1, TreeType.FULL );
	_careerRaces[19] = new Race(20, 2, 2, "Heads Up Race", 450, RaceType.SINGLE, "Darrell Demoura  ", .95F, .8475F, .05F, 1025, null, 1, true, "Exotic_9", new Color(.804f,0f,.816f), 3, TreeType.FULL );
	_careerRaces[20] = new Race(21, 2, 8, "Heads Up Race", 450, RaceType.SINGLE, "Garret Gualtieri  ", .95F, .8500F, .05F, 1050, null, 1, true, "Exotic_10", new Color(.624f,.624f,.624f), 1, TreeType.FULL );
	_careerRaces[21] = new Race(22, 2, 7, "Hired Gun Race", 450, RaceType.HIREDGUN, "Desmond Dash  ", .95F, .8525F, .05F, 1200, null, 1, true, "Exotic_10", new Color(.824f,0f,0f), 1, TreeType.FULL );
	_careerRaces[22] = new Race(23, 2, 2, "Hired Gun Race", 450, RaceType.HIREDGUN, "Cordell Corwin  ", .95F, .8550F, .05F, 1250, null, 1, true, "Exotic_1", new Color(.824f,0f,0f), 3, TreeType.FULL );
	_careerRaces[23] = new Race(24, 2, 1, "Sponsorship Qualifier", 500, RaceType.SPONSORSHIP, "Horace Hurrell  ", .97F, .8575F, .05F, 1275, null, 1, true, "Exotic_3", new Color(.294f,.294f,.294f), 1, TreeType.FULL );
	_careerRaces[24] = new Race(25, 2, 3, "Sponsorship Qualifier", 500, RaceType.SPONSORSHIP, "Brandon Bachelor  ", .97F, .8600F, .05F, 1300, null, 1, true, "Exotic_9", new Color(.094f,.094f,.094f), 1, TreeType.FULL );
	_careerRaces[25] = new Race(26, 2, 3, "Heads Up Race", 450, RaceType.SINGLE, "Jonathan Jackman  ", .96F, .8625F, .05F, 1325, null, 1, true, "Exotic_10", new Color(.384f,0f,0f), 1, TreeType.FULL );
	_careerRaces[26] = new Race(27, 2, 3, "Heads Up Race", 500, RaceType.SINGLE, "Nora Prewitt", .97F, .8650F, .05F, 1350, null, 1, true, "Exotic_9", new Color(.384f,0f,0f), 2, TreeType.FULL );
	_careerRaces[27] = new Race(28, 2, 3, "Heads Up Race", 600, RaceType.SINGLE, "Hai Hamlet  ", .98F, .8675F, .05F, 1400, null, 1, true, "Exotic_10", new Color(.094f,.094f,.094f), 1, TreeType.FULL );
	_careerRaces[28] = new Race(29, 2, 3, "Heads Up Race", 700, RaceType.SINGLE, "Yolanda Yocom  ", .99F, .8700F, .05F, 1425, null, 1, true, "Exotic_4", new Color(.624f,.624f,.624f), 1, TreeType.FULL );
	_careerRaces[29] = new Race(30, 2, 3, "Heads Up Race", 1000, RaceType.SINGLE, "Donovan Dones  ", 1F, .8725F, .05F, 1450, null, 5, true, "Exotic_3", new Color(.294f,.294f,.294f), 3, TreeType.FULL );
	_careerRaces[30] = new Race(31, 2, 4, "Heads Up Race", 500, RaceType.SINGLE, "Felipe Fernandez  ", .96F, .8750F, .05F, 1500, null, 1, true, "Exotic_9", new Color(.384f,0f,0f), 2, TreeType.FULL );
	_careerRaces[31] = new Race(32, 2, 7, "Heads Up Race", 500, RaceType.SINGLE, "German Goodrow  ", .96F, .8775F, .05F, 1550, null, 1, true, "Exotic_1", new Color(0f,.443f,.822f), 1, TreeType.FULL );
	_careerRaces[32] = new Race(33, 2, 2, "Heads Up Race", 500, RaceType.SINGLE, "Cristopher Carr  ", .98F, .8800F, .05F, 1525, null, 1, true, "Exotic_3", new Color(0f,.443f,.822f), 1, TreeType.FULL );
	_careerRaces[33] = new Race(34, 2, 1, "Heads Up Race", 500, RaceType.SINGLE, "Leigh Lillard  ", .99F, .8825F, .05F, 1575, null, 1, true, "Exotic_4", new Color(.976f,.973f,.733f), 3, TreeType.FULL );
	_careerRaces[34] = new Race(35, 2, 8, "Heads Up Race", 500, RaceType.SINGLE, "Barney Brinson  ", 1F, .8850F, .05F, 1600, null, 1, true, "Exotic_3", new Color(.294f,.294f,.294f), 2, TreeType.FULL );
	_careerRaces[35] = new Race(36, 2, 7, "Hired Gun Race", 600, RaceType.HIREDGUN, "Carlos Crossan  ", .96F, .8875F, .05F, 1650, null, 1, true, "Exotic_4", new Color(.624f,.624f,.624f), 3, TreeType.FULL );
	_careerRaces[36] = new Race(37, 2, 7, "Hired Gun Race", 600, RaceType.HIREDGUN, "Gregorio Gathings  ", .97F, .8900F, .05F, 1700, null, 1, true, "Exotic_9", new Color(.824f,0f,0f), 3, TreeType.FULL );
	_careerRaces[37] = new Race(38, 2, 4, "Hired Gun Race", 600, RaceType.HIREDGUN, "Prince Poage  ", .98F, .8925F, .05F, 1750, null, 1, true, "Exotic_3", new Color(.824f,0f,0f), 1, TreeType.FULL );
	_careerRaces[38] = new Race(39, 2, 1, "Sponsorship Qualifier", 800, RaceType.SPONSORSHIP, "Owen Tasker", .98F, .8950F, .05F, 1800, null, 1, true, "Exotic_9", new Color(0f,.443f,.822f), 1, TreeType.FULL );
	_careerRaces[39] = new Race(40, 2, 4, "Sponsorship Qualifier", 800, RaceType.SPONSORSHIP, "Whitney Widrick  ", .98F, .8975F, .05F, 1825, null, 1, true, "Exotic_3", new Color(.384f,0f,0f), 3, TreeType.FULL );
	_careerRaces[40] = new Race(41, 2, 4, "Semi-Pro Championship Round 1", 500, RaceType.CHAMPIONSHIP, "Junior Journey  ", .98F, .9000F, .05F, 1850, null, 1, true, "Exotic_1", new Color(.169f,.325f,.169f), 2, TreeType.FULL );
	_careerRaces[41] = new Race(42, 2, 4, "Semi-Pro Championship Round 2", 600, RaceType.CHAMPIONSHIP, "Sidney Stake  ", .99F, .9025F, .05F, 1900, null, 1, true, "Exotic_9", new Color(0f,.443f,.822f), 1, TreeType.FULL );
	_careerRaces[42] = new Race(43, 2, 4, "Semi-Pro Championship Round 3", 700, RaceType.CHAMPIONSHIP, "Sergio Sklar  ", .99F, .9050F, .05F, 2000, null, 1, true, "Exotic_3", new Color(.804f,0f,.816f), 1, TreeType.FULL );
	_careerRaces[43] = new Race(44, 2, 4, "Semi-Pro Championship Round 4", 900, RaceType.CHAMPIONSHIP, "Manual Mccue  ", 1F, .9075F, .05F, 2100, null, 1, true, "Exotic_4", new Color(.624f,.624f,.624f), 3, TreeType.FULL );
	_careerRaces[44] = new Race(45, 2, 4, "Semi-Pro Championship Semi-Finals", 1100, RaceType.CHAMPIONSHIP, "Jc Jaquez  ", 1F, .9100F, .05F, 2150, null, 1, true, "Exotic_9", new Color(1f,1f,0f), 2, TreeType.FULL );
	_careerRaces[45] = new Race(46, 2, 4, "Semi-Pro Championship Finals", 1500, RaceType.CHAMPIONSHIP, "Gordon Godinez  ", 1F, .9125F, .05F, 2200, null, 6, true, "Exotic_1", new Color(.094f,.094f,.094f), 1, TreeType.FULL );
	
	// Group 3, ids 47 to 68, mostly at location 5. It has three sponsorship qualifiers at ids 57
	// to 59 and a nine-round championship at ids 60 to 68.
	_careerRaces[46] = new Race(47, 3, 5, "Heads Up Race", 600, RaceType.SINGLE, "Wade Pollard", .97F, .9150F, .05F, 2300, null, 1, true, "Exotic_4", new Color(.294f,.294f,.294f), 2, TreeType.FULL );
	_careerRaces[47] = new Race(48, 3, 3, "Heads Up Race", 600, RaceType.SINGLE, "Jeffrey Jeffreys  ", .975F, .9175F, .05F, 2300, null, 1, true, "Exotic_10", new Color(.094f,.094f,.094f), 3, TreeType.FULL );
	_careerRaces[48] = new Race(49, 3, 2, "Heads Up Race", 600, RaceType.SINGLE, "Russ Rames  ", .98F, .9200F, .05F, 2300, null, 1, true, "Exotic_3", new Color(.169f,.325f,.169f), 2, TreeType.FULL );
	_careerRaces[49] = new Race(50, 3, 1, "Heads Up Race", 600, RaceType.SINGLE, "Lacy Le  ", .985F, .9225F, .05F, 2300, null, 1, true, "Exotic_1", new Color(.169f,.325f,.169f), 1, TreeType.FULL );
	_careerRaces[50] = new Race(51, 3, 4, "Heads Up Race", 600, RaceType.SINGLE, "Andre Abbe  ", .99F, .9250F, .05F, 2300, null, 1, true, "Exotic_6", new Color(.094f,.094f,.094f), 2, TreeType.FULL );
	_careerRaces[51] = new Race(52, 3, 5, "Heads Up Race", 600, RaceType.SINGLE, "Carrol Coale  ", 1F, .9275F, .05F, 2400, null, 1, true, "Exotic_10", new Color(.624f,.624f,.624f), 2, TreeType.FULL );
	_careerRaces[52] = new Race(53, 3, 7, "Hired Gun Race", 700, RaceType.HIREDGUN, "Josiah Jenny  ", .97F, .9300F, .05F, 2400, null, 1, true, "Exotic_1", new Color(1f,.643f,0f), 3, TreeType.FULL );
	_careerRaces[53] = new Race(54, 3, 2, "Hired Gun Race", 700, RaceType.HIREDGUN, "Andre Algarin  ", .97F, .9325F, .05F, 2400, null, 1, true, "Exotic_3", new Color(1f,.643f,0f), 1, TreeType.FULL );
	_careerRaces[54] = new Race(55, 3, 5, "Hired Gun Race", 700, RaceType.HIREDGUN, "Irving Ishee  ", 1F, .9350F, .05F, 2400, null, 1, true, "Exotic_8", new Color(.294f,.294f,.294f), 3, TreeType.FULL );
	_careerRaces[55] = new Race(56, 3, 8, "Hired Gun Race", 700, RaceType.HIREDGUN, "Alberto Alameda  ", .97F, .9375F, .05F, 2400, null, 1, true, "Exotic_1", new Color(1f,1f,0f), 3, TreeType.FULL );
	_careerRaces[56] = new Race(57, 3, 5, "Sponsorship Qualifier", 800, RaceType.SPONSORSHIP, "Louis Lockard  ", .97F, .9400F, .05F, 2400, null, 1, true, "Exotic_2", new Color(.624f,.624f,.624f), 2, TreeType.FULL );
	_careerRaces[57] = new Race(58, 3, 5, "Sponsorship Qualifier", 800, RaceType.SPONSORSHIP, "Marco Marten  ", .98F, .9425F, .05F, 2500, null, 1, true, "Exotic_4", new Color(1f,.643f,0f), 1, TreeType.FULL );
	_careerRaces[58] = new Race(59, 3, 5, "Sponsorship Qualifier", 800, RaceType.SPONSORSHIP, "Leandro Langhorne  ", 1F, .9450F, .05F, 2500, null, 1, true, "Exotic_3", new Color(.384f,0f,0f), 2, TreeType.FULL );
	_careerRaces[59] = new Race(60, 3, 5, "Pro Championship Round 1", 500, RaceType.CHAMPIONSHIP, "Santo Schulte  ", .97F, .9475F, .05F, 2500, null, 1, true, "Exotic_2", new Color(0f,.62f,0f), 2, TreeType.FULL );
	_careerRaces[60] = new Race(61, 3, 5, "Pro Championship Round 2", 600, RaceType.CHAMPIONSHIP, "Tyson Teel  ", .97F, .9800F, .05F, 2500, null, 1, true, "Exotic_4", new Color(0f,.62f,0f), 2, TreeType.FULL );
	_careerRaces[61] = new Race(62, 3, 5, "Pro Championship Round 3", 700, RaceType.CHAMPIONSHIP, "Federico Fryar  ", .99F, .9525F, .05F, 2500, null, 1, true, "Exotic_1", new Color(0f,.62f,0f), 1, TreeType.FULL );
	_careerRaces[62] = new Race(63, 3, 5, "Pro Championship Round 4", 850, RaceType.CHAMPIONSHIP, "Adan Angel  ", .99F, .9550F, .05F, 2600, null, 1, true, "Exotic_10", new Color(.094f,.094f,.094f), 1, TreeType.FULL );
	_careerRaces[63] = new Race(64, 3, 5, "Pro Championship Round 5", 1000, RaceType.CHAMPIONSHIP, "Jasper Jager  ", .995F, .9575F, .05F, 2600, null, 1, true, "Exotic_3", new Color(.976f,.973f,.733f), 3, TreeType.FULL );
	_careerRaces[64] = new Race(65, 3, 5, "Pro Championship Round 6", 1500, RaceType.CHAMPIONSHIP, "Nannie Neer  ", .995F, .9600F, .05F, 2600, null, 1, true, "Exotic_4", new Color(0f,.62f,0f), 1, TreeType.FULL );
	_careerRaces[65] = new Race(66, 3, 5, "Pro Championship Round 7", 2000, RaceType.CHAMPIONSHIP, "Jame Jess  ", .995F, .9625F, .05F, 2600, null, 1, true, "Exotic_8", new Color(.804f,0f,.816f), 3, TreeType.FULL );
	_careerRaces[66] = new Race(67, 3, 5, "Pro Championship Semi-Finals", 2500, RaceType.CHAMPIONSHIP, "Nathan Nolin  ", 1F, .9650F, .05F, 2700, null, 1, true, "Exotic_3", new Color(.169f,.325f,.169f), 3, TreeType.FULL );
	_careerRaces[67] = new Race(68, 3, 5, "Pro Championship Finals", 3000, RaceType.CHAMPIONSHIP, "Kendall Kleiner  ", 1F, .9675F, .05F, 2700, null, 1, true, "Exotic_4", new Color(.804f,0f,.816f), 3, TreeType.FULL );
	
	// Group 4, ids 69 to 92, is the first group where the power base passes 1. It ends with a
	// ten-round championship at ids 83 to 92, whose payouts climb to 10000.
	_careerRaces[68] = new Race(69, 4, 6, "Heads Up Race", 800, RaceType.SINGLE, "Wilburn Whitely  ", .975F, .9700F, .05F, 2700, null, 1, true, "Exotic_8", new Color(.976f,.973f,.733f), 3, TreeType.FULL );
	_careerRaces[69] = new Race(70, 4, 1, "Heads Up Race", 800, RaceType.SINGLE, "Hipolito Havens  ", .975F, .9725F, .05F, 2700, null, 1, true, "Exotic_2", new Color(0f,.62f,0f), 3, TreeType.FULL );
	_careerRaces[70] = new Race(71, 4, 3, "Heads Up Race", 800, RaceType.SINGLE, "Hunter Holzer  ", .975F, .9750F, .05F, 2700, null, 1, true, "Exotic_6", new Color(.624f,.624f,.624f), 1, TreeType.FULL );
	_careerRaces[71] = new Race(72, 4, 4, "Heads Up Race", 800, RaceType.SINGLE, "Judson Jackson  ", .965F, .9775F, .05F, 2800, null, 1, true, "Exotic_8", new Color(.169f,.325f,.169f), 1, TreeType.FULL );
	_careerRaces[72] = new Race(73, 4, 2, "Heads Up Race", 800, RaceType.SINGLE, "Julio Jennings  ", .985F, .9800F, .05F, 2800, null, 1, true, "Exotic_1", new Color(.804f,0f,.816f), 1, TreeType.FULL );
	_careerRaces[73] = new Race(74, 4, 8, "Heads Up Race", 800, RaceType.SINGLE, "Sam Shearin  ", .995F, .9825F, .05F, 2800, null, 1, true, "Exotic_4", new Color(.094f,.094f,.094f), 2, TreeType.FULL );
	_careerRaces[74] = new Race(75, 4, 6, "Heads Up Race", 800, RaceType.SINGLE, "Jamey Jeanbap  ", .995F, .9850F, .05F, 2800, null, 1, true, "Exotic_6", new Color(.169f,.325f,.169f), 3, TreeType.FULL );
	_careerRaces[75] = new Race(76, 4, 7, "Heads Up Race", 800, RaceType.SINGLE, "Saul Short  ", .995F, .9875F, .05F, 2800, null, 1, true, "Exotic_2", new Color(.824f,0f,0f), 2, TreeType.FULL );
	_careerRaces[76] = new Race(77, 4, 6, "Hired Gun Race", 1000, RaceType.HIREDGUN, "Jonathon Jumper  ", .96F, .9900F, .05F, 2900, null, 1, true, "Exotic_8", new Color(.169f,.325f,.169f), 3, TreeType.FULL );
	_careerRaces[77] = new Race(78, 4, 7, "Hired Gun Race", 1000, RaceType.HIREDGUN, "Herschel Hilgen  ", .96F, .9925F, .05F, 2900, null, 1, true, "Exotic_5", new Color(.976f,.973f,.733f), 3, TreeType.FULL );
	_careerRaces[78] = new Race(79, 4, 8, "Hired Gun Race", 1000, RaceType.HIREDGUN, "Francis Fuentes  ", .92F, .9950F, .05F, 2900, null, 1, true, "Exotic_2", new Color(0f,.62f,0f), 3, TreeType.FULL );
	_careerRaces[79] = new Race(80, 4, 1, "Hired Gun Race", 1000, RaceType.HIREDGUN, "Ian Inglis  ", .97F, .9975F, .05F, 2950, null, 1, true, "Exotic_8", new Color(1f,.643f,0f), 1, TreeType.FULL );
	_careerRaces[80] = new Race(81, 4, 1, "Hired Gun Race", 1250, RaceType.HIREDGUN, "Dominick Dube  ", .95F, 1F, .05F, 2950, null, 1, true, "Exotic_6", new Color(0f,.62f,0f), 3, TreeType.FULL );
	_careerRaces[81] = new Race(82, 4, 6, "Hired Gun Race", 1500, RaceType.HIREDGUN, "Bernard Bolen  ", .98F, 1.0025F, .05F, 2950, null, 1, true, "Exotic_9", new Color(.624f,.624f,.624f), 1, TreeType.FULL );
	_careerRaces[82] = new Race(83, 4, 6, "Elite Championship Round 1", 800, RaceType.CHAMPIONSHIP, "Trenton Treadaway  ", 1F, 1.0050F, .05F, 2950, null, 1, true, "Exotic_3", new Color(1f,1f,0f), 1, TreeType.FULL );
	_careerRaces[83] = new Race(84, 4, 6, "Elite Championship Round 2", 950, RaceType.CHAMPIONSHIP, "Lyle Brandt", 1F, 1.0075F, .05F, 2950, null, 1, true, "Exotic_2", new Color(.824f,0f,0f), 2, TreeType.FULL );
	_careerRaces[84] = new Race(85, 4, 6, "Elite Championship Round 3", 1100, RaceType.CHAMPIONSHIP, "Tod Tippett  ", 1F, 1.0100F, .05F, 2950, null, 1, true, "Exotic_6", new Color(.384f,0f,0f), 2, TreeType.FULL );
	_careerRaces[85] = new Race(86, 4, 6, "Elite Championship Round 4", 1300, RaceType.CHAMPIONSHIP, "Stefan Savell  ", 1F, 1.0125F, .05F, 2950, null, 1, true, "Exotic_1", new Color(.824f,0f,0f), 1, TreeType.FULL );
	_careerRaces[86] = new Race(87, 4, 6, "Elite Championship Round 5", 1500, RaceType.CHAMPIONSHIP, "Marshall Mejias  ", 1F, 1.0150F, .05F, 2950, null, 1, true, "Exotic_8", new Color(.294f,.294f,.294f), 3, TreeType.FULL );
	_careerRaces[87] = new Race(88, 4, 6, "Elite Championship Round 6", 1800, RaceType.CHAMPIONSHIP, "Chadwick Corney  ", 1F, 1.0175F, .05F, 3000, null, 1, true, "Exotic_5", new Color(.804f,0f,.816f), 1, TreeType.FULL );
	_careerRaces[88] = new Race(89, 4, 6, "Elite Championship Round 7", 2100, RaceType.CHAMPIONSHIP, "Duncan Devino  ", 1F, 1.0200F, .05F, 3000, null, 1, true, "Exotic_6", new Color(0f,.443f,.822f), 1, TreeType.FULL );
	_careerRaces[89] = new Race(90, 4, 6, "Elite Championship Round 8", 2500, RaceType.CHAMPIONSHIP, "Shane Shambaugh  ", 1F, 1.0225F, .05F, 3000, null, 1, true, "Exotic_4", new Color(1f,.643f,0f), 1, TreeType.FULL );
	_careerRaces[90] = new Race(91, 4, 6, "Elite Championship Semi-Finals", 5000, RaceType.CHAMPIONSHIP, "Isreal Iglesias  ", 1F, 1.0250F, .05F, 3200, null, 1, true, "Exotic_8", new Color(0f,.443f,.822f), 2, TreeType.FULL );
	_careerRaces[91] = new Race(92, 4, 6, "Elite Championship Finals", 10000, RaceType.CHAMPIONSHIP, "Jeromy Jenning  ", 1F, 1.0275F, .05F, 3400, null, 1, true, "Exotic_5", new Color(1f,.643f,0f), 1, TreeType.FULL );
	
	// Group 5, ids 93 to 116, sets opponent skill to 1 on every entry. It ends with a ten-round
	// championship at ids 107 to 116 that mirrors group 4's payouts and power base values.
	_careerRaces[92] = new Race(93, 5, 6, "Heads Up Race", 1200, RaceType.SINGLE, "Gus Meyer", 1F, .9700F, .05F, 3100, null, 1, true, "Exotic_8", new Color(.976f,.973f,.733f), 3, TreeType.FULL );
	_careerRaces[93] = new Race(94, 5, 1, "Heads Up Race", 1000, RaceType.SINGLE, "Ricky Dalton", 1F, .9725F, .05F, 3100, null, 1, true, "Exotic_2", new Color(0f,.62f,0f), 3, TreeType.FULL );
	_careerRaces[94] = new Race(95, 5, 3, "Heads Up Race", 950, RaceType.SINGLE, "Victor Hale", 1F, .9750F, .05F, 3100, null, 1, true, "Exotic_5", new Color(.624f,.624f,.624f), 1, TreeType.FULL );
	_careerRaces[95] = new Race(96, 5, 4, "Heads Up Race", 1150, RaceType.SINGLE, "Skip Norris", 1F, .9775F, .05F, 3100, null, 1, true, "Exotic_8", new Color(.169f,.325f,.169f), 1, TreeType.FULL );
	_careerRaces[96] = new Race(97, 5, 2, "Heads Up Race", 1350, RaceType.SINGLE, "Earl Whitfield", 1F, .9800F, .05F, 3100, null, 1, true, "Exotic_6", new Color(.804f,0f,.816f), 1, TreeType.FULL );
	_careerRaces[97] = new Race(98, 5, 8, "Heads Up Race", 1000, RaceType.SINGLE, "Kyle Ostrander", 1F, .9825F, .05F, 3250, null, 1, true, "Exotic_5", new Color(.094f,.094f,.094f), 2, TreeType.FULL );
	_careerRaces[98] = new Race(99, 5, 6, "Heads Up Race", 1200, RaceType.SINGLE, "Neil Vantassel", 1F, .9850F, .05F, 3250, null, 1, true, "Exotic_2", new Color(.169f,.325f,.169f), 3, TreeType.FULL );
	_careerRaces[99] = new Race(100, 5, 7, "Heads Up Race", 1200, RaceType.SINGLE, "Rudy Calder", 1F, .9875F, .05F, 3250, null, 1, true, "Exotic_2", new Color(.824f,0f,0f), 2, TreeType.FULL );
	_careerRaces[100] = new Race(101, 5, 6, "Hired Gun Race", 1350, RaceType.HIREDGUN, "Walt Pruitt", 1F, .9900F, .05F, 3250, null, 1, true, "Exotic_5", new Color(.169f,.325f,.169f), 3, TreeType.FULL );
	_careerRaces[101] = new Race(102, 5, 7, "Hired Gun Race", 1000, RaceType.HIREDGUN, "Glen Marsh", 1F, .9925F, .05F, 3250, null, 1, true, "Exotic_8", new Color(.976f,.973f,.733f), 3, TreeType.FULL );
	_careerRaces[102] = new Race(103, 5, 8, "Hired Gun Race", 1000, RaceType.HIREDGUN, "Curt Lasko", 1F, .9950F, .05F, 3250, null, 1, true, "Exotic_2", new Color(0f,.62f,0f), 3, TreeType.FULL );
	_careerRaces[103] = new Race(104, 5, 1, "Hired Gun Race", 1350, RaceType.HIREDGUN, "Boyd Farrow", 1F, .9975F, .05F, 3250, null, 1, true, "Exotic_8", new Color(1f,.643f,0f), 1, TreeType.FULL );
	_careerRaces[104] = new Race(105, 5, 1, "Hired Gun Race", 1250, RaceType.HIREDGUN, "Hank Sutter", 1F, 1F, .05F, 3250, null, 1, true, "Exotic_5", new Color(0f,.62f,0f), 3, TreeType.FULL );
	_careerRaces[105] = new Race(106, 5, 6, "Hired Gun Race", 1500, RaceType.HIREDGUN, "'Big Lou' Haskins", 1F, 1.0025F, .05F, 3250, null, 1, true, "Exotic_2", new Color(.624f,.624f,.624f), 1, TreeType.FULL );
	_careerRaces[106] = new Race(107, 5, 6, "World Championship Round 1", 1200, RaceType.CHAMPIONSHIP, "Miles Graver", 1F, 1.0050F, .05F, 3300, null, 1, true, "Exotic_1", new Color(1f,1f,0f), 1, TreeType.FULL );
	_careerRaces[107] = new Race(108, 5, 6, "World Championship Round 2", 1350, RaceType.CHAMPIONSHIP, "Reed Holloway", 1F, 1.0075F, .05F, 3300, null, 1, true, "Exotic_4", new Color(.824f,0f,0f), 2, TreeType.FULL );
	_careerRaces[108] = new Race(109, 5, 6, "World Championship Round 3", 1400, RaceType.CHAMPIONSHIP, "Dale Kinsey", 1F, 1.0100F, .05F, 3300, null, 1, true, "Exotic_5", new Color(.384f,0f,0f), 2, TreeType.FULL );
	_careerRaces[109] = new Race(110, 5, 6, "World Championship Round 4", 1500, RaceType.CHAMPIONSHIP, "Vern Ashby", 1F, 1.0125F, .05F, 3300, null, 1, true, "Exotic_6", new Color(.824f,0f,0f), 1, TreeType.FULL );
	_careerRaces[110] = new Race(111, 5, 6, "World Championship Round 5", 1600, RaceType.CHAMPIONSHIP, "J.P. Colton", 1F, 1.0150F, .05F, 3300, null, 1, true, "Exotic_2", new Color(.294f,.294f,.294f), 3, TreeType.FULL );
	_careerRaces[111] = new Race(112, 5, 6, "World Championship Round 6", 1800, RaceType.CHAMPIONSHIP, "Lorna Pike", 1F, 1.0175F, .05F, 3300, null, 1, true, "Exotic_6", new Color(.804f,0f,.816f), 1, TreeType.FULL );
	_careerRaces[112] = new Race(113, 5, 6, "World Championship Round 7", 2100, RaceType.CHAMPIONSHIP, "Ross Kemper", 1F, 1.0200F, .05F, 3300, null, 1, true, "Exotic_8", new Color(0f,.443f,.822f), 1, TreeType.FULL );
	_careerRaces[113] = new Race(114, 5, 6, "World Championship Round 8", 2500, RaceType.CHAMPIONSHIP, "Mabel Crane", 1F, 1.0225F, .05F, 3300, null, 1, true, "Exotic_5", new Color(1f,.643f,0f), 1, TreeType.FULL );
	_careerRaces[114] = new Race(115, 5, 6, "World Championship Semi-Finals", 5000, RaceType.CHAMPIONSHIP, "Doris Fenn", 1F, 1.0250F, .05F, 3300, null, 1, true, "Exotic_5", new Color(0f,.443f,.822f), 2, TreeType.FULL );
	_careerRaces[115] = new Race(116, 5, 6, "World Championship Finals", 10000, RaceType.CHAMPIONSHIP, "Arthur Wick", 1F, 1.0275F, .05F, 3400, null, 1, true, "Exotic_5", new Color(1f,.643f,0f), 1, TreeType.FULL );
			
			// The return sits after the final assignment, so the first caller receives a
			// completely filled array.
			return _careerRaces;
		}
	}
}
