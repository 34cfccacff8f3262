/*
 * Result sub-scene of a versus match that steps the user through a fixed sequence of pages on the
 * result scene UI. Enter wires each page's callbacks to this scene and forces the first page.
 * OnNextPage and OnPrevPage move one step, skipping the reward pick once it is done, and
 * OnChangePage keeps moving in the same direction whenever a page cannot be shown. Stepping past
 * the last page sets the versus status by mode and changes to that mode's next scene.
 */
using UnityEngine;

public class VersusMatchResultScene : VersusSubScene {
	#region Nested

	/// <summary>
	/// The order of these values matters: navigation adds or subtracts one, and None and Max are
	/// the bounds that stop it.
	/// </summary>
	public enum Page {
		None = -1,

		ResultView,
		RewardPick,
		RewardView,
		ResultGrow,

		Max,
	}

	#endregion

	VersusMatchResultSceneUI matchResultUI;

	/// <summary>
	/// Starts at Max, which no real page uses, until Enter forces ResultView.
	/// </summary>
	Page currentPage = Page.Max;
	public Page resultPage { get { return currentPage; }}

	/// <summary>
	/// True once the reward pick is done; Enter sets it from the manager status and OnPickItem sets
	/// it on a pick.
	/// </summary>
	bool isRewardPickEnd;

	public VersusMatchResultScene( VersusScene root ) : base( root , Type.MatchResult ) { }

	#region overrides

	public override void Enter() {
		base.Enter();

		matchResultUI = sceneUI.ActiveMatchResultUI();
		if ( null != matchResultUI ) {
			matchResultUI.uiResultView.onClickNext		= this.OnNextPage;
			matchResultUI.uiResultView.onClickFriend	= this.OnClickFriend;
			matchResultUI.uiResultView.onClickGameRecord = this.OnClickGameRecord;

			matchResultUI.uiRewardPick.onClickNext		= this.OnNextPage;
			matchResultUI.uiRewardPick.onPickItem		= this.OnPickItem;
			matchResultUI.uiRewardView.onClickNext		= this.OnNextPage;			

			matchResultUI.uiResultGrow.onClickNext 		= this.OnNextPage;
			matchResultUI.uiResultGrow.onClickGrow		= this.OnClickPlayerGrow;
		}

		isRewardPickEnd		= (versusMgr.status == Versus.eStatus.MatchResultEx);
		// Forced, so the first page is built even if currentPage already equals ResultView.
		OnChangePage ( Page.ResultView , true );

		AppSound.StopBGMSound();
        AppSound.PlayRandomBGM();
	}

	public override void Exit() {
		matchResultUI = null;
		sceneUI.InactiveMatchResultUI();
		MainTopUI.RefreshMyMoney();

		base.Exit();
	}

	public override bool OnBack() 
	{
		bool ret = OnPrevPage();

		if ( !ret ) {
			AppSound.PlayUISound( UIEffectSound.Cancel , true , 0.0f , 0.0f );
			MessageUI.Active( 912031 , 1.0f , true );
		}
		return true;
	}

	public bool OnPrevPage() {
		// From ResultView, prev is None and the user only gets a message. From RewardView with the
		// pick done, prev is RewardPick, which is stepped down to ResultView.
		Page prev = currentPage - 1;

		if ( prev != Page.None ) {
			// 선수 선택이 완료된 경우 SelectPlayer page는 뛰어넘는다
			if ( isRewardPickEnd && prev == Page.RewardPick ) prev--;
			// next=false makes an invalid page keep moving backwards instead of forwards.
			OnChangePage ( prev , false , false );

		} else {
			MessageUI.Active( 910978 , 3.0f , true );
		}

		return true;
	}

	#endregion overrides

