/*
 * Singleton entry point that opens or fetches the shared ItemToolTipUI panel through MainUI and
 * passes show and hide requests on to it, doing nothing when no panel comes back.
 */
using UnityEngine;

using Unit;

public class ItemToolTip : Singleton<ItemToolTip>, Unit.ItemUnitUI.ToolTip
{
	public void Show(ItemUnit item, GameObject go, float showTime = float.MaxValue)
	{
		ItemToolTipUI ui = MainUI.ActiveUI<ItemToolTipUI>(UI.ItemToolTip, new UIResc(AppResc.uiItemToolTip), true, true);

		if (null != ui)
		{
			ui.Show(item, go, showTime);
		}
	}

	public void Hide()
	{
		ItemToolTipUI ui = MainUI.GetUI<ItemToolTipUI>(UI.ItemToolTip);

		if (null != ui)
		{
			ui.Hide();
		}
	}
}
