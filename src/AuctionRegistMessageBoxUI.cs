/*
 * Runs a two-button confirmation box whose message and button captions are string IDs. Open
 * activates the box, fills the labels through Apply and stores the caller's onSelect. Ok or Cancel
 * closes the box first and then reports MsgID.Ok or MsgID.Cancel to that callback. Closing through
 * the close button or Shuts reports nothing, so a caller may get no answer at all.
 */
using System;
using UnityEngine;

public class AuctionRegistMessageBoxUI : UIBase
{
	[SerializeField] UILabel label_Message;
	[SerializeField] UILabel label_Ok;
	[SerializeField] UILabel label_Cancel;

    /// <summary>
    /// Replaced on every Open, so only the latest caller hears the answer.
    /// </summary>
    public Action<MsgID> onClickSelect { get; set; }

    #region Public
    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        Close();
        return true;
    }

    public void Apply(int messageID, int okID, int cancelID)
    {
        SetMessage(messageID);
        SetButtonDesc(okID, cancelID);
    }

    void SetMessage(int stringID)
    {
        UIUtil.SetLabel(label_Message, stringID);
    }

    void SetButtonDesc(int stringID_1, int stringID_2)
    {
        UIUtil.SetLabel(label_Ok, stringID_1);
        UIUtil.SetLabel(label_Cancel, stringID_2);
    }

    #endregion Public

    public void OnClickOk()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        // The box is inactivated before onClickSelect runs.
        Close();

        if (onClickSelect != null)
            onClickSelect(MsgID.Ok);
    }

    public void OnClickCancel()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        Close();

        if (onClickSelect != null)
            onClickSelect(MsgID.Cancel);
    }

    public void OnClickClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        Close();
    }

    #region Static
    public static AuctionRegistMessageBoxUI Open(int messageID, int okID, int cancelID, Action<MsgID> onSelect)
    {
        var ui = MainUI.ActiveUI<AuctionRegistMessageBoxUI>(UI.AuctionRegistMessageBoxUI, new UIResc("PlayerRecruit/AuctionRegistMessageBoxUI"));
        if (null != ui)
        {
            ui.Apply(messageID, okID, cancelID);
            ui.onClickSelect = onSelect;
        }
        return ui;
    }

    /// <summary>
    /// Plays no sound; every caller in this class plays its own sound before calling it.
    /// </summary>
    public static void Close()
    {
        MainUI.InactiveUI<AuctionRegistMessageBoxUI>(UI.AuctionRegistMessageBoxUI);
    }
    #endregion Static
}
