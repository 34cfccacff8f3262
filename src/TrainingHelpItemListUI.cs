/*
 * Shows the list of training time-shortening items for one training slot and lets the player
 * choose how many of each to use. Init builds one pooled TrainingHelpItemUI row per item from the
 * shortening table, sorted by effect value, and pairs row i with the TrainingHelper entry at index
 * i. Apply binds a slot. Each arrow tap changes that row's HelpItem counts and then calls back
 * into Refresh, which recomputes the total through the helper and switches the time display and OK
 * button. OK shows a confirmation message and hands the chosen items to onClickItemUse.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Manage;

public class TrainingHelpItemListUI : UIBase
{
	public delegate void OnClick();

	public delegate void dgOnClickUseItem(byte slotIndex, List<ItemData> lstItem);

	public OnClick onClickCancel;

	public dgOnClickUseItem onClickItemUse;

	[SerializeField] 	UIGrid uiGrid;
	
	[SerializeField] 	UIScrollView uiScroll;

	[SerializeField]	List<TrainingHelpItemUI> helpItemUIs;

	[SerializeField]	Unit.StringUIs stringUIs;

	[SerializeField]	GameObject goNoneTimeRoot;
	[SerializeField]	GameObject goUsedTimeRoot;

	[SerializeField]	UILabel label_shortenTime;
	[SerializeField]	UIButton uiOkButton;

	public TrainingHelper helper { get; private set; }
	public TrainingSlotData slot { get; private set; }
	/// <summary>
	/// -1 means no slot has been applied yet.
	/// </summary>
	public int slotIndex { get { return null != slot ? slot.slotIndex : -1; } }

	public GameObjectPool goPool { get; private set; }
	
	/// <summary>
	/// Each access rebuilds the list from the tables, so Init builds it twice: once for the pooled
	/// rows and once for the helper. Both copies come out in the same sorted order.
	/// </summary>
	List<ItemTBLData> itemTBLlist { get { return GetItemTBLDataList(); } }

	public override void Init()
	{
		base.Init();

		Init_HelpItemUI();		

		helper = new TrainingHelper(itemTBLlist);

		// Rows and helper entries come from the same sorted table list, so the running index pairs
		// each row with the item it displays.
		int index = 0;
		foreach(TrainingHelpItemUI helpUI in helpItemUIs)
		{
			if( null != helpUI )
			{
				helpUI.Init();

				helpUI.Apply(helper.At(index++));
				// Both arrows go to one handler because the row has already changed its own
				// counts, and the list only needs a full Refresh.
				helpUI.onClickUp = OnClick_ArrowBtn;
				helpUI.onClickDown = OnClick_ArrowBtn;
			}
		}

		Unit.StringUIs.SetLabel(stringUIs, 0, 900081);
		Unit.StringUIs.SetLabel(stringUIs, 1, 900082);
		Unit.StringUIs.SetLabel(stringUIs, 2, 925620);
		Unit.StringUIs.SetLabel(stringUIs, 3, 925658);
	}

	public override void Clear()
	{
		foreach(TrainingHelpItemUI helpUI in helpItemUIs)
		{
			if( null != helpUI )
			{
				helpUI.Clear();
			}
		}

		helper = null;

		base.Clear();
	}

	public void Update()
	{
		if( null == slot )
			return;

		// Closes the panel through onClickCancel as soon as the bound slot finishes, and repeats
		// this each frame while the slot stays complete.
		if( slot.isComplete )
		{
			OnClick_CancelBtn();
		}
	}

	List<ItemTBLData> GetItemTBLDataList()
	{
		List<int> itemIDLst = TrainingTimeShortenTBL.GetDataList();
		// Table IDs with no ItemTBL entry are dropped, and an empty ID list yields null rather
		// than an empty list.
		if( 0 < itemIDLst.Count )
		{
			List<ItemTBLData> tblData = new List<ItemTBLData>(itemIDLst.Count);
			foreach(int itemID in itemIDLst)
			{
				ItemTBLData data = ItemTBL.GetData(itemID);
				if(null != data)
				{
					tblData.Add(data);
				}
			}

			tblData.Sort(CompareEffectValue);

			return tblData;
		}

		return null;
	}

	/// <summary>
	/// Orders by itemEffectValue from largest to smallest, e.g. effects 10, 60, 30 become 60, 30,
	/// 10.
	/// </summary>
	int CompareEffectValue(ItemTBLData a, ItemTBLData b)
	{
		if(a.itemEffectValue < b.itemEffectValue)
			return 1;
		else if(a.itemEffectValue > b.itemEffectValue)
			return -1;
		return 0;
	}

	void Init_HelpItemUI()
	{
		int count = itemTBLlist.Count;
		
		goPool = GameObjectPool.MakeComponent(base.gameObject, UIManager.LoadOBJ(new UIResc("TeamManage/TrainingHelpItemUI")), count, count);

		helpItemUIs = new List<TrainingHelpItemUI>();
		for(int i = 0 ; i < count ; ++i)
		{
			// Rows are added as children of the grid, and the scroll view and grid are reset
			// afterwards so the new rows get laid out.
			GameObject uiObj = goPool.AddChild(uiGrid.gameObject);
			if( null != uiObj )
			{
				helpItemUIs.Add(uiObj.GetComponent<TrainingHelpItemUI>());
			}
		}
		
		uiScroll.ResetPosition();
		uiGrid.Reposition();
	}

    int GetItemTBLDataCount()
    {
        var dataList = ItemTBL.GetDataListByCategory(ITEM_EFFECT_CATEGORY.TraiingHelpItem);
        return null != dataList ? dataList.Count : 0;
    }

	public void Apply(TrainingSlotData slot)
	{
		this.slot = slot;

		// Reset reloads each item's held stack and clears its counts, so reopening the list for a
		// slot starts from zero used items.
		helper.Reset(slot);
		Refresh();
	}

	public void Refresh()
	{
		// Action must run before the rows refresh. It sums the shortening time and sets each
		// item's plus-limit flag, which the rows read for their arrow buttons.
		helper.Action();

		foreach(TrainingHelpItemUI helpUI in helpItemUIs)
		{
			if( helpUI != null )	helpUI.Refresh();
		}

		if( helper.isUsable )
		{
			// shortenTime is in minutes. Under 60 it uses format 925635 with minutes and seconds;
			// otherwise it uses format 925611 with days, hours and minutes, e.g. 90 gives 0 days,
			// 1 hour, 30 minutes.
			TimeSpan shortenTimeSpan = new TimeSpan(0, helper.shortenTime, 0);
			UIUtil.SetLabel(label_shortenTime
				, helper.shortenTime < 60 ? Utility.GetStringFormat(925635, shortenTimeSpan.Minutes, shortenTimeSpan.Seconds)
					: Utility.GetStringFormat(925611, shortenTimeSpan.Days, shortenTimeSpan.Hours, shortenTimeSpan.Minutes));

			UIUtil.SetActive(goNoneTimeRoot, false);
			UIUtil.SetActive(goUsedTimeRoot, true);
			UIUtil.SetEnable(uiOkButton, true);
		}
		else
		{
			UIUtil.SetActive(goNoneTimeRoot, true);
			UIUtil.SetActive(goUsedTimeRoot, false);
			UIUtil.SetEnable(uiOkButton, false);
		}		
	}

	void OnClick_ArrowBtn()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true);

		Refresh();
	}

	void OnClick_CancelBtn()
	{
		if( null != onClickCancel )
		{
			onClickCancel();
		}		
	}

	public void OnClick_OKBtn()
	{
		// Nothing happens when no item has a positive used count.
		List<ItemData> lstItem = helper.UsedItems();
		if( 0 >= lstItem.Count )	return;

		// The message is shown before the callback. OnMessageUI sorts this same list by item ID,
		// so onClickItemUse receives it in that order.
		OnMessageUI(lstItem);

		if( null != onClickItemUse )
		{
			onClickItemUse((byte)slotIndex, lstItem);
		}
	}

    /// <summary>
    /// Presses the plus arrow of every row that shows itemID, as if it were tapped, which also
    /// triggers the list Refresh.
    /// </summary>
    public void OnTutorial_UsedItem(int itemID)
    {
        foreach( var item in helpItemUIs )
        {
            if( item.helpItemID == itemID )
            {
                item.OnClick_Up();
            }
        }
    }

	void OnMessageUI(List<ItemData> lst)
	{
		if( null == lst ) return;

		lst.Sort(CompareByItemData);

		int time = helper.shortenTime;
		// Converts the shortening minutes to whole hours for the message, e.g. 150 minutes becomes
		// 2.
		int usedTime = 0 == time ? 0 : time / 60;

		SetMessageUI(lst, usedTime);
	}

	void SetMessageUI(List<ItemData> tempLst, int usedTime)
	{
		// There is one string per list size. Lists of more than three items, or of none, show no
		// message.
		switch( tempLst.Count )
		{
		case 1:
			MessageUI.Active(
				string.Format(Utility.GetString(925655)
					, Utility.GetItemName(tempLst[0].nItemID, 0, true)
					, tempLst[0].nStackCount
					, usedTime)
				, -1f, true, false, null, true);
			break;

		case 2:
			MessageUI.Active(
				string.Format(Utility.GetString(925656)
					, Utility.GetItemName(tempLst[0].nItemID, 0, true)
					, tempLst[0].nStackCount
					, Utility.GetItemName(tempLst[1].nItemID, 0, true)
					, tempLst[1].nStackCount
					, usedTime)
				, -1f, true, false, null, true);
			break;

		case 3:
			MessageUI.Active(
				string.Format(Utility.GetString(925657)
					, Utility.GetItemName(tempLst[0].nItemID, 0, true)
					, tempLst[0].nStackCount
					, Utility.GetItemName(tempLst[1].nItemID, 0, true)
					, tempLst[1].nStackCount
					, Utility.GetItemName(tempLst[2].nItemID, 0, true)
					, tempLst[2].nStackCount
					, usedTime)
				, -1f, true, false, null, true);
			break;
		}
	}

	/// <summary>
	/// Ascending by nItemID.
	/// </summary>
	int CompareByItemData(ItemData left, ItemData right)
	{
		if(left.nItemID < right.nItemID)
			return -1;
		else if(left.nItemID > right.nItemID)
			return 1;

		return 0;
	}
}
