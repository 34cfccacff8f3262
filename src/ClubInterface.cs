/*
 * Static entry points that turn club UI actions into server requests and scene refreshes. Most
 * methods first read the clubScene property, which is null unless the app is on the club scene,
 * and return silently in that case. Otherwise they send a request through that scene's protocol
 * object, often adding the club key or the caller's auth level from the ClubManager singleton.
 * Refresh methods also need the Main sub-scene to be current. Connecting takes two calls:
 * OnConnectCServer sends the connect request, and OnConnectComplete asks for own-club info, member
 * list and community info.
 */
using Club;
using System.Collections.Generic;

public class ClubInterface 
{
	/// <summary>
	/// The 'as' cast also yields null if the scene object is not a ClubScene, so every null check
	/// here means the club scene is not active.
	/// </summary>
	private static ClubScene clubScene
	{
		get { return (AppScene.sceneType == SceneType.ClubScene) ? AppScene.scene as ClubScene : null ; }
	}

	/// <summary>
	/// Non-null only while the club scene's sub-scene manager reports Main as current; a current
	/// object of another type also gives null.
	/// </summary>
	private static ClubMainScene mainScene
	{
		get
		{ 
			if( clubScene != null && clubScene.sceneMgr.currentScene == ClubSubScene.Type.Main ) 
				return clubScene.sceneMgr.currentObject as ClubMainScene ;
			
			return null ;
		}
	}

	private static ClubManager clubMgr
	{
		get { return Singleton<ClubManager>.Inst ; }
	}

	private static NetworkManager netMgr
	{
		get { return Singleton<NetworkManager>.Inst ; }
	}

	public static void OnConnectCServer()
	{
		if( clubScene == null )
			return ;
		clubScene.sceneProtocol.OnSend_R_CLUB_CONNECT() ;
	}

	public static void OnEnterCompelte()
	{
		if( clubScene == null )
			return ;
		// The status is set before AdjustScene runs, so the scene adjusts to the Main state.
		clubMgr.OnStatus( ClubSceneState.Main ) ;

		clubScene.AdjustScene() ;
	}

	public static void OnConnectComplete()
	{
		if( clubScene == null )
			return ;
		clubScene.sceneProtocol.OnSend_R_CLUB_MYCLUB_INFO() ;
		// Both of these requests use the club key that ClubManager currently holds.
		clubScene.sceneProtocol.OnSend_R_CLUB_MEMBER_LIST(clubMgr.clubBase.clubKey) ;
		clubScene.sceneProtocol.OnSend_R_CLUB_COMMUNITY_INFO(clubMgr.clubBase.clubKey) ;
	}

	public static void RefreshClubPoint()
	{
		if( clubScene == null || mainScene == null )
			return ;

		// Both panels are refreshed only when the sub-scene UI and its simple-info panel exist.
		if( mainScene.subSceneUI != null && mainScene.subSceneUI.uiSimpleInfo != null )
		{
			mainScene.subSceneUI.RefreshSimpleInfo() ;
			mainScene.subSceneUI.RefreshInfoList() ;
		}
	}

	/// <summary>
	/// Does not need the club scene, so it works from any scene.
	/// </summary>
	public static void OnMoveScene(int sceneNo, int subSceneNo)
	{
		AppMove.Action( sceneNo, subSceneNo ) ;
	}

	public static void OnMoveSubScene(ClubSceneState sceneState)
	{
		if( clubScene == null )
			return ;
		clubMgr.OnStatus( sceneState ) ;

		clubScene.AdjustScene() ;
	}

	public static void OnClubCreate(Club.ClubBase clubBase)
	{
		if( clubScene == null )
			return ;
		// Join and access types go out as bytes, with the total lineup overall of the default
		// roster attached.
		clubScene.sceneProtocol.OnSend_R_CLUB_CREATE(clubBase.clubName, clubBase.description, clubBase.emblemKey, (byte)clubBase.joinType, (byte)clubBase.accessType, Manage.Utility.GetLineupTotalOverall(Roster.defRosterNo), clubBase.nationNO) ;
	}

	public static void OnClubSearch(string clubName, byte level, byte filterType, byte sortType, byte pageNO)
	{
		if( clubScene == null )
			return ;
		clubScene.sceneProtocol.OnSend_R_CLUB_SEARCH(clubName, level, filterType, sortType, pageNO) ;
	}

