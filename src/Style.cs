/*
 * Captures a vehicle's appearance options. Translate starts from the vehicle's current look, or
 * from an empty style when no vehicle is given, then takes the wheelie-bar flag from the old style
 * object.
 */
using UnityEngine;

public class Style
{
	public Color Color {get; set;}
	public string Spoiler {get; set;}
	public string Hood {get; set;}
	public string Wheels {get; set;}
	public bool HasWheelieBar {get; set;}
	public bool HasSupercharger {get; set;}
	
	// Translate old style object
	public static Style Translate (ApplyVehicleStyle oldStyle, Vehicle vehicle)
	{
		Style style = vehicle == null ? new Style() : FromVehicle (vehicle);
		
		style.HasWheelieBar = oldStyle.showWheelieBars;
		
		return style;
	}
	
	// Style from vehicle
	public static Style FromVehicle (Vehicle vehicle)
	{		
		// HasWheelieBar is not copied here and stays false.
		return new Style {
			Hood = vehicle.HoodName,
			Spoiler = vehicle.SpoilerName,
			Wheels = vehicle.WheelsetID,
			Color = vehicle.color,
			HasSupercharger = vehicle.hasBlower
		};
	}
}
