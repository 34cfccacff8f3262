/*
 * Simulation score board that combines the inning-by-inning board with the ball, strike and out
 * display. Init registers Refresh with the game interface under "OnRefreshScoreBoard" and fills
 * everything once; later refreshes update only the scores and counts. The board's position is
 * reset on the first fill and again after each inning change, tracked by isRepositionNow.
 */
using UnityEngine;

public class GameSimulScoreBoardUI : UIBase, Match.IGameStateUI
{
    [SerializeField]
    private MatchScoreBoardUI match_ScoreBoardUI;

    [SerializeField]
    private GameInningInfoUI game_InningInfoUI;

    /// <summary>
    /// Stays true until the first Apply or Refresh repositions the board, and is set again when an
    /// inning change ends.
    /// </summary>
    private bool isRepositionNow = true;

    private Match.GameManager gameMgr
    {
        get { return Match.Instance.gameMgr; }
    }
    private Match.GameInfo gameInfo
    {
        get { return gameMgr.gameInfo; }
    }

    private Match.GameScore gameScore
    {
        get { return gameInfo.gameScore; }
    }

    private Match.Team awayTeam
    {
        get { return gameMgr.awayTeam; }
    }

    private Match.Team homeTeam
    {
        get { return gameMgr.homeTeam; }
    }

    public override void Init()
    {
        base.Init();
        gameMgr.gameInterface.AttachDelegate("OnRefreshScoreBoard", Refresh);
        if (match_ScoreBoardUI != null)
            match_ScoreBoardUI.isViewRepos = false;

        Apply();
    }

    public void Apply()
    {
        if(match_ScoreBoardUI != null)
        {
            match_ScoreBoardUI.Apply(awayTeam.teamInfo, homeTeam.teamInfo, gameScore);
            // Repositioning happens after the board has been filled, so it acts on the filled
            // board.
            if(isRepositionNow)
            {
                Reposition();
                isRepositionNow = false;
            }
		    // Config.isMLB picks both values: MLB symbols without affiliation, or KBO symbols with
		    // affiliation.
		    UnitEnum.TeamSymbol symbol = (Config.isMLB) ? UnitEnum.TeamSymbol.MLBTeam : UnitEnum.TeamSymbol.KBOTeam;
		    bool bAffiliated = !Config.isMLB;
		    match_ScoreBoardUI.unit_awayTeamInfo.SetTeamSymbolFromTeamID(awayTeam.teamInfo.teamID, symbol, bAffiliated);
		    match_ScoreBoardUI.unit_homeTeamInfo.SetTeamSymbolFromTeamID(homeTeam.teamInfo.teamID, symbol, bAffiliated);
        }

        if(game_InningInfoUI != null)
            game_InningInfoUI.Apply(gameInfo.ballCount, gameInfo.strikeCount, gameInfo.outCount);
    }

    public void Refresh()
    {
        if(match_ScoreBoardUI != null)
        {
            // Only scores change here; team info and team symbols are set by Apply alone.
            match_ScoreBoardUI.RefreshScore(gameScore);
            if(isRepositionNow)
            {
                Reposition();
                isRepositionNow = false;
            }                
        }

        if(game_InningInfoUI != null)
            game_InningInfoUI.Apply(gameInfo.ballCount, gameInfo.strikeCount, gameInfo.outCount);
    }

    /// <summary>
    /// Accepts the argument array of the delegate form and ignores it.
    /// </summary>
    public void Refresh(object[] args)
    {
        Refresh();
    }

    public void Reposition()
    {
        if(match_ScoreBoardUI != null)
        {
            match_ScoreBoardUI.ResetPosition();
            match_ScoreBoardUI.SetDrag(1.0f, 1.0f);
        }             
    }

    #region Match.IGameState
    public void OnEnter(Match.StateType state)
    {
        SetActive(state);
        if (isActive)
            Refresh();

        // ChangeInningEnd is not an active state, so no refresh runs here; the flag makes the next
        // active state's Refresh reposition the board.
        if (state == Match.StateType.ChangeInningEnd)
            isRepositionNow = true;
    }

    public void OnUpdate(Match.StateType state)
    {
    }

    public void OnExit(Match.StateType state)
    {
    }
    #endregion

    #region Match.IGameStateUI
    public void SetActive(Match.StateType state)
    {
        bool active = false;
        switch(state)
        {
            case Match.StateType.PitcherAdmission:
            case Match.StateType.BatterAdmission:
            case Match.StateType.PitchAndSteal:
            case Match.StateType.ThrowWait:
            case Match.StateType.ThrowStart:
            case Match.StateType.Throw:
            case Match.StateType.Hit:
            case Match.StateType.ThrowEnd:
            case Match.StateType.Hold:
            case Match.StateType.Control:
            case Match.StateType.ControlEnd:
            case Match.StateType.ChangePlayer:
                active = true;
                break;
            case Match.StateType.TurnEnd:
                // TurnEnd keeps the current visibility rather than changing it.
                active = isActive;
                break;
        }
        SetActive(active);
    }
    #endregion
}
