/*
 * Drives the common options panel. Init fills the labels, buttons and toggles from GameSetting,
 * the GPSDK user, Config and a bundled version text. The public On... handlers write changes back
 * through GameSetting.UpdateSetting or hand off to ServiceModule and GPSDK. SetString holds the
 * label text and is rerun by Refresh, while SetButtonActive decides which buttons each
 * Config.project shows. Language choice runs through LanguageGroup: OnLanguage opens it, and
 * OnLanguageChange stores the pick, calls LanguageChangeAction and closes it. The push toggles
 * mirror the GameSetting push flags, and the night flag is also sent to the server through the
 * option scene's protocol.
 */
using UnityEngine;



public class OptionCommonUI : UIBase
{
    [SerializeField]
    UILabel[] label;

    [SerializeField]
    UILabel label_version;
    [SerializeField]
    UILabel label_LoginReward;

    [SerializeField]
    GameObject button_Coupon;

    [SerializeField]
    UIToggleEx Toggle_Notify;
    [SerializeField]
    UIToggleEx Toggle_All;

    [SerializeField]
    UIButton Btn_Game;

    [SerializeField]
    UIToggleEx Toggle_NightNotify;

    [SerializeField]
    UIToggleEx[] Toggle_Language;
    [SerializeField]        UIButton Btn_Language;
    [SerializeField]        UIButton Btn_privacy;

    [SerializeField]
    GameObject LanguageGroup;

    [SerializeField]
    GameObject FirstLogin;

    [SerializeField]
    GameObject PrivacyPolicy;

    [SerializeField]
    GameObject hivegroup;

    [SerializeField]
    UIToggle toggle_facebook;
    [SerializeField]
    UIToggle toggle_google;
    [SerializeField]
    UILabel label_facebook;
    [SerializeField]
    UILabel label_google;

    /// <summary>
    /// OnLanguageChange calls this after GameSetting.Language holds the new value but before
    /// UpdateSetting saves it; when it is null, the call is skipped.
    /// </summary>
    public System.Action LanguageChangeAction;

    private ModifiedPush modifiedPushType = ModifiedPush.None;
    [SerializeField]
    UILabel labelFacebookStatus;
    [SerializeField]
    UILabel labelGooglePlusStatus;
    [SerializeField]
    UILabel labelGooglePlayStatus;
    [SerializeField]
    GameObject goGooglePlayIcon;
    [SerializeField]
    GameObject buttonLogout;

    /// <summary>
    /// Static, so every instance shares it, and it is built once from GameSetting.IsPushGame.
    /// </summary>
    public static Bit32Flag gamePushFlag = new Bit32Flag(GameSetting.IsPushGame);

    private bool isAllPush = false;

    private enum ModifiedPush
    {
        None = 0,
        All = 23,
        Notify = 25,
        Game = 24,
        Night = 26
    }

    public override void Init()
    {
        // Only the APP_MARKET_ONESTORE platform type opens the warning box on entry. Both branches
        // set the logout button explicitly, so its state follows the current platform type
        // whichever way it was left.
        if (LoginState.platformType == Service.APP_MARKET_INFO.APP_MARKET_ONESTORE)
        {
            MessageLogoBoxUI.Open(null, 0, "경고", "게스트 로그인 상태입니다. 계정 연동을 해 주세요.\\n게스트로 플레이 하시면 구매 기록을 포함한\\n모든 플레이 정보가 유실될 수 있습니다.\\n계정 연동을 꼭 해 주세요.", "확인", null);

            // guests account can't logout
            if (buttonLogout)
            {
                buttonLogout.SetActive(false);
            }
        }
        else
        {
            if (buttonLogout)
            {
                buttonLogout.SetActive(true);
            }
        }

        SetString();

        // The toggle index is the LANGUAGE value, so Toggle_Language needs one entry per language,
        // in enum order.
        Toggle_Language[(int)GameSetting.Language].value = true;

        // This checks the device's system language, not GameSetting.Language; only Chinese hides
        // the privacy policy object.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Chinese:
                PrivacyPolicy.SetActive(false);
                break;

            default:
                PrivacyPolicy.SetActive(true);
                break;
        }

