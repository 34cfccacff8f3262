/*
 * Maps a percentage to a string id using rows of min and max bounds; GetData returns the first row
 * whose range holds the percentage.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class ManageEnchantPerStringData
{
	public double	min;
	public double	max;
	public int		stringID;
}

[Serializable]
public class ManageEnchantPerStringTBL : Singleton<ManageEnchantPerStringTBL>, ITable
{
	private List<ManageEnchantPerStringData> lstData = new List<ManageEnchantPerStringData>();

	public ManageEnchantPerStringTBL()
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
			ManageEnchantPerStringData md = new ManageEnchantPerStringData();
			int num = 0;
			
			// Raw values are scaled by 100/100000000, so 50000000 in the file becomes 50.0. The
			// invariant culture keeps '.' as the decimal separator whatever the device locale.
			md.min											= double.Parse(item[num++], System.Globalization.CultureInfo.InvariantCulture) / 100000000.0 * 100.0;
			md.max											= double.Parse(item[num++], System.Globalization.CultureInfo.InvariantCulture) / 100000000.0 * 100.0;
			md.stringID										= int.Parse(item[num++]);
			
			lstData.Add(md);
		}
		
		reader.Close();
		
		return true;
	}

	bool TryGetData(double enchantPer, out ManageEnchantPerStringData data)
	{
		for(int i=0; i<lstData.Count; ++i)
		{
			// The lower bound is exclusive and the upper inclusive: with rows 0–10 and 10–20,
			// exactly 10 falls in the first. A value equal to the lowest min matches no row.
			if(lstData[i].min < enchantPer && enchantPer <= lstData[i].max)
			{
				data = lstData[i];
				return true;
			}
		}

		data = null;
		return false;
	}
	
	/// <summary>
	/// Returns null without logging on a miss, unlike the other tables' lookups.
	/// </summary>
	static public ManageEnchantPerStringData GetData(double enchantPer)
	{
		ManageEnchantPerStringData data = null;
		if (!Inst.TryGetData(enchantPer, out data))
		{
			return null;
		}
		
		return data;
	}

}
