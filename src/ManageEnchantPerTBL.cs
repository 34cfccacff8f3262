/*
 * Holds enchant rows for each player kind, each with a base level, a money value and ten success
 * percentages; lookup is a linear scan on kind and base.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// 인챈트 확률
[Serializable]
public class EnchantPerData
{
	public int		playerKind;
	public int		enchantBase;			// 인챈트 기준 % (현재 등급 ~ 80%)
	public int		enchantMoney;
	public double[]	enchantPerValue = new double[10]; // 인챈트 성공 확률 (81% ~ 90%)
}

[Serializable]
public class ManageEnchantPerTBL : Singleton<ManageEnchantPerTBL>, ITable
{
	private List<EnchantPerData> lstData = new List<EnchantPerData>();

	public ManageEnchantPerTBL()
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
			EnchantPerData md = new EnchantPerData();
			int num = 0;
			
			md.playerKind									= int.Parse(item[num++]);
			md.enchantBase									= int.Parse(item[num++]);
			md.enchantMoney									= int.Parse(item[num++]);
			// The ten cells come in order after the three ints and get the same scaling, so
			// 12345678 becomes 12.345678.
			for(int i=0; i<md.enchantPerValue.Length; ++i)
				md.enchantPerValue[i]						= double.Parse(item[num++], System.Globalization.CultureInfo.InvariantCulture) / 100000000.0 * 100.0;
			
			lstData.Add(md);
		}
		
		reader.Close();
		
		return true;
	}
	
	/// <summary>
	/// Returns the first row in file order that matches both kind and base; a later duplicate is
	/// never returned.
	/// </summary>
	bool TryGetData(int playerKind, int enchantValue, out EnchantPerData data)
	{
		for(int i=0; i<lstData.Count; ++i)
		{
			EnchantPerData _d = lstData[i];
			if(_d.playerKind == playerKind && _d.enchantBase == enchantValue)
			{
				data = _d;
				return true;
			}
		}

		data = null;
		return false;
	}
	
	/// <summary>
	/// Logs and returns null when no row matches.
	/// </summary>
	static public EnchantPerData GetData(int playerKind, int enchantValue)
	{
		EnchantPerData data = null;
		if (!Inst.TryGetData(playerKind, enchantValue, out data))
		{
			Debug.LogErrorFormat("[TBL] {0} : data({1},{2}) is not exists!", Inst, playerKind, enchantValue);
			return null;
		}
		
		return data;
	}

}
