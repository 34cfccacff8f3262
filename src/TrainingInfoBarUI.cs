/*
 * Shows how many of each trainer item the player holds, one label per trainer. Trainers are the
 * table's trainer-category items sorted by uID, and label i shows Trainers[i], so label order
 * follows ascending uID. Apply copies stack counts from an item list into each trainer, and
 * Refresh then writes them out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TrainingInfoBarUI : UIBase
{
	public dgOnUIEvent onAddTrainer;

	[SerializeField] 	Unit.StringUIs stringUIs;

	[SerializeField]	UILabel[] label_GradeValue;

	List<TrainerItem> Trainers;

	public override void Init()
	{
		base.Init();

		Unit.StringUIs.SetLabel(stringUIs, 0, 925602);
		Unit.StringUIs.SetLabel(stringUIs, 1, 925605);
		Unit.StringUIs.SetLabel(stringUIs, 2, 925604);
		Unit.StringUIs.SetLabel(stringUIs, 3, 925603);

		Init_Trainer();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void Init_Trainer()
	{
		Trainers = new List<TrainerItem>(5);

		List<ItemTBLData> tmpList = ItemTBL.GetDataListByCategory(ITEM_EFFECT_CATEGORY.Trainer);
		if( null == tmpList )
			return;

		tmpList.Sort(CompareItemUID);

		foreach(ItemTBLData data in tmpList)
		{
			Trainers.Add(new TrainerItem(data.uID));
		}
	}

	int CompareItemUID(ItemTBLData a, ItemTBLData b)
	{
		if(a.uID < b.uID)
			return -1;
		else if(a.uID > b.uID)
			return 1;
		return 0;
	}

	public void Apply(List<ItemData> itemLst)
	{
		foreach(TrainerItem item in Trainers)
		{
			// A null trainer ends the pass without a Refresh.
			if( null == item )
				return;

			item.ApplyCount(itemLst);
		}

		Refresh();
	}

	public void Refresh()
	{
		if( null == Trainers )
		{
			Init_Trainer();
		}

		// Every label index must exist in Trainers.
		for(int i = 0 ; i < label_GradeValue.Length ; ++i)
		{
			UIUtil.SetLabel(label_GradeValue[i], Trainers[i].itemCount.ToString());
		}
	}

	public void OnClick_Plusbtn()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true);

		if( null != onAddTrainer )
		{
			onAddTrainer();
		}
	}

	public class TrainerItem
	{
		public int itemID { get; private set; }
		public int itemCount { get; set; }

		public TrainerItem(int itemID)
		{
			this.itemID = itemID;
			this.itemCount = 0;
		}

		public void ApplyCount(List<ItemData> itemLst)
		{
			// Takes the first entry with a matching item ID. A null entry stops the scan and keeps
			// the previous count, and no match sets the count to 0.
			foreach(ItemData item in itemLst)
			{
				if( null == item )
					return;
				if( item.nItemID == itemID )
				{
					itemCount = item.nStackCount;
					return;
				}
			}

			itemCount = 0;
		}

		public void Reset()
		{
			itemCount = 0;
		}
	}
}
