/*
 * Fills the match result groups from the occupy manager's match data: the result board, score
 * board and pitcher records for both teams, plus the occupation result panel with the user's win,
 * loss or draw. Each group is drawn only when it reports itself valid.
 */
using System;
using UnityEngine;
using Manage;
using Club;

using Match;


using Object = UnityEngine.Object;

public class ClubOccupyMatchResultViewUI : MatchResultGroupUI
{
    [SerializeField]
    Unit.StringUIs stringUIs;

    public Action onClickGameRecord;
    public Action onClickNext;

    public override void Init()
    {
        base.Init();

        Unit.StringUIs.SetLabel(stringUIs, 0, 970670);
        Unit.StringUIs.SetLabel(stringUIs, 1, 970671);
    }

    public override void Clear()
    {
        // Callbacks are dropped before base.Clear, so a cleared view holds no old handlers.
        onClickGameRecord = null;
        onClickNext = null;

        base.Clear();
    }

    public bool Apply(Club.OccupyManager occupyMgr)
    {
        TeamInfo awayTeam = occupyMgr.matchDataMgr.teamMgr.awayTeam;
        TeamInfo homeTeam = occupyMgr.matchDataMgr.teamMgr.homeTeam;
        GameResult gameResult = occupyMgr.matchDataMgr.gameResult;

        // The user is taken to be at home exactly when the home team is the user team, and that
        // side decides the outcome passed to the occupation panel.
        bool isHome = homeTeam.isUserTeam;

        if (groupResultBoard.isValid)
        {
            groupResultBoard.uiObject.Apply(awayTeam, homeTeam, gameResult.gameScore);
        }

        if (groupScoreBoard.isValid)
        {
            groupScoreBoard.uiObject.Apply(awayTeam, homeTeam, gameResult.gameScore);
        }

        if (groupPitcherRec.isValid)
        {
            groupPitcherRec.uiObject.Apply(gameResult, homeTeam.isUserTeam);
        }

        if (groupClubOccupyResult.isVaild)
        {
            groupClubOccupyResult.uiObject.Apply(occupyMgr.matchInfo.resultInfo, GetResult(gameResult.awayScore, gameResult.homeScore, isHome));
        }

        return true;
    }

    /// <summary>
    /// Returns the result from the user's side as MatchResultClubOccupyUI reads it: 0 a loss, 1 a
    /// win, 2 a draw. For example, away 3 and home 5 with the user at home gives score -2, a win.
    /// </summary>
    int GetResult(int awayScore, int homeScore, bool isHome)
    {
        int score = awayScore - homeScore;

        if (score == 0)
            return 2;

        if(isHome)
        {
            // At home, a positive score (away ahead) is a loss; for the away side it is a win. For
            // example, away 4 and home 1 with the user away gives 3, which returns 1.
            return 0 < score ? 0 : 1;
        }
        else
        {
            return 0 < score ? 1 : 0;
        }
    }

    public void OnClickGameRecord()
    {
        if (null != onClickGameRecord)
            onClickGameRecord();
    }

    public void OnClickNext()
    {
        if(null != onClickNext)
        {
            onClickNext();
        }
    }
}
