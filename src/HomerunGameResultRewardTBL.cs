/*
 * Maps a game result point total to a reward item through inclusive point ranges read in file
 * order. The reward comes back as an ItemUnitEx built from the row's item id and value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//==============================================================================
public class HomerunGameResultRewardData
{
	public int pointMin;
	public int pointMax;
	public int rewardItem;
	public int rewardItem_Value;
}

//==============================================================================
public class HomerunGameResultRewardTBL : Singleton<HomerunGameResultRewardTBL>, ITable
{
	private List<HomerunGameResultRewardData> lstData;

	//------------------------------------------------------------------------------
	public HomerunGameResultRewardTBL()
	{
		lstData = new List<HomerunGameResultRewardData>();
	}
	public override string ToString()
	{
		return string.Format("HomerunGameResultRewardTBL({0})", lstData.Count);
	}
	//------------------------------------------------------------------------------
	public bool Initialize()
	{
		return LoadData("TBL", "HomerunGameResultRewardTBL");
	}
	//------------------------------------------------------------------------------
	public void Destroy()
	{
		lstData.Clear();
	}
	//------------------------------------------------------------------------------
	private bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (false == reader.Open(path, file, false)) return false;

		string[] split;
		while (reader.ReadLine(out split))
		{
			HomerunGameResultRewardData data = new HomerunGameResultRewardData();
			int idx = 0;
            // Four columns: min point, max point, reward item id, reward item value.
            data.pointMin = int.Parse(split[idx++]);
            data.pointMax = int.Parse(split[idx++]);
			data.rewardItem = int.Parse(split[idx++]);
			data.rewardItem_Value = int.Parse(split[idx++]);

            lstData.Add(data);
		}

		reader.Close();
		return true;
	}

	//------------------------------------------------------------------------------
	public static bool GetRewardItemData(int point, out ItemUnitEx itemData)
	{
		// Checks rows in file order and takes the first whose inclusive range holds the point.
		// With rows 0-999 and 1000-1999, a point of 1000 matches the second row.
		foreach (HomerunGameResultRewardData data in Inst.lstData)
		{
            if (data.pointMin <= point && data.pointMax >= point)
			{
				itemData = new ItemUnitEx(data.rewardItem, data.rewardItem_Value);
				return true;
			}
		}

		// No row matched, so the error is logged, itemData is set to null and false is returned.
		// Callers should check the result before using itemData.
		Debug.LogErrorFormat("[TBL] {0} : data( point:{1} ) is not exists!", Inst.ToString(), point);			
		itemData = null; 
		return false;
	}
}
