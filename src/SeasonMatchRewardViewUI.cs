/*
 * Fills the reward summary page from the user's match reward. Five fixed rows cover match result,
 * match, pick, MVP and action points. A mission row shows either the all-star mission gold or the
 * match mission items, and a season mission row is built from cleared season missions. Clicks on
 * the two mission rows and on Next go through callbacks the scene assigns.
 */
using System.Collections.Generic;
using UnityEngine;

public class SeasonMatchRewardViewUI : UIBase
{
	// Static Member
	[SerializeField] private Unit.StringUIs				stringUIs;

	[SerializeField] private MatchRewardViewFrameUI		uiRewardResult;
	[SerializeField] private MatchRewardViewFrameUI		uiRewardMatch;
	[SerializeField] private MatchRewardViewFrameUI		uiRewardPick;
	[SerializeField] private MatchRewardViewFrameUI		uiRewardMVP;
	[SerializeField] private MatchRewardViewFrameUI		uiRewardActionPoint;
	[SerializeField] private MatchRewardViewFrameUI		uiRewardMatchMission;
	[SerializeField] private MatchRewardViewFrameUI		uiRewardSeasonMission;

	// Event
	public dgOnUIEvent	onClickNext				{ get; set; }
	public dgOnUIEvent	onClickMatchMission		{ get; set; }
	public dgOnUIEvent	onClickSeasonMission	{ get; set; }

	// Member
	public override void Init()
	{
		base.Init();
		StaticUIs();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void StaticUIs()
	{
		Unit.StringUIs.SetLabel(stringUIs, 0, 910910);
		Unit.StringUIs.SetLabel(stringUIs, 1, 911316);
		Unit.StringUIs.SetLabel(stringUIs, 2, 910901);
	}

	public void Apply(SeasonManager seasonMgr)
	{
		Season.MatchPlay matchPlay = seasonMgr.GetUserMatchPlay();
		Season.MissionManager missionMgr = seasonMgr.missionMgr;

		// If any frame is unassigned, nothing is filled, yet the page is still shown, because
		// ActiveRewardView ignores this method's outcome.
		if (null == uiRewardResult || null == uiRewardMatch || null == uiRewardPick || null == uiRewardMVP ||
			null == uiRewardActionPoint || null == uiRewardMatchMission || null == uiRewardSeasonMission)
		{
			return;
		}

		// 보상정보
		SetRewardInfo(matchPlay.matchReward);

		// 보상 아이템 - 미션포인트(나의 시즌/매치)
		if (true == matchPlay.isAllStar)
		{
			// All-star games show a gold-only mission row with no click handler.
			SetAllStarGameRewardInfo(seasonMgr.seasonLevel, matchPlay.matchReward);
		}
		else
		{
			SetMatchMissionRewardInfo(seasonMgr.matchMission, matchPlay.matchReward);
		}

		SetSeasibMissionRewardInfo(missionMgr);
	}

	private void SetRewardInfo(Match.GameReward reward)
	{
		// Each gold row receives the reward's eventGoldRate along with its amount.
		uiRewardResult.ApplyGold(	911317, reward.matchPoint, null, false, reward.eventGoldRate);
		uiRewardMatch.ApplyGold(	910918, reward.activePoint, null, false, reward.eventGoldRate);
		uiRewardPick.ApplyItem(		912059, reward.pickItem.itemID, reward.pickItem.itemCount);
		uiRewardMVP.ApplyGold(		911318, reward.mvpPoint, null, false, reward.eventGoldRate);
		uiRewardActionPoint.ApplyPoint(911016, reward.actionPoint);
	}

	private void SetAllStarGameRewardInfo(int seasonLevel, Match.GameReward reward)
	{
		// Example: missionPoint 0 gives item id 0 and count 0; missionPoint 300 gives the default
		// gold item with count 300.
		uiRewardMatchMission.ApplyItem(911803, 
			(0 < reward.missionPoint) ? Manage.App.Utility.GetDefaultGoldItemID() : 0, 
			reward.missionPoint);
	}

	private void SetMatchMissionRewardInfo(Season.MatchMission matchMission, Match.GameReward reward)
	{
		// Example: missionPoint 300 and a combo item with an id above 0 give two entries, gold 300
		// then the combo item; if both are zero, the list is empty but the row is still applied
		// and clickable.
		List<ItemUnit> items = new List<ItemUnit>();
		
		if (0 < reward.missionPoint)
		{
			ItemUnit item = new ItemUnit(Manage.App.Utility.GetDefaultGoldItemID(), reward.missionPoint);
			items.Add(item);
		}
		if (0 < reward.comboItem.itemID)
		{
			items.Add(reward.comboItem);
		}

		uiRewardMatchMission.ApplyItem(911024, items, OnClickMatchMission, true);
	}

	private void SetSeasibMissionRewardInfo(Season.MissionManager missionMgr)
	{
		// With no cleared-mission list, the row shows no items but still opens the season mission
		// box on click.
		if (null == missionMgr.lstClear)
		{
			uiRewardSeasonMission.ApplyItem(911012, null, OnClickSeasonMission, true);
			return;
		}

		List<ItemUnit> items = new List<ItemUnit>();
		for (int i = 0; i < missionMgr.lstClear.Count; ++i)
		{
			items.Add(missionMgr.lstClear[i].data.reward);
		}

		// The row's title and click handler are set first, then the rewards of the cleared
		// missions are listed, one entry per mission in list order.
		uiRewardSeasonMission.SetDefault(911012, OnClickSeasonMission, true);
		uiRewardSeasonMission.SetItemValueAndCount(911641, 5, items);
	}

	public void OnClickMatchMission()
	{
		if (null != onClickMatchMission)
		{
			onClickMatchMission();
		}
	}

	public void OnClickSeasonMission()
	{
		if (null != onClickSeasonMission)
		{
			onClickSeasonMission();
		}
	}

	public void OnClickNext()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (null != onClickNext)
		{
			onClickNext();
		}
	}
}
