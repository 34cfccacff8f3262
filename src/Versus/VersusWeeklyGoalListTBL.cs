/*
 * Loads weekly versus goal rows from the "VersusWeeklyGoalListTBL" table into a singleton,
 * indexing each row by uID and also grouping rows by goal type. GoalTerms holds a row's condition
 * and decides whether a reported number meets it, either against a threshold value or against a
 * required count. LoadData parses each line and passes it to AddData, which fills both indexes and
 * records goal types in the order they first appear. GetRandomGoals picks distinct goal types at
 * random and one random row from each, so Initialize must run before any static lookup.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Versus
{
	public class GoalTerms
	{
		public GoalTerms(bool _less, int _value, int _count)
		{
			less = _less;
			value = _value;
			count = _count;
		}

		public bool less { get; private set; }
		public int value { get; private set; }
		public int count { get; private set; }
		
		/// <summary>
		/// With less set, val passes when it is at most value; otherwise val passes when it is at
		/// least value, e.g. value 10 accepts 12 only when less is false.
		/// </summary>
		public bool IsSatisfyValue(int val) { return less ? value >= val : value <= val; }
		public bool IsSatisfyCount(int cnt) { return count <= cnt; }
		/// <summary>
		/// A count of zero or below means the goal is judged by value; a positive count means val
		/// is treated as a count that must reach it, e.g. count 3 accepts 3 or more.
		/// </summary>
		public bool IsSatisfy(int val) { return 0 >= count ? IsSatisfyValue(val) : IsSatisfyCount(val); }
	}
}

public class VersusWeeklyGoalData
{
	public int					uID;
	public int					goalTarget;
	public Versus.GoalType		goalType;
	public Versus.GoalTerms		goalTerms;
	public string				goalDesc;
	public int					rewardGold;
}

public class VersusWeeklyGoalListTBL : Singleton<VersusWeeklyGoalListTBL>, ITable
{
	Dictionary<int, VersusWeeklyGoalData> dicData;
	Dictionary<Versus.GoalType, List<VersusWeeklyGoalData>> dicDataList;
	List<Versus.GoalType> lstGoalType;

	public VersusWeeklyGoalListTBL()
	{
		dicData = new Dictionary<int, VersusWeeklyGoalData>();
		dicDataList = new Dictionary<Versus.GoalType, List<VersusWeeklyGoalData>>();
		lstGoalType = new List<Versus.GoalType>();
	}

	public new string ToString()
	{
		return string.Format("VersusWeeklyGoalListTBL({0},{1})", dicData.Count, dicDataList.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "VersusWeeklyGoalListTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
		dicDataList.Clear();
		lstGoalType.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (false == reader.Open(path, file, false))
		{
			return false;
		}

		// The -1 type is only a placeholder: the null lstData forces the first row through the
		// lookup in AddData.
		Versus.GoalType lstType = (Versus.GoalType)(-1);
		List<VersusWeeklyGoalData> lstData = null;

		string[] read;
		while (reader.ReadLine(out read))
		{
			//-----------------------------------------------------------------
			// data
			//-----------------------------------------------------------------
			VersusWeeklyGoalData newDatum = new VersusWeeklyGoalData();

			int i = 0;

			newDatum.uID			= int.Parse( read[i++] );
			newDatum.goalTarget		= int.Parse( read[i++] );
			newDatum.goalType		= (Versus.GoalType)int.Parse( read[i++] );
			int condValue			= int.Parse( read[i++] );
			int condLess			= int.Parse( read[i++] );
			int condCount			= int.Parse( read[i++] );
			// The less flag is true only when the column holds 2 or more, so 0 and 1 both give the
			// "at least" check.
			newDatum.goalTerms		= new Versus.GoalTerms(condLess < 2 ? false : true, condValue, condCount);
			newDatum.goalDesc		= read[i++];
			newDatum.rewardGold		= int.Parse( read[i++] );

			//-----------------------------------------------------------------
			// add
			//-----------------------------------------------------------------
			AddData(newDatum, ref lstType, ref lstData);
		}

		reader.Close();

		return true;
	}

	void AddData(VersusWeeklyGoalData data, ref Versus.GoalType lstType, ref List<VersusWeeklyGoalData> lstData)
	{
		// A repeated uID makes Dictionary.Add throw, which aborts the load.
		dicData.Add(data.uID, data);
		// The last list is reused while consecutive rows share a type; a type that reappears later
		// is still merged through TryGetValue.
		if (lstData == null || lstType != data.goalType)
		{
			lstType = data.goalType;
			if (false == dicDataList.TryGetValue(lstType, out lstData))
			{
				lstData = new List<VersusWeeklyGoalData>();
				lstGoalType.Add(lstType);
				dicDataList.Add(lstType, lstData);
			}
		}

		lstData.Add(data);
	}

	bool TryGetRandom(int count, out List<VersusWeeklyGoalData> goalList)
	{
		//----------------------------------------------------------
		// goal type random
		//----------------------------------------------------------
		goalList = new List<VersusWeeklyGoalData>();
		// Ordering by fresh Guids shuffles the types, so no type is picked twice; with fewer types
		// than count, Take returns them all.
		List<Versus.GoalType> randomList = lstGoalType.OrderBy((arg) => System.Guid.NewGuid()).Take(count).ToList();

		//----------------------------------------------------------
		// goal data random
		//----------------------------------------------------------
		foreach (Versus.GoalType type in randomList)
		{
			List<VersusWeeklyGoalData> typeList;
			if( dicDataList.TryGetValue(type, out typeList) )
			{
				if (0 < typeList.Count)
				{
					int rnd = UnityEngine.Random.Range(0, typeList.Count);
					goalList.Add(typeList[rnd]);
				}
			}
		}

		// Example: with 3 types loaded and count 4, three goals are collected and the result is
		// false.
		return goalList.Count == count;
	}

	public static VersusWeeklyGoalData GetData(int uID)
	{
		VersusWeeklyGoalData data = null;
		if (false == Singleton<VersusWeeklyGoalListTBL>.Inst.dicData.TryGetValue(uID, out data))
		{
			Debug.LogErrorFormat("[TBL] {0} : goal({1}) is not exists!",
				Singleton<VersusWeeklyGoalListTBL>.Inst.ToString(), uID);
		}
		return data;
	}

	public static List<VersusWeeklyGoalData> GetRandomGoals(int count)
	{
		List<VersusWeeklyGoalData> goalList = null;
		// On failure the error is logged, but the shorter list is still returned and is never
		// null.
		if (false == Singleton<VersusWeeklyGoalListTBL>.Inst.TryGetRandom(count, out goalList))
		{
			Debug.LogErrorFormat("[TBL] {0} : goal random count({1}/{2}) is error!",
				Singleton<VersusWeeklyGoalListTBL>.Inst.ToString(), goalList.Count, count);
		}
		return goalList;
	}
}
