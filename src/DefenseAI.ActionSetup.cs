/*
 * Sets up the defender's movement and catch motion for each action: jump, fly and ground catches,
 * running ground catches, base cover and inning-end or dugout motions. Each setup method records
 * the start position in m_vOrigPos and usually works out ReachTime from the distance to
 * m_TargetPos. It then picks a catch motion from the ball's height and the player's direction,
 * sometimes shifting m_TargetPos sideways or along the run line. Most setups end by pushing the
 * follow-up action, such as the catch delay wait or eDR_ON_BASE. Set_CatchType gets the target as
 * it stands at that point, so any later change to m_TargetPos only affects the run path.
 */
using UnityEngine;
using Match;

public partial class DefenseAI : PlayerAI
{
    void SetUpJumpCatch()
    {
        bStart = true;
        m_vOrigPos = m_Player.GetFootStepPos_YZero();

        // Save the ReachTime from before the recompute. It is the catch time handed to
        // Set_CatchType below, while ReachTime itself becomes the pure running time to the target.
        float prevTime = ReachTime;

        float fCatchDist = Vector3.Distance(m_vOrigPos, m_TargetPos);
        ReachTime = Calc_ReachTime_WithAccelerate(fCatchDist, -1, -1);
        // StepCatch is set to 0 before the run starts, so the step-catch path is not used for this
        // catch.
        m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.StepCatch.ToString(), 0);

        StartRunAndCatch_GoFirst(BALL_CATCH_DIRECTION.None);

