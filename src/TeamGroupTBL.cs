/*
 * Loads team group rows from TBL/TeamGroupTBL into a dictionary keyed by group number and into a
 * list in file order. It also gathers each distinct positive league ID in the order first seen.
 * Static methods on the shared singleton look groups up by number, filter them by league or
 * stadium, or return the collections themselves. Those getters hand out the live collections, so a
 * caller's changes are seen by every later reader until Destroy clears them.
 */
using System.Collections.Generic;
using UnityEngine;

public class TeamGroupData
{
	public int			teamGroupNo;
	public int			teamNameFullNo;
	public int			teamNameShortNo;
	public int			commonNameFullNo;
	public int			commonNameShortNo;
	public int			teamMainColorId;
	public int			teamSubColorId;
	public int			teamSymbolColorId;
	public bool			teamChageable;
	public bool			teamIsWithDH;	//!< DH사용여부
	public int			teamLeague;
	public int			teamDivision;
	public int			teamStadium;
};

public class TeamGroupTBL : Singleton<TeamGroupTBL>, ITable
{
	private Dictionary<int, TeamGroupData>	dicData;
	/// <summary>
	/// Holds the same rows as dicData, in file order; the league and stadium searches scan this
	/// list.
	/// </summary>
	private List<TeamGroupData>	lstData;
	private List<int> lstLeagueIDs;

	public TeamGroupTBL ()
	{
		dicData = new Dictionary<int, TeamGroupData> (RosterConst.TEAM_GROUP_NUM);	// 36 team
		lstData = new List<TeamGroupData> (RosterConst.TEAM_GROUP_NUM);
		lstLeagueIDs = new List<int>(2);
	}

	public string ToString ()
	{
		return string.Format ("TeamGroupTBL({0},{1})", dicData.Count, lstLeagueIDs.Count);
	}

	#region ITable implementation
	public bool Initialize ()
	{
		return LoadData ("TBL", "TeamGroupTBL");
	}

	public void Destroy ()
	{
		dicData.Clear ();
		lstData.Clear ();
		lstLeagueIDs.Clear();
	}
	#endregion

	private bool LoadData (string path, string file)
	{
		TableReader reader = new TableReader ();
		if (!reader.Open (path, file))
			return false;

		string[] strs;
		while (reader.ReadLine (out strs))
		{
			TeamGroupData data = new TeamGroupData ();
			int index = 0;

			data.teamGroupNo = int.Parse (strs [index++]);
			data.teamNameFullNo = int.Parse (strs [index++]);
			data.teamNameShortNo = int.Parse (strs [index++]);
			data.commonNameFullNo = int.Parse (strs [index++]);
			data.commonNameShortNo = int.Parse (strs [index++]);
			data.teamMainColorId = int.Parse (strs [index++]);
			data.teamSubColorId = int.Parse (strs [index++]);
			data.teamSymbolColorId = int.Parse (strs [index++]);
			// Only 1 reads as true; 0, 2 or any other number is false.
			data.teamChageable = int.Parse (strs [index++]) == 1 ? true : false;
			data.teamIsWithDH = int.Parse (strs [index++]) == 1 ? true : false;
			data.teamLeague = int.Parse (strs [index++]);
			data.teamDivision = int.Parse (strs [index++]);
			data.teamStadium = int.Parse (strs [index++]);
			
			AddData (data);
		}

		reader.Close ();

		return true;
	}

	/// <summary>
	/// Adds the row to both collections, then records its league. Leagues of 0 or less are skipped
	/// and repeats return early, so rows with leagues 1, 2, 1 leave [1, 2]. A repeated group number
	/// throws in dicData.Add before the list is touched.
	/// </summary>
	private void AddData(TeamGroupData data)
	{
		dicData.Add (data.teamGroupNo, data);
		lstData.Add (data);

		if(data.teamLeague > 0)
		{
			for(int i=0; i<lstLeagueIDs.Count; ++i)
			{
				if(lstLeagueIDs[i] == data.teamLeague)
					return;
			}

			lstLeagueIDs.Add(data.teamLeague);
		}			
	}

	// 팀그룹 정보 얻기
	public static TeamGroupData GetData (int teamNo)
	{
		// Numbers outside 1 to 97 return null without logging; an in-range number with no row logs
		// an error and returns null.
		if (0 >= teamNo || 98 <= teamNo)
			return null;

		TeamGroupData data = null;
		if (!Singleton<TeamGroupTBL>.Inst.dicData.TryGetValue (teamNo, out data))
		{
			Debug.LogErrorFormat ("[TBL] {0} : team({1}) is not exists!", Singleton<TeamGroupTBL>.Inst.ToString(), teamNo);
		}

		return data;
	}

	// league에 해당하는 팀리스트 얻기
	public static List<TeamGroupData> GetTeamListByLeague(int league)
	{
		// Only leagues 1 and 2 pass. Any other value returns null, while a valid league with no
		// teams returns an empty list.
		if( 1 > league || 3 <= league)
			return null;

		List<TeamGroupData> data = new List<TeamGroupData>();

		foreach(TeamGroupData item in Singleton<TeamGroupTBL>.Inst.lstData)
		{
			if(item.teamLeague == league)
				data.Add(item);
		}
		
		return data;
	}

	public static TeamGroupData GetTeamGroupByStadiumID(int stadiumID)
	{
		foreach(TeamGroupData item in Singleton<TeamGroupTBL>.Inst.lstData)
		{
			if(item.teamStadium == stadiumID)
				return item;
		}
		return null;
	}

	// 팀그룹 정보 리턴
	public static Dictionary<int, TeamGroupData> GetData ()
	{
		return Singleton<TeamGroupTBL>.Inst.dicData;
	}

	public static List<TeamGroupData> GetListData()
	{
		return Singleton<TeamGroupTBL>.Inst.lstData;
	}

	public static List<int> GetLeagueIDs()
	{
		return Singleton<TeamGroupTBL>.Inst.lstLeagueIDs;
	}
}
