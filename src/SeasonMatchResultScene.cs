/*
 * Runs the post-match result flow as a sub-scene that steps through four pages in enum order:
 * result view, reward pick, reward view and player growth. Enter connects the UI's button
 * callbacks to this scene's handlers, then forces the first page. OnNextPage and OnPrevPage move
 * one page at a time and jump over the pick page once a reward has been picked. OnChangePage skips
 * any page whose UI reports it cannot be shown, carrying on in the direction of travel. Stepping
 * forward past the last page hands control to the root scene's next round.
 */
using UnityEngine;

public class SeasonMatchResultScene : SeasonSubScene
{
	// Property
	public Page resultPage {
		get { return currPage; }
	}

	// Member
	private SeasonMatchResultSceneUI	matchResultUI;
	/// <summary>
	/// True once the reward item is picked, either here through OnPickItem or before entry, when
	/// the season status is already MatchResultEx; while true, both page-step methods jump over
	/// RewardPick.
	/// </summary>
	private bool						isRewardPickEnd;

	public enum Page
	{
		None = -1,
		ResultView = 0,
		RewardPick,
		RewardView,
		ResultGrow,
		Max,
	}
	/// <summary>
	/// None (-1) holds only until Enter's forced change to ResultView.
	/// </summary>
	private Page	currPage = Page.None;

	public SeasonMatchResultScene(SeasonScene root) : base(root, Type.MatchResult)
	{
	}

	public override void Enter()
	{
		AppSound.PlayRandomBGM();

		base.Enter();

		seasonMgr.RefreshAwardPlayers(false);

		matchResultUI = sceneUI.ActiveMatchResultUI();
		if (null != matchResultUI)
		{
			matchResultUI.uiResultView.onClickNext				= OnNextPage;
			matchResultUI.uiResultView.onClickOtherMatchRecord	= OnClickOtherMatchResult;
			matchResultUI.uiResultView.onClickGameRecord		= OnClickGameRecord;

			matchResultUI.uiRewardPick.onClickNext				= OnNextPage;
			matchResultUI.uiRewardPick.onPickItem				= OnPickItem;

			matchResultUI.uiRewardView.onClickNext				= OnNextPage;
			matchResultUI.uiRewardView.onClickMatchMission		= OnClickMatchMissionReward;
			matchResultUI.uiRewardView.onClickSeasonMission		= OnClickSeasonMissionReward;

			matchResultUI.uiResultGrow.onClickNext				= OnNextPage;
			matchResultUI.uiResultGrow.onClickGrow				= OnClickPlayerGrow;
		}

		// Restores the pick state from the season status, so re-entering after a pick does not
		// show the pick page again.
		isRewardPickEnd = (seasonMgr.status == SeasonStatus.MatchResultEx);

		// force is true so the page is drawn even when currPage already equals ResultView from an
		// earlier visit.
		OnChangePage(Page.ResultView, true, true);
	}

	public override void Exit()
	{
		matchResultUI = null;
		sceneUI.InactiveMatchResultUI();

		MainTopUI.RefreshMyMoney();

		base.Exit();
	}

