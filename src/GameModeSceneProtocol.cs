/*
 * Routes network messages for the game-mode scene. Initialize binds to a GameModeScene and
 * installs OnRecvMessage as the receive callback; that callback handles only the lobby-info reply
 * and forwards everything else to GlobalProtocol. Destroy reinstalls GlobalProtocol's handler.
 */
using UnityEngine;

using Net;

//==============================================================================

public class GameModeSceneProtocol : IProtocol
{
	GameModeScene scene { get; set; }
	NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }
	public bool Initialize(IScene obj) { scene = obj as GameModeScene;
		// Any argument that is not a GameModeScene logs an error and returns false without
		// installing the callback.
		if (null == scene) { Debug.LogError("[PROTOCOL] game mode scene object failed!"); return false; }
		netMgr.CallBackRecv(OnRecvMessage);
		return true;
	}
	public void Destroy() { scene = null;
		netMgr.CallBackRecv(GlobalProtocol.OnRecvMessage);
	}
	public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader) {
		switch (pType) {
		case PROTOCOL_TYPE.A_GAMEMODE_LOBBY_INFO:	OnRecv_A_GAMEMODE_LOBBY_INFO(reader);	break;
		default: GlobalProtocol.OnRecvMessage(pType, reader); break;
		}
	}

	#region 로비
	public void OnSend_R_GAMEMODE_LOBBY_INFO( byte isExistSeasonData )	{ GProtocol.OnSend_R_GAMEMODE_LOBBY_INFO(isExistSeasonData); }
	#endregion

	#region 로비
	void OnRecv_A_GAMEMODE_LOBBY_INFO(PacketRead reader)
	{
		GameModeLobbyInfo info = new GameModeLobbyInfo();
		// The scene is updated only when parsing reports isOK; otherwise the reply is dropped.
		if (GProtocol.OnRecv_A_GAMEMODE_LOBBY_INFO(reader, ref info).isOK)
			scene.ApplyLobby(info);
	}
	#endregion
}
