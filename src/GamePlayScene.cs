/*
 * Runs the in-game play scene and the network protocol handler that serves it. Start pushes the
 * scene onto the app scene stack, sets up app-wide systems if they are not yet valid, builds the
 * protocol handler and the scene UI, and starts a GameLoadScene. Update drives that loader until
 * OnLoadFinish clears it; after that, Update and FixedUpdate forward each frame to Match.Instance,
 * and any exception is logged and shown in an alert box. Game events arrive from the match
 * interface under string names and either send server requests or load the next scene, chosen by
 * module type. GamePlaySceneProtocol routes incoming packets by type, answers latency pings, and
 * passes everything it does not handle to season, turn-versus, match or global handlers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Net;
using Match;

/*-----------------------------------------------------------------------------------
 * @ <file>	        GamePlayScene.cs   
 * @ <brief>        Main of The GamePlay Scene
 *-----------------------------------------------------------------------------------*/
public class GamePlayScene : MonoBehaviour, IScene
{
    //===========================================================
    //  variable : property
    //===========================================================

    public GamePlaySceneProtocol  sceneProtocol { get; private set; }
    /// <summary>
    /// Set once in Initialize and cleared in Destroy; the handlers below check it for null before
    /// touching nested UI.
    /// </summary>
    public GamePlaySceneUI        sceneUI       { get; private set; }
    /// <summary>
    /// Non-null only while loading is in progress: Update and FixedUpdate skip the match while it
    /// is set, and OnLoadFinish or Destroy clears it.
    /// </summary>
    public GameLoadScene          loadScene     { get; private set; }

    /// <summary>
    /// Read from the Match singleton on every access rather than cached, so it always reflects
    /// whatever Match.Instance currently holds.
    /// </summary>
    public DataManager dataMgr
    {
        get { return Match.Instance.dataMgr; }
    }

    public GameManager gameMgr
    {
        get { return Match.Instance.gameMgr; }
    }

    //-------------------------------------------------------------------
    //  MonoBehaviour Regular Function
    //-------------------------------------------------------------------

    //=====================================================
    //  func : Game Regular.
    //=====================================================
    void Start()
    {
        AppScene.Push(this);    // scene stack
        // Keeps the device screen from dimming or sleeping for as long as the scene is running.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Hides the main menu's top and bottom bars and closes the guide view before Initialize
        // activates the gameplay UI.
        MainTopUI.Active(false);
        MainBottomUI.InActive();
        GuideViewUI.Close();

        if (false == Initialize())
            return;
    }

    void OnDestroy()
    {
        // Calls this class's private Destroy teardown, not UnityEngine.Object.Destroy; the call
        // has no arguments, so it resolves to the instance method.
        Destroy();
    }

    void Update()
    {
        if (null != loadScene)
        {
            // Finishing the load clears loadScene through OnLoadFinish. The field is therefore
            // checked again after Execute, so the match update can start in the same frame in
            // which loading ends.
            loadScene.Execute();
            if (null != loadScene) 
                return;
        }

        try
        {
            // Only a positive time scale is saved, so while the game is paused (timeScale 0)
            // GameGlobal.timeScale keeps the last running value. OnGameExit later restores
            // Time.timeScale from that saved value.
            if(Time.timeScale > 0f)
            {
                GameGlobal.timeScale = Time.timeScale;
            }
            Match.Instance.Update();
        }
        catch(System.Exception e)
        {
            // A failed frame is written to the console and to GameGlobal's log file, then shown in
            // an Ok alert box; the next frame calls Match.Instance.Update again.
            Debug.LogError(e.ToString());
            Singleton<GameGlobal>.Inst.LogFile(e.ToString());

            MessageBoxUI.Open(
                MsgType.Ok,
                null,
                NotiType.Alert,
                "Exception",
                new ExceptionParser(e).ToString(),
                null,
                null,
                -1,
                -1,
                -1);
        }
    }

    void FixedUpdate()
    {
        // Unlike Update, there is no second check here; the fixed-step match update simply waits
        // until loading has been cleared.
        if (null != loadScene) 
            return;

        try
        {
            Match.Instance.FixedUpdate();
        }
        catch (System.Exception e)
        {
            // Same error handling as in Update: console log, log file, then an alert box built
            // from ExceptionParser's text.
            Debug.LogError(e.ToString());
            Singleton<GameGlobal>.Inst.LogFile(e.ToString());

            MessageBoxUI.Open(
                MsgType.Ok,
                null,
                NotiType.Alert,
                "Exception",
                new ExceptionParser(e).ToString(),
                null,
                null,
                -1,
                -1,
                -1);
        }
    }