        SetButtonActive();
        UpdateChannelConnect();
        UpdatePushAllow();

        // Called last, once every label, button and toggle has its value.
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    void SetString()
    {
        // The user is read again on every SetString call, so Refresh shows the current platformUID
        // and linked channel IDs.
        GPUser user = Lorrotix.Platform.GPSDK.getUser();

        //settings
        UIUtil.SetLabel(label[0], 991004);

        // Row 1 is shown only when Config.isMLB is set; in any other configuration it is hidden
        // rather than left blank.
        if (Config.isMLB)
            UIUtil.SetLabel(label[1], 991005);
        else
            UIUtil.SetActive(label[1], false);



        //account ID
        UIUtil.SetLabel(label[2], 991006);

        UIUtil.SetLabel(label[3], user.platformUID, null);

        //log viewer
        UIUtil.SetLabel(label[4], "로그 뷰어");

        UIUtil.SetLabel(label[5], 991011);

        UIUtil.SetLabel(label[6], 991010);

        UIUtil.SetLabel(label[7], 991012);

        UIUtil.SetLabel(label[9], 991014);
        UIUtil.SetLabel(label[10], 991015);
        UIUtil.SetLabel(label[11], 991016);
        UIUtil.SetLabel(label[12], 991017);
        UIUtil.SetLabel(label[13], 991018);
        UIUtil.SetLabel(label[14], 991019);
        UIUtil.SetLabel(label[15], 991020);
        UIUtil.SetLabel(label[16], 991021);


        UIUtil.SetLabel(label[17], 991022);

        //Language
        UIUtil.SetLabel(label[18], 991025 + (int)GameSetting.Language, null);

        UIUtil.SetLabel(label[19], 991025);

        UIUtil.SetLabel(label[20], 991026);

        UIUtil.SetLabel(label[21], 991027);

        UIUtil.SetLabel(label[22], 991028);

        UIUtil.SetLabel(label[23], 991029);

        // An account takes precedence over a guest. With neither, label[8] keeps its previous text
        // and FirstLogin keeps its state.
        if (Singleton<ServiceModule>.Inst.IsAccount())
        {
            UIUtil.SetLabel(label[8], 991031);
            FirstLogin.SetActive(false);
        }
        else if (Singleton<ServiceModule>.Inst.IsGuest())
        {
            UIUtil.SetLabel(label[8], 991013);
        }

        TextAsset txt = null;
        //check service builde
        if (Lorrotix.Platform.GPSDK.isGooglePlayBuild)
        {
            txt = Resources.Load("version_android", typeof(TextAsset)) as TextAsset;
        }
        else
        {

            txt = Resources.Load("version_android_onestore", typeof(TextAsset)) as TextAsset;

        }


        // get frontconfig 못받아왓으면 톱니바퀴는 ON으로 나오는데 구글 on이라고 아이콘 변경됨.
        // 그래서 각 정보 null이 아닐때만 아이콘 바뀌도록
        UIUtil.SetLabel(this.labelFacebookStatus, "OFF");
        UIUtil.SetLabel(this.labelGooglePlusStatus, "OFF");
        UIUtil.SetLabel(this.labelGooglePlayStatus, "OFF");
        labelFacebookStatus.color = new UIColor(128, 128, 128);
        labelGooglePlusStatus.color = new UIColor(128, 128, 128);
        labelGooglePlayStatus.color = new UIColor(128, 128, 128);

        // An ID counts as linked only when it is non-null and non-empty, so an empty string leaves
        // the OFF state and gray color set above.
        if (user.facebookID != null && user.facebookID.Length > 0)
        {
            UIUtil.SetLabel(this.labelFacebookStatus, "ON");
            labelFacebookStatus.color = new UIColor(255, 0, 0);
        }

        if (user.googlePlusID != null && user.googlePlusID.Length > 0)
        {
            UIUtil.SetLabel(this.labelGooglePlusStatus, "ON");
            labelGooglePlusStatus.color = new UIColor(255, 0, 0);
        }

        if (user.googlePlayID != null && user.googlePlayID.Length > 0)
        {
            UIUtil.SetLabel(this.labelGooglePlayStatus, "ON");
            labelGooglePlayStatus.color = new UIColor(255, 0, 0);
        }


        string platformType = string.Empty;
        // Line breaks are stripped, so a file holding "abc\r\n" shows as "abc" inside the
        // brackets.
        string txt_replace = txt.text.Replace("\n", string.Empty).Replace("\r", string.Empty);


        if (!Lorrotix.Platform.GPSDK.isGooglePlayBuild)
        {
            platformType = "OneStore";
        }

        //view version data
        if (Lorrotix.Platform.GPSDK.isGooglePlayBuild)
        {
            // A Google Play build shows the formatted version name followed by the file text in
            // brackets, for example "...(abc)".
            UIUtil.SetLabel(this.label_version, Manage.Utility.GetStringFormat(991008, BuildConfig.VersionName) + "(" + txt_replace + ")");
        }
        else
        {
            // Other builds also append "- OneStore", giving "...(abc)- OneStore".
            UIUtil.SetLabel(this.label_version, Manage.Utility.GetStringFormat(991008, BuildConfig.VersionName) + "(" + txt_replace + ")" + "- " + platformType);
        }
    }

