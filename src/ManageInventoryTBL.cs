/*
 * Maps an inventory count to an increase amount and a cost; GetCost returns the matching row.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class ManageInventoryTBLData
{
	public int		Num;
	public int		IncreaseNum;
	public int		Cost;
}

[Serializable]
public class ManageInventoryTBL : Singleton<ManageInventoryTBL>, ITable
{
	List<ManageInventoryTBLData> lstData = new List<ManageInventoryTBLData>();

	public ManageInventoryTBL()
	{
	}
	
	public override string ToString()
	{
		return string.Format("{0}({1})", this.GetType().Name, lstData.Count);
	}
	
	public bool Initialize()
	{
		return LoadData("TBL", this.GetType().Name);
	}
	
	public void Destroy()
	{
		lstData.Clear();
	}

	//--------------------------------------------------------------------------------------------------
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (reader.Open(path, file) == false)
			return false;
		
		string[] item = null;
		while (reader.ReadLine( out item))
		{
			ManageInventoryTBLData md = new ManageInventoryTBLData();
			int num = 0;
			
			md.Num										= int.Parse(item[num++]);
			md.IncreaseNum								= int.Parse(item[num++]);
			md.Cost										= int.Parse(item[num++]);
			
			lstData.Add(md);
		}
		
		reader.Close();
		
		return true;
	}

	/// <summary>
	/// Returns the first row whose Num equals num exactly. There is no range matching, so a count
	/// between rows returns null.
	/// </summary>
	ManageInventoryTBLData TryGetData(int num)
	{
		for(int i=0; i<lstData.Count; ++i)
		{
			if(num == lstData[i].Num)
				return lstData[i];
		}
		return null;
	}

	/// <summary>
	/// Returns the whole row, or null without logging, not only the cost.
	/// </summary>
	static public ManageInventoryTBLData GetCost(int num)
	{
		return (Inst.TryGetData(num));
	}
}
