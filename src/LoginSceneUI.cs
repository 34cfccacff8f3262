/*
 * Drives the login scene's panels and the buttons on them. The public Update methods map a login
 * step to an eLoginUI value, and UpdateUI hides the current panel and shows the one FindNextUI
 * picks. Each OnClick_ login handler hides the channel chooser and starts GPSDK.Login with a
 * platform code, storing that code in LoginState.platformType; the guest handler does so only
 * after its warning box calls back. Init must run first to reset both progress bars and mark the
 * state panel as current.
 */
using UnityEngine;
using Lorrotix.Platform;

/// <summary>
/// Login scene의 UI 처리.
/// </summary>
public class LoginSceneUI : UIBase
{
    /// <summary>
    /// Each value selects one panel in FindNextUI; None has no panel and is the default of
    /// eCurrent.
    /// </summary>
    private enum eLoginUI
    {
        eLoginState_None,
        eLoginState_StateText,
        eLoginState_Patch,
        eLoginState_Load,
        eLoginState_SelectChannel,
        eLoginState_EnterGame,
    }
    /// <summary>
    /// Starts as eLoginState_None, so the first Update call always switches panels.
    /// </summary>
    private eLoginUI eCurrent;

    //>> UIs
    private GameObject uiCurrent;
    private GameObject uiPrev;

    public GameObject uiPatch;
    public UIProgressBar uiProgressBar;
    public UILabel label_Percent;
    public UILabel label_DownLoad;

    public GameObject uiLoad;
    public UIProgressBar uiProgressBarLoad;
    public UILabel label_PercentLoad;
    public UILabel label_Loading;

    public GameObject uiEnterGame;
    public GameObject uiSelectChannel;
    public UILabel label_SelectChannel;
    public GameObject uiState;
    public UILabel label_StateMsg;
    public UILabel labelGuideMessage;
    public GameObject goGooglePlayButton;

    public EventDelegate.Callback onEnterGame { get; set; }
    public EventDelegate.Callback onFaceBook { get; set; }
    public EventDelegate.Callback onGuest { get; set; }
    public EventDelegate.Callback onGooglePlus { get; set; }
    public EventDelegate.Callback onGooglePlay { get; set; }

    public override void Init()
    {
        base.Init();

        uiProgressBar.value = 0f;
        uiProgressBarLoad.value = 0f;

        uiPrev = null;
        // uiCurrent starts as the state panel while eCurrent is still None, so the first
        // UpdateStateMsg hides uiState and then shows it again.
        uiCurrent = uiState;

        UIUtil.SetLabel(label_SelectChannel, 999046);
        // The channel chooser stays hidden until UpdateSelectChannel switches to it.
        UIUtil.SetActive(uiSelectChannel, false);
    }

    public override bool Shuts()
    {
        return base.Shuts();
    }

    public override void Clear()
    {
        base.Clear();
    }

    private void UpdateUI(eLoginUI eUI)
    {
        // A repeated request for the step already shown returns here, so a stream of UpdatePatch
        // calls switches panels only on the first one.
        if (eCurrent == eUI) return;
        eCurrent = eUI;

        UIUtil.SetActive(uiCurrent, false);
        uiPrev = uiCurrent;
        uiCurrent = FindNextUI(eUI);
        UIUtil.SetActive(uiCurrent, true);
    }

    private GameObject FindNextUI(eLoginUI eUI)
    {
        switch (eUI)
        {
            case eLoginUI.eLoginState_StateText:
                return uiState;
            case eLoginUI.eLoginState_Patch:
                return uiPatch;
            case eLoginUI.eLoginState_Load:
                return uiLoad;
            case eLoginUI.eLoginState_SelectChannel:
                return uiSelectChannel;
            case eLoginUI.eLoginState_EnterGame:
                return uiEnterGame;
        }
        return null;
    }

