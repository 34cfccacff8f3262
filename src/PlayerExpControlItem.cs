/*
 * One row in a scrollable list of experience items. It shows the item's name and icon from the
 * item table, the count still available and the count chosen. Up and down clicks are reported to
 * the owner with the row index. It derives from UIDragScrollView, so dragging the row scrolls the
 * list.
 */
using UnityEngine;
using Manage;
using System;

public class PlayerExpControlItem : UIDragScrollView
{
	public enum ButtonType
	{
		Up,
		Down,
		Max,
	}

	[SerializeField]	UILabel				label_name;
	[SerializeField]	UILabel				label_count;
	[SerializeField]	UILabel				label_apply;
	[SerializeField]	UIButton[]			button;
	[SerializeField]	UITexture			texture_ItemIcon;

	public Action<int, ButtonType>			ClickAction;

	int										index;

	public void Apply(int _index, ItemData data, ExpPoint exp)
	{
		index = _index;
		ItemTBLData item = Utility.GetItemData(data.nItemID);

		UIUtil.SetLabel(label_name, item.itemName);
		UIUtil.SetTexture(texture_ItemIcon, Utility.GetItemIcon(item.itemIcon), false);
		Refresh(exp);
	}

	public void Refresh(ExpPoint exp)
	{
		// The remaining count is current minus used; for example, 10 owned with 3 applied shows 7
		// and 3.
		UIUtil.SetLabel(label_count, Utility.GetMoneyText(exp.itemCurCount - exp.itemUseCount));
		UIUtil.SetLabel(label_apply, Utility.GetMoneyText(exp.itemUseCount));
	}

	public void UpdateBtnState(ButtonType type, bool bEnable) {
		button[(int)type].isEnabled = bEnable;
	}

	public void OnUp()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		ClickAction(index, ButtonType.Up);
	}

	public void OnDown()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		ClickAction(index, ButtonType.Down);
	}
}
