/*
 * Loads versus class bands per mode from the "VersusUserGroupPointTBL" table. Each row becomes a
 * VersusUserGroupPointData with a point range plus derived degrade and upgrade thresholds, and
 * rows are collected per mode in a VersusUserGroupPointList. After every row is read, each list is
 * sorted by class ID from highest to lowest, and the lookups walk the lists in that order, either
 * by point or by class ID.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class VersusUserGroupPointData
{
	public Versus.eModeType modeType;
	public int classID;
	public int classNameStringID;
	public int pointMin;
	public int pointMax;
	public int DegradePoint;
	public int UpgradePoint;
	public string classIcon;
	public string classMark_S;
	public bool isTopRank;
	public int topCutRank;

	/// <summary>
	/// Orders by classID descending: a higher classID returns -1 and so sorts first.
	/// </summary>
	public static int Compare(VersusUserGroupPointData left, VersusUserGroupPointData right)
	{
		if (left.classID > right.classID)
		{
			return -1;
		}
		else if (left.classID < right.classID)
		{
			return 1;
		}
		return 0;
	}
}

public class VersusUserGroupPointList
{
	public VersusUserGroupPointList(Versus.eModeType mode)
	{
		modeType	= mode;
		lstData		= new List<VersusUserGroupPointData>();
	}

	public Versus.eModeType modeType{get; private set;}
	public List<VersusUserGroupPointData> lstData { get; private set; }
	/// <summary>
	/// Reports 0 when lstData is null, although the constructor always creates it.
	/// </summary>
	public int lstCount{ get { return lstData == null ? 0 : lstData.Count; } }

	public void Add(VersusUserGroupPointData data)
	{
		lstData.Add(data);
	}

	public void SortByClassNo()
	{
		lstData.Sort(VersusUserGroupPointData.Compare);
	}
}

public class VersusUserGroupPointTBL : Singleton<VersusUserGroupPointTBL>, ITable
{
	Dictionary<Versus.eModeType, VersusUserGroupPointList> dicData;

	public VersusUserGroupPointTBL()
	{
		dicData = new Dictionary<Versus.eModeType, VersusUserGroupPointList>();
	}

	public new string ToString()
	{
		return string.Format("VersusUserGroupPointTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "VersusUserGroupPointTBL");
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

		// Action is only a placeholder; the null lstData makes the first row look up its mode
		// anyway.
		Versus.eModeType lstKey = Versus.eModeType.Action;
		VersusUserGroupPointList lstData = null;

		string[] read;
		while (reader.ReadLine(out read))
		{
			//-----------------------------------------------------------------
			// data
			//	upgarde/degrade의 상한/하한에 점수 포함
			//-----------------------------------------------------------------
			VersusUserGroupPointData newDatum = new VersusUserGroupPointData();

			int i = 0;

			newDatum.modeType				= (Versus.eModeType)(int.Parse( read[i++] )-1);
			newDatum.classID				= int.Parse( read[i++] );
			newDatum.classNameStringID		= int.Parse( read[i++] );
			newDatum.pointMin				= int.Parse( read[i++] );
			newDatum.pointMax				= int.Parse( read[i++] );
			int degradePoint				= int.Parse( read[i++] );
			int upgradePoint				= int.Parse( read[i++] );
			// The degrade and upgrade columns are offsets inward from the range ends, e.g.
			// pointMin 1000, pointMax 1999, degrade 100 and upgrade 200 give DegradePoint 1100 and
			// UpgradePoint 1799.
			newDatum.DegradePoint			= newDatum.pointMin + degradePoint;
			newDatum.UpgradePoint			= newDatum.pointMax - upgradePoint;
			newDatum.classIcon				= read[i++];
			newDatum.classMark_S			= read[i++];
			// Five columns between the mark and the top-rank flag are skipped without being
			// parsed.
			i++;
			i++;
			i++;
			i++;
			i++;
			// Any value above zero sets the flag; zero or a negative value clears it.
			newDatum.isTopRank				= int.Parse( read[i++] ) > 0 ? true : false;
			newDatum.topCutRank				= int.Parse( read[i++] );

			//-----------------------------------------------------------------
			// add
			//-----------------------------------------------------------------
			AddData(newDatum, ref lstKey, ref lstData);
		}

		// Sorting runs once, after all rows, so every mode's list is in descending classID order
		// before any lookup.
		SortByClassNo();

		reader.Close();

		return true;
	}

	void AddData(VersusUserGroupPointData data, ref Versus.eModeType lstKey, ref VersusUserGroupPointList lstData)
	{
		// Rows of one mode need not be contiguous; a mode seen again is found through TryGetValue
		// and appended to its existing list.
		if (lstData == null || lstKey != data.modeType)
		{
			lstKey = data.modeType;
			if (false == dicData.TryGetValue(lstKey, out lstData))
			{
				lstData = new VersusUserGroupPointList(lstKey);
				dicData.Add(lstKey, lstData);
			}
		}

		lstData.Add(data);
	}

	void SortByClassNo()
	{
		foreach (var kv in dicData)
		{
			kv.Value.SortByClassNo();
		}
	}

	public static VersusUserGroupPointList GetDataList(Versus.eModeType mode)
	{
		VersusUserGroupPointList lstData = null;
		if (false == Singleton<VersusUserGroupPointTBL>.Inst.dicData.TryGetValue(mode, out lstData))
		{
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!",
				Singleton<VersusUserGroupPointTBL>.Inst.ToString(), mode);
		}
		return lstData;
	}

	public static VersusUserGroupPointData GetData(Versus.eModeType mode, int point)
	{
		//----------------------------------------------------------
		// data list
		//----------------------------------------------------------
		VersusUserGroupPointList lstData = GetDataList(mode);
		if (lstData != null)
		{
			//----------------------------------------------------------
			// find
			//----------------------------------------------------------
			foreach (VersusUserGroupPointData data in lstData.lstData)
			{
				// Because lists are sorted by descending classID, overlapping ranges resolve to
				// the highest classID; when the mode is missing, both GetDataList and this method
				// log an error.
				if (data.pointMin <= point && point <= data.pointMax)
				{
					return data;
				}
			}
		}

		//----------------------------------------------------------
		// error
		//----------------------------------------------------------
		Debug.LogErrorFormat("[TBL] {0} : data({1},{2}) is not exists!",
			Singleton<VersusUserGroupPointTBL>.Inst.ToString(), mode, point);
		return null;
	}

	public static VersusUserGroupPointData GetDataByClassID(Versus.eModeType mode, int classID)
	{
		VersusUserGroupPointList lstData = GetDataList(mode);
		if (lstData != null)
		{
			// Linear scan; the first match in the sorted list is returned.
			foreach (VersusUserGroupPointData data in lstData.lstData)
			{
				if (data.classID == classID)
				{
					return data;
				}
			}
		}

		//----------------------------------------------------------
		// error
		//----------------------------------------------------------
		Debug.LogErrorFormat("[TBL] {0} : data({1},{2}) is not exists!",
			Singleton<VersusUserGroupPointTBL>.Inst.ToString(), mode, classID);
		return null;
	}
}
