using UnityEngine;



/// <summary>
/// 접속을 끊는 화면에 대한 클래스.
/// </summary>
public class BreakScene : MonoBehaviour, IScene
{
    /// <summary>
    /// 게임 시작 포인트
    /// </summary>
    void Start()
    {
        // 씬 푸쉬
        AppScene.Push( this );

        // 네트워크 대기 끄기 (끊는 화면에 뜨는 팝업은 대기 팝업이 아니기 때문에 꺼준다)
        WaitingUI.Active( false );

        // 패킷끊기 팝업 활성화
        MainUI.ActiveUI<UIBase>( UI.BreakScene, new UIResc( "Break/BreakSceneUI" ) );
    }



    /// <summary>
    /// 백버튼(안드로이드 빽키) 입력시
    /// </summary>
    public bool OnBack()
    {
        // The cancel sound plays first, then the exit message is attempted.
        AppSound.PlayUISound(UIEffectSound.Cancel);

        // 게임 종료 메시지 출력 시도
        AppMaster.ShowGameExit();

        // Always returns true, whatever ShowGameExit does.
        return true;
    }



    /// <summary>
    /// 다른 SceneMain_VS이나 SceneLobby, SceneGlobal로 이동 시
    /// </summary>
    public bool OnMove( int subScene )
    {

        // Every move is accepted, and nothing is done here.
        return true;
    }
}
