using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Manage;

/// <summary>
/// 선수 모집 메인 목록 아이템 ui
/// </summary>
public class PlayerRecruitLobbyItemUI : UIBase
{
	[SerializeField] UILabel			label_Title;				//title text
	[SerializeField] UISprite			sprite_Background;			//ui background

	[SerializeField] UILabel[]			label_DescTitle;			//desc title text
	[SerializeField] UILabel[]			label_Desc;					//desc text

	[SerializeField] GameObject			go_LockGroup;				//determine whether the ui is locked
	
	[SerializeField] GameObject			go_EventGroup;				//determine whether the event is running

	[SerializeField] NoticeMarkUI		ui_NoticeMark;				//입찰 참가자수 알림 ui

	PlayerRecruitLobbySceneUI.ButtonType		btnType		= PlayerRecruitLobbySceneUI.ButtonType.Max;	//type of button used by the ui


	/* delegate member ----------------------------------------------------------- */
	public PlayerRecruitLobbySceneUI.dgOnClickScene onClickScene { get; set; }//이벤트 발생시 상위 ui로 알려줌(type의 종류에 따라 행동 다름)
	/* ------------------------------------------------------------------------------- */

	/// <summary>
	/// get the manager instance
	/// </summary>		
	AuctionManager				auctionMgr
	{
		get { return Singleton<AuctionManager>.Inst;	}
	}

	/// <summary>
	/// get the manager instance
	/// </summary>
	ScoutManager				scoutMgr
	{
		get { return Singleton<ScoutManager>.Inst;	}
	}

	/// <summary>
	/// get the manager instance
	/// </summary>
	PlayerPieceManager			PlayerPieceMgr
	{
		get { return Singleton<PlayerPieceManager>.Inst;	}
	}


	#region init function ---------------------------------------------------------------------------------------------------------- function

	/// <summary>
	/// init ui
	/// </summary>
	public override void Init()
	{
		ResetDescInfo();	//reset desc text ui
		SetLock( false );	//unlock by default
	}
	#endregion


	#region update function ---------------------------------------------------------------------------------------------------------- function

	public void Update()
	{
		/* update type by ui -------------- */
		UpdateScouterTime();
		/* ------------ */
	}
	#endregion


	#region apply function -------------------------------------------------------------------------------------------------------- function

	/// <summary>
	/// apply data 
	/// </summary>
	/// <param name="type">ui's type</param>
	public void Apply( PlayerRecruitLobbySceneUI.ButtonType type )
	{
		btnType	= type;	//set type

		/* determine with the type -------------- */
		switch( type )
		{
			case PlayerRecruitLobbySceneUI.ButtonType.Auction:			//경매 타입
				SetAuction();
				break;

			case PlayerRecruitLobbySceneUI.ButtonType.Scout:			//스카우트 타입
				SetScout();
				break;

			case PlayerRecruitLobbySceneUI.ButtonType.PlayerPiece:		//선수 조각 타입
				SetPlayerPiece();
				break;
		}
		/* ------------ */

	}
	#endregion


	#region ui setting function ------------------------------------------------------------------------------------------- function

	//경매 ui 설정
	private void SetAuction()
	{
		SetTitle( 901024 );														//title 설정
		SetDescInfo( 0, 901027, string.Format( "{0}/{1}", auctionMgr.lobbyInfo.btSell, auctionMgr.lobbyInfo.btSellMax ) );		//판매 제시수/제시수
		SetDescInfo( 1, 901028, auctionMgr.lobbyInfo.usSold.ToString() );							//선수 판매자수

		//event group 설정
		var isEvent0 = 0 < auctionMgr.lobbyInfo.btEventPer || 0 < auctionMgr.lobbyInfo.btEventSell; var isEvent1 = isEvent0 ? true : false;
		SetEvnetInfo( isEvent1 );
	}

