/*
 * Connects to the game server on entry and moves the sequence on when the connection result comes
 * back. The receive callback is pointed at the scene's LoginSceneProtocol right after the connect
 * starts, so game server replies go to that dispatcher. Success leads to GameServerLogin, and
 * failure forces the Error state.
 */
using UnityEngine;
using Lorrotix.Platform;
using Manage;

/// <summary>
/// 로그인 상태인 Server connect 단계.
/// </summary>
public class LoginStateServerConnect : LoginState
{
	//-------------------------------------------------
	// 생성자
	//-------------------------------------------------
	public LoginStateServerConnect(TStateManager<LoginSceneSeq> stateManager, LoginScene sceneManager) : base(stateManager, sceneManager)
    {
	}

	//-------------------------------------------------
	/// <summary>
	/// 상태 진입 메서드
	/// </summary>
	public override void Enter()
    {
        base.Enter();

		sceneUI.UpdateStateMsg(Utility.GetString(999030));
        ConnectServer();
	}

    public void ConnectServer()
    {
        // The connect reports back through OnConnectResult instead of returning a result here.
        Singleton<NetworkManager>.Inst.ConnectToServerEx(OnConnectResult, SERVER_TYPE.GSERVER);
        Singleton<NetworkManager>.Inst.CallBackRecv(protocol.OnRecvMessage);
    }

	/// <summary>
	/// Server에 연결 시도 결과
	/// </summary>
	public void OnConnectResult(NetworkResult result)
    {
        if (result.bResult)
        {
            Debug.LogWarning("##Network connect success!!");
			sceneUI.UpdateStateMsg(Utility.GetString(999031));
            // The status text is set before the state change, so the next state starts with the
            // connected message showing.
            ChangeState(LoginSceneSeq.GameServerLogin);
        }
        else
        {
            GPSDK.PushLog("##Network connect failed!!");
			ChangeState(LoginSceneSeq.Error, true);
        }
    }
}
