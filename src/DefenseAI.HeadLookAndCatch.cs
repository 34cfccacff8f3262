/*
 * Drives a fielder's per-update reactions through four private routines, each switching on
 * CurAction. UpdateHeadLookAt chooses the head-look target or turns the head-look component off.
 * UpdateCatch and UpdateBaseStep time catch, miss and base-touch animations against
 * MotionStartTime, ReachTime and m_Manager.CurTime, and hand off to NextAction or
 * eDR_JUST_LOOK_THE_BALL when a miss sequence ends. These routines share the Catch, Ready, Stop
 * and Run flags read with GetValueDelegate and set with AddValueDelegate. Each flag guards a block
 * so that its triggers fire on the first qualifying call and are skipped on later ones.
 * Set_TagType picks the tag animation from where the relevant runner is coming from.
 */
using UnityEngine;

public partial class DefenseAI : PlayerAI
{
    /// <summary>
    /// Sets HeadLookComponent.TargetPos or its enabled state from the current action. Actions not
    /// listed fall to the default case and leave the component untouched. Several branches enable
    /// or disable the component, and other branches only move the target, so they inherit whatever
    /// enabled state an earlier call left.
    /// </summary>
    private void UpdateHeadLookAt()
    {
        // Fielders without a head-look component skip all head tracking.
        if (HeadLookComponent == null)
        {
            return;
        }
        Vector3 ballPos = ballMgr.GetBallPos();
        Vector3 vector = ballPos;
        // vector is a look point at the ball's ground position raised to a fixed 1.8 height, so
        // the head stays level while the ball is low.
        vector.y = 1.8f;
        switch (CurAction)
        {
            case DEFENSE_ACTION.eDR_PITCHER_LOOK_THE_BALL:
            case DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE:
            case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
            case DEFENSE_ACTION.eDR_START_TOWARD_BALL:
                // A ball above 3 is tracked directly; otherwise the flattened point is used.
                // Example: a ball at (10, 5, 20) is looked at as is, while a ball at (10, 0.5, 20)
                // gives the target (10, 1.8, 20).
                if (ballPos.y > 3f)
                {
                    HeadLookComponent.TargetPos = ballPos;
                    return;
                }
                HeadLookComponent.TargetPos = vector;
                return;
            // Base-cover states always use the flattened point, whatever the ball's height.
            case DEFENSE_ACTION.eDR_BASE_FAST_COVER:
            case DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY:
            case DEFENSE_ACTION.eDR_BASE_REACHING:
            case DEFENSE_ACTION.eDR_BASE_REACH_END:
            case DEFENSE_ACTION.eDR_BASE_CLEAR:
            case DEFENSE_ACTION.eDR_BASE_ROAMING:
                HeadLookComponent.TargetPos = vector;
                return;
            case DEFENSE_ACTION.eDR_JUMP_CATCH_MISS:
            case DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL_MISS:
            case DEFENSE_ACTION.eDR_RELAY:
                // These states read the ball position again instead of using ballPos; the result
                // is the same value, unmodified in height.
                HeadLookComponent.TargetPos = ballMgr.GetBallPos();
                return;
            case DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL:
            case DEFENSE_ACTION.eDR_ON_BASE:
                // The Ready flag is the switch here: while it is set the head follows the ball,
                // and while it is clear the component is disabled.
                if (GetValueDelegate(DefenseValueType.Ready))
                {
                    HeadLookComponent.enabled = true;
                    HeadLookComponent.TargetPos = ballMgr.GetBallPos();
                    return;
                }
                HeadLookComponent.enabled = false;
                return;
            case DEFENSE_ACTION.eDR_OUTFIELDER_HOMERUN_FOLLOW:
            case DEFENSE_ACTION.eDR_DIVING_MISS:
            case DEFENSE_ACTION.eDR_PITCHER_BACKUP:
            case DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW:
            case DEFENSE_ACTION.eDR_OUTFIELDER_FENSEPLAY_FOLLOW:
            case DEFENSE_ACTION.eDR_BASE_COVER_SLOW_DOWN:
            case DEFENSE_ACTION.eDR_FENCE_PLAY_TRACKING:
            case DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH:
            case DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH_REACH_BEFORE_BALL:
            case DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH:
            case DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH_FAIL:
            case DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH_GIVEUP:
            case DEFENSE_ACTION.eDR_CATCH_THROW_BALL:
            case DEFENSE_ACTION.eDR_MOVE_CATCH_THROW_ERROR_BALL:
            case DEFENSE_ACTION.eDR_RUN_CATCH_THROW_BALL:
            case DEFENSE_ACTION.eDR_SLOW_DOWN:
                // Once the Catch flag is set for these states, head tracking stops; until then the
                // head follows the raw ball position.
                if (GetValueDelegate(DefenseValueType.Catch))
                {
                    HeadLookComponent.enabled = false;
                    return;
                }
                HeadLookComponent.TargetPos = ballMgr.GetBallPos();
                return;
            case DEFENSE_ACTION.eDR_CATCH_FLY_BALL:
            case DEFENSE_ACTION.eDR_DIVING_CATCH_FLY_BALL:
            case DEFENSE_ACTION.eDR_DIVING_CATCH_GROUND_BALL:
            case DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL:
            case DEFENSE_ACTION.eDR_CATCH_GROUND_BALL_REACH_BEFORE_BALL:
            case DEFENSE_ACTION.eDR_MUF_FLY_BALL:
            case DEFENSE_ACTION.eDR_FUMBLE_TUNNEL:
                // For catch states the shared m_Manager.BallCatchDone flag ends head tracking, so
                // the head stops following the ball once any catch is done, not only this
                // fielder's.
                if (m_Manager.BallCatchDone)
                {
                    HeadLookComponent.enabled = false;
                    return;
                }
                HeadLookComponent.TargetPos = ballMgr.GetBallPos();
                return;
            case DEFENSE_ACTION.eDR_CATCHER_LOOK_THROW_TARGET:
                // The head aims at ThrowTargetPos while the body is turned separately toward
                // m_TargetPos. The LookRotation input keeps its height difference, so the body can
                // tilt when the two points differ in y.
                HeadLookComponent.TargetPos = ThrowTargetPos;
                m_Player.playerObject.transform.rotation = Quaternion.LookRotation(m_TargetPos - m_Player.GetPosition());
                return;
            case DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT:
            case DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_STEP:
                // Runner tracking begins only 0.5 after StartTime. Example: with StartTime 10.0
                // the branch opens once CurTime passes 10.5, and the component is disabled before
                // that.
                if (StartTime + 0.5f < m_Manager.CurTime)
                {
                    HeadLookComponent.enabled = true;
                    PlayerAIAttack runner3B = null;
                    PlayerAIAttack runner2B = null;
                    PlayerAIAttack runner1B = null;
                    PlayerAIAttack batter = null;
                    PlayerAIAttack lookTarget = null;
                    runner3B = gameMgr.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_3B);
                    runner2B = gameMgr.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_2B);
                    runner1B = gameMgr.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_1B);
                    batter = gameMgr.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_BATTER);
                    // Candidates are checked in the order 3B, 2B, 1B, batter. The first one that
                    // is present, not out, not scored and not standing on ActionBase becomes the
                    // look target, so lead runners take priority.
                    if (runner3B != null && !runner3B.isOut && !runner3B.isScore && runner3B.currentBase != (int)ActionBase)
                    {
                        lookTarget = runner3B;
                    }
                    else if (runner2B != null && !runner2B.isOut && !runner2B.isScore && runner2B.currentBase != (int)ActionBase)
                    {
                        lookTarget = runner2B;
                    }
                    else if (runner1B != null && !runner1B.isOut && !runner1B.isScore && runner1B.currentBase != (int)ActionBase)
                    {
                        lookTarget = runner1B;
                    }
                    else if (batter != null && !batter.isOut && !batter.isScore && batter.currentBase != (int)ActionBase)
                    {
                        lookTarget = batter;
                    }
                    if (lookTarget != null)
                    {
                        Vector3 position = lookTarget.m_Player.GetPosition();
                        // Looks at the runner's ground position raised to 1.6 rather than at the
                        // runner's pivot height.
                        position.y = 1.6f;
                        HeadLookComponent.TargetPos = position;
                        return;
                    }
                    // With no runner left to watch, the head-look component is turned off.
                    HeadLookComponent.enabled = false;
                    return;
                }
                HeadLookComponent.enabled = false;
                return;
            default:
                return;
        }
    }

    /// <summary>
    /// Fires catch and miss animation triggers and runner judgments at set offsets from
    /// MotionStartTime or ReachTime. Some miss states end by moving to NextAction through
    /// TryNextAction, or to eDR_JUST_LOOK_THE_BALL when NextAction is eDR_NONE. Some catch states
    /// delegate to UpdateStopAndCatch, UpdateStopAndCatch_FensePlay, UpdateFlyCatch or
    /// UpdateFlyCatchFail.
    /// </summary>
    private void UpdateCatch()
    {
        switch (CurAction)
        {
            case DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_FLY_BALL:
            case DEFENSE_ACTION.eDR_DIVING_CATCH_FLY_BALL:
            case DEFENSE_ACTION.eDR_DIVING_CATCH_GROUND_BALL:
            case DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_GROUND_BALL:
                // The window opens 0.1 before MotionStartTime, which starts the animation slightly
                // early. Example: MotionStartTime 5.0 and CurTime 4.95 give 5.0 < 5.05, so
                // StartCatch fires. The Catch flag set below keeps the trigger from firing again.
                if (MotionStartTime < m_Manager.CurTime + 0.1f && !GetValueDelegate(DefenseValueType.Catch))
                {
                    m_Player.parameter.SetParameterTRIGGER("StartCatch", true, 0);
                    AddValueDelegate(DefenseValueType.Catch, true);
                }
                break;
            case DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_MISS:
                if (MotionStartTime < m_Manager.CurTime + 0.1f && !GetValueDelegate(DefenseValueType.Catch))
                {
                    m_Player.parameter.SetParameterTRIGGER("StartCatch", true, 0);
                    AddValueDelegate(DefenseValueType.Catch, true);
                }
                // The action ends only after the catch trigger has fired and
                // DefenseConst_No_TBL.Fumble_Delay has passed since MotionStartTime.
                if (m_Manager.CurTime > MotionStartTime + DefenseConst_No_TBL.Fumble_Delay && GetValueDelegate(DefenseValueType.Catch))
                {
                    if (NextAction != DEFENSE_ACTION.eDR_NONE)
                    {
                        TryNextAction();
                    }
                    else
                    {
                        SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
                    }
                    return;
                }
                break;
            case DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL:
                // This state also requires bStart. It clears all defender triggers before
                // StartCatch, so triggers queued during the run cannot compete with the catch.
                if (bStart && MotionStartTime < m_Manager.CurTime + 0.1f && !GetValueDelegate(DefenseValueType.Catch))
                {
                    m_Player.parameter.DefenderResetAllTRIGGER();
                    m_Player.parameter.SetParameterTRIGGER("StartCatch", true, 0);
                    AddValueDelegate(DefenseValueType.Catch, true);
                }
                break;
            case DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL_MISS:
                // The fail animation starts 0.4 before ReachTime. Example: with ReachTime 3.0 it
                // fires once CurTime exceeds 2.6.
                if (m_Manager.CurTime + 0.4f > ReachTime && !GetValueDelegate(DefenseValueType.Catch))
                {
                    AddValueDelegate(DefenseValueType.Catch, true);
                    m_Player.parameter.SetParameterTRIGGER("StartCatchFail", false, 0);
                }
                // The Ready flag is a second one-shot guard. It runs the runner judgment once, 0.5
                // after motion start, as the ball is treated as bounding past. An INVALID result
                // leaves runner state unchanged.
                if (MotionStartTime + 0.5f < m_Manager.CurTime && !GetValueDelegate(DefenseValueType.Ready))
                {
                    AddValueDelegate(DefenseValueType.Ready, true);
                    HITBALL_CATCH_TYPE missCatchType = m_Manager.RunnerJudgment_HitBall(RunnerBallJudgmentTiming.OnBound, MyMissCatchType);
                    if (missCatchType != HITBALL_CATCH_TYPE.INVALID)
                    {
                        m_Manager.playerMgr.runnerMgr.OnCatchRunnerState(false, missCatchType);
                    }
                }
                // The miss sequence lasts until 1 past ReachTime, then control passes on.
                if (m_Manager.CurTime > ReachTime + 1f)
                {
                    if (NextAction != DEFENSE_ACTION.eDR_NONE)
                    {
                        TryNextAction();
                        return;
                    }
                    SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
                    return;
                }
                break;
            case DEFENSE_ACTION.eDR_JUMP_CATCH:
            case DEFENSE_ACTION.eDR_CATCH_GROUND_BALL_REACH_BEFORE_BALL:
            case DEFENSE_ACTION.eDR_FUMBLE_TUNNEL:
                UpdateStopAndCatch();
                break;
            case DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH_REACH_BEFORE_BALL:
                UpdateStopAndCatch_FensePlay();
                break;
            case DEFENSE_ACTION.eDR_JUMP_CATCH_MISS:
                // The jump miss runs on a fixed timeline: the fail trigger and a body turn at
                // MotionStartTime, a turn toward the catcher target at +1.25, and exit at +1.5.
                if (MotionStartTime < m_Manager.CurTime && !GetValueDelegate(DefenseValueType.Catch))
                {
                    AddValueDelegate(DefenseValueType.Catch, true);
                    m_Player.parameter.SetParameterTRIGGER("StartCatchFail", false, 0);
                    // For CatchType 3 the body turns along Vector3.zero - TargetPosition, the
                    // direction from TargetPosition toward the origin. Other types use
                    // BodyRotation_TargetPos.
                    if (CatchType == 3)
                    {
                        Rotator.SetRotate(Vector3.zero - TargetPosition, 0.5f, -1f);
                    }
                    else
                    {
                        m_Player.aiDefense.BodyRotation_TargetPos();
                    }
                }
                if (MotionStartTime + 1.25f < m_Manager.CurTime && !GetValueDelegate(DefenseValueType.Ready))
                {
                    AddValueDelegate(DefenseValueType.Ready, true);
                    Rotator.SetRotate(m_Manager.CatcherTargetPos - TargetPosition, 0.5f, -1f);
                }
                if (m_Manager.CurTime > MotionStartTime + 1.5f)
                {
                    if (NextAction != DEFENSE_ACTION.eDR_NONE)
                    {
                        TryNextAction();
                        return;
                    }
                    SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
                    return;
                }
                break;
            // The diving miss uses the same flag pattern with its own offsets: the fail trigger at
            // +0, the runner judgment at +0.5, then a turn toward BallCatchTargetPosition and exit
            // at +2.
            case DEFENSE_ACTION.eDR_DIVING_MISS:
                if (MotionStartTime < m_Manager.CurTime && !GetValueDelegate(DefenseValueType.Catch))
                {
                    BodyRotation_TargetPos();
                    m_Player.parameter.SetParameterTRIGGER("StartCatchFail", true, 0);
                    AddValueDelegate(DefenseValueType.Catch, true);
                }
                if (MotionStartTime + 0.5f < m_Manager.CurTime && !GetValueDelegate(DefenseValueType.Ready))
                {
                    AddValueDelegate(DefenseValueType.Ready, true);
                    HITBALL_CATCH_TYPE divingCatchType = m_Manager.RunnerJudgment_HitBall(RunnerBallJudgmentTiming.OnBound, MyMissCatchType);
                    if (divingCatchType != HITBALL_CATCH_TYPE.INVALID)
                    {
                        m_Manager.playerMgr.runnerMgr.OnCatchRunnerState(false, divingCatchType);
                    }
                }
                if (MotionStartTime + 2f < m_Manager.CurTime)
                {
                    Rotator.SetRotate(m_Manager.BallCatchTargetPosition - m_Player.GetFootStepPos_YZero(), 0.2f, -1f);
                    if (NextAction != DEFENSE_ACTION.eDR_NONE)
                    {
                        TryNextAction();
                        return;
                    }
                    SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
                    return;
                }
                break;
            case DEFENSE_ACTION.eDR_MUF_FLY_BALL:
                UpdateFlyCatchFail();
                break;
            case DEFENSE_ACTION.eDR_CATCH_FLY_BALL:
                UpdateFlyCatch();
                break;
            case DEFENSE_ACTION.eDR_RUN_CATCH_THROW_BALL:
                if (m_Manager.CurTime > MotionStartTime && !GetValueDelegate(DefenseValueType.Catch))
                {
                    AddValueDelegate(DefenseValueType.Catch, true);
                    // v is the ball's displacement from its start position to GetPosition(1f),
                    // negated, so it points back toward where the ball came from. The catch-throw
                    // variant is chosen from that direction.
                    Vector3 v = -1f * (ballMgr.ballPhysics.GetPosition(1f) - ballMgr.ballPhysics.GetStartPos());
                    BALL_CATCH_DIRECTION direction = Is_Forehand_Or_BackHand_Or_Front_Or_Back(v);
                    // RunCatchThrowType maps Front to 1, ForeHand to 2 and BackHand to 3. For
                    // Back, the direction is re-split into forehand or backhand. If that split
                    // returns neither, or another direction value comes back, no type is set on
                    // this call, but the RunCatchThrow trigger below still fires.
                    switch (direction)
                    {
                        case BALL_CATCH_DIRECTION.Front:
                            m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.RunCatchThrowType.ToString(), 1);
                            break;
                        case BALL_CATCH_DIRECTION.BackHand:
                            m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.RunCatchThrowType.ToString(), 3);
                            break;
                        case BALL_CATCH_DIRECTION.ForeHand:
                            m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.RunCatchThrowType.ToString(), 2);
                            break;
                        case BALL_CATCH_DIRECTION.Back:
                            {
                                BALL_CATCH_DIRECTION b = Is_Forehand_Or_BackHand(v);
                                if (b == BALL_CATCH_DIRECTION.BackHand)
                                {
                                    m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.RunCatchThrowType.ToString(), 3);
                                }
                                else if (b == BALL_CATCH_DIRECTION.ForeHand)
                                {
                                    m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.RunCatchThrowType.ToString(), 2);
                                }
                                break;
                            }
                    }
                    m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.RunCatchThrow.ToString(), true, 0);
                }
                break;
            case DEFENSE_ACTION.eDR_MOVE_CATCH_THROW_ERROR_BALL:
                if (MotionStartTime < m_Manager.CurTime + 0.1f && !GetValueDelegate(DefenseValueType.Catch))
                {
                    // The error-ball variant calls OnShowQuestionError for this player before
                    // turning and triggering the catch-throw motion.
                    gameMgr.gameInterface.OnShowQuestionError(m_Player, false);
                    BodyRotation_TargetPos();
                    m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.RunCatchThrow.ToString(), true, 0);
                    AddValueDelegate(DefenseValueType.Catch, true);
                }
                break;
            case DEFENSE_ACTION.eDR_JUMP_CATCH_THROW_ERROR_BALL:
                if (MotionStartTime < m_Manager.CurTime && !GetValueDelegate(DefenseValueType.Catch))
                {
                    gameMgr.gameInterface.OnShowQuestionError(m_Player, false);
                    // The move runs from m_vOrigPos to m_TargetPos between now and ReachTime, and
                    // starts together with the catch trigger.
                    SetupMoveDelegate(m_Manager.CurTime, ReachTime, m_vOrigPos, m_TargetPos);
                    m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartCatch.ToString(), true, 0);
                    AddValueDelegate(DefenseValueType.Catch, true);
                }
                break;
            case DEFENSE_ACTION.eDR_CATCH_THROW_BALL:
                if (m_Manager.CurTime > MotionStartTime && !GetValueDelegate(DefenseValueType.Catch))
                {
                    AddValueDelegate(DefenseValueType.Catch, true);
                    BodyRotation_BallOrCatcher();
                    m_Player.parameter.SetParameterTRIGGER("StartBaseCatch", true, 0);
                }
                // The block above sets Catch as soon as CurTime passes MotionStartTime, so this
                // block only runs once BaseReachTime has passed while MotionStartTime has not. The
                // Stop flag limits it to one run. It turns the fielder from the base toward the
                // throwing player.
                if (m_Manager.CurTime > BaseReachTime && !GetValueDelegate(DefenseValueType.Catch) && !GetValueDelegate(DefenseValueType.Stop))
                {
                    AddValueDelegate(DefenseValueType.Stop, true);
                    DefenseAI defensePlayer = m_Manager.GetDefensePlayer(m_Manager.ThrowPlayer);
                    Rotator.SetRotate(defensePlayer.m_Player.GetFootStepPos_YZero() - Match.Utility.GetBasePos((int)MyBase), 0.25f, -1f);
                    // The wait animation plays only while FastBaseCatch is false and the situation
                    // is In_Play. The 0.3 window is measured from MotionStartTime.
                    if (m_Manager.CurTime < MotionStartTime + 0.3f && !m_Player.parameter.GetParameterBOOL(E_DEF_ANIMATOR_PARAM.FastBaseCatch.ToString()) && m_Manager.Situation == DEFENSE_SITUATION.In_Play)
                    {
                        m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.WaitBaseCatch.ToString(), false, 0);
                        return;
                    }
                }
                break;
            case DEFENSE_ACTION.eDR_FENCE_PLAY_TRACKING:
                // Tracking sets Stop and Ready together, and the guard also checks
                // FensePlayDirect. That flag is not set here, so it blocks this stop when it is
                // set elsewhere.
                if (MotionStartTime < m_Manager.CurTime && !GetValueDelegate(DefenseValueType.Ready) && !GetValueDelegate(DefenseValueType.FensePlayDirect))
                {
                    AddValueDelegate(DefenseValueType.Stop, true);
                    AddValueDelegate(DefenseValueType.Ready, true);
                    // StopRunType 40 or 41 is picked by whether ForcedNextTargetPos lies on the
                    // forehand side of the player's foot position.
                    if (Is_Forehand_Or_BackHand(ForcedNextTargetPos - m_Player.GetFootStepPos_YZero()) == BALL_CATCH_DIRECTION.ForeHand)
                    {
                        m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), 40);
                    }
                    else
                    {
                        m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), 41);
                    }
                    m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString(), false, 0);
                    Rotator.SetRotate(m_TargetPos - m_Player.GetFootStepPos_YZero(), 0.7f, -1f);
                }
                break;
            case DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH:
                if (MotionStartTime < m_Manager.CurTime && !GetValueDelegate(DefenseValueType.Catch))
                {
                    m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartCatch.ToString(), true, 0);
                    AddValueDelegate(DefenseValueType.Catch, true);
                }
                break;
            case DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH:
                if (MotionStartTime < m_Manager.CurTime && !GetValueDelegate(DefenseValueType.Catch))
                {
                    // The fence jump catch and the fail/give-up variants share one pattern: one
                    // rotation call with TargetPosition, then the matching trigger, guarded by the
                    // Catch flag.
                    Rotator.SetRotate(TargetPosition, 0.5f, -1f);
                    m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartCatch.ToString(), true, 0);
                    AddValueDelegate(DefenseValueType.Catch, true);
                }
                break;
            case DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH_FAIL:
            case DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH_GIVEUP:
                if (MotionStartTime < m_Manager.CurTime && !GetValueDelegate(DefenseValueType.Catch))
                {
                    Rotator.SetRotate(TargetPosition, 0.5f, -1f);
                    m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartCatchFail.ToString(), true, 0);
                    AddValueDelegate(DefenseValueType.Catch, true);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Times the base-touch motions: a stop followed by a tag attempt, a plain step after
    /// ReachTime, or a step at MotionStartTime.
    /// </summary>
    private void UpdateBaseStep()
    {
        switch (CurAction)
        {
            case DEFENSE_ACTION.eDR_BASE_RUN_AND_TAG:
                // At MotionStartTime the run is marked and stopped with StopRunType 1. The Stop
                // flag then also gates the tag attempt below.
                if (MotionStartTime < m_Manager.CurTime && !GetValueDelegate(DefenseValueType.Stop))
                {
                    AddValueDelegate(DefenseValueType.Run, true);
                    AddValueDelegate(DefenseValueType.Stop, true);
                    m_Player.parameter.SetParameterINT("StopRunType", 1);
                    m_Player.parameter.SetParameterTRIGGER("StopRun", false, 0);
                }
                // After ReachTime, m_Manager.SetupTag is called on every pass while this action
                // stays current. Only a false result switches to eDR_CATCH_BALL_DELAY_WAIT, with 1
                // + CurTime as the time argument.
                if (ReachTime < m_Manager.CurTime && GetValueDelegate(DefenseValueType.Stop) && !m_Manager.SetupTag(this))
                {
                    SetAction(DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT, Vector3.zero, 1f + m_Manager.CurTime, DEFENSE_ACTION.eDR_NONE);
                }
                break;
            case DEFENSE_ACTION.eDR_BASE_STEP:
                // The plain base step waits for ReachTime and uses TouchBaseType 3.
                if (ReachTime < m_Manager.CurTime && !GetValueDelegate(DefenseValueType.Stop))
                {
                    AddValueDelegate(DefenseValueType.Stop, true);
                    m_Player.parameter.SetParameterINT("TouchBaseType", 3);
                    m_Player.parameter.SetParameterTRIGGER("TouchBase", true, 0);
                    return;
                }
                break;
            case DEFENSE_ACTION.eDR_BASE_RUN_AND_STEP:
                // The run-and-step variant fires TouchBase at MotionStartTime and sets no
                // TouchBaseType, so the animator keeps whatever value it already holds.
                if (MotionStartTime < m_Manager.CurTime && !GetValueDelegate(DefenseValueType.Stop))
                {
                    AddValueDelegate(DefenseValueType.Run, true);
                    AddValueDelegate(DefenseValueType.Stop, true);
                    m_Player.parameter.SetParameterTRIGGER("TouchBase", true, 0);
                    return;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Chooses TagType from the direction, relative to the fielder's foot position, of the base the
    /// tagged runner is coming from. TAG_1 is the default when no runner is found.
    /// </summary>
    private void Set_TagType()
    {
        TagType = TAG_MOTION_TYPE.TAG_1;
        // The runner is the one GetRunnerAheadToBase reports for ActionBase. Without such a
        // runner, TagType stays TAG_1.
        PlayerAIAttack runner = m_Manager.playerMgr.runnerMgr.GetRunner(m_Manager.playerMgr.runnerMgr.GetRunnerAheadToBase((int)ActionBase));
        if (runner == null)
        {
            return;
        }
        Vector3 targetBasePos = Vector3.zero;
        switch (ActionBase)
        {
            case DEFENSE_ACTION_BASE.Base1:
                // A runner returning to a base comes from the next base up; otherwise the runner
                // comes from the previous base. Example: at Base1 a runner in Return1B arrives
                // from second base, and any other run state is read as coming from home.
                if (runner.m_Player.runState == E_RUN_STATE.Return1B)
                {
                    targetBasePos = Match.Utility.GetBasePos(Match.BaseType.Base_2);
                }
                else
                {
                    targetBasePos = Match.Utility.GetBasePos(Match.BaseType.Base_H);
                }
                break;
            case DEFENSE_ACTION_BASE.Base2:
                if (runner.m_Player.runState == E_RUN_STATE.Return2B)
                {
                    targetBasePos = Match.Utility.GetBasePos(Match.BaseType.Base_3);
                }
                else
                {
                    targetBasePos = Match.Utility.GetBasePos(Match.BaseType.Base_1);
                }
                break;
            case DEFENSE_ACTION_BASE.Base3:
                if (runner.m_Player.runState == E_RUN_STATE.Return3B)
                {
                    targetBasePos = Match.Utility.GetBasePos(Match.BaseType.Base_H);
                }
                else
                {
                    targetBasePos = Match.Utility.GetBasePos(Match.BaseType.Base_2);
                }
                break;
            // At home the runner is always taken to come from third. An ActionBase outside these
            // four cases leaves targetBasePos at the origin.
            case DEFENSE_ACTION_BASE.BaseH:
                targetBasePos = Match.Utility.GetBasePos(Match.BaseType.Base_3);
                break;
        }
        // The direction test uses an 80 angle setting. Front maps to TAG_1, Back to TAG_6,
        // ForeHand to TAG_4 and BackHand to TAG_5.
        switch (Is_Forehand_Or_BackHand_Or_Front_Or_Back_Angle(targetBasePos - m_Player.GetFootStepPos_YZero(), 80f))
        {
            case BALL_CATCH_DIRECTION.Front:
                TagType = TAG_MOTION_TYPE.TAG_1;
                break;
            case BALL_CATCH_DIRECTION.Back:
                TagType = TAG_MOTION_TYPE.TAG_6;
                break;
            case BALL_CATCH_DIRECTION.ForeHand:
                TagType = TAG_MOTION_TYPE.TAG_4;
                break;
            case BALL_CATCH_DIRECTION.BackHand:
                TagType = TAG_MOTION_TYPE.TAG_5;
                break;
        }
        // A TagCatchWaitType of 4 in the animator overrides the direction result and forces TAG_4.
        if (m_Player.parameter.GetParameterINT(E_DEF_ANIMATOR_PARAM.TagCatchWaitType.ToString()) == 4)
        {
            TagType = TAG_MOTION_TYPE.TAG_4;
        }
    }
}
