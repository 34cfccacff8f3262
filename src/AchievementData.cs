/*
 * Tracks one player's progress on one table-defined achievement; a new record starts at progress
 * zero, clear level zero and the Progress state.
 */
using UnityEngine;

public class AchievementData 
{
	public int UID;	
	public int nProgress;	
	public int nClearLevel;
	
	public AchievementState state;

	public MissionAchievementData missionAchieveData;

	public AchievementData(MissionAchievementData data)
	{
		UID = data.UID;
		nProgress = 0;
		nClearLevel = 0;
		missionAchieveData = data;
		state = AchievementState.Progress;
	}
}
