/*
 * Routes the network messages of the versus scene, which covers ranked matching, the match server
 * and friendly exercise matches. Initialize registers OnRecvMessage and OnRecvMessageAX with the
 * network manager, and any message type they do not handle goes on to GlobalProtocol. Each OnSend_
 * method passes its arguments to GProtocol. Each OnRecv_ handler parses through GProtocol or
 * DataGlobalProtocol, checks the Result and then refreshes the current sub-scene, opens a popup or
 * changes scene. The ranked flow runs in this order: a join request, a matching event, a
 * connection to the match server, a user join, match status and then the game result.
 */
using Net;
using Versus;
using Manage;
using Utility = Manage.Utility;
using GameReward = Match.GameReward;

using Debug = UnityEngine.Debug;
using System;
using System.Collections.Generic;
using System.Text;

public class VersusSceneProtocol : IProtocol
{
	/// <summary>
	/// Set by Initialize and cleared by Destroy, so sceneUI and sceneMgr can only be read between
	/// those two calls.
	/// </summary>
	private VersusScene scene { get; set; }
	private VersusSceneUI sceneUI { get { return scene.sceneUI; } }
	private VersusSceneManager sceneMgr { get { return scene.sceneMgr; } }
	private NetworkManager netMgr { get { return NetworkManager.Inst; } }
    private DataGlobalProtocol globalProtocol { get { return DataGlobalProtocol.Inst; } }
    private static UserBase userBase { get { return UserBase.Inst; } }
	private static VersusManager versusMgr { get { return VersusManager.Inst; } }
	private static Match.DataManager matchMgr { get { return versusMgr.matchDataMgr; } }

	/// <summary>
	/// Each sub-scene property returns the current object only while the scene manager is in the
	/// matching state and returns null otherwise, so callers must null-check before use.
	/// </summary>
	private VersusMainScene mainScene { get { return (sceneMgr.currentState == VersusSubScene.Type.VersusMain) ? sceneMgr.currentObject as VersusMainScene : null; } }
	/// <summary>
	/// Both the VersusAction and the VersusSimul states map to VersusModeScene.
	/// </summary>
	private VersusModeScene modeScene { get { return (sceneMgr.currentState == VersusSubScene.Type.VersusAction || 
	                                                  sceneMgr.currentState == VersusSubScene.Type.VersusSimul) ?
	                                                  sceneMgr.currentObject as VersusModeScene : null; } }
	private VersusMatchStartScene startScene { get { return (sceneMgr.currentState == VersusSubScene.Type.MatchStart) ? sceneMgr.currentObject as VersusMatchStartScene : null; } }
    private VersusMatchResultScene resultScene { get { return (sceneMgr.currentState == VersusSubScene.Type.MatchResult) ? sceneMgr.currentObject as VersusMatchResultScene : null; } }
    private FriendShipMatchMain friendMatchScene { get { return (sceneMgr.currentState == VersusSubScene.Type.FriendShipMain) ? sceneMgr.currentObject as FriendShipMatchMain : null; } }
    /// <summary>
    /// Holds the rank kind from the last ranking request until its answer arrives, because the
    /// answer does not carry it. It stays Max until OnSene_R_VERSUS_RANKING_USER is first called.
    /// </summary>
    public eRankKind eKind = eRankKind.Max;
    /// <summary>
    /// Returns false without registering any callback when obj is not a VersusScene. On success it
    /// hooks both the main receive callback and the AX receive callback to this instance.
    /// </summary>
    public bool Initialize(IScene obj)
	{
		scene = obj as VersusScene;
		if (null == scene)
		{
			Debug.LogError("[PROTOCOL] versus scene object failed!");
			return false;
		}

		netMgr.CallBackRecv(OnRecvMessage);
        netMgr.CallBackRecvAx(OnRecvMessageAX);

        return true;
	}

	public void Destroy()
	{
		scene = null;
		// Hands the main receive callback back to GlobalProtocol so messages are still handled
		// after this scene is gone.
		netMgr.CallBackRecv(GlobalProtocol.OnRecvMessage);
	}

