/*
 * Loads weekly versus result rewards from the "VersusNewWeeklyResultRewardTBL" table and groups
 * the rows by mode type and rank kind under one packed integer key. GetData fetches the group for
 * a mode and kind and returns the first row whose rank range holds the given rank.
 */
using UnityEngine;
using System.Collections.Generic;

public class VersusNewResultRewardData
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
	/// The mode goes into the upper 16 bits and the kind into the lower ones, e.g. mode 2 and kind
	/// 1 give 131073; kinds outside 0..65535 would overlap other keys.
	/// </summary>
	public static int MakeKey(Versus.eModeType type, Versus.eRankKind kind)
	{
		return (int)type << 16 | (int)kind;
	}
}

public class VersusNewWeeklyResultRewardTBL : Singleton<VersusNewWeeklyResultRewardTBL>, ITable
{
	private Dictionary<int, List<VersusNewResultRewardData>> dicData;

	public VersusNewWeeklyResultRewardTBL()
	{
		dicData = new Dictionary<int, List<VersusNewResultRewardData>>();
	}

	public new string ToString()
	{
		return string.Format("VersusNewWeeklyResultRewardTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "VersusNewWeeklyResultRewardTBL");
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

		// Starting with a null list forces the first row through the dictionary lookup in AddData.
		int lstKey = -1;
		List<VersusNewResultRewardData> lstData = null;

		string[] read;
		while (reader.ReadLine(out read))
		{
			//-----------------------------------------------------------------
			// data
			//-----------------------------------------------------------------
			VersusNewResultRewardData newDatum = new VersusNewResultRewardData();

			int i = 0;

			// The table's mode and kind columns are 1-based; subtracting 1 maps them onto the
			// enums, so a column value of 1 becomes enum value 0.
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

	void AddData(VersusNewResultRewardData data, ref int lstKey, ref List<VersusNewResultRewardData> lstData)
	{
		// Consecutive rows with the same key reuse the cached list; a key seen again after other
		// keys is found through TryGetValue and appended to the same list.
		if (lstData == null || lstKey != data.uniqueKey)
		{
			lstKey = data.uniqueKey;
			if (false == dicData.TryGetValue(lstKey, out lstData))
			{
				lstData = new List<VersusNewResultRewardData>();
				dicData.Add(lstKey, lstData);
			}
		}

		lstData.Add(data);
	}

	public static List<VersusNewResultRewardData> GetDataList(Versus.eModeType mode, Versus.eRankKind kind)
	{
		int key = VersusNewResultRewardData.MakeKey(mode, kind);
		List<VersusNewResultRewardData> lstData = null;
		// A missing group is logged and null is returned.
		if (false == Singleton<VersusNewWeeklyResultRewardTBL>.Inst.dicData.TryGetValue(key, out lstData))
		{
			Debug.LogErrorFormat("[TBL] {0} : vs reward({1},{2}) is not exists!",
				Singleton<VersusNewWeeklyResultRewardTBL>.Inst.ToString(), mode, kind);
		}
		return lstData;
	}

	public static VersusNewResultRewardData GetData(Versus.eModeType mode, Versus.eRankKind kind, int rank)
	{
		//----------------------------------------------------------
		// data list
		//----------------------------------------------------------
		List<VersusNewResultRewardData> lstData = GetDataList(mode, kind);
		if (lstData != null)
		{
			//----------------------------------------------------------
			// find
			//----------------------------------------------------------
			foreach (VersusNewResultRewardData data in lstData)
			{
				// Rows are checked in file order and both bounds are inclusive, so with
				// overlapping ranges the earlier row wins; a rank outside every range returns null
				// without a log.
				if (data.rankMin <= rank && rank <= data.rankMax)
				{
					return data;
				}
			}
		}

		return null;
	}
}
