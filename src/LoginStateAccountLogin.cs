/*
 * Sends the account login request on entry, then on each Execute checks Net.GServer.isLogin and
 * shows the enter-game panel once it is set. The login reply itself is handled in
 * LoginSceneProtocol; this state only watches the flag.
 */
using Lorrotix.Platform;
using Manage;

/// <summary>
/// 로그인 상태인 AccountLogin 단계.
/// </summary>
public class LoginStateAccountLogin : LoginState
{
    private bool bFirstExecute;

	//-------------------------------------------------
	// 생성자
	//-------------------------------------------------
	public LoginStateAccountLogin(TStateManager<LoginSceneSeq> stateManager, LoginScene sceneManager) 
        : base(stateManager, sceneManager)
    {
	}

	//-------------------------------------------------
	/// <summary>
	/// 상태 진입 메서드
	/// </summary>
	public override void Enter()
    {
        GPSDK.PushLog("[LoginStateAccountLogin] Enter");
        base.Enter();

		sceneUI.UpdateStateMsg(Utility.GetString(999032));
        protocol.OnSend_R_GAMEACCOUNT_LOGIN();
    }

	//-------------------------------------------------
	/// <summary>
	/// 상태 실행 중 수행할 메서드
	/// </summary>
	public override void Execute()
    {
        base.Execute();

        // bFirstExecute is never reset in this class, so the panel switch happens at most once per
        // instance, even if the state is entered again.
        if(Net.GServer.isLogin && !bFirstExecute)
        {
            bFirstExecute = true;
            sceneUI.UpdateEnterGame();
        }
    }
}