	/// <summary>
	/// Dispatches the main-server message types this scene handles to their OnRecv_ methods.
	/// </summary>
	public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
	{
		switch (pType)
		{
			case PROTOCOL_TYPE.A_VERSUS_INFO:               OnRecv_A_VERSUS_INFO(reader);                break;
			case PROTOCOL_TYPE.A_VERSUS_PLAYER_RECORD:      OnRecv_A_VERSUS_PLAYER_RECORD(reader);       break;
			case PROTOCOL_TYPE.A_VERSUS_TICKET:             OnRecv_A_VERSUS_TICKET(reader);              break;
			case PROTOCOL_TYPE.A_VERSUS_RANKING_USER:       OnRecv_A_VERSUS_RANKING_USER(reader);        break;
			case PROTOCOL_TYPE.A_VERSUS_JOIN:               OnRecv_A_VERSUS_JOIN(reader);                break;
			case PROTOCOL_TYPE.A_VERSUS_CANCEL:             OnRecv_A_VERSUS_CANCEL(reader);              break;
			case PROTOCOL_TYPE.E_VERSUS_CANCEL:             OnRecv_E_VERSUS_CANCEL(reader);              break;
			case PROTOCOL_TYPE.E_VERSUS_MATCHING:           OnRecv_E_VERSUS_MATCHING(reader);            break;
			case PROTOCOL_TYPE.E_VERSUS_MATCHSTART:         OnRecv_E_VERSUS_MATCHSTART(reader);          break;
			case PROTOCOL_TYPE.A_VERSUS_HISTORY:            OnRecv_A_VERSUS_HISTORY(reader);             break;
            case PROTOCOL_TYPE.E_VERSUS_WEEKLY_REWARD:      OnRecv_E_VERSUS_WEEKLY_REWARD(reader);       break;
            case PROTOCOL_TYPE.E_VERSUS_WEEKLY_REWARD_EX:   OnRecv_E_VERSUS_WEEKLY_REWARD_EX(reader);    break;
			case PROTOCOL_TYPE.E_EXERCISE_READY:            OnRecv_E_EXERCISE_READY(reader);             break;
			case PROTOCOL_TYPE.E_EXERCISE_START:            OnRecv_E_EXERCISE_START(reader);             break;
			case PROTOCOL_TYPE.A_EXERCISE_PLAYER_EXIT:      OnRecv_A_EXERCISE_PLAYER_EXIT(reader);       break;
			case PROTOCOL_TYPE.E_EXERCISE_PLAYER_EXIT:      OnRecv_E_EXERCISE_PLAYER_EXIT(reader);       break;
			case PROTOCOL_TYPE.E_EXERCISE_MATCH_INFO:       OnRecv_E_EXERCISE_MATCH_INFO(reader);        break;
			case PROTOCOL_TYPE.E_EXERCISE_PLAYER_INFO:      OnRecv_E_EXERCISE_PLAYER_INFO(reader);       break;

			case PROTOCOL_TYPE.A_TEAMCARD_RECHARTER:        OnRecv_A_TEAMCARD_RECHARTER(reader);         break;
				
			// Types not listed here go to the global handler, so common messages keep working
			// while this protocol is registered.
			default:                
                GlobalProtocol.OnRecvMessage(pType, reader);
                break;
		}
	}
	/// <summary>
	/// Dispatches the match-server (AX) message types in the same way and forwards any other type
	/// to GlobalProtocol.OnRecvMessageAx.
	/// </summary>
	public void OnRecvMessageAX(PROTOCOL_TYPE_AX pType, PacketRead reader)
    {
        switch (pType)
        {
            case PROTOCOL_TYPE_AX.A_USER_JOIN			    :   OnRecv_A_USER_JOIN(reader);				        break;
            case PROTOCOL_TYPE_AX.E_PLAYER_STATUS           :   OnRecv_E_PLAYER_STATUS(reader);                 break;
            case PROTOCOL_TYPE_AX.E_MATCH_STATUS            :   OnRecv_E_MATCH_STATUS(reader);                  break;
            case PROTOCOL_TYPE_AX.E_MATCH_LATENCY           :   OnRecv_E_MATCH_LATENCY(reader);                 break;
            case PROTOCOL_TYPE_AX.E_MATCH_GAME_RESULT       :   OnRecv_E_MATCH_GAME_RESULT(reader);             break;

            default                                         :   GlobalProtocol.OnRecvMessageAx(pType, reader);  break;
        }
    }

