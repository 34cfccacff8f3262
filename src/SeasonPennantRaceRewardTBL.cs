/*
 * Loads a rank-to-money reward table as a list kept in file order and looks up a reward by exact
 * team rank. Each row has two integer columns, teamRank then rewardMoney.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 페넌트레이스 보상 정보 데이터
/// </summary>
public class SeasonPennantRaceRewardData
{
	public int teamRank;
	public int rewardMoney;
}

/// <summary>
/// 페넌트레이스 보상 정보
/// </summary>
public class SeasonPennantRaceRewardTBL : Singleton<SeasonPennantRaceRewardTBL>, ITable
{
	List<SeasonPennantRaceRewardData> lstData;

	//===========================================================================
	public SeasonPennantRaceRewardTBL()
	{
		lstData = new List<SeasonPennantRaceRewardData>(10);
	}

	public string ToString()
	{
		return string.Format("SeasonPennantRaceRewardTBL({0})", lstData.Count);
	}

	//===========================================================================
	public bool Initialize()
	{
		return LoadData("TBL", "SeasonPennantRaceRewardTBL");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (reader.Open(path, file, false) == false)
		{
			return false;
		}

		string[] tables;
		while (reader.ReadLine(out tables))
		{
			SeasonPennantRaceRewardData data = new SeasonPennantRaceRewardData();

			int index = 0;

			data.teamRank = int.Parse(tables[index++]);
			data.rewardMoney = int.Parse(tables[index++]);

			// No key check happens on load, so duplicate ranks are kept rather than rejected.
			lstData.Add(data);
		}

		reader.Close();

		return true;
	}

	//===========================================================================
	private bool TryGetData(int rank, out SeasonPennantRaceRewardData data)
	{
		// Scans linearly in file order; if two rows share a teamRank, the earlier row always wins
		// and the later one is never returned.
		for (int i = 0; i < lstData.Count; i++)
		{
			if (lstData[i].teamRank == rank)
			{
				data = lstData[i];
				return true;
			}
		}

		data = null;
		return false;
	}

	/// <summary>
	/// Returns null, after logging an error, when no row has this rank, so callers must handle null
	/// before reading rewardMoney.
	/// </summary>
	public static SeasonPennantRaceRewardData GetData(int rank)
	{
		SeasonPennantRaceRewardData data = null;
		if (SeasonPennantRaceRewardTBL.Inst.TryGetData(rank, out data) == false)
		{
			Debug.LogErrorFormat("[TBL] {0} : rank({1}) reward is not exists!", SeasonPennantRaceRewardTBL.Inst.ToString(), rank);
		}

		return data;
	}
}