	//스카우트 ui 설정
	private void SetScout()
	{
		SetTitle( 901025 );	//title text

		ResetDescInfo();	//reset desc text


		// Each non-null scouter takes the next desc slot. Only four slots exist, so a fifth
		// scouter would index past label_Desc.
		int index	= 0;	//0 index


		// The list is sorted in place on the manager. Label slots are filled in this order, and
		// UpdateScouterTime later walks the same list by the same index.
		scoutMgr.lstLobbyScouter.Sort( scoutMgr.CompareByScoutKind );	//스카우터 스카우트 타입 별 오름차순으로 정렬

		/* 설정 처리 ----------------------------------------------------------------- */
		//로비 스카우터 ui 설정
		foreach( var scouter in scoutMgr.lstLobbyScouter )
		{
			if( scouter == null ) continue;


			//스카우터 타입에 맞는 텍스트 설정
			var titleTextID	= 0;
			var scouterType	= (E_SCOUTKIND)scouter.btScoutKind;

			switch( scouterType )
			{
				case E_SCOUTKIND.eSK_NORMAL:			titleTextID	= 901033;	break;
				case E_SCOUTKIND.eSK_LEAGUEPLAYER:		titleTextID	= 901032;	break;
				case E_SCOUTKIND.eSK_LEAGUEMANAGER:		titleTextID	= 901031;	break;
				case E_SCOUTKIND.eSK_FANTASY:			titleTextID	= 901030;	break;
			}


			// m_EnterLobbySceneTime is indexed by scout kind minus one, so btScoutKind must be at
			// least 1. For example, kind 2 reads slot 1.
			var time1		= System.DateTime.Now - scoutMgr.m_EnterLobbySceneTime[ scouter.btScoutKind - 1 ];			//스카우터 정보 수신받은 시간 - 로비 진입 시간 => 로딩에 걸린 시간
			// Remaining seconds are the server's expire seconds minus the time elapsed since the
			// stored entry time. For example, 300 minus 45 elapsed leaves 255, which can go
			// negative once expired.
			var remainTime	= scouter.nExpireSecond - (int)time1.TotalSeconds;											//받은 스카우터 정보 시간 - 로딩시간 => 실제 남은 시간


			//ui 설정
			SetDescInfo( index, titleTextID, string.Empty );
			SetScouterTimeInfo( index, remainTime );


			++index;	//index 증가
		}


		//스카우터 정보가 없을 경우
		if( scoutMgr.lstLobbyScouter.Count == 0 )
			SetDescInfo( 2, 901037, string.Empty );
		/* -------------------------------------------------------------------------- */


		//이벤트 설정
		var isEvent = false;
		if( scoutMgr.IsActiveScoutOptionEvent() ||				//스카우트 옵션 이벤트가 진행 중 또는
			scoutMgr.IsActiveFreeEventByAllKind() ||			//무료 복권 개시 이벤트 진행 중 또는
			scoutMgr.IsActiveScoutDispatchSaleByAllKind() )		//복권 파견 판매 이벤트 진행 중이면
			isEvent = true;

		SetEvnetInfo( isEvent );
	}

	//선수 조각 ui 설정
	private void SetPlayerPiece()
	{
		SetTitle( 901026 );	//title text

		//잠금계열 유뮤 처리
		if( PlayerPieceMgr.pieceLobbyInfo.isEvent == 0 ) { SetLock( true ); SetEvnetInfo( false ); }	//이벤트 활성화 false일 시 => 잠금처리
		else																			//잠금 및 이벤트 활성화 시						
		{
			SetDescInfo( 0, 901034, PlayerPieceMgr.pieceLobbyInfo.exchangeCount.ToString() );	//교환수

			SetEvnetInfo( true );	//이벤트 처리
		}
	}


	//title 설정
	private void SetTitle( int stringID )
	{
		UIUtil.SetLabel( label_Title, stringID );
	}

	//desc text 설정
	private void SetDescInfo( int index, int descTitleID, string desc )
	{
		//활성화
		UIUtil.SetActive( label_DescTitle[index], true );
		UIUtil.SetActive( label_Desc[index], true );

		//text 설정
		UIUtil.SetLabel( label_DescTitle[index], descTitleID );
		UIUtil.SetLabel( label_Desc[index], desc );
	}

	//desc text 초기화
	private void ResetDescInfo()
	{
		// Four desc slots are assumed, so both label arrays need at least four elements or this
		// throws.
		foreach( var v in Enumerable.Range( 0, 4 ) )
		{
			UIUtil.SetActive( label_DescTitle[v], false );
			UIUtil.SetActive( label_Desc[v], false );
		}
	}


	//이벤트 그룹 설정
	private void SetEvnetInfo( bool isActive )
	{
		UIUtil.SetActive( go_EventGroup, isActive );
	}

	//잠금 그룹 설정
	private void SetLock( bool isActive )
	{
		UIUtil.SetActive( go_LockGroup, isActive );
	}
	#endregion


	#region update ui function --------------------------------------------------------------------------------------- function

	//스카우터 시간 관련 ui 업데이트
	private void		UpdateScouterTime()
	{
		//로비 진입후 아무것도 진행되지 않은 상태를 막기 위한 코드 (업데이트가 시간 계산을 같이 해야 하므로 최상단에서 검사하여 아무 무언가를 하지 않게 처리)
		if( btnType != PlayerRecruitLobbySceneUI.ButtonType.Scout ) return;	//스카우트 타입이 아닐 시 스카우터 어떤 것에도 처리하지 않게 하기 위한 코드

		/* ui 업데이트 처리 ------------------------------------------- */
		var index	= 0;
		foreach( var scouter in scoutMgr.lstLobbyScouter )
		{
			if( scouter == null ) continue;

	        var time1		= System.DateTime.Now - scoutMgr.m_EnterLobbySceneTime[ scouter.btScoutKind - 1 ];			//스카우터 정보 수신 받은 시간 - 로비 진입 시간 => 로딩에 걸린 시간
			var remainTime	= scouter.nExpireSecond - (int)time1.TotalSeconds;											//받은 스카우터 정보 시간 - 로딩시간 => 실제 남은 시간


			SetScouterTimeInfo( index, remainTime );

			++index;
		}
		/* ---------------------------------------------------------------------- */


		RefreshScouterList();	//스카우터 목록 갱신
	}

