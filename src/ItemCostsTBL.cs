/*
 * Reads grade/value pairs from the table file into a dictionary keyed by grade. It returns the
 * value for a grade, or 0 with a logged error when the grade is absent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//==============================================================================
public class itemMixValue
{
	public int grade;
	public int value;
}

//==============================================================================
public class ItemCostsTBL : Singleton<ItemCostsTBL>, ITable
{
	 /// <summary>
	 /// One entry per grade; a repeated grade throws ArgumentException from Dictionary.Add during
	 /// loading.
	 /// </summary>
	 private Dictionary<int, itemMixValue> dicData;

	//------------------------------------------------------------------------------
	public ItemCostsTBL() 
	{ 
		dicData = new Dictionary<int, itemMixValue>();
	}
	public override string ToString()
	{
		return string.Format("ItemCostsTBL({0})", dicData.Count);
	}
	//------------------------------------------------------------------------------
	public bool Initialize()
	{
		return LoadData("TBL", "ItemCostsTBL");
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
			itemMixValue data = new itemMixValue();
			int idx = 0;
			data.grade       = int.Parse(split[idx++]);
			data.value = int.Parse(split[idx++]);
			dicData.Add(data.grade, data);
		}

		reader.Close();
		return true;
	}
	
	//------------------------------------------------------------------------------
	public static int GetItemMixValue(int itemgrade)
	{
		itemMixValue value = null;
		// A missing grade yields 0, the same as a grade stored with value 0, so the log is the
		// only sign of the miss.
		if(false == Inst.dicData.TryGetValue(itemgrade, out value))
		{
			Debug.LogErrorFormat("[TBL] {0} : ItemCostsTBL : GRADE ({1}) is not exists!", Inst.ToString(), itemgrade);
			return 0;
		}
		return value.value;
	}
}
