/*
 * Tracks daily missions built from the daily mission table, each with a progress count, a received
 * flag and a derived state, plus one event-mission record. InitMissionDaily builds the list.
 * ApplyDailyMission and CompleteDailyMission apply server values and derive the state, and
 * CheckFinishMission sets each finish mission's progress to the number of Complete missions.
 * Because of that count, CheckFinishMission should run after the other missions have been applied.
 * SortDailyMission orders the list for display.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionDailyData
{
	/// <summary>
	/// The declaration order sets the sort order in Compare, so claimable Reward missions come
	/// before Doing ones, and Complete ones come last.
	/// </summary>
	public enum MissionDailyState
	{
		Reward,
		Doing,
		Complete,
	}

	public int nCurCount;
	public bool isRecieve;
	public MissionDailyState eState;
	public MissionDailyTBLData m_data;
	
	public MissionDailyData(MissionDailyTBLData data)
	{
		nCurCount = 0;
		isRecieve = false;
		eState = MissionDailyState.Doing;
		m_data = data;
	}
	
	public void Reset()
	{
		nCurCount = 0;
		isRecieve = false;
		eState = MissionDailyState.Doing;
	}

	/// <summary>
	/// The finish mission is put first. If both sides are finish missions, they are ordered like
	/// the rest. Otherwise missions sort by state order (Reward, Doing,
	/// Complete), then by UID.
	/// </summary>
	public static int Compare(MissionDailyData left, MissionDailyData right)
	{
		if (left.m_data.isFinishMission && !right.m_data.isFinishMission)
			return -1;

		if (right.m_data.isFinishMission && !left.m_data.isFinishMission)
			return 1;

		if (left.eState < right.eState)
			return -1;

		if (left.eState > right.eState)
			return 1;

		if (left.m_data.nUID < right.m_data.nUID)
			return -1;

		if (left.m_data.nUID > right.m_data.nUID)
			return 1;

		return 0;
	}
}

public class MissionDailyEventData
{
	public bool bIsEvent;
	public int nCurCount;
	public int nMaxCount;
	public int nEventItemUID;
	public int nEventItemCount;
}

public class MissionDailyManager : Singleton<MissionDailyManager> 
{
	public List<MissionDailyData> m_missionDailyList { get; private set; }
	public MissionDailyEventData m_EventmissionData { get; private set; }

	public MissionDailyManager()
	{
		m_missionDailyList = new List<MissionDailyData>(16);
		m_EventmissionData = new MissionDailyEventData();
	}
	
	public void InitMissionDaily()
	{
		// Rebuilding creates fresh entries, so all progress is lost; ResetMissionDaily keeps the
		// entries and only zeroes them.
		m_missionDailyList.Clear();
		List<MissionDailyTBLData> l_List = MissionDailyTBL.GetDataList();
		foreach (MissionDailyTBLData list in l_List)
		{
			m_missionDailyList.Add(new MissionDailyData(list));
		}
	}

	public void ResetMissionDaily()
	{
		for (int i = 0; i < m_missionDailyList.Count; i++)
		{
			m_missionDailyList[i].Reset();
		}
	}

	public MissionDailyData GetMissionDailyData(int nUID)
	{
		for (int i = 0; i < m_missionDailyList.Count; i++)
		{
			if (m_missionDailyList[i].m_data.nUID == nUID)
			{
				return m_missionDailyList[i];
			}
		}
		return null;
	}

	public int GetCompleteCount()
	{
		int nCompleteCount = 0;

		for (int i = 0; i < m_missionDailyList.Count; i++)
		{
			if (m_missionDailyList[i].eState == MissionDailyData.MissionDailyState.Complete)
			{
				nCompleteCount++;
			}
		}
		return nCompleteCount;
	}

	public int GetRewardCount()
	{
		int nRewardCount = 0;

		for (int i = 0; i < m_missionDailyList.Count; i++)
		{
			if (m_missionDailyList[i].eState == MissionDailyData.MissionDailyState.Reward)
			{
				nRewardCount++;
			}
		}
		return nRewardCount;
	}
	
	public bool ApplyDailyMission(int nUID, byte btCount, byte isRecv)
	{
		MissionDailyData data = GetMissionDailyData(nUID);
		if(data != null)
		{
			// The byte count is clamped to the mission condition; for example, a count of 7 with a
			// condition of 5 is stored as 5.
			data.nCurCount = btCount;

			if (data.nCurCount > data.m_data.nMission_Condition)
			{
				data.nCurCount = data.m_data.nMission_Condition;
			}

			data.isRecieve = isRecv > 0 ? true : false;
			
			// A received mission is Complete whatever its count; otherwise reaching the condition
			// makes it claimable.
			if (data.isRecieve == true)
			{
				data.eState = MissionDailyData.MissionDailyState.Complete;
			}
			else if (data.nCurCount >= data.m_data.nMission_Condition)
			{
				data.eState = MissionDailyData.MissionDailyState.Reward;
			}
			else
			{
				data.eState = MissionDailyData.MissionDailyState.Doing;
			}
			return true;
		}
		return false;
	}

	public bool CompleteDailyMission(int nUID)
	{
		MissionDailyData data = GetMissionDailyData(nUID);
		if(data != null)
		{
			data.isRecieve = true;
			// Forcing the count to the condition keeps the displayed progress full for a completed
			// mission.
			data.nCurCount = data.m_data.nMission_Condition;
			data.eState = MissionDailyData.MissionDailyState.Complete;
			return true;
		}
		return false;
	}

	public void SortDailyMission()
	{
		m_missionDailyList.Sort(MissionDailyData.Compare);
	}

	public void CheckFinishMission()
	{
		for (int i = 0; i < m_missionDailyList.Count; i++)
		{
			MissionDailyData data = m_missionDailyList[i];
			if (data.m_data.isFinishMission)
			{
				if (data.isRecieve)
				{
					data.eState = MissionDailyData.MissionDailyState.Complete;
				}
				else
				{
					// Progress is the number of missions currently in Complete state; for example,
					// 3 Complete missions against a condition of 5 stays Doing.
					data.nCurCount = GetCompleteCount();
					if (data.nCurCount >= data.m_data.nMission_Condition)
					{
						data.eState = MissionDailyData.MissionDailyState.Reward;
					}
					else
					{
						data.eState = MissionDailyData.MissionDailyState.Doing;
					}
				}
			}
		}
	}

	public void ApplyEventMissionData(byte isEvent, int curCount, int maxCount, int itemUID, int itemCount)
	{
		m_EventmissionData.bIsEvent = isEvent > 0 ? true : false;
		m_EventmissionData.nCurCount = curCount;
		m_EventmissionData.nMaxCount = maxCount;
		m_EventmissionData.nEventItemUID = itemUID;
		m_EventmissionData.nEventItemCount = itemCount;
	}
	
	/// <summary>
	/// This overload leaves the maximum count and the reward item fields as they were.
	/// </summary>
	public void ApplyEventMissionData(byte isEvent, int curCount)
	{
		m_EventmissionData.bIsEvent = isEvent > 0 ? true : false;
		m_EventmissionData.nCurCount = curCount;
	}
	
	public void CompleteEventMission()
	{
		// Only the flag is cleared; the counts and item fields remain.
		m_EventmissionData.bIsEvent = false;
	}
}
