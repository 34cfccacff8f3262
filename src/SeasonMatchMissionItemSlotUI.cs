/*
 * Fills one reward slot on the combo strip with the tier's first reward item, its combo label and
 * a horizontal position copied from the progress thumb. View colours the slot by whether the
 * current combo has reached the tier. Result compares the tier with the combo before and after the
 * match and may show a success or failure icon.
 */
using UnityEngine;
using System.Collections.Generic;
using Manage;
using Card;
using Unit;

public class SeasonMatchMissionItemSlotUI : UIBase
{
	// - Member -
	[SerializeField] private UISprite			sprite_Arrow;
	[SerializeField] private UILabel			label_Round;
	[SerializeField] private UISprite			sprite_Achieve;
	[SerializeField] private ItemUnitUX			uxRewardItem;

	// - Method -
	// View
	public void ApplyView(int currCombo, SeasonGameMissionComboRewardData data, Vector3 pos)
	{
		SetItem				(data);
		SetItemPosition		(pos);
		SetRoundLabel		(data.missionCombo);
		SetViewUIs			(currCombo, data.missionCombo);
	}
	private void SetViewUIs(int currCombo, int goalRound)
	{
		// Reaching or passing the tier gives Color_20 and falling short gives Color_12; View never
		// shows the icon.
		if (goalRound <= currCombo)
		{
			SetAchieveUIs("",		CustomColor.Color_20);
		}
		else
		{
			SetAchieveUIs("",		CustomColor.Color_12);
		}
	}
	
	// Result
	public void ApplyResult(int index, Season.MatchMission mission, List<SeasonGameMissionComboRewardData> lst, Vector3 pos)
	{
		// Index 0 has no earlier tier, so a newly constructed entry is compared instead.
		SeasonGameMissionComboRewardData prevData = index > 0 ? lst[index - 1] : new SeasonGameMissionComboRewardData();
		SeasonGameMissionComboRewardData currData = lst[index];

		SetItem				(currData);
		SetItemPosition		(pos);
		SetRoundLabel		(currData.missionCombo);
		SetResultUIs		(mission, prevData, currData);
	}
	private void SetResultUIs(Season.MatchMission mission, SeasonGameMissionComboRewardData prevData, SeasonGameMissionComboRewardData currData)
	{
		// The checks run in order and the first match wins. With tiers 3, 5 and 10, previous combo
		// 4 and new combo 0: tier 3 is below 4 and gets Color_20, tier 5 is the first tier past a
		// reached one and gets the failure icon, and tier 10 falls to the last case.
		if (mission.comboCount == currData.missionCombo)
		{
			SetAchieveUIs(	"S_ICON_002",	CustomColor.Color_20);
		}
		else if ( currData.missionCombo < mission.prevMission.comboCount )
		{
			SetAchieveUIs(	"",		CustomColor.Color_20);

		}
		else if ( mission.comboCount < currData.missionCombo && mission.prevMission.comboCount < mission.comboCount )
		{
			SetAchieveUIs(	"",		CustomColor.Color_12);
		}
		else if ( mission.comboCount <= mission.prevMission.comboCount && prevData.missionCombo < currData.missionCombo && prevData.missionCombo <= mission.prevMission.comboCount )
		{
			SetAchieveUIs(	"S_ICON_003",	CustomColor.Color_12);
		}
		else
		{
			SetAchieveUIs(	"",		CustomColor.Color_12);
		}
	}

	private void SetItem(SeasonGameMissionComboRewardData data)
	{
		int itemID	= 0;
		int value	= 0;
		// Only the reward at index 0 is shown. An item ID missing from the table returns early and
		// leaves the slot as it was.
		data.GetRewardItem(0, out itemID, out value);

		ItemTBLData iData = ItemTBL.GetData(itemID);
		if (null == iData)
		{
			return;
		}

		// Init runs on every SetItem call, before each Apply.
		uxRewardItem.Init(new UIResc(AppResc.uiItemUnit64R), Singleton<ItemToolTip>.Inst);
		uxRewardItem.Apply(new ItemUnit(iData.uID, value), true, false);
	}
	private void SetRoundLabel(int round)
	{
		UIUtil.SetLabel(label_Round, Manage.Utility.GetStringFormat(911034, new object[]{ round.ToString() }));
	}
	private void SetItemPosition(Vector3 pos)
	{
		Vector3 tmpVec  = new Vector3();
		tmpVec.x		= pos.x;
		// x and z come from the thumb and y is kept, so the slots line up along the bar without
		// moving vertically.
		tmpVec.y		= this.transform.localPosition.y;
		tmpVec.z		= pos.z;
		this.transform.localPosition = tmpVec;
	}

	private void SetAchieveUIs(string spriteName, UIColor color)
	{
		UIUtil.SetColor(sprite_Arrow,	color);
		UIUtil.SetColor(label_Round,	color);

		if (string.Empty == spriteName)
		{
			UIUtil.SetActive(sprite_Achieve, false);
			return;
		}

		UIUtil.SetActive(sprite_Achieve, true);
		UIUtil.SetSprite(sprite_Achieve, spriteName, false);
	}
}
