/*
 * Shows one team's name and lineup in a box and lets the user flip the list between batters and
 * pitchers. Open activates the box and passes the team to Apply. Apply keeps the team and the DH
 * flag so that each later flip can rebuild the list from them. Apply does not reset lineupType, so
 * if the same box is applied again it keeps the side that was shown last.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Box showing an all-star team's lineup as the match has it, batters or pitchers.
/// </summary>
public class SeasonAllStarTeamPreviewBoxUI : UIBase
{
    [SerializeField] private UILabel label_TeamName;
    [SerializeField] private LineupViewPlayerListUI uiLineupList;

    private Match.TeamInfo teamInfo;
    private bool isDH;
    private LineupBoxSetInfo.LineupType lineupType = LineupBoxSetInfo.LineupType.Batter;

    public static SeasonAllStarTeamPreviewBoxUI Open(Match.TeamInfo team, bool isDH)
    {
        // If ActiveUI gives null, no team is applied and the caller gets null back.
        SeasonAllStarTeamPreviewBoxUI ui = MainUI.ActiveUI<SeasonAllStarTeamPreviewBoxUI>(UI.SeasonAllStarTeamPreviewBoxUI, new UIResc("BoxUI/SeasonAllStarTeamPreviewBoxUI"), true);
        if (ui != null)
        {
            ui.Apply(team, isDH);
        }
        return ui;
    }

    public override void Init()
    {
        base.Init();

        if (null != uiLineupList)
        {
            uiLineupList.Init();
        }
    }

    public void Apply(Match.TeamInfo team, bool isDH)
    {
        this.teamInfo = team;
        this.isDH = isDH;

        UIUtil.SetLabel(label_TeamName, team.teamName);
        ApplyPlayers();
    }

    private void ApplyPlayers()
    {
        LineupBoxSetInfo setInfo = new LineupBoxSetInfo(0, lineupType, isDH);
        // isPitcherType on the set info, which is built from the current lineupType, decides which
        // of the team's two lists fills the box.
        List<PlayerBase> players = setInfo.isPitcherType ? teamInfo.GetLineupPitchers() : teamInfo.GetLineupBatters();
        uiLineupList.Apply(setInfo, players, null, true, false);
    }

    /// <summary>
    /// Needs Apply to have run first, because ApplyPlayers reads the teamInfo that Apply stores.
    /// </summary>
    public void OnClickChangeLineup()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        lineupType = (lineupType == LineupBoxSetInfo.LineupType.Batter) ? LineupBoxSetInfo.LineupType.Pitcher : LineupBoxSetInfo.LineupType.Batter;
        ApplyPlayers();
    }

    public void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        // Only hides the box; the team, the DH flag and the lineup side stay on the instance.
        SetActive(false);
    }
}
