/*
 * Maps each type number to its two string ids, read from a four-column table whose second column
 * is ignored, and hands the whole map to callers.
 */
using System;
using System.Collections.Generic;

//==============================================================================
public class HOFTypeDefineData
{
	public int 		Type;
	public int 		NameStringID;
	public int 		NameExStringID;
}

//==============================================================================
public class HOFTypeDefineTBL : Singleton<HOFTypeDefineTBL>, ITable
{
	private Dictionary<int, HOFTypeDefineData> dicData = new Dictionary<int, HOFTypeDefineData>();

	//------------------------------------------------------------------------------
	public override string ToString()
	{
		return string.Format("HOFTypeDefineTBL({0})", dicData.Count);
	}
	//------------------------------------------------------------------------------
	public bool Initialize()
	{
		return LoadData("TBL", "HOFTypeDefineTBL");
	}
	//------------------------------------------------------------------------------
	public void Destroy()
	{
		dicData.Clear();
	}
	//------------------------------------------------------------------------------
	private bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (false == reader.Open(path, file, false)) return false;

		string[] split;
		while (reader.ReadLine(out split))
		{
			HOFTypeDefineData data = new HOFTypeDefineData();
			int idx = 0;
			
			data.Type 				= int.Parse(split[idx++]);
			// Skips the second column so the two string ids come from the third and fourth
			// columns.
			idx++;
				
			data.NameStringID	 	= int.Parse(split[idx++]);
			data.NameExStringID 		= int.Parse(split[idx++]);	

			// A repeated Type makes Dictionary.Add throw ArgumentException, which ends the load.
			dicData.Add(data.Type, data);
		}

		reader.Close();
		return true;
	}
	
	//------------------------------------------------------------------------------
	public static Dictionary<int, HOFTypeDefineData> GetDataList()
	{
		// Returns the table's own dictionary rather than a copy, so any change a caller makes
		// shows up in every later lookup.
		return Inst.dicData;
	}
}
