/*
 * Loads daily gift rows keyed by month and day into the singleton's list, and returns the row for
 * a date. Initialize reads "ClubDailyGiftTBL"; Destroy empties the list. Calling Initialize again
 * without Destroy appends a second copy of every row.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClubDailyGiftTBL : Singleton<ClubDailyGiftTBL>, ITable 
{
	//---------------------------------------------------//
	#region Member Variables
	//---------------------------------------------------//
	List<ClubDailyGiftData>		lstData;
	#endregion

	//---------------------------------------------------//
	#region Initialize Methods.
	//---------------------------------------------------//
	public ClubDailyGiftTBL()
	{
		this.lstData = new List<ClubDailyGiftData>();
	}

	public override string ToString() {
		return string.Format("ClubDailyGiftTBL({0})", this.lstData.Count);
	}

	public bool Initialize()
	{
		return this.LoadData("TBL", "ClubDailyGiftTBL");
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
		// Each row needs six integer columns in field order: month, day, exp id, exp count, reward
		// item, reward count. A shorter row throws IndexOutOfRangeException.
		while (pReader.ReadLine(out strsValue))
		{
			var tblData				= new ClubDailyGiftData();
			var nIdx				= 0;

			tblData.month			= int.Parse(strsValue[nIdx++]);
			tblData.day				= int.Parse(strsValue[nIdx++]);
			tblData.expUID			= int.Parse(strsValue[nIdx++]);
			tblData.expCount		= int.Parse(strsValue[nIdx++]);
			tblData.rewardItem		= int.Parse(strsValue[nIdx++]);
			tblData.rewardItemCount	= int.Parse(strsValue[nIdx++]);

			this.lstData.Add(tblData);
		}
		pReader.Close();
		return true;
	}
	#endregion

	//---------------------------------------------------//
	#region Static Methods
	//---------------------------------------------------//
	public static ClubDailyGiftData GetReward(int month, int day)
	{
		// Both parts must match. For example, (3, 14) finds only a row with month 3 and day 14,
		// and no other date form is accepted.
		foreach (var data in Singleton<ClubDailyGiftTBL>.Inst.lstData)
		{
			if (month == data.month && day == data.day) 
				return data;
		}

		// A miss is logged as an error before null is returned.
		Debug.LogErrorFormat("NOT Found Data : ClubDailyTBL (month : {0} / day : {1})", month, day);
		return null;
	}
	#endregion
}
