/*
 * Converts a hit distance into points using rows of inclusive distance ranges, read from the table
 * file and checked in order.
 */
using System;
using System.Collections.Generic;

//==============================================================================
public class HomerunDistancePointData
{
	public float distMin;
	public float distMax;
	public int point;
}

//==============================================================================
public class HomerunDistancePointTBL : Singleton<HomerunDistancePointTBL>, ITable
{
	private List<HomerunDistancePointData> lstData;

	//------------------------------------------------------------------------------
	public HomerunDistancePointTBL()
	{
		lstData = new List<HomerunDistancePointData>();
	}
	public override string ToString()
	{
		return string.Format("HomerunDistancePointTBL({0})", lstData.Count);
	}
	//------------------------------------------------------------------------------
	public bool Initialize()
	{
		return LoadData("TBL", "HomerunDistancePointTBL");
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
			HomerunDistancePointData data = new HomerunDistancePointData();
			int idx = 0;
			// InvariantCulture makes a value such as 12.5 parse the same way whatever decimal
			// separator the device's regional settings use.
			data.distMin = float.Parse(split[idx++], System.Globalization.CultureInfo.InvariantCulture);
			data.distMax = float.Parse(split[idx++], System.Globalization.CultureInfo.InvariantCulture);
			data.point 	 = int.Parse(split[idx++]);

			lstData.Add(data);
		}

		reader.Close();
		return true;
	}
	//------------------------------------------------------------------------------
	public static int GetPoint(float distance)
	{
		// The first row whose range contains the distance wins. With rows 0-50 giving 1 and 50-100
		// giving 2, a distance of 50 yields 1. A distance outside every row gives 0.
		foreach(HomerunDistancePointData data in Inst.lstData)
		{
			if(data.distMin <= distance && data.distMax >= distance)
			return data.point;
		}
		return 0;
	}
}
