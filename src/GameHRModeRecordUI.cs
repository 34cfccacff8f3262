/*
 * Shows the player's home run derby record: goal points, current and best points, the home run
 * count, and current and best distance. The values come through a chain of properties from the
 * data manager's derby data down to the user's player, and each falls back to 0 when a link in
 * that chain is null. Apply refreshes every label on Init and on entering PitchAndSteal. When it
 * finds a positive point total, it plays the score animation and sets a flag that the next
 * EndEffect call turns into the record effect.
 */
using UnityEngine;

using Match;

// 홈런존에서 기록한 정보
// 맞춘공
// 점수
// 거리
public class GameHRModeRecordUI : UIBase, IGameStateUI
{
    #region ########## variables ##########
    [SerializeField]
    UILabel label_GoalPoint;
    [SerializeField]
    UITweenNumber label_MyPoint;
    [SerializeField]
    UILabel label_CurrPoint;
    [SerializeField]
    UILabel label_HRCount;
    [SerializeField]
    UILabel label_Distance;
    [SerializeField]
    Unit.StringUIs unit_Strings = new Unit.StringUIs(4);
    [SerializeField]
    Animation animation_Score;
    [SerializeField]
    GameObject eff_HRRecord = null;

    /// <summary>
    /// Set by Apply when a positive point total is shown and consumed by EndEffect, so each such
    /// Apply shows the record effect at most once.
    /// </summary>
    bool bEffectActive = false;

    #region ##### GameMgr ##########################################################################################################################
    GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    DataManager dataMgr { get { return Match.Instance.dataMgr; } }
    HRDerby hrData { get { return dataMgr.hrDerby; } }
    HRDerbyRound playerRound { get { return (hrData != null) ? hrData.GetPlayerRound() : null; } }
    HRDerbyPlayerEx hrPlayer { get { return (playerRound != null) ? playerRound.GetUserPlayer() : null; } }
    #endregion ##########################################################################################################################

    int myPoint { get { return (hrPlayer != null) ? hrPlayer.curPoint : 0; } }
    int bestPoint { get { return (hrPlayer != null) ? hrPlayer.maxPoint : 0; } }
    /// <summary>
    /// The goal comes from the goal table keyed by the best score, so it changes when maxPoint
    /// rises.
    /// </summary>
    int goalPoint { get { return HomerunGoalPointTBL.GetGoalPoint(bestPoint); } }
    int hrCount { get { return (hrPlayer != null) ? hrPlayer.totalCount : 0; } }
    /// <summary>
    /// Distances are cast to int, so 123.9 shows as 123.
    /// </summary>
    int curDist { get { return (hrPlayer != null) ? (int)hrPlayer.curDistance : 0; } }
    int maxDist { get { return (hrPlayer != null) ? (int)hrPlayer.maxDistance : 0; } }
    #endregion ##########################################################################################################################

    #region ########## public ##########
    #region ##### UIManager ##########################################################################################################################
    public override void Init()
    {
        base.Init();

        ApplyStrings();

        Apply();
    }
    #endregion ##########################################################################################################################

    #region ##### Method ##########################################################################################################################
    public void Apply()
    {
        if (label_GoalPoint != null)
        {
            UIUtil.SetLabel(label_GoalPoint, GetPointString(goalPoint));
        }

        if (label_MyPoint != null)
        {
            label_MyPoint.Set(myPoint);
        }

        // Current points come from the active play module, and only when it is the home run
        // module; in any other module the label keeps its old text.
        if ((label_CurrPoint != null) && gameMgr.gameModule.curModule.GetModuleType() == Match.PlayModuleType.HomerunMode)
        {
            HomerunModeModule modeMoudle = gameMgr.gameModule.curModule as HomerunModeModule;
            float point = modeMoudle.hrPoint.totalPoint;
            // A zero or negative total clears the label and skips both the animation and the
            // effect flag.
            if (point > 0)
            {
                UIUtil.SetLabel(label_CurrPoint, modeMoudle.hrPoint.totalPoint.ToString());

                if (animation_Score != null)
                {
                    animation_Score.Play("Eff_HR_RecordUI_Score");
                }
                // 이펙트
                bEffectActive = true;
            }
            else
            {
                UIUtil.SetLabel(label_CurrPoint, string.Empty);
            }
        }

        if (label_HRCount != null)
        {
            UIUtil.SetLabel(label_HRCount, hrCount.ToString());
        }

        if (label_Distance != null)
        {
            UIUtil.SetLabel(label_Distance, GetDistanceString());
        }
    }
    #endregion ##########################################################################################################################
    
    void ApplyStrings()
    {
        // The four static string slots are filled once from Init and are not touched by Apply.
        Unit.StringUIs.SetLabel(unit_Strings, 0, 910091);
        Unit.StringUIs.SetLabel(unit_Strings, 1, 910092);
        Unit.StringUIs.SetLabel(unit_Strings, 2, 910093);
        Unit.StringUIs.SetLabel(unit_Strings, 3, 910094);
    }

    string GetPointString(int point)
    {
        // The "n0" format adds group separators and no decimals, so 12345 shows as "12,345" in
        // cultures that group with commas.
        return string.Format("{0:n0}", point);
    }

    string GetDistanceString()
    {
        // Current distance goes on the first line and best distance in brackets below it; 120 and
        // 135 give "120\n(135)".
        return string.Format("{0}\n({1})", curDist, maxDist);
    }

    public void EndEffect()
    {
        if (eff_HRRecord != null)
        {
            // Shows the effect if Apply set the flag and hides it otherwise, then resets the flag.
            UIUtil.SetActive(eff_HRRecord, bEffectActive);
            bEffectActive = false;
        }
    }

    #region ##### IGameStateUI ##########################################################################################################################
    public void OnEnter(StateType state)
    {
        SetActive(state);
        if (isActive == false) { return; }

        // detail
        switch (state)
        {
            // Labels refresh only on entering PitchAndSteal; the other visible states keep the
            // values written then.
            case StateType.PitchAndSteal:
                Apply();
                break;
        }
    }

    public void OnUpdate(StateType state)
    {

    }
    public void OnExit(StateType state)
    {

    }

    public void SetActive(StateType state)
    {
        bool bActive = false;

        // The panel is visible during MatchInfo and from PitchAndSteal through TurnEnd, and hidden
        // in every other state.
        switch (state)
        {
            case StateType.PitchAndSteal:
            case StateType.ThrowWait:
            case StateType.ThrowStart:
            case StateType.Throw:
            case StateType.Hit:
            case StateType.ThrowEnd:
            case StateType.Hold:
            case StateType.Control:
            case StateType.ControlEnd:
            case StateType.TurnEnd:
            case StateType.MatchInfo:
                bActive = true;
                break;
        }

        SetActive(bActive);
    }
    #endregion ##########################################################################################################################
    #endregion ##########################################################################################################################

}