    void SetButtonActive()
    {
        // The language button and hivegroup are hidden for every project. Both channel toggles are
        // shown first, so each project case only has to hide the ones it drops.
        Btn_Language.gameObject.SetActive(false);

        hivegroup.gameObject.SetActive(false);

        this.toggle_google.gameObject.SetActive(true);
        this.toggle_facebook.gameObject.SetActive(true);


        // KBO hides the privacy button, and CPBL hides the Google toggle but shows the privacy
        // button. Any other project, MLB included, leaves the privacy button unchanged.
        switch (Config.project)
        {
            case Config.ProjectType.KBO:
                Btn_privacy.gameObject.SetActive(false);

                break;

            case Config.ProjectType.CPBL:
                this.toggle_google.gameObject.SetActive(false);

                Btn_privacy.gameObject.SetActive(true);
                break;
        }


    }

    public void Refresh()
    {
        SetString();
        LanguageGroup.SetActive(false);
    }

    public void OnLanguage()
    {
        LanguageGroup.SetActive(true);
        // Each time the group opens, the stored language is selected again, so a toggle changed
        // earlier without OnLanguageChange does not stay selected.
        Toggle_Language[(int)GameSetting.Language].value = true;
    }

    public void OnLanguageChange()
    {
        // The first toggle found on decides, and its index becomes the LANGUAGE value; for
        // example, toggle 2 stores (LANGUAGE)2. If no toggle is on, nothing is stored, but the
        // group still closes.
        for (int i = 0; i < Toggle_Language.Length; i++)
        {
            if (Toggle_Language[i].value)
            {
                // Set before the callback, so a listener already sees the new language.
                GameSetting.Language = (GameSetting.LANGUAGE)i;

                if (LanguageChangeAction != null)
                    LanguageChangeAction();

                GameSetting.UpdateSetting(SettingType.Language, (int)GameSetting.Language);
                break;
            }
        }
        LanguageGroup.SetActive(false);
    }

    public void Oninquire()
    {
        Lorrotix.Platform.GPSDK.ShowLogViewer();
    }

    public void OnPrivacy()
    {


        // MLB opens the privacy page, while KBO and CPBL both open the community page; any other
        // project does nothing.
        switch (Config.project)
        {
            case Config.ProjectType.MLB:
                Singleton<ServiceModule>.Inst.ShowPrivacy();
                break;

            case Config.ProjectType.KBO:
                Singleton<ServiceModule>.Inst.ShowCommunity();
                break;

            case Config.ProjectType.CPBL:
                Singleton<ServiceModule>.Inst.ShowCommunity();
                break;
        }
    }

