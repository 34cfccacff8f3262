/*
 * Holds per-difficult reward entries keyed by a result value and looks one up for a given round.
 * LoadData groups rows into SeasonHomerunResultRewards by difficult, reusing the last group while
 * rows share a difficult, then sorts each group by result. GetRoundReward scans for an exact
 * result match, so the sort decides only which entry wins when two share a result.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 홈런왕 토너먼트 결과 문구, 보상 정보
/// </summary>
public class SeasonHomerunResultRewards
{
	public int difficult { get; private set; }
	public List<RewardInfo> rewards { get; private set; }

	//===========================================================================
	public SeasonHomerunResultRewards(int difficult)
	{
		this.difficult = difficult;
		this.rewards = new List<RewardInfo>(3);
	}

	public void Sort()
	{
		this.rewards.Sort(RewardInfo.Compare);
	}

	/// <summary>
	/// Returns the first entry whose result equals round. When none matches, a default-constructed
	/// ItemUnit comes back instead of null, so callers test the item itself, for example through
	/// isValid.
	/// </summary>
	public ItemUnit GetRoundReward(int round)
	{
		for (int i = 0; i < rewards.Count; i++)
		{
			if (round == rewards[i].result)
			{
				return new ItemUnit(rewards[i].itemID, rewards[i].itemValue);
			}
		}

		return new ItemUnit();
	}

	public ItemUnit GetWinnerReward()
	{
		return GetRoundReward(3);	// 토너먼트에서 우승하는 경우
	}

	//===========================================================================
	public class RewardInfo
	{
		/// <summary>
		/// Compared for equality against the round passed to GetRoundReward, and used as the sort
		/// key by Sort.
		/// </summary>
		public int result;
		public int itemID;
		public int itemValue;

		//===========================================================================
		public static int Compare(RewardInfo left, RewardInfo right)
		{
			if (left.result > right.result)
			{
				return 1;
			}
			else if (left.result < right.result)
			{
				return -1;
			}

			return 0;
		}
	}
}

/// <summary>
/// 홈런왕 토너먼트 결과 문구, 보상 정보
/// </summary>
public class SeasonHomerunResultRewardTBL : Singleton<SeasonHomerunResultRewardTBL>, ITable
{
	Dictionary<int, SeasonHomerunResultRewards> dicData;

	//===========================================================================
	public SeasonHomerunResultRewardTBL()
	{
		dicData = new Dictionary<int, SeasonHomerunResultRewards>();
	}

	public string ToString()
	{
		return string.Format("SeasonHomerunResultRewardTBL({0})", dicData.Count);
	}

	//===========================================================================
	public bool Initialize()
	{
		return LoadData("TBL", "SeasonHomerunResultRewardTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (reader.Open(path, file, false) == false)
		{
			return false;
		}

		// Carries the last group used across rows, so only a change of difficult triggers a
		// dictionary lookup or a new group.
		SeasonHomerunResultRewards cache = null;

		string[] tables;
		while (reader.ReadLine(out tables))
		{
			SeasonHomerunResultRewards.RewardInfo data = new SeasonHomerunResultRewards.RewardInfo();

			int index = 0;

			// Each row is four integer columns: difficult, result, itemID and itemValue. A
			// non-numeric or missing column makes int.Parse or the array index throw out of
			// LoadData.
			int difficult = int.Parse(tables[index++]);
			data.result = int.Parse(tables[index++]);
			data.itemID = int.Parse(tables[index++]);
			data.itemValue = int.Parse(tables[index++]);

			AddData(difficult, data, ref cache);
		}
		
		SortData();

		reader.Close();

		return true;
	}

	//===========================================================================
	private void AddData(int difficult, SeasonHomerunResultRewards.RewardInfo info, ref SeasonHomerunResultRewards data)
	{
		if (data == null || data.difficult != difficult)
		{
			if (dicData.TryGetValue(difficult, out data) == false)
			{
				dicData.Add(difficult, data = new SeasonHomerunResultRewards(difficult));
			}
		}

		if (data != null)
		{
			data.rewards.Add(info);
		}
	}

	private void SortData()
	{
		foreach (KeyValuePair<int, SeasonHomerunResultRewards> pair in dicData)
		{
			pair.Value.Sort();
		}
	}

	/// <summary>
	/// Returns null, after logging an error, when no row had this difficult.
	/// </summary>
	public static SeasonHomerunResultRewards GetData(int difficult)
	{
		SeasonHomerunResultRewards data = null;
		if (SeasonHomerunResultRewardTBL.Inst.dicData.TryGetValue(difficult, out data) == false)
		{
			Debug.LogErrorFormat("[TBL] {0} : level({1}) is not exists!", SeasonHomerunResultRewardTBL.Inst.ToString(), difficult);
		}

		return data;
	}
}
