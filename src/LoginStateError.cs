/*
 * Shows the error box for the login sequence, chosen by the state recorded as previous.
 * ServerConnect, GameServerLogin or None get an Ok and Cancel box whose callback reloads the login
 * scene through ReloadScene. Any other previous state gets an alert whose callback force-quits the
 * app.
 */
using UnityEngine;
using Lorrotix.Platform;

/// <summary>
/// 로그인 상태인 Error 단계.
/// </summary>
public class LoginStateError : LoginState
{
	//-------------------------------------------------
	// 생성자
	//-------------------------------------------------
	public LoginStateError(TStateManager<LoginSceneSeq> stateManager, LoginScene sceneManager) : base(stateManager, sceneManager)
    {
	}

	//-------------------------------------------------
	/// <summary>
	/// 상태 진입 메서드.
	/// </summary>
	public override void Enter()
    {
        base.Enter();

        GPSDK.PushLog(">>> LoginSeqError :: Enter >>> Error - LoginSceneSeq : " + stateMgr.previousState);

        switch (stateMgr.previousState)
        {
            case LoginSceneSeq.ServerConnect:
            case LoginSceneSeq.GameServerLogin:
            case LoginSceneSeq.None:
                MessageBoxUI.Open(MsgType.OkCancel, ReloadScene, NotiType.Question, 900959, 999015);
                break;
            default:
                string msg = string.Format(Manage.Utility.GetString(999024), "Login Sequence Error : " + stateMgr.previousState);
                // The previous state's name is put into the formatted text, so the box shows which
                // step of the sequence failed.
                MessageBoxUI.Open(MsgType.Ok, AppMaster.OnForceQuit, NotiType.Alert, Manage.Utility.GetString(900958), msg);

                break;
		}
	}

    public void ReloadScene(MsgID id)
    {
        // The button id is ignored, so whichever id the box passes, the login scene is loaded
        // again.
        AppScene.Load(SceneType.LoginScene);
    }
}
