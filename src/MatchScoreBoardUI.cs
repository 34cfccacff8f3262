/*
 * Combines away and home team headers with the inning-by-inning strip and the totals row. Three
 * Apply overloads take team data from different sources and differ only in what they pass to
 * TeamInfoUI.Apply. All of them end with RefreshScore, which feeds the same GameScore to both
 * score panels. The reposition flags and scroll helpers forward to MatchInningScoreUI and do
 * nothing when it is not assigned.
 */
using UnityEngine;

public class MatchScoreBoardUI : UIBase
{
    [SerializeField] public UILabel label_team;

    [SerializeField] public Unit.TeamInfoUI unit_awayTeamInfo;
    [SerializeField] public Unit.TeamInfoUI unit_homeTeamInfo;
    [SerializeField] public MatchInningScoreUI match_InningScore;
    [SerializeField] public MatchScoreRecordUI match_scoreRecord;

    /// <summary>
    /// The getter reads false while match_InningScore is missing, and the setter then drops the
    /// value, so the flag can't be stored before the panel is assigned.
    /// </summary>
    public bool isGridRepos
    {
        get { return (null != match_InningScore) && match_InningScore.isGridRepos; }
        set
        {
            if (null != match_InningScore)
            {
                match_InningScore.isGridRepos = value;
            }
        }
    }
    /// <summary>
    /// Works like isGridRepos; it decides whether MatchInningScoreUI.Apply resets the scroll view.
    /// </summary>
    public bool isViewRepos
    {
        get { return (null != match_InningScore) && match_InningScore.isViewRepos; }
        set
        {
            if (null != match_InningScore)
            {
                match_InningScore.isViewRepos = value;
            }
        }
    }

    public override void Init()
    {
        base.Init();

        // The header label text is set once here, not on each Apply.
        UIUtil.SetLabel(label_team, 912236, null);
    }
    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(Match.TeamInfo awayTeam, Match.TeamInfo homeTeam, Match.GameScore gameScore)
    {
        if (null != unit_awayTeamInfo) { unit_awayTeamInfo.Apply(awayTeam); }
        if (null != unit_homeTeamInfo) { unit_homeTeamInfo.Apply(homeTeam); }

        RefreshScore(gameScore);
    }
    public void Apply(Season.Team awayTeam, Season.Team homeTeam, Match.GameScore gameScore)
    {
        if (null != unit_awayTeamInfo) { unit_awayTeamInfo.Apply(awayTeam); }
        if (null != unit_homeTeamInfo) { unit_homeTeamInfo.Apply(homeTeam); }

        RefreshScore(gameScore);
    }

    public void Apply(Versus.MatchTeam awayTeam, Versus.MatchTeam homeTeam, Match.GameScore gameScore)
    {
        if (null != unit_awayTeamInfo) { unit_awayTeamInfo.Apply(awayTeam); }
        if (null != unit_homeTeamInfo) { unit_homeTeamInfo.Apply(homeTeam); }

        RefreshScore(gameScore);
    }

    /// <summary>
    /// Can be called alone to update scores without touching the team headers. The inning panel
    /// reads gameScore directly, so a null score is handled only by the totals panel.
    /// </summary>
    public void RefreshScore(Match.GameScore gameScore)
    {
        if (null != match_InningScore) { match_InningScore.Apply(gameScore); }
        if (null != match_scoreRecord) { match_scoreRecord.Apply(gameScore); }
    }

    public void Reposition()
    {
        if (null != match_InningScore) { match_InningScore.Reposition(); }
    }
    public void ResetPosition()
    {
        if (null != match_InningScore) { match_InningScore.ResetPosition(); }
    }
    public void SetDrag(float x = 0f, float y = 0f)
    {
        if (match_InningScore != null)
        {
            match_InningScore.SetDrag(x, y);
        }
    }
}