	// Send R_VERSUS_INFO
	public void OnSend_R_VERSUS_INFO(eModeType modeType)
	{
		GProtocol.OnSend_R_VERSUS_INFO(modeType);
	}

	// Recv A_VERSUS_INFO
	public void OnRecv_A_VERSUS_INFO(PacketRead reader)
	{
		Result result = GProtocol.OnRecv_A_VERSUS_INFO(reader);
		switch (result.server)
		{
			case SResult.OK:
				// Only sub-scenes that implement IRefresh are refreshed, and the others ignore the
				// update.
				VersusMode.IRefresh rfScene = sceneMgr.currentObject as VersusMode.IRefresh;
				if (null != rfScene) rfScene.Refresh();

				break;

			default:
				Debug.LogWarningFormat("#Network : OnRecv_A_VERSUS_INFO Error {0}", result.ToString());
				break;
		}
	}

    // Recv E_VERSUS_WEEKLY_REWARD
    public void OnRecv_E_VERSUS_WEEKLY_REWARD(PacketRead reader)
    {
        eModeType types;
        // The handler reports which mode the reward belongs to, and that mode selects the
        // VersusInfo shown below.
        if (GProtocol.OnRecv_E_VERSUS_WEEKLY_REWARD(reader, out types).isOK)
        {
            // Looks up the active scene through AppScene, so the refresh happens only while a
            // VersusScene is loaded.
            VersusScene versusScene = AppScene.scene as VersusScene;
            if (null != versusScene)
            {
                VersusMode.IRefresh rfScene = versusScene.sceneMgr.currentObject as VersusMode.IRefresh;
                if (null != rfScene) rfScene.Refresh();
            }

            VersusInfo versusInfo = versusMgr.GetVersusInfo(types);
            if (null != versusInfo)
            {
                // The box opens first, and then SetPrevResult(false) is applied to the same info.
                VersusWeeklyRewardBoxUI.Open(versusInfo);
                versusInfo.SetPrevResult(false);
            }

            MainTopUI.RefreshMyMoney();
        }
    }

    public void OnRecv_E_VERSUS_WEEKLY_REWARD_EX(PacketRead reader)
    {
        // Reads the earned amount straight from the packet as a 64-bit value instead of parsing it
        // through GProtocol.
        long earn = reader.ReadInt64();
        // InitPrevExchange comes before the point change, the same order this file uses before
        // other money and reward updates.
        userBase.InitPrevExchange();
        userBase.Point_Change(earn);
        MainTopUI.RefreshMyMoney();
    }

    // Send R_VERSUS_RANKING_USER
    public void OnSene_R_VERSUS_RANKING_USER(Match.PlayType playType, eRankType rankType, int pageNumber)
	{
        // Casts the page number straight to eRankKind, so page 0 becomes the first enum member.
        // Only playType and rankType are sent to the server, and the kind is kept locally for the
        // answer.
        eKind = (eRankKind)pageNumber;
		GProtocol.OnSene_R_VERSUS_RANKING_USER(playType, rankType);
	}

	// Recv A_VERSUS_RANKING_USER
	private void OnRecv_A_VERSUS_RANKING_USER(PacketRead reader)
	{   Debug.LogWarning("A_VERSUS_RANKING_USER");
		UserRankList rankList = null;
		Result result = GProtocol.OnRecv_A_VERSUS_RANKING_USER(reader, out rankList);
		switch (result.server)
		{
			case SResult.OK:
                VersusHistoryBoxUI historyUI = VersusHistoryBoxUI.OpenRank(rankList,eKind);
                if (null != historyUI)
                {
                    // Wires the box callbacks back to this protocol, so switching tabs, opening
                    // history or viewing a lineup sends the next request from here.
                    historyUI.onChangeRankTab = OnSene_R_VERSUS_RANKING_USER;
                    historyUI.onClickHistory = OnSend_R_VERSUS_HISTORY;
                    historyUI.onLineupView = OnSend_R_USER_LINEUP;
                }
				break;

			default:
				break;
		}
	}