    void OnDrawGizmos()
    {
    }

    void OnApplicationPause(bool pauseStatus)
    {
        Debug.Log("GamePlayScene::OnApplicationPause " + string.Format("arg : {0}", pauseStatus));
        // MessageUI.Break runs both when the app is paused and when it resumes, before the
        // game-level pause handling.
        MessageUI.Break();
        OnPauseEvent(pauseStatus);
    }

    void OnPauseEvent(bool isPause)
    {
        // Only local, tutorial and homerun games get OnGamePause from an app pause or resume;
        // network games are not paused here.
        if (gameMgr.isLocalGame || gameMgr.isTutorial || gameMgr.isHomerun)
        {
            Match.Instance.gameMgr.gameInterface.OnGamePause();
        }

        // When a local game resumes (isPause false), a running Season.AutoPlayer is stopped. For
        // example, resume with isLocalGame true and isPlaying true leads to Break.
        if (false == isPause && gameMgr.isLocalGame)
        {
            if (Singleton<Season.AutoPlayer>.Inst.isPlaying)
            {
                Singleton<Season.AutoPlayer>.Inst.Break();
            }
        }
    }

    //=====================================================
    //  func : Функции Scene.
    //=====================================================
    public bool OnBack()
    {
        // Back in a network game asks the game interface to exit with the current mode and module;
        // any other game is paused instead. Both paths return true.
        if (gameMgr.isNetworkGame)
        {
            gameMgr.gameInterface.OnGameExit(Match.Instance.gameMode, gameMgr.curModuleType);
        }
        else
        {
            gameMgr.gameInterface.OnGamePause();
        }

        return true;
    }

    public bool OnMove(int subScene)
    {
        // Accepts any subScene value and does nothing with it.
        return true;
    }

    //-------------------------------------------------------------------
    //  Regular Func.
    //-------------------------------------------------------------------

    private bool Initialize()
    {
        // App-wide setup (config, strings, sound, data, network manager) runs only when AppData is
        // not yet valid; otherwise the existing setup is kept.
        if (false == AppData.isValid)
        {
            AppConfig.Setting();
            AppString.Initialize();
            AppSound.Initialize(gameObject);
            AppData.Initialize();

            Singleton<NetworkManager>.Inst.Initialize(null);
        }

        Singleton<GameGlobal>.Inst.Initialize();

        // The protocol handler is created before the UI and the loader, so its receive callbacks
        // are already registered when loading starts.
        sceneProtocol = new GamePlaySceneProtocol();
        sceneProtocol.Initialize(this);

        sceneUI = MainUI.ActiveUI<GamePlaySceneUI>(UI.GamePlayScene, new UIResc("GamePlay/GamePlaySceneUI"), true, false);

        // From this point Update calls loadScene.Execute every frame until OnLoadFinish ends the
        // load.
        loadScene = new GameLoadScene(this);
        loadScene.Enter();

        // 컨텐츠 관리 본체 인터페이스를 통한 이벤트 처리
        ApplyContentsEvent();

        // The camera clears depth only during gameplay; Destroy sets it back to SolidColor.
        MainUI.ApplyCameraClear(UnityEngine.CameraClearFlags.Depth);

        return true;
    }

    private void Destroy()
    {
        // The loader is stopped first, then the protocol callbacks are detached, so loading does
        // not go on after the scene begins tearing down.
        if (null != loadScene)
        {
            loadScene.Break();
            loadScene = null;
        }

        if (null != sceneProtocol)
        {
            sceneProtocol.Destroy();
            sceneProtocol = null;
        }

        // MainUI.CleanUIs runs only when the scene UI was actually created.
        if (null != sceneUI)
        {
            sceneUI = null;
            MainUI.CleanUIs();
        }

        for (int idx = 0; idx < UICamera.activeTouches.Count; ++idx)
        {
            UICamera.RemoveTouch(idx);
        }

		// The match is destroyed after the loader, the protocol and the UI have released it, and
		// before the assets are unloaded.
		Match.Instance.Destroy();

        // Undoes the Depth clear set in Initialize, then unloads non-static asset bundles and
        // unused resources.
        MainUI.ApplyCameraClear(UnityEngine.CameraClearFlags.SolidColor);
        AssetLoader.UnloadUnstaticBundle();
        Resources.UnloadUnusedAssets();
    }

