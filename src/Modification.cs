/*
 * Defines an upgrade part with a price, effects on power, grip, weight and strength, a type and an
 * optional group, plus a static catalogue holding every part. The catalogue is built on the first
 * read of Modifications and cached, so later reads return the same array and the same objects.
 * GetByName searches that catalogue, so any lookup also triggers the build on first use. Each
 * part's id equals its array index, and in the staged groups both cost and effect rise from one
 * stage to the next.
 */
using UnityEngine;

public class Modification
{
	/// <summary>
	/// Lookup key for GetByName; the catalogue names are all distinct, so the first match is the
	/// only match.
	/// </summary>
	public string name;
	/// <summary>
	/// Stat effects; in the catalogue each is zero or positive, and most parts change only one of
	/// them, e.g. tires change only grip.
	/// </summary>
	public float power;
	public float grip;
	public float weight;
	public float strength;
	/// <summary>
	/// Price in cash, ranging in the catalogue from 250 for Stripped Interior to 20000 for the
	/// Stage 4 power adders and 400 Shot Nitrous.
	/// </summary>
	public int cost;
	/// <summary>
	/// Equals the part's slot in the catalogue array, so Modifications[id] returns this part.
	/// </summary>
	public int id;
	/// <summary>
	/// Parts built with the shorter constructor get NONE here, such as Dumps, the weight parts,
	/// Wheelie Bar and Adjustable Tune.
	/// </summary>
	public ModificationGroup group;
	/// <summary>
	/// Several groups can share one type, e.g. every POWERADDER and NITROUS part is
	/// FORCEDINDUCTION.
	/// </summary>
	public ModificationType type;
	/// <summary>
	/// Icon names are shared between parts, such as WeightReduction and Blower.
	/// </summary>
	public string icon;

	/// <summary>
	/// Builds an ungrouped part; group is fixed to NONE.
	/// </summary>
	public Modification(int id, string name, int cost, float power, float grip, float weight, float strength, ModificationType type, string icon)
	{
		this.id = id;
		this.name = name;
		this.power = power;
		this.grip = grip;
		this.weight = weight;
		this.type = type;
		this.icon = icon;
		this.cost = cost;
		this.strength = strength;
		this.group = ModificationGroup.NONE;
	}

	/// <summary>
	/// Same fields plus an explicit group; the paint and Black Wheels entries pass NONE here as
	/// well.
	/// </summary>
	public Modification(int id, string name, int cost, float power, float grip, float weight, float strength, ModificationType type, string icon, ModificationGroup group)
	{
		this.id = id;
		this.name = name;
		this.power = power;
		this.grip = grip;
		this.weight = weight;
		this.type = type;
		this.icon = icon;
		this.cost = cost;
		this.strength = strength;
		this.group = group;
	}
	
	/// <summary>
	/// Catalogue cache; null until the first read of Modifications fills it.
	/// </summary>
	private static Modification[] modifications = null;
	
