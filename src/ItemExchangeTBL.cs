/*
 * Loads item exchange entries keyed by UID. Each entry names the item received, a maximum count,
 * four material item/amount pairs and a price. Callers can get one entry by UID or the whole
 * dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//==============================================================================
public class ItemExchangeTBLData
{
	public int nUID;
	public int nExchangeItemUID;
	public int nExchangeMaxCount;
	/// <summary>
	/// Both arrays hold four entries. LoadData sizes its loop by the UID array, so the value array
	/// must be at least as long.
	/// </summary>
	public int[] nMaterialItemUID 	= new int[4];
	public int[] nMaterialItemValue = new int[4];
	public int nPrice;
}

//==============================================================================
public class ItemExchangeTBL : Singleton<ItemExchangeTBL>, ITable
{
	private Dictionary<int, ItemExchangeTBLData> dicData = new Dictionary<int, ItemExchangeTBLData>();

	//------------------------------------------------------------------------------
	public override string ToString()
	{
		return string.Format("ItemExchangeTBL({0})", dicData.Count);
	}
	//------------------------------------------------------------------------------
	public bool Initialize()
	{
		return LoadData("TBL", "ItemExchangeTBL");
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
			ItemExchangeTBLData data = new ItemExchangeTBLData();
			int idx = 0;
			data.nUID				= int.Parse(split[idx++]);
			data.nExchangeItemUID	= int.Parse(split[idx++]);
			data.nExchangeMaxCount	= int.Parse(split[idx++]);

            // Material columns alternate id then amount for each of the four slots. A row
            // therefore has 12 columns in all: three header values, eight material values and the
            // price.
            for (int i = 0; i < data.nMaterialItemUID.Length; i++)
            {
                data.nMaterialItemUID[i]	= int.Parse(split[idx++]);
                data.nMaterialItemValue[i]	= int.Parse(split[idx++]);
            }
			data.nPrice				= int.Parse(split[idx++]);
	
			dicData.Add(data.nUID, data);
		}

		reader.Close();
		return true;
	}

	//------------------------------------------------------------------------------
	public static Dictionary<int, ItemExchangeTBLData> GetData()
	{
		// Returns the table's own dictionary rather than a copy, so edits by a caller change later
		// lookups.
		return Inst.dicData;
	}

	//------------------------------------------------------------------------------
	public static ItemExchangeTBLData GetData(int uID)
	{
		ItemExchangeTBLData data = null;
		// An unknown UID logs an error and returns null.
		if (false == Inst.dicData.TryGetValue(uID, out data))
		{
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), uID);
		}
		return data;
	}
}
