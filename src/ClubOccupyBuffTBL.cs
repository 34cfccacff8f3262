/*
 * Loads occupation buffs into a list, each with a type, name id, effect value, cash price and gold
 * price. GetList hands out that list and GetData finds the row for a buff type. Initialize must
 * run first; Destroy empties the same list any caller may still hold.
 */
using System;
using System.Collections.Generic;

public class ClubOccupyBuffData
{
	public ClubOccupyBuffType	type;			//UniqueID
	public int					nameID;			//Name
	public int					buffEffValue;	//점령 버프_효과.
	public int					cashValue;   	//구매 가격 캐쉬
	public int					goldValue; 		//구매 가격 골드	

	/// <summary>
	/// A price of 0 or less makes its flag false, so a row can have both flags, one or neither set.
	/// </summary>
	public bool isCashUse { get { return this.cashValue > 0; } }
	public bool isGoldUse { get { return this.goldValue > 0; } }
}

public class ClubOccupyBuffTBL : Singleton<ClubOccupyBuffTBL>, ITable 
{
	//---------------------------------------------------//
	#region Member Variables
	//---------------------------------------------------//
	List<ClubOccupyBuffData>		lstData;
	#endregion

	//---------------------------------------------------//
	#region Initialize Methods.
	//---------------------------------------------------//
	public ClubOccupyBuffTBL()
	{
		this.lstData = new List<ClubOccupyBuffData>();
	}

	public override string ToString() {
		return string.Format("ClubOccupyBuffTBL({0})", this.lstData.Count);
	}

	public bool Initialize()
	{
		return this.LoadData("TBL", "ClubOccupyBuffTBL");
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
			var tblData					= new ClubOccupyBuffData();
			var nIdx					= 0;

			// The first column is cast straight to ClubOccupyBuffType, and the cast does not check
			// that the number is a defined member.
			tblData.type				= (ClubOccupyBuffType)(Int32.Parse(strsValue[nIdx++]));
			tblData.nameID				= Int32.Parse(strsValue[nIdx++]);
			tblData.buffEffValue		= Int32.Parse(strsValue[nIdx++]);
			tblData.cashValue			= Int32.Parse(strsValue[nIdx++]);
			tblData.goldValue			= Int32.Parse(strsValue[nIdx++]);

			this.lstData.Add(tblData);
		}
		pReader.Close();
		return true;
	}
	#endregion

	//---------------------------------------------------//
	#region Static Methods
	//---------------------------------------------------//
	public static List<ClubOccupyBuffData> GetList()
	{
		if (Singleton<ClubOccupyBuffTBL>.Inst.lstData == null)
			return null;

		// Returns the internal list itself, not a copy. Changes made by the caller alter the
		// table, and Destroy empties what the caller holds.
		return Singleton<ClubOccupyBuffTBL>.Inst.lstData;
	}

	public static ClubOccupyBuffData GetData(ClubOccupyBuffType type)
	{	
		if (Singleton<ClubOccupyBuffTBL>.Inst.lstData == null)
			return null;
		
		for ( int i=0; i<Singleton<ClubOccupyBuffTBL>.Inst.lstData.Count; ++i )
		{
			var data = Singleton<ClubOccupyBuffTBL>.Inst.lstData[i];
			if ( data == null )
				return null;

			// The first row with the type wins; if none matches, null is returned with nothing
			// logged.
			if ( data.type == type ) 
				return data;
		}
		return null;
	}
	#endregion
}
