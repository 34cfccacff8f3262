/*
 * Reads season mission rows into a dictionary keyed by uID and serves either single missions by id
 * or the whole dictionary. Each row has nine integer columns, with the seventh and eighth combined
 * into the reward ItemUnit.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 시즌 미션 정보
/// </summary>
public class SeasonMissionData
{
	public int uID;
	public int group;
	public int target;
	public int record;
	public int order;
	public int goals;
	public ItemUnit reward;
	public int stringID;
}

/// <summary>
/// 시즌 미션 정보
/// </summary>
public class SeasonMissionTBL : Singleton<SeasonMissionTBL>, ITable
{
	Dictionary<int, SeasonMissionData> dicData;

	//===========================================================================
	public SeasonMissionTBL()
	{
		dicData = new Dictionary<int, SeasonMissionData>();
	}

	public string ToString()
	{
		return string.Format("SeasonMissionTBL({0})", dicData.Count);
	}

	//===========================================================================
	public bool Initialize()
	{
		return LoadData("TBL", "SeasonMissionTBL");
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
			SeasonMissionData data = new SeasonMissionData();

			int index = 0;

			data.uID = int.Parse(tables[index++]);
			data.group = int.Parse(tables[index++]);
			data.target = int.Parse(tables[index++]);
			data.record = int.Parse(tables[index++]);
			data.order = int.Parse(tables[index++]);
			data.goals = int.Parse(tables[index++]);
			int gift_item = int.Parse(tables[index++]);
			int gift_value = int.Parse(tables[index++]);
			data.reward = new ItemUnit(gift_item, gift_value);
			data.stringID = int.Parse(tables[index++]);
			
			// Dictionary.Add throws on a repeated uID, so each uID must appear only once in the
			// table. An exception here leaves the rows read so far in the dictionary.
			dicData.Add(data.uID, data);
		}

		reader.Close();

		return true;
	}

	//===========================================================================
	public static SeasonMissionData GetData(int uID)
	{
		SeasonMissionData data = null;
		if (SeasonMissionTBL.Inst.dicData.TryGetValue(uID, out data) == false)
		{
			Debug.LogErrorFormat("[TBL] {0} : mission({1}) is not exists!", SeasonMissionTBL.Inst.ToString(), uID);
		}

		return data;
	}

	/// <summary>
	/// Returns the stored dictionary itself rather than a copy, so callers iterating it must not
	/// add or remove entries.
	/// </summary>
	public static Dictionary<int, SeasonMissionData> GetDataList()
	{
		return Singleton<SeasonMissionTBL>.Inst.dicData;
	}
}
