using UnityEngine;
using System.Linq;

/// <summary>
/// 선수 모집 업무 선택 ui
/// </summary>
public class PlayerRecruitLobbySelectUI : UIBase
{
	#region variable ---------------------------------- variable
	[SerializeField] PlayerRecruitLobbyItemUI[]	uiLobbyItemList;			//메인 item ui list

	[SerializeField] GameObject					go_EventGroup;				
	#endregion


	#region delegate member ------------------------------------------------------------------------------------------------- delegate member
	public	PlayerRecruitLobbySceneUI.dgOnClickScene		onClickScene { get; set; }
	#endregion


	#region init function ---------------------------------------------------------------------------------------------------------- function
	public override void Init()
	{
		base.Init();


		/* init child uis ------------------ */
		foreach( var v in Enumerable.Range( 0, (int)PlayerRecruitLobbySceneUI.ButtonType.Max ) )
		{
			if( uiLobbyItemList[v] != null ) uiLobbyItemList[v].Init();
		}
		UIUtil.SetActive( go_EventGroup, false );
		/* --------------------------------- */
	}

	public override bool Shuts()
	{
		return base.Shuts();
	}

	public override void Clear()
	{
		base.Clear();
	}
	#endregion

	#region apply function ------------------------------------------------------------------------------------------------------- function

	/// <summary>
	/// apply data to member ui
	/// </summary>
	public void Apply()
	{
		/* init child uis ------------------ */
		foreach( var v in Enumerable.Range( 0, (int)PlayerRecruitLobbySceneUI.ButtonType.Max ) )
		{
			if( uiLobbyItemList[v] != null )
			{
				// The array position determines each item's type, so the element order decides
				// which entry shows what.
				uiLobbyItemList[v].Apply( (PlayerRecruitLobbySceneUI.ButtonType)v );
				uiLobbyItemList[v].onClickScene	= OnClickScene;
			}
		}
		/* --------------------------------- */

		SetEventGroup();
	}

	//set event ui
	private void SetEventGroup()
	{
		//이벤트 발동 체크
		bool			isEvent			= false;

		//스카우터 이벤트 체크
		ScoutManager	scoutManager	= Singleton<ScoutManager>.Inst;
		if( scoutManager != null )
		{
			if( scoutManager.IsActiveScoutOptionEvent() ||				//스카우트 옵션 이벤트가 진행 중 또는
				scoutManager.IsActiveFreeEventByAllKind() ||			//무료 복권 개시 이벤트 진행 중 또는
				scoutManager.IsActiveScoutDispatchSaleByAllKind() )		//복권 파견 판매 이벤트 진행 중이면
				isEvent	= true;
		}

		//경매 이벤트 체크
		AuctionManager	auctionManager	= Singleton<AuctionManager>.Inst;
		// The auction check is skipped once a scout event already turned the marker on.
		if( auctionManager != null && !isEvent )
		{
			if( auctionManager.lobbyInfo.IsActiveConcessionEvent() ||	//판매제시 양보 이벤트 진행 중 또는
				auctionManager.lobbyInfo.IsActiveSellEvent() )			//선수 판매자수 증가 이벤트 진행 중
				isEvent	= true;
		}

		UIUtil.SetActive( go_EventGroup, isEvent );
	}
	#endregion


	#region event function ---------------------------------------------------------------------------------------------------------- function

	//한단계 상위 ui로 이벤트 처리
	public void OnClickScene( PlayerRecruitLobbySceneUI.ButtonType btn )
	{
		AppSound.PlayUISound( UIEffectSound.Ok );					//play ui sound
		// The sound plays here as well as in the item's own button handlers.
		if( onClickScene != null ) onClickScene( btn );				//change scene( 옵저버 유무에 따라 메인 씬일 시 이벤트 발생 )
	}

	/// <summary>
	/// event callback about click event btn
	/// </summary>
	public void OnClickEvent()
	{
		//request event popup info
		Net.GProtocol.OnSend_R_EVENT_POPUP_INFO( (byte)GameSetting.Language, 0 );
	}
	#endregion
}
