/*
 * Loads stadium occupation rows into a list and finds a row by uID. Each row holds team and
 * stadium ids, text ids, two resource names, timing values and five field text ids. Initialize
 * must run before GetData, and Destroy clears the list. A second Initialize without Destroy
 * appends duplicates, and lookups then return the first copy.
 */
using System;
using System.Collections.Generic;

public class ClubOccupyInfoData
{
	public int		uID;					//UniqueID
	public int		teamID;					//우리 팀 UID 
	public int		stadiumID;				//구장 UID
	public int		stadiumNameID;			//구장명_언어텍스트UID
	public int		stadiumShortNameID;		//구장 약어 명칭_언어텍스트UID
	public int		stadiumDescID;			//구장 설명_언어텍스트UID
	public string	stadiumResc;			//리소스 파일명
	public string	occupyResc;				//리소스 파일명
	public int		startDay;				//스타트_일자
	public int		startTime;				//스타트_시간
	public int		ingTime;				//시간
	/// <summary>
	/// LoadData always fills exactly five entries.
	/// </summary>
	public int[]	fieldNameID;			//증정 리스트_언어텍스트UID
}
public class ClubOccupyInfoTBL : Singleton<ClubOccupyInfoTBL>, ITable 
{
	//---------------------------------------------------//
	#region Member Variables
	//---------------------------------------------------//
	List<ClubOccupyInfoData>		lstData;
	List<int>						lstFieldIDs;
	public int fieldCount;
	#endregion

	//---------------------------------------------------//
	#region Initialize Methods.
	//---------------------------------------------------//
	public ClubOccupyInfoTBL()
	{
		lstData = new List<ClubOccupyInfoData>();
	}

	public override string ToString() {
		return string.Format("ClubOccupyInfoTBL({0})", this.lstData.Count);
	}

	public bool Initialize()
	{
		return this.LoadData("TBL", "ClubOccupyInfoTBL");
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
		// Every row must supply 16 columns: 11 single fields followed by the 5 field text ids. A
		// short row throws IndexOutOfRangeException and the rest of the file is not read.
		while (pReader.ReadLine(out strsValue))
		{
			var tblData						= new ClubOccupyInfoData();
			var nIdx						= 0;
			
			tblData.uID						= Int32.Parse(strsValue[nIdx++]);
			tblData.teamID					= Int32.Parse(strsValue[nIdx++]);
			tblData.stadiumID				= Int32.Parse(strsValue[nIdx++]);
			tblData.stadiumNameID			= Int32.Parse(strsValue[nIdx++]);
			tblData.stadiumShortNameID		= Int32.Parse(strsValue[nIdx++]);
			tblData.stadiumDescID			= Int32.Parse(strsValue[nIdx++]);
			// Both resource columns are stored as text without parsing.
			tblData.stadiumResc				= strsValue[nIdx++];
			tblData.occupyResc				= strsValue[nIdx++];
			tblData.startDay				= Int32.Parse(strsValue[nIdx++]);
			tblData.startTime				= Int32.Parse(strsValue[nIdx++]);
			tblData.ingTime					= Int32.Parse(strsValue[nIdx++]);

			// The array length of 5 sets how many trailing columns are consumed, so changing it
			// changes the required column count.
			tblData.fieldNameID				= new int[5];
			for (int i = 0; i < tblData.fieldNameID.Length; ++i)
				tblData.fieldNameID[i]		= Int32.Parse(strsValue[nIdx++]);

			this.lstData.Add(tblData);
		}
		pReader.Close();
		return true;
	}
	#endregion

	//---------------------------------------------------//
	#region Static Methods
	//---------------------------------------------------//
	public static ClubOccupyInfoData GetData(int uID)
	{
		if (Singleton<ClubOccupyInfoTBL>.Inst.lstData == null)
			return null;
		
		// A linear scan by uID that returns the first match, or null without logging.
		for ( int i=0; i<Singleton<ClubOccupyInfoTBL>.Inst.lstData.Count; ++i )
		{
			var data = Singleton<ClubOccupyInfoTBL>.Inst.lstData[i];
			if ( data == null )
				return null;

			if ( data.uID == uID ) 
				return data;
		}
		return null;
	}
	#endregion
}