    private void ApplyContentsEvent()
    {
		// Handlers are registered by event name; each one receives an object[] whose layout is
		// checked at the top of that handler.
		gameMgr.gameInterface.AddDelegate("OnPlayerChange", OnPlayerChange);
		gameMgr.gameInterface.AddDelegate("OnGameEnd", OnGameEnd);
		gameMgr.gameInterface.AddDelegate("OnGameExit", OnGameExit);	// 플레이중 나가기 처리
    }

    //=====================================================
    //  func : Load Event
    //=====================================================
    public void OnLoadFinish()
    {
        // Exit is called, then the field is cleared, which lets Update and FixedUpdate start
        // driving the match. A second call finds null and does nothing.
        if (null != loadScene)
        {
            loadScene.Exit();
            loadScene = null;
        }
    }

    void OnGameExit(object[] args)
    {
        // Expects args[0] to be the GameMode and args[1] the PlayModuleType; a null or shorter
        // array is logged and ignored.
        if (null == args || args.Length < 2)
        {
            Debug.LogError("[ GAME END ] NOT Parameter !!");
            return;
        }

        GameMode gameMode = (GameMode)args[0];
        PlayModuleType moduleType = (PlayModuleType)args[1];
        Debug.LogFormat("[ GAME END ] GameMode({0}), PlayModule({1})", gameMode, moduleType);

        // The default text ID is used for every mode except Versus and HomerunMode, which each
        // have their own confirmation text.
        int stringID = 910331;
        switch (gameMode)
        {
        case GameMode.Versus:
            stringID = 910341;
            break;
        case GameMode.HomerunMode:
            stringID = 910342;
            break;
        }

        // Asks the player to confirm leaving; only an Ok answer does anything in the callback.
        MessageBoxUI.Open(MsgType.OkCancel, Manage.Utility.GetString(stringID), false,
            msgID =>
            {
                if(msgID == MsgID.Ok)
                {
                    // On Ok, the stop flag is cleared and Time.timeScale is restored from the last
                    // positive scale saved by Update, so the next scene does not start with time
                    // frozen.
                    gameMgr.gameInfo.isGameStop = false;
                    Time.timeScale = GameGlobal.timeScale;

                    switch (moduleType)
                    {
                    case PlayModuleType.Single:
                    case PlayModuleType.SingleAI:
                    case PlayModuleType.SingleView:
                        AppScene.Back(true);

                        // For the single-player modules, InitPrevExchange runs after going back.
                        Singleton<UserBase>.Inst.InitPrevExchange();
                        break;

                    case PlayModuleType.TurnVersus:
                    case PlayModuleType.HomerunDerby:
                        AppScene.Back(true);
                        break;

                    case PlayModuleType.Network:
                    case PlayModuleType.NetworkAI:
                    case PlayModuleType.NetworkView:
                        // Network modules disconnect from ASERVER and reset VersusManager to None
                        // before loading the main menu.
                        Match.Instance.matchProtocol.netMgr.Disconnect(SERVER_TYPE.ASERVER);

                        Singleton<VersusManager>.Inst.OnStatus(Versus.eStatus.None);
                        AppScene.Load(SceneType.MainMenuScene, true);
                        break;

                    case PlayModuleType.HomerunMode:
                        Singleton<HomerunManager>.Inst.OnStatus(Homerun.HomerunState.Main);
                        AppScene.Load(SceneType.HomerunScene, true);
                        break;

                    case PlayModuleType.Tutorial:
                        // Tutorial only ends the in-game tutorial here; this handler changes no
                        // scene for it.
                        Singleton<TutorialManager>.Inst.End(TutorialInfoTBL.TYPE.InGame);
                        break;
                    }
                }
            }, 
        NotiType.Notification);
    }

