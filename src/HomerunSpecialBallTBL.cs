/*
 * Holds the special ball definitions keyed by ball UID and picks which ball may appear, given the
 * current group, homerun count, combo, point, time and a probability roll. LoadData fills one
 * entry per row and GetData fetches one by UID. IsExistSpecialBallDataByGroupID checks whether a
 * group has any ball at all. GetBallType filters a group's balls by their appearance conditions
 * and returns the UID of the first that passes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//==============================================================================
public class HomerunSpecialBallData
{
	public int specialBallGroupID;
	public int specialBallKind;
	public int specialBallUID;
	public string specialBallName;
	public int specialBallEffect1;
	public int specialBallEffect2;
	public int specialBallEffect3;
	public int specialBallApperarCombo;
	public int specialBallApperarPoint;
	public int specialBallApperarTime;
	public int specialBallApperarHomerun;
	public int specialBallApperarProbability;
}

//==============================================================================
public class HomerunSpecialBallTBL : Singleton<HomerunSpecialBallTBL>, ITable
{
	private Dictionary<int, HomerunSpecialBallData> dicData;

	//------------------------------------------------------------------------------
	public HomerunSpecialBallTBL()
	{
		dicData = new Dictionary<int, HomerunSpecialBallData>();
	}
	public override string ToString()
	{
		return string.Format("HomerunSpecialBallTBL({0})", dicData.Count);
	}
	//------------------------------------------------------------------------------
	public bool Initialize()
	{
		return LoadData("TBL", "HomerunSpecialBallTBL");
	}
	//------------------------------------------------------------------------------
	public void Destroy()
	{
		dicData.Clear();
	}
	//------------------------------------------------------------------------------
	private bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (false == reader.Open(path, file, false)) return false;

		string[] split;
		while (reader.ReadLine(out split))
		{
			HomerunSpecialBallData data		 		= new HomerunSpecialBallData();
			int idx 						 		= 0;
			data.specialBallGroupID  			 	= int.Parse(split[idx++]);
			data.specialBallKind 					= int.Parse(split[idx++]);
			data.specialBallUID						= int.Parse(split[idx++]);
			data.specialBallName					= split[idx++];
			data.specialBallEffect1					= int.Parse(split[idx++]);
			data.specialBallEffect2					= int.Parse(split[idx++]);
			data.specialBallEffect3					= int.Parse(split[idx++]);
			data.specialBallApperarCombo			= int.Parse(split[idx++]);
			data.specialBallApperarPoint			= int.Parse(split[idx++]);
			data.specialBallApperarTime				= int.Parse(split[idx++]);
			data.specialBallApperarHomerun 			= int.Parse(split[idx++]);
			data.specialBallApperarProbability		= int.Parse(split[idx++]);
			
			// The UID in the third column is the dictionary key, not the group id in the first
			// column. A repeated UID throws ArgumentException.
			dicData.Add(data.specialBallUID, data);
		}

		reader.Close();
		return true;
	}

	//------------------------------------------------------------------------------
	public static HomerunSpecialBallData GetData(int uID)
	{
		HomerunSpecialBallData data = null;
		if (false == Inst.dicData.TryGetValue(uID, out data))
		{
			Debug.LogErrorFormat("[TBL] {0} : SpecialBall({1}) is not exists!", Inst.ToString(), uID);
		}
		return data;
	}

	//------------------------------------------------------------------------------
	public static bool IsExistSpecialBallDataByGroupID(int specialBallGroupID)
	{
		// Scans every entry, because the dictionary is keyed by UID rather than by group.
		foreach (var item in Inst.dicData)
		{
			if(item.Value.specialBallGroupID == specialBallGroupID)
			{
				return true;
			}
		}

		return false;
	}

	//------------------------------------------------------------------------------
	public static int GetBallType(int specialBallGroupID, int homerunCount, int combo, int point, int time, int probability)
	{
		foreach (var item in Inst.dicData)
		{
			if(item.Value.specialBallGroupID != specialBallGroupID)
			{
				continue;
			}	

			// A condition value of 0 means that condition is not checked. Combo and homerun count
			// must match exactly, while point and time only need to reach the row's value.
			if( item.Value.specialBallApperarCombo != 0 && item.Value.specialBallApperarCombo != combo )
			{
				continue;
			}

			if( item.Value.specialBallApperarPoint != 0 && item.Value.specialBallApperarPoint > point )
			{
				continue;
			}

			if( item.Value.specialBallApperarTime != 0 && item.Value.specialBallApperarTime > time )
			{
				continue;
			}

			if( item.Value.specialBallApperarHomerun != 0 && item.Value.specialBallApperarHomerun != homerunCount )
			{
				continue;
			}

			// The roll passes when it is at or below the row's probability. For example, take a
			// row in the group with combo 0, point 500, time 0, homerun 3 and probability 30. It
			// returns its UID for homerunCount 3, point 600 and a roll of 25. A roll of 31 instead
			// moves on to the next row, which can still match.
			if( probability <= item.Value.specialBallApperarProbability )
			{
				return item.Key;
			}
		}
		
		// -1 means no ball in the group met every condition.
		return -1;
	}
}
