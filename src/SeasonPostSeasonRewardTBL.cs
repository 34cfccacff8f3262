/*
 * Loads post-season reward rows, each a money amount plus up to three items, into a dictionary
 * keyed by result and difficult combined through MakeCode. SeasonPostSeasonRewardData offers a
 * count of valid items and two index-checked accessors. GetData returns one row, or null with a
 * logged warning.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 한국시리즈 보상 정보
/// </summary>
public class SeasonPostSeasonRewardData
{
	public enum Value
	{
		Max = 3,
	}

	public int result;
	public int difficult;
	public int rewardMoney;
	public ItemUnit[] rewardItems = new ItemUnit[(int)Value.Max];

	//===========================================================================
	public int GetRewardCount()
	{
		int cnt = 0;
		for (int i = 0; i < rewardItems.Length; i++)
		{
			if (rewardItems[i].isValid)
			{
				cnt++;
			}
		}

		return cnt;
	}

	public ItemUnit GetRewardItem(int index)
	{
		if (0 <= index && index < rewardItems.Length)
		{
			return rewardItems[index];
		}

		return new ItemUnit();
	}

	/// <summary>
	/// Checks index against Value.Max instead of the array length. Returns false both for an
	/// out-of-range index and for an in-range slot holding an invalid item.
	/// </summary>
	public bool GetRewardItem(int index, out ItemUnit reward)
	{
		reward = new ItemUnit();

		if (0 <= index && index < (int)Value.Max)
		{
			reward = rewardItems[index];
		}

		return reward.isValid;
	}
}

/// <summary>
/// 한국시리즈 보상 정보
/// </summary>
public class SeasonPostSeasonRewardTBL : Singleton<SeasonPostSeasonRewardTBL>, ITable
{
	Dictionary<int, SeasonPostSeasonRewardData> dicData;

	//===========================================================================
	public SeasonPostSeasonRewardTBL()
	{
		dicData = new Dictionary<int, SeasonPostSeasonRewardData>();
	}

	public string ToString()
	{
		return string.Format("SeasonPostSeasonRewardTBL({0})", dicData.Count);
	}

	//===========================================================================
	public bool Initialize()
	{
		return LoadData("TBL", "SeasonPostSeasonRewardTBL");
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

		string[] tables;
		while (reader.ReadLine(out tables))
		{
			SeasonPostSeasonRewardData data = new SeasonPostSeasonRewardData();

			int index = 0;

			data.result = int.Parse(tables[index++]);
			data.difficult = int.Parse(tables[index++]);
			data.rewardMoney = int.Parse(tables[index++]);

			// Each row carries exactly three giftID/giftValue pairs after its first three columns,
			// nine columns in all.
			for (int i = 0; i < (int)SeasonPostSeasonRewardData.Value.Max; i++)
			{
				int giftID = int.Parse(tables[index++]);
				int giftValue = int.Parse(tables[index++]);
				data.rewardItems[i] = new ItemUnit(giftID, giftValue);
			}

			dicData.Add(MakeCode(data.result, data.difficult), data);
		}

		reader.Close();

		return true;
	}

	//===========================================================================
	private static int MakeCode(int result, int difficult)
	{
		// Packs both values into one int; for example, result 2 with difficult 3 gives 20003. A
		// difficult of 10000 or more would overlap the next result's codes.
		return (result * 10000) + difficult;
	}

	public static SeasonPostSeasonRewardData GetData(int result, int difficult)
	{
		SeasonPostSeasonRewardData data = null;
		if (SeasonPostSeasonRewardTBL.Inst.dicData.TryGetValue(SeasonPostSeasonRewardTBL.MakeCode(result, difficult), out data) == false)
		{
			Debug.LogWarningFormat("[TBL] {0} : reward({1},{2}) is not exists!", SeasonPostSeasonRewardTBL.Inst.ToString(), result, difficult);
		}

		return data;
	}
}
