/*
 * Unity scene script that drives the login flow. Awake initializes the app, and Start registers
 * the scene, clears refresh handlers, hides the waiting indicator and calls Initialize. Initialize
 * resets networking, loads settings, sets up the top and bottom bars, creates the protocol and
 * login UI and, one second later, builds the login state machine starting at CDNCheck. Update runs
 * the current state each frame. When the player enters the game, OnEnterGame routes by the loaded
 * data count to the club connect request, the main menu or team creation.
 */
using System;
using UnityEngine;
using Unit;
using Manage;

public class LoginScene : MonoBehaviour, IScene
{
    //--------------------------------------------------------------------------------------------------------------------------------------
    private TStateManager<LoginSceneSeq> loginStateMgr = new TStateManager<LoginSceneSeq>();

    //--------------------------------------------------------------------------------------------------------------------------------------
    public LoginSceneProtocol     sceneProtocol { get; private set; }
    public LoginSceneUI           sceneUI { get; private set; }

    //--------------------------------------------------------------------------------------------------------------------------------------
    private void Awake()
    {
        AppMaster.Initialize();
    }

    private void Start()
    {
        AppScene.Push(this);
        RefreshUI.Clear();
        WaitingUI.Active(false, (Action)null);

        Initialize();
    }

    private void OnDestroy()
    {
        Destroy();
    }

    //--------------------------------------------------------------------------------------------------------------------------------------
    bool Initialize()
    {
        Lorrotix.Platform.GPSDK.PushLog("#Login Scene#");
        PacketChecker.UnlockAll();

        Singleton<NetworkManager>.Inst.Initialize(Singleton<AppNetwork>.Inst);
        Singleton<NetworkManager>.Inst.ResetSendQ();
        // 설정 데이터 초기화
        GameSetting.LoadSetting();
        MainBottomUI.InActive();
        MainTopUI.Active();

        sceneProtocol = new LoginSceneProtocol();
        sceneProtocol.Initialize(this);

        sceneUI = MainUI.ActiveUI<LoginSceneUI>(UI.LoginScene, new UIResc("Login/LoginSceneUI"));
        if(null != sceneUI)
        {
            sceneUI.onEnterGame = OnEnterGame;
        }

        // Login is passed false and the load count 0 before any state runs, and OnEnterGame reads
        // both later.
        Net.GServer.OnLogin(false);
        Net.GServer.OnLoadDataCount(0);
        // Invoke finds the method by its name string, so renaming InitLoginStateMgr breaks it
        // without a compile error.
        Invoke("InitLoginStateMgr", 1.0f);
        Singleton<TutorialManager>.Inst.Clear();
        return true;
    }

    void Destroy()
    {
        if (sceneProtocol != null)
        {
            sceneProtocol.Destroy();
            sceneProtocol = null;
        }

        if (sceneUI != null)
        {
            // MainUI.CleanUIs runs only when a login UI had been created.
            sceneUI = null;

            MainUI.CleanUIs();
        }

        // Asset unloading runs on every destroy, after the protocol and UI are released.
        AssetLoader.UnloadUnstaticBundle();
        Resources.UnloadUnusedAssets();
    }

    public bool OnBack()
    {
        AppMaster.ShowGameExit();
        return true;
    }

    public bool OnMove(int subScene)
    {
        // Accepts any sub-scene move without acting on it.
        return true;
    }

    private void OnEnterGame()
    {
        Lorrotix.Platform.GPSDK.PushLog($"[OnEnterGame] Net.GServer.isLogin : {Net.GServer.isLogin}");

        // Nothing further happens until the server login flag is set.
        if (Net.GServer.isLogin == false)
            return;

        // RegLoad runs before the count check, whatever the count.
        AppData.RegLoad();

        // Counts of 4 and up continue into the game, 0 leads to team creation, and 1 to 3 do
        // nothing, so with a count of 2 the tap has no effect.
        if (4 <= Net.GServer.loadDataCount)
        {
            // Club members send the club connect request first; others call InitPrevExchange and
            // load the main menu.
            if (Singleton<ClubManager>.Inst.isJoin == true)
            {
                sceneProtocol.OnSend_R_CLUB_CONNECT();
            }
            else
            {
                Singleton<UserBase>.Inst.InitPrevExchange();
                AppScene.Load(SceneType.MainMenuScene);
            }
        }
        else if (Net.GServer.loadDataCount == 0)
        {
            AppScene.Load(SceneType.TeamCreateScene);
        }
    }

    void Update()
    {
        if (loginStateMgr.currentObject != null)
        {
            loginStateMgr.currentObject.Execute();
        }
    }

    private void InitLoginStateMgr()
    {
        // All seven states are registered before ChangeState, so CDNCheck and later transitions
        // find their targets.
        loginStateMgr.Add(LoginSceneSeq.CDNCheck, new LoginStateCDNCheck(loginStateMgr, this));
        loginStateMgr.Add(LoginSceneSeq.Authentication, new Authentication(loginStateMgr, this));
        loginStateMgr.Add(LoginSceneSeq.PatchResources, new PatchResources(loginStateMgr, this));
        loginStateMgr.Add(LoginSceneSeq.PatchComplete, new PatchComplete(loginStateMgr, this));
        loginStateMgr.Add(LoginSceneSeq.ServerConnect, new LoginStateServerConnect(loginStateMgr, this));
        loginStateMgr.Add(LoginSceneSeq.GameServerLogin, new LoginStateAccountLogin(loginStateMgr, this));
        loginStateMgr.Add(LoginSceneSeq.Error, new LoginStateError(loginStateMgr, this));

        loginStateMgr.ChangeState(LoginSceneSeq.CDNCheck, true);
    }
}
