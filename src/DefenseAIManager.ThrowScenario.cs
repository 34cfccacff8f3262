/*
 * Decides how the fielder holding the ball follows up after a catch, and builds the steal scenario
 * in which the catcher throws. MakeDefenseSenario_ThrowBall takes a user button or, for the AI, a
 * target from DecideThrowTarget. It either stores the choice in Reserved_ThrowTarget for a later
 * call, makes the catcher run to the base himself, or sets up a relay, move-throw or normal throw.
 * CheckThrowErrorPossible and random rolls can turn that throw into one handled by
 * MakeDefenseSenario_ThrowError. Each setup is mirrored through matchProtocol in network games.
 * OnSteal puts the infield on the bases, primes the catcher's fields, then calls
 * MakeDefenseSenario_ThrowBall with no button.
 */
using System;
using Match;
using UnityEngine;

public partial class DefenseAIManager
{
    /// <summary>
    /// Called with a button for user input, or with None for the AI or to resume a stored choice.
    /// It reads and writes shared manager state: CatchPlayerPosition, CatchType, BallCatchDone,
    /// Reserved_ThrowTarget and ThrowTargetPlayer. Every branch ends in one setup call or in an
    /// early return.
    /// </summary>
    public void MakeDefenseSenario_ThrowBall(DEFENSE_ACTION_BASE userButtonBase = DEFENSE_ACTION_BASE.None)
    {
        // Input is ignored unless the defense is either user-controlled or AI.
        if (Match.GameManager.Instance.defenseTeam.isControl == false && Match.GameManager.Instance.defenseTeam.isAI == false)
        {           
            return;
        }

        // With no catcher yet, only a steal keeps the pressed button, so it can be used once the
        // catch happens.
        if (CatchPlayerPosition == E_PLAYER_POSITION.ePP_NONE)
        {
            if (gameInfo.isSteal)
            {
                Reserved_ThrowTarget = userButtonBase;
            }
            return;
        }

        DefenseAI CatchPlayer = GetDefensePlayer(CatchPlayerPosition);

        if (CatchPlayer == null) return;

        // Each branch in this chain covers a moment when a throw cannot start. In those cases the
        // button is stored in Reserved_ThrowTarget, unless it matches the base the relevant player
        // already heads for, and the method returns without throwing.
        if (userButtonBase != DEFENSE_ACTION_BASE.None)
        {
            // A throw is already in flight to ThrowTargetPlayer, so the new button is compared
            // with that receiver's base rather than the catcher's.
            if (ThrowTargetPlayer != E_PLAYER_POSITION.ePP_NONE)
            {
                if (GetDefensePlayer(ThrowTargetPlayer).ActionBase != userButtonBase)
                    Reserved_ThrowTarget = userButtonBase;
                return;
            }
            else if (CatchType == BALL_CATCH_TYPE.BaseStep && m_baseReachDone == false)
            {
                if (CatchPlayer.ActionBase != userButtonBase)
                    Reserved_ThrowTarget = userButtonBase;
                return;
            }
            else if (BallCatchDone == false)
            {
                if (CatchPlayer.ActionBase != userButtonBase)
                    Reserved_ThrowTarget = userButtonBase;
                return;
            }
            else if (CatchPlayer.CurAction == DEFENSE_ACTION.eDR_1B_SITUATION_END_THROW ||
                     CatchPlayer.ForcedNextAction == DEFENSE_ACTION.eDR_1B_SITUATION_END_THROW)
            {
                return;
            }
            else if (CatchPlayer.GetDefenseAction() != DEFENSE_ACTION.eDR_CATCH_THROW_BALL &&
                CatchPlayer.GetDefenseAction() != DEFENSE_ACTION.eDR_MOVE_CATCH_THROW_ERROR_BALL &&
                CatchPlayer.GetDefenseAction() != DEFENSE_ACTION.eDR_JUMP_CATCH_THROW_ERROR_BALL &&
                CatchPlayer.GetDefenseAction() != DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_STEP &&
                CatchPlayer.GetDefenseAction() != DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT &&
                CatchPlayer.GetDefenseAction() != DEFENSE_ACTION.eDR_TAG &&
                CatchPlayer.GetDefenseAction() != DEFENSE_ACTION.eDR_NONE)
            {
                if (CatchPlayer.ActionBase != userButtonBase)
                    Reserved_ThrowTarget = userButtonBase;
                return;
            }
            else if (CatchType == BALL_CATCH_TYPE.BaseStep && m_baseReachDone == false ||
                (CatchType == BALL_CATCH_TYPE.Hitball || CatchType == BALL_CATCH_TYPE.ThrowBall || CatchType == BALL_CATCH_TYPE.ThrowBall_Error) && BallCatchDone == false)
            {
                Reserved_ThrowTarget = userButtonBase;
                return;
            }
        }

        // A call without a button takes over a stored choice once and clears it. This must run
        // before the human no-auto-throw check below, or a stored user choice would be rejected
        // there.
        if (userButtonBase == DEFENSE_ACTION_BASE.None &&
            Reserved_ThrowTarget != DEFENSE_ACTION_BASE.None)
        {
            userButtonBase = Reserved_ThrowTarget;
            Reserved_ThrowTarget = DEFENSE_ACTION_BASE.None;
        }

        // Cleared here so that every early return below leaves no receiver. OnSteal reads this
        // field after the call to see whether a throw was set up.
        ThrowTargetPlayer = E_PLAYER_POSITION.ePP_NONE;

        // 송구2루로 송구할것이냐?
        DEFENSE_ACTION_BASE direct_targetBase = DEFENSE_ACTION_BASE.None;

        // No throw is set up once there are three or more outs, or on a foul.
        if (GameManager.Instance.gameInfo.outCount >= 3)														 
        {
            return;
        }
        if (GameManager.Instance.gameInfo.isFoul)
        {
            return;
        }

        // A human-controlled team without auto throw only throws on a button, so a None call
        // returns here.
        if(!GameManager.Instance.defenseTeam.isAI && !GameManager.Instance.defenseTeam.autoDefThrow && userButtonBase == DEFENSE_ACTION_BASE.None)
        {
            return;
        }

        if (userButtonBase != DEFENSE_ACTION_BASE.None)
        {
            direct_targetBase = userButtonBase;
            // Pressing the catcher's own base (other than Relay) while he took a base catch
            // cancels the throw. The one exception is a catcher waiting in the delay-wait action
            // with a runner ahead of that base.
            if (direct_targetBase == CatchPlayer.ActionBase && direct_targetBase != DEFENSE_ACTION_BASE.Relay)
            {
                if (CatchPlayer.OnBaseCatch)
                {
                    if (CatchPlayer.CurAction == DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT)
                    {
                        PlayerAIAttack bar = GetBaseAheadRunner(userButtonBase);
                        if (bar == null)
                            direct_targetBase = DEFENSE_ACTION_BASE.None;
                    }
                    else
                        direct_targetBase = DEFENSE_ACTION_BASE.None;
                }
            }
        }
        else
        {
            // The AI path passes false, while OnSteal passes true when it picks the steal target.
            direct_targetBase = DecideThrowTarget(false);

            // For the AI, choosing the catcher's own base only stands if a runner is ahead of that
            // base. Otherwise nothing is done.
            if (direct_targetBase == CatchPlayer.ActionBase && direct_targetBase != DEFENSE_ACTION_BASE.Relay)
            {
                if (GetBaseAheadRunner(direct_targetBase) == null)
                    direct_targetBase = DEFENSE_ACTION_BASE.None;
            }
        }

        // 만약 목표로 하는 루에 직접 송구가 불가능한 곳이면
        if (CatchPlayerPosition == E_PLAYER_POSITION.ePP_LF || CatchPlayerPosition == E_PLAYER_POSITION.ePP_CF || CatchPlayerPosition == E_PLAYER_POSITION.ePP_RF)
        {
            switch (direct_targetBase)
            {
                case DEFENSE_ACTION_BASE.Base1:
                case DEFENSE_ACTION_BASE.Base2:
                case DEFENSE_ACTION_BASE.Base3:
                case DEFENSE_ACTION_BASE.BaseH:
                    {
                        float tbdist = Vector3.Distance(CatchPlayer.m_Player.GetFootStepPos_YZero(), Utility.GetBasePos((int)direct_targetBase));

                        if (tbdist > CatchPlayer.m_Player.playerStatus.GetStatus(PlayerStatusType.D_DirectThrowLimit))
                        {
                            CatchPlayer.ActionBase = direct_targetBase;
                            direct_targetBase = DEFENSE_ACTION_BASE.Relay;
                        }
                    }
                    break;
                case DEFENSE_ACTION_BASE.Relay:
                    {
                        // On a Relay, a relay man closer than To_Realy_Throw_Min_Dist cancels the
                        // throw. The exception is a catcher farther from the origin than
                        // Infielder_Distance_Limit, who keeps the relay. The Vector2.zero argument
                        // converts to a Vector3 origin.
                        E_PLAYER_POSITION rplayer = FindRelayPlayer(DEFENSE_ACTION.eDR_RELAY);
                        if (rplayer != E_PLAYER_POSITION.ePP_NONE)
                        {
                            DefenseAI rdefender = GetDefensePlayer(rplayer);
                            if (rdefender != null)
                            {
                                float dist = Vector3.Distance(CatchPlayer.m_Player.GetFootStepPos_YZero(), rdefender.m_Player.GetFootStepPos_YZero());

                                if (dist <= DefenseConst_No_TBL.To_Realy_Throw_Min_Dist)
                                {
                                    if (Vector3.Distance(Vector2.zero, CatchPlayer.m_Player.GetFootStepPos_YZero()) > AIDefenseConstTBL.GetData(AIDefenseConstantsType.Infielder_Distance_Limit))
                                    {
                                        break;
                                    }
                                    direct_targetBase = DEFENSE_ACTION_BASE.None;
                                }
                            }
                        }
                    }
                    break;
            }
        }
        

        Vector3 Target_Position = Utility.GetBasePos((int)direct_targetBase);

        E_PLAYER_POSITION direct_ThrowTargetPlayer = E_PLAYER_POSITION.ePP_NONE;
        // Picks the relay receiver. An infielder throws to the home cut man only when his own
        // MyBase is Relay. An outfielder throws to the relay man, but switches to the home cut
        // man, with base CutMan, when the final base stored in ActionBase is home and a cut man
        // exists.
        if (direct_targetBase == DEFENSE_ACTION_BASE.Relay)
        {
            if (CatchPlayer.IsInFielder)
            {
                if (CatchPlayer.MyBase == DEFENSE_ACTION_BASE.Relay)
                    direct_ThrowTargetPlayer = FindRelayPlayer(DEFENSE_ACTION.eDR_HOME_CUT_MAN);
                else
                    direct_ThrowTargetPlayer = E_PLAYER_POSITION.ePP_NONE;
            }
            else
            {
                direct_ThrowTargetPlayer = FindRelayPlayer(DEFENSE_ACTION.eDR_RELAY);
                if (CatchPlayer.ActionBase == DEFENSE_ACTION_BASE.BaseH)
                {
                    E_PLAYER_POSITION HT = FindRelayPlayer(DEFENSE_ACTION.eDR_HOME_CUT_MAN);
                    if (HT != E_PLAYER_POSITION.ePP_NONE)
                    {
                        CatchPlayer.ActionBase = DEFENSE_ACTION_BASE.CutMan;
                        direct_targetBase = DEFENSE_ACTION_BASE.CutMan;
                        direct_ThrowTargetPlayer = HT;
                    }
                }
            }

            // With no relay receiver found, the throw is dropped and ThrowTargetPlayer stays none.
            if (direct_ThrowTargetPlayer == E_PLAYER_POSITION.ePP_NONE)
            {
                ThrowTargetPlayer = E_PLAYER_POSITION.ePP_NONE;
                return;
            }

            // A relay receiver is aimed at where he is heading. If his Stop flag is set, the aim
            // point is where he stands now.
            Target_Position = GetDefensePlayer(direct_ThrowTargetPlayer).TargetPosition;

            if (GetDefensePlayer(direct_ThrowTargetPlayer).GetValueDelegate(DefenseValueType.Stop))
            {
                Target_Position = GetDefensePlayer(direct_ThrowTargetPlayer).m_Player.GetFootStepPos_YZero();
            }
        }
        else
        {
            direct_ThrowTargetPlayer = FindBasePlayer(direct_targetBase);
        }


        // With no receiver, an out-of-range value, or the catcher himself as the base player, the
        // catcher runs to the base himself, provided a base was chosen at all.
        if (direct_ThrowTargetPlayer <= E_PLAYER_POSITION.ePP_NONE || direct_ThrowTargetPlayer == CatchPlayerPosition)
        {
            if (direct_targetBase != DEFENSE_ACTION_BASE.None)
                Setting_RunTo_Base(CatchPlayer, direct_targetBase);
        }
        else
        {
            if (direct_targetBase != DEFENSE_ACTION_BASE.None)
            {
                // Compares who reaches the base first: the receiver from his current spot, or the
                // catcher, who starts after ElapsedTime. For example, at CurTime 2 a receiver 10
                // away at speed 5 arrives at 4. A catcher 3 away at speed 6 arrives at 2.5 plus
                // ElapsedTime and the margin, so he covers the base himself unless those add more
                // than 1.5.
                float targetPlayerToBaseDistance = Vector3.Distance(Target_Position, GetDefensePlayer(direct_ThrowTargetPlayer).m_Player.GetFootStepPos_YZero());
                float selfToBaseDistance = Vector3.Distance(Target_Position, CatchPlayer.Position);
                float target_player_base_reach_time = targetPlayerToBaseDistance / GetDefensePlayer(direct_ThrowTargetPlayer).DefenseRunSpeed + CurTime;

                float ElapsedTime = 0f;
                // Still in a hit-ball catch motion, the catcher cannot move until
                // HitCatchDelayTime, so the remaining delay is added.
                if (CatchType == BALL_CATCH_TYPE.Hitball && CatchPlayer.GetValueDelegate(DefenseValueType.OnCatchMotion))
                    ElapsedTime = CatchPlayer.HitCatchDelayTime - CurTime;

                ElapsedTime += DefenseConst_No_TBL.Base_Self_Cover_Delay;

                // A catcher in delay-wait is already free, so both the catch delay and the
                // self-cover delay are dropped.
                if (CatchPlayer.CurAction == DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT)
                {
                    ElapsedTime = 0;
                }

                // The check margin only affects this comparison. BaseReachTargetTime below leaves
                // it out.
                float self_base_reach_time = CurTime + selfToBaseDistance / CatchPlayer.DefenseRunSpeed + ElapsedTime + DefenseConst_No_TBL.Base_Self_Cover_Check_Margin; ;

                PlayerAIAttack BC = GetBaseAheadRunner(direct_targetBase);
                bool canChange = true;
                // A runner ahead who is not in base-catch-out state needs a tag. canChange is then
                // false, and its negation is passed to the run-to-base setup.
                if (BC != null && BC.isBaseCatchOutState == false)
                {
                    canChange = false;
                }

                // The catcher runs himself only if the receiver is not already in the on-base
                // action and the catcher is within 2 units or arrives first. This never applies to
                // a Relay throw.
                if ((GetDefensePlayer(direct_ThrowTargetPlayer).GetDefenseAction() != DEFENSE_ACTION.eDR_ON_BASE &&
                    (selfToBaseDistance < 2f || self_base_reach_time < target_player_base_reach_time)) && direct_targetBase != DEFENSE_ACTION_BASE.Relay)
                {
                    BaseReachTargetTime = CurTime + selfToBaseDistance / CatchPlayer.DefenseRunSpeed + ElapsedTime;
                    Setup_Defender_RunTo_Base(CatchPlayerPosition, CatchPlayer.Position, direct_targetBase, BaseReachTargetTime, ElapsedTime, direct_ThrowTargetPlayer, !canChange);
					// Network games send the same run-to-base arguments as the local setup.
					if(gameMgr.isNetworkGame)
					{						
						GameManager.Instance.matchProtocol.OnSend_N_MATCH_DEFENDER_RUN_TO_BASE(CatchPlayerPosition, CatchPlayer.Position, direct_targetBase, BaseReachTargetTime, ElapsedTime, direct_ThrowTargetPlayer, !canChange);
					}
                }
                else
                {
                    #region 송구 개시 우선 순위

                    // TT is the throw action duration added to the flight time. Some motions below
                    // replace it.
                    float TT = DefenseConst_No_TBL.Normal_Throw_Action_Time;

                    float channelSpeed = CatchPlayer.fThrowSpeed;

                    // When the receiver is acting as relay man, the throw goes to the relay. A
                    // controlled team keeps the real base in Reserved_ThrowTarget, so the next
                    // call with no button resumes it.
                    if (GetDefensePlayer(direct_ThrowTargetPlayer).GetDefenseAction() == DEFENSE_ACTION.eDR_RELAY &&
                        direct_targetBase != DEFENSE_ACTION_BASE.Relay)
                    {
                        if (gameMgr.defenseTeam.isControl)
                        {
                            Reserved_ThrowTarget = direct_targetBase;
                        }
                        direct_targetBase = DEFENSE_ACTION_BASE.Relay;
                    }


                    // Set before CalculateThrow may return another receiver. This field, not
                    // direct_ThrowTargetPlayer, is what the throw setups receive.
                    ThrowTargetPlayer = direct_ThrowTargetPlayer;

                    // Release time defaults to now plus a fixed delay. It waits for the catch
                    // motion on hit balls, and always uses HitCatchDelayTime for pitched balls,
                    // which OnSteal sets before calling here.
                    float channel_Throw_Start_Time = CurTime + DefenseConst_No_TBL.Default_Throw_Delay;
                    if (CatchType == BALL_CATCH_TYPE.Hitball)
                    {
                        if (CatchPlayer.GetValueDelegate(DefenseValueType.OnCatchMotion))	//	캐치모션
                        {
                            channel_Throw_Start_Time = CatchPlayer.HitCatchDelayTime;
                        }
                    }
                    else if (CatchType == BALL_CATCH_TYPE.PitcherThrowBall)
                    {
                        channel_Throw_Start_Time = CatchPlayer.HitCatchDelayTime;
                    }

                    // Simulation mode always starts from HitCatchDelayTime, but never earlier than
                    // CurTime plus the default delay.
                    if (SIMULATION_TIME_BASE)
                    {
                        channel_Throw_Start_Time = CatchPlayer.HitCatchDelayTime;
                        if (channel_Throw_Start_Time < CurTime)
                            channel_Throw_Start_Time = CurTime + DefenseConst_No_TBL.Default_Throw_Delay;
                    }

                    // A zero motion means no special throw animation and leads to the normal-throw
                    // branch below.
                    CatchPlayer.FastThrowMotion = ThrowCalculator.Decide_Throw_Motion_New(CatchPlayer, direct_targetBase, Target_Position, channel_Throw_Start_Time);

                    float channelSpeedRate = 0f;

                    Vector3 throwPosition;
                    float radian, angle, fly_time, totalFlyTime, easy_throw_time;
                    bool bStealError;

                    // Special motions scale the thrower's speed per motion family. Toss motions
                    // instead set channelSpeedRate to 1, which is passed to the fixed-time arc
                    // calculations below.
                    if (CatchPlayer.FastThrowMotion != 0)
                    {
                        float th = DefenseConst_No_TBL.Default_Throw_Height;

                        switch (CatchPlayer.FastThrowMotion)
                        {
                            case DefenseConst.THROW_MOTION_TOSS_OVER_1B: // 토스
                            case DefenseConst.THROW_MOTION_TOSS_OVER_2B:
                            case DefenseConst.THROW_MOTION_TOSS_OVER_3B:
                            case DefenseConst.THROW_MOTION_TOSS_OVER_SS:
                            case DefenseConst.THROW_MOTION_TOSS_OVER_3B_TURN:
                            case DefenseConst.THROW_MOTION_TOSS_OVER_2B_TURN:
                            case DefenseConst.THROW_MOTION_TOSS_OVER_SS_TURN:
                            case DefenseConst.THROW_MOTION_TOSS_OVER_B3_BACK:
                                channelSpeedRate = 1;
                                break;
                            case 703:				//	훅턴
                            case 704:
                                channelSpeed *= AIDefenseConstTBL.GetData(AIDefenseConstantsType.Turn_Throw_Speed);
                                break;
                            case DefenseConst.THROW_MOTION_GO_TO_NEXTBASE:
                                channelSpeed *= AIDefenseConstTBL.GetData(AIDefenseConstantsType.BaseJump_Throw_Speed);
                                break;
                            case DefenseConst.THROW_MOTION_THROW_KNEE:
                            case DefenseConst.THROW_MOTION_THROW_KNEE_2B:
                            case DefenseConst.THROW_MOTION_THROW_KNEE_3B:
                                channelSpeed *= AIDefenseConstTBL.GetData(AIDefenseConstantsType.Knee_Throw_Speed);
                                break;
                            case DefenseConst.THROW_MOTION_THROW_SIDE_1B:
                            case DefenseConst.THROW_MOTION_THROW_SIDE_2B:
                            case DefenseConst.THROW_MOTION_TOSS_SIDE_3B:
                            case DefenseConst.THROW_MOTION_THROW_SIDE_RIGHT_1B:
                            case DefenseConst.THROW_MOTION_THROW_SIDE_RIGHT_SS:
                            case DefenseConst.THROW_MOTION_THROW_SIDE_RIGHT_3B:    
                                channelSpeed *= AIDefenseConstTBL.GetData(AIDefenseConstantsType.Side_Throw_Speed);
                                break;
                        }

                        // CalculateThrow may return a different receiver position, which replaces
                        // direct_ThrowTargetPlayer for the move-throw path.
                        direct_ThrowTargetPlayer = (E_PLAYER_POSITION)DefenseAIUtility.CalculateThrow(CatchPlayerPosition, direct_ThrowTargetPlayer, Target_Position, channelSpeed,
                            th, out throwPosition, out radian, out angle, out fly_time, out totalFlyTime, out bStealError);

                        // Toss and easy-ball motions override the computed arc with a fixed flight
                        // time. For a toss, the time is interpolated by distance over
                        // Toss_Dist_New. Mathf.Lerp clamps, so half that distance gives the
                        // midpoint of min and max, and anything beyond gives the max.
                        switch (CatchPlayer.FastThrowMotion)
                        {
                            case DefenseConst.THROW_MOTION_TOSS_OVER_1B: // 토스
                            case DefenseConst.THROW_MOTION_TOSS_OVER_2B:
                            case DefenseConst.THROW_MOTION_TOSS_OVER_3B:
                            case DefenseConst.THROW_MOTION_TOSS_OVER_SS:
                            case DefenseConst.THROW_MOTION_TOSS_OVER_3B_TURN:
                            case DefenseConst.THROW_MOTION_TOSS_OVER_2B_TURN:
                            case DefenseConst.THROW_MOTION_TOSS_OVER_SS_TURN:
                            case DefenseConst.THROW_MOTION_TOSS_OVER_B3_BACK:
                                var fastTossDistance = Vector3.Distance(Target_Position, CatchPlayer.m_Player.GetFootStepPos_YZero());
                                var fastTossTime = Mathf.Lerp(DefenseConst_No_TBL.Toss_Fly_Time_Min, DefenseConst_No_TBL.Toss_Fly_Time_Max, fastTossDistance / DefenseConst_No_TBL.Toss_Dist_New);
                                PhysicsUtil.CalcDegreeAndVel_ByTime(channelSpeedRate, fastTossDistance, fastTossTime, out radian, out angle);
                                fly_time = fastTossTime;
                                break;
                            case DefenseConst.THROW_MOTION_THROW_EASY_BALL: // 2루수 던지기 만들어주기
                            case DefenseConst.THROW_MOTION_THROW_EASY_BALL_2B:
                                var easytossDistance = Vector3.Distance(Target_Position, CatchPlayer.m_Player.GetFootStepPos_YZero());
                                PhysicsUtil.CalcDegreeAndVel_ByTime(channelSpeedRate, easytossDistance, DefenseConst_No_TBL.Easy_Throw_Ball_Reach_Time, out radian, out angle);
                                fly_time = DefenseConst_No_TBL.Easy_Throw_Ball_Reach_Time;
                                break;                            
                        }
                        
                        // The release is pulled earlier to fit the motion's windup. Tosses release
                        // at once, listed fast motions subtract Fast_Throw_Delay_Diff, and all
                        // others subtract the normal difference.
                        if (SIMULATION_TIME_BASE)
                        {
                            channel_Throw_Start_Time -= DefenseConst_No_TBL.Normal_Throw_Delay_Diff;
                        }
                        else
                        {
                            switch (CatchPlayer.FastThrowMotion)
                            {
                                case DefenseConst.THROW_MOTION_TOSS_OVER_1B: // 토스
                                case DefenseConst.THROW_MOTION_TOSS_OVER_2B:
                                case DefenseConst.THROW_MOTION_TOSS_OVER_3B:
                                case DefenseConst.THROW_MOTION_TOSS_OVER_SS:
                                case DefenseConst.THROW_MOTION_TOSS_OVER_3B_TURN:
                                case DefenseConst.THROW_MOTION_TOSS_OVER_2B_TURN:
                                case DefenseConst.THROW_MOTION_TOSS_OVER_SS_TURN:
                                case DefenseConst.THROW_MOTION_TOSS_OVER_B3_BACK:
                                    channel_Throw_Start_Time = CurTime;
                                    break;
                                case 501:
                                case 503:
                                case 701:
                                case 703:
                                case 1101:
                                case 1301:
                                case 1302:
                                case DefenseConst.THROW_MOTION_GO_TO_NEXTBASE:
                                    channel_Throw_Start_Time -= DefenseConst_No_TBL.Fast_Throw_Delay_Diff;
                                    break;
                                default:
                                    channel_Throw_Start_Time -= DefenseConst_No_TBL.Normal_Throw_Delay_Diff;
                                    break;
                            }
                        }

                        switch (CatchPlayer.FastThrowMotion)
                        {
                            case DefenseConst.THROW_MOTION_TOSS_OVER_1B: // 토스
                            case DefenseConst.THROW_MOTION_TOSS_OVER_2B:
                            case DefenseConst.THROW_MOTION_TOSS_OVER_3B:
                            case DefenseConst.THROW_MOTION_TOSS_OVER_SS:
                            case DefenseConst.THROW_MOTION_TOSS_OVER_3B_TURN:
                            case DefenseConst.THROW_MOTION_TOSS_OVER_2B_TURN:
                            case DefenseConst.THROW_MOTION_TOSS_OVER_SS_TURN:
                            case DefenseConst.THROW_MOTION_TOSS_OVER_B3_BACK:
                                TT = DefenseConst_No_TBL.Toss_Action_Time;
                                break;
                            case DefenseConst.THROW_MOTION_THROW_REVERSE:
                                TT = DefenseConst_No_TBL.Long_Dist_Throw_Action_Time;
                                break;
                        }

                        // easy_throw_time is the release time later passed to the setup, relative
                        // to CurTime. It starts as the arrival time from CalculateThrow.
                        easy_throw_time = totalFlyTime;
                        // If the ball cannot arrive by totalFlyTime, or in simulation, it is
                        // released at the computed start time.
                        if (totalFlyTime < channel_Throw_Start_Time + fly_time + TT || SIMULATION_TIME_BASE)																													  
                        {
                            // In simulation, an early arrival is pushed later so the throw lands
                            // exactly at totalFlyTime. For example, totalFlyTime 3.0, fly 0.8 and
                            // TT 0.4 give a start of 1.8.
                            if (SIMULATION_TIME_BASE && totalFlyTime > channel_Throw_Start_Time + fly_time + TT)
                            {
                                channel_Throw_Start_Time = totalFlyTime - fly_time - TT;
                            }
                            easy_throw_time = channel_Throw_Start_Time;
                        }
                        else if (totalFlyTime < channel_Throw_Start_Time + fly_time + TT)
                        {
                            float speedup = totalFlyTime - (channel_Throw_Start_Time + fly_time + DefenseConst_No_TBL.Normal_Throw_Action_Time);
                            fly_time += speedup / 2;
                            channel_Throw_Start_Time += speedup / 2;

                            var easytossDistance = Vector3.Distance(Target_Position, CatchPlayer.m_Player.GetFootStepPos_YZero());
                            PhysicsUtil.CalcDegreeAndVel_ByTime(channelSpeedRate, easytossDistance, fly_time, out radian, out angle);
                            easy_throw_time = channel_Throw_Start_Time;

                        }
                        else
                        {
                            //	실제 여기서 시작해야할 시간을 받아옴
                            PlayerAIAttack bar = GetBaseAheadRunner(direct_targetBase);
                            bool successThrow = CalculateMoveThrow(CatchPlayerPosition, direct_ThrowTargetPlayer, Target_Position, channel_Throw_Start_Time,
                                bar, out Vector3 outPosition, out float outcomeAngle, out float outvelocity, out float outflyTime);

                            if (successThrow)
                            {
                                // The move catch is a tag when a runner ahead is not in
                                // base-catch-out state, and a step on the base otherwise.
                                MOVE_CATCH_TYPE _MoveCatchType = MOVE_CATCH_TYPE.Step;
                                if (bar != null && bar.isBaseCatchOutState == false)
                                {
                                    _MoveCatchType = MOVE_CATCH_TYPE.Tag;
                                }
                                Setup_Defender_Throw(CatchPlayerPosition, ThrowTargetPlayer, direct_targetBase, outPosition, channel_Throw_Start_Time - CurTime, outcomeAngle, outflyTime, outvelocity, _MoveCatchType, bStealError);
                                if(gameMgr.isNetworkGame)
								{
									// The network message carries the same move-throw results
									// as the local setup.
									GameManager.Instance.matchProtocol.OnSend_N_MATCH_DEFENDER_THROW(CatchPlayerPosition, ThrowTargetPlayer, direct_targetBase, outPosition, channel_Throw_Start_Time - CurTime, outflyTime, outvelocity, (byte)_MoveCatchType, 0, outcomeAngle, bStealError);								
								}
                                return;
                            }
                        }
                    }
                    else //	일반적인 송구
                    {
                        direct_ThrowTargetPlayer = (E_PLAYER_POSITION)DefenseAIUtility.CalculateThrow(CatchPlayerPosition, direct_ThrowTargetPlayer, Target_Position,
                        channelSpeed, DefenseConst_No_TBL.Default_Throw_Height, out throwPosition, out radian, out angle, out fly_time, out totalFlyTime, out bStealError);
                        easy_throw_time = totalFlyTime;
                    }


                    // An error can only happen when CheckThrowErrorPossible allows it.
                    bool throwErrCheck = CheckThrowErrorPossible(CatchPlayer, direct_targetBase, bStealError);
                    if (throwErrCheck)
                    {
                        #region 송구 실책

                        THROW_ERROR_TYPE err = THROW_ERROR_TYPE.None;

                        float juggle, error;

                        // Both chances are percentages taken by CalcStatus from table min/max
                        // values and the thrower's C_Defense. Infielders and outfielders use
                        // different throw-error ranges.
                        juggle = Utility.CalcStatus(AIDefenseConstTBL.GetData(AIDefenseConstantsType.JUG_ERR_PROTAGE_MIN), AIDefenseConstTBL.GetData(AIDefenseConstantsType.JUG_ERR_PROTAGE_MAX), CatchPlayer.m_Player.playerStatus.GetStatus(PlayerStatusType.C_Defense));
                        
                        if (CatchPlayer.IsInFielder)
                            error = Utility.CalcStatus(AIDefenseConstTBL.GetData(AIDefenseConstantsType.INFIELD_THR_ERR_PROTAGE_MIN), AIDefenseConstTBL.GetData(AIDefenseConstantsType.INFIELD_THR_ERR_PROTAGE_MAX), CatchPlayer.m_Player.playerStatus.GetStatus(PlayerStatusType.C_Defense));
                        else
                            error = Utility.CalcStatus(AIDefenseConstTBL.GetData(AIDefenseConstantsType.OUTFIELD_THR_ERR_PROTAGE_MIN), AIDefenseConstTBL.GetData(AIDefenseConstantsType.OUTFIELD_THR_ERR_PROTAGE_MAX), CatchPlayer.m_Player.playerStatus.GetStatus(PlayerStatusType.C_Defense));

                        bool catchjuggle = UnityEngine.Random.Range(0f, 100f) < juggle;

                        bool catcherror = UnityEngine.Random.Range(0f, 100f) < error;
                        
                        // A juggle is only possible within JUG_ERR_TIME_LIMIT of the catch.
                        if(CatchedTime + AIDefenseConstTBL.GetData(AIDefenseConstantsType.JUG_ERR_TIME_LIMIT) < CurTime)
                        {
                            Debug.LogFormat("저글링 취소입니다.");
                            catchjuggle = false;
                        }

                        // A juggle outranks a throw error when both rolls succeed.
                        if (catchjuggle)
                        {
                            err = THROW_ERROR_TYPE.Juggle;
                        }
                        else if (catcherror)
                        {
                            // Random.Range(0, 100) on ints returns 0 to 99, so values up to 50
                            // give LeftRight 51 times in 100 and High 49 times.
                            err = UnityEngine.Random.Range(0, 100) <= 50 ? THROW_ERROR_TYPE.LeftRight : THROW_ERROR_TYPE.High;
                        }

                        if (err != THROW_ERROR_TYPE.None)
                        {
                            // The error path replaces the normal throw setup and its network
                            // message.
                            MakeDefenseSenario_ThrowError(err, CatchPlayerPosition, ThrowTargetPlayer, direct_targetBase, throwPosition, easy_throw_time - CurTime, angle, radian);
                            return;
                        }

                        #endregion
                    }


                    // The normal throw passes the release time as an offset from CurTime and no
                    // move catch.
                    Setup_Defender_Throw(CatchPlayerPosition, ThrowTargetPlayer, direct_targetBase, throwPosition, easy_throw_time - CurTime, 0, angle, radian, MOVE_CATCH_TYPE.None, bStealError);
					if(gameMgr.isNetworkGame)
					{						
						GameManager.Instance.matchProtocol.OnSend_N_MATCH_DEFENDER_THROW(CatchPlayerPosition, ThrowTargetPlayer, direct_targetBase, throwPosition, easy_throw_time - CurTime, angle, radian, (byte)MOVE_CATCH_TYPE.None, 0, 0, bStealError);							
					}
                    #endregion
                }
            }
        }
    }