    public void OnCommunity()
    {
        Singleton<ServiceModule>.Inst.ShowCommunity();
    }

    public void OnCoupon()
    {
        Singleton<ServiceModule>.Inst.ShowCoupon();
    }

    public void OnLogin()
    {
        Singleton<ServiceModule>.Inst.HiveLogin();
    }

    public void OnHive()
    {

        Singleton<ServiceModule>.Inst.ShowHive();
    }

    public void OnCsCodeCopy()
    {
        // Copies the ServiceModule PID to the system clipboard.
        UniClipboard.SetText(Singleton<ServiceModule>.Inst.GetPID());
    }

    public void OnFacebook()
    {
    }

    public void OnGoogle()
    {
    }

    public void UpdateChannelConnect()
    {
    }

    private void ConnectChannelOkCancel(MsgID id)
    {
    }

    private void DiconnectChannel(MsgID id)
    {
    }

    private void UpdatePushAllow()
    {
        // Copies the stored push flags into their toggles; the game push flag has no toggle on
        // this panel.
        Toggle_All.value = GameSetting.IsPushAll;
        Toggle_Notify.value = GameSetting.IsPushNotify;
        Toggle_NightNotify.value = GameSetting.IsPushNight;
    }

    private void ShowSetAllowPushPopup(bool isAllowPush)
    {
        System.DateTime dt = System.DateTime.Now;
        // Argument 0 is the product name, and argument 1 is today's local date as year.month.day
        // without zero padding. Argument 2 is string 991068 when push is allowed and 991069 when
        // it is not.
        string text = string.Format(Manage.Utility.GetString(991070), Application.productName, string.Format("{0}.{1}.{2}", dt.Year, dt.Month, dt.Day), isAllowPush == false ? Manage.Utility.GetString(991069) : Manage.Utility.GetString(991068));
        MessageUI.Active(text, -1.0f, true);
    }
    public void OnPushAll()
    {
        // The popup reports GameSetting.IsPushAll as read back after the update, not the toggle
        // value itself.
        GameSetting.UpdateSetting(SettingType.PushAll, Toggle_All.value);
        ShowSetAllowPushPopup(GameSetting.IsPushAll);
    }

    public void OnPushNotify()
    {
        // Saved locally only: unlike the night option, nothing is sent to the server and no popup
        // is shown.
        GameSetting.UpdateSetting(SettingType.PushNotify, Toggle_Notify.value);
    }

    public void OnPushGame()
    {
    }

    /// <summary>
    /// The night push option is one the server keeps (with the game push), so it is sent.
    /// </summary>
    public void OnPushNightNotice()
    {
        // The local flag is stored before the send and before the popup reads it back. The send
        // needs AppScene.scene to be an OptionScene, because any other scene makes the as cast
        // yield null.
        GameSetting.UpdateSetting(SettingType.PushNight, Toggle_NightNotify.value);
        (AppScene.scene as OptionScene).sceneProtocol.OnSend_N_UPDATE_USER_PUSH_OPTION();
        ShowSetAllowPushPopup(GameSetting.IsPushNight);
    }


    public void OnPlayClickOKSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }
    public void OnClickOK()
    {
    }

    public void OnAccountLink()
    {
        AccountInfoPopup.Open();
        Lorrotix.Platform.GPSDK.PushLog("Click account link button");
    }

    public void OnLogout()
    {
        // Logout runs only when the player answers Ok. The log line below is pushed as soon as the
        // box opens, whatever the answer.
        MessageLogoBoxUI.Open(delegate (MsgID id)
        {
            if (id == MsgID.Ok)
                Lorrotix.Platform.GPSDK.Logout();
        }, 0, "로그 아웃 확인", "정말로 로그 아웃 하시겠습니까?", "예", "아니오");
        
        Lorrotix.Platform.GPSDK.PushLog("Click logout button.");
    }
}