	public static void OnClubEnter(int clubKey, string userDesc)
	{
		if( clubScene == null )
			return ;
		int overall = Manage.Utility.GetLineupTotalOverall(Roster.defRosterNo) ;
		// The lineup overall is narrowed to a byte for the request.
		clubScene.sceneProtocol.OnSend_N_CLUB_JOIN_SEND(clubKey, userDesc, (byte)overall) ;
	}

	public static void OnClubEnterCancel(int clubKey)
	{
		if( clubScene == null )
			return ;
		clubScene.sceneProtocol.OnSend_R_CLUB_JOIN_SEND_CANCEL(clubKey) ;
	}

	public static void OnMemberView(int clubKey)
	{
		if( clubScene == null )
			return ;
		clubScene.sceneProtocol.OnSend_R_CLUB_MEMBER_LIST(clubKey) ;
	}

	public static void OnUserJoinConfirm(int userKey)
	{
		if( clubScene == null )
			return ;

		// The caller's own auth level goes with the confirm request, so nothing is sent until
		// member info is loaded.
		User myMemberInfo = clubMgr.myMemberInfo ;
		if( myMemberInfo == null )
			return ;

		clubScene.sceneProtocol.OnSend_R_CLUB_JOIN_RECV_CONFIRM(userKey, myMemberInfo.authLevel) ;
	}

	public static void OnUserJoinReject(List<int> userKeys)
	{
		if( clubScene == null )
			return ;

		User myMemberInfo = clubMgr.myMemberInfo ;
		if( myMemberInfo == null )
			return ;

		clubScene.sceneProtocol.OnSend_R_CLUB_JOIN_RECV_DENY(userKeys, myMemberInfo.authLevel) ;
	}

	public static void OnUserLineup(int userKey, byte divisionNO)
	{
		if( clubScene == null )
			return ;

		// The global data protocol sends this request, not the club scene's protocol, but it still
		// runs only while the club scene is active.
		DataGlobalProtocol protocol = Singleton<DataGlobalProtocol>.Inst ;
		protocol.OnSend_R_USER_LINEUP(userKey, divisionNO) ;
	}

	public static void OnClubQuit()
	{
		if( clubScene == null )
			return ;

		clubScene.sceneProtocol.OnSend_R_CLUB_QUIT() ;
	}

	public static void OnWriteNotice(int idx, string desc)
	{
		if( clubScene == null )
			return ;

		Club.ClubBase clubBase = clubMgr.clubBase ;
		Club.User     myMemberInfo  = clubMgr.myMemberInfo ;

		if( clubBase == null || myMemberInfo == null )
			return ;

		// The notice index is sent as a byte, together with the club key and the caller's auth
		// level.
		clubScene.sceneProtocol.OnSend_R_CLUB_REGIST_NOTICE(clubBase.clubKey, myMemberInfo.authLevel, desc, (byte)idx) ;
	}

	public static void OnOpenLiveTalk()
	{
		if( clubScene == null )
			return ;

		ClubChatBoxUI.SetInfo info = new ClubChatBoxUI.SetInfo() ;
		// Opens the chat box with the manager's current chat list and sends no request.
		info.chattings = clubMgr.community.chatting ;

		ClubChatBoxUI.Open(info) ;
	}

	public static void OnWriteLiveTalk(string desc)
	{
		if( clubScene == null )
			return ;

		Club.ClubBase clubBase = clubMgr.clubBase ;
		Club.User     myMemberInfo  = clubMgr.myMemberInfo ;

		if( clubBase == null || myMemberInfo == null )
			return ;

		clubScene.sceneProtocol.OnSend_R_CLUB_CHAT(clubBase.clubKey, myMemberInfo.authLevel, desc) ;
	}

	public static void OnUpdateLiveTalk()
	{
		if( clubScene == null )
			return ;

		// The chat box updates first, and the info list refreshes only when the Main sub-scene is
		// current.
		ClubChatBoxUI.Update() ;
		if( mainScene != null )
		{
			mainScene.subSceneUI.RefreshInfoList() ;
		}
	}

	public static void OnRecvNewsFeedInfo(int day)
	{
		if( clubScene == null )
			return ;

		Club.ClubBase clubBase = clubMgr.clubBase ;
		if( clubBase == null )
			return ;

		clubScene.sceneProtocol.OnSend_R_CLUB_NEWSFEED_INFO(clubBase.clubKey, day) ;
	}

	public static void OnDailyCheckRecv()
	{
		if( clubScene == null )
			return ;
		clubScene.sceneProtocol.OnSend_R_CLUB_ATTENDANCE_RECV() ;
	}

