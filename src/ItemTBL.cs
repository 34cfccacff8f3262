/*
 * Holds item definitions keyed by uID, each with numeric fields, an icon name and two option
 * slots. LoadData builds dicData, and lookups by uID hit it directly. Lookups by effect category
 * either scan dicData or use dicUnit, a cache that TryGetData fills lazily with the first item it
 * meets for each category. Destroy clears both dictionaries, so the cache starts empty again after
 * a reload.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;

/// <summary>
/// Holds one option slot's three strings exactly as read from the table, with no parsing.
/// </summary>
public class ItemOptionData
{
	public ItemOptionData(string image, string type, string value)
	{
		this.image = image;
		this.type = type;
		this.value = value;
	}
	
	public string image = string.Empty;
	public string type = string.Empty;
	public string value = string.Empty;
}

public class ItemTBLData
{
    /// <summary>
    /// Item kinds as the shop's main category that sells them.
    /// </summary>
    public static class Type
    {
        public const int EQUIP_BOX = 3;
    }

    public int uID;
	public int itemName;
	public int itemFilter;
	public int itemUseMethod;
	public int itemEffectCategory;
	public int itemEffectValue;
	public int itemProperty;
	public int itemDesc;
	public string itemIcon = string.Empty;

	/// <summary>
	/// These are set only through SetOptionTop and SetOptionBottom, and stay null until LoadData
	/// reaches this item.
	/// </summary>
	public ItemOptionData optionTop				{ get; private set; }
	public ItemOptionData optionBottom			{ get; private set; }

	public int grade;

    /// <summary>
    /// Casts the raw int with no range check, so a number with no matching enum member still comes
    /// back.
    /// </summary>
    public ITEM_FILTER filter
    {
        get { return (ITEM_FILTER)itemFilter; }
    }

    public ITEM_EFFECT_CATEGORY effectCategory
    {
        get { return (ITEM_EFFECT_CATEGORY)itemEffectCategory; }
    }

	
	/// <summary>
	/// itemName is a string id, not text; the text comes from the shared string lookup.
	/// </summary>
	public string GetItemName()
	{
		return Manage.Utility.GetString(itemName);
	}
	
	public void SetOptionTop(string image, string type, string value)
	{
		optionTop = new ItemOptionData(image, type, value);
	}

	public void SetOptionBottom(string image, string type, string value)
	{
		optionBottom = new ItemOptionData(image, type, value);
	}
}

[Serializable]
public class ItemTBL : Singleton<ItemTBL>, ITable
{
    /// <summary>
    /// The primary store; a duplicate uID in the table makes Dictionary.Add throw and stops the
    /// load.
    /// </summary>
    private Dictionary<int, ItemTBLData> dicData = new Dictionary<int, ItemTBLData>();
    /// <summary>
    /// A cache of one item per category, filled only by TryGetData.
    /// </summary>
    private Dictionary<ITEM_EFFECT_CATEGORY, ItemTBLData> dicUnit = new Dictionary<ITEM_EFFECT_CATEGORY, ItemTBLData>();

    public ItemTBL()
	{
	}
    
	public override string ToString()
	{
		return string.Format("{0}({1})", this.GetType().Name, dicData.Count);
	}
	
	public bool Initialize()
	{
		return LoadData("TBL", this.GetType().Name);
	}

    public void Destroy()
    {
        dicData.Clear();
        dicUnit.Clear();
    }
	
	//--------------------------------------------------------------------------------------------------
	
	bool LoadData(string path, string file)
	{
		// Columns are read by position: nine item fields, three strings for the top option, three
		// for the bottom, then grade. A short row throws.
		TableReader reader = new TableReader();
		if (reader.Open(path, file) == false)
			return false;


		string[] item = null;
		while (reader.ReadLine( out item))
		{
			ItemTBLData item_data = new ItemTBLData();
			int num = 0;

			item_data.uID = int.Parse(item[num++]);
			item_data.itemName = int.Parse(item[num++]);
			item_data.itemFilter = int.Parse(item[num++]);
			item_data.itemUseMethod = int.Parse(item[num++]);
			item_data.itemEffectCategory = int.Parse(item[num++]);
			item_data.itemEffectValue = int.Parse(item[num++]);
			item_data.itemProperty = int.Parse(item[num++]);
			item_data.itemDesc = int.Parse(item[num++]);
			item_data.itemIcon = item[num++];

			//item_1p
			{
				string image = item[num++];
				string type = item[num++];
				string value = item[num++];
				item_data.SetOptionTop(image, type, value);
			}

			//item_2p
			{
				string image = item[num++];
				string type = item[num++];
				string value = item[num++];
				item_data.SetOptionBottom(image, type, value);
			}

			item_data.grade = int.Parse(item[num++]);
			
			dicData.Add(item_data.uID, item_data);
		}
		
		reader.Close();
		
		return true;
	}
    
    /// <summary>
    /// A cached hit returns at once. Otherwise it takes the first item in dictionary enumeration
    /// order whose category matches and caches it, so later calls return that same item until
    /// Destroy. A miss is not cached, so each failed call scans again.
    /// </summary>
    private bool TryGetData(ITEM_EFFECT_CATEGORY category, out ItemTBLData data)
    {
        if (dicUnit.TryGetValue(category, out data))
        {
            return true;
        }

        foreach (KeyValuePair<int, ItemTBLData> _kv in dicData)
        {
            if (_kv.Value.effectCategory == category)
            {
                data = _kv.Value;
                dicUnit.Add(category, data);
                return true;
            }
        }

        data = null;
        return false;
    }

	static public ItemTBLData GetData(int uID)
	{
		ItemTBLData data = null;
        if (!Inst.dicData.TryGetValue(uID, out data))
		{
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst, uID);
		}

		return data;
	}

    /// <summary>
    /// Logs and returns null when no item has this category.
    /// </summary>
    static public ItemTBLData GetDataByCategory(ITEM_EFFECT_CATEGORY category)
	{
        ItemTBLData data = null;
        if (!Inst.TryGetData(category, out data))
		{
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst, category);
		}

		return data;
	}

    /// <summary>
    /// Unlike GetDataByCategory, it returns every match in a new list on each call. It gives an
    /// empty list rather than null and does not touch dicUnit.
    /// </summary>
    static public List<ItemTBLData> GetDataListByCategory(ITEM_EFFECT_CATEGORY category)
    {
        List<ItemTBLData> lst = new List<ItemTBLData>();

        foreach (KeyValuePair<int, ItemTBLData> _kv in Inst.dicData)
        {
            if (category == _kv.Value.effectCategory)
                lst.Add(_kv.Value);
        }

        return lst;
    }
	
}
