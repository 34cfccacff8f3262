/*
 * Turns a point score into a goal point through inclusive min/max ranges read from the table,
 * returning 0 when no range fits.
 */
using System;
using System.Collections.Generic;

//==============================================================================
public class HomerunGoalPointData
{
	public int minPoint;
	public int maxPoint;
	public int goalPoint;
}

//==============================================================================
public class HomerunGoalPointTBL : Singleton<HomerunGoalPointTBL>, ITable
{
	private List<HomerunGoalPointData> lstData;

	//------------------------------------------------------------------------------
	public HomerunGoalPointTBL()
	{
		lstData = new List<HomerunGoalPointData>();
	}
	public override string ToString()
	{
		return string.Format("HomerunGoalPointTBL({0})", lstData.Count);
	}
	//------------------------------------------------------------------------------
	public bool Initialize()
	{
		return LoadData("TBL", "HomerunGoalPointTBL");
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
			HomerunGoalPointData data 	= new HomerunGoalPointData();
			int idx 					= 0;
			// Three columns per row: range minimum, range maximum, goal point.
			data.minPoint 				= int.Parse(split[idx++]);
			data.maxPoint 				= int.Parse(split[idx++]);			
			data.goalPoint 				= int.Parse(split[idx++]);

			lstData.Add(data);
		}

		reader.Close();
		return true;
	}

	//------------------------------------------------------------------------------
	public static int GetGoalPoint(int point)
	{
		List<HomerunGoalPointData> lstData = Inst.lstData;
		if (null == lstData)
		{
			return 0;
		}

		// The first matching row in file order wins. For rows 0-99 giving 10 and 100-199 giving
		// 20, a score of 100 returns 20 and a score of 250 returns 0.
		for(int i = 0; i < lstData.Count; i++)
		{
			if( lstData[i].minPoint <= point && point <= lstData[i].maxPoint)
			{
				return lstData[i].goalPoint;
			}
		}
		return 0;
	}
	
}
