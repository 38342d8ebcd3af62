/*
 * Defines modification categories; each member's integer value follows declaration order.
 */
using UnityEngine;


#pragma warning disable 1591
public enum ModificationGroup
{
		POWERADDER,
		BLOCK,
		INTAKE,
		HEAD,
		VALVETRAIN,
		CAM,
		HEADERS,
		CHASSIS,
		TIRES,
		/// <summary>
		/// NONE is not last: it equals 9.
		/// </summary>
		NONE,
		WHEELS,
		HOOD,
		SPOILER,
		NITROUS,
}
#pragma warning restore 1591
