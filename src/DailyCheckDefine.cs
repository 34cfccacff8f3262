/*
 * Defines MAX_CHECK_DAY as 28; among the tap kinds None is 3, so a default value reads as
 * DailyCheck.
 */
using UnityEngine;

public enum DailyCheckDefine
{
	MAX_CHECK_DAY = 28
}

public enum DailyCheckBoxTapType
{
	DailyCheck,
	NewDailyCheck,
	NewDailyCheckMission,
	None,
}
