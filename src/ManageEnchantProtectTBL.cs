/*
 * Keeps protection cost rows by player kind and card price band; GetCashCost scans them for the
 * cash cost.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class EnchantProtectData
{
	public int	playerKind;
	/// <summary>
	/// The price bounds are long, so a band can exceed the int range.
	/// </summary>
	public long	priceMin;
	public long	priceMax;
	public int	protectMoney;
	public int	protectCash;
}

[Serializable]
public class ManageEnchantProtectTBL : Singleton<ManageEnchantProtectTBL>, ITable
{
	private List<EnchantProtectData> lstData = new List<EnchantProtectData>();

	public ManageEnchantProtectTBL()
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
			EnchantProtectData md = new EnchantProtectData();
			int num = 0;
			
			md.playerKind									= int.Parse(item[num++]);
			md.priceMin										= long.Parse(item[num++]);
			md.priceMax										= long.Parse(item[num++]);
			md.protectMoney									= int.Parse(item[num++]);
			md.protectCash									= int.Parse(item[num++]);
			
			lstData.Add(md);
		}
		
		reader.Close();
		
		return true;
	}

	/// <summary>
	/// Both bounds are inclusive and the first matching row wins. It returns 0 without logging when
	/// nothing matches, so a caller sees no difference between a row whose cash cost is 0 and no
	/// row at all.
	/// </summary>
	static public int GetCashCost(int playerKind, long cardPrice)
	{
		for (int i = 0; i < Inst.lstData.Count; i++)
		{
			EnchantProtectData md = Inst.lstData[i];
			if (playerKind == md.playerKind && md.priceMin <= cardPrice && cardPrice <= md.priceMax)
				return (md.protectCash);
		}
		return 0;
	}
}
