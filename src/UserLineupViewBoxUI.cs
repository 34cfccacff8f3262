/*
 * Shows another user's roster in a box: the team header, team deck and uniform labels, the versus
 * record, and a read-only card list of the pitcher or batter lineup. Init builds the shared
 * LineupBoxSetInfo with selection turned off. ApplyLineup stores the user's roster and rank data,
 * fills the header and calls RefreshUI, which redraws the roster button, the toggle group and the
 * card list from setInfo. The pitcher/batter toggles, the DH toggles and the roster picker each
 * change setInfo and redraw through RefreshUI or ApplyLineup. Friend buttons are set from the
 * current scene and the friend or club data, and the static Open and Refresh reach the box through
 * MainUI.
 */
using UnityEngine;
using System.Collections.Generic;
using Season;

public class UserLineupViewBoxUI : UIBase
{
	//====================================================================
	// Inspector
	//====================================================================
	
	[SerializeField] private UIButtonEx		buttonEx_FriendRequest;		// (검색으로 뜬)유저 우정 신청
	[SerializeField] private UIButtonEx 	buttonEx_FriendDelete;		// (로스터)유저 우정 삭제
	[SerializeField] private UIButtonEx		buttonEx_SendVersus;		// (로스터)유저 대결   신청
	[SerializeField] private UIButton		button_Roster;				// Roster Button
	/// <summary>
	/// Reinitialized and refilled every time it opens; RefreshUI hides it.
	/// </summary>
	[SerializeField] private RosterSelectBoxUI uiRosterSelectBox;		// Roster Selection Box

	[SerializeField] private Unit.TeamInfoUI unit_TeamInfo;				// 팀/닉네임/국가
	[SerializeField] private LineupViewPlayerListUI uiLineupList;		// 라인업 명단목록 (카드 스크롤 리스트)
	[SerializeField] private TeamDeckIDsInfoUI uiTeamDeckInfo;			// 팀덱 정보
	[SerializeField] private UniformInfoItemUI uiUniformInfo;			// 유니폼 정보
		    	 	 public  LineupToggleGroupUI uiToggleGroup;			// Lineup Mode ToggleGroup
	    	 public VersusRateRecordsInfoUI 	uiRateRecordsInfo;		// 전적 + 승률 정보	
	
	//--------------------------------------------------------------------
	// To Line
	//--------------------------------------------------------------------

	public LineupBoxSetInfo 		setInfo				{ get; private set; }						// 라인업 데이터

	private bool 					isMultiRoster		{ get { return (1 < userRosterInfo.rosterCount) ? true : false; } }
	
	//--------------------------------------------------------------------

	private UserVsRankInfo 			userVsRankInfo;
	/// <summary>
	/// Kept from ApplyLineup so roster switches and friend actions can reuse it.
	/// </summary>
	private UserRosterInfo 			userRosterInfo;
	private static bool 			isFixedRoster;	
	
	//====================================================================
	// Loop
	//====================================================================

	public override void Init()
	{
		base.Init();
		
		// setInfo is created only here and every other method reads it, so Init must run before
		// ApplyLineup.
		setInfo = new LineupBoxSetInfo (LineupView.ContentsType.UserView, true, LineupBoxSetInfo.SelectType.Only);							// 라인업 데이터 생성
		setInfo.SetSelectType (LineupBoxSetInfo.SelectType.None);                                                                   		// 내 정보는 명단 확인만..

		if (null != uiTeamDeckInfo)		uiTeamDeckInfo.Init();																	// 팀덱 라벨
		if (null != uiUniformInfo)		uiUniformInfo.Init();																	// 유니폼 라벨
		if (null != uiToggleGroup)		uiToggleGroup.Init();
		// Init followed by OnClose, so the picker starts hidden.
		if (null != uiRosterSelectBox)	{ uiRosterSelectBox.Init(); uiRosterSelectBox.OnClose(); }										// Roster Selection
		// Card taps coming out of the list arrive at OnClickPlayer.
		if (null != uiLineupList)		{ uiLineupList.Init(); uiLineupList.onClickCard = OnClickPlayer; }									// 라인업 명단 리스트		
		if (null != uiRateRecordsInfo)	uiRateRecordsInfo.Init();	

		// 제목명
		BoxBaseFrameUI ui = GetComponent<BoxBaseFrameUI>();
		// The title is set only when a BoxBaseFrameUI sits on the same object.
		if (null != ui) ui.SetTitleString (900169);

		SetStaticUI();
	}

	public override bool Shuts()
	{
		OnClose();
		return true;
	}

	//--------------------------------------------------------------------
	//  Label/Button
	//--------------------------------------------------------------------