	// Send R_VERSUS_PLAYER_RECORD
	public void OnSend_R_VERSUS_PLAYER_RECORD()
	{
		GProtocol.OnSend_R_VERSUS_PLAYER_RECORD();
	}

	// Recv A_VERSUS_PLAYER_RECORD
	public static void OnRecv_A_VERSUS_PLAYER_RECORD(PacketRead reader)
	{
		if (GProtocol.OnRecv_A_VERSUS_PLAYER_RECORD(reader).isOK)
		{
			VersusScene versusScene = AppScene.scene as VersusScene;
			if (null != versusScene)
			{
				VersusMode.IRefresh rfScene = versusScene.sceneMgr.currentObject as VersusMode.IRefresh;
				if (null != rfScene) rfScene.Refresh();
			}
		}
	}

	// Recv E_VERSUS_REWARD_RESULT
	public static void OnRecv_E_VERSUS_REWARD_RESULT(PacketRead reader)
	{
		if (GProtocol.OnRecv_E_VERSUS_REWARD_RESULT(reader).isOK)
		{
			VersusScene versusScene = AppScene.scene as VersusScene;
			if (null != versusScene)
			{
				VersusMode.IRefresh rfScene = versusScene.sceneMgr.currentObject as VersusMode.IRefresh;
				if (null != rfScene) rfScene.Refresh();
			}
            MainTopUI.RefreshMyMoney();	
		}
	}

    public void OnSene_R_VERSUS_TICKET(int currentTicketCount)
    {
        GProtocol.OnSene_R_VERSUS_TICKET(currentTicketCount);
    }

	private void OnRecv_A_VERSUS_TICKET(PacketRead reader)
	{
		Result result = GProtocol.OnRecv_A_VERSUS_TICKET(reader);
		switch (result.server)
		{
			case SResult.OK:
				// modeScene is null unless the state is VersusAction or VersusSimul, so the ticket
				// display updates only in those sub-scenes.
				if (null != modeScene) modeScene.UpdateTicketInfo();
				break;

			default:
				Debug.LogErrorFormat("#Network : A_VERSUS_TICKET error({0})", result.ToString());
				break;
		}
	}

	// Send R_VERSUS_HISTORY
	public void OnSend_R_VERSUS_HISTORY(eModeType modeType)
	{
		GProtocol.OnSend_R_VERSUS_HISTORY(modeType);
	}

	// Recv A_VERSUS_HISTORY
	private void OnRecv_A_VERSUS_HISTORY(PacketRead reader)
	{
		eModeType type;
		// The handler reports which mode the history belongs to, and OpenRecord uses it.
		Result result = GProtocol.OnRecv_A_VERSUS_HISTORY(reader, out type);
		switch (result.server)
		{
			case SResult.OK:
				VersusHistoryBoxUI historyUI = VersusHistoryBoxUI.OpenRecord(type);
                // Gives the history box the same three callbacks as the ranking box, so both views
                // can lead to each other.
                historyUI.onChangeRankTab = OnSene_R_VERSUS_RANKING_USER;
                historyUI.onClickHistory = OnSend_R_VERSUS_HISTORY;
                historyUI.onLineupView = OnSend_R_USER_LINEUP;
				break;

			default:
				break;
		}
	}

    public void OnSend_R_USER_LINEUP(int userIndex, byte userDivision)
    {
        globalProtocol.OnSend_R_USER_LINEUP(userIndex, userDivision);
    }
    
    /// <summary>
    /// On failure it shows a timed message. On success it leaves the display to DataGlobalProtocol.
    /// </summary>
    public void OnRecv_A_USER_LINEUP(PacketRead reader)
    {
        bool success = globalProtocol.OnRecv_A_USER_LINEUP(reader);
        if (!success)
        {
            MessageUI.Active(912114, 1.5f, true, false, null, true);
        }
    }
	// Send R_VERSUS_JOIN
	public void OnSend_R_VERSUS_JOIN(VersusSetInfo sInfo)
	{
		GProtocol.OnSend_R_VERSUS_JOIN(sInfo);
	}

