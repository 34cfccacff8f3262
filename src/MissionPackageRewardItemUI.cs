/*
 * Fills one reward row in the purchase popup: the step label, a 64-pixel item icon with a tooltip,
 * and a count label. Currencies show the count as formatted money, and other items show it as "x"
 * followed by the count.
 */
using Unit;
using UnityEngine;

public class MissionPackageRewardItemUI : UIDragScrollView
{
	[SerializeField] UILabel label_Step;
	[SerializeField] UILabel label_Count;
	[SerializeField] ItemUnitUI itemUnit;
	//--------------------------------------------------
	public void Apply(ShopDirectListData data )
	{
		// A null entry leaves the row as it was.
		if (data == null)
			return;

		SetStep( data.missionStep );
		SetItemInfo(data.missionRewardItemID, data.missionRewardItemCount);
	}
	//--------------------------------------------------
	void SetStep( byte step )
	{
		UIUtil.SetLabel(label_Step, Manage.Utility.GetStringFormat(936410, step));
	}
	//--------------------------------------------------
	void SetItemInfo(int itemID, int itemCount)
	{
		if (itemUnit != null)
		{
			// Unlike mission rows, these icons get the shared item tooltip.
			itemUnit.SetToolTip(Singleton<ItemToolTip>.Inst, false);
			itemUnit.SetItemIconPrefab(new UIResc((UIBase)AppResc.uiItemIcon64), false);
			itemUnit.Apply( new ItemUnit( itemID , itemCount), true);
		}
		//---------------------------------------------------
		string strCount = string.Empty;
		ItemTBLData data = ItemTBL.GetData( itemID );
		// An item missing from the table keeps its icon, but the count label is never set and
		// keeps its previous text.
		if (data == null)
			return;
		//---------------------------------------------------
		switch ((ITEM_EFFECT_CATEGORY)data.itemEffectCategory)
		{
			// Game money, cash and mileage show formatted money. Any other category shows "x 5"
			// for a count of 5.
			case ITEM_EFFECT_CATEGORY.GameMoney:
			case ITEM_EFFECT_CATEGORY.Cash:
			case ITEM_EFFECT_CATEGORY.Mileage:
				{
					strCount = Manage.Utility.GetMoneyText(itemCount);
				}
				break;
			default:
				{
					strCount = string.Format("x {0}", itemCount);
				}
				break;
		}
		UIUtil.SetLabel(label_Count, strCount);
	}
}
