/*
 * Wraps the result screen: it initialises the result view, fills the top bar with the week, a
 * title text and the club's own stadium, and relays the view's game-record and next clicks to its
 * own actions.
 */
using UnityEngine;
using System;
using Match;

public class ClubOccupyMatchResultSceneUI : UIBase
{
    #region Field

    [SerializeField]
    ClubOccupyMatchResultViewUI uiView;
    [SerializeField]
    ClubOccupyFieldTopBarUI uiTopBar;

    public Action onClickGameRecord;
    public Action onClickNext;

    #endregion

    #region Override
    public override void Init()
    {
        base.Init();

        if (null != uiView)
        {
            uiView.Init();
        }
    }
    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(Club.OccupyManager occupyMgr)
    {
        SetTopBar(occupyMgr);
        SetResultView(occupyMgr);
    }

    private void SetTopBar(Club.OccupyManager occupyMgr)
    {
        if (null != uiTopBar)
        {
            // The top bar shows the club's own stadium from myClub, not a selected one.
            uiTopBar.Apply_Result(occupyMgr.weeklyIdx, 970646, occupyMgr.myClub.stadiumID);
        }
    }

    private void SetResultView(Club.OccupyManager occupyMgr)
    {
        if (null != uiView)
        {
            // Callbacks are set before Apply, so the view is wired to these relays when it is
            // drawn.
            uiView.onClickGameRecord = OnClickGameRecord;
            uiView.onClickNext = OnClickNext;
            uiView.Apply(occupyMgr);
        }
    }

    #endregion

    #region Callback
    void OnClickGameRecord()
    {
        if (null != onClickGameRecord)
            onClickGameRecord();
    }

    void OnClickNext()
    {
        if (null != onClickNext)
        {
            onClickNext();
        }
    }
    #endregion
}
