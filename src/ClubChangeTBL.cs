/*
 * Loads rows pairing an integer id with two float amounts into the singleton's list, and finds a
 * row by that id. Initialize reads the "ClubChangeTBL" file and must run before GetChangeData;
 * Destroy empties the list.
 */
using System.Collections.Generic;

public class ClubChangeTBL : Singleton<ClubChangeTBL>, ITable 
{
	//---------------------------------------------------//
	#region Member Variables
	//---------------------------------------------------//
	List<ClubChangeData>		lstData;
	#endregion

	//---------------------------------------------------//
	#region Initialize Methods.
	//---------------------------------------------------//
	public ClubChangeTBL()
	{
		lstData = new List<ClubChangeData>();
	}

	public override string ToString() {
		return string.Format("ClubChangeTBL{0}", this.lstData.Count);
	}

	public bool Initialize()
	{
		return this.LoadData("TBL", "ClubChangeTBL");
	}

	public void Destroy()
	{
		this.lstData.Clear();	
	}

	/// <summary>
	/// Returns false only when the file cannot be opened. A malformed field throws from Parse, and
	/// a row with fewer than three columns throws IndexOutOfRangeException.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader pReader = new TableReader();
		if (!pReader.Open(path, file, false)) return false;

		string[] strsValue;
		while (pReader.ReadLine(out strsValue))
		{
			var tblData			= new ClubChangeData();
			var nIdx			= 0;
			
			tblData.uID			= int.Parse(strsValue[nIdx++]);
			// Both amounts use the invariant culture, so "1.5" parses the same under any system
			// locale.
			tblData.GoldCount	= float.Parse(strsValue[nIdx++], System.Globalization.CultureInfo.InvariantCulture);
			tblData.DiaCount	= float.Parse(strsValue[nIdx++], System.Globalization.CultureInfo.InvariantCulture);

			this.lstData.Add(tblData);
		}
		pReader.Close();
		return true;
	}
	#endregion

	//---------------------------------------------------//
	#region Static Methods
	//---------------------------------------------------//
	public static ClubChangeData GetChangeData(int uID)
	{
		// This is a linear scan, so with duplicate ids the first row loaded wins. An unknown id
		// returns null without logging.
		foreach (var data in Singleton<ClubChangeTBL>.Inst.lstData)
		{
			if (data.uID == uID) 
				return data;
		}
		return null;
	}
	#endregion
}
