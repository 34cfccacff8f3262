/*
 * Sub-scene shown after a turn-versus match. Enter switches the app scene, activates
 * TurnVersusResultUI, wires the view's next, grade-info and game-record buttons to this class,
 * then forces the result page. Exit deactivates that UI and drops the reference. Next moves to the
 * Main sub-scene, and Back requests MatchResult, this scene's own type.
 */
using System;

using UnityEngine;
using Manage;

public class TurnVersusResult : TurnVersusSubScene
{
    private TurnVersusResultUI matchResultUI = null;

    public TurnVersusResult(TurnVersusScene root, bool bRootScene, bool bBackScene)
        : base(root, Type.MatchResult, bRootScene, bBackScene)
    {
        
    }

    public enum Page
    {
        None = -1,

        ResultView,

        Max,
    }

    /// <summary>
    /// Starts at Max so that no real page counts as current; Enter also forces the page, so
    /// re-entering always redraws.
    /// </summary>
    private Page currPage = Page.Max;
    public Page resultPage { get { return currPage; } }

    public override void Enter()
    {
        base.Enter();

        AppScene.Change((int)sceneType);

        matchResultUI = sceneUI.ActiveUI(Type.MatchResult) as TurnVersusResultUI;
        // If the active UI is not a TurnVersusResultUI, the callbacks are left unwired.
        if (null != matchResultUI)
        {
            matchResultUI.uiResultView.onClickNext = OnNextPage;
            matchResultUI.uiResultView.onClickGradeInfo = OnClickGradeInfo;
            matchResultUI.uiResultView.onClickGameRecord = OnClickGameRecord;
        }

        OnChangePage(Page.ResultView, true);

        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(915050));
    }

    public override void Exit()
    {
        sceneUI.InActiveUI(TurnVersusSubScene.Type.MatchResult);
        matchResultUI             = null;

        base.Exit();
    }

    public override bool OnBack()
    {
        scene.StateChange(TurnVersusSubScene.Type.MatchResult);
        // Returning true marks Back as handled by this scene.
        return true;
    }

    private void OnNextPage()
    {
        scene.StateChange(TurnVersusSubScene.Type.Main);
    }

    private void OnChangePage(Page page, bool force = false)
    {
        // Asking for the current page again does nothing unless force is set.
        if (currPage == page && !force)
            return;

        currPage = page;

        switch (page)
        {
            case Page.ResultView:
                matchResultUI.ActiveResultView(turnVsMgr);
                break;
        }
    }

    void OnClickGradeInfo()
    {
        TurnVersusGradeInfoBoxUI.Open();
    }

    void OnClickGameRecord()
    {
        // The history box always gets the user's team record first. The away record leads when the
        // user is away, otherwise the home record. Team infos are passed in away, home order in
        // both branches.
        if(turnVsMgr.matchDataMgr.teamMgr.awayTeam.isUserTeam)
        {
            TurnVersusHistoryBoxUI.Open(turnVsMgr.matchDataMgr.gameResult.awayTeamRecord, turnVsMgr.matchDataMgr.gameResult.homeTeamRecord, turnVsMgr.matchDataMgr.gameResult, turnVsMgr.matchDataMgr.teamMgr.awayTeam,
                                        turnVsMgr.matchDataMgr.teamMgr.homeTeam, true);
        }
        else
        {
            TurnVersusHistoryBoxUI.Open(turnVsMgr.matchDataMgr.gameResult.homeTeamRecord, turnVsMgr.matchDataMgr.gameResult.awayTeamRecord, turnVsMgr.matchDataMgr.gameResult, turnVsMgr.matchDataMgr.teamMgr.awayTeam,
                                        turnVsMgr.matchDataMgr.teamMgr.homeTeam, true);
        }
    }
}
