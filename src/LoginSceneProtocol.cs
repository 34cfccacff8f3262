/*
 * Routes the login scene's network messages and runs the account login and club server login
 * exchanges. Initialize binds to the LoginScene and registers OnRecvMessage and OnRecvMessageCX
 * with the NetworkManager singleton. Destroy hands the CX channel back to GlobalProtocol. Packet
 * types handled here go to a private OnRecv_ method, and every other type falls through to
 * GlobalProtocol. The club path runs in a fixed order: OnSend_R_CLUB_CONNECT, then
 * OnRecv_A_CLUB_CONNECT, which either loads the main menu at once or connects to CSERVER.
 * OnCServerConnectResult then sends R_CLUB_USERJOIN, and its reply always ends in the main menu
 * scene.
 */
using UnityEngine;
using Net;
using Lorrotix.Platform;

/// <summary>
/// Login scene의 프로토콜 처리.
/// </summary>
public class LoginSceneProtocol : IProtocol
{
	//-------------------------------------------------
    // Private
	//-------------------------------------------------
	/// <summary>
	/// 해당 씬
	/// </summary>
    private LoginScene scene { get; set; }

	/// <summary>
	/// Network manager
	/// </summary>
    private NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }

	/// <summary>
	/// Club manager
	/// </summary>
	private ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }
	
	//-------------------------------------------------
	/// <summary>
	/// 객체 생성 및 초기화.
	/// </summary>
	public bool Initialize(IScene obj)
	{
        // The as-cast yields null both for a null argument and for any IScene that is not a
        // LoginScene, so the failure branch below covers both cases.
        scene = obj as LoginScene;
        if (null == scene)
        {
			GPSDK.PushLog("[PROTOCOL] Login scene object failed!");
            return false;
        }

        // Both receive channels now point at this instance, so until something re-registers them
        // every packet is dispatched by the two switches below.
        netMgr.CallBackRecv(OnRecvMessage);
        netMgr.CallBackRecvCx(OnRecvMessageCX);

        return true;
	}

	/// <summary>
	/// 객체 파괴.
	/// </summary>
	public void Destroy()
    {
        scene = null;
        // Only the CX channel is handed back to GlobalProtocol here; the regular receive callback
        // set in Initialize is not changed by this method.
        netMgr.CallBackRecvCx(GlobalProtocol.OnRecvMessageCX);
	}
	
	/// <summary>
	/// 수신.
	/// </summary>
    public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
    {
		switch (pType)
        {
            //>> Account server login
            case PROTOCOL_TYPE.A_GAMEACCOUNT_LOGIN:
                OnRecv_A_GAMEACCOUNT_LOGIN(reader);
                break;
			//>> Service를 위한 각종 데이터 로드
			case PROTOCOL_TYPE.E_LOAD_GAMEINFO:
			// The three load replies get the same GlobalProtocol handling as the default branch.
			case PROTOCOL_TYPE.E_LOAD_CARDINFO:
			case PROTOCOL_TYPE.E_LOAD_ITEMINFO:
				GlobalProtocol.OnRecvMessage(pType, reader);
				break;
            //>> Club server login
            case PROTOCOL_TYPE.A_CLUB_CONNECT:
                OnRecv_A_CLUB_CONNECT(reader);
                break;
			default:
				GlobalProtocol.OnRecvMessage(pType, reader);
				break;
		}
	}

	/// <summary>
	/// 수신.
	/// </summary>
	public void OnRecvMessageCX(PROTOCOL_TYPE_CX pType, PacketRead reader)
    {
		switch (pType)
        {
            //>> CSERVER LOGIN
            case PROTOCOL_TYPE_CX.A_CLUB_USERJOIN:
                OnRecv_A_CLUB_USERJOIN(reader);
                break;
			default:
                GlobalProtocol.OnRecvMessageCX(pType, reader);
                break;
		}
	}


    //-------------------------------------------------
    /// <summary>
    /// Account server login
    /// </summary>
    public void OnSend_R_GAMEACCOUNT_LOGIN()
    {
        GPUser user = GPSDK.getUser();
        // The login request carries the platform UID, game token and uid, then the build version
        // and market as a byte, an empty string, the device model, a zero byte, both push settings
        // and the local time as an OLE Automation date double.
        Net.GProtocol.OnSend_R_GAMEACCOUNT_LOGIN(user.platformUID, user.gameToken, user.uid, BuildConfig.VersionName, (byte)BuildConfig.buildMarket, string.Empty, Garlania.Analytics.DeviceModel, (byte)0, GameSetting.IsPushGame, GameSetting.IsPushNight, System.DateTime.Now.ToOADate());
        Debug.Log("################################################################################################## BuildConfig.VersionName : " + BuildConfig.VersionName);
    }

    /// <summary>
    /// Account server login result
    /// </summary>
    private void OnRecv_A_GAMEACCOUNT_LOGIN(PacketRead reader)
    {
        string serviceFlag = string.Empty;
        // serviceFlag is filled by the reader but not read afterwards; only result.code decides
        // the outcome.
        Net.Result result = Net.GProtocol.OnRecv_A_GAMEACCOUNT_LOGIN(reader, ref serviceFlag);
        switch (result.code)
        {
            // Codes 0, 1, 77 and 78 return before the BreakScene load at the end, leaving the
            // login state machine to go on; 77 and 78 also show a box whose Ok goes through
            // OnUpdateVersionRecommand.
            case 0:
            case 1:
            case 77:
            case 78:
                if (result.code == 77 || result.code == 78)
                {
                    MessageBoxUI.Open(MsgType.Ok, OnUpdateVersionRecommand, NotiType.Alert, null, Manage.Utility.GetString(999045), null, null);
                }
				return;
            case 2:
				MessageBoxUI.Open(MsgType.Ok, AppMaster.OnForceQuit, NotiType.Alert, null, Manage.Utility.GetString(999027), null, null);
				break;
            case 3:
				MessageBoxUI.Open(MsgType.Ok, AppMaster.OnForceQuit, NotiType.Alert, null, Manage.Utility.GetString(999028), null, null);
				break;
            case 12:
				MessageBoxUI.Open(MsgType.Ok, AppMaster.OnUpdateVersion, NotiType.Alert, null, LoginStateCDNCheck.marketConfig.mustUpdateMessage, null, null);
				break;
            case 13:
				MessageBoxUI.Open(MsgType.Ok, AppMaster.OnForceQuit, NotiType.Alert, null, LoginStateCDNCheck.serverConfig.maintenanceMessage, null, null);
				break;
			default:
				// Every other code shows a generic failure text with the Result appended in
				// brackets through its ToString.
				MessageBoxUI.Open(MsgType.Ok, AppMaster.OnForceQuit, NotiType.Alert, null, string.Format("{0} [{1}]", Manage.Utility.GetString(999029), result), null, null);
				break;
		}

        // Every failure branch opens its box and then falls through to this load; success codes
        // never reach it.
        AppScene.Load(SceneType.BreakScene);
    }

    /// <summary>
    /// Ok opens the market URL only on iOS or Android players; any other button, or any other
    /// platform such as the editor, does nothing.
    /// </summary>
    private void OnUpdateVersionRecommand(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
            {
                Application.OpenURL(LoginStateCDNCheck.marketConfig.url);
            }
        }
    }


    //-------------------------------------------------
    /// <summary>
    /// Club server connect
    /// </summary>
    public void OnSend_R_CLUB_CONNECT()
    {
        // The waiting overlay stays up until OnRecv_A_CLUB_CONNECT hides it.
        WaitingUI.Active(true);
        Net.GProtocol.OnSend_R_CLUB_CONNECT();
    }

    /// <summary>
    /// Club server connect result
    /// </summary>
    private void OnRecv_A_CLUB_CONNECT(PacketRead reader)
    {
        Net.Result result = Net.GProtocol.OnRecv_A_CLUB_CONNECT(reader);

        WaitingUI.Active(false);

        // result.server decides the path: 0 starts the CSERVER connection and waits for
        // OnCServerConnectResult, while a value such as 3 skips the club login and loads the main
        // menu at once.
        ushort player_count = result.server;
        if (player_count == 0)
        {
            netMgr.ConnectToServerEx(OnCServerConnectResult, SERVER_TYPE.CSERVER);
            // The CX callback is registered again right after the connect starts, so the
            // A_CLUB_USERJOIN reply reaches OnRecvMessageCX even if the channel had been pointed
            // elsewhere.
            netMgr.CallBackRecvCx(OnRecvMessageCX);
        }
        else
        {
            Singleton<UserBase>.Inst.InitPrevExchange();
            AppScene.Load(SceneType.MainMenuScene);
        }
    }


    //-------------------------------------------------
    /// <summary>
    /// CM server connect 결과 확인
    /// </summary>
    public void OnCServerConnectResult(NetworkResult result)
    {
        // A failed CSERVER connect does not stop the game: the player sees a message and still
        // goes to the main menu, only without the club join.
        if (false == result.bResult)
        {
            GPSDK.PushLog("##Network connect failed!!");
            MessageUI.Active(912104);
            AppScene.Load(SceneType.MainMenuScene);
        }
        else
        {
            OnSend_R_CLUB_USERJOIN();
        }
    }


    //-------------------------------------------------
    /// <summary>
    /// Club server login
    /// </summary>
    public void OnSend_R_CLUB_USERJOIN()
    {
        // The club key comes from ClubManager's clubBase; the reply arrives on the CX channel as
        // A_CLUB_USERJOIN.
        Net.GProtocol.OnSend_R_CLUB_USERJOIN(Singleton<ServiceModule>.Inst.GetPID(), BuildConfig.VersionName, (byte)BuildConfig.buildMarket, clubMgr.clubBase.clubKey);
    }

    /// <summary>
    /// Club server login 처리.
    /// </summary>
    private void OnRecv_A_CLUB_USERJOIN(PacketRead reader)
    {
        // Only a positive code drops the CSERVER connection; zero and negative codes keep it, and
        // every code continues to the main menu below.
        Net.Result result = Net.GProtocol.OnRecv_A_CLUB_USERJOIN(reader);
		//*****************************************
		// 서버 에러 
		//*****************************************
        if (0 < result.code)
        {
			//>> CSERVER
            netMgr.Disconnect(SERVER_TYPE.CSERVER);
        }
		//*****************************************
		// 메인메뉴로 
		//*****************************************
        Singleton<UserBase>.Inst.InitPrevExchange();
        AppScene.Load(SceneType.MainMenuScene);
    }
}
