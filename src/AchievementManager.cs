/*
 * Keeps the player's state for every achievement in the mission achievement table and answers
 * queries over it. InitAchievementList must run first, because every other method reads
 * m_achieveList. Server values arrive through ApplyAchievementData, which recomputes the entry's
 * state with CheckComplete; CheckCompleteCount then recomputes the summary counters. Entries form
 * a three-level tree through nMission_Group (large, middle, small). The group queries pick one
 * representative entry per distinct group value and roll Reward or Complete state up that tree.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementManager : Singleton<AchievementManager>
{	
	public Dictionary<int, AchievementData> m_achieveList;
	
	public int TotalCount;
	public int CompelteCount;
	public int RewardableCount;
	
	public void InitAchievementList()
	{
		TotalCount = 0;
		m_achieveList = new Dictionary<int, AchievementData>();
		Dictionary<int, MissionAchievementData> dataList = MissionAchievementTBL.GetDataList();
		
		foreach(KeyValuePair<int, MissionAchievementData> data in dataList)
		{
			m_achieveList.Add(data.Key, new AchievementData(data.Value));
			TotalCount++;
		}
		// Counts clear levels rather than achievements, five per entry, so 40 table entries give
		// 200.
		TotalCount *= 5;
	}
	
	/// <summary>
	/// CompelteCount sums clear levels so it can be compared with TotalCount; RewardableCount
	/// counts entries whose current level can be claimed.
	/// </summary>
	public void CheckCompleteCount()
	{
		CompelteCount = 0;
		RewardableCount = 0;
		foreach(KeyValuePair<int, AchievementData> data in m_achieveList)
		{
			CompelteCount += data.Value.nClearLevel;
			if(data.Value.state == AchievementState.Reward)
			{
				RewardableCount++;
			}
		}
	}
	
	/// <summary>
	/// An unknown UID is ignored without error. The counters are not updated here, so
	/// CheckCompleteCount has to run afterwards.
	/// </summary>
	public void ApplyAchievementData(int nUID, int nProgress, int nLevel)
	{
		AchievementData data = null;
		
		if(m_achieveList.TryGetValue(nUID, out data))
		{
			data.nProgress = nProgress;
			data.nClearLevel = nLevel;
			data.state = CheckComplete(data);
		}
	}
	
	// 수령 시
	public void ApplyAchievementData(AchievementData data)
	{
		data.state = CheckComplete(data);
	}
	
	/// <summary>
	/// Returns null for an unknown UID.
	/// </summary>
	public AchievementData GetAchievementData(int nUID)
	{
		AchievementData data = null;
		m_achieveList.TryGetValue(nUID, out data);
		return data;
	}
	
	/// <summary>
	/// Level 5 or more is Complete. Otherwise nClearLevel indexes the threshold for the next level:
	/// with nClearLevel 2, nMission_Condition[2] = 100 and nProgress 120 the result is Reward,
	/// while progress 90 stays Progress. nMission_Condition must hold at least five entries.
	/// </summary>
	public AchievementState CheckComplete(AchievementData data)
	{
		if(data.nClearLevel >= 5)
		{
			return AchievementState.Complete;
		}
		else if(data.missionAchieveData.nMission_Condition[data.nClearLevel] <= data.nProgress)
		{
			return AchievementState.Reward;
		}
		
		return AchievementState.Progress;
	}
	
	/// <summary>
	/// Returns the first entry in dictionary enumeration order whose large group matches, and for
	/// Middle whose middle group matches too. Any other type, Small included, gives null.
	/// </summary>
	public AchievementData GetAhievementData(ELEMENT_ACHIEVEMENT_TYPE groupType, int nGroup_Large, int nGroup_Middle)
	{
		AchievementData resultData = null;
		
		foreach(KeyValuePair<int, AchievementData> data in m_achieveList)
		{
			switch(groupType)
			{
			case ELEMENT_ACHIEVEMENT_TYPE.Large:
				if( nGroup_Large == data.Value.missionAchieveData.nMission_Group[0])
				{
					resultData = data.Value;
					return resultData;
				}
				break;
			case ELEMENT_ACHIEVEMENT_TYPE.Middle:
				if(nGroup_Large == data.Value.missionAchieveData.nMission_Group[0] &&
				   nGroup_Middle == data.Value.missionAchieveData.nMission_Group[1])
				{
					resultData = data.Value;
					return resultData;
				}
				break;
			}
		}
		
		return resultData;
	}
	
	
	/// <summary>
	/// Collects one representative per distinct group value at the requested level, taking the
	/// first entry met. Large lists every large group, Middle lists the middle groups inside
	/// nLargeGroup, and Small lists the small groups inside nLargeGroup and nMiddleGroup. The list
	/// is always new.
	/// </summary>
	public void GetAchievementDataByGroup(ELEMENT_ACHIEVEMENT_TYPE groupType, 
	                                      int nLargeGroup, int nMiddleGroup, 
	                                      out List<AchievementData> dataList)
	{
		dataList= new List<AchievementData>();
		
		foreach(KeyValuePair<int, AchievementData> data in m_achieveList)
		{
			switch(groupType)
			{
			case ELEMENT_ACHIEVEMENT_TYPE.Large:
				if(!CheckContainData(groupType, data.Value.missionAchieveData.nMission_Group[(int)ELEMENT_ACHIEVEMENT_TYPE.Large], dataList))
					dataList.Add(data.Value);
				break;
				
			case ELEMENT_ACHIEVEMENT_TYPE.Middle:
				if(nLargeGroup == data.Value.missionAchieveData.nMission_Group[(int)ELEMENT_ACHIEVEMENT_TYPE.Large]  && 
				   !CheckContainData(groupType, data.Value.missionAchieveData.nMission_Group[(int)ELEMENT_ACHIEVEMENT_TYPE.Middle],dataList))
					dataList.Add(data.Value);
				break;
				
			case ELEMENT_ACHIEVEMENT_TYPE.Small:
				if(nLargeGroup == data.Value.missionAchieveData.nMission_Group[(int)ELEMENT_ACHIEVEMENT_TYPE.Large] && 
				   nMiddleGroup == data.Value.missionAchieveData.nMission_Group[(int)ELEMENT_ACHIEVEMENT_TYPE.Middle]  && 
				   !CheckContainData(groupType, data.Value.missionAchieveData.nMission_Group[(int)ELEMENT_ACHIEVEMENT_TYPE.Small],dataList))
					dataList.Add(data.Value);
				break;
			}
		}
	}
	
	/// <summary>
	/// A linear scan, so building a group list costs entries times groups found.
	/// </summary>
	private bool CheckContainData(ELEMENT_ACHIEVEMENT_TYPE groupType, int nGroupValue, List<AchievementData> dataList)
	{
		for(int i=0; i < dataList.Count; i++)
		{
			if(dataList[i].missionAchieveData.nMission_Group[(int)groupType] == nGroupValue)
			{
				return true;
			}
		}
		return false;
	}
	
	
	/// <summary>
	/// Large asks each middle group in data's large group, recursing as Middle, and returns Reward
	/// on the first hit. Any other type returns Reward if a small representative in data's large
	/// and middle group is claimable. Only each group's representative is checked.
	/// </summary>
	public AchievementState CheckStateReward(ELEMENT_ACHIEVEMENT_TYPE type, AchievementData data)
	{
		List<AchievementData> achieveData= null;
		AchievementState tempState = AchievementState.Progress;
		
		if(type == ELEMENT_ACHIEVEMENT_TYPE.Large)
		{
			GetAchievementDataByGroup(ELEMENT_ACHIEVEMENT_TYPE.Middle, data.missionAchieveData.nMission_Group[(int)ELEMENT_ACHIEVEMENT_TYPE.Large], data.missionAchieveData.nMission_Group[(int)ELEMENT_ACHIEVEMENT_TYPE.Middle], out achieveData);
			for(int i=0; i < achieveData.Count; i++)
			{
				tempState = CheckStateReward(ELEMENT_ACHIEVEMENT_TYPE.Middle, achieveData[i]);
				if(tempState == AchievementState.Reward)
					return tempState;
			}
			
		}else
		{
			GetAchievementDataByGroup(ELEMENT_ACHIEVEMENT_TYPE.Small, data.missionAchieveData.nMission_Group[(int)ELEMENT_ACHIEVEMENT_TYPE.Large], data.missionAchieveData.nMission_Group[(int)ELEMENT_ACHIEVEMENT_TYPE.Middle], out achieveData);
			
			for(int i=0; i < achieveData.Count; i++)
			{
				if(achieveData[i].state == AchievementState.Reward)
				{
					return AchievementState.Reward;
				}
			}
		}
		return tempState;
	}
	
	/// <summary>
	/// Gives Progress if any group below is not Complete, otherwise Complete. Complete is also the
	/// answer when no group is found at all.
	/// </summary>
	public AchievementState CheckStateAllComplete(ELEMENT_ACHIEVEMENT_TYPE type, AchievementData data)
	{
		List<AchievementData> achieveData= null;
		AchievementState tempState = AchievementState.Complete;
		
		
		if(type == ELEMENT_ACHIEVEMENT_TYPE.Large)
		{
			GetAchievementDataByGroup(ELEMENT_ACHIEVEMENT_TYPE.Middle, data.missionAchieveData.nMission_Group[(int)ELEMENT_ACHIEVEMENT_TYPE.Large], data.missionAchieveData.nMission_Group[(int)ELEMENT_ACHIEVEMENT_TYPE.Middle], out achieveData);
			for(int i=0; i < achieveData.Count; i++)
			{
				tempState = CheckStateAllComplete(ELEMENT_ACHIEVEMENT_TYPE.Middle, achieveData[i]);
				if(tempState != AchievementState.Complete)
					return AchievementState.Progress;
			}
			
		}else
		{
			GetAchievementDataByGroup(ELEMENT_ACHIEVEMENT_TYPE.Small, data.missionAchieveData.nMission_Group[(int)ELEMENT_ACHIEVEMENT_TYPE.Large], data.missionAchieveData.nMission_Group[(int)ELEMENT_ACHIEVEMENT_TYPE.Middle], out achieveData);
			
			for(int i=0; i < achieveData.Count; i++)
			{
				if(achieveData[i].state != AchievementState.Complete)
				{
					tempState = AchievementState.Progress;
				}
			}
		}
		return tempState;
	}
}
