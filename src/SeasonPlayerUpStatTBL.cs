/*
 * Loads per-difficulty, per-player stat increases into a dictionary keyed by the Key struct and
 * returns the entry for one difficulty and player. Each row holds difficulty, playerID and level,
 * followed by one byte column per PlayerAddStat value below Max.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 시즌 선수 능력 상승치
/// </summary>
public class SeasonPlayerUpStatData
{
	public struct Key	// 새로운 Key 클래스를 Dictionary에서 사용하는 경우 GC가 발생하므로 대체
	{
		public int difficult;
		public int playerID;

		public Key(int diff, int playerID)
		{
			this.difficult = diff;
			this.playerID = playerID;
		}
	}
	/// <summary>
	/// Key has no Equals or GetHashCode override, so dictionary lookups use the default struct
	/// equality over both fields. Two Keys match only when difficult and playerID are both equal.
	/// </summary>
	public Key key;

	public int level;
	public byte[] stats;

	//===========================================================================
	public SeasonPlayerUpStatData(int diff, int playerID)
	{
		this.key = new Key(diff, playerID);

		this.stats = new byte[(int)PlayerAddStat.Max];
	}
}

/// <summary>
/// 시즌 선수 능력 상승치
/// </summary>
public class SeasonPlayerUpStatTBL : Singleton<SeasonPlayerUpStatTBL>, ITable
{
	Dictionary<SeasonPlayerUpStatData.Key, SeasonPlayerUpStatData> dicData;

	//===========================================================================
	public SeasonPlayerUpStatTBL()
	{
		dicData = new Dictionary<SeasonPlayerUpStatData.Key, SeasonPlayerUpStatData>();
	}

	public string ToString()
	{
		return string.Format("SeasonPlayerUpStatTBL({0})", dicData.Count);
	}

	//===========================================================================
	public bool Initialize()
	{
		return LoadData("TBL", "SeasonPlayerUpStatTBL");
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

			int diff = int.Parse(tables[index++]);
			int playerID = int.Parse(tables[index++]);
			SeasonPlayerUpStatData data = new SeasonPlayerUpStatData(diff, playerID);
			data.level = int.Parse(tables[index++]);

			for (int i = 0; i < (int)PlayerAddStat.Max; i++)
			{
				// byte.Parse throws for a value outside 0–255 or a missing column, so each stat
				// column must fit in one byte.
				data.stats[i] = byte.Parse(tables[index++]);
			}

			dicData.Add(data.key, data);
		}

		reader.Close();
		
		return true;
	}
	
	//===========================================================================
	public static SeasonPlayerUpStatData GetData(int diff, int playerID)
	{
		SeasonPlayerUpStatData data = null;
		SeasonPlayerUpStatTBL.Inst.dicData.TryGetValue(new SeasonPlayerUpStatData.Key(diff, playerID), out data);

		return data;
	}
}
