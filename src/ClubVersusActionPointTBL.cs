/*
 * Loads rows pairing an id with a point value into the singleton's list, and maps each id to a
 * player record type. Initialize reads "ClubVersusActionPointTBL"; Destroy clears the list.
 */
using System;
using System.Collections.Generic;

public class ClubVersusActionPointData
{
	public int uID;
	public int point;

	/// <summary>
	/// Recomputed on every access through GetRecordType rather than stored.
	/// </summary>
	public UnitEnum.PlayerRecord recordType { get { return GetRecordType(); } }
	
	public  UnitEnum.PlayerRecord GetRecordType()
	{
		// Ids 1 to 10 each map to one fixed record type; zero, negative values and ids above 10
		// give None. For example, 5 gives B_Homerun and 11 gives None.
		if (this.uID <= 0) return UnitEnum.PlayerRecord.None;
		switch(this.uID)
		{
			case 1: return UnitEnum.PlayerRecord.B_Runs;
			case 2: return UnitEnum.PlayerRecord.B_Hit1;
			case 3: return UnitEnum.PlayerRecord.B_Hit2;
			case 4: return UnitEnum.PlayerRecord.B_Hit3;
			case 5: return UnitEnum.PlayerRecord.B_Homerun;
			case 6: return UnitEnum.PlayerRecord.B_StealSuccess;
			case 7: return UnitEnum.PlayerRecord.B_Balls;
			case 8: return UnitEnum.PlayerRecord.P_PStrikeOut;
			case 9: return UnitEnum.PlayerRecord.P_CG;
			case 10: return UnitEnum.PlayerRecord.P_SHO;
		}
		return UnitEnum.PlayerRecord.None;
	}
}
public class ClubVersusActionPointTBL : Singleton<ClubVersusActionPointTBL>, ITable 
{
	//---------------------------------------------------//
	#region Member Variables
	//---------------------------------------------------//
	List<ClubVersusActionPointData>		lstData;
	#endregion

	//---------------------------------------------------//
	#region Initialize Methods.
	//---------------------------------------------------//
	public ClubVersusActionPointTBL()
	{
		this.lstData = new List<ClubVersusActionPointData>();
	}

	public override string ToString() {
		return string.Format("ClubVersusActionPointTBL({0})", this.lstData.Count);
	}

	public bool Initialize()
	{
		return this.LoadData("TBL", "ClubVersusActionPointTBL");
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
			var tblData			= new ClubVersusActionPointData();
			var nIdx			= 0;
			
			// Each row has two integer columns, the id followed by its points.
			tblData.uID			= Int32.Parse(strsValue[nIdx++]);
			tblData.point		= Int32.Parse(strsValue[nIdx++]);

			this.lstData.Add(tblData);
		}
		return true;
	}
	#endregion
}
