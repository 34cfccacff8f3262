/*
 * Lets the user pick a different team in a popup and reports the choice through a callback after a
 * confirmation. Open activates the popup and calls Apply with the current team and the callback.
 * When the embedded TeamSelectUI reports a pick that matches the current team, a notice is shown;
 * otherwise the user is asked to confirm. Only an Ok answer invokes the callback and hides the
 * popup.
 */
using UnityEngine;
using System;
using Unit;
using Manage;
using Utility = Manage.Utility;

public class TeamChangeBoxUI : UIBase 
{
    TeamSelectUI uiSelect;

    int oldTeamNo;
    int selTeamNo;

    Action<int> onChange;

    [SerializeField]
    UILabel label;

    [SerializeField]
    UITexture texture_BG;

	public static TeamChangeBoxUI Open(int userTeamNo, Action<int> onChangeTeam)
	{
		TeamChangeBoxUI teamChangeBox = MainUI.ActiveUI<TeamChangeBoxUI>(UI.TeamChangeBoxUI, new UIResc("TeamCreate/TeamChangeBoxUI"));
		if(teamChangeBox != null)
		{
			teamChangeBox.Apply(userTeamNo, onChangeTeam);	
		}

		return teamChangeBox;
	}
    public override void Init()
    {
        UIUtil.SetLabel(label, 920070);

        // The selector must exist before Apply, which skips its setup when uiSelect is null.
        uiSelect = MakeUI<TeamSelectUI>(gameObject, new UIResc(AppResc.prefab_TeamSelectUI));
        // Binds to the int overload; the MsgID overload of the same name handles the confirmation
        // reply.
        uiSelect.TeamSelectAction = OnTeamChange;

        base.Init();

        var texture = Resources.Load(string.Format("TeamCreate/TextureBG/{0}", "TC_BG_01")) as Texture2D;
        UIUtil.SetTexture(texture_BG, texture);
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

    public void Apply(int userTeamNo, Action<int> onChangeTeam)
    {
        oldTeamNo = userTeamNo;
        onChange = onChangeTeam;

        if (uiSelect != null)
        {
            uiSelect.SetDefaultTeam(oldTeamNo);
            uiSelect.HideBottom();
        }
    }

    public void OnTeamChange(int teamNo)
    {
        selTeamNo = teamNo;

        if(selTeamNo == oldTeamNo)
        {
            MessageBoxUI.Open(MsgType.Ok, 920073);
        }
        else
        {
            var teamName = Utility.GetTeamName((byte)selTeamNo);
            MessageLogoBoxUI.Open(OnTeamChange, Utility.GetTeamIDFromTeamNO(selTeamNo), 
                Utility.GetString(920071), Utility.GetStringFormat(920072, teamName));
        }
    }

    public void OnTeamChange(MsgID id)
    {
        if(id == MsgID.Ok)
        {
            if (onChange != null)
                onChange(selTeamNo);

            SetActive(false);
        }
    }

    public void OnClose()
    {
        SetActive(false);
    }
}
