/*
 * Modal dialog that shows a team's emblem, name and colour beside a title and message, with either
 * OK and Cancel or a single Confirm button. Open activates the panel through MainUI and calls
 * Apply. Apply first answers any pending callback with Cancel, then stores the new callback and
 * fills the labels and team visuals. Every button or outside close ends in OnMessage, which hides
 * the box and fires the stored callback once.
 */
using UnityEngine;

public class MessageLogoBoxUI : UIBase
{
    [SerializeField]
    UILabel uiTitle;
    [SerializeField]
    UILabel uiMessage;
    [SerializeField]
    UILabel labelok;
    [SerializeField]
    UILabel labelcancel;
    [SerializeField]
    UILabel labelconfirm;

    [SerializeField]
     GameObject objOK;
    [SerializeField]
     GameObject objCancel;
    [SerializeField]
     GameObject objConfirm;

    [SerializeField]
    UILabel label_teamName;
    [SerializeField]
    UITexture texture_logo;
    [SerializeField]
    UISprite sprite_Teamcolor;


    dgMsgInvoke onMessage
    {
        get;
        set;
    }

    public override void Init()
    {
        base.Init();

        onMessage = null;
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        Break();

        return true;
    }
    
    public void Apply(dgMsgInvoke onMsg, int teamID, string title, string msg, string ok, string cancel = "")
    {

        // Any callback still pending from an earlier dialog is answered with Cancel, and the box
        // is hidden, before it is shown again.
        OnBreak();

        SetActive(true);

        if (null != onMessage)
            onMessage = null;
        onMessage = onMsg;

        if (null != uiMessage)
            UIUtil.SetLabel(uiMessage, msg);



        // A non-empty cancel text shows OK and Cancel; null or empty shows only Confirm, which is
        // what Open gives by default.
        if (null != objOK)
            objOK.SetActive((null != cancel && 0 < cancel.Length));
        if (null != objCancel)
            objCancel.SetActive((null != cancel && 0 < cancel.Length));
        if (null != objConfirm)
            objConfirm.SetActive((null == cancel || !(0 < cancel.Length)));

        UIUtil.SetLabel(labelok, !string.IsNullOrEmpty(ok) ? ok : Manage.Utility.GetString(900081));
        UIUtil.SetLabel(labelcancel, !string.IsNullOrEmpty(cancel) ? cancel : Manage.Utility.GetString(900082));				
		UIUtil.SetLabel(labelconfirm, !string.IsNullOrEmpty(ok) ? ok : Manage.Utility.GetString(900081));

		TeamListData teamlistData = TeamListTBL.GetData(teamID);
		// The team number is derived from the team ID and used for the group name and colour
		// lookups.
		TeamGroupData teamGroupData = TeamGroupTBL.GetData(Manage.Utility.GetTeamNoFromTeamID(teamID));

		if (teamlistData != null)
		{
			UIUtil.SetTexture(texture_logo, Manage.Utility.GetTeamEmblemTexture(teamlistData.teamLogo_Temp02));
			UIUtil.SetLabel(label_teamName, Manage.Utility.GetString(teamGroupData.teamNameFullNo));
			sprite_Teamcolor.color = Manage.Utility.GetTeamSubColor(Manage.Utility.GetTeamNoFromTeamID(teamID));
		}

        if (null != uiTitle)
            UIUtil.SetLabel(uiTitle, !string.IsNullOrEmpty(title) ? title : Manage.Utility.GetString(900088));
    }

    // EventCallback
    public void Break()
    {
        OnBreak();
    }
    public void OnOk()
    {
        OnMessage(MsgID.Ok);
        AppSound.PlayUISound(UIEffectSound.Ok);
    }
    public void OnCancel()
    {
        OnMessage(MsgID.Cancel);
        AppSound.PlayUISound(UIEffectSound.Cancel);
    }
    public void OnBreak()
    {
        OnMessage(MsgID.Cancel);
    }


    //MESSAGE
    void OnMessage(MsgID msgID)
    {
        SetActive(false);

        if (null != onMessage)
        {
            // The callback is copied and cleared before it runs, so the callback may open a new
            // dialog without its own callback being wiped.
            dgMsgInvoke delMsg = onMessage;
            onMessage = null;
            delMsg(msgID);
        }
    }


    // static
    public static MessageLogoBoxUI Open(dgMsgInvoke onMsg, int teamNo,
        string title = null, string msg = null, string ok = null, string cancel = null)
    {

        MessageLogoBoxUI ui = MainUI.ActiveUI<MessageLogoBoxUI>(UI.MessageLogoBox, new UIResc("BoxUI/MessageLogoBox"), true);
        if (null != ui)
        {
            ui.Apply(onMsg, teamNo, title, msg, ok, cancel);
        }
        return ui;
    }

}
