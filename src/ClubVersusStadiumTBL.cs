/*
 * Loads stadium rows (id, name text id, resource name and point value) into a list, and finds one
 * by id. A failed lookup logs an error. Initialize must run before GetData, and Destroy clears the
 * list so a reload does not append duplicates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ClubVersusStadiumData
{
	public int uID;
	public int name;
	public string resource;
	public int point;
}
public class ClubVersusStadiumTBL : Singleton<ClubVersusStadiumTBL>, ITable 
{
	//---------------------------------------------------//
	#region Member Variables
	//---------------------------------------------------//
	List<ClubVersusStadiumData>		lstData;
	#endregion

	//---------------------------------------------------//
	#region Initialize Methods.
	//---------------------------------------------------//
	public ClubVersusStadiumTBL()
	{
		this.lstData = new List<ClubVersusStadiumData>();
	}

	public override string ToString() {
		return string.Format("ClubVersusStadiumTBL({0})", this.lstData.Count);
	}

	public bool Initialize()
	{
		return this.LoadData("TBL", "ClubVersusStadiumTBL");
	}

	public void Destroy()
	{
		this.lstData.Clear();	
	}

	bool LoadData(string path, string file)
	{
		TableReader pReader = new TableReader();
		if (!pReader.Open(path, file, false)) return false;

		string[] strsValue;
		while (pReader.ReadLine(out strsValue))
		{
			var tblData				= new ClubVersusStadiumData();
			var nIdx				= 0;
			
			tblData.uID				= Int32.Parse(strsValue[nIdx++]);
			// The name column is parsed as an integer, while the following resource column is kept
			// as text.
			tblData.name			= Int32.Parse(strsValue[nIdx++]);
			tblData.resource		= strsValue[nIdx++];
			tblData.point			= Int32.Parse(strsValue[nIdx++]);
			this.lstData.Add(tblData);
		}
		return true;
	}
	#endregion

	//---------------------------------------------------//
	#region Static Methods
	//---------------------------------------------------//
	public static ClubVersusStadiumData GetData(int uID)
	{
		// A linear scan; with duplicate ids the first row loaded is returned.
		foreach (var data in Singleton<ClubVersusStadiumTBL>.Inst.lstData)
		{
			if (data.uID == uID) 
				return data;
		}	
		Debug.LogErrorFormat("Not Found Data : ClubVersusStadiumTBL (uID : {0} )", uID);
		return null;
	}
	#endregion
}