	private void SetStaticUI()
	{
		// These labels are found by child name under this box and filled from string ids.
		UIUtil.SetLabel (transform, "Label_ActionText", 913022);			// 선발명단
		UIUtil.SetLabel (transform, "Label_SimulText", 913023);				// 시뮬레이션 설정
		UIUtil.SetLabel (transform, "Label_TeamRecordDesc", 900148);		// 시즌 성적

		UIUtil.SetButton (buttonEx_FriendRequest, true, 961003);
		UIUtil.SetButton (buttonEx_FriendDelete, true, 913025);
		UIUtil.SetButton (buttonEx_SendVersus, true, 913026);
	}

	//--------------------------------------------------------------------
	// Public : Data Apply
	//--------------------------------------------------------------------

	public void ApplyLineup (int _rosterNo, UserRosterInfo userInfo, UserVsRankInfo userVsRank)
	{
		// The roster number and user data are stored even when no roster matches; in that case the
		// header is left unchanged and RefreshUI still runs.
		setInfo.SetRosterNo(_rosterNo);
		userRosterInfo = userInfo;
		userVsRankInfo = userVsRank;

		// 라인업	
		Roster roster = userRosterInfo.FindRoster (setInfo.rosterNo);
		
		if (null != roster)
		{
			// The team ID derived from the user's team number feeds both the team symbol and the
			// uniform label.
			int teamID = Manage.Utility.GetTeamIDFromTeamNO(userRosterInfo.userTeamNo);
			
			if (null != unit_TeamInfo)
			{
				unit_TeamInfo.SetTeamSymbolFromTeamID (teamID, UnitEnum.TeamSymbol.Symbol_32);
				unit_TeamInfo.SetUserName (userRosterInfo.userName);
				unit_TeamInfo.SetUserNation (userRosterInfo.userNation);	
			}

			if (null != uiTeamDeckInfo)		uiTeamDeckInfo.Apply (roster.teamDeckIDs);				// 팀덱 라벨
			
			if (null != uiUniformInfo)		uiUniformInfo.Apply (teamID, roster.uniformItemID);				// 유니폼 라벨
			
			// Lineup ToggleGroup
			uiToggleGroup.Apply(setInfo);
			
			// 승급률
			SetRateRecordInfo (userVsRank);
		}

		// Runs on both paths; with no matching roster, ApplyPlayers leaves the card list as it
		// was.
		RefreshUI ();
	}

	public void ApplyPlayers ()
	{
		// The selection is cleared before the cards are rebuilt, so no old mark carries over.
		setInfo.SelPlayersClear ();

		Roster roster = userRosterInfo.FindRoster (setInfo.rosterNo);
		if (null != roster)
		{
			List<PlayerBase> pList;
			
			// Pitcher lineups take the roster's pitchers. Batter lineups take GetLineupBatters()
			// with DH and GetLineupBatters(starterNo) without it.
			if (setInfo.isPitcherType)	pList = roster.GetLineupPitchers();
			else						pList = setInfo.isDH ? roster.GetLineupBatters() : roster.GetLineupBatters(setInfo.starterNo);
				
			// No team record, season flag false and not clickable, so the cards show no stamina
			// bar and send no click events.
			uiLineupList.Apply (setInfo, pList, null, false, false);
			uiLineupList.SetSelectActive (setInfo);
		}
	}

	private List<PlayerBase> GetLineupPlayers (PlayerBase[] lineup)
	{
		return null;
	}

	private void RefreshUI ()
	{
		SetRosterButton	(setInfo);		// 내 로스터
		SetToggleGroup	(setInfo);		// Lineup ToggleGroup
		ApplyPlayers	();				// 라인업 명단 리스트

		// Hidden last, so any redraw also closes an open roster picker.
		UIUtil.SetActive (uiRosterSelectBox, false);
	}

	public void OnClose ()
	{
		this.SetActive (false);
	}

	//--------------------------------------------------------------------
	// 로스터 버튼
	//--------------------------------------------------------------------

	private string GetRosterName (int _rosterNo)
	{
		// Roster 1 is "A"; every other number, 0 or 3 included, is "B".
		if (1 == _rosterNo)		return "A";
		else 					return "B";	
	}

	private void SetRosterButton (LineupBoxSetInfo _setInfo)
	{
		// The roster letter is formatted into string 912017 for the button text.
		UIUtil.SetButton (button_Roster, true, Manage.Utility.GetStringFormat (912017, new object[]{GetRosterName (_setInfo.rosterNo)}));
	}

	//--------------------------------------------------------------------
	// ToggleGroup
	//--------------------------------------------------------------------

	private void SetToggleGroup (LineupBoxSetInfo _setInfo)
	{
		if (null != uiToggleGroup)	uiToggleGroup.Apply(_setInfo);
	}

	//--------------------------------------------------------------------
	// 친구
	//--------------------------------------------------------------------

