/*
 * Loads point brackets, each carrying win, draw and lose result values, into a list. GetResult
 * finds the bracket containing a point total. Initialize must run first, and Destroy clears the
 * list so a reload does not double the brackets.
 */
using System;
using System.Collections.Generic;

public class ClubVersusResultPointData
{
	public int minPoint;
	public int maxPoint;
	public int winResult;
	public int drawResult;
	public int loseResult;
}
public class ClubVersusResultPointTBL : Singleton<ClubVersusResultPointTBL>, ITable 
{
	//---------------------------------------------------//
	#region Member Variables
	//---------------------------------------------------//
	List<ClubVersusResultPointData>		lstData;
	#endregion

	//---------------------------------------------------//
	#region Initialize Methods.
	//---------------------------------------------------//
	public ClubVersusResultPointTBL()
	{
		this.lstData = new List<ClubVersusResultPointData>();
	}

	public override string ToString() {
		return string.Format("ClubVersusResultPointTBL({0})", this.lstData.Count);
	}

	public bool Initialize()
	{
		return this.LoadData("TBL", "ClubVersusResultPointTBL");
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
		// Each row has five integer columns in field order: minPoint, maxPoint, win, draw, lose.
		while (pReader.ReadLine(out strsValue))
		{
			var tblData				= new ClubVersusResultPointData();
			var nIdx				= 0;
			
			tblData.minPoint		= Int32.Parse(strsValue[nIdx++]);
			tblData.maxPoint		= Int32.Parse(strsValue[nIdx++]);
			tblData.winResult		= Int32.Parse(strsValue[nIdx++]);
			tblData.drawResult		= Int32.Parse(strsValue[nIdx++]);
			tblData.loseResult		= Int32.Parse(strsValue[nIdx++]);

			this.lstData.Add(tblData);
		}
		return true;
	}
	#endregion

	//---------------------------------------------------//
	#region Static Methods
	//---------------------------------------------------//
	public static ClubVersusResultPointData GetResult(int currPoint)
	{
		foreach (var data in Singleton<ClubVersusResultPointTBL>.Inst.lstData)
		{
			// Both bounds are inclusive and the first match in file order wins. With brackets 0–99
			// and 100–199, a total of 100 returns the second row and -1 returns null.
			if (data.minPoint <= currPoint && currPoint <= data.maxPoint) 
				return data;
		}
		return null;
	}
	#endregion
}
