/*
 * Applies a defender's deferred action changes on each update. A reserved return or dugout action
 * and a forced next action each wait until m_Manager.CurTime passes their own start time. Each
 * then goes through SetAction and is cleared to eDR_NONE, so it fires only once. The file also
 * holds the run-timing math used to predict reach time and distance: accelerate for AccelTime,
 * then hold a constant speed. It also has a rule that turns a fast base cover into a slower
 * approach, and helpers that send run parameters to the animator.
 */
using Match;
using UnityEngine;

public partial class DefenseAI : PlayerAI
{
    /// <summary>
    /// Callback signatures for the defender's value flags and movement; SetMove and SetMoveAccel
    /// match the two DefenseMoveController.SetMove overloads.
    /// </summary>
    public delegate bool GetValue(DefenseValueType Type);

    public delegate void AddValue(DefenseValueType Type, bool Value);

    public delegate void ResetValue();

    public delegate void ResetMove();

    public delegate void SetMove(float StartTime, float EndTime, Vector3 startPos, Vector3 endPos);

    public delegate void SetMoveAccel(float Speed, float StartTime, float EndTime, Vector3 startPos, Vector3 endPos,
        float AccelTime);

    private void Update_ReserveAction()
    {
        switch (ReserveDirectionAction)
        {
            case DEFENSE_ACTION.eDR_END_RETURN:
            case DEFENSE_ACTION.eDR_GO_DUGOUT:
                if (m_Manager.CurTime > ReserveDirectionTime)
                {
                    // Pending movement is dropped before the reserved action starts, and clearing
                    // ReserveDirectionAction afterwards keeps the next update from starting it
                    // again.
                    ResetMoveDelegate();
                    SetAction(ReserveDirectionAction, Vector3.zero);
                    ReserveDirectionAction = DEFENSE_ACTION.eDR_NONE;
                }

                break;
        }

        // Every case waits for CurTime to pass ForcedNextActionStartTime, then calls SetAction
        // with the stored target position and time plus CurAction as the previous action, and
        // finally clears the forced action; until then the forced action stays pending and is
        // checked again on each update.
        switch (ForcedNextAction)
        {
            case DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW:
                if (m_Manager.CurTime > ForcedNextActionStartTime)
                {
                    // The exclamation is shown only when CheckCatchFailType returns true for the
                    // action being left.
                    if (CheckCatchFailType(CurAction))
                        Singleton<GameGlobal>.Inst.gameMgr.gameInterface.OnShowExclamationError(m_Player);
                    SetAction(ForcedNextAction, ForcedNextTargetPos, ForcedNextActionTargetTime, CurAction);
                    ForceNextAction(DEFENSE_ACTION.eDR_NONE, Vector3.zero);
                }

                break;

            case DEFENSE_ACTION.eDR_RELAY:
            case DEFENSE_ACTION.eDR_BASE_FAST_COVER:
                if (m_Manager.CurTime > ForcedNextActionStartTime)
                {
                    // Unlike the outfielder case, the error mark also requires that this
                    // defender's role is the one recorded in CatchErrorPlayerPosition.
                    if (m_Manager.CatchErrorPlayerPosition == m_Player.playerRole && CheckCatchFailType(CurAction))
                        Singleton<GameGlobal>.Inst.gameMgr.gameInterface.OnShowExclamationError(m_Player);
                    // The target base is copied into both MyBase and ActionBase before SetAction
                    // runs.
                    MyBase = ForcedNextActionTargetBase;
                    ActionBase = ForcedNextActionTargetBase;
                    SetAction(ForcedNextAction, ForcedNextTargetPos, ForcedNextActionTargetTime, CurAction);
                    ForceNextAction(DEFENSE_ACTION.eDR_NONE, Vector3.zero);
                }

                break;

            case DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY:
            case DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE:
            case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
                if (m_Manager.CurTime > ForcedNextActionStartTime)
                {
                    MyBase = ForcedNextActionTargetBase;
                    ActionBase = ForcedNextActionTargetBase;
                    SetAction(ForcedNextAction, ForcedNextTargetPos, ForcedNextActionTargetTime, CurAction);
                    ForceNextAction(DEFENSE_ACTION.eDR_NONE, Vector3.zero);
                }

                break;
            case DEFENSE_ACTION.eDR_BASE_RUN_AND_STEP:
            case DEFENSE_ACTION.eDR_BASE_RUN_AND_TAG:
                if (m_Manager.CurTime > ForcedNextActionStartTime)
                {
                    MyBase = ForcedNextActionTargetBase;
                    ActionBase = ForcedNextActionTargetBase;
                    SetAction(ForcedNextAction, ForcedNextTargetPos, ForcedNextActionTargetTime, CurAction);
                    ForceNextAction(DEFENSE_ACTION.eDR_NONE, Vector3.zero);
                    // A run-and-step play gives BALL_CATCH_TYPE.Step, a run-and-tag play gives BALL_CATCH_TYPE.RunBaseTag.
                    m_Manager.CatchType =
                        CurAction == DEFENSE_ACTION.eDR_BASE_RUN_AND_STEP ? BALL_CATCH_TYPE.Step : BALL_CATCH_TYPE.RunBaseTag;
                    m_Manager.ThrowTargetPlayer = E_PLAYER_POSITION.ePP_NONE;
                }

                break;

            case DEFENSE_ACTION.eDR_CATCH_THROW_BALL:
                // While the defender is still in eDR_BASE_FAST_COVER the catch-and-throw stays
                // pending even after its start time; Event_BaseCoverSlowDown likewise does nothing
                // while this action is pending.
                if (m_Manager.CurTime > ForcedNextActionStartTime && CurAction != DEFENSE_ACTION.eDR_BASE_FAST_COVER)
                {
                    ResetMoveDelegate();
                    m_Player.parameter.DefenderResetAllTRIGGER();
                    SetAction(ForcedNextAction, ForcedNextTargetPos, ForcedNextActionTargetTime, CurAction);
                    ForceNextAction(DEFENSE_ACTION.eDR_NONE, Vector3.zero);
                }

                break;
            case DEFENSE_ACTION.eDR_1B_SITUATION_END_THROW:
                if (m_Manager.CurTime > ForcedNextActionStartTime)
                {
                    ResetMoveDelegate();
                    m_Player.parameter.DefenderResetAllTRIGGER();
                    SetAction(ForcedNextAction, ForcedNextTargetPos, ForcedNextActionTargetTime, CurAction);
                    ForceNextAction(DEFENSE_ACTION.eDR_NONE, Vector3.zero);
                }

                break;
            case DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL:
                if (m_Manager.CurTime > ForcedNextActionStartTime)
                {
                    if (m_Manager.CatchErrorPlayerPosition == m_Player.playerRole && CheckCatchFailType(CurAction))
                    {
                        Singleton<GameGlobal>.Inst.gameMgr.gameInterface.OnShowExclamationError(m_Player);
                    }

                    ResetMoveDelegate();
                    // The runner judgement is taken at the bounce timing; a result of None means
                    // the runners are not notified.
                    var hitBallCatchType = m_Manager.RunnerJudgment_HitBall(RunnerBallJudgmentTiming.OnBound);
                    if (hitBallCatchType != HITBALL_CATCH_TYPE.None) m_Manager.playerMgr.runnerMgr.OnCatchRunnerState(false, hitBallCatchType);
                    // The bases are cleared to None instead of taking a target base, unlike the
                    // base-cover cases.
                    MyBase = DEFENSE_ACTION_BASE.None;
                    ActionBase = DEFENSE_ACTION_BASE.None;
                    SetAction(ForcedNextAction, ForcedNextTargetPos, ForcedNextActionTargetTime, CurAction);
                    ForceNextAction(DEFENSE_ACTION.eDR_NONE, Vector3.zero);
                }

                break;
            case DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH_REACH_BEFORE_BALL:
                if (m_Manager.CurTime > ForcedNextActionStartTime)
                {
                    ResetMoveDelegate();
                    m_Player.parameter.DefenderResetAllTRIGGER();
                    MyBase = DEFENSE_ACTION_BASE.None;
                    ActionBase = DEFENSE_ACTION_BASE.None;
                    SetAction(ForcedNextAction, ForcedNextTargetPos, ForcedNextActionTargetTime, CurAction);
                    ForceNextAction(DEFENSE_ACTION.eDR_NONE, Vector3.zero);
                }

                break;
            case DEFENSE_ACTION.eDR_GIVEUP_BASE:
                if (m_Manager.CurTime > ForcedNextActionStartTime)
                {
                    MyBase = ForcedNextActionTargetBase;
                    ActionBase = ForcedNextActionTargetBase;
                    SetAction(ForcedNextAction, ForcedNextTargetPos, ForcedNextActionTargetTime, CurAction);
                    ForceNextAction(DEFENSE_ACTION.eDR_NONE, Vector3.zero);
                }

                break;
        }
    }