	public void OnNextPage() {
		// Example: from ResultView with the pick done, next is RewardPick and is bumped to
		// RewardView.
		Page next = currentPage + 1;

		if ( next != Page.Max ) {
			// 선수 선택이 완료된 경우 SelectPlayer page는 뛰어넘는다
			if ( isRewardPickEnd && next == Page.RewardPick ) next++;
			OnChangePage( next );

		} else {
			// Past the last page, the status is set first and then the scene changes: friendly
			// matches go to the friendship main scene, simulation to the simulation scene, and any
			// other mode to the action scene.
			if( Singleton<VersusManager>.Inst.curModeType == Versus.eModeType.Friendly ){
				versusMgr.OnStatus( Versus.eStatus.FriendlyWait );
				sceneMgr.ChangeState( Type.FriendShipMain );
			} else if( versusMgr.curModeType == Versus.eModeType.Simulation ) {
				versusMgr.OnStatus( Versus.eStatus.None );
				sceneMgr.ChangeState( Type.VersusSimul );
			} else{
				versusMgr.OnStatus(Versus.eStatus.None); 
				sceneMgr.ChangeState( Type.VersusAction ); 
			}
		}
	}

	/// <summary>
	/// A page whose Active call returns false is skipped in the direction of travel. For example, a
	/// null reward makes RewardPick and ResultGrow fail, and skipping forward past ResultGrow ends
	/// the result flow.
	/// </summary>
	void OnChangePage( Page page , bool forced = false , bool next = true ) {
		if ( currentPage == page && !forced )
			return;

		currentPage = page;

		bool valid = false;
		switch( page ) {
		case Page.ResultView:
			valid = matchResultUI.ActiveResultView( this.versusMgr );
			break;
		case Page.RewardPick:
			valid = matchResultUI.ActiveRewardPick( this.versusMgr );
			break;

		case Page.RewardView:
			valid = matchResultUI.ActiveRewardView( this.versusMgr );
			break;

		case Page.ResultGrow:
			valid = matchResultUI.ActiveResultGrow( this.versusMgr );
			break;
		}

		if ( !valid ) {
			if ( next ) {
				OnNextPage();
			} else {
				OnPrevPage();
			}
		}
	}

	public void	OnClickFriend( string name )
	{
		sceneProtocol.OnSend_R_FRIEND_REQUEST( name );
	}

	public void OnClickGameRecord() {
        Match.GameResult gameResult = versusMgr.matchDataMgr.gameResult;
        Match.TeamInfo awayTeam = versusMgr.matchDataMgr.teamMgr.awayTeam;
        Match.TeamInfo homeTeam = versusMgr.matchDataMgr.teamMgr.homeTeam;

        // teamRec is the user's side, chosen by whether the home team is the user's team; otherRec
        // is the opponent's.
        TeamRecord teamRec = homeTeam.isUserTeam ? gameResult.homeTeamRecord : gameResult.awayTeamRecord;
        TeamRecord otherRec = homeTeam.isUserTeam ? gameResult.awayTeamRecord : gameResult.homeTeamRecord;

        VersusMatchRecordBoxUI.Open(gameResult.gameSituation, teamRec, otherRec, awayTeam.teamName, homeTeam.teamName);
    }

	public void OnPickItem() {
		// Shows Next on the pick page and records the pick in the manager status, which a later
		// Enter reads to skip the page.
		isRewardPickEnd = true;
		matchResultUI.uiRewardPick.SetActiveButtonNext ( true );

		versusMgr.OnStatus( Versus.eStatus.MatchResultEx ); // 선수 선정 완료로 인한 상태 변경
	}

	public void OnClickPlayerGrow( int uID )
	{
		PlayerBase player = Manage.Utility.FindPlayerCard( uID );
		if ( player == null )
			return ;
		
		PlayerDetailBoxUI.Open( player , null , PlayerDetailBoxUI.Type.Ability );
	}

	void OnClickEquip( int uID )
	{
		AppScene.Load( SceneType.TeamManageScene , (int)TeamManageSubScene.Type.EquipManage , true );
	}

	void OnClickPrice( int uID )
	{
		Auction.App.Utility.SearchPlayerOtherScene( uID );
	}

	void OnClickContract( int uID )
	{
		Manage.App.Recharter.OnRecharterPlayer( uID );
	}

	void OnClickSkill( int uID )
	{
		TeamManage.Utility.PlayerSkillChange( uID );
	}

}
