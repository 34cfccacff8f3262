/*
 * Loads player reward rows, each holding gold and one item, into a dictionary whose key packs an
 * award type and a ranking into a single int. MakeKey is public so callers can build the same key.
 * GetData uses it to look up one reward, or returns null with a logged error.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 개인 보상 정보
/// </summary>
public class SeasonPlayerRewardData
{
	public int gold;
	public ItemUnit item;
}

/// <summary>
/// 개인 보상 정보
/// </summary>
public class SeasonPlayerRewardTBL : Singleton<SeasonPlayerRewardTBL>, ITable
{
	Dictionary<int, SeasonPlayerRewardData> dicData;

	//===========================================================================
	public SeasonPlayerRewardTBL()
	{
		dicData = new Dictionary<int, SeasonPlayerRewardData>(90);
	}

	public string ToString()
	{
		return string.Format("SeasonPlayerRewardTBL({0})", dicData.Count);
	}

	//===========================================================================
	public bool Initialize()
	{
		return LoadData("TBL", "SeasonPlayerRewardTBL");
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
			int index = 0;

			int type = int.Parse(tables[index++]);
			int ranking = int.Parse(tables[index++]);
			int gold = int.Parse(tables[index++]);
			int giftID = int.Parse(tables[index++]);
			int giftValue = int.Parse(tables[index++]);

			SeasonPlayerRewardData data = new SeasonPlayerRewardData();
			data.gold = gold;
			data.item = new ItemUnit(giftID, giftValue);
			// Add throws if two rows produce the same packed key.
			dicData.Add(MakeKey((Season.PlayerAwardType)type, ranking), data);
		}

		reader.Close();

		return true;
	}

	//===========================================================================
	public static int MakeKey(Season.PlayerAwardType type, int ranking)
	{
		// The type goes in the upper 16 bits and the ranking in the lower 16; for example, type 2
		// with ranking 5 gives 131072 | 5 = 131077. A ranking outside 0–65535 spills into the type
		// bits and can match another type's key.
		int key = ((int)type << 16) | ranking;
		return key;
	}

	//===========================================================================
	public static SeasonPlayerRewardData GetData(Season.PlayerAwardType type, int ranking)
	{
		SeasonPlayerRewardData data = null;
		if (SeasonPlayerRewardTBL.Inst.dicData.TryGetValue(SeasonPlayerRewardTBL.MakeKey(type, ranking), out data) == false)
		{
			Debug.LogErrorFormat("[TBL] {0} : reward({1},{2}) is not exists!", SeasonPlayerRewardTBL.Inst.ToString(), type, ranking);
		}

		return data;
	}
}
