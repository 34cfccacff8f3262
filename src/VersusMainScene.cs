/*
 * Drives the versus main screen. On entry it activates the main UI and subscribes to its rule,
 * history, roster, match-join and previous-result events, and each Execute refreshes the season
 * date and ticket display. Tickets refill locally, one per expired refill timer. Joining a match
 * checks tickets, then the roster's recharter list, and only then opens the waiting box whose
 * callbacks send the join or cancel packet. Roster changes and match joins both store their target
 * in curVsInfo, which the later confirmation callbacks read.
 */
using UnityEngine;

using Versus;

public class VersusMainScene : VersusSubScene
{
	public VersusMainScene(VersusScene root) : base(root, Type.VersusMain) {}

	public VersusMainSceneUI versusMainUI { get; private set; }
	/// <summary>
	/// Both the roster-change and match-join paths set this, and the message-box callbacks after
	/// them read it, so whichever path ran last decides the info they act on.
	/// </summary>
	public VersusInfo curVsInfo { get; private set; }

	/// <summary>
	/// Kept so the roster confirmation callback can relabel the list item that raised the change.
	/// </summary>
	private IVersusMode uiCurrVsMode;
	bool isSendPacket = false;
	
	public override void Enter()
	{
		base.Enter ();

		versusMainUI = sceneUI.ActiveVersusMainUI ();
		if( null != versusMainUI)
		{
			versusMainUI.onRule = OnClickRuleChange;
			versusMainUI.onHistory = OnClickRankHistory;
			versusMainUI.onRosterChange = OnClickRosterChange;
			versusMainUI.onMatchJoin = OnClickMatchJoin;
			versusMainUI.onPrevResult = OnClickPrevResult;
		}

		isSendPacket = true;
			
		// Exit removes this registration by the same key, so the two strings must stay identical.
		RefreshUI.Register("VersusTicket", RefreshType.Shop_Close, OnRefreshVersusTicket);
	}

	public override void Execute ()
	{
		base.Execute ();

		UpdateDateInfo ();
		UpdateTicketInfo ();
	}
	
	public override void Exit ()
	{
		versusMainUI = null;
		sceneUI.InactiveVersusMainUI ();

		RefreshUI.Remove ("VersusTicket");

		base.Exit ();
	}
	
	public override bool OnBack()
	{
		return false;
	}

	public void Refresh()
	{
		if (null != versusMainUI)
			versusMainUI.Refresh ();
	}

	void UpdateDateInfo()
	{
		// If the season has not expired and the flag is false, the flag is set and this one update
		// is skipped; otherwise the top bar gets the current date info. Enter sets the flag to
		// true, so from entry on the date info is applied on every call.
		bool isExpire = versusMgr.vsDescInfo.seasonExpireTime.isExpire;

		if( false == isExpire && false == isSendPacket )
		{
			isSendPacket = true;
			return;
		}
		
		// 변경된 상태 정보 갱신
		versusMainUI.uiTopBarBox.ApplyDateInfo (versusMgr.vsDescInfo);
	}
	
	public void UpdateTicketInfo()
	{
		// At most one ticket is added per call. When the refill timer has expired, the count rises
		// by one, the timer restarts and fullness is recomputed. If IsFullTicket then reports
		// full, the last argument to the top bar becomes false.
		bool isFullTicket = Versus.Utility.IsFullTicket (versusMgr.vsDescInfo.ticketCount);
		if( false == isFullTicket )
		{
			bool ret = versusMgr.vsDescInfo.ticketRefillTime.isExpire;
			if( ret )
			{
				++versusMgr.vsDescInfo.ticketCount;
				versusMgr.vsDescInfo.ticketRefillTime.Active (Versus.Utility.ticketRefilleTime);
				isFullTicket = Versus.Utility.IsFullTicket (versusMgr.vsDescInfo.ticketCount);
				
				// The new count is sent to the server only once the description info reports it is
				// initialized.
				if( versusMgr.vsDescInfo.isInitialize )
					sceneProtocol.OnSene_R_VERSUS_TICKET(versusMgr.vsDescInfo.ticketCount);
			}
		}

		versusMainUI.uiTopBarBox.ApplyTicketInfo (versusMgr.vsDescInfo, false == isFullTicket);
	}

