/*
 * Popup for an incoming friend-match invitation. Open activates the box and fills the invite text
 * with the inviter's name, the team logo and the team color. Accept and Cancel report the choice
 * through onConfirm before hiding, while OnClose, which Shuts also uses, hides the box without
 * reporting anything.
 */
using UnityEngine;
using System;

public class FriendMatchAcceptBoxUI : UIBase
{
    [SerializeField]
    private UILabel[] label;
    [SerializeField]
    private UILabel label_invite;
    [SerializeField]
    UISprite sprite_logo;
    [SerializeField]
    UISprite sprite_teamcolor;

    /// <summary>
    /// Must be set by the caller before the user can press Accept or Cancel, because both invoke it
    /// directly with true or false.
    /// </summary>
    public Action<bool> onConfirm;


    public static FriendMatchAcceptBoxUI Open(string name, int TeamNo)
    {
        FriendMatchAcceptBoxUI ui = MainUI.ActiveUI<FriendMatchAcceptBoxUI>(UI.FriendMatchAcceptBoxUI, new UIResc("BoxUI/FriendMatchAcceptBoxUI"));

        if (ui != null)
        {
            ui.Apply(name, TeamNo);
        }

        return ui;
    }

    public override void Init()
    {
        base.Init();

        // Needs at least two labels in the serialized array.
        UIUtil.SetLabel(label[0], 912214, null);
        UIUtil.SetLabel(label[1], 912215, null);
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        OnClose();

        return true;
    }

    void Apply(string name, int TeamNo)
    {
        UIUtil.SetLabel(label_invite, Manage.Utility.GetStringFormat(912216, name), null);

        TeamListData team = TeamListTBL.GetData(TeamNo);
        // The logo is set only when the team row exists; the color below is applied regardless,
        // from TeamNo converted through GetTeamNoFromTeamID.
        if (team != null)
            UIUtil.SetSprite(Manage.Utility.GetTeamSymbolAtlas_64(sprite_logo), team.teamLogo_Temp01);

        sprite_teamcolor.color = Manage.Utility.GetTeamSymbolColor(Manage.Utility.GetTeamNoFromTeamID(TeamNo));
    }

    public void OnClose()
    {
        SetActive(false);
    }

    public void OnCancel()
    {
        onConfirm(false);
        SetActive(false);
    }

    public void OnAccept()
    {
        onConfirm(true);
        SetActive(false);
    }
}
