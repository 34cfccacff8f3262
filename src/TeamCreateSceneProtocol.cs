/*
 * Handles the network side of team creation. Initialize calls OnLogin(false) and
 * OnLoadDataCount(0), then routes every received packet to OnRecvMessage. Destroy hands receiving
 * back to the global handler. Name-check and team-create answers are handled here, and everything
 * else goes to the global handler. Game, card and item load messages also move on to the main menu
 * once login is flagged.
 */
using UnityEngine;

public class TeamCreateSceneProtocol : IProtocol {
	#region Properties
	TeamCreateSceneUI sceneUI { get { return this.scene.sceneUI; } }
	TeamCreateSceneManager sceneMgr { get { return this.scene.sceneMgr; } }

	TeamCreateScene scene { get; set; }
	DataGlobalProtocol globalProtocol { get { return Singleton<DataGlobalProtocol>.Inst; } }
	NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }


	#endregion

	#region Initaizlize Functions

	public bool Initialize(IScene obj) {
		this.scene = obj as TeamCreateScene;
		if (null == this.scene) {
			Debug.LogError("[PROTOCOL] teamcreate scene object failed!");
			return false;
		}

		Net.GServer.OnLogin(false);
		Net.GServer.OnLoadDataCount(0);

		netMgr.CallBackRecv(OnRecvMessage);
		return true;
	}

	public void Destroy() {
		this.scene = null;
		netMgr.CallBackRecv(GlobalProtocol.OnRecvMessage);
	}

	public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader) {
		switch (pType) {
		case PROTOCOL_TYPE.A_TEAMNAME_CHECK:
			OnRecv_A_TEAMNAME_CHECK(reader);
			break;
		case PROTOCOL_TYPE.A_TEAM_CREATE:
			OnRecv_A_TEAM_CREATE(reader);
			break;
		case PROTOCOL_TYPE.E_LOAD_GAMEINFO:
		case PROTOCOL_TYPE.E_LOAD_CARDINFO:
		case PROTOCOL_TYPE.E_LOAD_ITEMINFO:
			GlobalProtocol.OnRecvMessage(pType, reader);

			// Once the server has marked the login complete, the exchange data is prepared and the
			// main menu is loaded.
			if (Net.GServer.isLogin) {
				Singleton<UserBase>.Inst.InitPrevExchange();
				AppScene.Load(SceneType.MainMenuScene, false);
			}

			break;
		default:
			GlobalProtocol.OnRecvMessage(pType, reader);
			break;
		}
	}
	#endregion

	public int OnSend_R_TEAM_CREATE2(string teamName, int teamNo, int nationNo, int BatterUID, int PitcherUID, int tutorial) {
		// Returns 1 without sending when the create request cannot be locked, 0 when the packet
		// was sent, and -1 when sending failed.
		if (!Packet.Lock(PROTOCOL_TYPE.R_TEAM_CREATE)) {
			return 1;
		}

		WaitingUI.Active(true);
		PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_TEAM_CREATE2, PACKET_ENCRYPT_TYPE.pET_AES);
		writer.Serialize(teamName);
		// Team, nation and tutorial go out as single bytes, so only their low 8 bits are sent; for
		// example, team 300 would be sent as 44.
		writer.Serialize((byte)teamNo);
		writer.Serialize((byte)nationNo);
		writer.Serialize(BatterUID);
		writer.Serialize(PitcherUID);
		writer.Serialize((byte)tutorial);		

		return writer.SendPacketEx() ? 0 : -1;
	}

	void OnRecv_A_TEAM_CREATE(PacketRead reader) {
		Net.Result data = Net.GProtocol.OnRecv_A_TEAM_CREATE(reader);
		switch (data.server) {
		// Only results 1 and 2 show an alert here; the other codes produce no message from this
		// handler.
		case 0:
			break;
		case 1:
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 900088, 920005);
			break;
		case 2:
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 900088, 920006);
			break;
		case 3:
			break;
		case 4:
			break;
		case 100:
			break;
		}
	}

	public void OnSend_R_TEAMNAME_CHECK(string teamName) {
		Net.GProtocol.OnSend_R_TEAMNAME_CHECK(teamName);
	}

	void OnRecv_A_TEAMNAME_CHECK(PacketRead reader) {
		Net.Result data = Net.GProtocol.OnRecv_A_TEAMNAME_CHECK(reader);
		if (data.isOK) {
			TeamNameSelectScene mode = sceneMgr.currentObject as TeamNameSelectScene;

			if (mode != null) {
				mode.OnNext();
			}
		}

		int msgno = 0;
		switch (data.server) {
		case 0:
		case 1:
		case 2:
		case 3:
			// Results 0 to 3 map to consecutive messages, so result 2 gives 920017; any other
			// result gives 920019. Only result 0 counts as success for the panel.
			msgno = 920015 + data.server;
			break;
		default:
			msgno = 920019;
			break;
		}

		((TeamNameSelectScene)scene.sceneMgr.Find(TeamCreateSubScene.Type.TeamName)).ReciveNameCheck(msgno, data.server == 0 ? true : false);
	}
}
