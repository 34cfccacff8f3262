/*
 * Handles the home run mode's network traffic. Initialize registers OnRecvMessage with the
 * NetworkManager, and Destroy registers GlobalProtocol's handler again. Each OnSend_ method
 * forwards to Net.GProtocol, and each matching reply is parsed there and then used here to update
 * whichever sub-scene is current. The mainScene, startScene and resultScene accessors return a
 * sub-scene only while the manager is in that state, so replies that arrive on another screen skip
 * the UI update. The start and end replies branch on the server result code, and some codes send
 * the player back to the main sub-scene.
 */
using UnityEngine;
using Homerun;
using Net;

/// <summary>
/// 홈런모드 프로토콜 클래스.
/// </summary>
public class HomerunSceneProtocol : IProtocol
{
    #region property
    private HomerunScene scene { get; set; }
    /// <summary>
    /// These accessors read through scene, which Destroy sets to null, so they are usable only
    /// between Initialize and Destroy.
    /// </summary>
    private HomerunSceneUI sceneUI { get { return scene.sceneUI; } }
    private HomerunSceneManager sceneMgr { get { return scene.sceneMgr; } }
    private NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }
    private HomerunManager homerunMgr { get { return Singleton<HomerunManager>.Inst; } }
    private ItemManager itemMgr { get { return Singleton<ItemManager>.Inst; } }
    private UserBase userBase { get { return Singleton<UserBase>.Inst; } }

    /// <summary>
    /// Checking currentState as well as the cast means an object is returned only while it is the
    /// active sub-scene.
    /// </summary>
    private HomerunMainScene mainScene { get { return (sceneMgr.currentState == HomerunSubScene.Type.HomerunMain) ? sceneMgr.currentObject as HomerunMainScene : null; } }
    private HomerunStartScene startScene { get { return (sceneMgr.currentState == HomerunSubScene.Type.HomerunStart) ? sceneMgr.currentObject as HomerunStartScene : null; } }
    private HomerunResultScene resultScene { get { return (sceneMgr.currentState == HomerunSubScene.Type.HomerunResult) ? sceneMgr.currentObject as HomerunResultScene : null; } }
    #endregion


    #region initialize
    /// <summary>
    /// 프로토콜 클래스 초기화.
    /// </summary>
    public bool Initialize(IScene obj)
    {
        scene = obj as HomerunScene;
        if (null == scene)
        {
            Debug.LogError("[PROTOCOL] homerun scene object failed!");
            return false;
        }

        //네트워크 함수 등록 처리.
        netMgr.CallBackRecv(new NetworkCallBack.OnRecvMessage(OnRecvMessage));

        return true;
    }

    /// <summary>
    /// 프로토콜 클래스 제거.
    /// </summary>
    public void Destroy()
    {
        scene = null;
        netMgr.CallBackRecv(new NetworkCallBack.OnRecvMessage(GlobalProtocol.OnRecvMessage));
    }
    #endregion


    #region receive
    /// <summary>
    /// 프로토콜 리시브 함수.
    /// </summary>
    public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
    {
        // Every incoming packet type is logged as a warning before it is dispatched.
        Debug.LogWarning("##Network : " + pType);

        switch (pType)
        {
            case PROTOCOL_TYPE.A_HOMERUNMODE_INFO: OnRecv_A_HOMERUNMODE_INFO(reader); break;
            case PROTOCOL_TYPE.E_HOMERUNMODE_REWARD: OnRecv_E_HOMERUNMODE_REWARD(reader); break;
            case PROTOCOL_TYPE.A_HOMERUNMODE_TICKET: OnRecv_A_HOMERUNMODE_TICKET(reader); break;
            case PROTOCOL_TYPE.A_HOMERUNMODE_START: OnRecv_A_HOMERUNMODE_START(reader); break;
            case PROTOCOL_TYPE.A_HOMERUNMODE_END: OnRecv_A_HOMERUNMODE_END(reader); break;
            // Packet types not listed above go to GlobalProtocol, so shared messages are still
            // handled while this class holds the callback.
            default: GlobalProtocol.OnRecvMessage(pType, reader); break;
        }
    }
    #endregion

    #region request & recv
    /// <summary>
    /// 홈런모드 정보
    /// </summary>
    public void OnSend_R_HOMERUNMODE_INFO()
    {
        Net.GProtocol.OnSend_R_HOMERUNMODE_INFO();
    }
    private void OnRecv_A_HOMERUNMODE_INFO(PacketRead reader)
    {
        Net.Result result = Net.GProtocol.OnRecv_A_HOMERUNMODE_INFO(reader);
        // A failed parse leaves the screens as they are.
        if (!result.isOK)
            return;

        if (mainScene != null)
            mainScene.ApplyMainUI();
    }


    /// <summary>
    /// 홈런모드 티켓
    /// </summary>
    public void OnSend_R_HOMERUNMODE_TICKET()
    {
        Net.GProtocol.OnSend_R_HOMERUNMODE_TICKET();
    }
    private void OnRecv_A_HOMERUNMODE_TICKET(PacketRead reader)
    {
        Net.Result result = Net.GProtocol.OnRecv_A_HOMERUNMODE_TICKET(reader);
        if (!result.isOK)
            return;

        // A ticket reply refreshes the main screen if it is current and otherwise the start
        // screen; on the result screen nothing is updated.
        if (mainScene != null)
            mainScene.UpdateTicketInfo();
        else if (startScene != null)
            startScene.UpdateTicketInfo();
    }

    /// <summary>
    /// 홈런모드 주간 보상 정보
    /// </summary>
    private void OnRecv_E_HOMERUNMODE_REWARD(PacketRead reader)
    {
        // No request in this class is paired with this packet. On success, the money display is
        // refreshed before the weekly reward dialog opens.
        Net.Result result = Net.GProtocol.OnRecv_E_HOMERUNMODE_REWARD(reader);
        if (result.isOK)
        {
            MainTopUI.RefreshMyMoney();
            HomerunWeeklyRewardBoxUI.OpenDialog();
        }
    }

    /// <summary>
    /// 홈런모드 게임 생성.
    /// </summary>
    public void OnSend_R_HOMERUNMODE_START()
    {
        // The request carries the game setup held by HomerunManager, and the reply handler checks
        // the same setup again.
        Net.GProtocol.OnSend_R_HOMERUNMODE_START(homerunMgr.GetGameSetInfo());
    }
    private void OnRecv_A_HOMERUNMODE_START(PacketRead reader)
    {
        // The request lock and the waiting indicator are released before the result is read, so
        // they clear for every server code, failures included.
        Packet.Unlock(PROTOCOL_TYPE.R_HOMERUNMODE_START);
        WaitingUI.Active(false);

        Net.Result result = Net.GProtocol.OnRecv_A_HOMERUNMODE_START(reader);
        switch (result.server)
        {
            // Code 0 starts play only if the setup still exists and MatchStart succeeds. In that
            // case the state becomes Playing, the BGM stops, the top bar hides and GamePlayScene
            // loads. Otherwise a notice opens and the player stays here. Money is refreshed in
            // both outcomes.
            case 0:
                var gameSetInfo = homerunMgr.GetGameSetInfo();
                if (gameSetInfo != null && homerunMgr.MatchStart() == true)
                {
                    homerunMgr.OnStatus(Homerun.HomerunState.Playing);
                    AppSound.StopBGMSound();
                    MainTopUI.Active(false);
                    AppScene.Load(SceneType.GamePlayScene, false);
                }
                else
                {
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, Manage.Utility.GetString(914000),
                        Manage.Utility.GetString(914042), null, null);
                }
                MainTopUI.RefreshMyMoney();
                break;
            case 1:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Question, Manage.Utility.GetString(914000),
                    Manage.Utility.GetString(914043), null, null);
                break;
            case 2:
                // Code 2 uses MessageUI with a string ID instead of a message box.
                MessageUI.Active(914044);
                break;
            // Of the start reply's codes, only 3 returns to the main sub-scene, once the player
            // presses Ok.
            case 3:
                MessageBoxUI.Open(MsgType.Ok, OnGoToHomerunMainScene, NotiType.Notification, Manage.Utility.GetString(914000),
                    Manage.Utility.GetString(914045), null, null);
                break;
            default:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(914000),
                    Manage.Utility.GetStringFormat(914046, result), null, null);
                break;
        }
    }

    /// <summary>
    /// 홈런모드 결과.
    /// </summary>
    public void OnSend_R_HOMERUNMODE_END(int recordPoint, int recordHomrun, int recordCombo, int recordDistance, int playerInvenUID, int[] specialBallList)
    {
        Net.GProtocol.OnSend_R_HOMERUNMODE_END(recordPoint, recordHomrun, recordCombo, recordDistance, playerInvenUID, specialBallList);
    }
    private void OnRecv_A_HOMERUNMODE_END(PacketRead reader)
    {
        Homerun.ResultInfo resultInfo = null;
        Homerun.RewardInfo rewardInfo = null;
        // resultInfo and rewardInfo start as null and are filled by reference during parsing, but
        // this method does not use them afterwards.
        Net.Result result = Net.GProtocol.OnRecv_A_HOMERUNMODE_END(reader, ref resultInfo, ref rewardInfo);
        switch (result.server)
        {
            case 0:
                MainTopUI.RefreshMyMoney();
                AppSound.PlayUISound(UIEffectSound.Max, true, 0.0f, 0.0f);
                // resultScene is null on every other screen, so the refresh only runs while the
                // result sub-scene is current.
                if (resultScene != null)
                    resultScene.Refresh();
                break;
            // Every nonzero code, including the default, shows the code in a dialog and returns to
            // the main sub-scene on Ok. Codes 1 and 2 differ from the default only in the notice
            // type.
            case 1:
                MessageBoxUI.Open(MsgType.Ok, OnGoToHomerunMainScene, NotiType.Question, Manage.Utility.GetString(914000),
                    Manage.Utility.GetStringFormat(914046, result.server), null, null);
                break;
            case 2:
                MessageBoxUI.Open(MsgType.Ok, OnGoToHomerunMainScene, NotiType.Question, Manage.Utility.GetString(914000),
                Manage.Utility.GetStringFormat(914046, result.server), null, null);
                break;
            default:
                MessageBoxUI.Open(MsgType.Ok, OnGoToHomerunMainScene, NotiType.Alert, Manage.Utility.GetString(914000),
                    Manage.Utility.GetStringFormat(914046, result.server), null, null);
                break;
        }
    }

    public void OnGoToHomerunMainScene(MsgID id)
    {
        // Only Ok acts. HomerunManager's state is set to Main first, so it matches the sub-scene
        // entered next.
        if (id == MsgID.Ok)
        {
            homerunMgr.OnStatus(Homerun.HomerunState.Main);
            sceneMgr.ChangeState(HomerunSubScene.Type.HomerunMain, true);
        }
    }
    #endregion
}