    // 게임이 끝나고 씬 처리
	// 1차 매치 이외는 전체 다시 로딩됨
    void OnGameEnd(object[] args)
    {
        if (null == args || args.Length < 2)
        {
            Debug.LogError("[ GAME END ] NOT Parameter !!");
            return;
        }

        GameMode gameMode = (GameMode)args[0];
        PlayModuleType moduleType = (PlayModuleType)args[1];
        Debug.LogFormat("[ GAME END ] GameMode({0}), PlayModule({1})", gameMode, moduleType);

        // Each module type sets its manager's status and loads its own scene. For example,
        // NetworkAI sets VersusManager to MatchFinish and loads VersusScene.
        switch (moduleType)
        {
        case PlayModuleType.Single:
        case PlayModuleType.SingleAI:
		case PlayModuleType.SingleView:
            {
                Singleton<SeasonManager>.Inst.OnStatus(SeasonStatus.MatchFinish);
                AppScene.Load(SceneType.SeasonScene);
            }
            break;

        case PlayModuleType.Network:
        case PlayModuleType.NetworkAI:
		case PlayModuleType.NetworkView:
            {
                Singleton<VersusManager>.Inst.OnStatus(Versus.eStatus.MatchFinish);
                AppScene.Load(SceneType.VersusScene);
            }
            break;

        case PlayModuleType.TurnVersus:
            {
                // A turn-versus game reopens TurnVersusScene on its MatchResult sub-scene once
                // IsGameEnd is true, and on Main otherwise.
                bool isEnd = gameMgr.gameInfo.IsGameEnd();
                if (isEnd)
                {
                    AppScene.Load(SceneType.TurnVersusScene, (int)TurnVersusSubScene.Type.MatchResult);
                }
                else
                {
                    AppScene.Load(SceneType.TurnVersusScene, (int)TurnVersusSubScene.Type.Main);
                }
            }
            break;

        case PlayModuleType.HomerunDerby:
            {
                Singleton<SeasonManager>.Inst.OnStatus(SeasonStatus.HRDerbyFinish);
                AppScene.Load(SceneType.SeasonScene);
            }
            break;

        case PlayModuleType.HomerunMode:
            {
                Singleton<HomerunManager>.Inst.OnStatus(Homerun.HomerunState.Result);
                AppScene.Load(SceneType.HomerunScene);
            }
            break;

        // Tutorial gets no scene change here; any module type not listed only logs an error.
        case PlayModuleType.Tutorial:
            break;

        default:
            Debug.LogErrorFormat("[ GAME END ] NOT Change scene !! : {0}, {1}", gameMode, moduleType);
            break;
        }
    }

	// 플레이어 체인지 완료
	// 서버에 정보 전달 후 완료 확인
    // args[0] : List<ChangeData>
    void OnPlayerChange(object[] args)
    {
        // args[0] must be the List<ChangeData>; a null or empty args array is logged and ignored.
        if (null == args || args.Length < 1)
        {
            Debug.LogError("[ GAME END ] NOT Parameter !!");
            return;
        }

        List<ChangeData> changeList = (List<ChangeData>)args[0];
        Debug.LogFormat("[ PlAYER CHANGE ] List<Match.ChangeData>.Count({0})", changeList.Count);

        // In a local game the change popup is hidden and the change is sent to the server. The
        // away team's isMyTeam flag is passed as isAway.
        if (gameMgr.isLocalGame)
        {
            if (null != sceneUI
            && null != sceneUI.uiActionPlay
            && null != sceneUI.uiActionPlay.changePlayerUI)
            {
                sceneUI.uiActionPlay.changePlayerUI.SetActive(false);
            }

            // TurnVersus uses the turn-versus request; every other local module uses the season
            // request, which also shows WaitingUI if sending succeeds.
            if (gameMgr.curModuleType == PlayModuleType.TurnVersus)
            {
                sceneProtocol.OnSend_R_TURNVERSUS_MATCH_PLAYER_CHANGE(gameMgr.awayTeam.isMyTeam, changeList);
            }
            else
            {
                // 선수변경 결과 표시를 위해 쿠폰 사용전에 서버에 정보를 전달
                sceneProtocol.OnSend_R_SEASON_INGAME_PLAYER_CHANGE(gameMgr.awayTeam.isMyTeam, changeList);
            }
        }
        else
        {
            // 선수변경 완료 후 처리
            // 대기
            if (gameMgr.isNetworkGame 
            && null != sceneUI
            && null != sceneUI.uiActionPlay
            && null != sceneUI.uiActionPlay.changePlayerUI)
            {
                // 다른 유저가 선수변경중일 경우 바로 UI 표시
                if (gameMgr.gameInfo.isOtherPause)
                {
                    // When the other player is already paused, the change popup switches to its
                    // Waiting state; otherwise the general WaitingUI is shown.
                    sceneUI.uiActionPlay.changePlayerUI.ChangeState(MatchPlayerChangeUI.PopupState.Waiting);
                }
                else
                {
                    WaitingUI.Active(true);
                }
            }

            // 플레이어 체인지 완료
            gameMgr.gameInterface.OnChangePlayerComplete(changeList);
        }   
    }
}

