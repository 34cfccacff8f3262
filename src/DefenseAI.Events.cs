/*
 * Drives a fielder's defensive behaviour from match events: a runner heading for a base, a throw
 * and a catch each move the fielder between base-related actions through SetAction and
 * ForceNextAction, based on CurAction, MyBase and what the manager reports. Event_BallThrow and
 * Event_BallCatch both reuse Event_RunnerRun with the fielder's own base whenever a runner stands
 * ahead of it, so the runner checks live in one place. Set_CatchType stores the numeric catch
 * type, works out when the catch motion should start, and sets the animator flags for the catch.
 * ReserveAction_AfterRandomTime later reads that stored CatchType and the SpecialCatchEnd animator
 * flag to time a delayed action, so it reflects the current catch only if Set_CatchType ran first
 * for that catch.
 */
using System;
using UnityEngine;
using Match;


public partial class DefenseAI : PlayerAI
{
    /// <summary>
    /// Compares the runner's target base as an int with DEFENSE_ACTION_BASE values cast to int. The
    /// first branch covers a runner bound for the base one number above this fielder's base. The
    /// second covers a runner bound for this fielder's own base.
    /// </summary>
    public void Event_RunnerRun(int TargetBase, bool bOnCatch = false, bool bOnThrow = false)
    {
        // A runner heading one base past this fielder only pulls a fielder in eDR_GIVEUP_BASE back
        // to a slow approach of its base. Any other current action is left unchanged.
        if (TargetBase > (int) DEFENSE_ACTION_BASE.Base1 && ((int) this.MyBase) == (TargetBase - 1))
        {
            switch (this.CurAction)
            {
                case DEFENSE_ACTION.eDR_GIVEUP_BASE:
                    this.SetAction(DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE, Vector3.zero);
                    break;
            }
        }
        else if (((int) this.MyBase) == TargetBase)
        {
            // Runner ahead of this fielder's base, as the manager reports it. With no such runner
            // there is nothing to guard, so the method leaves every state unchanged.
            PlayerAIAttack baseAheadRunner = this.m_Manager.GetBaseAheadRunner(this.MyBase, false);
            if (baseAheadRunner == null)
            {
                return;
            }
            // Runners that have already reached a base, are out or have scored need no cover. At
            // first base, only a runner in the Return1B run state counts.
            if (((baseAheadRunner.isBaseReach || baseAheadRunner.isOut) || baseAheadRunner.isScore) || ((this.MyBase == DEFENSE_ACTION_BASE.Base1) && (baseAheadRunner.m_Player.runState != E_RUN_STATE.Return1B)))
            {
                return;
            }
            switch (this.CurAction)
            {
                case DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE:
                case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
                case DEFENSE_ACTION.eDR_BASE_ROAMING:
                case DEFENSE_ACTION.eDR_START_TOWARD_BALL:
                case DEFENSE_ACTION.eDR_GIVEUP_BASE:
                    // ActionBase is set for all five base-oriented actions before the catch
                    // checks, even when none of the branches below changes the action.
                    this.ActionBase = this.MyBase;

                    // On a batted-ball catch, the reaction depends on who made the catch. Any
                    // other catch type sends the fielder straight to fast cover in the else
                    // branch.
                    if (this.m_Manager.m_CatchType_ForJudge ==
                        BALL_CATCH_TYPE.Hitball)
                    {
                        switch (this.m_Manager.m_CatchPlayer_ForJudge)
                        {
                            // An outfielder made the catch. Only second- and third-base fielders
                            // react; a first-base fielder keeps its current action.
                            case E_PLAYER_POSITION.ePP_LF:
                            case E_PLAYER_POSITION.ePP_CF:
                            case E_PLAYER_POSITION.ePP_RF:
                                switch (this.CurAction)
                                {
                                    case DEFENSE_ACTION.eDR_GIVEUP_BASE:
                                    case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
                                        if (this.MyBase == DEFENSE_ACTION_BASE.Base2 ||
                                            this.MyBase == DEFENSE_ACTION_BASE.Base3)
                                        {
                                            this.SetAction(DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE, Vector3.zero);
                                            // Each direct SetAction here is paired with
                                            // ForceNextAction(eDR_NONE, ..., -1, -1), which resets
                                            // the queued follow-up so a stale forced action does
                                            // not replace the new one.
                                            this.ForceNextAction(DEFENSE_ACTION.eDR_NONE, Vector3.zero, -1.0f, -1.0f);
                                        }
                                        break;
                                    // A fielder already running toward the ball is not
                                    // interrupted. The fast move to its base is queued as the
                                    // forced next action at ReachTime instead, and is skipped when
                                    // it is already queued, so repeated runner events do not queue
                                    // it again.
                                    case DEFENSE_ACTION.eDR_START_TOWARD_BALL:
                                        if (this.MyBase == DEFENSE_ACTION_BASE.Base2 ||
                                            this.MyBase == DEFENSE_ACTION_BASE.Base3)
                                        {
                                            if (this.ForcedNextAction !=
                                                DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE)
                                                this.ForceNextAction(DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE,
                                                    Vector3.zero, this.ReachTime, -1.0f, this.MyBase);
                                        }
                                        break;
                                }
                                break;

                            // An infielder or battery player caught the ball. Only a fielder
                            // running toward the ball whose queued follow-up is a base action
                            // switches to immediate fast cover, and that queued follow-up is
                            // reset.
                            default:
                                switch (this.CurAction)
                                {
                                    case DEFENSE_ACTION.eDR_START_TOWARD_BALL:
                                        switch (this.ForcedNextAction)
                                        {
                                            case DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE:
                                            case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
                                            case DEFENSE_ACTION.eDR_BASE_ROAMING:
                                            case DEFENSE_ACTION.eDR_GIVEUP_BASE:
                                                this.SetAction(DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY,
                                                    Vector3.zero);
                                                this.ForceNextAction(DEFENSE_ACTION.eDR_NONE, Vector3.zero, -1.0f,
                                                    -1.0f);
                                                break;
                                        }
                                        break;
                                }
                                break;
                        }
                    }
                    else
                    {
                        // For throws and other non-batted catches, any of the five base-oriented
                        // actions switches at once to fast cover of this base.
                        this.SetAction(DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY,
                            Vector3.zero);
                        this.ForceNextAction(DEFENSE_ACTION.eDR_NONE, Vector3.zero, -1.0f, -1.0f);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// On a throw, a fielder in a base-oriented action re-checks its base as if a runner were
    /// heading there. Both guards must hold: it has a base, and a runner is ahead of it.
    /// Event_RunnerRun then filters out runners who have reached, scored or are out.
    /// </summary>
    public void Event_BallThrow()
    {
        switch (this.CurAction)
        {
            case DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE:
            case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
            case DEFENSE_ACTION.eDR_BASE_ROAMING:
            case DEFENSE_ACTION.eDR_START_TOWARD_BALL:
            case DEFENSE_ACTION.eDR_GIVEUP_BASE:
                if ((this.MyBase != DEFENSE_ACTION_BASE.None) &&
                    (this.m_Manager.GetBaseAheadRunner(this.MyBase, false) != null))
                {
                    this.Event_RunnerRun((int) this.MyBase, false, true);
                }
                break;
        }
    }

    /// <summary>
    /// Both catch kinds first run the same runner check for base-oriented fielders. A batted-ball
    /// catch then also adjusts fielders in follow, slow-down, cover and other actions, according to
    /// HitBallCatchType and the game state.
    /// </summary>
    public void Event_BallCatch(BALL_CATCH_TYPE CatchType, HITBALL_CATCH_TYPE HitBallCatchType)
    {
        if (CatchType == BALL_CATCH_TYPE.Hitball)
        {
            switch (this.CurAction)
            {
                case DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE:
                case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
                case DEFENSE_ACTION.eDR_BASE_ROAMING:
                case DEFENSE_ACTION.eDR_START_TOWARD_BALL:
                case DEFENSE_ACTION.eDR_GIVEUP_BASE:
                    //------------------------------------------------------------------------------------------
                    //1) 주자 사계의 상황 판단
                    //------------------------------------------------------------------------------------------
                    if (this.MyBase != DEFENSE_ACTION_BASE.None &&
                        this.m_Manager.GetBaseAheadRunner(this.MyBase, false) != null)
                    {
                        this.Event_RunnerRun((int) this.MyBase, true);
                    }
                    break;
            }
            //------------------------------------------------------------------------------------------
            //3) ...현재 행동..................
            //------------------------------------------------------------------------------------------
            switch (this.CurAction)
            {
                // The Ready value flag makes the Ready trigger and its detail type 2 fire only
                // while that flag is not yet set, so a repeated catch event does not restart the
                // animation.
                case DEFENSE_ACTION.eDR_OUTFIELDER_FENSEPLAY_FOLLOW:
                    if (GetValueDelegate(DefenseValueType.Ready) == false)
                    {
                        AddValueDelegate(DefenseValueType.Ready, true);
                        this.m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 2);
                        this.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.Ready.ToString());
                    }
                    break;
                case DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW:
                case DEFENSE_ACTION.eDR_SLOW_DOWN:
                    // The <= OutfieldHR test relies on the declared order of HITBALL_CATCH_TYPE:
                    // only types at or below OutfieldHR reach the first two branches. Types above
                    // it go straight to the stop or look-at-ball reaction.
                    if ((HitBallCatchType <= HITBALL_CATCH_TYPE.OutfieldHR) &&
                        (this.m_Manager.gameInfo.outCount >= 3))
                    {
                        // 이미 OUT되엇을 경우는 아무것도 할 필요없다.
                    }
                    else if ((HitBallCatchType <= HITBALL_CATCH_TYPE.OutfieldHR) &&
                             (this.m_Manager.playerMgr.GetAliveRunnerCount() == 0))
                    {
                        // 주자가 없는 상황에서는 베이스로 완전히 돌아가서 대기하도록 한다.
                        this.ReserveAction_AfterRandomTime(DEFENSE_ACTION.eDR_END_RETURN);
                    }
                    else if (this.CurAction == DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW)
                    {
                        // 달려가던 수비수는 달리는 모션의 재생을 중단하고 공을 바라보면서 기다림.
                        this.SetAction(DEFENSE_ACTION.eDR_SLOW_DOWN_STOP, Vector3.zero);
                    }
                    else
                    {
                        // A fielder in eDR_SLOW_DOWN, rather than still running, turns to watch
                        // the ball.
                        this.SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero);
                    }
                    break;
                // For other hit types, a fielder covering a base keeps its cover action.
                case DEFENSE_ACTION.eDR_BASE_FAST_COVER:
                case DEFENSE_ACTION.eDR_BASE_COVER_SLOW_DOWN:
                    if (((HitBallCatchType == HITBALL_CATCH_TYPE.EasyInfieldFly) ||
                         (HitBallCatchType == HITBALL_CATCH_TYPE.HardInfieldFly)) ||
                        (HitBallCatchType == HITBALL_CATCH_TYPE.InfieldLineDrive))
                    {
                        // 내야뜬공이나 라인드라이브일 때는 베이스커버를 갈 필요가 없다.
                        this.Event_BaseCoverSlowDown(DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE);
                    }
                    break;
                default:
                    // Any fielder not handled above heads for the dugout after a random delay, but
                    // only once the third out is recorded on a qualifying hit type.
                    if ((HitBallCatchType <= HITBALL_CATCH_TYPE.OutfieldHR) &&
                        (this.m_Manager.gameInfo.outCount >= 3))
                    {
                        this.ReserveAction_AfterRandomTime(DEFENSE_ACTION.eDR_GO_DUGOUT);
                    }
                    break;
            }
        }
        else
        {
            switch (this.CurAction)
            {
                case DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE:
                case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
                case DEFENSE_ACTION.eDR_BASE_ROAMING:
                case DEFENSE_ACTION.eDR_START_TOWARD_BALL:
                case DEFENSE_ACTION.eDR_GIVEUP_BASE:
                    //------------------------------------------------------------------------------------------
                    //1) 주자 사계의 상황 판단
                    //------------------------------------------------------------------------------------------
                    if (this.MyBase != DEFENSE_ACTION_BASE.None &&
                        this.m_Manager.GetBaseAheadRunner(this.MyBase, false) != null)
                    {
                        this.Event_RunnerRun((int) this.MyBase, true);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Returns nothing. It records the catch as an int, passes it to the animator, and sets
    /// MotionStartTime to the target time minus a lead that depends on the catch type. For example,
    /// STAND1 with fTargetTime 2.0 gives 2.0 - 0.65 = 1.35. FENSE_JUMP types start exactly at the
    /// target time, and unlisted types get a 0.3 lead.
    /// </summary>
    public void Set_CatchType(E_DEF_CATCH_TYPE_NEW eCatchType, float fTargetTime, Vector3 TargetPos)
    {
        this.CatchType = (int) eCatchType;
        this.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.CatchType.ToString(), this.CatchType);
        switch (eCatchType)
        {
            case E_DEF_CATCH_TYPE_NEW.STEP2:
                this.MotionStartTime = fTargetTime - 0.4f;
                break;

            case E_DEF_CATCH_TYPE_NEW.STEP3:
                this.MotionStartTime = fTargetTime - 0.4f;
                break;

            case E_DEF_CATCH_TYPE_NEW.STEP5:
                this.MotionStartTime = fTargetTime - 0.4f;
                break;

            case E_DEF_CATCH_TYPE_NEW.STEP6:
                this.MotionStartTime = fTargetTime - 0.2f;
                break;

            case E_DEF_CATCH_TYPE_NEW.STEP7:
                this.MotionStartTime = fTargetTime - 0.55f;
                break;

            case E_DEF_CATCH_TYPE_NEW.STEP8:
                this.MotionStartTime = fTargetTime - 0.4f;
                break;

            case E_DEF_CATCH_TYPE_NEW.STEP9:
                this.MotionStartTime = fTargetTime - 0.4f;
                break;

            case E_DEF_CATCH_TYPE_NEW.STAND1:
                this.MotionStartTime = fTargetTime - 0.65f;
                break;

            case E_DEF_CATCH_TYPE_NEW.STAND2:
                this.MotionStartTime = fTargetTime - 0.4f;
                break;

            case E_DEF_CATCH_TYPE_NEW.STAND4:
                this.MotionStartTime = fTargetTime - 0.55f;
                break;

            case E_DEF_CATCH_TYPE_NEW.DIVING1:
            case E_DEF_CATCH_TYPE_NEW.DIVING2:
            case E_DEF_CATCH_TYPE_NEW.DIVING3:
                this.MotionStartTime = fTargetTime - 0.55f;
                break;

            case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP1:
                this.MotionStartTime = fTargetTime - 0.15f;
                break;

            case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP5:
            case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP6:
                this.MotionStartTime = fTargetTime - 0.4f;
                break;

            case E_DEF_CATCH_TYPE_NEW.SIDE_STEP1:
                this.MotionStartTime = fTargetTime - 0.7f;
                break;

            case E_DEF_CATCH_TYPE_NEW.SIDE_STEP2:
                this.MotionStartTime = fTargetTime - 0.7f;
                break;

            case E_DEF_CATCH_TYPE_NEW.SIDE_SLIDE1:
                this.MotionStartTime = fTargetTime - 0.8f;
                break;

            case E_DEF_CATCH_TYPE_NEW.SIDE_SLIDE2:
                this.MotionStartTime = fTargetTime - 0.7f;
                break;

            case E_DEF_CATCH_TYPE_NEW.NORMAL1:
                this.MotionStartTime = fTargetTime - 0.5f;
                break;

            case E_DEF_CATCH_TYPE_NEW.NORMAL4:
                this.MotionStartTime = fTargetTime - 0.35f;
                break;

            case E_DEF_CATCH_TYPE_NEW.FENSE_JUMP1:
            case E_DEF_CATCH_TYPE_NEW.FENSE_JUMP2:
                this.MotionStartTime = fTargetTime;
                break;

            case E_DEF_CATCH_TYPE_NEW.JUMP:
                this.MotionStartTime = fTargetTime - 0.3f;
                break;

            case E_DEF_CATCH_TYPE_NEW.HAND:
                this.MotionStartTime = fTargetTime - 0.4f;
                break;

            case E_DEF_CATCH_TYPE_NEW.BACK_STEP2:
                this.MotionStartTime = fTargetTime - 0.3f;
                break;                

            case E_DEF_CATCH_TYPE_NEW.LINEDRIVE1:
            case E_DEF_CATCH_TYPE_NEW.LINEDRIVE2:
            case E_DEF_CATCH_TYPE_NEW.LINEDRIVE3:
                this.MotionStartTime = fTargetTime - 0.1f;
                break;

            case E_DEF_CATCH_TYPE_NEW.LINEDRIVE4:
            case E_DEF_CATCH_TYPE_NEW.LINEDRIVE5:
            case E_DEF_CATCH_TYPE_NEW.LINEDRIVE6:
            case E_DEF_CATCH_TYPE_NEW.LINEDRIVE7:
            case E_DEF_CATCH_TYPE_NEW.LINEDRIVE8:
                this.MotionStartTime = fTargetTime - 0.2f;
                break;

            default:
                this.MotionStartTime = fTargetTime - 0.3f;
                break;
        }

        // Both flags are cleared before the catch-specific switch, so values left from an earlier
        // catch do not carry over. Later branches set them to true only where they apply.
        this.m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.SpecialCatchEnd.ToString(), false);
        this.m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.CatchFail.ToString(), false);

        switch (eCatchType)
        {
            case E_DEF_CATCH_TYPE_NEW.STEP1:
            case E_DEF_CATCH_TYPE_NEW.STEP2:
            case E_DEF_CATCH_TYPE_NEW.STEP3:
            case E_DEF_CATCH_TYPE_NEW.STEP4:
            case E_DEF_CATCH_TYPE_NEW.STEP5:
            case E_DEF_CATCH_TYPE_NEW.STEP6:
            case E_DEF_CATCH_TYPE_NEW.STEP7:
            case E_DEF_CATCH_TYPE_NEW.STEP8:
            case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP1:
            case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP2:
            case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP3:
            case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP4:
            case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP5:
            case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP6:
                // 스탭캐치하면서 스탭 종료 때 좌향인지 우향인지 결정 해 줘야 한다. 포구시 몸의 방향은 공과의 반대 방향이 된다.
                // 캐치 방향에 따라서 몸의 방향이 정해진다.
                TargetPos.y = 0.0f;

                // 왼손이냐 오른손이냐 필요하다면 처리한다.
                BALL_CATCH_DIRECTION CatchDirection = this.Is_Forehand_Or_BackHand_Or_Front_Or_Back(TargetPos - this.m_vOrigPos);
                int nLeftRight;
                // ForeHand and Front map to 0; every other direction the helper returns maps to 1.
                if ((CatchDirection == BALL_CATCH_DIRECTION.ForeHand) || (CatchDirection == BALL_CATCH_DIRECTION.Front))
                {
                    nLeftRight = 0; // 오른손으로 캐치
                }
                else
                {
                    nLeftRight = 1; // 왼손으로 캐치
                }

                this.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepCatchEndType.ToString(), nLeftRight);
                this.m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.StepCatch.ToString(), true);
                break;

            case E_DEF_CATCH_TYPE_NEW.LINEDRIVE1:
            case E_DEF_CATCH_TYPE_NEW.LINEDRIVE2:
            case E_DEF_CATCH_TYPE_NEW.LINEDRIVE3:
            case E_DEF_CATCH_TYPE_NEW.LINEDRIVE4:
            case E_DEF_CATCH_TYPE_NEW.LINEDRIVE5:
            case E_DEF_CATCH_TYPE_NEW.LINEDRIVE6:
            case E_DEF_CATCH_TYPE_NEW.LINEDRIVE7:
            case E_DEF_CATCH_TYPE_NEW.LINEDRIVE8:
            case E_DEF_CATCH_TYPE_NEW.HAND:
                // Line drives and hand catches always end in the special catch ending. CatchFail
                // is raised only when the current action is the line-drive miss, so the animator
                // can play the failed version.
                this.m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.StepCatch.ToString(), false);
                this.m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.SpecialCatchEnd.ToString(), true);
                if (this.CurAction == DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_MISS)
                {
                    this.m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.CatchFail.ToString(), true);
                }
                break;

            case E_DEF_CATCH_TYPE_NEW.DIVING1:
            case E_DEF_CATCH_TYPE_NEW.DIVING2:
            case E_DEF_CATCH_TYPE_NEW.DIVING3:
                // A diving catch gets the special ending only in the fly-ball diving action, and
                // only when no runners are on base or there are two outs. The detail type comes
                // from Random.Range(1.0f, 3.0f), which returns a float in [1, 3]; truncating it to
                // int gives 1 or 2, and 3 only when exactly 3.0 is returned.
                if (this.CurAction == DEFENSE_ACTION.eDR_DIVING_CATCH_FLY_BALL)
                {
                    // 퉁기는 종류의 다이빙이면 순간적으로 주자를 알아차린다.
                    if (this.m_Manager.playerMgr.runnerMgr.GetBaseRunnerCount() == 0 ||
                        this.m_Manager.gameInfo.outCount == 2)
                    {
                        this.m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.SpecialCatchEnd.ToString(), true);
                        this.m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(),
                            (int) UnityEngine.Random.Range(1.0f, 3.0f));
                    }
                }
                break;

            default:
                this.m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.StepCatch.ToString(), false);
                break;
        }

        // These checks run after the switch and can only turn SpecialCatchEnd on, never off.
        // Double steps 5 and 6 are excluded during a running ground-ball catch. The same
        // no-runners-or-two-outs condition applies to every type listed here. This flag is what
        // ReserveAction_AfterRandomTime tests when it times the dugout walk.
        if ((eCatchType == E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP5) || (eCatchType == E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP6))
        {
            if (this.CurAction != DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL)
            {
                if (this.m_Manager.playerMgr.runnerMgr.GetBaseRunnerCount() == 0 ||
                    this.m_Manager.gameInfo.outCount == 2)
                {
                    this.m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.SpecialCatchEnd.ToString(), true);
                }
            }
        }
        else if ((eCatchType == E_DEF_CATCH_TYPE_NEW.STAND1) || (eCatchType == E_DEF_CATCH_TYPE_NEW.STAND2) ||
                 (eCatchType == E_DEF_CATCH_TYPE_NEW.BACK_STEP1) || (eCatchType == E_DEF_CATCH_TYPE_NEW.BACK_STEP2) ||
                 (eCatchType == E_DEF_CATCH_TYPE_NEW.FENSE_JUMP1) || (eCatchType == E_DEF_CATCH_TYPE_NEW.FENSE_JUMP2) ||
                 (eCatchType == E_DEF_CATCH_TYPE_NEW.SLIDING1))
        {
            // 퉁겨내는 종류의 캐치면 순간적으로 주자를 알아차린다.
            if (this.m_Manager.playerMgr.runnerMgr.GetBaseRunnerCount() == 0 ||
                this.m_Manager.gameInfo.outCount == 2)
            {
                this.m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.SpecialCatchEnd.ToString(), true);
            }
        }
    }

    /// <summary>
    /// Scans the PlayerStateMachineBase behaviours that the animator returns and reports true at
    /// the first run-start or run defender state. It returns false when the array is null or no
    /// behaviour of either type is found.
    /// </summary>
    bool IsOnRunningMotion()
    {
        PlayerStateMachineBase[] behaviours = this.m_Player.animator.GetBehaviours<PlayerStateMachineBase>();
        if (behaviours != null)
        {
            for (int i = 0; i < behaviours.Length; i++)
            {
                if (behaviours[i] as PlayerDefenderStateRunStart != null)
                {
                    return true;
                }
                else if (behaviours[i] as PlayerDefenderStateRun != null)
                {
                    return true;
                }
            }
        }
        return false;
    }




    /// <summary>
    /// Records the action, and for two actions stores ReserveDirectionTime as an absolute time,
    /// m_Manager.CurTime plus a delay. eDR_END_RETURN uses a random delay between its table minimum
    /// and maximum. Any other action is stored without touching ReserveDirectionTime, so its
    /// previous value stays.
    /// </summary>
    public void ReserveAction_AfterRandomTime(DEFENSE_ACTION Action, bool bCallOnSpecialEnd = false)
    {
        this.ReserveDirectionAction = Action;
        switch (Action)
        {
            case DEFENSE_ACTION.eDR_END_RETURN:
                this.ReserveDirectionTime = UnityEngine.Random.Range(DefenseConst_No_TBL.Other_Player_Catch_End_Return_Min_Time,
                    DefenseConst_No_TBL.Other_Player_Catch_End_Return_Max_Time) + this.m_Manager.CurTime;
                break;

            case DEFENSE_ACTION.eDR_GO_DUGOUT:
                // The reserved action has already been overwritten before this early return, while
                // ReserveDirectionTime keeps its old value.
                if (this.CurAction == DEFENSE_ACTION.eDR_1B_CATCH_GO_DUGOUT)
                {
                    return;
                }

                this.ReserveDirectionTime = UnityEngine.Random.Range(DefenseConst_No_TBL.Go_Dugout_Start_Min_Time, DefenseConst_No_TBL.Go_Dugout_Start_Max_Time) + this.m_Manager.CurTime;
                // The player who made the catch replaces the random delay with a fixed one. The
                // checks below may replace it again.
                if (this.m_Manager.CatchPlayerPosition == this.m_Player.playerRole)
                {
                    this.ReserveDirectionTime = this.m_Manager.CurTime + DefenseConst_No_TBL.Go_Dugout_Catch_Player_Time;
                    // When SpecialCatchEnd is set and this call is not from the special-end path,
                    // only CatchType values 601 to 603 go on. Every other value cancels the
                    // reservation to eDR_NONE and returns. The matched value then picks its own
                    // end delay; a value not listed keeps the fixed catch-player delay.
                    if (this.m_Player.parameter.GetParameterBOOL(E_DEF_ANIMATOR_PARAM.SpecialCatchEnd.ToString()) ==
                        true)
                    {
                        if (bCallOnSpecialEnd == false)
                        {
                            switch (this.CatchType)
                            {
                                case 601:
                                case 602:
                                case 603:
                                    break;

                                default:
                                    this.ReserveDirectionAction = DEFENSE_ACTION.eDR_NONE;
                                    return;
                            }
                        }

                        switch (this.CatchType)
                        {
                            case 401:
                                this.ReserveDirectionTime = this.m_Manager.CurTime + DefenseConst_No_TBL.Catch_Stand1_End_Joy_Time;

                                break;
                            case 402:
                                this.ReserveDirectionTime = this.m_Manager.CurTime + DefenseConst_No_TBL.Catch_Stand2_End_Joy_Time;
                                break;

                            case 205:
                                this.ReserveDirectionTime = this.m_Manager.CurTime + DefenseConst_No_TBL.Catch_DoubleStep5_End_Joy_Time;
                                break;

                            case 206:
                                this.ReserveDirectionTime = this.m_Manager.CurTime + DefenseConst_No_TBL.Catch_DoubleStep6_End_Joy_Time;
                                break;

                            case 1107:
                            case 1101:
                            case 1102:
                            case 1103:
                                this.ReserveDirectionTime = this.m_Manager.CurTime + DefenseConst_No_TBL.Catch_Linedrive1_End_Joy_Time;
                                break;

                            case 1104:
                            case 1105:
                            case 1106:
                            case 1108:
                                this.ReserveDirectionTime = this.m_Manager.CurTime + DefenseConst_No_TBL.Catch_Linedrive4_End_Joy_Time;
                                break;

                            case 1301:
                                this.ReserveDirectionTime = this.m_Manager.CurTime + DefenseConst_No_TBL.Catch_FenseJump1_End_Joy_Time;
                                break;

                            case 201:
                                this.ReserveDirectionTime = this.m_Manager.CurTime + DefenseConst_No_TBL.Catch_DoubleStep1_End_Joy_Time;
                                break;

                            case 1302:
                                this.ReserveDirectionTime = this.m_Manager.CurTime + DefenseConst_No_TBL.Catch_FenseJump2_End_Joy_Time;
                                break;

                            case 801:
                                this.ReserveDirectionTime = this.m_Manager.CurTime + DefenseConst_No_TBL.Catch_BackStep1_End_Joy_Time;
                                break;

                            case 802:
                                this.ReserveDirectionTime = this.m_Manager.CurTime + DefenseConst_No_TBL.Catch_BackStep2_End_Joy_Time;
                                break;

                            case 901:
                                this.ReserveDirectionTime = this.m_Manager.CurTime + DefenseConst_No_TBL.Catch_Sliding1_End_Joy_Time;
                                break;

                            case 601:
                            case 602:
                            case 603:
                                this.ReserveDirectionTime = this.m_Manager.CurTime + DefenseConst_No_TBL.Catch_Diving_Special_End_Joy_Time;
                                break;
                        }
                    }
                }

                // The strikeout checks run last, so they override any delay chosen above. The
                // pitcher gets a fixed delay, and the catcher is scheduled for the current time, a
                // delay of zero. A player holds only one role, so at most one of the two applies.
                if ((this.m_Manager.gameInfo.hitResult == Match.HitResult.StrikeOut) &&
                    (this.m_Player.playerRole == E_PLAYER_POSITION.ePP_P))
                {
                    this.ReserveDirectionTime = this.m_Manager.CurTime + DefenseConst_No_TBL.Go_Dugout_Strike_Out_Pitcher;
                }

                if ((this.m_Manager.gameInfo.hitResult == Match.HitResult.StrikeOut) &&
                    (this.m_Player.playerRole == E_PLAYER_POSITION.ePP_C))
                {
                    this.ReserveDirectionTime = this.m_Manager.CurTime;
                }
                break;
        }
    }
}
