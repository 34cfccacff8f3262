/*
 * Reads a two-column table mapping each object id to its crash point. It returns the row for an
 * id, or logs an error and returns null when the id is absent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//==============================================================================
public class HomerunCrashPointData
{
	public int objectID;	
	public int objectCrashPoint;
}

//==============================================================================
public class HomerunCrashPointTBL : Singleton<HomerunCrashPointTBL>, ITable
{
	private Dictionary<int, HomerunCrashPointData> dicData;

	//------------------------------------------------------------------------------
	public HomerunCrashPointTBL()
	{
		dicData = new Dictionary<int, HomerunCrashPointData>();
	}
	public override string ToString()
	{
		return string.Format("HomerunCrashPointTBL({0})", dicData.Count);
	}
	//------------------------------------------------------------------------------
	public bool Initialize()
	{
		return LoadData("TBL", "HomerunCrashPointTBL");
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
			HomerunCrashPointData data = new HomerunCrashPointData();
			int idx = 0;
			// Column one is the key and column two the value. A row with fewer than two columns
			// throws IndexOutOfRangeException.
			data.objectID = int.Parse(split[idx++]);
			data.objectCrashPoint = int.Parse(split[idx++]);

			// Duplicate object ids throw ArgumentException from Dictionary.Add.
			dicData.Add(data.objectID, data);
		}

		reader.Close();
		return true;
	}

	//------------------------------------------------------------------------------
	public static HomerunCrashPointData GetData(int uID)
	{
		HomerunCrashPointData data = null;
		// TryGetValue sets data to null on a miss, and that null is what gets returned.
		if (false == Inst.dicData.TryGetValue(uID, out data))
		{
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), uID);
		}
		return data;
	}
}
