/*
 * Groups default player rows by team number. Each team maps to the list of its players, with
 * batting order and position for lineups with and without a designated hitter. LoadData parses
 * each row, and AddItem appends it to its team's list, creating the list on first use.
 * GetTeamNationData returns a team's whole list, and GetRandomPlayer draws one batter and one
 * pitcher from it.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeamCreatePlayerData
{
	public int teamNo;
	public int playeruID;
	public int withDHBattingOrder;
	public int withDHPosition;
	public int withoutDHBattingOrder;
	public int withoutDHPosition;
}

public class TeamCreatePlayerDefaultTBL : Singleton<TeamCreatePlayerDefaultTBL>, ITable
{
	Dictionary<int, List<TeamCreatePlayerData>> dicData;

	public TeamCreatePlayerDefaultTBL()
	{
		dicData = new Dictionary<int, List<TeamCreatePlayerData>>();
	}

	public override string ToString()
	{
		return string.Format("TeamCreatePlayerDefaultTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "TeamCreatePlayerDefaultTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (false == reader.Open(path, file, false))
			return false;

		string[] szTexts;
		while (reader.ReadLine(out szTexts))
		{
			TeamCreatePlayerData data = new TeamCreatePlayerData();

			int iter = 0;
			data.teamNo = int.Parse(szTexts[iter++]);
			data.playeruID = int.Parse(szTexts[iter++]);
			data.withDHBattingOrder = int.Parse(szTexts[iter++]);
			data.withDHPosition = int.Parse(szTexts[iter++]);
			data.withoutDHBattingOrder = int.Parse(szTexts[iter++]);
			data.withoutDHPosition = int.Parse(szTexts[iter++]);

			AddItem(data.teamNo, data);
		}

		reader.Close();

		return true;
	}

	/// <summary>
	/// Rows keep file order within a team, and a team's list always holds at least one row once
	/// created.
	/// </summary>
	void AddItem(int key, TeamCreatePlayerData data)
	{
		List<TeamCreatePlayerData> currData = null;
		if (dicData.TryGetValue(key, out currData))
		{
			currData.Add(data);
		}
		else
		{
			currData = new List<TeamCreatePlayerData>();
			currData.Add(data);

			dicData.Add(key, currData);
		}
	}

	static public List<TeamCreatePlayerData> GetTeamNationData(int groupID)
	{
		List<TeamCreatePlayerData> data = null;
		if (false == Inst.dicData.TryGetValue(groupID, out data))
			Debug.LogErrorFormat("[TBL] {0} : teamNo({1}) is not exists!", Inst, groupID);

		return data;
	}

	/// <summary>
	/// Makes at most 20 random draws. A row whose withDHPosition is below 10 fills the batter slot,
	/// and any other row fills the pitcher slot; each slot keeps its first hit. Example: draws
	/// landing on positions 3, 5 and 11 take the batter from the first draw and the pitcher from
	/// the third, then the loop stops. If one side never comes up in 20 draws, its out value stays
	/// 0, the same as for an unknown team.
	/// </summary>
	static public void GetRandomPlayer(int groupID, out int BatterUID, out int PitcherUID)
	{
		BatterUID = 0;
		PitcherUID = 0;

		List<TeamCreatePlayerData> data = null;
		if (false == Inst.dicData.TryGetValue(groupID, out data))
		{
			Debug.LogErrorFormat("[TBL] {0} : teamNo({1}) is not exists!", Inst, groupID);
			return;
		}
		else
		{
			for (int i = 0; i < 20; ++i)
			{
				int rand = Random.Range(0, data.Count);
				if (data[rand].withDHPosition < 10)
				{
					if (BatterUID == 0)
						BatterUID = data[rand].playeruID;
				}
				else
				{
					if (PitcherUID == 0)
						PitcherUID = data[rand].playeruID;
				}

				if (BatterUID > 0 && PitcherUID > 0)
					break;
			}
		}
	}
}
