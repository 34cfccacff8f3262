/*
 * Groups reward steps by the difficult value of each row and lets a caller collect every step
 * whose threshold a count has reached. LoadData fills a dictionary of SeasonHomerunNumberRewards
 * keyed by difficult, then sorts each group's steps by number in ascending order. GetRewards
 * depends on that order to stop at the first step out of reach. GetData returns the group for one
 * difficult, or null with a logged error.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 홈런왕 토너먼트 조건 완성시 보상 정보
/// </summary>
public class SeasonHomerunNumberRewards
{
	public int difficult { get; private set; }
	public List<RewardStep> rewards { get; private set; }

	//===========================================================================
	public SeasonHomerunNumberRewards(int difficult)
	{
		this.difficult = difficult;
		this.rewards = new List<RewardStep>(8);
	}

	public void Sort()
	{
		this.rewards.Sort(RewardStep.Compare);
	}

	/// <summary>
	/// Walks the steps in ascending number order and adds each one whose number is at most count;
	/// for example, steps 3, 5 and 10 with count 6 add the first two and stop at 10. The result
	/// counts any items already in a passed-in list, so a non-empty input list yields true even
	/// when no step is reached.
	/// </summary>
	public bool GetRewards(int count, ref List<ItemUnit> items)
	{
		if (items == null)
		{
			items = new List<ItemUnit>(this.rewards.Count);
		}

		foreach (RewardStep iter in this.rewards)
		{
			if (count < iter.number)
			{
				break;
			}

			items.Add(new ItemUnit(iter.itemID, iter.itemValue));
		}

		return (0 < items.Count);
	}

	//===========================================================================
	public class RewardStep
	{
		public int number;
		public int itemID;
		public int itemValue;

		//===========================================================================
		public static int Compare(RewardStep left, RewardStep right)
		{
			if (left.number > right.number)
			{
				return 1;
			}
			else if (left.number < right.number)
			{
				return -1;
			}

			return 0;
		}
	}
}

/// <summary>
/// 홈런왕 토너먼트 조건 완성시 보상 정보
/// </summary>
public class SeasonHomerunNumberRewardTBL : Singleton<SeasonHomerunNumberRewardTBL>, ITable
{
	Dictionary<int, SeasonHomerunNumberRewards> dicData;

	//===========================================================================
	public SeasonHomerunNumberRewardTBL()
	{
		dicData = new Dictionary<int, SeasonHomerunNumberRewards>();
	}

	public string ToString()
	{
		return string.Format("SeasonHomerunNumberRewardTBL({0})", dicData.Count);
	}

	//===========================================================================
	public bool Initialize()
	{
		return LoadData("TBL", "SeasonHomerunNumberRewardTBL");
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

		// Holds the group the previous row went into, so consecutive rows with the same difficult
		// skip the dictionary lookup. Rows of one difficult that are not adjacent still merge
		// through TryGetValue.
		SeasonHomerunNumberRewards cache = null;

		string[] tables;
		while (reader.ReadLine(out tables))
		{
			SeasonHomerunNumberRewards.RewardStep data = new SeasonHomerunNumberRewards.RewardStep();

			int index = 0;

			int difficult = int.Parse(tables[index++]);
			data.number = int.Parse(tables[index++]);
			data.itemID = int.Parse(tables[index++]);
			data.itemValue = int.Parse(tables[index++]);

			AddData(difficult, data, ref cache);
		}

		// Sorting runs once after all rows are in, because the rows of a group may arrive in any
		// number order.
		SortData();

		reader.Close();

		return true;
	}

	//===========================================================================
	private void AddData(int difficult, SeasonHomerunNumberRewards.RewardStep step, ref SeasonHomerunNumberRewards data)
	{
		if (data == null || data.difficult != difficult)
		{
			if (dicData.TryGetValue(difficult, out data) == false)
			{
				dicData.Add(difficult, data = new SeasonHomerunNumberRewards(difficult));
			}
		}

		if (data != null)
		{
			data.rewards.Add(step);
		}
	}

	private void SortData()
	{
		foreach (KeyValuePair<int, SeasonHomerunNumberRewards> pair in dicData)
		{
			pair.Value.Sort();
		}
	}

	public static SeasonHomerunNumberRewards GetData(int difficult)
	{
		SeasonHomerunNumberRewards data = null;
		if (SeasonHomerunNumberRewardTBL.Inst.dicData.TryGetValue(difficult, out data) == false)
		{
			Debug.LogErrorFormat("[TBL] {0} : level({1}) is not exists!", SeasonHomerunNumberRewardTBL.Inst.ToString(), difficult);
		}

		return data;
	}
}
