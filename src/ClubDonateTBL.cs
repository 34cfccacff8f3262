/*
 * Loads donation rows into a list and offers two lookups on the first column: GetMoneyList gathers
 * every matching row, while GetMoneyData returns only the first. Initialize must run before
 * either. Destroy clears the list; without it, a second Initialize doubles every row.
 */
using System.Collections.Generic;

public class ClubDonateTBL : Singleton<ClubDonateTBL>, ITable 
{
	//---------------------------------------------------//
	#region Member Variables
	//---------------------------------------------------//
	List<ClubDonateData>		lstData;
	#endregion

	//---------------------------------------------------//
	#region Initialize Methods.
	//---------------------------------------------------//
	public ClubDonateTBL()
	{
		lstData = new List<ClubDonateData>();
	}

	public override string ToString() {
		return string.Format("ClubDonateTBL({0})", this.lstData.Count);
	}

	public bool Initialize()
	{
		return this.LoadData("TBL", "ClubDonateTBL");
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
		// Each row takes seven integer columns in field order. Both reward pairs are always read,
		// so every row must supply all seven columns.
		while (pReader.ReadLine(out strsValue))
		{
			var tblData				= new ClubDonateData();
			var nIdx				= 0;

			tblData.uID				= int.Parse(strsValue[nIdx++]);
			tblData.unit			= int.Parse(strsValue[nIdx++]);
			tblData.unitDesc		= int.Parse(strsValue[nIdx++]);
			tblData.rewardID1		= int.Parse(strsValue[nIdx++]);
			tblData.rewardValue1	= int.Parse(strsValue[nIdx++]);
			tblData.rewardID2		= int.Parse(strsValue[nIdx++]);
			tblData.rewardValue2	= int.Parse(strsValue[nIdx++]);

			this.lstData.Add(tblData);
		}
		pReader.Close();
		return true;
	}
	#endregion

	//---------------------------------------------------//
	#region Static Methods

	public static List<ClubDonateData> GetMoneyList(int uID)
	{
		// Returns a new list that is empty rather than null when nothing matches. For example, two
		// rows with uID 4 yield a list of two, in file order.
		var lstResultData = new List<ClubDonateData>();
		for ( int i = 0; i < Singleton<ClubDonateTBL>.Inst.lstData.Count; ++i )
		{
			var data = Singleton<ClubDonateTBL>.Inst.lstData[i];
			if ( data == null )
				continue;

			if (data.uID == uID) 
				lstResultData.Add(data);
		}
		return lstResultData;
	}

	public static ClubDonateData GetMoneyData(int goodsID)
	{
		for ( int i = 0; i < Singleton<ClubDonateTBL>.Inst.lstData.Count; ++i )
		{
			var data = Singleton<ClubDonateTBL>.Inst.lstData[i];
			if ( data == null )
				continue;

			// The goodsID argument is compared against uID. It returns the first match, or null
			// with nothing logged.
			if (data.uID == goodsID) 
				return data;
		}
		return null;
	}
	#endregion
}