	public override bool OnBack()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);

		OnPrevPage();

		return true;
	}

	public void OnPrevPage()
	{
		// Example: from RewardView (2) this gives RewardPick (1), or ResultView (0) when the pick
		// is done; from ResultView, -1 is None, so a message is shown and the page stays.
		var page = currPage - 1;
		if (Page.None != page)
		{
			if (isRewardPickEnd && Page.RewardPick == page)
			{
				page--;
			}
			Debug.LogFormat("[SEASON] result page{0} -> {1} Change!", currPage, page);

			OnChangePage(page, false, false);
		}
		else
		{
			MessageUI.Active(910978, 3f);
		}
	}

	/// <summary>
	/// Example: from ResultView (0) this gives RewardPick (1), or RewardView (2) when already
	/// picked; from ResultGrow (3), +1 is Max, so scene.OnNextRound(true) ends the flow.
	/// </summary>
	public void OnNextPage()
	{
		var page = currPage + 1;
		if (Page.Max != page)
		{
			if (isRewardPickEnd && Page.RewardPick == page)
			{
				page++;
			}
			Debug.LogFormat("[SEASON] result page{0} -> {1} Change!", currPage, page);

			OnChangePage(page, false, true);
		}
		else
		{
			scene.OnNextRound(true);
		}
	}

	private void OnPickItem()
	{
		// Setting the flag makes later steps skip the pick page; the Next button is enabled only
		// here, and the new season status keeps the pick across a re-entry.
		isRewardPickEnd = true;
		matchResultUI.uiRewardPick.SetActiveButtonNext(true);
		seasonMgr.OnStatus(SeasonStatus.MatchResultEx);
	}

	/// <summary>
	/// currPage is set before the UI is asked to show the page, so a failed page makes the
	/// recursive OnNextPage or OnPrevPage step on from it; e.g. a RewardView failure while going
	/// forward moves on to ResultGrow.
	/// </summary>
	private void OnChangePage(Page page, bool force = false, bool next = true)
	{
		// Repeated requests for the current page are ignored unless forced.
		if (currPage == page && false == force)
		{
			return;
		}
		currPage = page;
		bool result = false;
		switch (page)
		{
		case Page.ResultView:
			result = matchResultUI.ActiveResultView(seasonMgr);
			break;
		case Page.RewardPick:
			result = matchResultUI.ActiveRewardPick(seasonMgr);
			break;
		case Page.RewardView:
			result = matchResultUI.ActiveRewardView(seasonMgr);
			break;
		case Page.ResultGrow:
			result = matchResultUI.ActiveResultGrow(seasonMgr);
			break;
		}
		if (false == result)
		{
			if (next)
			{
				OnNextPage();
			}
			else
			{
				OnPrevPage();	
			}
		}
	}

	private void OnClickOtherMatchResult()
	{
		scene.OnOpenMatchesResultBox();
	}

	private void OnClickGameRecord()
	{
		var userMatch = seasonMgr.GetUserMatchPlay();

		var awayTeam = userMatch.awayTeam;
		var homeTeam = userMatch.homeTeam;
		
		var gameSituation	= userMatch.matchResult.gameSituation;
		// The user's record is the home record only when the home team is the user team; otherwise
		// it is the away record, and the enemy record is the other one.
		var myTeamRecod		= (false == homeTeam.isUserTeam) ?
			userMatch.matchResult.awayTeamRecord : userMatch.matchResult.homeTeamRecord;
		var enemyTeamRecord	= (false == homeTeam.isUserTeam) ?
			userMatch.matchResult.homeTeamRecord : userMatch.matchResult.awayTeamRecord;

		// Team names are looked up in English when Config.isMLB is set and in Korean otherwise.
		UnitEnum.Language language = (Config.isMLB) ? 
			UnitEnum.Language.ENG : UnitEnum.Language.KOR;
		
		// No box opens when the match result has no game situation.
		if (null != gameSituation)
		{
			var uiBox = SeasonMatchRecordBoxUI.Open(gameSituation, myTeamRecod, enemyTeamRecord,
				Manage.Utility.GetTeamNameFromID(awayTeam.teamID, language, UnitEnum.Length.Full),
				Manage.Utility.GetTeamNameFromID(homeTeam.teamID, language, UnitEnum.Length.Full), false);
			if (null != uiBox)
			{
			}
		}
	}

	private void OnClickMatchMissionReward()
	{
		var uiBox = SeasonMatchMissionBoxUI.Open(SeasonMatchMissionBoxUI.Type.Result,
			seasonMgr.matchMission, seasonMgr.seasonLevel);
		if (null != uiBox)
		{
		}
	}

	private void OnClickSeasonMissionReward()
	{
		var uiBox = SeasonMatchSeasonMissionBoxUI.Open(seasonMgr.missionMgr);
		if (null != uiBox)
		{
		}
	}

	private void OnClickPlayerGrow(int uID)
	{
		var playerCard = Manage.Utility.FindPlayerCard(uID);
		// An unknown uID opens nothing.
		if (null == playerCard)
		{
			return;
		}

		var uiBox = PlayerDetailBoxUI.Open(playerCard, null);
		if (null != uiBox)
		{
		}
	}

	private void OnClickEquip(int uID)
	{
		AppScene.Load(SceneType.TeamManageScene, (int)TeamManageSubScene.Type.EquipManage, true);
	}

	private void OnClickPrice(int uID)
	{
		Auction.App.Utility.SearchPlayerOtherScene(uID);
	}

	private void OnClickContract(int uID)
	{
		Manage.App.Recharter.OnRecharterPlayer(uID);
	}

	private void OnClickSkill(int uID)
	{
		Manage.App.PlayerSkill.OnPlayerSkillChange(uID);
	}
}
