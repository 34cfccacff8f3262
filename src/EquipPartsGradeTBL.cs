/*
 * Loads the equipment-parts grade table into lists grouped by grade and answers lookups by grade,
 * or by grade plus type. LoadData parses each row into an EquipPartsGradeData, turning up to three
 * item/amount column pairs into transcend entries, and passes it to AddData, which files it under
 * its grade. The lstKey/lstData pair passed by ref carries the last list used from one row to the
 * next. Initialize must run before GetDataList or GetData, which read the shared instance's
 * dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//==============================================================================
public class EquipPartsGradeTBL : Singleton<EquipPartsGradeTBL>, ITable
{
	private Dictionary<int, EquipPartsGradeListData> dicData;

	//------------------------------------------------------------------------------
	public EquipPartsGradeTBL()
	{
		dicData = new Dictionary<int, EquipPartsGradeListData>();
	}
	public override string ToString()
	{
		return string.Format("EquipPartsGradeTBL({0})", dicData.Count);
	}
	//------------------------------------------------------------------------------
	public bool Initialize()
	{
		return LoadData("TBL", "EquipPartsGradeTBL");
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
		// LoadData returns false only when Open fails; once the file is open it returns true after
		// the last line.
		if (false == reader.Open(path, file, false)) return false;

		int lstKey = 0;
		EquipPartsGradeListData lstData = null;

		string[] split;
		while (reader.ReadLine(out split))
		{
			EquipPartsGradeData data = new EquipPartsGradeData();
			int idx = 0;
			// Each row has 17 columns in fixed order: grade, type, two exp values, three id/amount
			// pairs, then seven cost and restore values. A short row throws
			// IndexOutOfRangeException and a non-number throws from int.Parse.
			data.equipGrade			= int.Parse(split[idx++]);
			data.equipType			= int.Parse(split[idx++]);
			data.addExpPoint		= int.Parse(split[idx++]);
			data.maxExpPoint		= int.Parse(split[idx++]);
			for(int i = 0; i < 3; i++)
			{
				int tId = int.Parse(split[idx++]);
				int tAmount = int.Parse(split[idx++]);
				// An id of 0 or less marks an empty slot. Its two columns are still consumed so
				// later fields stay aligned, but no transcend entry is made.
				if(0 < tId)
				{
					EquipPartsTranscendData td = new EquipPartsTranscendData();
					td.equipGrade = data.equipGrade;
					td.equipType = data.equipType;
					td.itemID = tId;
					td.itemCount = tAmount;
					data.lstTranscends.Add(td);
				}
			}
			data.needCostGold		= int.Parse(split[idx++]);
			data.needCostCash		= int.Parse(split[idx++]);
			data.probability		= int.Parse(split[idx++]);
			data.failExpPoint		= int.Parse(split[idx++]);
			data.restoreCostType    = int.Parse(split[idx++]);
			data.restoreCost        = int.Parse(split[idx++]);
			data.restoreExpPoint    = int.Parse(split[idx++]);

			AddData(data, ref lstKey, ref lstData);
		}

		reader.Close();
		return true;
	}

	//------------------------------------------------------------------------------
	private void AddData(EquipPartsGradeData data, ref int lstKey, ref EquipPartsGradeListData lstData)
	{
		// Consecutive rows with the same grade reuse the cached list without a lookup. On a new
		// grade the dictionary is checked first, so rows with grades 1,1,2,1 put three rows in
		// list 1 and one in list 2.
		if(null == lstData || lstKey != data.equipGrade)
		{
			lstKey = data.equipGrade;
			if(false == dicData.TryGetValue(lstKey, out lstData))
			{
				lstData = new EquipPartsGradeListData(lstKey);
				dicData.Add(lstKey, lstData);
			}
		}
		lstData.Add(data);
	}

	//------------------------------------------------------------------------------
	public static EquipPartsGradeListData GetDataList(int equipGrade)
	{
		EquipPartsGradeListData data = null;
		if(false == Inst.dicData.TryGetValue(equipGrade, out data))
		{
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), equipGrade);
		}
		return data;
	}
	//------------------------------------------------------------------------------
	public static EquipPartsGradeData GetData(int equipGrade, int equipType)
	{
		EquipPartsGradeListData list = GetDataList(equipGrade);
		if(null != list)
		{		
			// Returns the first row of that type in load order. A missing grade logs twice, once
			// in GetDataList and once below.
			foreach(EquipPartsGradeData data in list.lstData)
			{
				if(data.equipType == equipType)
				return data;
			}
		}
		Debug.LogErrorFormat("[TBL] {0} : data({1},{2}) is not exists!", Inst.ToString(), equipGrade, equipType);
		return null;
	}
}