	//스카우터 정보 ui 설정
	private void		SetScouterTimeInfo( int index, int timer )
	{
		// Negative remaining time is shown as 00:00 rather than a negative clock.
		if( timer <= 0 ) timer	= 0;	//시간 최저치 설정


		// Whole seconds split into minutes and seconds with two digits each. For example, 125
		// becomes 02 and 05, and minutes are not capped at 59.
		UIUtil.SetLabel( label_Desc[ index ], Manage.Utility.GetStringFormat( 901036, ( timer / 60 /* 분 */ ).ToString( "D2" ), ( timer % 60 /*초 */ ).ToString( "D2" ) ) );	//XX:XX 남음
	}

	//스카우터 리스트 갱신
	private void		RefreshScouterList()
	{
		//리스트 구성
		var scCollect	= new List<byte>();
		foreach( var scouter in scoutMgr.lstLobbyScouter )
		{
			if( scouter == null ) continue;

	        var time1		= System.DateTime.Now - scoutMgr.m_EnterLobbySceneTime[ scouter.btScoutKind - 1 ];			//스카우터 정보 수신 받은 시간 - 로비 진입 시간 => 로딩에 걸린 시간
			var remainTime	= scouter.nExpireSecond - (int)time1.TotalSeconds;											//받은 스카우터 정보 시간 - 로딩시간 => 실제 남은 시간

			// Kinds are collected first and removed after the loop, because removing inside the
			// foreach would change the list while enumerating it.
			if( remainTime <= 0 ) scCollect.Add( scouter.btScoutKind );	//스카우터 종류 추가
		}


		//스카우터 리스트 삭제 처리
		foreach( var v in Enumerable.Range( 0, scCollect.Count ) )
			scoutMgr.RemoveLobbyScouterInfo( scCollect[ v ] );


		//삭제 후 스카우트 UI 업데이트 처리
		if( scCollect.Count > 0 ) SetScout();
	}
	#endregion


	#region event function --------------------------------------------------------------------------------------------------------- function

	//status bg refresh
	private void	RefreshUIByMouseClickEvent( bool isPress )
	{
		var synapsis_color	= isPress ? CustomColor.Color_07 : CustomColor.Color_08;	//the synopsis color
		var lower_color		= isPress ? CustomColor.Color_07 : CustomColor.Color_19;	//the lower color
		// The pressed state uses sprite PATTERN_003 and the released state uses PATTERN_002.
		var pattern_path	= string.Format( "PATTERN_00{0}", isPress ? 3 : 2 );		//pattern path


		//uis setting
		UIUtil.SetSprite( sprite_Background, pattern_path );	//background sprite
		label_Title.color	= synapsis_color;						//title color

		// This assumes the same four desc slots as ResetDescInfo.
		foreach( var v in Enumerable.Range( 0, 4 ) )
		{
			label_DescTitle[v].color	= isPress ? CustomColor.Color_07 : CustomColor.Color_10;	//title color
			label_Desc[v].color			= lower_color;												//desc color
		}
	}

	/// <summary>
	/// event callback about mouse down
	/// </summary>
	public void OnPress()
	{
		RefreshUIByMouseClickEvent( true );
	}

	/// <summary>
	/// event callback about mouse up
	/// </summary>
	public void OnRelease()
	{
		RefreshUIByMouseClickEvent( false );
	}


	/// <summary>
	/// event callback about cilcked button( auction )
	/// </summary>
	public void OnAuction()
	{
		AppSound.PlayUISound( UIEffectSound.Ok );					//play ui sound
		if( onClickScene != null ) onClickScene( PlayerRecruitLobbySceneUI.ButtonType.Auction );		//scene change
	}

	/// <summary>
	/// event callback about cilcked button( scout )
	/// </summary>
	public void OnScout()
	{
		AppSound.PlayUISound( UIEffectSound.Ok );		//play ui sound
		if( onClickScene != null ) onClickScene( PlayerRecruitLobbySceneUI.ButtonType.Scout );		//change scene
	}

	/// <summary>
	/// event callback about cilcked button( player piece )
	/// </summary>
	public void OnPlayerPiece()
	{
		AppSound.PlayUISound( UIEffectSound.Ok );										//play ui sound
		if( onClickScene != null ) onClickScene( PlayerRecruitLobbySceneUI.ButtonType.PlayerPiece );		//emit event
	}
	#endregion
}
