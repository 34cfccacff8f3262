/*
 * Shows one reward item as an icon and a money-formatted count, and hides itself when the item ID
 * is zero or negative. The icon is looked up from the ItemTBL entry's uID.
 */
using UnityEngine;

public class HomerunRankRewardItem : UIBase
{

	#region Variable
	[SerializeField]
	private UITexture	texture_Icon;			//Texture 아이템 아이콘
	[SerializeField]
	private UILabel		label_IconName;			//Text(+99) 아이템 표기 이름
	#endregion

	#region Set UI
	public void Apply(int itemUID, int itemCount, bool bNameMark)
	{
		if(0 >= itemUID)
		{
			SetActive(false);
			return;
		}

		SetActive(true);
		ItemTBLData data = ItemTBL.GetData(itemUID);

		UIUtil.SetTexture(texture_Icon, Manage.Utility.GetItemIcon(data.uID));
		UIUtil.SetLabel(label_IconName, Manage.Utility.GetMoneyText(itemCount));
	}
	#endregion
}
