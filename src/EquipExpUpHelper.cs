/*
 * Tracks which experience material items are selected to be spent on equipment. Apply rebuilds one
 * HelpItem per table row. Each HelpItem pairs the table row with the matching inventory item from
 * ItemManager and counts how many are selected. The helper's OnPlus and OnMinus find an entry by
 * item ID and adjust its count, addExps sums the experience of the selection, and UsedItems turns
 * the selection into ItemData entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipExpUpHelper
{
	public class HelpItem
	{
		public HelpItem(int _itemID)
		{
			ItemTBLData itemData = ItemTBL.GetData(_itemID);
			SetData(itemData);
		}
		public HelpItem(ItemTBLData _itemTBLData)
		{
			SetData(_itemTBLData);
		}

		public ItemData itemData { get; private set; }
		public int itemID 	{ get { return null == itemData ? 0 : itemData.nItemID; } }
		public int uniqueID 	{ get { return null == itemData ? 0 : itemData.nUniqueID; } }
		public int holdCount	{ get { return null == itemData ? 0 : itemData.nStackCount; } }
		public bool isValid		{ get { return null != itemData; } }

		public ItemTBLData itemTBLData { get; private set; }
		public int itemNameID 	{ get { return null == itemTBLData ? 0 : itemTBLData.itemName; } }
		public int itemExp 		{ get { return null == itemTBLData ? 0 : itemTBLData.itemEffectValue; } }
		public bool isValidTBLData	{ get { return null != itemTBLData; } }

		public int usedCount { get; private set; }
		/// <summary>
		/// Stack size left after the selection, e.g. 5 held and 2 used leaves 3.
		/// </summary>
		public int remainCount { get { return holdCount - usedCount; } }
		public bool isPlusBreak { get; private set; }

		public bool isPlusEnable { get { return 0 < remainCount && false == isPlusBreak; } }
		public bool isMinusEnable { get { return 0 < usedCount; } }

		void SetData(ItemTBLData _itemTBLData)
		{
            itemTBLData = _itemTBLData;
            if (null != _itemTBLData)
			{
				// When the inventory has no such item, an ItemData is built from the table row
				// instead, so the entry still has data.
				itemData = Singleton<ItemManager>.Inst.GetItemByItemID(_itemTBLData.uID);
				if (null == itemData)
				{
					itemData = new ItemData(0, _itemTBLData.uID, 0, (int)_itemTBLData.effectCategory, _itemTBLData.itemEffectValue, _itemTBLData.itemFilter, false, 0, 0, 0);
				}
			}
			usedCount = 0;
			isPlusBreak = false;
		}

		public void Reset()
		{
			usedCount = 0;
			isPlusBreak = false;
		}

		/// <summary>
		/// Checks only remainCount; the break flag is read through isPlusEnable, not here.
		/// </summary>
		public bool OnPlus()
		{
			if (0 < remainCount)
			{
				++usedCount;
				return true;
			}
			return false;
		}
		public bool OnMinus()
		{
			if (0 < usedCount)
			{
				--usedCount;
				return true;
			}
			return false;
		}
		public void OnPlusBreak(bool bActive)
		{
			isPlusBreak = bActive;
		}
	}

	public List<HelpItem> items { get; private set; }
    public int addExps { get { return GetAddExpPoint(); } }
    public bool isValid { get { return null != items && 0 < items.Count; } }
    
    /// <summary>
    /// Entries are rebuilt from scratch, so earlier selections are lost; each entry looks its row
    /// up again by uID.
    /// </summary>
    public void Apply(List<ItemTBLData> itemTBLlist)
    {
        Clear();

        foreach (ItemTBLData data in itemTBLlist)
        {
            items.Add(new HelpItem(data.uID));
        }
    }

	/// <summary>
	/// The list is created on first use, so Apply must run before At, addExps or UsedItems read
	/// items.
	/// </summary>
	void Clear()
	{
		if (null == items)
			items = new List<HelpItem>();
		items.Clear();
	}

	public HelpItem At(int index)
	{
		if (index < 0 || items.Count <= index)
			return null;
		return items[index];
	}

	/// <summary>
	/// Returns the first entry with that item ID, or null when there is none or the list is empty.
	/// </summary>
	public HelpItem Find(int itemID)
	{
		if (null != items && 0 < items.Count)
		{
			foreach (HelpItem helpItem in items)
			{
				if (helpItem.itemID == itemID)
					return helpItem;
			}
		}
		return null;
	}

	public HelpItem OnPlus(int itemID)
	{
		HelpItem helpItem = Find(itemID);
		if (null != helpItem)
		{
			helpItem.OnPlus();
		}
		return helpItem;
	}
	public HelpItem OnMinus(int itemID)
	{
		HelpItem helpItem = Find(itemID);
		if (null != helpItem)
		{
			helpItem.OnMinus();
		}
		return helpItem;
	}

	/// <summary>
	/// Sums itemExp times usedCount, e.g. 3 of a 50-point item plus 1 of a 200-point item gives
	/// 350.
	/// </summary>
	int GetAddExpPoint()
	{
		int addExp = 0;
		foreach (var helpItem in items)
		{
			addExp += helpItem.itemExp * helpItem.usedCount;
		}
		return addExp;
	}

	/// <summary>
	/// Sets the break flag on every entry; while it is true, isPlusEnable is false for all of them.
	/// </summary>
	public void OnPlusBreak(bool bActive)
	{
		if (null != items && 0 < items.Count)
		{
			foreach (HelpItem helpItem in items)
			{
				helpItem.OnPlusBreak(bActive);
			}
		}
	}

	/// <summary>
	/// Only entries with a selection and a positive uniqueID are listed, each carrying its
	/// uniqueID, itemID and usedCount.
	/// </summary>
	public List<ItemData> UsedItems()
	{
		List<ItemData> usedItems = new List<ItemData>(3);
		foreach (HelpItem helpItem in items)
		{
			if (0 < helpItem.usedCount && 0 < helpItem.uniqueID)
			{
				usedItems.Add(new ItemData(helpItem.uniqueID, 
				                           helpItem.itemID, 
				                           helpItem.usedCount, 
				                           0, 0, 0, false, 0, 0, 0));
			}
		}
		return usedItems;
	}
}
