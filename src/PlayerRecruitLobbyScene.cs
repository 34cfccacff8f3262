/*
 * Runs the recruit lobby sub-scene. Enter activates the lobby UI, wires its callbacks, shows the
 * bottom bar and asks the server for lobby info. ApplyLobby pushes data into the UI when it is
 * called, and Exit drops the UI reference and hides it.
 */
using UnityEngine;

public class PlayerRecruitLobbyScene : PlayerRecruitSubScene
{
	/* ui control member ------ */
	PlayerRecruitLobbySceneUI		mainSceneUI;	//메인 클래스

	public PlayerRecruitLobbyScene( PlayerRecruitScene root, bool bRootScene, bool bBackScene )
	: base( root, PlayerRecruitSubScene.Type.Lobby, bRootScene, bBackScene )
	{}

	public override void Enter()
	{
		base.Enter();

		mainSceneUI	= sceneUI.ActivePlayerRecruitLobbyUI();
		if( null != mainSceneUI )
		{
			//on click 델리게이트 설정
			mainSceneUI.onClickScene	= OnClickButton;
			mainSceneUI.onClickBack		= OnBack;
			
		}

		MainBottomUI.Active( MainBottomUI.Type.Default, Manage.Utility.GetString( 933093 ) );
		sceneProtocol.OnSend_R_RECRUIT_LOBBY_INFO();
	}

	public override void Execute()
	{
		base.Execute();
	}

	public override void Exit()
	{
		base.Exit();

		//ui 제거
		mainSceneUI	= null;
		sceneUI.InactivePlayerRecruitMainUI();
	}

	/// <summary>
	/// Returning false reports the back press as not handled here.
	/// </summary>
	public override bool OnBack()
	{
		//현재 처리 없음
		return false;
	}

	public void ApplyLobby()
	{
		//데이터 적용
		if( mainSceneUI != null ) mainSceneUI.Apply();
	}


	//버튼 클릭 처리
	public void OnClickButton( PlayerRecruitLobbySceneUI.ButtonType  type )
	{
		//버튼 타입에 따른 씬 전환
        switch (type)
        {
            case PlayerRecruitLobbySceneUI.ButtonType.Auction:		//경매
                sceneMgr.Change(PlayerRecruitSubScene.Type.Auction, true);
                break;
            case PlayerRecruitLobbySceneUI.ButtonType.Scout:		//스카우트
                sceneMgr.Change(PlayerRecruitSubScene.Type.Scout, true);
                break;
            case PlayerRecruitLobbySceneUI.ButtonType.PlayerPiece:	//선수 조각
                // The piece button switches no scene here; it only sends the piece info request.
                sceneProtocol.OnSend_R_PIECE_INFO();
                break;
        }
	}
}
