/*
 * Loads weekly versus result rewards from the "VersusWeeklyResultRewardTBL" table, bucketing rows
 * by mode and rank kind through a packed key. GetData then returns the reward row whose rank range
 * covers a given rank. The row format and lookups match VersusNewWeeklyResultRewardTBL, but the
 * data lives in its own table and types.
 */
using UnityEngine;
using System.Collections.Generic;

public class VersusResultRewardData
{
	public Versus.eModeType modeType;
	public Versus.eRankKind rankKind;
	public int rankMin;
	public int rankMax;
	public string rankIcon;
	public long rewardMoney;
	public int rewardItemId1;
	public int rewardItemValue1;
	public int rewardItemId2;
	public int rewardItemValue2;

	public int uniqueKey { get { return MakeKey(modeType, rankKind); } }

	/// <summary>
	/// Packs the mode into the high 16 bits and the kind into the low 16, so mode 1 with kind 3
	/// yields 65539; a kind above 65535 would collide with another mode's keys.
	/// </summary>
	public static int MakeKey(Versus.eModeType type, Versus.eRankKind kind)
	{
		return (int)type << 16 | (int)kind;
	}
}

public class VersusWeeklyResultRewardTBL : Singleton<VersusWeeklyResultRewardTBL>, ITable
{
	private Dictionary<int, List<VersusResultRewardData>> dicData;

	public VersusWeeklyResultRewardTBL()
	{
		dicData = new Dictionary<int, List<VersusResultRewardData>>();
	}

	public new string ToString()
	{
		return string.Format("VersusWeeklyResultRewardTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "VersusWeeklyResultRewardTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (false == reader.Open(path, file, false))
		{
			return false;
		}

		int lstKey = -1;
		List<VersusResultRewardData> lstData = null;

		string[] read;
		while (reader.ReadLine(out read))
		{
			//-----------------------------------------------------------------
			// data
			//-----------------------------------------------------------------
			VersusResultRewardData newDatum = new VersusResultRewardData();

			int i = 0;

			// The columns hold 1-based numbers, so 1 maps to the first enum value.
			newDatum.modeType					= (Versus.eModeType)(int.Parse( read[i++] )-1);
			newDatum.rankKind					= (Versus.eRankKind)(int.Parse( read[i++] )-1);
			newDatum.rankMin					= int.Parse( read[i++] );
			newDatum.rankMax					= int.Parse( read[i++] );
			newDatum.rankIcon					= read[i++];
			newDatum.rewardMoney				= long.Parse( read[i++] );
			newDatum.rewardItemId1				= int.Parse( read[i++] );
			newDatum.rewardItemValue1			= int.Parse( read[i++] );
			newDatum.rewardItemId2				= int.Parse( read[i++] );
			newDatum.rewardItemValue2			= int.Parse( read[i++] );

			//-----------------------------------------------------------------
			// add
			//-----------------------------------------------------------------
			AddData(newDatum, ref lstKey, ref lstData);
		}

		reader.Close();

		return true;
	}

	void AddData(VersusResultRewardData data, ref int lstKey, ref List<VersusResultRewardData> lstData)
	{
		// The cached list serves runs of rows with one key; scattered rows of a key are still
		// gathered via TryGetValue.
		if (lstData == null || lstKey != data.uniqueKey)
		{
			lstKey = data.uniqueKey;
			if (false == dicData.TryGetValue(lstKey, out lstData))
			{
				lstData = new List<VersusResultRewardData>();
				dicData.Add(lstKey, lstData);
			}
		}

		lstData.Add(data);
	}

	public static List<VersusResultRewardData> GetDataList(Versus.eModeType mode, Versus.eRankKind kind)
	{
		int key = VersusResultRewardData.MakeKey(mode, kind);
		List<VersusResultRewardData> lstData = null;
		// When no row had this mode and kind, an error is logged and null is returned.
		if (false == Singleton<VersusWeeklyResultRewardTBL>.Inst.dicData.TryGetValue(key, out lstData))
		{
			Debug.LogErrorFormat("[TBL] {0} : vs reward({1},{2}) is not exists!",
				Singleton<VersusWeeklyResultRewardTBL>.Inst.ToString(), mode, kind);
		}
		return lstData;
	}

	public static VersusResultRewardData GetData(Versus.eModeType mode, Versus.eRankKind kind, int rank)
	{
		//----------------------------------------------------------
		// data list
		//----------------------------------------------------------
		List<VersusResultRewardData> lstData = GetDataList(mode, kind);
		if (lstData != null)
		{
			//----------------------------------------------------------
			// find
			//----------------------------------------------------------
			foreach (VersusResultRewardData data in lstData)
			{
				// Both ends of the range are inclusive and the first matching row in file order is
				// taken; an uncovered rank yields null without a log.
				if (data.rankMin <= rank && rank <= data.rankMax)
				{
					return data;
				}
			}
		}

		return null;
	}
}