	#region 매칭 처리
	// 계급전 규칙 정보 받아서
	private void OnClickRuleChange(Versus.eModeType eMode, Match.GameRule eRule, Versus.eInningType inningType)
	{
		// Missing info or setInfo leaves the selection unchanged; otherwise rule and inning go
		// straight into setInfo, which the join packet later sends.
		VersusInfo info = versusMgr.GetVersusInfo (eMode);
		if( info != null && info.setInfo != null)
		{
			info.setInfo.SetGameRule( eRule );
			info.setInfo.SetPlayInning( inningType);
		}
	}

	// 기록 보기
	private void OnClickRankHistory(Match.PlayType ePlay)
	{
		sceneProtocol.OnSene_R_VERSUS_RANKING_USER(ePlay, Versus.eRankType.RankPoint, 1);
		sceneProtocol.OnSend_R_VERSUS_PLAYER_RECORD ();
	}
	

	// 로스터 변경
	private void OnClickRosterChange(Versus.eModeType eMode, IVersusMode uiVsMode)
	{
		curVsInfo = versusMgr.GetVersusInfo(eMode);
		if( curVsInfo != null && curVsInfo.setInfo != null )
		{
			// 버튼에 값 돌아오기용
			uiCurrVsMode	= uiVsMode;
			MessageBoxUI.Open(MsgType.OkCancel , OnApplyPlayRoster, NotiType.Question, 911150, 911151);
		}
	}

	/// <summary>
	/// 로스터 변경 시 확인 박스
	/// </summary>
	private void OnApplyPlayRoster(MsgID id)
	{
		if( id == MsgID.Ok)
		{
			// 변경 될 로스터 정보 넘겨준다
			// local에서 버튼 누르면 로스터 변경되고 그대로 적용되도록
			int newRoster = Manage.Utility.GetChangeRoster(curVsInfo.setInfo.playRoster);
			if (newRoster != curVsInfo.setInfo.playRoster)
			{
				//	setInfo 변경
				curVsInfo.setInfo.SetPlayRoster(newRoster);

				if( uiCurrVsMode != null )
				{
					// uiMange 	버튼의 라벨만 수정
					uiCurrVsMode.SetRoster(newRoster);
				}
			}
		}
	}

	private void OnClickPrevResult(Versus.eModeType eMode)
	{
		switch (eMode)
		{
			case Versus.eModeType.Action:
				// The previous-result flag is cleared and the scene UI refreshed before the reward
				// box opens. Other modes skip this but are still logged below.
				versusMgr.vsAction.SetPrevResult(false);

				scene.RefreshUI();

				VersusWeeklyRewardBoxUI.Open (versusMgr.vsAction);
				break;
			
			case Versus.eModeType.Simulation:
				versusMgr.vsSimulation.SetPrevResult(false);

				scene.RefreshUI();

				VersusWeeklyRewardBoxUI.Open (versusMgr.vsSimulation);
				break;
		}

		OnLog_VersusEndLog (eMode);
	}

	private void OnLog_VersusEndLog(Versus.eModeType eMode)
	{
		VersusInfo info = versusMgr.GetVersusInfo (eMode);

		// Entries with a null result, goal info or goal data are skipped. The user's previous
		// exchange state is reset after the loop.
		for(int cnt = 0; cnt < info.rewardInfo.goldResults.Count; ++cnt)
		{
			if(info.rewardInfo.goldResults[cnt] != null
				&& info.rewardInfo.goldResults[cnt].goalInfo != null
				&& info.rewardInfo.goldResults[cnt].goalInfo.goalData != null)
			{
				info.rewardInfo.goldResults[cnt].goalInfo.Refresh(info);
			}
		}

		Singleton<UserBase>.Inst.InitPrevExchange();
	}

	// 로스터 관리 버튼
	private void OnClickModeManage(Versus.eModeType eMode)
	{
		VersusInfo info = versusMgr.GetVersusInfo (eMode);
		TeamRecord record = (info != null) ? versusMgr.GetVersusRecord(info.setInfo.playType) : null;
	}

	private void OnChangeLineup()
	{
		MessageBoxUI.Open(MsgType.OkCancel, OnChangeLineup, NotiType.Alert, 912048, 912049);
	}

	private void OnChangeLineup(MsgID id)
	{
		if(id == MsgID.Ok)
		{
		}
	}