	/// <summary>
	/// Linear scan in id order; returns null when no part has that name.
	/// </summary>
	public static Modification GetByName(string name)
	{
		foreach(var mod in Modifications)
		{
			if(mod != null && mod.name == name)
				return mod;
		}
		
		return null;
	}
	
	
	public static Modification[] Modifications
	{
		get
		{
			if(modifications != null)
			return modifications;
			
			// id both picks the slot and is passed as the part's id: the array index is evaluated
			// before id++ runs, so the part in slot n gets id n, and the entries below fill slots
			// 0 to 60 exactly.
			var id = 0;

			// The size must match the entry count below: one more entry would throw
			// IndexOutOfRangeException, one fewer would leave a null slot at the end.
			modifications = new Modification[61];

			#region Engine
			
			// Slots 0-3 are blocks, 4-7 intakes, 8-11 heads, 12-14 valves and 15-17 cams; only
			// blocks, heads and valves add strength.
			modifications[id] = new Modification(id++, "Stage 1 Block", 1500, 5f, 0f, 0f, 5f, ModificationType.ENGINE, "BlockRed", ModificationGroup.BLOCK);
			modifications[id] = new Modification(id++, "Stage 2 Block", 3000, 8f, 0f, 0f, 10f, ModificationType.ENGINE, "BlockBlue", ModificationGroup.BLOCK);
			modifications[id] = new Modification(id++, "Stage 3 Block", 6000, 10f, 0f, 0f, 20f, ModificationType.ENGINE, "BlockLightGrey", ModificationGroup.BLOCK);
			modifications[id] = new Modification(id++, "Stage 4 Block", 8000, 15f, 0f, 0f, 40f, ModificationType.ENGINE, "BlockBlack", ModificationGroup.BLOCK);
			
			modifications[id] = new Modification(id++, "Stage 1 Intake", 500, 2f, 0f, 0f, 0f, ModificationType.EXHAUST, "IntakeDualPlane", ModificationGroup.INTAKE);
			modifications[id] = new Modification(id++, "Stage 2 Intake", 1000, 5f, 0f, 0f, 0f, ModificationType.EXHAUST, "IntakeDualPlane", ModificationGroup.INTAKE);
			modifications[id] = new Modification(id++, "Stage 3 Intake", 2500, 8f, 0f, 0f, 0f, ModificationType.EXHAUST, "IntakeMidRise", ModificationGroup.INTAKE);
			modifications[id] = new Modification(id++, "Stage 4 Intake", 4000, 10f, 0f, 0f, 0f, ModificationType.EXHAUST, "IntakeHighRise", ModificationGroup.INTAKE);
			
			modifications[id] = new Modification(id++, "Stage 1 Heads", 1200, 10f, 0f, 0f, 5f, ModificationType.ENGINE, "CylinderHeadOrange", ModificationGroup.HEAD);
			modifications[id] = new Modification(id++, "Stage 2 Heads", 3000, 15f, 0f, 0f, 10f, ModificationType.ENGINE, "CylinderHeadBlue", ModificationGroup.HEAD);
			modifications[id] = new Modification(id++, "Stage 3 Heads", 8000, 20f, 0f, 0f, 15f, ModificationType.ENGINE, "CylinderHeadRed", ModificationGroup.HEAD);
			modifications[id] = new Modification(id++, "Stage 4 Heads", 10000, 30f, 0f, 0f, 20f, ModificationType.ENGINE, "CylinderHeadSilver", ModificationGroup.HEAD);
			
			// Valves are the only engine parts with a nonzero weight value, from 2 to 6.
			modifications[id] = new Modification(id++, "Stage 1 Valves", 1000, 5f, 0f, 2f, 5f, ModificationType.ENGINE, "ValveTrainGreen", ModificationGroup.VALVETRAIN);
			modifications[id] = new Modification(id++, "Stage 2 Valves", 1500, 8f, 0f, 4f, 10f, ModificationType.ENGINE, "ValveTrainBlue", ModificationGroup.VALVETRAIN);
			modifications[id] = new Modification(id++, "Stage 3 Valves", 3000, 10f, 0f, 6f, 15f, ModificationType.ENGINE, "ValveTrainCopper", ModificationGroup.VALVETRAIN);
			
			modifications[id] = new Modification(id++, "Stage 1 Cam", 1000, 8f, 0f, 0f, 0f, ModificationType.ENGINE, "Cam", ModificationGroup.CAM);
			modifications[id] = new Modification(id++, "Stage 2 Cam", 2000, 12f, 0f, 0f, 0f, ModificationType.ENGINE, "Cam", ModificationGroup.CAM);
			modifications[id] = new Modification(id++, "Stage 3 Cam", 4000, 15f, 0f, 0f, 0f, ModificationType.ENGINE, "Cam", ModificationGroup.CAM);
			
			// Headers fill slots 18-21, then the ungrouped Dumps and Tuned mid-pipe take 22-23.
			modifications[id] = new Modification(id++, "Stage 1 Headers", 600, 8f, 0f, 0f, 0f, ModificationType.EXHAUST, "ShortyHeaders", ModificationGroup.HEADERS);
			modifications[id] = new Modification(id++, "Stage 2 Headers", 950, 10f, 0f, 0f, 0f, ModificationType.EXHAUST, "EqualLengthHeaders", ModificationGroup.HEADERS);
			modifications[id] = new Modification(id++, "Stage 3 Headers", 2000, 12f, 0f, 0f, 0f, ModificationType.EXHAUST, "LongTubeHeaders", ModificationGroup.HEADERS);
			modifications[id] = new Modification(id++, "Stage 4 Headers", 3500, 15f, 0f, 0f, 0f, ModificationType.EXHAUST, "LongTubeHeaders", ModificationGroup.HEADERS);	
			
			modifications[id] = new Modification(id++, "Dumps", 500, 2f, 0f, 0f, 0f, ModificationType.EXHAUST, "WeightReduction");
			modifications[id] = new Modification(id++, "Tuned mid-pipe", 1500, 10f, 0f, 0f, 0f, ModificationType.EXHAUST, "WeightReduction");
			
			// Superchargers in slots 24-27 and turbos in 28-31 share the POWERADDER group with
			// matching costs and power; nitrous in 32-35 has its own group.
			modifications[id] = new Modification(id++, "Stage 1 Supercharger", 3500, 10f, 0f, 0f, 0f, ModificationType.FORCEDINDUCTION, "Blower", ModificationGroup.POWERADDER);
			modifications[id] = new Modification(id++, "Stage 2 Supercharger", 5000, 15f, 0f, 0f, 0f, ModificationType.FORCEDINDUCTION, "Blower", ModificationGroup.POWERADDER);
			modifications[id] = new Modification(id++, "Stage 3 Supercharger", 12000, 20f, 0f, 0f, 0f, ModificationType.FORCEDINDUCTION, "Blower", ModificationGroup.POWERADDER);
			modifications[id] = new Modification(id++, "Stage 4 Supercharger", 20000, 30f, 0f, 0f, 0f, ModificationType.FORCEDINDUCTION, "Blower", ModificationGroup.POWERADDER);
			
			modifications[id] = new Modification(id++, "Stage 1 Turbo", 3500, 10f, 0f, 0f, 0f, ModificationType.FORCEDINDUCTION, "Turbo", ModificationGroup.POWERADDER);
			modifications[id] = new Modification(id++, "Stage 2 Turbo", 5000, 15f, 0f, 0f, 0f, ModificationType.FORCEDINDUCTION, "Turbo", ModificationGroup.POWERADDER);
			modifications[id] = new Modification(id++, "Stage 3 Turbo", 12000, 20f, 0f, 0f, 0f, ModificationType.FORCEDINDUCTION, "Turbo", ModificationGroup.POWERADDER);
			modifications[id] = new Modification(id++, "Stage 4 Turbo", 20000, 30f, 0f, 0f, 0f, ModificationType.FORCEDINDUCTION, "Turbo", ModificationGroup.POWERADDER);
			
			modifications[id] = new Modification(id++, "100 Shot Nitrous", 3500, 10f, 0f, 0f, 0f, ModificationType.FORCEDINDUCTION, "WeightReduction", ModificationGroup.NITROUS);
			modifications[id] = new Modification(id++, "150 Shot Nitrous", 5000, 15f, 0f, 0f, 0f, ModificationType.FORCEDINDUCTION, "WeightReduction", ModificationGroup.NITROUS);
			modifications[id] = new Modification(id++, "300 Shot Nitrous", 12000, 20f, 0f, 0f, 0f, ModificationType.FORCEDINDUCTION, "WeightReduction", ModificationGroup.NITROUS);
			modifications[id] = new Modification(id++, "400 Shot Nitrous", 20000, 30f, 0f, 0f, 0f, ModificationType.FORCEDINDUCTION, "WeightReduction", ModificationGroup.NITROUS);
			
			#endregion
			#region Weight
			
			// Slots 36-41 are all ungrouped CHASSIS parts that change only weight.
			modifications[id] = new Modification(id++, "Lightweight Seats", 1000, 0f, 0f, 3f, 0f, ModificationType.CHASSIS, "WeightReduction");
			modifications[id] = new Modification(id++, "Lightweight Wheels", 1500, 0f, 0f, 5f, 0f, ModificationType.CHASSIS, "WeightReduction");
			modifications[id] = new Modification(id++, "Lightweight Battery", 350, 0f, 0f, 3f, 0f, ModificationType.CHASSIS, "WeightReduction");
			modifications[id] = new Modification(id++, "Driver diet", 300, 0f, 0f, 3f, 0f, ModificationType.CHASSIS, "WeightReduction");
			modifications[id] = new Modification(id++, "Lexan Windows", 1300, 0f, 0f, 5f, 0f, ModificationType.CHASSIS, "WeightReduction");
			modifications[id] = new Modification(id++, "Stripped Interior", 250, 0f, 0f, 5f, 0f, ModificationType.CHASSIS, "WeightReduction");
			
			#endregion
			#region Traction
			
			// Tires in slots 42-45 and chassis parts in 46-49 both add 20 to 50 grip and are both
			// typed TIRES, told apart only by their group.
			modifications[id] = new Modification(id++, "Stage 1 Tires", 1000, 0f, 20f, 0f, 0f, ModificationType.TIRES, "Slicks", ModificationGroup.TIRES);
			modifications[id] = new Modification(id++, "Stage 2 Tires", 1500, 0f, 30f, 0f, 0f, ModificationType.TIRES, "Slicks", ModificationGroup.TIRES);
			modifications[id] = new Modification(id++, "Stage 3 Tires", 2000, 0f, 40f, 0f, 0f, ModificationType.TIRES, "Slicks", ModificationGroup.TIRES);
			modifications[id] = new Modification(id++, "Stage 4 Tires", 5000, 0f, 50f, 0f, 0f, ModificationType.TIRES, "Slicks", ModificationGroup.TIRES);

			modifications[id] = new Modification(id++, "Stage 1 Chassis", 800, 0f, 20f, 0f, 0f, ModificationType.TIRES, "WeightReduction", ModificationGroup.CHASSIS);
			modifications[id] = new Modification(id++, "Stage 2 Chassis", 1500, 0f, 30f, 0f, 0f, ModificationType.TIRES, "WeightReduction", ModificationGroup.CHASSIS);
			modifications[id] = new Modification(id++, "Stage 3 Chassis", 8000, 0f, 40f, 0f, 0f, ModificationType.TIRES, "WeightReduction", ModificationGroup.CHASSIS);
			modifications[id] = new Modification(id++, "Stage 4 Chassis", 10000, 0f, 50f, 0f, 0f, ModificationType.TIRES, "WeightReduction", ModificationGroup.CHASSIS);
			
			// Slot 50; it changes no stat.
			modifications[id] = new Modification(id++, "Wheelie Bar", 2000, 0f, 0f, 0f, 0f, ModificationType.TIRES, "WheelieBar");
			
			#endregion
			#region Other
			
			// Slot 51, an ungrouped DRIVELINE part with no stat change.
			modifications[id] = new Modification(id++, "Adjustable Tune", 5000, 0f, 0f, 0f, 0f, ModificationType.DRIVELINE, "ECU");
			
			// Wheels in slots 52-57 are cosmetic, cost 4000 each and share the WHEELS group; they
			// differ only in name and icon.
			modifications[id] = new Modification(id++, "Wheel 1", 4000, 0f, 0f, 0f, 0f, ModificationType.APPEARANCE, "WheelSet02", ModificationGroup.WHEELS);
			modifications[id] = new Modification(id++, "Wheel 2", 4000, 0f, 0f, 0f, 0f, ModificationType.APPEARANCE, "WheelSet03", ModificationGroup.WHEELS);
			modifications[id] = new Modification(id++, "Wheel 3", 4000, 0f, 0f, 0f, 0f, ModificationType.APPEARANCE, "WheelSet04", ModificationGroup.WHEELS);
			modifications[id] = new Modification(id++, "Wheel 4", 4000, 0f, 0f, 0f, 0f, ModificationType.APPEARANCE, "WheelSet05", ModificationGroup.WHEELS);
			modifications[id] = new Modification(id++, "Wheel 5", 4000, 0f, 0f, 0f, 0f, ModificationType.APPEARANCE, "WheelSet06", ModificationGroup.WHEELS);
			modifications[id] = new Modification(id++, "Wheel 6", 4000, 0f, 0f, 0f, 0f, ModificationType.APPEARANCE, "WheelSet07", ModificationGroup.WHEELS);

			// The last three, slots 58-60, are cosmetic and ungrouped at 10000 each.
			modifications[id] = new Modification(id++, "Custom Paint", 10000, 0f, 0f, 0f, 0f, ModificationType.APPEARANCE, "PaintShop", ModificationGroup.NONE);
			modifications[id] = new Modification(id++, "Matte Paint", 10000, 0f, 0f, 0f, 0f, ModificationType.APPEARANCE, "PaintShop", ModificationGroup.NONE);
			modifications[id] = new Modification(id++, "Black Wheels", 10000, 0f, 0f, 0f, 0f, ModificationType.APPEARANCE, "WheelSet02Black", ModificationGroup.NONE);

			#endregion
			
			// Reached only on the first read; later reads return the cached array at the top.
			return modifications;
		}
	}
}
