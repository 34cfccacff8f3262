/*
 * Loads user management rows from the "VersusUserManageTBL" table into a flat list, each with a
 * type, a warning point, a walkout point and ten further point values. Lookups scan the list in
 * file order without logging.
 */
using UnityEngine;
using System.Collections.Generic;

public class VersusUserManageData
{
	public int	type;
	public int	warning_point;
	public int	walkout_point;
	public int[] point= new int [10];
}

public class VersusUserManageTBL : Singleton<VersusUserManageTBL>, ITable 
{
	List<VersusUserManageData> lstData;

	public VersusUserManageTBL()
	{
		lstData = new List<VersusUserManageData>();
	}
	
	public new string ToString()
	{
		return string.Format("VersusUserManageTBL({0})", lstData.Count);
	}
	
	public bool Initialize()
	{
		return LoadData("TBL", "VersusUserManageTBL");
	}
	
	public void Destroy()
	{
		lstData.Clear();
	}
	
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (false == reader.Open(path, file, false))
		{
			return false;
		}
		
		string[] read;
		while (reader.ReadLine(out read))
		{
			//-----------------------------------------------------------------
			// data
			//-----------------------------------------------------------------
			VersusUserManageData newDatum = new VersusUserManageData();
			
			int i = 0;
			
			newDatum.type				= int.Parse( read[i++] );
			newDatum.warning_point		= int.Parse( read[i++] );
			newDatum.walkout_point		= int.Parse( read[i++] );
			// Each row must hold at least 13 columns; the ten values fill the fixed-size point
			// array in order.
			for(int k =0;k<10;k++)
				newDatum.point[k]		= int.Parse( read[i++] );
			
			//-----------------------------------------------------------------
			// add
			//-----------------------------------------------------------------
			lstData.Add(newDatum);
		}
		
		reader.Close();
		
		return true;
	}

	/// <summary>
	/// Returns the first row with the matching type, or null when none matches or nothing is
	/// loaded.
	/// </summary>
	public static VersusUserManageData GetData( int type )
	{
		if( Singleton<VersusUserManageTBL>.Inst.lstData == null || Singleton<VersusUserManageTBL>.Inst.lstData.Count <= 0 )
			return null;
			
		foreach( VersusUserManageData datum in Singleton<VersusUserManageTBL>.Inst.lstData )
		{
			if( datum.type == type ) return datum;
		}
		return null;
	}
	
	public static bool GetPenaltyByPoint(int point)
	{	
		if( Singleton<VersusUserManageTBL>.Inst.lstData == null || Singleton<VersusUserManageTBL>.Inst.lstData.Count <= 0 )
			return false;
		
		foreach( VersusUserManageData datum in Singleton<VersusUserManageTBL>.Inst.lstData )
		{			
			// True as soon as any row's walkout point is at or below point, e.g. rows with 50 and
			// 30 and point 40 match on the second row.
			if( datum.walkout_point <= point ) return true;				
		}
		return false;
	}
}