/*-----------------------------------------------------------------------------------
 * @ <file>	        GamePlaySceneProtocol.cs   
 * @ <brief>        GamePlay Module에서 Protocol 처리.
 *-----------------------------------------------------------------------------------*/
public class GamePlaySceneProtocol : IProtocol
{
    /// <summary>
    /// Counts consecutive latency reports above PingInsecurityLimit. Any report at or below the
    /// limit resets it to 0.
    /// </summary>
    int pingInsecurityLimitCount = 0;       //<네트워크 지연(위험) 카운팅.
    /// <summary>
    /// Same counting against the PingInsecurityWarning threshold, kept separately from the limit
    /// count.
    /// </summary>
    int PingInsecurityWarningCount = 0;     //<네트워크 지연(경고) 카운팅.

    //-------------------------------------------------------------------
    //  Property Field.
    //-------------------------------------------------------------------

    private GamePlayScene scene { get; set; }
    
    /// <summary>
    /// Reaches the UI through the owning scene that Initialize stored.
    /// </summary>
    private GamePlaySceneUI sceneUI
    {
        get { return scene.sceneUI; }
    }

    private NetworkManager netMgr
    {
        get { return Singleton<NetworkManager>.Inst; }
    }

    private DataManager dataMgr
    {
        get { return Match.Instance.dataMgr; }
    }

    private GameManager gameMgr
    {
        get { return Match.Instance.gameMgr; }
    }

    private GameInfo gameInfo
    {
        get { return gameMgr.gameInfo; }
    }

    private MatchProtocol matchProtocol
    {
        get { return Match.Instance.matchProtocol; }
    }

    //-------------------------------------------------------------------
    //	Regular Functions.
    //-------------------------------------------------------------------
    public bool Initialize(IScene obj)
    {
        // Only a GamePlayScene is accepted; any other IScene logs an error and returns false
        // before any callback is registered.
        scene = obj as GamePlayScene;
        if (null == scene)
        {
            Debug.LogError("[PROTOCOL] gameplay scene object failed!");
            return false;
        }

        // 무조건 콜백을 걸어놓는다. 다른데서 재 설정해서 전환
        netMgr.CallBackRecv(OnRecvMessage);
        // Both the normal and the AX receive callbacks go to this object. Destroy clears both with
        // null and unlocks all AX packets.
        netMgr.CallBackRecvAx(OnRecvMessageAx);

        return true;
    }

    public void Destroy()
    {
        scene = null;
        netMgr.CallBackRecv(null);
        netMgr.CallBackRecvAx(null);
        Packet.UnlockAllAX();
    }

    //-------------------------------------------------------------------
    //	Recv & Send Protocol
    //-------------------------------------------------------------------
    public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
    {
        // Season inning and player change, home run derby start and end, and turn-versus player
        // change and inning end are handled here; every other type goes to GlobalProtocol.
        switch (pType)
        {
        case PROTOCOL_TYPE.A_SEASON_INGAME_INNING_CHANGE:
            OnRecv_A_SEASON_INGAME_INNING_CHANGE(reader);
            break;
        case PROTOCOL_TYPE.A_SEASON_INGAME_PLAYER_CHANGE:
            OnRecv_A_SEASON_INGAME_PLAYER_CHANGE(reader);
            break;

        case PROTOCOL_TYPE.A_SEASON_HRDERBY_MATCHSTART:
            OnRecv_A_SEASON_HRDERBY_MATCHSTART(reader);
            break;
        case PROTOCOL_TYPE.A_SEASON_HRDERBY_MATCHEND:
            OnRecv_A_SEASON_HRDERBY_MATCHEND(reader);
            break;

        case PROTOCOL_TYPE.A_TURNVERSUS_MATCH_PLAYER_CHANGE:
            OnRecv_A_TURNVERSUS_MATCH_PLAYER_CHANGE(reader);
            break;
        case PROTOCOL_TYPE.A_TURNVERSUS_MATCH_INNING_END:
            OnRecv_A_TURNVERSUS_MATCH_INNING_END(reader);
            break;

        default :
            GlobalProtocol.OnRecvMessage(pType, reader);
            break;
        }
    }

