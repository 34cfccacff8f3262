/*
 * Shows one item in the monthly pass UI: icon, a formatted name-and-count label, and a description
 * tooltip that appears only for package items. One Apply overload reads the item and its count
 * from goods data and the first slot's sale count. The other takes the item ID and count directly.
 */
using UnityEngine;

public class MonthlyPassItemInfoUI : UIBase
{
	[SerializeField] UITexture texture_ItemIcon;
	[SerializeField] UILabel label_ItemName;
	[SerializeField] ToolTip toolTip_PackageDesc;

	//--------------------------------------------------
	public override void Init()
	{
		// Blanks the icon and name and disables the tooltip, so an unfilled view shows nothing
		// stale.
		base.Init();
		//--------------------------------------------------
		UIUtil.SetTexture(texture_ItemIcon, null);
		UIUtil.SetLabel(label_ItemName, string.Empty);
		UIUtil.SetEnable(toolTip_PackageDesc, false);
	}
	//--------------------------------------------------
	public void Apply(GoodsData data)
	{
		if (data == null)
			return;
		ItemTBLData itemTBLData = ItemTBL.GetData(data.itemUID);

		// Only items with the package filter show the tooltip, with the item's description string.
		if (itemTBLData.filter == ITEM_FILTER.Package)
		{
			toolTip_PackageDesc.gameObject.SetActive(true);
			string strDesc = Manage.Utility.GetString(itemTBLData.itemDesc);
			toolTip_PackageDesc.SetString(strDesc);
		}
		else
		{
			toolTip_PackageDesc.gameObject.SetActive(false);
		}

		UIUtil.SetTexture(texture_ItemIcon, Manage.Utility.GetItemIcon(data.itemUID));
		// The count is the first slot's saleCount, which is filled into the name format string
		// together with the item name.
		UIUtil.SetLabel(label_ItemName, string.Format(Manage.Utility.GetString(936424), Manage.Utility.GetItemName(data.itemUID) , data.slotData[0].saleCount));
	}
	//--------------------------------------------------
	public void Apply( int itemUID, int itemCount )
	{
		// Same display as the goods overload, for callers that have only an item ID and a count
		// and no goods entry.
		ItemTBLData itemTBLData = ItemTBL.GetData(itemUID);

		if (itemTBLData.filter == ITEM_FILTER.Package)
		{
			toolTip_PackageDesc.gameObject.SetActive(true);
			string strDesc = Manage.Utility.GetString(itemTBLData.itemDesc);
			toolTip_PackageDesc.SetString(strDesc);
		}
		else
		{
			toolTip_PackageDesc.gameObject.SetActive(false);
		}

		UIUtil.SetTexture(texture_ItemIcon, Manage.Utility.GetItemIcon(itemUID));
		UIUtil.SetLabel(label_ItemName, string.Format(Manage.Utility.GetString(936424), Manage.Utility.GetItemName(itemUID), itemCount));
	}
}
