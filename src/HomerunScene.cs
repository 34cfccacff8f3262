/*
 * Root MonoBehaviour for the home run screens. On Start it registers with AppScene, builds the
 * protocol handler, the sub-scene manager and the scene UI, and then enters the sub-scene that
 * matches HomerunManager.sceneState. Update and OnBack are forwarded to the manager, and RefreshUI
 * sends the server requests or screen refreshes that fit the current state. OnDestroy tears down
 * the protocol, the manager and the UI in that order and drops the references, so later Update
 * calls do nothing and OnBack returns false.
 */
using UnityEngine;

/// <summary>
/// HomerunMain,HomerunStart,HomerunResult 씬의 최상위 클래스입니다.
/// </summary>
public class HomerunScene : MonoBehaviour, IScene
{
    public HomerunSceneProtocol sceneProtocol { get; private set; }
    public HomerunSceneUI sceneUI { get; private set; }
    public HomerunSceneManager sceneMgr { get; private set; }

    public HomerunManager homerunMgr { get { return Singleton<HomerunManager>.Inst; } }

	//---------------------------------------------------------------------------------------------------
	//
	//!. UNITY EVENT 함수
	//
	//---------------------------------------------------------------------------------------------------
    private void Start()
    {
        // The scene is pushed to AppScene before Initialize, so it is registered before a
        // sub-scene's Enter calls AppScene.Change during AdjustScene.
        AppScene.Push(this);
        Initialize();
    }

    private void OnDestroy()
    {
        Destroy();
    }

    private void Update()
    {
        if (sceneMgr != null)
            sceneMgr.Update();
    }

    /// <summary>
    /// 홈런씬에 대한 시스템 백버튼 처리
    /// </summary>
    /// <returns>true 이면 시스템 백버튼 처리완료</returns>
    public bool OnBack()
    {
        if (sceneMgr == null)
            return false;

        return sceneMgr.OnBack();
    }

    /// <summary>
    /// 씬간 이동,변경시 로딩창을 띄웠으면 true를 반환
    /// </summary>
	public bool OnMove(int subScene)
    {
        // Always reports true for any subScene value.
        return true;
    }

	//---------------------------------------------------------------------------------------------------
	//
	//!. 기본 멤버 함수
	//
	//---------------------------------------------------------------------------------------------------
    /// <summary>
    /// 홈런씬에대한 초기화 메서드 서브씬 생성,진입.
    /// </summary>
    private bool Initialize()
    {
        //프로토콜, 씬클래스 초기화
        sceneProtocol = new HomerunSceneProtocol();
        if (!sceneProtocol.Initialize(this))
        { }

        // The manager is created after the protocol and before the UI, and AdjustScene below needs
        // it because it changes the manager's state.
        sceneMgr = new HomerunSceneManager();
        if (!sceneMgr.Initialize(this))
        { }

        //다이얼로그 UI초기화
        sceneUI = MainUI.ActiveUI<HomerunSceneUI>(UI.HomerunScene, new UIResc("Homerun/HomerunSceneUI"), true, false);
        if (sceneUI != null)
        {

        }

        // Runs after sceneUI is set, so the entered sub-scene can already read scene.sceneUI.
        AdjustScene();

        MainTopUI.Active(true);
        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(914000));
        return true;
    }

    /// <summary>
    /// 홈런씬 소멸시 모든 객체를 제거.
    /// </summary>
    private void Destroy()
    {
        // The top bar is hidden first, which undoes its activation in Initialize.
        MainTopUI.Active(false);

        if (sceneProtocol != null)
        {
            sceneProtocol.Destroy();
            sceneProtocol = null;
        }

        if (sceneMgr != null)
        {
            sceneMgr.Destroy();
            sceneMgr = null;
        }

        //UI삭제 : UI가 제대로 정리되지 않아 클린하는 코드를 추가
        if (sceneUI != null)
        {
            sceneUI = null;
            // All UIs are cleared through MainUI, but only when sceneUI was set.
            MainUI.CleanUIs();
        }
    }

	void AdjustScene()
	{
        // Playing has no case here, so arriving in that state enters no sub-scene.
        switch (homerunMgr.sceneState)
        {
            case Homerun.HomerunState.Main: sceneMgr.ChangeState(HomerunSubScene.Type.HomerunMain, true); break;
            case Homerun.HomerunState.Start: sceneMgr.ChangeState(HomerunSubScene.Type.HomerunStart, true); break;
            case Homerun.HomerunState.Result: sceneMgr.ChangeState(HomerunSubScene.Type.HomerunResult, true); break;
        }
	}

    public void RefreshUI()
    {
        Homerun.HomerunState state = homerunMgr.sceneState;
        switch (state)
        {
            case Homerun.HomerunState.Main:
                // In Main, both the info and the ticket data are requested again, and the replies
                // reach HomerunSceneProtocol, which updates the main sub-scene.
                sceneProtocol.OnSend_R_HOMERUNMODE_INFO();
                sceneProtocol.OnSend_R_HOMERUNMODE_TICKET();
                break;
            case Homerun.HomerunState.Start:
                HomerunStartScene startScene = sceneMgr.currentObject as HomerunStartScene;
                if (startScene != null)
                    startScene.Refresh();
                sceneProtocol.OnSend_R_HOMERUNMODE_TICKET();
                break;
            case Homerun.HomerunState.Playing:
                break;
            case Homerun.HomerunState.Result:
                // In Result, the stored result is sent to the server together with the selected
                // batter's inventory UID and the special ball UIDs. Nothing is sent when GetResult
                // returns null.
                int playerInvenUID = homerunMgr.GetSelectBatterUID();
                var resultInfo = homerunMgr.GetResult();
                if (resultInfo != null)
                    sceneProtocol.OnSend_R_HOMERUNMODE_END(resultInfo.point, resultInfo.hrCount, resultInfo.combo, (int)resultInfo.distance, playerInvenUID, resultInfo.lstSpecialBallUID);
                break;
        }
    }
}