	public static void OnDailyCheckInfo()
	{
		if( clubScene == null )
			return ;
		clubScene.sceneProtocol.OnSend_R_CLUB_ATTENDANCE_INFO() ;
	}

	public static void OnOpenTopClubRank()
	{
		// Opens the rank box with no ranker list, page 0 and rank 0, without checking for the club
		// scene; OnTopClubRank is the call that requests a page.
		ClubTopRankBoxUI.SetInfo info = new ClubTopRankBoxUI.SetInfo() ;
		info.lstRanker   = null ;
		info.pageNO      = 0 ;
		info.myClubRank  = 0 ;

		ClubTopRankBoxUI.Open(info) ;
	}

	public static void OnTopClubRank(int pageNO)
	{
		if( clubScene == null )
			return ;

		clubScene.sceneProtocol.OnSend_R_CLUB_TOP_RANK(pageNO) ;
	}

	public static void OnClubJoinRecvList(int pageNO)
	{
		if( clubScene == null )
			return ;

		// The list request carries the caller's auth level, so it waits for member info.
		if( clubMgr == null || clubMgr.myMemberInfo == null )
			return ;

		clubScene.sceneProtocol.OnSend_R_CLUB_JOIN_RECV_INFO(clubMgr.myMemberInfo.authLevel, pageNO) ;
	}

	public static void OnClubJoinSendList()
	{
		if( clubScene == null )
			return ;

		clubScene.sceneProtocol.OnSend_R_CLUB_JOIN_SEND_INFO() ;
	}

	public static void OnClubInviteRecvList()
	{
		if( clubScene == null )
			return ;

		clubScene.sceneProtocol.OnSend_R_CLUB_INVITE_RECV_INFO() ;
	}
	
	public static void OnClubMemberAuthLevelChange(int userKey, ClubMemberLevel authLevel)
	{
		if( clubScene == null )
			return ;
		// The request carries both the caller's current level and the level the target member is
		// to receive.
		clubScene.sceneProtocol.OnSend_R_CLUB_MEMBER_LEVEL_CHANGE(userKey, clubMgr.myMemberInfo.authLevel, authLevel) ;
	}

	public static void OnClubMemberExpel(int userKey)
	{
		if( clubScene == null )
			return ;
		clubScene.sceneProtocol.OnSned_R_CLUB_MEMBER_EXPEL(userKey, clubMgr.myMemberInfo.authLevel) ;
	}

	public static void OnClubInfoChange(ClubCreateBoxUI.SetInfo setInfo)
	{
		if( clubScene == null )
			return ;

		// Auth level, join type and access type are sent as ints here, whereas club creation sends
		// the two types as bytes.
		clubScene.sceneProtocol.OnSend_R_CLUB_INFO_CHANGE((int)clubMgr.myMemberInfo.authLevel, setInfo.clubBase.clubName, setInfo.clubBase.description, setInfo.clubBase.emblemKey, (int)setInfo.clubBase.joinType, (int)setInfo.clubBase.accessType, setInfo.clubBase.nationNO) ;
	}

	public static void OnClubOnlineMember()
	{
		if( clubScene == null )
			return ;
		// Sends the same member-list request as OnMemberView, keyed to the caller's own club.
		clubScene.sceneProtocol.OnSend_R_CLUB_MEMBER_LIST(clubMgr.clubBase.clubKey) ;
	}

	public static void OnClubBuffList()
	{
		if( null == clubScene )
			return ;

		clubScene.sceneProtocol.OnSend_R_CLUB_BUFF_INFO() ;
	}

	public static void RefreshMainScene()
	{
		if( null == clubScene || mainScene == null )
			return ;

		mainScene.Refresh() ;
	}

	public static void OnClubDonateInfo()
	{
		if( clubScene == null )
			return ;
		clubScene.sceneProtocol.OnSend_R_CLUB_MONEY_DONATE_INFO() ;
	}

	public static void OnClubDonate(int gold, int cash, int cp, int exp)
	{
		if( clubScene == null )
			return ;
		// All four donation amounts are passed on unchanged.
		clubScene.sceneProtocol.OnSend_R_CLUB_MONEY_DONATE(gold, cash, cp, exp) ;
	}

	public static void OnOpenClubOccupyHistoryBox()
	{
		if( clubScene == null )
			return ;

		// The history box opens only while the club scene is active.
		ClubOccupyHistoryBoxUI.OpenBox() ;
	}
	
	public static void OnShopList(GoodsCategory category)
	{
		if( clubScene == null )
			return ;

		clubScene.sceneProtocol.OnSend_R_SHOP_CLUB_LIST(category) ;
	}
}
