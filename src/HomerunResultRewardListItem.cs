/*
 * Shows one result reward as an icon and a name with count, both looked up from the item ID.
 * itemData is dereferenced without a check.
 */
using UnityEngine;
using Manage;

public class HomerunResultRewardListItem : UIBase
{
	#region Variables
	[SerializeField]
	private UITexture	texture_ItemIcon;
	[SerializeField]
	private UILabel		label_ItemName;
	#endregion


	#region Apply UI

	public void Apply(ItemUnitEx itemData)
	{
		
		UIUtil.SetTexture(texture_ItemIcon, Manage.Utility.GetItemIcon(itemData.itemID));
		UIUtil.SetLabel(label_ItemName, Manage.Utility.GetItemName(itemData.itemID, itemData.itemCount, true));
	}
	#endregion
}