    #region UI Update
    public void UpdateStateMsg(string msg)
    {
        GPSDK.PushLog("[UpdateStateMsg] msg : " + msg);
        UpdateUI(eLoginUI.eLoginState_StateText);
        UIUtil.SetLabel(label_StateMsg, msg);
    }

    public void UpdatePatch(float percent)
    {
        // Values above 100 are dropped while lower ones, negatives included, pass through; for
        // 42.7 the bar gets 0.427 and the label reads 42%, since the int cast truncates.
        if (percent > 100f) return;

        UpdateUI(eLoginUI.eLoginState_Patch);
        uiProgressBar.value = percent / 100f;
        UIUtil.SetLabel(label_Percent, string.Format("{0}%", ((int)percent).ToString()));
    }

    public void UpdateLoad(float percent)
    {
        // Same range rule and scaling as UpdatePatch, applied to the load panel's bar and label.
        if (percent > 100f) return;

        UpdateUI(eLoginUI.eLoginState_Load);
        uiProgressBarLoad.value = percent / 100f;
        UIUtil.SetLabel(label_PercentLoad, string.Format("{0}%", ((int)percent).ToString()));
    }

    public void UpdateSelectChannel()
    {
        UpdateUI(eLoginUI.eLoginState_SelectChannel);
    }

    public void UpdateEnterGame()
    {
        UpdateUI(eLoginUI.eLoginState_EnterGame);
    }
    #endregion


    #region Click Callback
    public void OnClick_Guest()
    {
        UIUtil.SetActive(uiSelectChannel, false);

        // The guest login waits for the warning box: the lambda ignores the button id and only
        // then starts GPSDK.Login with code 1000, so the log line below runs first.
        MessageLogoBoxUI.Open((id) => {
            UpdateStateMsg(Manage.Utility.GetString(999032));
            GPSDK.Login(1000);
            LoginState.platformType = 1000;
        }, 0, "경고", "게스트 인증으로 플레이 하시면 \n구매기록을 포함한 모든 플레이 정보가 유실 될 수 있습니다. \n게임 내 설정에서 계정연동을 하여 사용해 주세요.", "확인");

        GPSDK.PushLog("Click on guest.");
    }

    public void OnClick_ConnectFaceBook()
    {
        UIUtil.SetActive(uiSelectChannel, false);

        // The optional hook runs before the status text and the SDK login, the same order the
        // other platform buttons follow.
        if (onFaceBook != null)
            onFaceBook();

        UpdateStateMsg(Manage.Utility.GetString(999032));
        GPSDK.Login(0);
        // The code given to GPSDK.Login is kept in the static LoginState.platformType, shared by
        // all login states.
        LoginState.platformType = 0;

        GPSDK.PushLog("Click on facebook.");
    }

    public void OnClick_GooglePlus()
    {
        UIUtil.SetActive(uiSelectChannel, false);

        if (onGooglePlus != null)
            onGooglePlus();

        UpdateStateMsg(Manage.Utility.GetString(999032));
        GPSDK.Login(1);
        LoginState.platformType = 1;

        GPSDK.PushLog("Click on google plus.");
    }

    public void OnClick_GooglePlay()
    {
        UIUtil.SetActive(uiSelectChannel, false);

        if (onGooglePlay != null)
            onGooglePlay();

        UpdateStateMsg(Manage.Utility.GetString(999032));
        GPSDK.Login(1001);
        LoginState.platformType = 1001;

        GPSDK.PushLog("Click on google play.");
    }

    public void OnClick_EnterGame()
    {
        AppSound.PlayUISound(UIEffectSound.GameStart);
        // Entering the game is left to the onEnterGame hook; with none set, the click only plays
        // the sound and logs.
        if (onEnterGame != null)
            onEnterGame();

        GPSDK.PushLog("Enter the game now.");
    }

    public void OnClick_Logviewer()
    {
        GPSDK.ShowLogViewer();
        GPSDK.PushLog("Click to show logviewer.");
    }
    #endregion
}
