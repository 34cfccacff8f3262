/*
 * Stores weekly ranking reward rows, each with an inclusive rank range, a money reward and two
 * item rewards. It finds the row for a rank or hands out the whole list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//==============================================================================
public class HomerunWeeklyResultRewardData
{
	public int rankingMIN;
	public int rankingMAX;
	public int rewardMoney;
	public int rewardItem;
	public int rewardItem_Value;
    public int rewardItem2;
    public int rewardItem2_Value;
}

//==============================================================================
public class HomerunWeeklyResultRewardTBL : Singleton<HomerunWeeklyResultRewardTBL>, ITable
{
	private List<HomerunWeeklyResultRewardData> lstData;

	//------------------------------------------------------------------------------
	public HomerunWeeklyResultRewardTBL()
	{
		lstData = new List<HomerunWeeklyResultRewardData>();
	}
	public override string ToString()
	{
		return string.Format("HomerunWeeklyResultRewardTBL({0})", lstData.Count);
	}
	//------------------------------------------------------------------------------
	public bool Initialize()
	{
		return LoadData("TBL", "HomerunWeeklyResultRewardTBL");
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
			HomerunWeeklyResultRewardData data = new HomerunWeeklyResultRewardData();
			int idx = 0;
			// Seven columns: rank min, rank max, money, first item id and value, second item id
			// and value.
			data.rankingMIN 		= int.Parse(split[idx++]);
			data.rankingMAX 		= int.Parse(split[idx++]);
			data.rewardMoney 		= int.Parse(split[idx++]);
			data.rewardItem 		= int.Parse(split[idx++]);
			data.rewardItem_Value 	= int.Parse(split[idx++]);
            data.rewardItem2 		= int.Parse(split[idx++]);
            data.rewardItem2_Value  = int.Parse(split[idx++]);

			lstData.Add(data);
		}

		reader.Close();
		return true;
	}

	//------------------------------------------------------------------------------
	public static HomerunWeeklyResultRewardData GetRewardItemData(int rank)
	{
		// Returns the first row in file order whose inclusive range holds the rank; with rows 1-1
		// and 2-10, rank 2 gets the second row. If nothing matches, an error is logged and null is
		// returned.
		foreach (HomerunWeeklyResultRewardData data in Inst.lstData)
		{
			if(data.rankingMIN <= rank && data.rankingMAX >= rank)
			{
				return data;
			}
		}

		Debug.LogErrorFormat("[TBL] {0} : data( rank:{1} ) is not exists!", Inst.ToString(), rank);			
		return null;
	}

	//------------------------------------------------------------------------------
	public static List<HomerunWeeklyResultRewardData> GetRewardItemDataList()
	{
		// Returns the table's own list rather than a copy, so callers see rows in file order and
		// any change they make affects later lookups.
		return Inst.lstData;
	}
}
