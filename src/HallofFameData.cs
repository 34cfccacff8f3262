/*
 * Stores Hall of Fame data. HallofFameData keeps, per type-definition row, two slots of the
 * player's own record and rank and of the top-ranked team. HallofFameRankingData is one ranking
 * row whose reward is looked up when it is constructed. The manager's InitList builds the per-type
 * entries from the table, ApplyData fills either the own-record or the top-rank slot, and
 * ApplyRankingPlayer stores ranking lists by week and subtype for GetWeeklyData to read.
 */
using UnityEngine;
using System.Collections.Generic;

public class HallofFameData
{
	public HOFTypeDefineData Data;
	/// <summary>
	/// Each array has two slots, selected by the type argument of ApplyData. "-" and -1 are the
	/// placeholder values that Clear restores.
	/// </summary>
	public long [] myRecord = new long[2];
	public int [] myRank = new int[2];

	public string [] TopRankName = new string[]{"-","-"}; 
	public long [] TopRankRecord = new long []{-1,-1};
	public int [] TopRankTeamID = new int []{-1,-1};
	public HallofFameData(HOFTypeDefineData data)
	{
		Data = data;
	}
}

public class HallofFameRankingData
{
	public int rank = 0;
	public int team = 0;
	public string Name = string.Empty;
	public long count = 0;
	public int reward = 0;
	public int type = 0;
	public int Division = 0;
	public int userkey = 0;
	public int nation = 0;
	public HallofFameRankingData(int _type,int _rank,int _team,string _Name,long _count,int _Division,int _userkey,int _nation)
	{
		rank = _rank;
		team = _team;
		Name = _Name;
		count = _count;
		type = _type;
		Division = _Division;
		userkey = _userkey;
		nation = _nation;
		// The reward is read once from the table using type and rank; changing rank later does not
		// update it.
		reward = HOFWeeklyResultRewardTBL.GetReward(_type,rank);
	}
}

public class HallofFameManager  : Singleton<HallofFameManager>
{
	public enum TYPE
	{
		WEEKLY,
		TOTAL,
		MAX,
	}

	public int Weekly = 0;
	public Dictionary<int,HallofFameData> m_Dic = new Dictionary<int, HallofFameData>();

	// 만료 시간
	public ExpireTimer WekklyRankExpireTime;	

	// 주간 데이터 (week,type,List)
	public Dictionary<int,Dictionary<int,List<HallofFameRankingData>>> m_WeeklyList=new Dictionary<int, Dictionary<int, List<HallofFameRankingData>>>();
	public void InitList()
	{
		// Rebuilding discards any records already applied.
		m_Dic.Clear();

		Dictionary<int,HOFTypeDefineData> data = HOFTypeDefineTBL.GetDataList();
		foreach (KeyValuePair<int, HOFTypeDefineData> kvp in data)
		{
			m_Dic.Add(kvp.Key,new HallofFameData(kvp.Value));
		}
	}

	public void Clear()
	{
		// Clear keeps the per-type entries and resets their values to the constructor defaults,
		// while all weekly ranking lists are dropped.
		foreach (KeyValuePair<int, HallofFameData> kvp in m_Dic)
		{
			kvp.Value.myRecord[1] = 0;
			kvp.Value.myRecord[0] = 0;
			kvp.Value.myRank[1] = 0;
			kvp.Value.myRank[0] = 0;

			kvp.Value.TopRankName[1] = "-";
			kvp.Value.TopRankName[0] = "-";
			kvp.Value.TopRankRecord[1] = -1;
			kvp.Value.TopRankRecord[0] = -1;
			kvp.Value.TopRankTeamID[1] = -1;
			kvp.Value.TopRankTeamID[0] = -1;
				
		}

		m_WeeklyList.Clear();
	}
	public void ApplyData(int type,int key,long value,int rank,string teamName,int TeamID)
	{
		HallofFameData data = null;
		// An unknown key is ignored without error.
		m_Dic.TryGetValue(key,out data);
		if(data==null)
			return;

		// A TeamID of -1 marks the player's own record; any other value fills the top-rank slot.
		if(TeamID == -1)
		{
			data.myRecord[type] = value ;
			data.myRank[type] = rank;

		}else
		{
			data.TopRankRecord[type] = value;
			data.TopRankName[type] = teamName;
			data.TopRankTeamID[type] = TeamID;
		}
	}

	public void ApplyRankingPlayer(int weekly,int type,List<HallofFameRankingData> datalist)
	{

		Dictionary<int,List<HallofFameRankingData>> weeklydic = null;
		if(m_WeeklyList.TryGetValue(weekly,out weeklydic) == false)
		{
			weeklydic = new Dictionary<int, System.Collections.Generic.List<HallofFameRankingData>>();
			m_WeeklyList.Add(weekly,weeklydic);
		}

		// An existing list for this type is replaced. The caller's list object is stored as-is.
		if(weeklydic.TryGetValue(type,out _))
		{
			weeklydic.Remove(type);
		}
			
		weeklydic.Add(type,datalist);
	}

	public Dictionary<int,HallofFameData> GetData()
	{
		return m_Dic;
	}

	public HallofFameData GetData(int index)
	{
		// The dictionary indexer throws KeyNotFoundException for an unknown key.
		return m_Dic[index];
	}
	/// <summary>
	/// The position follows the dictionary's enumeration order; an index past the end returns null.
	/// </summary>
	public HallofFameData GetDataByAt(int index)
	{
		int curIndex = 0;
		foreach (KeyValuePair<int, HallofFameData> kvp in m_Dic)
		{
			if(index == curIndex)
				return kvp.Value;
			curIndex++;
		}
		
		return null;

	}
	public int GetDataIndex(HallofFameData data)
	{
		int index = 0;
		foreach (KeyValuePair<int, HallofFameData> kvp in m_Dic)
		{
			if(data == kvp.Value)
				return index;
			index++;
		}
		
		// A missing entry also returns 0, the same index as the first entry.
		return 0;
		
	}

	public List<HallofFameRankingData> GetWeeklyData(HallofFameManager.TYPE type,int weekly,int subtype)
	{
		// Total rankings are read from week -1, so they must have been stored by
		// ApplyRankingPlayer with weekly set to -1.
		if(type == HallofFameManager.TYPE.TOTAL)
			weekly = -1;
		Dictionary<int,List<HallofFameRankingData>> weeklydic = null;
		List<HallofFameRankingData> datalist = null;
		if(this.m_WeeklyList.TryGetValue(weekly,out weeklydic) )
		{
			if(weeklydic.TryGetValue(subtype,out datalist))
				return datalist;
		}

		return null;
	}

	/// <summary>
	/// Returns true when any achievement's group value at the groupType index equals nGroupValue.
	/// </summary>
	private bool CheckContainData(ELEMENT_ACHIEVEMENT_TYPE groupType, int nGroupValue, List<AchievementData> dataList)
	{
		for (int i = 0; i < dataList.Count; ++i)
			if (dataList[i].missionAchieveData.nMission_Group[(int)groupType] == nGroupValue)
				return true;

		return false;
	}
}
