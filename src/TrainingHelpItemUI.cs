/*
 * One row of the shortening-item list. It shows a TrainingHelper.HelpItem's remaining stack, used
 * count and arrow states. On an arrow tap it changes that HelpItem's count and then notifies the
 * owning list, which refreshes every row.
 */
using UnityEngine;
using Manage;

public class TrainingHelpItemUI : UIDragScrollView
{
	public delegate void dgOnClick();

	public dgOnClick onClickUp;
	public dgOnClick onClickDown;

	TrainingHelper.HelpItem helpItem;

	[SerializeField]	UILabel label_Amount;
	[SerializeField]	UILabel label_UseCnt;

	[SerializeField]	UITexture texture_Item;
	[SerializeField]	UISprite sprite_Grade;
	
	[SerializeField]	UIButton btn_Down;
	[SerializeField]	UIButton btn_Up;


	/// <summary>
	/// 0 means no item is bound.
	/// </summary>
	public int helpItemID { get { return null == helpItem ? 0 : helpItem.itemID; } }

	public void Init()
	{
		helpItem = null;

		UIUtil.SetLabel(label_Amount, string.Empty);
		UIUtil.SetLabel(label_UseCnt, string.Empty);
	}

	public void Clear()
	{
		helpItem = null;
	}

	public void Set_ItemIcon(ItemTBLData data)
	{
		UIUtil.SetTexture(texture_Item, Utility.GetItemIcon(data.uID));
		Equip.Utility.SetEquipGrade(sprite_Grade, Utility.GetEquipGradeIconName(data), true);
	}	

	public void Apply(TrainingHelper.HelpItem item)
	{
		// Asserts a non-null item but still returns early on null, which leaves the row blank as
		// Init left it.
		App.Utility.Assert(!(null == item));

		helpItem = item;

		if( null == helpItem )
			return;

		ItemTBLData tbl = ItemTBL.GetData(helpItem.itemID);
		if( null != tbl )
		{
			Set_ItemIcon(tbl);
		}

		Refresh();
	}

	public void Refresh()
	{
		if( null == helpItem )
			return;

		// Shows what is still held after the chosen uses, e.g. 5 held and 2 used gives X3.
		UIUtil.SetLabel(label_Amount, string.Format("X{0}", helpItem.remainCount));
		UIUtil.SetLabel(label_UseCnt, helpItem.usedCount.ToString());

		UIUtil.SetButton(btn_Up, helpItem.isPlusEnable);
		UIUtil.SetButton(btn_Down, helpItem.isMinusEnable);
	}

	public void OnClick_Up()
	{
		if( null == helpItem )
			return;

		// Counts change first so the callback's Refresh sees them. OnPlus checks only the
		// remaining stack; the time limit acts only through the disabled button.
		helpItem.OnPlus();

		if( null != onClickUp )
		{
			onClickUp();
		}
	}

	public void OnClick_Down()
	{
		if( null == helpItem )
			return;

		helpItem.OnMinus();

		if( null != onClickDown )
		{
			onClickDown();
		}		
	}
}