    public void OnRecvMessageAx(PROTOCOL_TYPE_AX pType, PacketRead reader)
    {
        // A latency ping is read as server time, then latency. Counters change only while the game
        // state is not None. For example, with a limit of 300, reports of 350, 400 and 250 move
        // the limit count 1, 2, 0.
        if(pType == PROTOCOL_TYPE_AX.E_MATCH_LATENCY)
        {
            uint serverTime     = reader.ReadUInt32(); 
            uint networkLatency = reader.ReadUInt32();              // 네트워크 지연 시간.
            if (StateType.None != gameMgr.GetGameState())
            {
				// 엄격한 네트워크 지연처리.
                if (GameCommonTBL.GetData(GameCommonData.PingInsecurityLimit) < networkLatency)
                {
                    pingInsecurityLimitCount++;
                }
                else
                {
                    pingInsecurityLimitCount = 0;
                }
                if(GameCommonTBL.GetData(GameCommonData.PingInsecurityWarning) < networkLatency)
                {
                    PingInsecurityWarningCount++;
                }
                else
                {
                    PingInsecurityWarningCount = 0;
                }
            }
            // On every ping, whatever the game state, the display latency is updated and the
            // server time is echoed back in N_MATCH_LATENCY.
            FPSDisplay.latencyGap = networkLatency;
            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_LATENCY);
            writer.Serialize(serverTime);
            writer.SendPacketAx();
        }
		else
		{
	        // Any other AX packet is offered to the match protocol first and goes to
	        // GlobalProtocol only if the match protocol returns false.
	        if (false == matchProtocol.OnRecvMessageAx(pType, reader))
	        {
	            GlobalProtocol.OnRecvMessageAx(pType, reader);
	        }
		}
    }

    public bool OnSend_N_SEASON_INGAME_TURNEND()
    {
        return SeasonMatchProtocol.OnSend_N_SEASON_INGAME_TURNEND();
    }

    public bool OnSend_R_SEASON_INGAME_INNING_CHANGE()
    {
        // Returns the result of the season send unchanged.
        if (SeasonMatchProtocol.OnSend_R_SEASON_INGAME_INNING_CHANGE())
        {
            return true;
        }
		return false;
    }

    private void OnRecv_A_SEASON_INGAME_INNING_CHANGE(PacketRead reader)
    {
        SeasonMatchProtocol.OnRecv_A_SEASON_INGAME_INNING_CHANGE(reader);
    }

    // 플레이어 체인지 임시쿠폰으로 서버에 데이터 전송
    // 선수변경 이후 처리는 OnRecv_A_SEASON_INGAME_PLAYER_CHANGE()에서
    public bool OnSend_R_SEASON_INGAME_PLAYER_CHANGE(bool isAway, List<ChangeData> changeList)
    {
        // WaitingUI is shown only when the send succeeds; OnRecv_A_SEASON_INGAME_PLAYER_CHANGE
        // hides it again.
        if (SeasonMatchProtocol.OnSend_R_SEASON_INGAME_PLAYER_CHANGE(isAway, changeList))
        {
            WaitingUI.Active(true);
            return true;
        }
        return false;
    }

    // 임시 쿠폰 사용 후 후처리
    private void OnRecv_A_SEASON_INGAME_PLAYER_CHANGE(PacketRead reader)
    {
        // The waiting UI is hidden before the reply is processed, whatever the reply holds.
        WaitingUI.Active(false);
        SeasonMatchProtocol.OnRecv_A_SEASON_INGAME_PLAYER_CHANGE(reader);
    }

    // args ( PlayType )
    public bool OnSend_N_SEASON_PLAYTYPE(Match.PlayType type)
    {
        return SeasonMatchProtocol.OnSend_N_SEASON_PLAYTYPE(type);
    }

    //플레이 결과수신
    public bool OnSend_R_SEASON_HRDERBY_MATCHSTART()
    {
        // Returns true without checking the GProtocol send.
        GProtocol.OnSend_R_SEASON_HRDERBY_MATCHSTART();
        return true;
    }

    private void OnRecv_A_SEASON_HRDERBY_MATCHSTART(PacketRead reader)
    {
        var result = GProtocol.OnRecv_A_SEASON_HRDERBY_MATCHSTART(reader);
        if(result.isOK)
        {
            // On success the game moves to MatchInfo; on failure the error is logged and the state
            // stays as it was.
            gameMgr.SetGameState(StateType.MatchInfo);
        }
        else
        {
            Debug.LogErrorFormat("[Season] OnRecv_A_SEASON_HRDERBY_MATCHSTART error({0})", result.ToString());
        }
    }

    // args ( int remainSecond, int concentrate )
    public bool OnSend_N_SEASON_HRDERBY_THROW(int remainSecond, int concentrate)
    {
        GProtocol.OnSend_N_SEASON_HRDERBY_THROW(remainSecond, concentrate);
        return true;
    }

    // args ( bool isHome, int remainSecond, int concentrate, float distance, int homerunCount )
    public bool OnSend_N_SEASON_HRDERBY_HITRESULT(bool isHome, int remainSecond, int concentrate, float distance, int homerunCount)
    {
        GProtocol.OnSend_N_SEASON_HRDERBY_HITRESULT(isHome, remainSecond, concentrate, distance, homerunCount);
        return true;
    }

    //플레이 결과있음
    public bool OnSend_R_SEASON_HRDERBY_MATCHEND()
    {
        GProtocol.OnSend_R_SEASON_HRDERBY_MATCHEND();
        return true;
    }

    private void OnRecv_A_SEASON_HRDERBY_MATCHEND(PacketRead reader)
    {
        var result = GProtocol.OnRecv_A_SEASON_HRDERBY_MATCHEND(reader);
        if (result.isOK)
        {
            // A successful match-end reply moves the game to GameEnd; on failure the error is only
            // logged.
            gameMgr.SetGameState(StateType.GameEnd);
        }
        else
        {
            Debug.LogErrorFormat("[Season] OnRecv_A_SEASON_HRDERBY_MATCHEND error({0})", result.ToString());
        }
    }

    // args (int point, bool isHomerun, int combo, int distance)
    public bool OnSend_N_HOMERUNMODE_DATA(int point, bool isHomerun, int combo, int distance)
    {
        // Returns true without checking the GProtocol send.
        GProtocol.OnSend_N_HOMERUNMODE_DATA(point, isHomerun, combo, distance);
        return true;
    }

	// args ()
	public bool OnSend_N_TURNVERSUS_MATCH_TURN_END()
	{
		// 서버로 데이터 패킷 전송.
		return GProtocol.OnSend_N_TURNVERSUS_MATCH_TURN_END(gameMgr.gameKeeper).isOK;
	}

	public bool OnSend_R_TURNVERSUS_MATCH_PLAYER_CHANGE(bool isAway, List<ChangeData> changeList)
	{
		// Reports the isOK flag of the GProtocol send as the result.
		return GProtocol.OnSend_R_TURNVERSUS_MATCH_PLAYER_CHANGE(isAway, changeList).isOK;
	}

	private void OnRecv_A_TURNVERSUS_MATCH_PLAYER_CHANGE(PacketRead reader)
	{
		FieldType fieldType = FieldType.Max;

		// The hold-condition packet is sent only when the reply reads as OK, with isAway true when
		// the reply names the Away side.
		if (GProtocol.OnRecv_A_TURNVERSUS_MATCH_PLAYER_CHANGE(reader, gameMgr, out fieldType).isOK)
		{
			OnSend_N_TURNVERSUS_MATCH_HOLD_CONDITION(fieldType == FieldType.Away);
		}
	}

	private bool OnSend_N_TURNVERSUS_MATCH_HOLD_CONDITION(bool isAway)
	{
		return GProtocol.OnSend_N_TURNVERSUS_MATCH_HOLD_CONDITION(isAway, gameMgr).isOK;
	}

	public bool OnSend_R_TURNVERSUS_MATCH_INNING_END()
	{
		// Reports the isOK flag of the GProtocol send as the result.
		return GProtocol.OnSend_R_TURNVERSUS_MATCH_INNING_END(0, gameMgr).isOK;
	}

	private void OnRecv_A_TURNVERSUS_MATCH_INNING_END(PacketRead reader)
	{
		TurnVersus.MatchReward matchReward = null;

		// On success the turn-versus result popup opens with the reward if that UI exists, and the
		// money display is refreshed either way.
		if (GProtocol.OnRecv_A_TURNVERSUS_MATCH_INNING_END(reader, ref matchReward).isOK)
		{
			if (null != sceneUI && null != sceneUI.uiTurnVersus)
			{
				sceneUI.uiTurnVersus.resultUI.Open(matchReward);
			}

			MainTopUI.RefreshMyMoney();
		}
	}
}
