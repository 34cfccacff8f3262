/*
 * Generic club confirmation box. Each of the three Open overloads activates the box, fills it and
 * stores the callback. The int-based overloads turn positive string IDs into text and treat 0 or
 * less as null. The final string overload replaces a null title, OK or Cancel with default text,
 * while a null description leaves the label as it was. Either button hides the box first and then
 * reports Ok or Cancel to onAction.
 */
using System;
using UnityEngine;

public class ClubMessageBoxUI : UIBase
{
    [SerializeField]
    private UILabel label_Desc;

    [SerializeField]
    private ClubBoxBaseFrameUI uiFrame;

    public Action<MsgID> onAction;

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
        Close();

        return true;
    }





    /// <summary>
    /// For example, Apply(d, 0, 12, 0) looks up d and 12, while title and cancel become null and
    /// later fall back to their default strings.
    /// </summary>
    public void Apply(int _desc, int _title = 0, int _ok = 0, int _cancel = 0)
    {
        string title = _title > 0 ? Manage.Utility.GetString(_title) : null;
        string desc = _desc > 0 ? Manage.Utility.GetString(_desc) : null;
        string ok = _ok > 0 ? Manage.Utility.GetString(_ok) : null;
        string cancel = _cancel > 0 ? Manage.Utility.GetString(_cancel) : null;

        Apply(desc, title, ok, cancel);
    }

    public void Apply(string _desc, int _title = 0, int _ok = 0, int _cancel = 0)
    {
        string title = _title > 0 ? Manage.Utility.GetString(_title) : null;
        string ok = _ok > 0 ? Manage.Utility.GetString(_ok) : null;
        string cancel = _cancel > 0 ? Manage.Utility.GetString(_cancel) : null;

        Apply(_desc, title, ok, cancel);
    }

    public void Apply(string desc, string title = null, string ok = null, string cancel = null)
    {
        SetBoxTitle(title);
        SetDesc(desc);

        SetOk(ok);
        SetCancel(cancel);
    }

    /// <summary>
    /// Only null falls back to the default title; an empty string is shown as given.
    /// </summary>
    public void SetBoxTitle(string _title)
    {
        string title = _title != null ? _title : Manage.Utility.GetString(970089);

        if (null != uiFrame)
        {
            uiFrame.SetTitle(title);
        }
    }

    /// <summary>
    /// A null description keeps whatever text the label already holds from an earlier use.
    /// </summary>
    public void SetDesc(string _desc)
    {
        if (_desc != null)
        {
            UIUtil.SetLabel(label_Desc, _desc);
        }
    }

    public void SetOk(string _ok)
    {
        string ok = _ok != null ? _ok : Manage.Utility.GetString(970096);

        if (null != uiFrame)
        {
            uiFrame.SetOKButtonName(ok);
        }
    }

    public void SetCancel(string _cancel)
    {
        string cancel = _cancel != null ? _cancel : Manage.Utility.GetString(970097);

        if (null != uiFrame)
        {
            uiFrame.SetCancelButtonName(cancel);
        }
    }

    //--------------------------------------------------------------
    public void OnClickAction()
    {
        Close();

        if (onAction != null)
        {
            onAction(MsgID.Ok);
        }
    }

    public void OnClickClose()
    {
        Close();

        if (onAction != null)
        {
            onAction(MsgID.Cancel);
        }
    }

    /// <summary>
    /// The callback is stored after Apply. When activation fails, null is returned and no callback
    /// is kept.
    /// </summary>
    public static ClubMessageBoxUI Open(Action<MsgID> msgID, int desc, int title, int ok = 0, int cancel = 0)
    {
        ClubMessageBoxUI club = MainUI.ActiveUI<ClubMessageBoxUI>(UI.ClubMessageBoxUI, new UIResc("Club/BoxUI/ClubMessageBoxUI"));
        if (null != club)
        {
            club.Apply(desc, title, ok, cancel);
            club.onAction = msgID;
        }

        return club;
    }

    public static ClubMessageBoxUI Open(Action<MsgID> msgID, string desc, int title, int ok = 0, int cancel = 0)
    {
        ClubMessageBoxUI club = MainUI.ActiveUI<ClubMessageBoxUI>(UI.ClubMessageBoxUI, new UIResc("Club/BoxUI/ClubMessageBoxUI"));
        if (null != club)
        {
            club.Apply(desc, title, ok, cancel);
            club.onAction = msgID;
        }

        return club;
    }

    public static ClubMessageBoxUI Open(Action<MsgID> msgID, string desc, string title = null, string ok = null, string cancel = null)
    {
        ClubMessageBoxUI club = MainUI.ActiveUI<ClubMessageBoxUI>(UI.ClubMessageBoxUI, new UIResc("Club/BoxUI/ClubMessageBoxUI"));
        if (null != club)
        {
            club.Apply(desc, title, ok, cancel);
            club.onAction = msgID;
        }

        return club;
    }

    //--------------------------------------------------------------
    private static void Close()
    {
        MainUI.InactiveUI<ClubMessageBoxUI>(UI.ClubMessageBoxUI);
    }
}
