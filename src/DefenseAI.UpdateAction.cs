/*
 * Runs a defender's behaviour each frame from its current DEFENSE_ACTION. OnUpdateAction is the
 * entry point. It runs the head-look, catch, run/stop, throw and base-step updates in that order,
 * then a per-action switch that moves timed action chains on through SetAction or TryNextAction.
 * Timing compares m_Manager.CurTime with StartTime, ReachTime and MotionStartTime, often firing a
 * fixed fraction of a second before ReachTime. Animator ints and triggers on m_Player.parameter
 * pick the stop, turn, catch and throw motions, while Rotator turns the body toward a flattened
 * target. Flags read with GetValueDelegate and set with AddValueDelegate (Run, Stop, Ready, Catch,
 * Throw) act as latches, so most trigger blocks fire once per action instead of every frame.
 */
using UnityEngine;

/// <summary>
/// 수비 AI
/// </summary>
public partial class DefenseAI :  PlayerAI
{
    #region 업데이트 및 액션 셋팅

    //현재 수비수 액션에 따라서 달리는지 스톱하는지 확인합니다.
    private void UpdateRunAndStop()
    {
        //달리기 관련 동작
        switch (CurAction)
        {
            // Both near-base moves share the start latch and the early Ready switch below; the
            // inner switch only chooses how the run begins.
            case DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE:
            case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
                {
                    // 아직 뛰기 시작 전 인가?
                    if (StartTime < m_Manager.CurTime + 0.1f && GetValueDelegate(DefenseValueType.Run) == false)
                    {
                        // The run starts once, 0.1 s before StartTime (StartTime 2.0 starts it
                        // when CurTime passes 1.9), and the Run flag set here is the latch.
                        AddValueDelegate(DefenseValueType.Run, true);
                        switch (CurAction)
                        {
                            case DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE:
                                RunTrigger(100);
                                Rotator.SetRotate(m_TargetPos - m_vOrigPos, 0.4f);
                                break;
                            case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
                                // The ball's position at its action time, flattened to the ground,
                                // decides whether the fielder takes a backward step instead of
                                // running.
                                var hitPos = m_Manager.ballMgr.ballPhysics.GetPosition(m_Manager.ballMgr.ballPhysics.GetActionTime());
                                hitPos.y = 0f;
                                float dist = Vector3.Distance(Vector3.zero, hitPos) + 5f;
                                // Example: hitPos (30,0,40) gives 50 + 5 = 55. With m_vOrigPos 45
                                // from the origin and the target classed as Back under the 90°
                                // check, this takes the step branch.
                                if (dist > Vector3.Distance(Vector3.zero, m_vOrigPos) && Is_ForeBackHand_FrontBack_From_Ball_Catch_Pos(m_TargetPos - m_vOrigPos, 90f) == BALL_CATCH_DIRECTION.Back)
                                {
                                    m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), 12);
                                    m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartStep.ToString());
                                    // The body is turned opposite to the travel direction
                                    // m_TargetPos - m_vOrigPos while the step motion plays.
                                    Rotator.SetRotate(-1f * (m_TargetPos - m_vOrigPos), 0.35f);
                                }
                                else
                                {
                                    RunTrigger(30);
                                    Rotator.SetRotate(m_TargetPos - m_vOrigPos, 0.2f);
                                }
                                break;
                        }
                    }

