/*
 * Fills one row of a season match list with both teams of a single match. The public Apply works
 * out one result state from the scores, then runs the same per-team steps for the away row (index
 * 0) and the home row (index 1), and finally writes the score or "VS" label. Each per-team step
 * sets that team's logo, shows either a name label or a pitcher card, and tints the row background
 * for a win, a loss or a neutral result. The serialized arrays are indexed by row, so each needs
 * at least two entries.
 */
using UnityEngine;



/**
 *  @brief      시즌 경기 팀 리스트 아이템 UI 
 */
public class MatchTeamBoxItemUI : UIDragScrollView
{
    /// <summary>
    /// Result state of the whole match, shared by both rows; it stays beforePlay until isMatchEnd
    /// is set.
    /// </summary>
    private enum Type 
    { 
        beforePlay      = 0, 
        awaywin         = 1,
        homewin         = 2,
        draw            = 3, 
    } 

    private enum ROW
    {
        awayTeam        = 0,
        homeTeam        = 1,
    }

    [SerializeField]
    private UILabel         label_score;
    [SerializeField]
    private UISprite[]      sprite_logo;
    [SerializeField]
    private UISprite[]      sprite_color;
    [SerializeField]
    private Unit.PlayerBaseUI[] uiPlayerBase;
    [SerializeField]
    private UILabel[]      label_TeamName;

    public void Apply(Season.MatchInfo match)
    {
        Type type = Type.beforePlay;

        // Scores are compared only after the match has ended; for example, home 3 and away 5 gives
        // awaywin, and equal scores give draw.
        if (match.isMatchEnd == true)
        {
            if (match.homeTeamScore > match.awayTeamScore)
            {
                type = Type.homewin;
            }
            else if (match.homeTeamScore < match.awayTeamScore)
            {
                type = Type.awaywin;
            }
            else
            {
                type = Type.draw;
            }
        }

        Apply(match, (int)ROW.awayTeam, type);
        Apply(match, (int)ROW.homeTeam, type);

        if (match.isMatchEnd == true)
        {
            // The away score is printed first to match the row order; for example, away 2 and home
            // 7 shows "2   :   7".
            UIUtil.SetLabel(label_score, match.awayTeamScore.ToString() + "   :   "
                + match.homeTeamScore.ToString(), null); 
        }
        else
        {
            UIUtil.SetLabel(label_score, "VS", null);
        }
    }

    private void Apply(Season.MatchInfo match, int index, Type type)
    {
        SetPitcherInfo(match, index, type);
        SetMatchResultBGColor(index, type);
    }

    private void SetPitcherInfo(Season.MatchInfo match, int index, Type type)
    {
        // The row index picks the home or away fields; any index other than homeTeam falls back to
        // the away team.
        int teamID = (index == (int)ROW.homeTeam) ? match.homeTeamID : match.awayTeamID;
        int pitcherUID = (index == (int)ROW.homeTeam) ? match.homePitcherUID : match.awayPitcherUID;

        var teamData = TeamListTBL.GetData(teamID);
        var groupData = TeamGroupTBL.GetData(Manage.Utility.GetTeamNoFromTeamID(teamID));

        UIUtil.SetSprite(Manage.Utility.GetTeamSymbolAtlas_64(sprite_logo[index]), teamData.teamLogo_Temp01);

        if (type == Type.beforePlay)
        {
            UIUtil.SetActive(uiPlayerBase[index], false);
            UIUtil.SetActive(label_TeamName[index], true);
            UIUtil.SetLabel(label_TeamName[index], Manage.Utility.GetString(groupData.teamNameShortNo));
        }
        else if (type == Type.draw)
        {
            UIUtil.SetActive(uiPlayerBase[index], false);
            UIUtil.SetActive(label_TeamName[index], true);
            UIUtil.SetLabel(label_TeamName[index], "-");
        }
        else
        {
            // Win or loss rows show a pitcher card built from the match's pitcher UID in place of
            // the name label.
            PlayerBase t_PlayerBase = PlayerFactory.BuildNewCard(pitcherUID);
            UIUtil.SetActive(label_TeamName[index], false);
            UIUtil.SetActive(uiPlayerBase[index], true);
            uiPlayerBase[index].Apply(t_PlayerBase);
        }
    }

    private void SetMatchResultBGColor(int index, Type type)
    {
        // Neutral rows (draw or not yet played) share one color. Otherwise the row whose side
        // matches the result gets the first RGB tint and the other row gets the second; for
        // example, homewin tints row 1 with the first and row 0 with the second.
        if ((type == Type.draw) || (type == Type.beforePlay))
        {
            sprite_color[index].color = CustomColor.Color_10;
        }
        else if ((type == Type.awaywin && index == (int)ROW.awayTeam) 
                || (type == Type.homewin && index == (int)ROW.homeTeam))
        {
            sprite_color[index].color = new Color(80.0f / 255.0f, 140.0f / 255.0f, 179.0f / 255.0f);
        }
        else
        {
            sprite_color[index].color = new Color(214.0f / 255.0f, 84.0f / 255.0f, 84.0f / 255.0f);
        }
    }
}