    /// <summary>
    /// Returns true only when every check passes. Forced game state, a team already at its maximum
    /// error count, Relay throws, steal-error throws, easy-ball motions, non-tight throws and
    /// throws shorter than Min_Throw_Error_Dist all rule an error out.
    /// </summary>
    bool CheckThrowErrorPossible(DefenseAI ThrowPlayer, DEFENSE_ACTION_BASE TargetBase, bool bOpenBaseCatch)
    {
        if (gameMgr.gameForce.isActive) return false;

        if (Utility.IsErrorMaxCount(ThrowPlayer.m_Player.isHomeTeam)) return false;
        

        if (TargetBase == DEFENSE_ACTION_BASE.Relay) return false;

        if (bOpenBaseCatch) return false;

        if (ThrowPlayer.FastThrowMotion == DefenseConst.THROW_MOTION_THROW_EASY_BALL || ThrowPlayer.FastThrowMotion == DefenseConst.THROW_MOTION_THROW_EASY_BALL_2B)
            return false;

        bool catchable = ThrowCalculator.Calc_TightThrow(ThrowPlayer, TargetBase);
        if (catchable == false) return false;

        if (Vector3.Distance(ThrowPlayer.m_Player.GetFootStepPos_YZero(), Utility.GetBasePos((int)TargetBase)) < DefenseConst_No_TBL.Min_Throw_Error_Dist)
            return false;

        return true;
    }