                    // 도착 전에 달리지 않았다면 적당히 달리게 만든다. 최대한 Stop 동작을 피하기 위해서 Run 에서
                    // Ready를 억지로 만드는 경우가 존재한다.
                    if (ReachTime < m_Manager.CurTime + 0.2f && GetValueDelegate(DefenseValueType.Ready) == false)
                    {
                        // This runs once, 0.2 s before ReachTime. Resetting StopRun first drops a
                        // stop that is queued but not yet consumed, so Wait is the trigger the
                        // animator acts on.
                        AddValueDelegate(DefenseValueType.Ready, true);
                        m_Player.parameter.ResetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString());
                        m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.Wait.ToString());
                    }
                }
                break;

            case DEFENSE_ACTION.eDR_START_TOWARD_BALL:
                {
                    // Fires once when ReachTime is within Hit_Ball_Trace_Turn_Time, so the stop
                    // and turn span that lead time before arrival.
                    if (ReachTime < m_Manager.CurTime + DefenseConst_No_TBL.Hit_Ball_Trace_Turn_Time && GetValueDelegate(DefenseValueType.Stop) == false)
                    {
                        AddValueDelegate(DefenseValueType.Stop, true);
                        BodyRotation_TargetPos();
                        ResetMoveDelegate();

                        m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), 22);

                        // The facing after the stop depends on the forced next action: the base to
                        // cover, the near-base spot for that base, or else the ball's catch point.
                        Vector3 newTargetPos = m_TargetPos;

                        switch (ForcedNextAction)
                        {
                            case DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY:
                                newTargetPos = Match.Utility.GetBasePos((int)ForcedNextActionTargetBase); // 커버할 타겟
                                break;
                            case DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE:
                                newTargetPos = Match.Utility.GetNearBasePos((int)ForcedNextActionTargetBase); // 초단, 내단, 포커버 중 하나
                                break;
                            default:
                                newTargetPos = m_Manager.BallCatchTargetPosition; // 잡는 위치
                                break;
                        }

                        // The rotation points from the stop point toward the next target and lasts
                        // the same lead time used by the trigger check.
                        Rotator.SetRotate(newTargetPos - m_TargetPos, DefenseConst_No_TBL.Hit_Ball_Trace_Turn_Time);
                        m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString());
                    }
                } break;

            case DEFENSE_ACTION.eDR_CATCH_BACKUP:
                {
                    // This case has no lead time: the stop starts only once ReachTime has passed.
                    if (ReachTime < m_Manager.CurTime + 0f && GetValueDelegate(DefenseValueType.Stop) == false)
                    {
                        AddValueDelegate(DefenseValueType.Stop, true);
                        m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), 22);
                        m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString());
                    }
                }
                break;

            case DEFENSE_ACTION.eDR_RELAY:
            case DEFENSE_ACTION.eDR_HOME_CUT_MAN:
            case DEFENSE_ACTION.eDR_OUTFIELDER_HOMERUN_FOLLOW:
                {
                    // Only a fielder that has started running (Run set) and has not yet stopped is
                    // stopped here, after MotionStartTime. The relay faces the ball's catch point,
                    // the cut man faces the catcher, and the homerun follower gets only the body
                    // rotation.
                    if (MotionStartTime < m_Manager.CurTime && GetValueDelegate(DefenseValueType.Run) && GetValueDelegate(DefenseValueType.Stop) == false)
                    {
                        BodyRotation_TargetPos();
                        if (CurAction == DEFENSE_ACTION.eDR_RELAY)
                        {
                            Rotator.SetRotate(m_Manager.BallCatchTargetPosition - m_TargetPos, 0.8f);
                            m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), 2);
                        }
                        else if (CurAction == DEFENSE_ACTION.eDR_HOME_CUT_MAN)
                        {
                            Rotator.SetRotate(m_Manager.CatcherPos - m_TargetPos, 0.8f);
                            m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), 1);
                        }
                        else
                        {
                            m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), 2);
                        }
                        m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString());

                        AddValueDelegate(DefenseValueType.Stop, true);
                        ResetMoveDelegate(); // 달리기 도중이라면 방향성 변경
                    }
                }
                break;

            case DEFENSE_ACTION.eDR_PITCHER_BACKUP:
                {
                    // Stops 0.5 s before ReachTime, but only if the run began and the Ready switch
                    // below has not already fired.
                    if (GetValueDelegate(DefenseValueType.Run) && ReachTime < m_Manager.CurTime + 0.5f && GetValueDelegate(DefenseValueType.Stop) == false && GetValueDelegate(DefenseValueType.Ready) == false)
                    {
                        AddValueDelegate(DefenseValueType.Stop, true);
                        m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), 2);
                        m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString());
                    }

                    // 도착 전에 달리지 않았다면 적당히 달리게 만든다. 최대한 Stop 동작을 피하기 위해서 Run 에서
                    // Ready를 억지로 만드는 경우가 존재한다.
                    if (ReachTime < m_Manager.CurTime + 0.1f && GetValueDelegate(DefenseValueType.Ready) == false)
                    {
                        // At 0.1 s before arrival, this cancels a StopRun still pending from the
                        // block above. It faces the flattened ball while the ball is loose, or the
                        // catcher once the catch is done.
                        AddValueDelegate(DefenseValueType.Ready, true);
                        m_Player.parameter.ResetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString());
                        m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.Wait.ToString());

                        if (m_Manager.BallCatchDone == false)
                        {
                            Vector3 ballPos = ballMgr.GetBallPos();
                            ballPos.y = 0f;
                            Rotator.SetRotate(ballPos - TargetPosition, 0.2f);
                        }
                        else
                        {
                            Rotator.SetRotate(m_Manager.CatcherPos - TargetPosition, 0.2f);
                        }
                    }

                    // 타겟 지점 도착 판단
                    if (ReachTime < m_Manager.CurTime)
                    {
                        // This check has no latch, so TryNextAction is called on every frame past
                        // ReachTime while this action stays current.
                        TryNextAction();
                    }
                }
                break;

            case DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW:
                {
                    if (ReachTime <= m_Manager.CurTime)
                    {
                        // Uses <=, so reaching exactly ReachTime already moves on.
                        TryNextAction();
                    }
                } break;

            case DEFENSE_ACTION.eDR_BASE_SLOW_WALK_COVER:
                {
                    // The walk starts once StartTime is reached and is skipped if Stop is already
                    // set. StartWalk receives ReachTime as the arrival time.
                    if (StartTime <= m_Manager.CurTime && GetValueDelegate(DefenseValueType.Run) == false && GetValueDelegate(DefenseValueType.Stop) == false)
                    {
                        AddValueDelegate(DefenseValueType.Run, true);
                        StartWalk(ReachTime);
                    }

                    if (ReachTime < m_Manager.CurTime + 0.2f && GetValueDelegate(DefenseValueType.Ready) == false)
                    {
                        // Same 0.2 s Ready switch as the near-base moves, but without resetting
                        // StopRun before Wait.
                        AddValueDelegate(DefenseValueType.Ready, true);
                        m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.Wait.ToString());

                        if (m_Manager.BallCatchDone == false)
                        {
                            Vector3 ballPos = ballMgr.GetBallPos();
                            ballPos.y = 0f;
                            Rotator.SetRotate(ballPos - TargetPosition, 0.2f); // 회전은 준비가 되면 이동합니다.
                        }
                        else
                        {
                            Rotator.SetRotate(m_Manager.CatcherPos - TargetPosition, 0.2f); // 회전은 준비가 되면 이동합니다.
                        }
                    }

                    // 타겟 지점 도착 판단
                    if (ReachTime <= m_Manager.CurTime)
                    {
                        TryNextAction();
                    }

                } break;

            case DEFENSE_ACTION.eDR_BASE_COVER_SLOW_DOWN:
                {
                    // The move into this slow-down cover starts through SetUpBaseCover in
                    // OnUpdateAction; this block handles only the ready pose, the facing and
                    // arrival.
                    if (ReachTime < m_Manager.CurTime + 0.2f && GetValueDelegate(DefenseValueType.Ready) == false)
                    {
                        AddValueDelegate(DefenseValueType.Ready, true);
                        m_Player.parameter.ResetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString());
                        m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.Wait.ToString());

                        if (m_Manager.BallCatchDone == false)
                        {
                            Vector3 ballPos = ballMgr.GetBallPos();
                            ballPos.y = 0f;
                            Rotator.SetRotate(ballPos - TargetPosition, 0.2f); // 회전은 준비가 되면 이동합니다.
                        }
                        else
                        {
                            Rotator.SetRotate(m_Manager.CatcherPos - TargetPosition, 0.2f); // 회전은 준비가 되면 이동합니다.
                        }
                    }

                    // 타겟 지점 도착 판단
                    if (ReachTime <= m_Manager.CurTime)
                    {
                        TryNextAction();
                    }
                }
                break;

            default:
                break;
        }
    }

    // 송구 관련 업데이트
    private void UpdateThrow()
    {
        // Both throw actions wait for ReachTime. The plain throw releases at once; the delay step
        // only hands the fielder to a follow-up action.
        switch (CurAction)
        {
            case DEFENSE_ACTION.eDR_THROW_BALL:
                {
                    if (m_Manager.CurTime >= ReachTime)
                    {
                        // DoInstantThrow latches on the Throw flag, so calling it on every later
                        // frame starts the throw only once.
                        DoInstantThrow();
                    }
                } break;

            case DEFENSE_ACTION.eDR_THROW_BALL_DELAY_STEP:
                {
                    if (m_Manager.CurTime >= ReachTime)
                    {
                        // A base of its own sends the fielder to roam that base. No base, or a
                        // relay or cut-man role, leaves it watching the ball.
                        if (MyBase != DEFENSE_ACTION_BASE.None && MyBase != DEFENSE_ACTION_BASE.Relay && MyBase != DEFENSE_ACTION_BASE.CutMan)
                        {
                            ActionBase = MyBase;
                            SetAction(DEFENSE_ACTION.eDR_BASE_ROAMING);
                        }
                        else
                        {
                            SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL);
                        }
                    }
                } break;
        }
    }

    // 움직이던 Stop하고 회전합니다.
    private void UpdateStandTurn()
    {
        // Turns 1.5 s after ReachTime once Ready is set. Example: ReachTime 4.0 triggers when
        // CurTime passes 5.5.
        if (GetValueDelegate(DefenseValueType.Ready) && ReachTime + 1.5f < m_Manager.CurTime)
        {
            SetupStandTurn();
        }
    }

    /// <summary>
    /// Picks the ground point a standing fielder turns to. For a fair homerun or ground double it
    /// is the ball's first impact point. For a foul it is the impact point until the catch, then
    /// the catcher. Otherwise it is CatcherTargetPos before the catch and CatcherPos after. In
    /// every case y is set to zero.
    /// </summary>
    private Vector3 GetTurnTargetPos()
    {
        Vector3 targetPos = Vector3.zero;

        if ((!m_Manager.gameInfo.isFoul && gameMgr.gameInfo.hitResult == Match.HitResult.Homerun)
            || (!m_Manager.gameInfo.isFoul && gameMgr.gameInfo.hitResult == Match.HitResult.GroundDouble))
        {
            targetPos = m_Manager.ballMgr.ballPhysics.GetImpactPosition(0);
        }
        else if (m_Manager.gameInfo.isFoul)
        {
            if (!m_Manager.BallCatchDone)
            {
                targetPos = m_Manager.ballMgr.ballPhysics.GetImpactPosition(0);
            }
            else
            {
                targetPos = m_Manager.CatcherPos;
            }
        }
        // 타구의 낙하지점으로 턴해야 합니다.
        else if (!m_Manager.BallCatchDone)
        {
            targetPos = m_Manager.CatcherTargetPos; // 공을 확인하고 캐처를 향합니다.
        }
        else
        {
            targetPos = m_Manager.CatcherPos;
        }

        targetPos.y = 0f;

        return targetPos;
    }

    // 가만히 서서 도는 것을 세팅함.
    public void SetupStandTurn(bool bForce = false)
    {
        // The turn is chosen from the signed angle between the fielder's flattened foot position
        // and the target. A NaN angle returns without updating ReachTime.
        Vector3 targetPos = GetTurnTargetPos();

        float angle = 0f;
        var fronHandType = Is_Forehand_Or_BackHand_Or_Front_Or_Back2(targetPos - m_Player.GetFootStepPos_YZero(), out angle);

        // NaN이면 취소.
        if (float.IsNaN(angle))
        {
            return;
        }

        // The rotation uses the foot position flattened here, matching the flattened foot used for
        // the angle.
        Vector3 cur = m_Player.GetFootStepPos();
        cur.y = 0f;
        switch (fronHandType)
        {
            case BALL_CATCH_DIRECTION.Front:
            case BALL_CATCH_DIRECTION.ForeHand:
            case BALL_CATCH_DIRECTION.BackHand:
                {
                    // Small turns are skipped unless bForce is set. This return also skips the
                    // ReachTime update at the end, so UpdateStandTurn tries again on the next
                    // frame while Ready stays set.
                    if (Mathf.Abs(angle) < DefenseConst_No_TBL.Stand_Turn_Minimum_Angle && bForce == false)
                    {
                        return;
                    }

                    // The angle's sign picks the side and Stand_Turn_Big_Turn_Angle picks the
                    // small or large motion: a negative angle gives 4 or 5, a positive one gives 1
                    // or 2.
                    if (angle < 0f)
                    {
                        if (Mathf.Abs(angle) < DefenseConst_No_TBL.Stand_Turn_Big_Turn_Angle)
                        {
                            m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.TurnType.ToString(), 4);
                        }
                        else
                        {
                            m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.TurnType.ToString(), 5);
                        }

                        m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartTurn.ToString());
                    }
                    else
                    {
                        if (Mathf.Abs(angle) < DefenseConst_No_TBL.Stand_Turn_Big_Turn_Angle)
                        {
                            m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.TurnType.ToString(), 1);
                        }
                        else
                        {
                            m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.TurnType.ToString(), 2);
                        }

                        m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartTurn.ToString());
                    }

                    // Clearing Ready keeps UpdateStandTurn from firing again until Ready is set
                    // once more.
                    Rotator.SetRotate(targetPos - cur, 0.5f, 0.1f);
                    AddValueDelegate(DefenseValueType.Ready, false);
                } break;

            // A target behind the fielder turns with no minimum angle: 6 for a negative angle,
            // otherwise 3.
            case BALL_CATCH_DIRECTION.Back:
                {
                    if (angle < 0f)
                    {
                        m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.TurnType.ToString(), 6);
                        m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartTurn.ToString());
                    }
                    else
                    {
                        m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.TurnType.ToString(), 3);
                        m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartTurn.ToString());
                    }

                    Rotator.SetRotate(targetPos - cur, 0.5f, 0.1f);
                    AddValueDelegate(DefenseValueType.Ready, false);
                } break;
        }

        // Reached whenever no early return happened, including directions with no case above. It
        // restarts the 1.5 s wait in UpdateStandTurn.
        ReachTime = m_Manager.CurTime;
    }

    // 액션 업데이트
    private void OnUpdateAction()
    {

        // Nothing runs without a player, its scene object and the manager.
        if (m_Player == null || m_Player.playerObject == null || m_Manager == null)
            return;

        // HeadLook 업데이트를 가장 먼저 실행해줌.
        UpdateHeadLookAt();

        // 오직 패스트 포스 아웃을 잡습니다. 타구방향을 바라보아야 합니다.
        UpdateCatch();

        // 달리기 업데이트
        UpdateRunAndStop();

        // 송구 업데이트
        UpdateThrow();

        // 베이스 스탭 관련 업데이트
        UpdateBaseStep();

        // The shared updates above run first. If they change CurAction, for example through
        // SetAction or TryNextAction, this switch reads the new value in the same frame.
        switch (CurAction)
        {
            // 커버 동작
            case DEFENSE_ACTION.eDR_BASE_FAST_COVER:
            case DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY:
                {
                    // 아직 커버 시작 전 인가?
                    if (bStart == false && m_Manager.CurTime >= StartTime)
                    {
                        // The cover starts once StartTime is reached while bStart is still false.
                        SetUpBaseCover();
                    }

                    // 도착 판정 확인
                    if (ReachTime < m_Manager.CurTime)
                    {
                        // Arrival chain: fast cover, then REACHING, REACH_END and ON_BASE. Each
                        // step waits for the ReachTime in effect when it is checked.
                        SetAction(DEFENSE_ACTION.eDR_BASE_REACHING);
                    }
                } break;

            // 베이스 헹하고 계속 도는 작업
            case DEFENSE_ACTION.eDR_BASE_REACHING:
                {
                    if (ReachTime < m_Manager.CurTime)
                    {
                        SetAction(DEFENSE_ACTION.eDR_BASE_REACH_END, Vector3.zero, -1f);
                    }
                } break;

            // 도착함
            case DEFENSE_ACTION.eDR_BASE_REACH_END:
                {
                    if (ReachTime < m_Manager.CurTime)
                    {
                        SetAction(DEFENSE_ACTION.eDR_ON_BASE, Vector3.zero, -1f, CurAction);
                    }
                } break;

            // 베이스 깊숙히 물러나 있기
            case DEFENSE_ACTION.eDR_BASE_COVER_SLOW_DOWN:
            case DEFENSE_ACTION.eDR_BASE_SLOW_WALK_COVER:
                {
                    if (bStart == false && m_Manager.CurTime >= StartTime)
                    {
                        SetUpBaseCover();
                    }
                } break;

            case DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE:
            case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
                {
                    if (ReachTime < m_Manager.CurTime)
                    {
                        // Arriving at the near-base spot hands the fielder to base roaming,
                        // passing the finishing action to SetAction.
                        SetAction(DEFENSE_ACTION.eDR_BASE_ROAMING, Vector3.zero, -1f, CurAction);
                    }
                } break;

            case DEFENSE_ACTION.eDR_ON_BASE:
                {
                    UpdateStandTurn();

                    // The fielder leaves the base only when another player occupies MyBase, the
                    // throw is aimed at someone else, and no catch of a throw is forced next.
                    if (m_Manager.ThrowTargetPlayer != m_Player.playerRole
                        && ForcedNextAction != DEFENSE_ACTION.eDR_CATCH_THROW_BALL
                        && DefenseAIUtility.SomeoneOnBase(MyBase))
                    {
                        SetAction(DEFENSE_ACTION.eDR_BASE_CLEAR);
                    }
                } break;

            case DEFENSE_ACTION.eDR_BASE_CLEAR:
                {
                    // Turning waits until ReachTime has passed.
                    if (m_Manager.CurTime > ReachTime)
                    {
                        UpdateStandTurn();
                    }
                } break;

            case DEFENSE_ACTION.eDR_BASE_ROAMING:
                {
                    UpdateStandTurn();
                } break;

            case DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT:
            case DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_STEP:
                {
                    // Runner checks begin after the delay ends and are throttled inside
                    // Update_CheckMoveRunner.
                    if (m_Manager.CurTime > ReachTime)
                    {
                        Update_CheckMoveRunner();
                    }
                } break;

            case DEFENSE_ACTION.eDR_SLOW_DOWN:
                {
                    // The distance uses the foot position with its height. The Stop flag makes the
                    // Wait trigger fire once when the fielder is within 3 units of the target.
                    if (Vector3.Distance(m_TargetPos, m_Player.GetFootStepPos()) < 3f && GetValueDelegate(DefenseValueType.Stop) == false)
                    {
                        AddValueDelegate(DefenseValueType.Stop, true);
                        m_Player.parameter.ResetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartStep.ToString());
                        m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.Wait.ToString());
                    }
                } break;

            // 그냥 안정상태로 있어야 합니다. 이경우에는 즉시 명령 확인이 필요하다.
            case DEFENSE_ACTION.eDR_IDLE:
            case DEFENSE_ACTION.eDR_END_RETURN:
            case DEFENSE_ACTION.eDR_GO_DUGOUT:
                {
                }
                break;

            case DEFENSE_ACTION.eDR_1B_SITUATION_END_THROW:
                {
                    // 다 끝낸 상황이라면 바라보던지 무언가를 해야 하는데 일단은 보지말고 어색하지 않게 즉시 송구 해버리는 방식을 시도
                    if (m_Manager.CurTime > ReachTime && GetValueDelegate(DefenseValueType.Ready) == false)
                    {
                        // After ReachTime the catch call is made once, guarded by Ready.
                        AddValueDelegate(DefenseValueType.Ready, true);
                        ballMgr.CatchTheBall(m_Player.playerThrowHand);
                    }
                } break;

            case DEFENSE_ACTION.eDR_1B_CATCH_GO_DUGOUT:
                {
                    bool bOneBDugout = false;
                    // 기록지를 쓰러 갈때에는 하이파이브 지점으로 이동하는 듯한 형태를
                    // 유지해야 한다.
                    if (m_Manager.CurTime > ReachTime && GetValueDelegate(DefenseValueType.Stop) == false)
                    {
                        // The dugout side decides which of two segments, mirrored in x, the walk
                        // target is picked from.
                        bOneBDugout = Match.Utility.Is1BDugOut(m_Player.isHomeTeam);

                        // The Stop latch means the random target and end motion are chosen once.
                        // With a random t of 0.5, the first-base-side target is (27.5, 0, 7.5).
                        AddValueDelegate(DefenseValueType.Stop, true);

                        if (bOneBDugout)
                            m_TargetPos = Vector3.Lerp(new Vector3(25f, 0f, 5f), new Vector3(30f, 0f, 10f), Random.Range(0f, 1f));
                        else
                            m_TargetPos = Vector3.Lerp(new Vector3(-25f, 0f, 5f), new Vector3(-30f, 0f, 10f), Random.Range(0f, 1f));

                        //좌측 1B가 Idle을 할 수 있는 Emotion 동작들의 결과물
                        INNING_END_EMOTION_TYPE emoType = Match.Utility.GetInningEndEmotionType(
                            gameMgr.gameInfo.homeScore, gameMgr.gameInfo.awayScore, gameMgr.gameInfo.inningScore,
                            m_Player.isHomeTeam, gameMgr.gameInfo.inning);

                        // Zero means no motion has been chosen yet. Only the player who made the
                        // catch can get a score-based motion from Get1BEndMotionType.
                        int SituationEndtype = 0;
                        E_DEF_ANIMATOR_TRIGGER aniTargetTrigger = E_DEF_ANIMATOR_TRIGGER.SituationEnd;

                        if (m_Manager.CatchPlayerPosition == m_Player.playerRole)
                            Match.Utility.Get1BEndMotionType(emoType, out aniTargetTrigger, out SituationEndtype);

                        //도착지점의 턴 애니메이션 정보를 종료.
                        if (SituationEndtype == 0)
                        {
                            // Fallback: Random.Range(0f, 2f) above 1 gives type 12, otherwise 13,
                            // roughly an even split.
                            float randtemp = 0f;
                            aniTargetTrigger = E_DEF_ANIMATOR_TRIGGER.SituationEnd;

                            randtemp = Random.Range(0f, 2f);
                            if (randtemp > 1)
                                SituationEndtype = 12;
                            else
                                SituationEndtype = 13;
                        }

                        // Turns from the original position toward the new target.
                        Rotator.SetRotate(m_TargetPos - m_vOrigPos, 1, -1);

                        // The SituationEnd parameter and trigger are set only when the chosen
                        // trigger is SituationEnd; another trigger returned by Get1BEndMotionType
                        // is not fired here.
                        if (aniTargetTrigger == E_DEF_ANIMATOR_TRIGGER.SituationEnd)
                        {
                            m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.SituationEndType.ToString(), SituationEndtype);
                            m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.SituationEnd.ToString(), true, 0);
                        }
                    }
                } break;

            case DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL:
                {
                    UpdateStandTurn();
                }
                break;

            case DEFENSE_ACTION.eDR_GIVEUP_BASE:
            {
                UpdateStandTurn();
            } break;

            case DEFENSE_ACTION.eDR_PITCHER_CATCHER_DELAY:
                {
                    if (m_Manager.CurTime > ReachTime)
                    {
                        // This has no latch, so every frame past ReachTime calls TryNextAction
                        // while this action stays current.
                        TryNextAction();
                    }
                } break;

            // 포기 하는 작업
            case DEFENSE_ACTION.eDR_GIVEUP:
                {
                    // After ReachTime the move is reset and a stop motion plays once, guarded by
                    // Stop.
                    if (m_Manager.CurTime > ReachTime && GetValueDelegate(DefenseValueType.Stop) == false)
                    {
                        ResetMoveDelegate(); // 달리기 도중이라면 방향성 변경

                        AddValueDelegate(DefenseValueType.Stop, true);
                        m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), 1);
                        m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString());
                    }
                } break;

            default:
                break;
        }
    }

    // 막아야 하는 경우 계속 확인한다.
    void Update_CheckMoveRunner()
    {
        // Nothing is checked while the manager is rechecking a throw, and only AI-controlled
        // fielders run the check.
        if (m_Manager.Recheck_Throw)
            return;

        if (isAI)
        {
            if (m_ThrowCheckTick > m_Manager.CurTime)
                return;

            // Throttle: a check at CurTime t schedules the next one for t + Throw_Check_Tick.
            m_ThrowCheckTick = m_Manager.CurTime + DefenseConst_No_TBL.Throw_Check_Tick;

            // A throw scenario is built only when no throw target or throw action exists yet and
            // the runners' turn cannot end yet.
            if (m_Manager.ThrowTargetPlayer == E_PLAYER_POSITION.ePP_NONE && ThrowAction == DEFENSE_ACTION.eDR_NONE)
            {
                if (m_Manager.playerMgr.runnerMgr.IsEnableTurnEnd() == false)
                {
                    m_Manager.MakeDefenseSenario_ThrowBall(DEFENSE_ACTION_BASE.None);
                }
            }
        }
    }

    // 즉시 송구를 합니다.
    public void DoInstantThrow()
    {
        // The Throw flag makes repeated calls start only one throw.
        if (GetValueDelegate(DefenseValueType.Throw) == false)
        {
            AddValueDelegate(DefenseValueType.Throw, true);

            // A throw with any error type other than Normal first shows the exclamation on the
            // fielder.
            if (ThrowError != THROW_ERROR_TYPE.Normal)
            {
                gameMgr.gameInterface.OnShowExclamationError(m_Player, false);
            }

            // A FastThrowMotion of zero means no preset motion, so Decide_Throw_Motion chooses
            // one. Otherwise the preset is used as ThrowType.
            if (FastThrowMotion == 0)
            {
                Decide_Throw_Motion();
            }
            else
            {
                m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.ThrowType.ToString(), FastThrowMotion);
            }

            Debug.LogWarningFormat("수비수 실제 송구 모션 시작 시간 : {0}", m_Manager.CurTime);

            // 본격적인 송구 시작
            m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartThrow.ToString(), true, 0);

            // Head look is switched off once the throw trigger is set.
            HeadLookComponent.enabled = false;
        }
    }

    /// <summary>
    /// 잡는데 멈춰 잡도록 유도함.
    /// </summary>
    void UpdateStopAndCatch()
    {
        // 뒤로 넘어갈 것 같으면 전향
        bool ballRollsIn = ballMgr.ballPhysics.CheckFenseImpact(m_Manager.CatchTargetTime);

        // rotatePos is a direction. If the ball reaches the fence by the catch time, it points
        // from the origin toward the fence impact point. Otherwise it points from the ball's
        // current position back toward the origin.
        Vector3 rotatePos;
        if (ballRollsIn)
        {
            Vector3 BallFenseImpactPos = ballMgr.ballPhysics.GetPosition(ballMgr.ballPhysics.GetFenseImpactTime());
            BallFenseImpactPos.y = 0f;
            rotatePos = Vector3.Normalize(BallFenseImpactPos);
        }
        else
        {
            Vector3 BallPhysicsPos = ballMgr.ballPhysics.GetPosition();
            BallPhysicsPos.y = 0f;
            rotatePos = Vector3.zero - Vector3.Normalize(BallPhysicsPos);
        }

        // Only catch types 101, 104 and 1201 get a stop and ready phase; other types go straight
        // to the catch start below.
        switch (CatchType)
        {
            //스톱 업로드 해주기, 정면 일 경우만!!
            case 101: //강습 타구
            case 104: //땅볼 타구
                {
                    // Stop fires once, 0.4 s before ReachTime, with the side taken from the run
                    // direction; Ready follows at 0.3 s. Example: ReachTime 3.0 stops after
                    // CurTime 2.6 and readies after 2.7, and both fire in one frame if the first
                    // check already falls inside 0.3 s.
                    if (ReachTime < m_Manager.CurTime + 0.4f && GetValueDelegate(DefenseValueType.Stop) == false && GetValueDelegate(DefenseValueType.Ready) == false && GetValueDelegate(DefenseValueType.Catch) == false)
                    {
                        AddValueDelegate(DefenseValueType.Stop, true);

                        if (Is_Forehand_Or_BackHand(m_TargetPos - m_vOrigPos) == BALL_CATCH_DIRECTION.ForeHand) //포핸드방향
                            m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), 13); // 13 Stop Forward L 
                        else
                            m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), 14); // 14 Stop Forward R 
                        m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString(), true, 0);
                    }

                    //도착 근접
                    if (ReachTime < m_Manager.CurTime + 0.3f && GetValueDelegate(DefenseValueType.Stop) == true && GetValueDelegate(DefenseValueType.Ready) == false && GetValueDelegate(DefenseValueType.Catch) == false)
                    {
                        AddValueDelegate(DefenseValueType.Ready, true);
                        Rotator.SetRotate(rotatePos, 0.3f);
                    }
                }
                break;

            //스톱 업로드 해주기  , 정면 일 경우만!!
            case 1201://돌진 타구
                {
                    // Same timing as above, but always with type 14, and the body starts turning
                    // at the stop.
                    if (ReachTime < m_Manager.CurTime + 0.4f && GetValueDelegate(DefenseValueType.Stop) == false && GetValueDelegate(DefenseValueType.Ready) == false && GetValueDelegate(DefenseValueType.Catch) == false)
                    {
                        AddValueDelegate(DefenseValueType.Stop, true);

                        m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), 14); // 14 Stop Forward R 
                        m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString(), true, 0);
                        Rotator.SetRotate(rotatePos, 0.4f);
                    }

                    //도착 근접
                    if (ReachTime < m_Manager.CurTime + 0.3f && GetValueDelegate(DefenseValueType.Stop) == true && GetValueDelegate(DefenseValueType.Ready) == false && GetValueDelegate(DefenseValueType.Catch) == false)
                    {
                        AddValueDelegate(DefenseValueType.Ready, true); //멈추고 default로 가지는 동작
                        Rotator.SetRotate(rotatePos, 0.3f);
                    }
                }
                break;

            default:
                break;
        }

        //캐치시작
        if (MotionStartTime < m_Manager.CurTime && GetValueDelegate(DefenseValueType.Catch) == false)
        {
            // The catch starts once MotionStartTime passes. The foot position is captured before
            // the old move is reset, so the new move starts from where the fielder stands.
            Vector3 playerStepPos = m_Player.GetFootStepPos();
            // 갑자기 로테이션을 하지말라는 법은 없으니..
            switch (CatchType)
            {
                case 101: //강습 타구
                case 104: //땅볼 타구
                case 1201://돌진 타구
                    Rotator.SetRotate(rotatePos, 0.2f);
                    break;
            }

            //파라메터 셋팅
			m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.CatchType.ToString(), CatchType);
            m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartCatch.ToString(), true, 0);
            AddValueDelegate(DefenseValueType.Catch, true);
            float MoveStart = MotionStartTime;
            // The catch move runs for 0.6 s from MotionStartTime, from the current foot position
            // to m_TargetPos.
            float MoveEnd = MotionStartTime + 0.6f;

            ResetMoveDelegate(); // 캐치로 넘어갈때 강제 종료를 해준다.
            SetupMoveDelegate(MoveStart, MoveEnd, playerStepPos, m_TargetPos);

            // The best throw target for this fielder is chosen as the catch begins.
            m_Manager.SetThrowTargetIfNotFumble(m_Manager.CalcBestThrowTarget(m_Player.playerRole));
        }
    }



    /// <summary>
    /// 잡는데 멈춰 잡도록 유도함. 펜스 캐치일 경우.
    /// </summary>
    void UpdateStopAndCatch_FensePlay()
    {
        // 정면만 멈추고 도착전 멈추기 시작합니다.
        if (ReachTime < m_Manager.CurTime + 0.2f && GetValueDelegate(DefenseValueType.Ready) == false && GetValueDelegate(DefenseValueType.Catch) == false)
        {
            // Fence plays set Ready first, at 0.2 s before ReachTime, then Stop at 0.1 s. The side
            // is measured from the target to the fence impact, and a forehand here maps to 14, the
            // opposite pairing to UpdateStopAndCatch.
            AddValueDelegate(DefenseValueType.Ready, true);

            float impactTime = ballMgr.ballPhysics.GetFenseImpactTime();
            Vector3 ImpactPos = ballMgr.ballPhysics.GetPosition(impactTime);
            ImpactPos.y = 0f;

            if (Is_Forehand_Or_BackHand(ImpactPos - m_TargetPos) == BALL_CATCH_DIRECTION.ForeHand) //포핸드방향
                m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), 14); // 14 Stop Forward R 
            else
                m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), 13); // 13 Stop Forward L 

            m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString());
        }

        //도착 근접
        if (ReachTime < m_Manager.CurTime + 0.1f && GetValueDelegate(DefenseValueType.Stop) == false && GetValueDelegate(DefenseValueType.Catch) == false)
        {
            // Stop does not require Ready, so if the first frame already falls inside 0.1 s, both
            // blocks fire together.
            AddValueDelegate(DefenseValueType.Stop, true);

            float impactTime = ballMgr.ballPhysics.GetFenseImpactTime();
            Vector3 ImpactPos = ballMgr.ballPhysics.GetPosition(impactTime);
            ImpactPos.y = 0f;

            Rotator.SetRotate(ImpactPos - m_TargetPos, 0.4f);

        }

        // 캐치시작
        if (MotionStartTime < m_Manager.CurTime && GetValueDelegate(DefenseValueType.Catch) == false)
        {
            // No new move or throw target is set here, unlike UpdateStopAndCatch; the old move is
            // only ended before the catch trigger.
            ResetMoveDelegate(); // 캐치로 넘어갈때 강제 종료를 해준다.
            m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.CatchType.ToString(), CatchType);
            m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartCatch.ToString(), true, 0);
            AddValueDelegate(DefenseValueType.Catch, true);
        }
    }

    #endregion 업데이트 및 액션 셋팅

}