    /// <summary>
    /// Returns an absolute time: StartTime plus the time to run fDist when speed rises linearly
    /// from 0 to fSpeed over fAccelTime and then stays constant. A negative fSpeed or fAccelTime
    /// selects DefenseRunSpeed or AccelTime.
    /// </summary>
    public float Calc_ReachTime_WithAccelerate(float fDist, float fSpeed = -1f, float fAccelTime = -1f)
    {
        if (fSpeed < 0f)
        {
            fSpeed = DefenseRunSpeed;
        }

        if (fAccelTime < 0f)
        {
            fAccelTime = AccelTime;
        }

        // num is the acceleration and num2 the distance covered while accelerating. With speed 6
        // and accel time 1, the acceleration is 6 and the accel distance 3; fDist 1.5 is reached
        // at sqrt(2 * 1.5 / 6) ≈ 0.71 and fDist 9 at 1 + (9 - 3) / 6 = 2, each added to StartTime.
        var num = fSpeed / fAccelTime;
        var num2 = fAccelTime * fSpeed / 2f;
        if (num2 > fDist) return StartTime + Mathf.Sqrt(2f * fDist / num);
        // With an accel time of 0, num2 is 0, so any non-negative distance takes this
        // constant-speed branch.
        return StartTime + fAccelTime + (fDist - num2) / fSpeed;
    }

