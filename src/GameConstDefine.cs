/*
 * Day and Night map to 0 and 1, and E_BATTER_HITCANCEL's TOTAL is 3.
 */
using UnityEngine;

public enum DayNightStadiumType
{
	Day = 0,
	Night = 1,
}

public enum E_BATTER_HITCANCEL
{
	None,

	InPlace,
	OutPlace,

	TOTAL
}
