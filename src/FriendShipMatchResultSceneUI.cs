/*
 * Builds the panels of the friendly-match result screen and switches between them, showing one
 * panel at a time under a shared title bar. Init allocates one slot per UI value, creates each
 * panel from its prefab name and hides them all. Each Active method hides everything, shows the
 * title for its page, and then fills and shows its own panel. It returns false when that panel
 * cannot be shown, so the scene skips the page.
 */
using UnityEngine;

/// <summary>
/// 연습전 결과 UI
/// </summary>
public class FriendShipMatchResultSceneUI : UIManager
{
	/// <summary>
	/// These are slot indices for the base array. Their order differs from the scene's Page order,
	/// and the value is also passed to the title panel to choose its text.
	/// </summary>
	public enum UI { MatchTitle = 0, ResultView, ResultGrow, RewardPick, RewardView, Max }
	public FriendShipMatchTitleUI		uiMatchTitle			{ get; set; }
	public FriendShipMatchResultViewUI	uiResultView			{ get; set; }
	public FriendShipMatchRewardPickUI	uiRewardPick			{ get; set; }
	public FriendShipMatchRewardViewUI	uiRewardView			{ get; set; }
	public FriendShipMatchResultGrowUI	uiResultGrow			{ get; set; }

	public override void Init()
	{
		// UI 프리팹 정보로 할당
		NewBases((int)UI.Max);
		uiMatchTitle			= Active<FriendShipMatchTitleUI>		((int)UI.MatchTitle,		new UIResc("FriendShipMatchTitleUI"));
		uiResultView			= Active<FriendShipMatchResultViewUI>	((int)UI.ResultView,		new UIResc("FriendShipMatchResultViewUI"));
		uiRewardPick			= Active<FriendShipMatchRewardPickUI>	((int)UI.RewardPick,		new UIResc("FriendShipMatchRewardPickUI"));
		uiRewardView			= Active<FriendShipMatchRewardViewUI>	((int)UI.RewardView,		new UIResc("FriendShipMatchRewardViewUI"));
		uiResultGrow			= Active<FriendShipMatchResultGrowUI>	((int)UI.ResultGrow,		new UIResc("FriendShipMatchResultGrowUI"));
		// Nothing is visible until the scene calls one of the Active methods.
		SetActiveAll(false);
	}

	public override void Clear()
	{
		base.Clear();
	}

	//======================================================================
	public bool ActiveTopTitle(VersusManager versusMgr, UI type)
	{
		if (null != uiMatchTitle)
		{
			uiMatchTitle.SetActive(true);
			uiMatchTitle.Apply(versusMgr, type);
			return true;
		}
		return false;
	}

	public bool ActiveResultView(VersusManager versusMgr)
	{
		SetActiveAll(false);

		// The title's own result is ignored; only the page panel decides the return value.
		ActiveTopTitle(versusMgr, UI.ResultView);
		if (null != uiResultView)
		{
			uiResultView.SetActive(true);
			uiResultView.Apply(versusMgr);
			return true;
		}
		return false;
	}

	public bool ActiveRewardPick(VersusManager versusMgr)
	{
		SetActiveAll(false);

		ActiveTopTitle(versusMgr, UI.RewardPick);
		Match.GameReward reward	= versusMgr.matchDataMgr.gameReward;
		// Fails without showing anything if there is no reward or the pick widget rejects it.
		if (null != reward && null != uiRewardPick && uiRewardPick.Apply(reward))
		{
			uiRewardPick.SetActive(true);
			return true;
		}
		return false;
	}

	public bool ActiveRewardView(VersusManager versusMgr)
	{
		SetActiveAll(false);
		
		ActiveTopTitle(versusMgr, UI.RewardView);
		if (null != uiRewardView)
		{
			uiRewardView.SetActive(true);
			uiRewardView.Apply(versusMgr);
			return true;
		}
		return false;
	}

	public bool ActiveResultGrow(VersusManager versusMgr)
	{
		SetActiveAll(false);
		ActiveTopTitle(versusMgr, UI.ResultGrow);
		Match.GameReward reward	= versusMgr.matchDataMgr.gameReward;
		// Shown only when the growth panel's Apply accepts the reward, which is passed here
		// without a null check.
		if (null != uiResultGrow && uiResultGrow.Apply(reward))
		{
			uiResultGrow.SetActive(true);
			return true;
		}
		return false;
	}
}
