/*
 * Result view for a finished turn-versus match. It fills the inherited result board, score board,
 * pitcher record and versus-grade groups from the manager's match data. Its three buttons forward
 * to delegates that the owning scene assigns.
 */
using UnityEngine;

public class TurnVersusMatchResultViewUI : MatchResultGroupUI
{
    #region SERIALIZED_FIELD
    [SerializeField] private Unit.StringUIs stringUIs;
    #endregion

    #region PROPERTY
    public dgOnUIEvent onClickGradeInfo { get; set; }
    public dgOnUIEvent onClickGameRecord { get; set; }
    public dgOnUIEvent onClickNext { get; set; }
    #endregion

    #region INHERITED_PROPERTY
    public override void Init()
    {
        base.Init();

        StaticUIs();
    }

    public override void Clear()
    {
        base.Clear();
    }
    #endregion

    private void StaticUIs()
    {
        // Four fixed labels are set once during Init.
        Unit.StringUIs.SetLabel(stringUIs, 0, 915009);
        Unit.StringUIs.SetLabel(stringUIs, 1, 915029);
        Unit.StringUIs.SetLabel(stringUIs, 2, 912058);
        Unit.StringUIs.SetLabel(stringUIs, 3, 900081);
    }

    public void Apply(TurnVersusManager turnVsMgr)
    {
        Match.TeamInfo awayTeam = turnVsMgr.matchDataMgr.teamMgr.awayTeam;
        Match.TeamInfo homeTeam = turnVsMgr.matchDataMgr.teamMgr.homeTeam;
        Match.GameResult gameResult = turnVsMgr.matchDataMgr.gameResult;

        // Each group is filled only when it is valid, so an absent group is skipped rather than
        // failing.
        if (groupResultBoard.isValid)
            groupResultBoard.uiObject.Apply(awayTeam, homeTeam, gameResult.gameScore);

        if (groupScoreBoard.isValid)
            groupScoreBoard.uiObject.Apply(awayTeam, homeTeam, gameResult.gameScore);

        // The pitcher record gets the game result plus whether the home team is the user's.
        if (groupPitcherRec.isValid)
            groupPitcherRec.uiObject.Apply(gameResult, homeTeam.isUserTeam);

        if (groupVersusGrade.isValid)
            groupVersusGrade.uiObject.Apply(turnVsMgr);

    }

    #region INPUT_HANDLER
    /// <summary>
    /// Each handler checks its delegate, so an unassigned callback makes its button do nothing.
    /// </summary>
    public void OnClickGradeInfo()
    {
        if (onClickGradeInfo != null)
            onClickGradeInfo();
    }

    public void OnClickGameRecord()
    {
        if (onClickGameRecord != null)
            onClickGameRecord();
    }

    public void OnClickNext()
    {
        if (onClickNext != null)
            onClickNext();
    }
    #endregion
}
