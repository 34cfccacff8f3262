/*
 * Keeps track, for one training slot, of how many of each shortening item are chosen and the total
 * minutes they would cut. The constructor makes one HelpItem per table entry, in list order. Reset
 * binds a slot and reloads held stacks. Action then sums each item's minutes, and when the total
 * reaches the slot's remaining time it blocks further increases on every item. UsedItems turns the
 * chosen counts into ItemData entries.
 */
using System;
using System.Collections.Generic;

public class TrainingHelper
{
	List<HelpItem> items { get; set; }
	TrainingSlotData slotData { get; set; }

	public int shortenTime { get; private set; }
	/// <summary>
	/// True once the chosen items add any shortening time.
	/// </summary>
	public bool isUsable { get { return 0 < shortenTime ? true : false; } }

	public TrainingHelper(List<ItemTBLData> itemTBLlist)
	{
		if( null == itemTBLlist )
			return;

		items = new List<HelpItem>(itemTBLlist.Count);
		foreach(ItemTBLData tbl in itemTBLlist)
		{
			items.Add(new HelpItem(tbl.uID));
		}
	}

	public void Reset(TrainingSlotData data)
	{
		slotData = data;
		shortenTime = 0;

		foreach(HelpItem item in items)
		{
			item.Reset();
		}
	}

	public void Action()
	{
		if( null == slotData )
			return;

		CalculateTime();

		// With 50 minutes left and a 30-minute item used twice, 60 is at least 50, so limit is
		// true. Every plus arrow is then disabled while minus stays available.
		TimeSpan remainTime = slotData.expireTimer.remainTime;
		TimeSpan shortenTimeSpan = new TimeSpan(0, shortenTime, 0);

		bool limit = remainTime <= shortenTimeSpan ? true : false;

		foreach(HelpItem item in items)
		{
			item.OnPlusBreak(limit);
		}
	}

	public HelpItem At(int index)
	{
		if( index < 0 || items.Count <= index )
			return null;

		return items[index];
	}

	public List<ItemData> UsedItems()
	{
		List<ItemData> lst = new List<ItemData>(3);
		foreach(HelpItem item in items)
		{
			if( 0 < item.usedCount )
			{
				// The third argument is the chosen use count.
				lst.Add(new ItemData(item.uniqueID, item.itemID, item.usedCount));
			}
		}

		return lst;
	}

	void CalculateTime()
	{
		shortenTime = 0;
		foreach(HelpItem item in items)
		{
			shortenTime += item.shortenTime;
		}
	}

	/// <summary>
	/// When set, this delegate replaces the ItemManager lookup for held items.
	/// </summary>
	public static dgGetTrainingItem getTrainingItem;
	static ItemData GetTrainingItem(int itemID)
	{
		if( null != getTrainingItem )
		{
			return getTrainingItem(itemID);
		}

		return Singleton<ItemManager>.Inst.GetItemByItemID(itemID);
	}

	public delegate ItemData dgGetTrainingItem(int itemID);

	public class HelpItem
	{	
		public int itemID { get; private set; }
		public ItemData itemData { get; private set; }

		public bool isValid { get { return null == itemData ? false : true; } }

		public int uniqueID { get { return null == itemData ? 0 : itemData.nUniqueID; } }
		public int holdCount { get { return null == itemData ? 0 : itemData.nStackCount; } }

		public int usedCount { get; private set; }
		public int remainCount { get { return holdCount - usedCount; } }

		public int shortenTime { get; private set; }
		public bool isPlusBreak { get; private set; }

		/// <summary>
		/// Plus is off when nothing remains or when the slot's time limit has been reached.
		/// </summary>
		public bool isPlusEnable { get { return 0 >= remainCount || isPlusBreak ? false : true; } }
		public bool isMinusEnable { get { return 0 >= usedCount ? false : true; } }

		public HelpItem(int itemID)
		{
			this.itemID = itemID;

			this.itemData = null;
			this.usedCount = 0;

			this.shortenTime = 0;

			this.isPlusBreak = false;
		}

		public void Reset()
		{
			// Reloads the held item so remainCount follows the current inventory. If the lookup
			// finds nothing, itemData is null and the item adds no time.
			itemData = GetTrainingItem(itemID);
			usedCount = 0;
			shortenTime = 0;
			isPlusBreak = false;
		}

		public bool OnPlus()
		{
			if( 0 < remainCount )
			{
				usedCount++;
				return CalculateTime();
			}

			return false;
		}

		public bool OnMinus()
		{
			if( 0 < usedCount )
			{
				usedCount--;
				return CalculateTime();
			}

			return false;
		}

		public void OnPlusBreak(bool value)
		{
			isPlusBreak = value;
		}

		bool CalculateTime()
		{
			shortenTime = 0;
			if( null == itemData )
				return false;

			// E.g. effect value 30 and 2 uses give 60.
			shortenTime = itemData.nItemEffValue * usedCount;
			return true;
		}
	};
}