        // The catch type is chosen with the earlier time, prevTime, and not with the newly
        // computed running time.
        Set_CatchType(E_DEF_CATCH_TYPE_NEW.JUMP, prevTime, m_TargetPos);
        PushNextAction(DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT, m_TargetPos, 1, false);
    }

    void SetUpFlyCatch()
    {
        bStart = true;
        m_vOrigPos = m_Player.GetFootStepPos_YZero();
        // SlowDown is reset to false here. Only the first branch below sets BallCatchMoveType to
        // SlowDown, so this clears any value left from an earlier action.
        AddValueDelegate(DefenseValueType.SlowDown, false);
        // 타겟까지의 거리
        float fCatchDist = Vector3.Distance(m_TargetPos, m_vOrigPos);
        // 원래는 도착할 시간
        float fOrigReachTime = ReachTime;

        // 도착할 시간의 여유
        float fMarginTime = ReachTime - StartTime;

        // 최고속도로 이동한 전제(멈추면서 캐치하지 않는 전제)의 도착 시간
        float fSpeedUpReachTime = Calc_ReachTime_WithAccelerate(fCatchDist, -1, -1);

        // 나의 여유시간보다 최고속도로 갔을때의 도착시간이 더 빠르면 천천히 가야함.

        float fAdjustTime = Calc_ReachTime_WithAccelerate(fCatchDist - 2.0f, -1, -1); // 2미터 더 가까운 거리에서 멈춘다고 가정 하고 거리를 줄인다.
        // Below 2 m the shortened distance would be zero or negative, so the full-distance time is
        // used instead.
        if (fCatchDist < 2.0f)
        {
            fAdjustTime = fSpeedUpReachTime;
        }

        // Slow down only if the spare time, minus one second, is still more than the time to reach
        // a point 2 m short. For example, with ReachTime 6, StartTime 1 and fAdjustTime 3, we get
        // 5 - 1 = 4 > 3, so this branch runs. With fAdjustTime 4.5 it falls through to the next
        // test.
        if (fMarginTime - 1.0f > fAdjustTime)
        {
            // 여유시간이 최고속도로 갔을때보다 길면 천천히 간다.
            BallCatchMoveType = BALL_CATCH_MOVE_TYPE.SlowDown;

            // Random.Range(0,2) > 1 picks STAND1 or STAND2 with roughly even odds.
            Set_CatchType(Random.Range(0f, 2f) > 1 ? E_DEF_CATCH_TYPE_NEW.STAND1 : E_DEF_CATCH_TYPE_NEW.STAND2, fOrigReachTime, m_TargetPos);

            // Applies only to an outfielder (IsInFielder false) with fewer than two outs and a
            // runner on second or third. The target is moved sideways and STAND4 replaces the
            // motion chosen just above.
            if (IsInFielder == false && m_Manager.gameInfo.outCount < 2)
            {
                if (gameMgr.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_2B) != null ||
                    gameMgr.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_3B) != null)
                {
                    // Rotating the run direction by 90 degrees gives a unit vector across the run
                    // line. The 0.25 m shift goes to one side or the other, depending on
                    // isLeftHand.
                    Vector3 normal = Vector3.Normalize(PhysicsUtil.RotateVectorToAngle(m_TargetPos - m_vOrigPos, 90));
                    m_TargetPos = m_TargetPos + normal * (m_Player.isLeftHand ? 0.25f : -0.25f);

                    Set_CatchType(E_DEF_CATCH_TYPE_NEW.STAND4, fOrigReachTime, m_TargetPos);
                }
            }

            // The run is timed at full speed even though the catch type kept fOrigReachTime. The
            // player arrives early and waits.
            ReachTime = fSpeedUpReachTime;
            StartRunAndCatch_GoFirst(BALL_CATCH_DIRECTION.None);
        }
        else if (fOrigReachTime > fSpeedUpReachTime + 0.5f)
        {
            // This branch is reached when there is not enough spare time to slow down, but the
            // ball still comes more than 0.5 s after a full-speed arrival. The player runs flat
            // out and stops. The motion rules below are the same as in the slow-down branch.
            BallCatchMoveType = BALL_CATCH_MOVE_TYPE.FullSpeedStop;
            Set_CatchType(Random.Range(0f, 2f) > 1 ? E_DEF_CATCH_TYPE_NEW.STAND1 : E_DEF_CATCH_TYPE_NEW.STAND2, fOrigReachTime, m_TargetPos);

            if (IsInFielder == false && m_Manager.gameInfo.outCount < 2)
            {
                if (gameMgr.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_2B) != null ||
                    gameMgr.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_3B) != null)
                {
                    Vector3 normal = Vector3.Normalize(PhysicsUtil.RotateVectorToAngle(m_TargetPos - m_vOrigPos, 90));
                    m_TargetPos = m_TargetPos + normal * (m_Player.isLeftHand ? 0.25f : -0.25f);

                    Set_CatchType(E_DEF_CATCH_TYPE_NEW.STAND4, fOrigReachTime, m_TargetPos);
                }
            }

            ReachTime = fSpeedUpReachTime;
            StartRunAndCatch_GoFirst(BALL_CATCH_DIRECTION.None);
        }
        else
        {
            // No time to spare, so the motion depends on the run direction and on the ball height
            // at ReachTime. ReachTime still holds the original value here.
            BallCatchMoveType = BALL_CATCH_MOVE_TYPE.FullSpeed;
            BALL_CATCH_DIRECTION catchFB = Is_Forehand_Or_BackHand_Or_Front_Or_Back(m_TargetPos - m_vOrigPos);
            BALL_CATCH_DIRECTION catchLR = Is_Forehand_Or_BackHand(m_TargetPos - m_vOrigPos);

            // The run starts with the front/back/side direction, and only after that is the height
            // looked up.
            StartRunAndCatch_GoFirst(catchFB);
            BALL_CATCH_HEIGHT catchHeight = GetBallCatchHeight(ReachTime);

            switch (catchHeight)
            {
                case BALL_CATCH_HEIGHT.Front:
                case BALL_CATCH_HEIGHT.High:
                case BALL_CATCH_HEIGHT.TooHigh:
                    // Any direction not listed here leaves the catch type unchanged.
                    switch (catchFB)
                    {
                        case BALL_CATCH_DIRECTION.Front:
                            if (catchLR == BALL_CATCH_DIRECTION.BackHand)
                            {
                                Set_CatchType(E_DEF_CATCH_TYPE_NEW.STEP7, fOrigReachTime, m_TargetPos);
                            }
                            else
                            {
                                Set_CatchType(E_DEF_CATCH_TYPE_NEW.STEP6, fOrigReachTime, m_TargetPos);
                            }
                            break;
                        case BALL_CATCH_DIRECTION.ForeHand:
                            Set_CatchType(E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP5, fOrigReachTime, m_TargetPos);
                            // The catch type is set first, with the unmodified target. The run
                            // target is then pulled 0.5 m back along the line from the start
                            // point; the backhand case below pulls it back 1.0 m. ExtendVector
                            // with a negative amount shortens the run, as the base-cover setup's
                            // matching distance cut shows.
                            m_TargetPos = Utility.ExtendVector(m_vOrigPos, m_TargetPos, -0.5f);
                            break;
                        case BALL_CATCH_DIRECTION.BackHand:
                            Set_CatchType(E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP6, fOrigReachTime, m_TargetPos);
                            m_TargetPos = Utility.ExtendVector(m_vOrigPos, m_TargetPos, -1.0f);
                            break;
                        case BALL_CATCH_DIRECTION.Back:
                            Set_CatchType(E_DEF_CATCH_TYPE_NEW.BACK_STEP2, fOrigReachTime, m_TargetPos);
                            break;
                    }
                    break;
                case BALL_CATCH_HEIGHT.Ground:
                case BALL_CATCH_HEIGHT.Low:
                    Set_CatchType(E_DEF_CATCH_TYPE_NEW.STEP8, fOrigReachTime, m_TargetPos);

                    // 옆으로 피한다
                    Vector3 normal = Vector3.Normalize(PhysicsUtil.RotateVectorToAngle(m_TargetPos - m_vOrigPos, 90));
                    // For a ground or low ball, STEP8 is set and the target is then moved 0.5 m
                    // across the run line. The side depends on isLeftHand and is the same side as
                    // the 0.25 m stand shifts.
                    m_TargetPos = m_TargetPos + normal * (m_Player.isLeftHand ? 0.5f : -0.5f);
                    break;
            }

            // If the original time is later than AccelTime but a full-speed run would arrive
            // before AccelTime, the full-speed time is used. For example, with fOrigReachTime 3,
            // AccelTime 2 and fSpeedUpReachTime 1.8, ReachTime becomes 1.8.
            ReachTime = fOrigReachTime;

            if (ReachTime > AccelTime)
            {
                if (fSpeedUpReachTime < AccelTime)
                {
                    ReachTime = fSpeedUpReachTime;
                }
            }
        }

        // All three branches end here, so the delay-wait action always uses the final, possibly
        // shifted, target.
        PushNextAction(DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT, m_TargetPos, 1, false);
    }

    void SetUpGroundCatch()
    {
        bStart = true;

        // Same as the jump catch, but y is zeroed by hand on the footstep position.
        m_vOrigPos = m_Player.GetFootStepPos();
        m_vOrigPos.y = 0;

        float prevTime = ReachTime;

        float fCatchDist = Vector3.Distance(m_vOrigPos, m_TargetPos);
        ReachTime = Calc_ReachTime_WithAccelerate(fCatchDist, -1, -1);
        m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.StepCatch.ToString(), 0);

        // The run starts before the catch type is chosen. SetGroudCatchType reads ReachTime, which
        // at this point is the new running time.
        StartRunAndCatch_GoFirst(BALL_CATCH_DIRECTION.None);

        SetGroudCatchType(prevTime);

        // The delay wait is pushed only if the current action is not eDR_FUMBLE_TUNNEL once the
        // catch type has been set.
        if (CurAction != DEFENSE_ACTION.eDR_FUMBLE_TUNNEL)
        {
            PushNextAction(DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT, m_TargetPos, 1, false);
        }
    }

    /// <summary>
    /// Chooses a ground-catch motion from the ball height at fCatchTime, the player's arrival time
    /// (ReachTime) and the direction to m_TargetPos. bReverseDir only changes the outfielder
    /// choice: it swaps STEP2 and STEP3.
    /// </summary>
    void SetGroudCatchType(float fCatchTime, bool bReverseDir = false)
    {
        BALL_CATCH_HEIGHT catchHeight = GetBallCatchHeight(fCatchTime);
        // A ball that is rolling at the catch time counts as Ground, whatever height
        // GetBallCatchHeight reported.
        if (ballMgr.ballPhysics.IsRoll(fCatchTime, out _))
            catchHeight = BALL_CATCH_HEIGHT.Ground;

        switch (catchHeight)
        {
            case BALL_CATCH_HEIGHT.Low:
            case BALL_CATCH_HEIGHT.Front:
            case BALL_CATCH_HEIGHT.High:
            case BALL_CATCH_HEIGHT.TooHigh:
                Set_CatchType(E_DEF_CATCH_TYPE_NEW.NORMAL4, fCatchTime, m_TargetPos);
                break;
            case BALL_CATCH_HEIGHT.Ground:
                // The NORMAL1 motion is used only if the player arrives more than 0.5 s before the
                // ball. For example, a catch at 3.0 with ReachTime 2.3 gives 2.5 > 2.3, so
                // NORMAL1. With ReachTime 2.6 the direction-based motions below are used.
                if (fCatchTime - 0.5f > ReachTime)    // 0.5초는 공을 맞고 구르기 할 시간
                {
                    Set_CatchType(E_DEF_CATCH_TYPE_NEW.NORMAL1, fCatchTime, m_TargetPos);
                }
                else
                {
                    BALL_CATCH_DIRECTION catchFB = Is_Forehand_Or_BackHand_Or_Front_Or_Back(m_TargetPos - m_vOrigPos);
                    BALL_CATCH_DIRECTION catchLR = Is_Forehand_Or_BackHand(m_TargetPos - m_vOrigPos);

                    if (IsInFielder)
                    {
                        // Infielders: for front/back runs the hand side picks STEP2 (forehand) or
                        // STEP3 (backhand); pure side runs use SIDE_STEP1 or SIDE_STEP2. Any other
                        // combination leaves the catch type unchanged.
                        switch (catchFB)
                        {
                            case BALL_CATCH_DIRECTION.Front:
                            case BALL_CATCH_DIRECTION.Back:
                                switch(catchLR)
                                {
                                    case BALL_CATCH_DIRECTION.ForeHand:
                                        Set_CatchType(E_DEF_CATCH_TYPE_NEW.STEP2, fCatchTime, m_TargetPos);
                                        break;
                                    case BALL_CATCH_DIRECTION.BackHand:
                                        Set_CatchType(E_DEF_CATCH_TYPE_NEW.STEP3, fCatchTime, m_TargetPos);
                                        break;
                                }
                                break;
                            case BALL_CATCH_DIRECTION.ForeHand:
                                Set_CatchType(E_DEF_CATCH_TYPE_NEW.SIDE_STEP1, fCatchTime, m_TargetPos);
                                break;
                            case BALL_CATCH_DIRECTION.BackHand:
                                Set_CatchType(E_DEF_CATCH_TYPE_NEW.SIDE_STEP2, fCatchTime, m_TargetPos);
                                break;
                        }
                    }
                    else
                    {
                        // Outfielders use only the left/right side. Forehand normally maps to
                        // STEP2 and backhand to STEP3, and bReverseDir swaps them.
                        switch (catchLR)
                        {
                            case BALL_CATCH_DIRECTION.ForeHand:                                
                            case BALL_CATCH_DIRECTION.BackHand:
                                if (bReverseDir)
                                    Set_CatchType(catchLR == BALL_CATCH_DIRECTION.ForeHand ? E_DEF_CATCH_TYPE_NEW.STEP3 : E_DEF_CATCH_TYPE_NEW.STEP2, fCatchTime, m_TargetPos);
                                else
                                    Set_CatchType(catchLR == BALL_CATCH_DIRECTION.ForeHand ? E_DEF_CATCH_TYPE_NEW.STEP2 : E_DEF_CATCH_TYPE_NEW.STEP3, fCatchTime, m_TargetPos);
                                break;
                        }
                    }
                }
                break;
        }

    }

    
    /// <summary>
    /// Chooses the catch motion for a ball met while running. The ball height at fBallReachTime is
    /// sorted into three bands: below 0.4, up to 0.8, and higher. Within a band the choice depends
    /// on direction, the error-catch flag, fielder role and ball force.
    /// </summary>
    void SetUpRunningGroundCatch(float fBallReachTime)
    {
        // Clears the pitcher look-at-hit trigger so that it does not fire during this run.
        m_Player.parameter.ResetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartPitcherLookHitBall.ToString());

        bStart = true;

        m_vOrigPos = m_Player.GetFootStepPos();
        m_vOrigPos.y = 0;

        int fcIdx = 0;

        float height;
        // The height is sampled from the ball trajectory at the given arrival time. It is forced
        // to 0 below if the ball is rolling then.
        Vector3 vDestPos = ballMgr.ballPhysics.GetPosition(fBallReachTime);
        height = vDestPos.y;

        BALL_CATCH_DIRECTION catchFB = Is_Forehand_Or_BackHand_Or_Front_Or_Back(m_TargetPos - m_vOrigPos);
        if (ballMgr.ballPhysics.IsRoll(fBallReachTime, out _))
            height = 0;

        // The low band goes by direction. Every error-catch or HAND case shifts the target 0.25 m
        // to the opposite side from the STEP shifts.
        if(height < 0.4f)
        {
            switch (catchFB)
            {
                case BALL_CATCH_DIRECTION.Front:
                case BALL_CATCH_DIRECTION.Back:
                    // With the error-catch flag set, the HAND motion is used whatever the role.
                    if (GetValueDelegate(DefenseValueType.ErrorCatch))
                    {
                        Vector3 vLateralNormal = Vector3.Normalize(PhysicsUtil.RotateVectorToAngle(m_TargetPos - m_vOrigPos, 90));
                        m_TargetPos = m_TargetPos + vLateralNormal * (m_Player.isLeftHand ? -0.25f : 0.25f);

                        Set_CatchType(E_DEF_CATCH_TYPE_NEW.HAND, ReachTime, m_TargetPos);
                    }                    
                    else if (IsInFielder)
                    {
                    // Shortstops and third basemen use HAND only for balls whose original force is
                    // below Max_Hand_Catch_Force. Otherwise they step with STEP5, like the other
                    // infielders.
                    if (m_Player.playerRole == E_PLAYER_POSITION.ePP_SS || m_Player.playerRole == E_PLAYER_POSITION.ePP_3B)
                    {
                        if (ballMgr.ballPhysics.GetOrigForce() < DefenseConst_No_TBL.Max_Hand_Catch_Force)
                        {
                            Vector3 vLateralNormal = Vector3.Normalize(PhysicsUtil.RotateVectorToAngle(m_TargetPos - m_vOrigPos, 90));
                            m_TargetPos = m_TargetPos + vLateralNormal * (m_Player.isLeftHand ? -0.25f : 0.25f);

                            Set_CatchType(E_DEF_CATCH_TYPE_NEW.HAND, ReachTime, m_TargetPos);
                        }
                        else
                        {
                            Vector3 vLateralNormal = Vector3.Normalize(PhysicsUtil.RotateVectorToAngle(m_TargetPos - m_vOrigPos, 90));
                            m_TargetPos = m_TargetPos + vLateralNormal * (m_Player.isLeftHand ? 0.25f : -0.25f);
                            Set_CatchType(E_DEF_CATCH_TYPE_NEW.STEP5, ReachTime, m_TargetPos);
                        }
                    }
                    else
                    {
                        Vector3 vLateralNormal = Vector3.Normalize(PhysicsUtil.RotateVectorToAngle(m_TargetPos - m_vOrigPos, 90));
                        m_TargetPos = m_TargetPos + vLateralNormal * (m_Player.isLeftHand ? 0.25f : -0.25f);
                        Set_CatchType(E_DEF_CATCH_TYPE_NEW.STEP5, ReachTime, m_TargetPos);
                    }
                    }
                    else
                    {
                        // Outfielders on a front/back run use STEP1, with the STEP-side 0.25 m
                        // shift.
                        Vector3 vLateralNormal = Vector3.Normalize(PhysicsUtil.RotateVectorToAngle(m_TargetPos - m_vOrigPos, 90));
                        m_TargetPos = m_TargetPos + vLateralNormal * (m_Player.isLeftHand ? 0.25f : -0.25f);

                        Set_CatchType(E_DEF_CATCH_TYPE_NEW.STEP1, ReachTime, m_TargetPos);
                    }
                    break;
                case BALL_CATCH_DIRECTION.ForeHand:
                    if (GetValueDelegate(DefenseValueType.ErrorCatch))
                    {
                        Vector3 vLateralNormal = Vector3.Normalize(PhysicsUtil.RotateVectorToAngle(m_TargetPos - m_vOrigPos, 90));
                        m_TargetPos = m_TargetPos + vLateralNormal * (m_Player.isLeftHand ? -0.25f : 0.25f);
                        
                        Set_CatchType(E_DEF_CATCH_TYPE_NEW.HAND, ReachTime, m_TargetPos);
                    }
                    else
                    {
                        // On the forehand side, SS or 3B with a soft enough ball uses HAND even
                        // when the error-catch flag is off.
                        if ((m_Player.playerRole == E_PLAYER_POSITION.ePP_SS || m_Player.playerRole == E_PLAYER_POSITION.ePP_3B) &&
                            ballMgr.ballPhysics.GetOrigForce() < DefenseConst_No_TBL.Max_Hand_Catch_Force)
                        {
                            Vector3 vLateralNormal = Vector3.Normalize(PhysicsUtil.RotateVectorToAngle(m_TargetPos - m_vOrigPos, 90));
                            m_TargetPos = m_TargetPos + vLateralNormal * (m_Player.isLeftHand ? -0.25f : 0.25f);

                            Set_CatchType(E_DEF_CATCH_TYPE_NEW.HAND, ReachTime, m_TargetPos);
                        }
                        else if (IsInFielder)
                        {
                            // A random value is drawn but does not decide the forehand motion;
                            // DOUBLE_STEP1 is always used here.
                            Random.Range(0.0f, 1.0f + 1.0f);

                            // The condition is true when less than 0.8 s remains before ReachTime,
                            // or when the fielder is the pitcher.
                            if (m_Manager.CurTime > ReachTime - 0.8f || m_Player.playerRole == E_PLAYER_POSITION.ePP_P)
                            {
                                Random.Range(1.0f + 0.01f, 1.0f + 1.0f);
                            }

                            // The target is pulled 0.5 m back before Set_CatchType here, so
                            // DOUBLE_STEP1 receives the shortened target.
                            m_TargetPos = Utility.ExtendVector(m_vOrigPos, m_TargetPos, -0.5f);
                            Set_CatchType(E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP1, ReachTime, m_TargetPos);
                        }
                        else
                        {
                            // For outfielders, the motion depends on whether the ball hits the
                            // fence by the manager's catch target time. Forehand uses STEP3 on a
                            // fence impact and STEP2 otherwise; the backhand case below reverses
                            // this.
                            bool bFenceImpact = ballMgr.ballPhysics.CheckFenseImpact(m_Manager.CatchTargetTime);

                            if(bFenceImpact)
                            {
                                Set_CatchType(E_DEF_CATCH_TYPE_NEW.STEP3, ReachTime, m_TargetPos);
                            }
                            else
                            {
                                Set_CatchType(E_DEF_CATCH_TYPE_NEW.STEP2, ReachTime, m_TargetPos);
                            }
                        }
                    }
                    break;
                case BALL_CATCH_DIRECTION.BackHand:
                    {
                        // rndValue is drawn from [0, 3), giving three roughly equal bands: above
                        // 2, above 1, and up to 1.
                        float rndValue = Random.Range(0.0f, 1.0f + 2.0f);
                        if (GetValueDelegate(DefenseValueType.ErrorCatch))
                        {
                            Vector3 vLateralNormal = Vector3.Normalize(PhysicsUtil.RotateVectorToAngle(m_TargetPos - m_vOrigPos, 90));
                            m_TargetPos = m_TargetPos + vLateralNormal * (m_Player.isLeftHand ? -0.25f : 0.25f);

                            Set_CatchType(E_DEF_CATCH_TYPE_NEW.HAND, ReachTime, m_TargetPos);
                        }
                        else if (IsInFielder)
                        {
                            // With less than 0.8 s left, or for the pitcher, the draw is redone in
                            // [1.01, 3). This rules out SIDE_SLIDE1 and leaves only the two
                            // double-step motions.
                            if (m_Manager.CurTime > ReachTime - 0.8f || m_Player.playerRole == E_PLAYER_POSITION.ePP_P)
                            {
                                rndValue = Random.Range(1.0f + 0.01f, 1.0f + 2.0f);
                            }

                            // Above 2 the target is pulled back 0.5 m (DOUBLE_STEP4). Above 1 it
                            // is pulled back 0.3 m (DOUBLE_STEP3). Otherwise it is pushed 0.3 m
                            // further out for SIDE_SLIDE1. For example, rndValue 1.5 gives
                            // DOUBLE_STEP3.
                            if (rndValue > 1.0f + 1.0f)
                            {
                                m_TargetPos = Utility.ExtendVector(m_vOrigPos, m_TargetPos, -0.5f);
                                Set_CatchType(E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP4, ReachTime, m_TargetPos);
                            }
                            else if (rndValue > 1.0f)
                            {
                                m_TargetPos = Utility.ExtendVector(m_vOrigPos, m_TargetPos, -0.3f);
                                Set_CatchType(E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP3, ReachTime, m_TargetPos);
                            }
                            else
                            {
                                m_TargetPos = Utility.ExtendVector(m_vOrigPos, m_TargetPos, 0.3f);
                                Set_CatchType(E_DEF_CATCH_TYPE_NEW.SIDE_SLIDE1, ReachTime, m_TargetPos);
                            }
                        }
                        else
                        {
                            bool bFenceImpact = ballMgr.ballPhysics.CheckFenseImpact(m_Manager.CatchTargetTime);

                            if (bFenceImpact)
                            {
                                Set_CatchType(E_DEF_CATCH_TYPE_NEW.STEP2, ReachTime, m_TargetPos);
                            }
                            else
                            {
                                Set_CatchType(E_DEF_CATCH_TYPE_NEW.STEP3, ReachTime, m_TargetPos);
                            }
                        }
                    }
                    break;
            }
        }
        else if (height <= 0.8f)
        {

            // A middle-height ball, from 0.4 to 0.8 m, always gets STEP5 with the target pulled
            // back 0.5 m, whatever the direction.
            m_TargetPos = Utility.ExtendVector(m_vOrigPos, m_TargetPos, -0.5f);

            Set_CatchType(E_DEF_CATCH_TYPE_NEW.STEP5, ReachTime, m_TargetPos);
        }
        else
        {
            // In the high band the catch time passed on is fBallReachTime, not ReachTime. Side
            // catches add 0.2 s and shorten the target after the type is set: 0.5 m for forehand
            // and 1.0 m for backhand.
            switch (catchFB)
            {
                case BALL_CATCH_DIRECTION.Back:
                {
                    Set_CatchType(E_DEF_CATCH_TYPE_NEW.BACK_STEP1, fBallReachTime, m_TargetPos);
                }
                    break;
                case BALL_CATCH_DIRECTION.Front:
                {
                    Vector3 vLateralNormal = Vector3.Normalize(PhysicsUtil.RotateVectorToAngle(m_TargetPos - m_vOrigPos, 90));
                    m_TargetPos = m_TargetPos + vLateralNormal * (m_Player.isLeftHand ? 0.25f : -0.25f);

                    Set_CatchType(E_DEF_CATCH_TYPE_NEW.STEP9, fBallReachTime, m_TargetPos);
                }
                    break;
                case BALL_CATCH_DIRECTION.ForeHand:
                    {
                    Set_CatchType(E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP5, fBallReachTime + 0.2f, m_TargetPos);
                    m_TargetPos = Utility.ExtendVector(m_vOrigPos, m_TargetPos, -0.5f);
                }
                    break;
                case BALL_CATCH_DIRECTION.BackHand:
                    Set_CatchType(E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP6, fBallReachTime + 0.2f, m_TargetPos);
                m_TargetPos = Utility.ExtendVector(m_vOrigPos, m_TargetPos, -1.0f);
                    break;
            }
        }

        if (fcIdx == 301)    // 착지 후에 앉아서 잡기
        {
            PushNextAction(DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_STEP, Utility.ExtendVector(m_vOrigPos, m_TargetPos, 1), 0.2f, false);
        }
        else
        {
            // This setup queues the delay wait with 0.2, while the other catch setups use 1.
            PushNextAction(DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT, m_TargetPos, 0.2f, false);
        }

        // The flag passed to StartRun is true during a fence-play catch or when the error-catch
        // flag is set.
        StartRun(CurAction == DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH || GetValueDelegate(DefenseValueType.ErrorCatch));
    }

    /// <summary>
    /// Moves the fielder to the base given by ActionBase. The distance, speed and motion depend on
    /// which cover action is current, and the setup ends by queuing eDR_ON_BASE at the target.
    /// </summary>
    void SetUpBaseCover()
    {
        bStart = true;

        m_TargetPos = Utility.GetBasePos((int)ActionBase);
        MyBase = ActionBase;

        m_vOrigPos = m_Player.GetFootStepPos_YZero();

        float fDist = Vector3.Distance(m_vOrigPos, m_TargetPos);

        switch (CurAction)
        {
            case DEFENSE_ACTION.eDR_BASE_FAST_COVER:
            case DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY:
            {
                // For the fast covers, a player already within Base_Reaching_Start_Dist of the
                // base switches straight to eDR_BASE_REACHING and returns. No run, move delegate
                // or ON_BASE push is set up in that case.
                if (fDist < DefenseConst_No_TBL.Base_Reaching_Start_Dist)
                {
                    SetAction(DEFENSE_ACTION.eDR_BASE_REACHING, Vector3.zero, -1, DEFENSE_ACTION.eDR_NONE);
                    return ;
                }
                // Otherwise the run stops Base_Reaching_Start_Dist short of the base, and fDist is
                // cut by the same amount. For example, 12 m with a 2 m reach distance gives a 10 m
                // run.
                m_TargetPos = Utility.ExtendVector(m_vOrigPos, m_TargetPos, -DefenseConst_No_TBL.Base_Reaching_Start_Dist);
                fDist -= DefenseConst_No_TBL.Base_Reaching_Start_Dist;
            }
                break;
        }
        // Fast cover uses the acceleration model. The other covers use a fixed speed from
        // StartTime: slow walk 1 m/s, no-delay cover DefenseRunSpeed, slow-down cover 2 m/s. For
        // example, a 10 m slow walk ends at StartTime + 10. Any other action keeps the current
        // ReachTime.
        switch (CurAction)
        {
            case DEFENSE_ACTION.eDR_BASE_FAST_COVER:
                ReachTime = Calc_ReachTime_WithAccelerate(fDist, -1, -1);
                break;

            case DEFENSE_ACTION.eDR_BASE_SLOW_WALK_COVER:
                ReachTime = StartTime + fDist / 1.0f;
                break;

            case DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY:
                ReachTime = StartTime + fDist / DefenseRunSpeed;
                break;

            case DEFENSE_ACTION.eDR_BASE_COVER_SLOW_DOWN:
                ReachTime = StartTime + fDist / 2.0f;
                break;
        }

        // Run is cleared first and set again only if the start time has already passed. If
        // StartTime is still in the future, the player stays idle here and only the move delegate
        // below is set up.
        AddValueDelegate(DefenseValueType.Run, false);

        if (StartTime <= m_Manager.CurTime)
        {
            AddValueDelegate(DefenseValueType.Run, true);

            switch (CurAction)
            {
                case DEFENSE_ACTION.eDR_BASE_FAST_COVER:
                case DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY:
                    StartRunAndStop(ReachTime, 1, false);
                    Rotator.SetRotate(m_TargetPos - m_vOrigPos, 0.25f);
                    break;
                case DEFENSE_ACTION.eDR_BASE_SLOW_WALK_COVER:
                    StartWalk(ReachTime);
                    break;
                case DEFENSE_ACTION.eDR_BASE_COVER_SLOW_DOWN:
                    // The slow-down cover starts a step animation with StepType 1 instead of a run
                    // or walk call.
                    m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), 1);
                    m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartStep.ToString(), false);
                    break;
            }
        }
        // Only the fast cover moves along an accelerating path that uses DefenseRunSpeed and
        // AccelTime. Every other cover moves along the plain timed path from m_vOrigPos to
        // m_TargetPos.
        if (CurAction == DEFENSE_ACTION.eDR_BASE_FAST_COVER)
            SetupMoveAccelDelegate(DefenseRunSpeed, StartTime, ReachTime, m_vOrigPos, m_TargetPos, AccelTime);
        else
            SetupMoveDelegate(StartTime, ReachTime, m_vOrigPos, m_TargetPos);

        PushNextAction(DEFENSE_ACTION.eDR_ON_BASE, m_TargetPos);
    }




    void SetupCatcherInningEnd(INNING_END_EMOTION_TYPE emotionType)
    {
        bStart = true;

        // The dugout side depends on whether the player's team is home. It picks the detail type
        // of the strikeout motion below.
        bool is1BDugout = Utility.Is1BDugOut(m_Player.isHomeTeam);

        // On a strikeout, the catcher plays common motion type 3 with detail 1 or 2 by dugout
        // side. Any other result sends the catcher through the general dugout setup.
        if (m_Manager.gameInfo.hitResult == HitResult.StrikeOut)
        {
            m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonType.ToString(), 3);
            if (is1BDugout == true)
            {
                m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 1);
            }
            else
            {
                m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 2);
            }
            m_Player.parameter.SetParameterTRIGGER(E_PARAMETER_DEFENDER.tSituationC.ToString(), false);
        }
        else
        {
            SetUpGoDugout(emotionType);
        }
    }

    /// <summary>
    /// On a strikeout, GetPSOEndMotionType chooses the pitcher's end motion. A trigger value of Max
    /// means no animator trigger should be used; in that case a tSituationP parameter is handed to
    /// the player manager as the pitcher's defensive situation. Any other result goes to the dugout
    /// setup.
    /// </summary>
    void SetupPitcherInningEnd(INNING_END_EMOTION_TYPE emotionType)
    {
        if (m_Manager.gameInfo.hitResult == HitResult.StrikeOut)
        {
            E_DEF_ANIMATOR_TRIGGER motionTrigger;
            int nSitutationEndType;
            E_PARAMETER_DEFENDER parameter2;
            int nPrameterValue1;
            int nPrameterValue2;

            Utility.GetPSOEndMotionType(emotionType, out motionTrigger, out nSitutationEndType, out parameter2, out nPrameterValue1, out nPrameterValue2);
            if (motionTrigger != E_DEF_ANIMATOR_TRIGGER.Max)
            {
                Rotator.SetRotate(m_TargetPos - m_vOrigPos);

                // Only the SituationEnd trigger is fired here. Any other trigger returned by
                // GetPSOEndMotionType just rotates the player.
                if (motionTrigger == E_DEF_ANIMATOR_TRIGGER.SituationEnd)
                {
                    m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.SituationEndType.ToString(), nSitutationEndType);
                    m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.SituationEnd.ToString());
                }
            }
            else
            {
                if (parameter2 == E_PARAMETER_DEFENDER.tSituationP)
                {
                    gameMgr.playerMgr.SetDefSituation(E_PLAYER_POSITION.ePP_P, nPrameterValue1, nPrameterValue2);
                }
            }
        }
        else
        {
            SetUpGoDugout(emotionType);
        }
    }

    /// <summary>
    /// Chooses the SituationEnd motion type for a fielder leaving the field. Only the fielder whose
    /// position matches CatchPlayerPosition looks up an emotion-based motion.
    /// </summary>
    void SetUpGoDugout(INNING_END_EMOTION_TYPE emotionType)
    {
        int nSitutationEndType = 0;
        E_DEF_ANIMATOR_TRIGGER motionTrigger = E_DEF_ANIMATOR_TRIGGER.SituationEnd;

        if (m_Manager.CatchPlayerPosition == m_Player.playerRole)
        {
            Utility.GetDEndMotionType(emotionType, out motionTrigger, out nSitutationEndType);
        }

        // A type of 0 means no lookup was made, or the lookup gave 0. The trigger is then reset to
        // SituationEnd, and type 12 or 13 is picked with roughly even odds from Random.Range(0, 2)
        // > 1.
        if (nSitutationEndType == 0)
        {
            float rndValue = 0;

            motionTrigger = E_DEF_ANIMATOR_TRIGGER.SituationEnd;
            rndValue = Random.Range(0.0f, 1.0f + 1.0f);
            if (rndValue > 1.0f)
            {
                nSitutationEndType = 12;
            }
            else
            {
                nSitutationEndType = 13;
            }
        }

        // The player is turned toward the target before the end motion starts. A looked-up trigger
        // other than SituationEnd only gets this rotation.
        Rotator.SetRotate(m_TargetPos - m_vOrigPos);
        if (motionTrigger == E_DEF_ANIMATOR_TRIGGER.SituationEnd)
        {
            m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.SituationEndType.ToString(), nSitutationEndType);
            m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.SituationEnd.ToString());
        }
    }


    void SetUpEndReturn()
    {
        // Sets SituationEndType 1 and fires SituationEnd with the same false flag used by the
        // other setups.
        m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.SituationEndType.ToString(), 1);
        m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.SituationEnd.ToString(), false);
    }
}
