/*
 * A countdown box shown while a match invitation is pending. Open activates it with a name and a
 * cancel callback. After 30 seconds, on a Shuts request, or on a direct OnCancel call, OnCancel
 * runs the callback once and hides the box. Close hides it without running the callback.
 */
using System;
using UnityEngine;

public class FriendMatchInviteBoxUI : UIBase
{
    [SerializeField]
    private UILabel label;


    [SerializeField]
    private UILabel label_timer;

    [SerializeField]
    private UILabel label_invite;

    [SerializeField]
    private UIProgressBar slier_timer;
    
    public Action onCancel;

    private float InviteTime = 30f;

    public static FriendMatchInviteBoxUI Open(string name, Action onCancel)
    {
        FriendMatchInviteBoxUI ui = MainUI.ActiveUI<FriendMatchInviteBoxUI>(UI.FriendMatchInviteBoxUI, new UIResc("Friend/FriendMatchInviteBoxUI"), true, false);

        if (ui != null)
        {
            ui.Apply(name);
            ui.onCancel = onCancel;
        }

        return ui;
    }

    public static void Close()
    {
        FriendMatchInviteBoxUI ui = MainUI.GetUI<FriendMatchInviteBoxUI>(UI.FriendMatchInviteBoxUI);

        if (ui != null)
        {
            // The callback is dropped before hiding, so closing here never triggers it.
            ui.onCancel = null;
            ui.SetActive(false);
        }
    }

    public override void Init()
    {
        base.Init();

        UIUtil.SetLabel(this.label, 912212, null);
    }

    public override void Clear()
    {
        this.onCancel = null;
        base.Clear();
    }

    public override bool Shuts()
    {
        this.OnCancel();
        return true;
    }

    private void Apply(string name)
    {
        this.InviteTime = 30f;
        UIUtil.SetLabel(this.label_timer, ((int)this.InviteTime).ToString(), null);
        UIUtil.SetLabel(this.label_invite, Manage.Utility.GetStringFormat(912213, new object[] 
        {
            name
        } ), null);
        this.slier_timer.value = 1f;
    }

    private void Update()
    {
        // The slider tracks time left, e.g. 15 s left gives 0.5; the label truncates to whole
        // seconds, so 29.7 shows 29.
        this.InviteTime -= Time.deltaTime;
        if (this.InviteTime <= 0f)
        {
            this.OnCancel();
        }
        UIUtil.SetLabel(this.label_timer, ((int)this.InviteTime).ToString(), null);
        this.slier_timer.value = this.InviteTime / 30f;
    }

    public void OnCancel()
    {
        // Because onCancel is cleared after the call, later calls only hide the box, with no
        // callback and no sound.
        if (this.onCancel != null)
        {
            this.onCancel();
            this.onCancel = null;
            AppSound.PlayUISound(UIEffectSound.Cancel, true, 0f, 0f);
        }

        base.SetActive(false);
    }
}
