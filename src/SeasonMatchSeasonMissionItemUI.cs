/*
 * Fills one row of the season mission box from a cleared mission. It shows the mission text
 * formatted from the mission's string id and goals, the clearing player's year text, large year
 * icon and name, and the reward item's name with its count. A null mission leaves the row
 * unchanged.
 */
using UnityEngine;

public class SeasonMatchSeasonMissionItemUI : UIBase
{
	[SerializeField] private UILabel	label_Mission;

	[SerializeField] private UILabel	label_Year;
	[SerializeField] private UISprite	sprite_Year;
	[SerializeField] private UILabel	label_Name;

	[SerializeField] private UILabel	label_Item;

	public void Apply(Season.MissionClear mission)
	{
		if (null != mission)
		{
			SetMission(mission.data);
			SetPlayer(mission.player.playerData);
			SetReward(mission.data.reward);
		}
	}

	private void SetMission(SeasonMissionData data)
	{
		UIUtil.SetLabel(label_Mission, Manage.Utility.GetStringFormat(data.stringID, data.goals));
	}

	private void SetPlayer(PlayerData pData)
	{
		UIUtil.SetLabel(label_Year, Card.Utility.GetYearText(pData));
		Card.Utility.SetCardIcon(sprite_Year, Card.Utility.GetYearIcon(pData, UnitEnum.Size.Large), true);
		UIUtil.SetLabel(label_Name, pData.name);
	}

	private void SetReward(ItemUnit itemUnit)
	{
		UIUtil.SetLabel(label_Item, Manage.Utility.GetItemName(itemUnit.itemID, itemUnit.itemCount, true));
	}
}
