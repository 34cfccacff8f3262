/*
 * Handles the platform login step of the login state machine. Enter points every GPListener
 * callback at a handler here and only then calls GPSDK.Login, so the handlers are in place before
 * results arrive. A successful login moves to PatchResources in patch mode, or straight to
 * PatchComplete otherwise. A failed login brings back the channel selection so the user can retry.
 * Logout and billing results are also answered here, with message boxes and, for a completed
 * purchase, a cash update.
 */
using UnityEngine;
using Lorrotix.Platform;

/// <summary>
/// Authentication (login)
/// </summary>
public class Authentication : LoginState
{
    public Authentication(TStateManager<LoginSceneSeq> stateManager, LoginScene sceneManager) : base(stateManager, sceneManager) { }

    public override void Enter()
    {
        base.Enter();

        // Each listener field is assigned, not added to, so entering this state again replaces any
        // handler set earlier and only these methods receive the results.
        Lorrotix.Platform.GPListener.onFinishedLogin = finishedLogin;
        Lorrotix.Platform.GPListener.onFailedLogin = failedLogin;

        Lorrotix.Platform.GPListener.onFinishedLogout = finishedLogout;
        Lorrotix.Platform.GPListener.onFailedLogout = failedLogout;

        Lorrotix.Platform.GPListener.onFinishedGetAccountLinkStatus = finishedGetAccountLinkStatus;

        Lorrotix.Platform.GPListener.onFinishedLoginForLink = finishedLoginForLink;

        Lorrotix.Platform.GPListener.onFinishedBilling = finishedBilling;

        Lorrotix.Platform.GPListener.onTerminateApp = terminateApp;

        // The result is kept in platformType; -1 is the only value acted on here, and it refreshes
        // the channel selection UI.
        platformType = GPSDK.Login(10000);
         
        if (platformType == -1)
        {
            sceneUI.UpdateSelectChannel();
        }

        GPSDK.PushLog("[Authentication] Enter - platformType : " + platformType);
    }

    private void terminateApp()
    {
        GPSDK.PushLog("[Authentication] terminateApp");
    }

    private void finishedLogin()
	{
        // Channel selection is hidden here and shown again by failedLogin, so the two handlers
        // toggle it around each attempt.
        UIUtil.SetActive(sceneUI.uiSelectChannel, false);

        GPSDK.PushLog("[Authentication] FinishedLogin");

        // Link status is requested without waiting; its completion only logs, so the state change
        // below never depends on it.
        GPSDK.GetAccountLinkStatus();

        if (Config.isPatchMode)
        {
            ChangeState(LoginSceneSeq.PatchResources, false);
        }
        else
        {
            ChangeState(LoginSceneSeq.PatchComplete, false);
        }
    }

    private void finishedLoginForLink()
    {
        GPSDK.PushLog("finishedLoginForLink");

        GPSDK.GetAccountLinkStatus();
    }

    private void failedLogin(string code)
    {
        GPSDK.PushLog("[Authentication] FailedLogin - code : " + code);

        sceneUI.UpdateStateMsg(string.Empty);

        // Code "100" gets a blocked-account message and every other code a generic failure
        // message, both with the code appended.
        if (code.Equals("100"))
        {
            MessageLogoBoxUI.Open(
                (id) =>
                {
                    return;
                },
                0,
                "로그인 실패",
                "해당 계정은 접속이 차단된 유저입니다. 다른 계정으로 로그인 하시기 바랍니다.(Code : " + code + ")",
                "확인");
        }
        else
        {
            MessageLogoBoxUI.Open(null, 0, "로그인 실패", "로그인을 실패하였습니다.(Code : " + code + ")", "확인");
        }

        UIUtil.SetActive(sceneUI.uiSelectChannel, true);
    }

    private void finishedLogout()
    {
        GPSDK.PushLog("[Authentication] finishedLogout");

        MessageLogoBoxUI.Open(
            (id) =>
            {
                // Only the confirm button restarts: the login scene is reloaded and the state
                // machine goes back to CDNCheck, so the check, login and patch sequence runs
                // again.
                AppScene.Load(SceneType.LoginScene, true);
                ChangeState(LoginSceneSeq.CDNCheck, true);
            },
            0,
            "로그 아웃 성공",
            "로그 아웃을 성공하였습니다. 확인을 누르시면 초기 화면으로 이동합니다.",
            "확인");
    }

    private void failedLogout()
    {
        GPSDK.PushLog("[Authentication] failedLogout");

        MessageLogoBoxUI.Open(
            (id) =>
            {
                return;
            },
            0,
            "경고",
            "로그 아웃 실패",
            "확인");
    }

    private void finishedGetAccountLinkStatus()
    {
        GPSDK.PushLog("[Authentication] finishedGetAccountLinkStatus");
    }

    private void finishedBilling( string state )
    {
        GPSDK.PushLog("[Authentication] finishedBilling");

        WaitingUI.Active(false);

        // State "0" means a completed purchase; any other string is shown as the failure code.
        if (state == "0")
        {
            Singleton<UserBase>.Inst.InitPrevExchange();

            // The amount added is fixed at 60, the same figure the success message names, and the
            // top bar is refreshed so the new balance shows at once.
            Singleton<UserBase>.Inst.Cash_Add(60);
            MainTopUI.RefreshMyMoney();

            MessageLogoBoxUI.Open(
                (id) =>
                {

                },
                0,
                "결제 완료",
                "60 다이아 구매를 성공하였습니다.",
                "확인");
        }
        else
        {
            MessageLogoBoxUI.Open(
                (id) =>
                {

                },
                0,
                "결제 실패",
                string.Format("60 다이아 구매를 실패하였습니다. (Code : " + state + ")"),
                "확인");
        }
    }
}