	// Recv A_VERSUS_JOIN
	private void OnRecv_A_VERSUS_JOIN(PacketRead reader)
	{
		Result result = GProtocol.OnRecv_A_VERSUS_JOIN(reader);
		// Maps each known join failure code to its own popup. OK does nothing here, because
		// matching continues through E_VERSUS_MATCHING.
		switch (result.server)
		{
			case SResult.OK:
				break;

			case SResult.VERSUS_JOIN_LESS_LEVEL:	// 참여 조건(레벨) 불충족
				MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 0, 912041);
				break;

			case SResult.VERSUS_JOIN_NO_MATCH_CARD:	// 출전 팀카드 부족
				// Passes the main scene's item-shop handler as the popup callback.
				MessageBoxUI.Open(MsgType.Ok, mainScene.OnMsgItemShop, NotiType.Notification, 912011, 912042);
				break;

			case SResult.VERSUS_JOIN_DISCONNENT_USER:// 탈주자 유저
				MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 0, 912043);
				break;

			case SResult.VERSUS_JOIN_MAX_USER:		// 접속자 몰림
				MessageUI.Active(912044, 1.0f, true);
				break;

            case SResult.VERSUS_JOIN_BAN_CATEGORY:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 0, 912113);
                break;
			default:
				// Unknown codes are formatted into a generic string together with the numeric
				// server code.
				MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, string.Format(Utility.GetString(912045), result.server));
				break;
		}

		// Closes the waiting box only when the server code is greater than zero. Codes at or below
		// zero leave it open.
		if (0 < result.server) VersusMatchWaitingBoxUI.Close();
	}

	// Send R_VERSUS_CANCEL
	public void OnSend_R_VERSUS_CANCEL()
	{
		GProtocol.OnSend_R_VERSUS_CANCEL();
	}

	// Recv A_VERSUS_CANCEL
	private void OnRecv_A_VERSUS_CANCEL(PacketRead reader)
	{
		Result result = GProtocol.OnRecv_A_VERSUS_CANCEL(reader);
		switch (result.server)
		{
			case SResult.OK:
				VersusMatchWaitingBoxUI.Close();
				break;

			case SResult.VERSUS_CANCEL_JOINED:
			// Both codes mean the cancel can no longer take effect. The waiting box closes and a
			// brief message appears instead of a modal box.
			case SResult.VERSUS_CANCEL_ALREADY_MATCHED:
				VersusMatchWaitingBoxUI.Close();
				MessageUI.Active(string.Format(Utility.GetString(912046), result.server), 1.0f, true);
				break;

			default:
				// Other errors show a modal box and leave the waiting box open.
				MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, string.Format(Utility.GetString(912046), result.server));
				break;
		}
	}

	// Recv E_VERSUS_CANCEL
	private void OnRecv_E_VERSUS_CANCEL(PacketRead reader)
	{
        Debug.LogWarning("E_VERSUS_CANCEL");
		Result result = GProtocol.OnRecv_E_VERSUS_CANCEL(reader);
		if (result.isOK)
		{
			VersusMatchWaitingBoxUI.Close();
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, string.Format(Utility.GetString(912051), result.server));
		}
	}
	
	// Recv E_VERSUS_MATCHING
	private void OnRecv_E_VERSUS_MATCHING(PacketRead reader)
	{
		int entrty = 0;
		Result result = GProtocol.OnRecv_E_VERSUS_MATCHING(reader, out entrty);
		if (result.isOK)
		{
			// An entry value of 0 enters at once, as if the user had pressed Ok. Any other value
			// asks the user first, and the same callback receives the choice.
			if (0 == entrty)
			{
				OnEnterVersus(MsgID.Ok);
			}
			else
			{
				MessageBoxUI.Open(MsgType.OkCancel, OnEnterVersus, NotiType.Notification, null, Utility.GetString(912074));
			}
		}
	}

	/// <summary>
	/// Ok points the ASERVER address at the match server from VersusManager and connects. Once the
	/// connection attempt completes, OnSend_R_USER_JOIN runs with its result. Any other choice
	/// returns to the main menu.
	/// </summary>
	private void OnEnterVersus(MsgID id)
	{
		if (MsgID.Ok == id)
		{
			//#Server Request
			NetworkManager.Inst.UpdateAddress(SERVER_TYPE.ASERVER, versusMgr.matchNetIP, versusMgr.matchNetPort);
			NetworkManager.Inst.ConnectToServerEx(OnSend_R_USER_JOIN, SERVER_TYPE.ASERVER);
			// Registers the AX handler again, so match-server replies reach this instance.
			netMgr.CallBackRecvAx(OnRecvMessageAX);
		}
		else
		{
			AppScene.Load(SceneType.MainMenuScene);
		}
	}

	// Recv E_VERSUS_MATCHSTART
	private void OnRecv_E_VERSUS_MATCHSTART(PacketRead reader)
	{
		if (GProtocol.OnRecv_E_VERSUS_MATCHSTART(reader).isOK)
		{
		}
	}

    // Send R_TEAMCARD_RECHARTER
    public void OnSend_R_TEAMCARD_RECHARTER(List<int> uIDs)
    {
        GProtocol.OnSend_R_TEAMCARD_RECHARTER(uIDs);
    }

    // Recv A_TEAMCARD_RECHARTER
    private void OnRecv_A_TEAMCARD_RECHARTER(PacketRead reader)
    {
        RecharterResultInfo resultInfo = null;
        // Parses through DataGlobalProtocol with resultInfo passed by ref.
        Result result = DataGlobalProtocol.Inst.OnRecv_A_TEAMCARD_RECHARTER(reader, ref resultInfo);
        if (result.isOK)
        {
            MainTopUI.RefreshMyMoney();
            MessageUI.Active(912054, 1.5f, true);
        }
        else
        {
            // On failure it formats the whole Result object into the message string.
            MessageUI.Active(string.Format(Utility.GetString(925253), result), 1.5f, true);
        }
    }

	// Send R_USER_JOIN
	public void OnSend_R_USER_JOIN(NetworkResult result)
	{
		if (false == result.bResult)
		{
			Debug.LogError("##Network connect failed!!");
            MessageUI.Active(912104, -1.0f, true);
            AppScene.Load(SceneType.MainMenuScene);
			return;
		}

		ServiceModule serviceMgr = ServiceModule.Inst;
		byte buildMarket = (byte)BuildConfig.buildMarket;
		// Sends the service PID, the version name and the build market narrowed to a byte.
		GProtocol.OnSend_R_USER_JOIN(serviceMgr.GetPID(), BuildConfig.VersionName, buildMarket);
	}

	// Recv A_USER_JOIN
	private void OnRecv_A_USER_JOIN(PacketRead reader)
	{
		// Closes the waiting box before looking at the result, so it closes whatever the outcome.
		VersusMatchWaitingBoxUI.Close();
		Result result = GProtocol.OnRecv_A_USER_JOIN(reader);
		switch (result.server)
		{
			case (byte)UserJoinResult.NONE:
				Debug.LogError("대전모드 입장 상태 : " + versusMgr.matchStatus.ToString());
				// Init or Buff means the match has not started yet, so the match-start sub-scene
				// is shown. Any later status means the match is already under way, so the game
				// scene loads directly.
				switch (versusMgr.matchStatus)
				{
					case Match.MatchStatus.Init:
					case Match.MatchStatus.Buff:
						sceneMgr.ChangeState(VersusSubScene.Type.MatchStart);

            			Match.TeamInfo user = versusMgr.matchDataMgr.teamMgr.homeTeam;
						Match.TeamInfo comp = versusMgr.matchDataMgr.teamMgr.awayTeam;
						if (null != user && null != comp)
						{
							if (true == user.bPlay)
							{
								for (int ii = 0; ii < user.synergyIDs.Count; ++ii)
								{
								}
							}
							else
							{
								for (int ii = 0; ii < comp.synergyIDs.Count; ++ii)
								{
								}
							}
						}
						VersusInfo info = versusMgr.GetVersusInfo(versusMgr.curModeType);
						userBase.InitPrevExchange(); // #UserInfo
		                break;

					default:
                        Debug.LogError("재접속 됨 게임시작!!");
                        AppScene.Load(SceneType.GamePlayScene, false);
			        	AppSound.StopBGMSound();
				    	MainTopUI.Active(false);
						break;
				}
				break;

			// Both reconnect results return to the mode sub-scene that matches the current mode:
			// Simulation goes to VersusSimul and every other mode to VersusAction. Other result
			// values do nothing.
			case (byte)UserJoinResult.RECONNENT_GAME:	// 게임 재접속
                MessageUI.Active(912053, 1.0f, true);
				if (eModeType.Simulation == versusMgr.curModeType)
				{
					sceneMgr.ChangeState(VersusSubScene.Type.VersusSimul);
				}
				else
				{
					sceneMgr.ChangeState(VersusSubScene.Type.VersusAction);
				}
				break;

			case (byte)UserJoinResult.RECONNENT_LOBBY:	// 로비 재접속
                MessageUI.Active(912053, 1.0f, true);
				if (eModeType.Simulation == versusMgr.curModeType)
				{
					sceneMgr.ChangeState(VersusSubScene.Type.VersusSimul);
				}
				else
				{
					sceneMgr.ChangeState(VersusSubScene.Type.VersusAction);
				}
				break;
		}
	}

	// Recv E_PLAYER_STATUS
	private void OnRecv_E_PLAYER_STATUS(PacketRead reader)
	{
		if (GProtocol.OnRecv_E_PLAYER_STATUS(reader).isOK)
		{
		}
	}

	// Send N_MATCH_STATUS
	public void OnSend_N_MATCH_STATUS(Match.MatchStatus matchStatusType)
	{
		GProtocol.OnSend_N_MATCH_STATUS(matchStatusType);
	}

	// Recv E_MATCH_STATUS
	private void OnRecv_E_MATCH_STATUS(PacketRead reader)
	{   Match.MatchStatus status = Match.MatchStatus.Init;
		// Only the Ready status acts. It loads the game scene, stops the background music and
		// hides the top and bottom menus.
		if (GProtocol.OnRecv_E_MATCH_STATUS(reader, out status).isOK)
		{
			switch (status)
			{
				case Match.MatchStatus.Ready:
                    Debug.LogError("게임시작!!");
                    AppScene.Load(SceneType.GamePlayScene, false);
				    AppSound.StopBGMSound();
				    MainTopUI.Active(false);
					MainBottomUI.InActive();
					break;
			}
		}
	}

	// Send N_MATCH_BUFFITEM
	public bool OnSend_N_MATCH_BUFFITEM()
	{
		// Returns whether GProtocol reported the send as OK.
		if (GProtocol.OnSend_N_MATCH_BUFFITEM().isOK)
		{
			return true;
		}
		return false;
	}
	
	
	// Recv E_MATCH_LATENCY
	private void OnRecv_E_MATCH_LATENCY(PacketRead reader)
	{
		uint requestedTime = 0;
		// Sends the received requested time straight back to the server, and the second output is
		// discarded.
		if (GProtocol.OnRecv_E_MATCH_LATENCY(reader, out requestedTime, out _).isOK)
		{
			GProtocol.OnSend_N_MATCH_LATENCY(requestedTime);
		}
	}
	
	// Send N_MATCH_LATENCY
	private void OnSend_N_MATCH_LATENCY(uint uTime)
	{
		GProtocol.OnSend_N_MATCH_LATENCY(uTime);
	}

	// Recv E_MATCH_GAME_RESULT
	private void OnRecv_E_MATCH_GAME_RESULT(PacketRead reader)
	{
        // A fresh result object is created and filled by ref during parsing.
        VersusMatchResult resultInfo = new VersusMatchResult();
        if (GProtocol.OnRecv_E_MATCH_GAME_RESULT(reader, ref resultInfo).isOK)
		{
            userBase.InitPrevExchange(); // #UserInfo
			GameReward rewardInfo = resultInfo.rewardInfo;
			if (null != rewardInfo)
			{ 					
			    ItemTBLData pickItemInfo = Utility.GetItemData(rewardInfo.pickItem.itemID);
				if (null != pickItemInfo && pickItemInfo.effectCategory == ITEM_EFFECT_CATEGORY.PlayerPiece)
				{
				    PlayerData pdata = PlayerTBL.GetData(rewardInfo.pickItem.itemCount);
					if (null != pdata)
					{
    		            userBase.InitPrevExchange();         // #UserInfo
					}
				}
			}
			// A Friendly mode leads to the friendship result sub-scene. Every other mode goes to
			// the match result sub-scene.
			if (eModeType.Friendly == resultInfo.vsInfo.modeType)
                sceneMgr.ChangeState(VersusSubScene.Type.FriendShipResult, false);
			else sceneMgr.ChangeState(VersusSubScene.Type.MatchResult, false);
		}
	}

	// N_EXERCISE_PLAYER_INFO
	public void OnSend_N_EXERCISE_PLAYER_INFO(byte btRosterNum, int btPitcherIndex)
	{
		GProtocol.OnSend_N_EXERCISE_PLAYER_INFO(btRosterNum, btPitcherIndex);
	}

	// E_EXERCISE_PLAYER_INFO
	private void OnRecv_E_EXERCISE_PLAYER_INFO(PacketRead reader)
	{
		Result result = GProtocol.OnRecv_E_EXERCISE_PLAYER_INFO(reader);
		if (result.isOK)
		{
			// friendMatchScene is non-null only in the FriendShipMain state, so exercise updates
			// refresh it only there.
			if (null != friendMatchScene) friendMatchScene.Refresh();
		}
	}

	// N_EXERCISE_READY
	public void OnSend_N_EXERCISE_READY(byte btReady)
	{
		GProtocol.OnSend_N_EXERCISE_READY(btReady);
	}

	// E_EXERCISE_READY
	private void OnRecv_E_EXERCISE_READY(PacketRead reader)
	{
		Result result = GProtocol.OnRecv_E_EXERCISE_READY(reader, out _);
		if (result.isOK)
		{
			if (null != friendMatchScene) friendMatchScene.Refresh();
		}
	}

	// N_EXERCISE_START
	public void OnSend_N_EXERCISE_START()
	{
		GProtocol.OnSend_N_EXERCISE_START();
	}

	// E_EXERCISE_START
	private void OnRecv_E_EXERCISE_START(PacketRead reader)
	{
		Result result = GProtocol.OnRecv_E_EXERCISE_START(reader);
		if (result.isOK)
		{
		}
	}

	// N_EXERCISE_MATCH_INFO
	public void OnSend_N_EXERCISE_MATCH_INFO(int nStadiumID, byte btVersusType, byte btActionType, byte btMatchInning)
	{
		GProtocol.OnSend_N_EXERCISE_MATCH_INFO(nStadiumID, btVersusType, btActionType, btMatchInning);
	}

	// E_EXERCISE_MATCH_INFO
	public void OnRecv_E_EXERCISE_MATCH_INFO(PacketRead reader)
	{
		Result result = GProtocol.OnRecv_E_EXERCISE_MATCH_INFO(reader);
		if (result.isOK)
		{
			if (null != friendMatchScene) friendMatchScene.Refresh();
		}
	}

	// R_EXERCISE_PLAYER_EXIT
	public void OnSend_R_EXERCISE_PLAYER_EXIT()
	{
		GProtocol.OnSend_R_EXERCISE_PLAYER_EXIT();
	}

	// A_EXERCISE_PLAYER_EXIT
	private void OnRecv_A_EXERCISE_PLAYER_EXIT(PacketRead reader)
	{
		// The answer to our own exit request. It resets the versus status to None and calls OnExit
		// on the friend scene when that scene is current.
		GProtocol.OnRecv_A_EXERCISE_PLAYER_EXIT(reader);
		VersusManager.Inst.OnStatus(eStatus.None);
		if(friendMatchScene != null)
			friendMatchScene.OnExit();
	}

	// E_EXERCISE_PLAYER_EXIT
	private void OnRecv_E_EXERCISE_PLAYER_EXIT(PacketRead reader)
	{
        // The pushed exit event. It also resets the status, but calls outPlayer instead of OnExit.
        GProtocol.OnRecv_E_EXERCISE_PLAYER_EXIT(reader);
		VersusManager.Inst.OnStatus(eStatus.None);
		if (friendMatchScene != null) friendMatchScene.outPlayer();
	}

    public void OnSend_R_FRIEND_REQUEST(string friendName)
    {
        GProtocol.OnSend_R_FRIEND_REQUEST(friendName);
    }
}