    /// <summary>
    /// Inverse of Calc_ReachTime_WithAccelerate, except that fReachTime is a duration from the
    /// start of the run, not an absolute time, and the accel time always comes from the AccelTime
    /// field.
    /// </summary>
    public float Calc_ReachDist_WithAccelerate(float fReachTime, float fSpeed = -1f)
    {
        if (fSpeed < 0f)
        {
            fSpeed = DefenseRunSpeed;
        }

        var result = 0f;
        var num = 0f;
        // When AccelTime is 0 the guard keeps num at 0, and any non-negative fReachTime then gives
        // fReachTime * fSpeed.
        if (AccelTime > 0f)
        {
            num = fSpeed / AccelTime;
        }

        // With speed 6 and AccelTime 1, a reach time of 0.5 gives 6 * 0.25 * 0.5 = 0.75 and a
        // reach time of 2 gives 3 + 1 * 6 = 9, matching the reach-time example.
        if (fReachTime < AccelTime)
        {
            result = num * fReachTime * fReachTime * 0.5f;
        }
        else
        {
            result = num * AccelTime * AccelTime * 0.5f + (fReachTime - AccelTime) * fSpeed;
        }

        return result;
    }

    /// <summary>
    /// Acts only during a fast cover or a fast move near a base. It switches to applyAction when
    /// the runner found for ActionBase is missing, out or scored, or when ActionBase is first base
    /// on an easy infield fly.
    /// </summary>
    public void Event_BaseCoverSlowDown(DEFENSE_ACTION applyAction = DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE)
    {
        if (CurAction != DEFENSE_ACTION.eDR_BASE_FAST_COVER && CurAction != DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE) return;
        if (ForcedNextAction == DEFENSE_ACTION.eDR_CATCH_THROW_BALL) return;
        
        var ahead = m_Manager.playerMgr.runnerMgr.GetRunner(m_Manager.playerMgr.runnerMgr.GetRunnerAheadToBase((int)ActionBase));

        if (ahead == null || ahead.isOut || ahead.isScore)
        {
            ResetMoveDelegate();
            MyBase = ActionBase;
            SetAction(applyAction);
        }

        // This check is independent of the runner check, so both blocks can run in one call,
        // resetting the move and setting the action twice.
        if (ActionBase == DEFENSE_ACTION_BASE.Base1 && m_Manager.HitBallCatchType == HITBALL_CATCH_TYPE.EasyInfieldFly)
        {
            ResetMoveDelegate();
            MyBase = ActionBase;
            SetAction(applyAction);
        }
    }

    public void SetPositionForce(Vector3 vPos)
    {
        m_Player.SetPosition(vPos, true);
    }

    public void LookAtPosition(Vector3 vPos)
    {
        Rotator.ResetRotator();
        m_Player.LookAt(vPos);
    }

    /// <summary>
    /// Returns the forward direction of the player object's transform, not a position.
    /// </summary>
    public Vector3 GetFrontPosition()
    {
        return m_Player.playerObject.transform.forward;
    }

