/*
 * Shows one match mission: a fixed title, a description built from the mission's id, level, goals
 * and current count, and the mission's target. A positive playerID shows that player's card and
 * hides the team widget. Otherwise the user's team from SeasonManager appears with the user's team
 * name.
 */
using System.Text;
using Manage;
using UnityEngine;

public class SeasonMatchMissionUI : UIBase
{
    // ..ui
    [SerializeField]
    private UILabel label_Title = null;
    [SerializeField]
    private UILabel label_MissionDesc = null;

    [SerializeField]
    private Unit.TeamInfoUI uiTeamInfo = null;
    [SerializeField]
    private Unit.PlayerBaseUI uiPlayerBase = null;
    // ..end

    // ..member functions
    public void Apply(Season.MatchMission info)
    {
        // Everything is rebuilt on each Apply, so the panel can be reused for another mission.
        this.SetDefaultUI();
        this.SetMissionDesc(info);
        this.SetMissionTargetName(info);
    }

    private void SetDefaultUI()
    {
        UIUtil.SetLabel(this.label_Title, Manage.Utility.GetString(911024), null);
    }

    private void SetMissionDesc(Season.MatchMission info)
    {
        var desc = Season.Utility.GetGameMissionDesc(
            info.playMission.uID,
            info.playMission.level,
            info.playMission.goals,
            info.playMission.currCount);

        UIUtil.SetLabel(this.label_MissionDesc, desc, null);
    }

    private void SetMissionTargetName(Season.MatchMission info)
    {
        // A playerID of zero or below means the target is the user's team.
        if (0 < info.playMission.playerID)
        {
            PlayerBase data = PlayerFactory.BuildNewCard(info.playMission.playerID);
            if (data == null)
            {
                // If no card can be built, both widgets keep their previous visibility and
                // content.
                return;
            }

            this.uiTeamInfo.SetActive(false);
            this.uiPlayerBase.SetActive(true);

            this.uiPlayerBase.Apply(data);
        }
        else
        {
            this.uiPlayerBase.SetActive(false);
            this.uiTeamInfo.SetActive(true);

            // The team widget shows the season manager's user team, labelled with the user's team
            // name.
            this.uiTeamInfo.Apply(Singleton<SeasonManager>.Inst.userTeam);
            this.uiTeamInfo.SetUserName(Singleton<UserBase>.Inst.TeamName);
        }
    }
    // ..end
}
