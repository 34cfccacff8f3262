/*
 * Loads rows that map a numeric range to a set of allowed result grades and a gold and cash cost,
 * then answers lookups by a value inside those ranges. Initialize fills listData from the table.
 * The static helpers reach it through Inst and find a row with GetData, and Destroy empties it, so
 * a lookup made before Initialize or after Destroy sees no rows.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class ItemMixTBL : Singleton<ItemMixTBL>, ITable
{
	
	/// <summary>
	/// Rows stay in file order, and ranges may overlap (see GetData).
	/// </summary>
	List<itemMixGuaranteed> listData = new List<itemMixGuaranteed>();

	public ItemMixTBL(){}
	
	public override string ToString()
	{
		return string.Format("{0}({1})", this.GetType().Name, listData.Count);
	}
	
	public bool Initialize()
	{
		return LoadData("TBL", this.GetType().Name);
	}

	public void Destroy()
	{
		listData.Clear();
	}
	
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (reader.Open(path, file) == false)
			return false;

		string[] item = null;
		while (reader.ReadLine( out item))
		{
			itemMixGuaranteed item_data = new itemMixGuaranteed();
			int num = 0;

			// Each row is read by position: min, max, five grade flags, gold, then cash. A short
			// row or a non-numeric cell throws instead of making LoadData return false.
			item_data.minvalue	= int.Parse(item[num++]);
			item_data.maxvalue	= int.Parse(item[num++]);
			
			//C,B,A,S,SS
			for(int i =0 ; i< 5; ++i)
				item_data.grade[i] = int.Parse(item[num++])  >= 1? true : false;

			item_data.costGold	= int.Parse(item[num++]);
			item_data.costCash	= int.Parse(item[num++]);
			
			listData.Add(item_data);
		}
		
		reader.Close();
		
		return true;
	}

	/// <summary>
	/// Both ends of the range are inclusive and the loop never breaks, so with overlapping ranges
	/// the last matching row in file order wins. It returns null when no row matches.
	/// </summary>
	static public itemMixGuaranteed GetData(int value)
	{
		itemMixGuaranteed data = null;
		for(int i=0; i< Inst.listData.Count; ++i)
		{
			itemMixGuaranteed _d = Inst.listData[i];
			if(_d.minvalue <= value && value <= _d.maxvalue)
				data = _d;
		}
		return data;
	}
	
	static public void GetMixGuaranteed(int value, out string stMingrade, out string stMaxgrade)
	{
		int nMingrade = 0;
		int nMaxgrade = 0;
		stMingrade = string.Empty;
		stMaxgrade = string.Empty;

		if(Inst.listData.Count == 0)
		{
			Debug.LogErrorFormat("[TBL] {0} : GetMixGuaranteed  is not exists!", Inst);
			return;
		}
		
		//C,B,A,S,SS
		itemMixGuaranteed mixgua_data = GetData(value);
		if(mixgua_data != null)
		{
			// This loop finds the lowest allowed grade and the next one finds the highest. For
			// example, flags false,true,true,false,false give "B" and "A". If no flag is set or no
			// row matches, both indices stay 0 and both strings come back "C".
			for(int i = 0; i < mixgua_data.grade.Length ; ++i)
			{
				if(mixgua_data.grade[i])
				{
					nMingrade = i;
					break;
				}
			}
			for(int i = mixgua_data.grade.Length-1 ; i >=0 ; --i)
			{
				if(mixgua_data.grade[i])
				{
					nMaxgrade = i;
					break;
				}
			}
		}
		else
		{
			Debug.LogErrorFormat("ERROR GetMixGuaranteed  VALUE :{0}", value);
		}
		stMingrade = Inst.convertGrade(nMingrade);
		stMaxgrade = Inst.convertGrade(nMaxgrade);
	}
	
	/// <summary>
	/// Both costs stay 0 when the table is empty or no row covers value.
	/// </summary>
	static public void GetMixCost(int value, out int costGold, out int costCash)
	{
		costGold = 0;
		costCash = 0;

		if(Inst.listData.Count == 0)
		{
			costGold = 0;
			costCash = 0;
			Debug.LogErrorFormat("[TBL] {0} : GetMixGuaranteed  is not exists!", Inst);
			return;
		}

		itemMixGuaranteed mixgua_data = GetData(value);
		if(mixgua_data != null)
		{
			costGold =mixgua_data.costGold;
			costCash =mixgua_data.costCash;
		}
		else
		{
			Debug.LogErrorFormat("ERROR GetMixGuaranteed  VALUE :{0}", value);
		}
	}
	
	/// <summary>
	/// The indices 0..4 follow the flag order; any other value gives "OVER".
	/// </summary>
	public string convertGrade(int grade)
	{
		switch(grade)
		{
			case 0:	return "C";
			case 1:	return "B";
			case 2:	return "A";
			case 3:	return "S";
			case 4:	return "SS";
			default:	return "OVER";
		}
	}
}