	// 매칭 버튼 (결과 보기 필요한지 체크)
	public void OnClickMatchJoin(Versus.eModeType eMode)
	{
		// With zero or fewer tickets, the player is offered the item shop and matching stops here.
		if (versusMgr.vsDescInfo.ticketCount <= 0)
		{
			MessageBoxUI.Open(MsgType.OkCancel ,delegate(MsgID id){
				if(id == MsgID.Ok){
					ShopPopUp.Open((int)GoodsCategory.Item);
				}
			}, NotiType.Question, 912011, 912042);
			return;
		}

		// The manager's mode type is set first; only Action and Simulation go on to
		// ApplyMatchJoin.
		versusMgr.SetModeType (eMode);
		
		// 찍힌 버튼 맞는 eVS 정보 가져온다
		switch (eMode)
		{
			case Versus.eModeType.Action:
				ApplyMatchJoin (versusMgr.vsAction);
				break;
			
			case Versus.eModeType.Simulation:
				ApplyMatchJoin (versusMgr.vsSimulation);
				break;
		}
	}

	#endregion
	#region 이벤트 함수
	
	public void OnMsgItemShop(MsgID id)
	{
		if( id == MsgID.Ok )
		{
			ShopPopUp.Open( (int)GoodsCategory.Item );
		}
	}

	private void ApplyMatchJoin(VersusInfo vsInfo)
	{
		// 현재 VS 들어가기 전  플레이어 리차터 시킬 인원 구하기 
		curVsInfo = vsInfo;

		int listCount 						= 0;
		System.Collections.Generic.List<PlayerBase> reChargerPlayerList = null;
		// A nonzero listCount blocks joining with a 3-second message. Otherwise a nonempty
		// recharter list opens the recharter box, and an empty one starts matching at once.
		Manage.Utility.GetRecharterPlayerList(vsInfo.playRoster, 5, out reChargerPlayerList, out listCount);
		
		// 계약 기간이 지나지 않은 선수가 있을 경우 MSG 팝업
		if(0 < listCount)
		{
			MessageUI.Active(912032, 3f, true, true);
			return;
		}

		// 리차징 팝업
		if(0 < reChargerPlayerList.Count)
		{
			PlayerRecharterBoxUI ui = PlayerRecharterBoxUI.Open( reChargerPlayerList );
			if( null != ui)
			{
				// OK is handled by the parent scene; cancel returns to OnStopPlayerRecharter.
				ui.onRecharterOK = scene.OnSendPlayerRecharter;
				ui.onRecharterCancel = OnStopPlayerRecharter;
			}
		}
		else 
		{
			OnStartMatch ();
		}
	}

	private void OnStopPlayerRecharter()
	{
		// After a cancel, matching can still start with confirmation if the roster has no
		// contract-end player; otherwise only an alert is shown.
		if ( curVsInfo != null && (false == Manage.Utility.IsExistsContractEndPlayer( curVsInfo.playRoster )) )
		{
			MessageBoxUI.Open( MsgType.OkCancel, OnCheckMatchStart, NotiType.Question, 911094, 911095 );
		}
		else
		{
			MessageBoxUI.Open( MsgType.Ok, null, NotiType.Alert, 911096, 911097 );
		}
	}

	private void OnCheckMatchStart( MsgID id )
	{
		if( id == MsgID.Ok )
		{
			OnStartMatch();
		}
	}

	private void OnStartMatch()
	{
		// 팝업으로 
		VersusMatchWaitingBoxUI ui = VersusMatchWaitingBoxUI.Open( OnSendVersusJoinPacket );
		if (ui != null)
			ui.onCancelEvent = OnSendVersusCancel;
	}

	/// <summary>
	///  VS 경기를 들어갈 수 있는 Joinpacket 전송 
	/// </summary>
	private void OnSendVersusJoinPacket()
	{
		// curVsInfo was set in ApplyMatchJoin, so the packet carries that mode's setInfo.
		sceneProtocol.OnSend_R_VERSUS_JOIN( curVsInfo.setInfo );
	}

	private void OnSendVersusCancel()
	{
		sceneProtocol.OnSend_R_VERSUS_CANCEL();
	}
	#endregion

	private void OnRefreshVersusTicket()
	{
	}
}
