/*
 * Reads the team creation table into a list of TeamCreateData rows and exposes it through static
 * accessors on the singleton. After loading, the list is sorted by align, so GetDataList returns
 * rows in that order. GetData finds a row by teamNo with a linear scan and logs an error when
 * nothing matches.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeamCreateData
{
	public int teamNo;
	public int teamID;
	public int align;
	public int ItemUID;
	public int ItemValue;
	public string teamlogo;

	/// <summary>
	/// Sorts ascending by align. List.Sort is not stable, so rows with equal align can end up in
	/// any order.
	/// </summary>
	public static int Compare(TeamCreateData left, TeamCreateData right)
	{
		return left.align.CompareTo(right.align);
	}
}

public class TeamCreateListTBL : Singleton<TeamCreateListTBL>, ITable
{
	List<TeamCreateData> lstData;

	public TeamCreateListTBL()
	{
		lstData = new List<TeamCreateData>();
	}

	public override string ToString()
	{
		return string.Format("TeamCreateListTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "TeamCreateListTBL");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (false == reader.Open(path, file, false))
			return false;

		string[] szTexts;
		// Each row needs six columns: teamNo, teamID, align, ItemUID, ItemValue and the logo name.
		while (reader.ReadLine(out szTexts))
		{
			TeamCreateData data = new TeamCreateData();

			int iter = 0;
			data.teamNo = int.Parse(szTexts[iter++]);
			data.teamID = int.Parse(szTexts[iter++]);
			data.align = int.Parse(szTexts[iter++]);
			data.ItemUID = int.Parse(szTexts[iter++]);
			data.ItemValue = int.Parse(szTexts[iter++]);
			data.teamlogo = szTexts[iter++];

			lstData.Add(data);
		}

		lstData.Sort(TeamCreateData.Compare);

		reader.Close();

		return true;
	}

	bool TryGetData(int teamNo, out TeamCreateData data)
	{
		for (int i = 0; i < lstData.Count; ++i)
		{
			if (teamNo == lstData[i].teamNo)
			{
				data = lstData[i];
				return true;
			}
		}

		data = null;
		return false;
	}

	static public List<TeamCreateData> GetDataList()
	{
		// Returns the table's own list, so any change the caller makes is seen by every later
		// lookup.
		return Inst.lstData;
	}

	/// <summary>
	/// On a miss the error is logged and null is returned, so callers must check the result.
	/// </summary>
	static public TeamCreateData GetData(int teamNo)
	{
		TeamCreateData data = null;
		if (false == Inst.TryGetData(teamNo, out data))
			Debug.LogErrorFormat("[TBL] {0} : team({1}) is not exists!", Inst, teamNo);

		return data;
	}
}
