/*
 * Stores weekly reward rows, each tying a type and an inclusive rank range to a reward amount, and
 * resolves a type and rank to that amount. Rows keep file order, and the first matching row wins.
 */
using System;
using System.Collections.Generic;

//==============================================================================
public class HOFWeeklyResultRewardData
{
	public int 		Type;
	public int 		MinRank;
	public int 		MaxRank;
	public int 		RewardItem;
	public int 		Reward;
}

//==============================================================================
public class HOFWeeklyResultRewardTBL : Singleton<HOFWeeklyResultRewardTBL>, ITable
{
	/// <summary>
	/// Public and in file order; entries appended here are searched by TryGetData just like loaded
	/// rows.
	/// </summary>
	public List<HOFWeeklyResultRewardData> lstData = new List<HOFWeeklyResultRewardData>();

	//------------------------------------------------------------------------------
	public override string ToString()
	{
		return string.Format("HOFWeeklyResultRewardTBL({0})", lstData.Count);
	}
	//------------------------------------------------------------------------------
	public bool Initialize()
	{
		return LoadData("TBL", "HOFWeeklyResultRewardTBL");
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
			HOFWeeklyResultRewardData data = new HOFWeeklyResultRewardData();
			int idx = 0;
			// Five columns: type, min rank, max rank, reward item, reward amount.
			data.Type 		= int.Parse(split[idx++]);
			data.MinRank 	= int.Parse(split[idx++]);
			data.MaxRank 	= int.Parse(split[idx++]);
			data.RewardItem = int.Parse(split[idx++]);
			data.Reward 	= int.Parse(split[idx++]);

			lstData.Add(data);
		}

		reader.Close();
		return true;
	}
	
	//------------------------------------------------------------------------------
	private bool TryGetData(int type, int rank, out HOFWeeklyResultRewardData data)
	{
		// Both rank bounds are inclusive. A row with MinRank 4 and MaxRank 10 matches ranks 4 and
		// 10 but not 11. When ranges overlap, the earlier row is returned.
		for(int i = 0; i < lstData.Count; i++)
		{
			if( type == lstData[i].Type && 
				rank >= lstData[i].MinRank &&
				rank <= lstData[i].MaxRank )
			{
				data = lstData[i];
				return true;
			}
		}
		data = null;
		return false;
	}
	
	//------------------------------------------------------------------------------
	public static int GetReward(int type, int rank)
	{
		HOFWeeklyResultRewardData data = null;
		// A missing row yields 0 with no log entry. Only Reward is returned; RewardItem is not
		// read here.
		if(false == Inst.TryGetData(type, rank, out data))
		{
				return 0;
		}
		return data.Reward;
	}
}
