/*
 * Loads the homerun buff item definitions keyed by buff id and returns one by id. Each table row
 * fills one HomerunBuffItemData, and lookups log an error and return null for unknown ids.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//==============================================================================
public class HomerunBuffItemData
{
	public int buffID;
	public int buffNameStringID;
	/// <summary>
	/// Starts as an empty string rather than null; LoadData replaces it with the raw third column.
	/// </summary>
	public string buffIcon = string.Empty;
	public int buffMoney;
	public int buffCash;
	public int buffEffect;
	public int buffToolTipStringID;
}

//==============================================================================
public class HomerunBuffItemTBL : Singleton<HomerunBuffItemTBL>, ITable
{
	private Dictionary<int, HomerunBuffItemData> dicData;

	//------------------------------------------------------------------------------
	public HomerunBuffItemTBL()
	{
		dicData = new Dictionary<int, HomerunBuffItemData>();
	}
	public override string ToString()
	{
		return string.Format("HomerunBuffItemTBL({0})", dicData.Count);
	}
	//------------------------------------------------------------------------------
	public bool Initialize()
	{
		return LoadData("TBL", "HomerunBuffItemTBL");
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
			HomerunBuffItemData data = new HomerunBuffItemData();
			int idx = 0;
			data.buffID 			= int.Parse(split[idx++]);
			data.buffNameStringID 	= int.Parse(split[idx++]);
			// The icon column is stored as read, with no parsing or trimming.
			data.buffIcon			= split[idx++];
			data.buffMoney          = int.Parse(split[idx++]);
			data.buffCash           = int.Parse(split[idx++]);
			data.buffEffect			= int.Parse(split[idx++]);
			data.buffToolTipStringID= int.Parse(split[idx++]);

			// Keyed by buffID. A second row with the same id throws ArgumentException, and the
			// rest of the file is not loaded.
			dicData.Add(data.buffID, data);
		}

		reader.Close();
		return true;
	}

	//------------------------------------------------------------------------------
	public static HomerunBuffItemData GetData(int uID)
	{
		HomerunBuffItemData data = null;
		// An unknown id leaves data null, so the caller gets null after the error is logged.
		if(false == Inst.dicData.TryGetValue(uID, out data))
		{
			Debug.LogErrorFormat("[TBL] {0} : buff({1}) is not exists!", Inst.ToString(), uID);
		}
		return data;
	}
}
