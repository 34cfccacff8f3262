/*
 * Hosts two alternative match record panels, a text summary and a visual view, and switches
 * between them. Apply hands both panels the match data and routes their buttons to one click
 * handler. In game only the view is shown, and any button hides this whole object.
 */
using UnityEngine;

using Match;
using Manage;
using Card;

/// <summary>
/// 경기슈루내용
/// </summary>
public class MatchSituationRecordUI : UIBase
{
    public enum Record : int
    {
        None = -1,
        Text = 0,
        View = 1,
    }

    [SerializeField]
    MatchSituationTextUI uiMatchText;

    [SerializeField]
    MatchSituationViewUI uiMatchView;

    /// <summary>
    /// Set by Apply; decides whether a button click swaps panels or hides this object.
    /// </summary>
    bool isInGame = false;

    #region Init, Clear
    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }
    #endregion

    public void Apply(GameSituation situation, TeamRecord teamRec, TeamRecord otherRec, string awayTeam, string homeTeam, bool isInGame = false)
    {
        this.isInGame = isInGame;

        SetActiveMainRecord(!isInGame);

        if (null != uiMatchText)
        {
            uiMatchText.onClickButton = OnClickRecord;
            uiMatchText.Init();
            uiMatchText.Apply(situation, teamRec, otherRec);
        }

        if (null != uiMatchView)
        {
            uiMatchView.onClickButton = OnClickRecord;
            uiMatchView.Init();
            uiMatchView.Apply(situation, awayTeam, homeTeam, isInGame);
        }
    }

    public void RefreshTextUI()
    {
        uiMatchText.RefreshSort();
    }

    #region MatchSituationRecordUI - Logic
    void OnClickRecord(Record type)
    {
        if (isInGame)
        {
            UIUtil.SetActive(gameObject, false);
        }
        else
        {
            switch (type)
            {
                case Record.Text:
                    {
                        SetActiveMainRecord(true);
                    }
                    break;

                case Record.View:
                    {
                        SetActiveMainRecord(false);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// The text panel gets isActive and the view its opposite. The view's notice scroll is switched
    /// on each time, before the view itself is toggled.
    /// </summary>
    void SetActiveMainRecord(bool isActive)
    {
        if (null != uiMatchText) UIUtil.SetActive(uiMatchText, isActive);

        if (null != uiMatchView)
        {
            uiMatchView.SetActiveNoticeScroll(true);
            UIUtil.SetActive(uiMatchView, !isActive);
        }
    }
    #endregion
}