	public void SetActiveByFriendButton ()
	{
		bool bIsOnline = false;
		bool bIsFriend = false;
		
		// Both flags start false because IsFriendlyUser returns for the viewer's own index without
		// setting them.
		bool isActive = IsFriendlyUser (AppScene.sceneType, userRosterInfo.userIndex, ref bIsOnline, ref bIsFriend);
		
		// The request button is hidden on every path here.
		UIUtil.SetActive (buttonEx_FriendRequest, false);	// (F)
		
		// Example: a logged-in club member gives isActive true, bIsFriend false and bIsOnline
		// true. The delete button is then shown but disabled, and the versus button is shown and
		// enabled.
		if (isActive)		{ UIUtil.SetActive (buttonEx_FriendDelete, true);												// 친구 대결 처리시 (UnBar) (T)
							  UIUtil.SetButtonEnable(buttonEx_FriendDelete, bIsFriend);
							  
							  UIUtil.SetActive(buttonEx_SendVersus, true);
							  UIUtil.SetButtonEnable(buttonEx_SendVersus, bIsOnline);		}
		else				{ UIUtil.SetActive (buttonEx_FriendDelete, false);												// (F)
							  UIUtil.SetActive (buttonEx_SendVersus, false);												// (F)
		}
	}

	private bool IsFriendlyUser (SceneType sceneType, int userIndex, ref bool isOnline, ref bool isFriend)
	{
		// Viewing one's own roster never shows the delete or versus buttons.
		if (Singleton<UserBase>.Inst.nUserKey == userIndex)
			return false;
		
		// 이미 친구가 되어 있는 경우
		if (sceneType == SceneType.FriendScene)
		{
			// In the friend scene only accepted friends count, and their online state comes from
			// the friend record.
			FriendData friend = Singleton<FriendManager>.Inst.GetFriend(FriendType.Accept, userIndex);
			if (null != friend)
			{
				isFriend = true;
				isOnline = friend.isOnline;
				return true;
			}
		}
		else if (sceneType == SceneType.ClubScene)
		{
			// In the club scene any member counts, never as a friend, with online state taken from
			// the login flag.
			Club.User clubUser =  Singleton<ClubManager>.Inst.members.Find(userIndex);
			if(null != clubUser)
			{
				isFriend = false;
				isOnline = clubUser.isLogin;
				return true;
			}
			
		}
		
		// Any other scene, or no match, turns both flags off.
		isFriend = false;
		isOnline = false;		
		return false;
	}

	//--------------------------------------------------------------------
	//	Change
	//--------------------------------------------------------------------

	private void OnChange_Lineup (LineupBoxSetInfo.LineupType type)
	{
		// The sound plays even when the tap changes nothing.
		AppSound.PlayUISound (UIEffectSound.Ok, true);
		
		// Tapping the current type returns without a redraw.
		if (true == setInfo.lineupType.Equals (type))		return ;

		setInfo.SetLineupType (type);
		
		// Either switch resets the select type to None before the redraw.
		if (setInfo.lineupType == (int)LineupBoxSetInfo.LineupType.Pitcher)	// Change_Pitcher
		{
			setInfo.SetSelectType (LineupBoxSetInfo.SelectType.None);
		}
		else																		// Change_Batter
		{
			setInfo.SetSelectType (LineupBoxSetInfo.SelectType.None);
		}

		RefreshUI ();
	}

	private void OnChange_DH (bool bDHo)
	{
		AppSound.PlayUISound (UIEffectSound.Ok, true);
		
		// A tap on the current DH setting skips the redraw; otherwise ApplyPlayers rebuilds the
		// list from the other batter set.
		if (setInfo.isDH == bDHo)	return;

		setInfo.SetDHType (bDHo);

		RefreshUI ();
	}
	
	//====================================================================
	// Player Select
	//====================================================================

	private void OnClickPlayer (int uID)
	{
		// 라인업 선정
		setInfo.SetPlayer (uID);

		// 카드 표시 처리
		uiLineupList.SetSelectActive (setInfo);
	}	

	//====================================================================
	// Button ( Roster )
	// -각 상황별 데이터 꺼낼 수 없다.. 별도 처리해줘야 한다..
	//====================================================================

	public void OnClickRoster ()
	{
		// Only this entry plays the menu sound; OnClick_RosterBoxOpen opens the picker silently.
		AppSound.PlayUISound (UIEffectSound.MenuSelect, true);

		if (null != uiRosterSelectBox)	SetActiveRosterSelectBox (true);
	}

	public void OnClick_RosterBoxOpen ()
	{
		if (null != uiRosterSelectBox)	SetActiveRosterSelectBox (true);
	}