    /// <summary>
    /// Turns a planned throw into an erroneous one and sends it through the same setup and network
    /// calls. The caller passes its angle and radian outputs as fThrowAngle and fThrowSpeed.
    /// </summary>
    void MakeDefenseSenario_ThrowError(THROW_ERROR_TYPE errorType, E_PLAYER_POSITION throwPlayerRole, E_PLAYER_POSITION throwTargetRole, DEFENSE_ACTION_BASE targetBase, Vector3 targetPosition, float fThrowStartTime, float fThrowAngle, float fThrowSpeed)
    {
        DefenseAI toTarget = GetDefensePlayer(throwTargetRole);

        // The receiver is sent to cover the base at once unless he is already on it or
        // fast-covering.
        if (toTarget.CurAction != DEFENSE_ACTION.eDR_ON_BASE && toTarget.CurAction != DEFENSE_ACTION.eDR_BASE_FAST_COVER)
        {
            toTarget.SetAction(DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
        }

        // A juggle by a thrower whose CatchType is 701 is replaced by a LeftRight or High error,
        // using the same 51/49 roll.
        if (GetDefensePlayer(throwPlayerRole).CatchType == 701 && errorType == THROW_ERROR_TYPE.Juggle)
        {
            //	2루수는 애니메이션이 없어
            errorType = UnityEngine.Random.Range(0, 100) <= 50 ? THROW_ERROR_TYPE.LeftRight : THROW_ERROR_TYPE.High;
        }
        // The motion is reset, and only a juggle sets a motion again below.
        GetDefensePlayer(throwPlayerRole).FastThrowMotion = 0;

        // The passed target position is discarded. Errors are always measured from the base
        // itself.
        targetPosition = Utility.GetBasePos((int)targetBase);

        if (errorType == THROW_ERROR_TYPE.LeftRight)
        {
            // LeftRight moves the landing point 2 units sideways, perpendicular to the throw line
            // as given by RotateVectorToAngle.
            var direction = Vector3.Normalize(PhysicsUtil.RotateVectorToAngle(targetPosition - GetDefensePlayer(throwPlayerRole).m_Player.GetFootStepPos_YZero(), 90));
            targetPosition = targetPosition + direction * 2;
        }
        else if (errorType == THROW_ERROR_TYPE.High)
        {
            // High raises the angle. With distance 25 and speed 25, 4.905*25/1250 is 0.0981, and
            // its arcsine is about 5.63 degrees. Adding sqrt(25)/15 plus 2.5 gives about 8.46
            // degrees.
            var distance = Vector3.Distance(GetDefensePlayer(throwPlayerRole).m_Player.GetFootStepPos_YZero(), targetPosition);
            var result = (4.905f * distance) / (2 * fThrowSpeed * fThrowSpeed);

            var radResult = Mathf.Asin(result);

            fThrowAngle = radResult * Mathf.Rad2Deg;

            fThrowAngle = fThrowAngle + Mathf.Sqrt(distance) / 15 + 2.5f;
        }
        else if (errorType == THROW_ERROR_TYPE.Juggle)
        {
            GetDefensePlayer(throwPlayerRole).FastThrowMotion = DefenseConst.THROW_MOTION_THROW_JUGGLIGN_01;
        }
        // Uses the manager fields CatchPlayerPosition and ThrowTargetPlayer, which are the same
        // values the caller passes as the role parameters.
        Setup_Defender_Throw(CatchPlayerPosition, ThrowTargetPlayer, targetBase, targetPosition, fThrowStartTime, 0, fThrowAngle, fThrowSpeed, MOVE_CATCH_TYPE.None, false, errorType);
		if(gameMgr.isNetworkGame)
		{			
			GameManager.Instance.matchProtocol.OnSend_N_MATCH_DEFENDER_THROW(CatchPlayerPosition, ThrowTargetPlayer, targetBase, targetPosition, fThrowStartTime, fThrowAngle, fThrowSpeed, 0, (byte)errorType, 0, false);				
		}
    }

    /// <summary>
    /// Starts a steal play. The clock is reset to 0, the infield is placed, and the catcher becomes
    /// the catch player with a pitched ball. Then either a home tag or a throw is set up.
    /// </summary>
    public void OnSteal()
    {
        Debug.LogWarningFormat("[도루]도루 상황 시작 투수 투구 시작시점 기준 : {0}", GlobalTime);
        DoublePlaySituation = false;
        Situation = DEFENSE_SITUATION.Runner_Steal;
        CurTime = 0.0f;

        SetPlay(true);

        // Each fielder from ePP_1B through ePP_3B is placed on his base facing the origin. The
        // base comes from his offset from ePP_1B plus one, so ePP_1B gets value 1.
        for (E_PLAYER_POSITION position = E_PLAYER_POSITION.ePP_1B; position <= E_PLAYER_POSITION.ePP_3B; position++)
        {
            DefenseAI playerPlay = GetDefensePlayer(position);
			playerPlay.MyBase = (DEFENSE_ACTION_BASE)(position - E_PLAYER_POSITION.ePP_1B + 1);
            playerPlay.ActionBase = (DEFENSE_ACTION_BASE)(position - E_PLAYER_POSITION.ePP_1B + 1);
            playerPlay.m_Player.SetPosition(Utility.GetBasePos((int)playerPlay.ActionBase));
            playerPlay.m_Player.LookAt(Vector3.zero);
            playerPlay.SetAction(DEFENSE_ACTION.eDR_ON_BASE, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
            playerPlay.OnBaseCatch = true;
        }

        GetDefensePlayer(E_PLAYER_POSITION.ePP_P).SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
        GetDefensePlayer(E_PLAYER_POSITION.ePP_SS).SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
        

        // CatchType and BallCatchDone must be set before MakeDefenseSenario_ThrowBall, which uses
        // them to time the release and pick its path.
        CatchPlayerPosition = E_PLAYER_POSITION.ePP_C;
        DefenseAI CatcherPlayer = GetDefensePlayer(CatchPlayerPosition);
        CatcherPlayer.ActionBase = CatcherPlayer.MyBase = DEFENSE_ACTION_BASE.BaseH;
        CatchType = BALL_CATCH_TYPE.PitcherThrowBall;

        DEFENSE_ACTION_BASE targetBase = DecideThrowTarget(true);
        CatchedTime = CurTime;
        BallCatchDone = true;

        // A home target means the catcher tags the runner himself instead of throwing.
        if (targetBase == DEFENSE_ACTION_BASE.BaseH)
        {
            if (SIMULATION_TIME_BASE)
            {
                CatchTargetTime = m_fSimul_PitcherThrowEndTime - m_fSimul_PitcherThrowCheckTimer;
            }

            SetupTag(CatcherPlayer);
            CatchType = BALL_CATCH_TYPE.BaseStep_Tag;
        }
        else
        {
            // HitCatchDelayTime is the release time the throw logic uses for pitched balls.
            // Fielders with a negative D_Position status replace it with a reaction time.
            CatcherPlayer.HitCatchDelayTime = DefenseConst_No_TBL.Default_Throw_Delay;

            if (CatcherPlayer.m_Player.playerStatus.GetStatus(PlayerStatusType.D_Position) < 0f)
            {
                CatcherPlayer.HitCatchDelayTime = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Non_Catcher_Reaction_Time);
            }
            if (SIMULATION_TIME_BASE)
            {
                // In simulation, the delay counts from the remaining pitch time, and the
                // non-catcher reaction time is added on top instead of replacing it.
                CatcherPlayer.HitCatchDelayTime = m_fSimul_PitcherThrowEndTime - m_fSimul_PitcherThrowCheckTimer + DefenseConst_No_TBL.Default_Throw_Delay;
                if (CatcherPlayer.m_Player.playerStatus.GetStatus(PlayerStatusType.D_Position) < 0f)
                {
                    CatcherPlayer.HitCatchDelayTime += AIDefenseConstTBL.GetData(AIDefenseConstantsType.Non_Catcher_Reaction_Time);
                }
            }

            // nCommonType is 0 for a left-handed batter and 1 otherwise.
            CatcherPlayer.m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonType.ToString(), playerMgr.batter.isLeftHand ? 0 : 1);
            CatcherPlayer.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartStealSituation.ToString(), false);

            CatcherPlayer.SetAction(DEFENSE_ACTION.eDR_CATCHER_LOOK_THROW_TARGET, Vector3.zero, CurTime + 0.5f, DEFENSE_ACTION.eDR_NONE);

            MakeDefenseSenario_ThrowBall(DEFENSE_ACTION_BASE.None);

            // An empty ThrowTargetPlayer means no throw was set up, so the catcher's look action
            // is cleared.
            if (ThrowTargetPlayer == E_PLAYER_POSITION.ePP_NONE)
                CatcherPlayer.SetAction(DEFENSE_ACTION.eDR_NONE, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);

            // MyBase is set back to BaseH after the throw setup.
            CatcherPlayer.MyBase = DEFENSE_ACTION_BASE.BaseH;
        }
    }

    /// <summary>
    /// Has an empty body, so calling it has no effect.
    /// </summary>
    public void Decide_RunnerHold()
    {

    }

}
