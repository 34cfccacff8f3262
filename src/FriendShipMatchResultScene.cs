/*
 * Drives the friendly-match result flow as a sub-scene of the versus scene, stepping through four
 * pages in a fixed order: result, reward pick, reward view and player growth. Enter wires the UI
 * panels' callbacks to this class and then opens the first page. OnNextPage and OnPrevPage compute
 * the neighbouring page, and OnChangePage asks the UI to show it. The isRewardPick flag makes both
 * directions skip the pick page; it is seeded from the manager's status and set again once an item
 * is picked. Moving past the last page resets the versus status and loads the main menu.
 */
using System;
using Versus;
using Match;
using Auction.App;
using Manage.App;

public class FriendShipMatchResultScene : VersusSubScene
{
	public enum Page {None = -1, ResultView = 0, RewardPick = 1, RewardView = 2, ResultGrow = 3, Max = 4}
	
	/// <summary>
	/// Holds Max until Enter forces ResultView.
	/// </summary>
	private Page					currPage		= Page.Max;
	private FriendShipMatchResultSceneUI matchResultUI = null;
	private bool					isRewardPick	= false;
	
	public FriendShipMatchResultScene(VersusScene root) : base(root, Type.FriendShipResult) { }
	
	//property ========================================================================
	public Page resultPage				{ get { return currPage; } }
	
	//override ========================================================================
	public override void Enter()
	{
		base.Enter();
		
		// Callbacks are wired before the first page opens because the pick panel hands onPickItem
		// to its widget when it is applied.
		this.matchResultUI		= sceneUI.ActiveFriendResultUI();
		if (null != this.matchResultUI)
		{
			// 결과
			this.matchResultUI.uiResultView.onClickNext				= this.OnNextPage;
			this.matchResultUI.uiResultView.onClickSomething		= this.OnClickSomething;
			this.matchResultUI.uiResultView.onClickGameRecord		= this.OnClickGameRecord;

			// 소집
			this.matchResultUI.uiRewardPick.onClickNext				= this.OnNextPage;
			this.matchResultUI.uiRewardPick.onPickItem				= this.OnPickItem;

			// 보상
			this.matchResultUI.uiRewardView.onClickNext				= this.OnNextPage;

			// 성장
			this.matchResultUI.uiResultGrow.onClickNext				= this.OnNextPage;
			this.matchResultUI.uiResultGrow.onClickGrow				= this.OnClickPlayerGrow;
		}

		// A status of FriendlyResultEx means an item was already picked, so the pick page is
		// skipped in both directions.
		isRewardPick	= (this.versusMgr.status == Versus.eStatus.FriendlyResultEx) ? true : false;
		// forced shows the page even if currPage already equals it, and next=true makes a page
		// that fails to show fall forward.
		OnChangePage(Page.ResultView, true, true);
		MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(912238));
		
		AppSound.StopBGMSound();
		AppSound.PlayRandomBGM();
	}
	
	public override void Exit()
	{
		this.matchResultUI		= null;
		sceneUI.InactiveFriendResultUI();
		
		MainTopUI.RefreshMyMoney();		// 선수금

		base.Exit();
	}

	public override bool OnBack()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		OnPrevPage();
		return true;
	}

	//system =====================================================
	public void OnPrevPage()
	{
		// From ResultView this gives None, which shows a message and stays on the current page
		// instead of leaving the scene.
		Page nextPage = currPage - 1;
		switch (nextPage)
		{
		case Page.None :
			MessageUI.Active(910978, 3f);
			return ;
		// With a pick made, stepping back from RewardView skips RewardPick and lands on
		// ResultView.
		case Page.RewardPick :
			if (this.isRewardPick)
			{
				nextPage = nextPage - 1;
			}
			break;
		}
		// next=false makes a page that fails to show fall back again.
		OnChangePage(nextPage, false, false);
	}

	public void OnNextPage()
	{
		Page nextPage = currPage + 1;
		switch (nextPage)
		{
		// Past ResultGrow the flow ends: the status is reset to None and the main menu loads.
		case Page.Max :
			versusMgr.OnStatus(eStatus.None);
			AppScene.Load(SceneType.MainMenuScene, 0, true);
			return ;
		// Example: from ResultView with isRewardPick true, 0+1 gives RewardPick, which becomes 2,
		// RewardView.
		case Page.RewardPick :
			if (isRewardPick)
			{
				nextPage = nextPage + 1;
			}
			break;
		}
		OnChangePage(nextPage);
	}

	private void OnChangePage(Page page, bool forced = false, bool next = true)
	{
		// Repeated requests for the current page are ignored unless forced.
		if (currPage == page && false == forced)
			return ;

		currPage		= page;
		bool bRes = false;
		switch (page)
		{
		case Page.ResultView :
			bRes = this.matchResultUI.ActiveResultView(this.versusMgr);
			break;
		case Page.RewardPick :
			bRes = this.matchResultUI.ActiveRewardPick(this.versusMgr);
			break;
		case Page.RewardView :
			bRes = this.matchResultUI.ActiveRewardView(this.versusMgr);
			break;
		case Page.ResultGrow :
			bRes = this.matchResultUI.ActiveResultGrow(this.versusMgr);
			break;
		}
		// A page the UI could not show is skipped in the direction of travel; the recursion ends
		// at None's message or at Max's scene load.
		if (false == bRes)
		{
			if (next)
				OnNextPage();
			else
				OnPrevPage();
		}
	}

	private void OnClickSomething()
	{
	}

	private void OnClickGameRecord()
	{
		Match.GameResult gameResult = this.versusMgr.matchDataMgr.gameResult;
		Match.TeamInfo awayTeam		= this.versusMgr.matchDataMgr.teamMgr.awayTeam;
		Match.TeamInfo homeTeam		= this.versusMgr.matchDataMgr.teamMgr.homeTeam;
		// When the home team is the user's, the two records are swapped before the box opens;
		// otherwise they are passed in away/home order.
		TeamRecord awayRecord = !homeTeam.isUserTeam ? gameResult.awayTeamRecord : gameResult.homeTeamRecord;
		TeamRecord homeRecord = !homeTeam.isUserTeam ? gameResult.homeTeamRecord : gameResult.awayTeamRecord;
		VersusMatchRecordBoxUI.Open (gameResult.gameSituation, awayRecord, homeRecord, awayTeam.teamName, homeTeam.teamName );
	}

	private void OnPickItem()
	{
		// Marks the pick as done so later page moves skip RewardPick, shows the next button that
		// the pick panel hid, and records FriendlyResultEx in the manager so a later Enter reads
		// it.
		isRewardPick				= true;
		matchResultUI.uiRewardPick.SetActiveButtonNext(true);

		versusMgr.OnStatus(eStatus.FriendlyResultEx);
	}

	private void OnClickPlayerGrow(int uID)
	{
		PlayerBase cardBase = Manage.Utility.FindPlayerCard(uID);
		// An unknown uID does nothing.
		if (null == cardBase)
			return ;

		PlayerDetailBoxUI.Open(cardBase, null, PlayerDetailBoxUI.Type.Ability);
	}
	
	private void OnClickEquip(int uID)
	{
		AppScene.Load(SceneType.TeamManageScene,(int)TeamManageSubScene.Type.EquipManage);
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
