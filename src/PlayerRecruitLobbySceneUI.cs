using UnityEngine;

/// <summary>
/// 선수 모집 메인 씬의 ui
/// </summary>
public class PlayerRecruitLobbySceneUI : UIBase
{
	//버튼 타입
	public enum ButtonType
	{
		Auction,			//경매
		Scout,				//스카우트
		PlayerPiece,		//선수 조각
		Max
	};
	#region variable ---------------------------------------------------------------------------------------------------------- variable

	/* ui control member ------ */
	[SerializeField]	GameObject					goRoot_RecruitLobby;				//ui root( 선수 모집 메인 루트 )	

	PlayerRecruitLobbySelectUI						uiLobbySelect;						//스카우터 하위 ui
	/* ------------------------- */
	#endregion


	#region delegate member ------------------------------------------------------------------------------------------------- delegate member
	public delegate void dgOnClickScene( ButtonType type );
	public dgOnClickScene	onClickScene	{ get; set; }
	public dgOnClickEvent	onClickBack		{ get; set; }
	#endregion


	#region init function ------------------------------------------------------------------------------------------------------------ function

	public override void Init()
	{
		base.Init();

		//각 하위 ui 초기화
		uiLobbySelect	= MakeUI<PlayerRecruitLobbySelectUI>( goRoot_RecruitLobby, new UIResc( AppResc.prefab_PRLobbySelect ) );
	}
	#endregion


	#region update function -------------------------------------------------------------------------------------------------------- function

	/// <summary>
	/// Apply runs on every data arrival. The child callback is reassigned each time, which is
	/// harmless because the same handler is assigned every time.
	/// </summary>
	public void Apply()
	{
		//ui가 보이는 중일 경우
		if( uiLobbySelect != null )
		{
			uiLobbySelect.Apply();	//데이터 적용
			uiLobbySelect.onClickScene	= OnClickScene;
		}
	}
	#endregion


	#region event function ------------------------------------------------------------------------------------------------------- function

	public void OnClickScene( ButtonType type )
	{
		//이벤트 발생시 상위 ui로 처리
		if( onClickScene != null ) onClickScene( type );
	}

	public void OnClickBack()
	{
		//이벤트 발생시 상위 ui로 처리
		if( onClickBack != null ) onClickBack();
	}
	#endregion
}
