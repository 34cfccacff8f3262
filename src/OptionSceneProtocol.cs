/*
 * Handles network messages while the option scene is active. Initialize registers OnRecvMessage,
 * and Destroy restores GlobalProtocol's handler, caching that delegate in the static hh on first
 * use. Only the tutorial user-info reply is handled here; every other packet goes to
 * GlobalProtocol.
 */
using UnityEngine;

public class OptionSceneProtocol : IProtocol
{
	private static NetworkCallBack.OnRecvMessage hh;

	private OptionScene scene
	{
		get;
		set;
	}

	private NetworkManager netMgr
	{
		get
		{
			return Singleton<NetworkManager>.Inst;
		}
	}

	private UserBase userBase
	{
		get
		{
			return Singleton<UserBase>.Inst;
		}
	}

	public bool Initialize(IScene obj)
	{
		this.scene = (obj as OptionScene);
		if (null == this.scene)
		{
			Debug.LogError("[PROTOCOL] OptionScene object failed!");
			return false;
		}
		this.netMgr.CallBackRecv(new NetworkCallBack.OnRecvMessage(this.OnRecvMessage));
		return true;
	}

	public void Destroy()
	{
		this.scene = null;
		this.netMgr.CallBackRecv(OptionSceneProtocol.hh ?? (OptionSceneProtocol.hh = new NetworkCallBack.OnRecvMessage(GlobalProtocol.OnRecvMessage)));
	}

	public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
	{
		switch (pType)
		{
		case PROTOCOL_TYPE.A_TUTORIAL_USER_INFO:
			this.OnRecv_A_TUTORIAL_USER_INFO(reader);
			break;
		default:
			GlobalProtocol.OnRecvMessage(pType, reader);
			break;
		}
	}

	public void OnSend_R_TUTORIAL_USER_INFO()
	{
		Net.GProtocol.OnSend_R_TUTORIAL_USER_INFO();
	}

	private void OnRecv_A_TUTORIAL_USER_INFO(PacketRead reader)
	{
		Net.GProtocol.OnRecv_A_TUTORIAL_USER_INFO(reader);
		// The global handler reads the packet first, and then the scene is refreshed. scene must
		// still be set at that point, which means Destroy has not yet been called.
		this.scene.Refresh();
	}

	public void OnSend_N_UPDATE_USER_PUSH_OPTION()
	{
		// IsPushGame is sent as a byte, while IsPushNight is passed unchanged.
		Net.GProtocol.OnSend_N_UPDATE_USER_PUSH_OPTION((byte)GameSetting.IsPushGame, GameSetting.IsPushNight);
	}
}