    public void AddCurrentTurnErrorCount()
    {
        // In a network game the error is also sent with the player's ID; the local count rises in
        // either case.
        if (gameMgr.isNetworkGame && m_Player != null) Match.Instance.matchProtocol.OnSend_N_MATCH_DEFENDER_ERROR(m_Player.playerID);
        currentTurnErrorCount++;
    }

    /// <summary>
    /// OnEnterAction runs only on a change from not playing to playing; repeated true calls and any
    /// false call only store the flag.
    /// </summary>
    public void SetPlay(bool play)
    {
        if (!Play && play)
        {
            Play = play;
            OnEnterAction();
        }
        else
        {
            Play = play;
        }
    }

    /// <summary>
    /// A runtype of 0 means the defender's stored RunType is used.
    /// </summary>
    public void RunTrigger(int runtype = 0)
    {
        if (runtype == 0)
        {
            runtype = RunType;
        }

        AddValueDelegate(DefenseValueType.Run, true);
        m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.RunType.ToString(), runtype);
        m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartRun.ToString());
        m_Player.parameter.SetParameterFLOAT(E_DEF_ANIMATOR_PARAM.RunBlend.ToString(),
            DefenseConst_No_TBL.Run_Blend_Max_Value);
    }

    public float CalcRunBlendValue()
    {
        // Average speed over the planned run: distance from m_vOrigPos to m_TargetPos divided by
        // the run duration. A zero duration with a non-zero distance gives infinite speed, which
        // falls to the last branch and, because Mathf.Lerp clamps t to 0..1, the maximum blend.
        var num = Vector3.Distance(m_vOrigPos, m_TargetPos) / (ReachTime - StartTime);
        var num2 = DefenseConst_No_TBL.Run_Blend_Max_Value;
        // Three linear pieces: speeds up to Min_Speed map to 0..Min_Value, up to Mid_Speed to
        // Min_Value..Mid_Value, and above that to Mid_Value..Max_Value, capped at Max_Value. With
        // the current constants, speed 2.25 gives t = 0.5 and a blend of 0.75, and speed 6 gives
        // 1.5.
        if (num <= DefenseConst_No_TBL.Run_Blend_Min_Speed)
        {
            var t = num / DefenseConst_No_TBL.Run_Blend_Min_Speed;
            num2 = Mathf.Lerp(0f, DefenseConst_No_TBL.Run_Blend_Min_Value, t);
        }
        else if (num <= DefenseConst_No_TBL.Run_Blend_Mid_Speed)
        {
            var t2 = (num - DefenseConst_No_TBL.Run_Blend_Min_Speed) /
                     (DefenseConst_No_TBL.Run_Blend_Mid_Speed - DefenseConst_No_TBL.Run_Blend_Min_Speed);
            num2 = Mathf.Lerp(DefenseConst_No_TBL.Run_Blend_Min_Value, DefenseConst_No_TBL.Run_Blend_Mid_Value, t2);
        }
        else
        {
            var t3 = (num - DefenseConst_No_TBL.Run_Blend_Mid_Speed) /
                     (DefenseConst_No_TBL.Run_Blend_Max_Speed - DefenseConst_No_TBL.Run_Blend_Mid_Speed);
            num2 = Mathf.Lerp(DefenseConst_No_TBL.Run_Blend_Mid_Value, DefenseConst_No_TBL.Run_Blend_Max_Value, t3);
        }

        return num2;
    }

    public void UpdateRadomFlyBallWait()
    {
    }

    public void SetupRandomFlyBallWait(bool bStart = false)
    {
    }

    /// <summary>
    /// True for the eight listed actions, including eDR_START_TOWARD_BALL and
    /// eDR_PITCHER_LOOK_THE_BALL, and false for every other action.
    /// </summary>
    public bool IsBaseCoveringAction()
    {
        switch (CurAction)
        {
            case DEFENSE_ACTION.eDR_RELAY:
            case DEFENSE_ACTION.eDR_BASE_FAST_COVER:
            case DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY:
            case DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE:
            case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
            case DEFENSE_ACTION.eDR_START_TOWARD_BALL:
            case DEFENSE_ACTION.eDR_PITCHER_LOOK_THE_BALL:
            case DEFENSE_ACTION.eDR_GIVEUP_BASE:
                return true;
        }

        return false;
    }
}