	public void OnClick_SelectRoster (int _rosterNo)
	{
		// The picker is closed first, so choosing the current roster still closes it.
		if (null != uiRosterSelectBox)	uiRosterSelectBox.SetActive (false);

		// 현재 로스터와 동일시 처리 무시
		if (setInfo.rosterNo == _rosterNo)	return;

		// 로스터 UI 로스터에 따라 변경..
		ApplyLineup (_rosterNo, userRosterInfo, userVsRankInfo);
	}

	private void SetActiveRosterSelectBox (bool bActive)
	{
		if (null != uiRosterSelectBox)
		{
			// Refilled on every open, so the picker marks the current roster and reports a choice
			// to OnClick_SelectRoster.
			uiRosterSelectBox.Init();
			uiRosterSelectBox.Apply (setInfo.rosterNo, userRosterInfo);
			uiRosterSelectBox.onSelectRoster = OnClick_SelectRoster;
			uiRosterSelectBox.SetActive (bActive);	
		}
	}

	//--------------------------------------------------------------------
	// VsRate( Data = Point,  Win, Lose, Draw, Rate )
	//--------------------------------------------------------------------	

	private void SetRateRecordInfo (UserVsRankInfo userVsRank)
	{
		// Each call takes the next slot index, so the seven record types land in slots 0 to 6 in
		// this order; reordering the calls reorders the display.
		int count = 0;
		
		uiRateRecordsInfo.SetRateRecordType (count++, Versus.eModeRecordType.RankPoint);
		uiRateRecordsInfo.SetRateRecordType (count++, Versus.eModeRecordType.Win);
		uiRateRecordsInfo.SetRateRecordType (count++, Versus.eModeRecordType.Lose);
		uiRateRecordsInfo.SetRateRecordType (count++, Versus.eModeRecordType.Draw);
		uiRateRecordsInfo.SetRateRecordType (count++, Versus.eModeRecordType.Rate);
		uiRateRecordsInfo.SetRateRecordType (count++, Versus.eModeRecordType.MaxSuccessiveCoun);
		uiRateRecordsInfo.SetRateRecordType (count++, Versus.eModeRecordType.PrevRank);

		// Values are filled only after every slot has its type.
		uiRateRecordsInfo.Apply (userVsRank);
	}

	//====================================================================
	// 각 OnPressed 이벤트
	//====================================================================

	// 투수 전체
	public void OnClickPitcher ()
	{
		OnChange_Lineup (LineupBoxSetInfo.LineupType.Pitcher);
	}

	// 타자 전체
	public void OnClickBatter ()
	{
		OnChange_Lineup (LineupBoxSetInfo.LineupType.Batter);
	}
	
	// DH 사용
	public void OnClick_DHo ()
	{
		OnChange_DH (true);
	}
	
	// DH 미사용
	public void OnClick_DHx ()
	{
		OnChange_DH (false);
	}

	// 친구 대결 받기
	public void OnClickFriendRequest ()
	{
	}
	
	// 친구 삭제
	public void OnClickFriendDelete () 
	{
		// Disabled before sending so a second tap cannot resend. If the user data is missing or
		// not valid, the button stays disabled and nothing is sent.
		UIUtil.SetButtonEnable (buttonEx_FriendDelete, false);

		if(null != userRosterInfo && userRosterInfo.isValid)
		{
			Net.GProtocol.OnSend_R_FRIEND_DELETE((byte)userRosterInfo.userDivision, userRosterInfo.userIndex);
		}
	}
	
	// 친구 대결 보내기
	public void OnClickFriendSendVersus ()
	{
		if(null != userRosterInfo && userRosterInfo.isValid)
		{
			// Sends an invite with the viewed user's index and name, and only for valid user data.
			Singleton<DataGlobalProtocol>.Inst.OnSend_R_EXERCISE_INVITE_SEND(userRosterInfo.userIndex, userRosterInfo.userName);
		}
	}

	//--------------------------------------------------------------------
	// 박스창 On
	//--------------------------------------------------------------------

	public static UserLineupViewBoxUI Open ()
	{
		// Activates the box registered as UI.UserLineupViewBox, loading it from its resource path.
		return MainUI.ActiveUI<UserLineupViewBoxUI>(UI.UserLineupViewBox, new UIResc("BoxUI/UserLineupViewBoxUI"));
	}

	// 로스터 변경 이후.. Data 갱신을 위한.. 함수 | UserInfo 갱신 후 Open 하면... var data apply..를 하면.. 현재창..갱신처리..
	public static UserLineupViewBoxUI Refresh ()
	{
		UserLineupViewBoxUI ui = MainUI.GetUI<UserLineupViewBoxUI>(UI.UserLineupViewBox);
		
		// A missing or inactive box yields null, so callers refresh only a box that is on screen.
		if (null != ui && true == ui.isActive)			return ui;
		
		return null;
	}
}
