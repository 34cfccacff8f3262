/*
 * Loads, for each team, the three featured batters and three featured pitchers, keyed by team
 * number. Each player carries an ID, enchant level, height, weight, entry year and school name.
 * Height and weight are kept as text. GetData returns a team's record, or logs an error and
 * returns null.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeamCreatePlayerMainData
{
	/// <summary>
	/// Sets the size of both player arrays and the number of player groups LoadData reads per row.
	/// </summary>
	static public readonly byte btMainPlayerCount = 3;
	public class TeamCreateMainPlayer
	{
		public int playerID;
		public byte enchant;
		public string heigth;
		public string weight;
		public int enterYear;
		public string schoolName;
	}

	public int teamNo;

	public TeamCreateMainPlayer[] mainPlayerBatter = new TeamCreateMainPlayer[btMainPlayerCount];
	public TeamCreateMainPlayer[] mainPlayerPitcher = new TeamCreateMainPlayer[btMainPlayerCount];
}

public class TeamCreatePlayerMainTBL : Singleton<TeamCreatePlayerMainTBL>, ITable
{
	Dictionary<int, TeamCreatePlayerMainData> dicData;

	public TeamCreatePlayerMainTBL()
	{
		dicData = new Dictionary<int, TeamCreatePlayerMainData>();
	}

	public override string ToString()
	{
		return string.Format("TeamCreatePlayerMainTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "TeamCreatePlayerMainTBL");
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
		// A row holds teamNo, then 3 batters, then 3 pitchers, at six columns each, for 1 + 36 =
		// 37 columns in that exact order. Enchant is parsed as a byte, so a value outside 0 to 255
		// throws OverflowException. A repeated teamNo makes Dictionary.Add throw.
		while (reader.ReadLine(out szTexts))
		{
			TeamCreatePlayerMainData data = new TeamCreatePlayerMainData();

			int iter = 0;
			data.teamNo = int.Parse(szTexts[iter++]);

			for (int i = 0; i < TeamCreatePlayerMainData.btMainPlayerCount; ++i)
			{
				data.mainPlayerBatter[i] = new TeamCreatePlayerMainData.TeamCreateMainPlayer();
				data.mainPlayerBatter[i].playerID = int.Parse(szTexts[iter++]);
				data.mainPlayerBatter[i].enchant = byte.Parse(szTexts[iter++]);
				data.mainPlayerBatter[i].heigth = szTexts[iter++];
				data.mainPlayerBatter[i].weight = szTexts[iter++];
				data.mainPlayerBatter[i].enterYear = int.Parse(szTexts[iter++]);
				data.mainPlayerBatter[i].schoolName = szTexts[iter++];
			}

			for (int i = 0; i < TeamCreatePlayerMainData.btMainPlayerCount; ++i)
			{
				data.mainPlayerPitcher[i] = new TeamCreatePlayerMainData.TeamCreateMainPlayer();
				data.mainPlayerPitcher[i].playerID = int.Parse(szTexts[iter++]);
				data.mainPlayerPitcher[i].enchant = byte.Parse(szTexts[iter++]);
				data.mainPlayerPitcher[i].heigth = szTexts[iter++];
				data.mainPlayerPitcher[i].weight = szTexts[iter++];
				data.mainPlayerPitcher[i].enterYear = int.Parse(szTexts[iter++]);
				data.mainPlayerPitcher[i].schoolName = szTexts[iter++];
			}

			dicData.Add(data.teamNo, data);
		}

		reader.Close();

		return true;
	}

	static public TeamCreatePlayerMainData GetData(int teamNo)
	{
		TeamCreatePlayerMainData data = null;
		if (false == Inst.dicData.TryGetValue(teamNo, out data))
			Debug.LogErrorFormat("[TBL] {0} : team({1}) is not exists!", Inst, teamNo);

		return data;
	}
}
