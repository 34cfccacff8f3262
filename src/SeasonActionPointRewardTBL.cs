/*
 * Loads reward tiers keyed by level. Each tier has three steps that pair an action-point threshold
 * with an item reward. LoadData fills each record's fixed step array from one row. GetData finds a
 * level, or logs and returns null. GetRewardStep reads a step by index, and the overload taking
 * the user's points returns it only once that threshold is reached.
 */
using System.Collections.Generic;
using UnityEngine;

public class SeasonActionPointRewardData
{
	public struct Step
	{
		public int actionPoint;
		public ItemUnit rewardItem;

		public Step(int actionPoint, ItemUnit rewardItem)
		{
			this.actionPoint = actionPoint;
			this.rewardItem = rewardItem;
		}
	}

	public enum Value
	{
		Max = 3,
	}

	public int level;
	/// <summary>
	/// Sized by Value.Max, so every record has exactly three steps.
	/// </summary>
	public Step[] step = new Step[(int)Value.Max];

	// 액션포인트 가장 높은 스탭의 값 리턴
	public int GetMaxActionPoint()
	{
		// Starting at 1 keeps the result at least 1: steps 0,0,0 give 1, and steps 10,30,20 give
		// 30.
		int actionPoint = 1;
		for (int i = 0; i < step.Length; ++i)
		{
			actionPoint = Mathf.Max(actionPoint, step[i].actionPoint);
		}
		return actionPoint;
	}

	public Step GetRewardStep(int index)
	{
		// An out-of-range index, such as -1 or 3, returns default(Step), whose actionPoint is 0.
		return 0 <= index && index < step.Length ? step[index] : default(Step);
	}

	public Step GetRewardStep(int index, int userActionPoint)
	{
		var reward = GetRewardStep(index);
		// The threshold is inclusive: a step at 50 is returned for 50 points and gives default for
		// 49. An out-of-range index already yields default, so the result stays default.
		return reward.actionPoint <= userActionPoint ? reward : default(Step);
	}
}

public class SeasonActionPointRewardTBL : Singleton<SeasonActionPointRewardTBL>, ITable
{
	private Dictionary<int, SeasonActionPointRewardData> dicData;

	public SeasonActionPointRewardTBL()
	{
		dicData = new Dictionary<int, SeasonActionPointRewardData>();
	}

	public string ToString()
	{
		return string.Format("SeasonActionPointRewardTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "SeasonActionPointRewardTBL");
	}
	public void Destroy()
	{
		dicData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader table = new TableReader();
		if (table.Open(path, file, false) == false)
			return false;

		string[] split;
		while (table.ReadLine(out split))
		{
			var data = new SeasonActionPointRewardData();

            int i = 0;
			// Row layout is the level followed by three triples of action point, gift type and
			// gift value, ten columns in all.
			data.level = int.Parse(split[i++]);

			for (int j = 0; j < (int)SeasonActionPointRewardData.Value.Max; ++j)
			{
				// 보상 단계 액션포인트
				int actionPoint = int.Parse(split[i++]);

				// 보상 단계에 준상
				int giftType = int.Parse(split[i++]);
				int giftValue = int.Parse(split[i++]);

				data.step[j] = new SeasonActionPointRewardData.Step(actionPoint, new ItemUnit(giftType, giftValue));
			}

			// A repeated level makes Dictionary.Add throw, so levels must be unique.
			dicData.Add(data.level, data);
		}
		table.Close();
		return true;
	}

	public static SeasonActionPointRewardData GetData(int level)
	{
		SeasonActionPointRewardData data = null;
		if (Singleton<SeasonActionPointRewardTBL>.Inst.dicData.TryGetValue(level, out data) == false)
		{
			Debug.LogErrorFormat("[TBL] {0} : reward({1}) is not exists!", Singleton<SeasonActionPointRewardTBL>.Inst.ToString(), level);
		}
		return data;
	}
}
