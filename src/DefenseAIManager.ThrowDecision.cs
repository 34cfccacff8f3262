/*
 * Picks the base a fielder who has just caught the ball should throw to, and can hold that throw
 * back while the fielder turns toward a lead runner's base. DecideThrowTarget chooses a base by
 * fielder position and then asks CheckLeadRunnerFakeRunning whether to wait. If it should,
 * DecideThrowTarget returns None for now. The wait is stored in Recheck_Throw,
 * m_fRecheck_ThrowTime, RechekcTargetBase and RecheckTargetRunner, and later calls read it. A wait
 * is only set up when the lead runner heading to third or home can be thrown out with time to
 * spare and a trailing runner can also be put out.
 */
using UnityEngine;


public partial class DefenseAIManager
{
    /// <summary>
    /// Returns true when the throw to targetBase should be held back for now. While no hold is
    /// pending, it can also start one: it records the target runner and deadline, and for a non-tag
    /// case it catches the ball, plays the check-runner trigger and turns the thrower toward the
    /// base.
    /// </summary>
    public bool CheckLeadRunnerFakeRunning(DEFENSE_ACTION_BASE targetBase)
    {
        // A pending hold overrides everything else, including targetBase. It stays true until
        // CurTime reaches the stored deadline, then turns false. The flag is left set here, so
        // calls after the deadline return false without evaluating runners again.
        if (Recheck_Throw)
        {

            if (m_fRecheck_ThrowTime <= CurTime)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        // This compares enum order, so it assumes Base3 and BaseH sort after the lower bases. Any
        // other value that passes this check falls through the switch and returns false.
        if (targetBase < DEFENSE_ACTION_BASE.Base3)
        {
            return false;
        }

        var Thrower = GetDefensePlayer(CatchPlayerPosition);
        if (Thrower == null)
        {
            return false;
        }
        else
        {
            // A fielder standing as the relay never starts a hold.
            if (Thrower.MyBase == DEFENSE_ACTION_BASE.Relay)
            {
                return false;
            }
        }

        switch (targetBase)
        {
            case DEFENSE_ACTION_BASE.Base3:
                {
                    var Target3B = playerMgr.runnerMgr.GetRunner(playerMgr.runnerMgr.GetRunnerAheadToBase(3));
                    // The lead runner must still be live and not going back to third. It must also
                    // be farther from third than 70% of the second-to-third distance. For example,
                    // with a 27 unit base path the runner must be more than 18.9 units away.
                    if (Target3B != null && !Target3B.isOut && !Target3B.isScore && !Target3B.isForce
                        && Target3B.m_Player.runState != E_RUN_STATE.Return3B
                        && Vector3.Distance(Target3B.m_Player.GetFootStepPos_YZero(), Match.Utility.GetBasePos(3)) > Vector3.Distance(Match.Utility.GetBasePos(2), Match.Utility.GetBasePos(3)) * 0.7f)
                    {
                        // A trailing runner bound for first is required, so a lone runner on the
                        // way to third never triggers a hold.
                        var Res1B = playerMgr.runnerMgr.GetRunner(playerMgr.runnerMgr.GetRunnerAheadToBase(1));
                        if (Res1B != null)
                        {
                            var buffer2 = 0f;
                            var IsThrow1 = false;
                            var IsTag1B = false;

                            // When the player already doing a tag is the first-base player, the
                            // trailing out is counted as certain without calling
                            // _ThrowOutPossible. IsTag1B then stops the thrower from catching,
                            // animating and turning below.
                            if (TagDoPlayer != null && TagDoPlayer.m_Player.playerRole == FindBasePlayer(DEFENSE_ACTION_BASE.Base1))
                            {
                                IsThrow1 = true;
                                IsTag1B = true;
                            }
                            else
                            {
                                IsThrow1 = _ThrowOutPossible(Thrower, Res1B, 1, out _) == true;
                            }

                            // buffer2 receives the spare time _ThrowOutPossible reports for
                            // getting the lead runner at third. The hold length is taken from it.
                            if (_ThrowOutPossible(Thrower, Target3B, 3, out buffer2))
                            {
                                if (IsThrow1)
                                {
                                    // The hold lasts the spare time minus the fixed throw buffer
                                    // and the tag timing. For example, buffer2 1.5 with constants
                                    // summing to 0.8 gives fg 0.7, so the recheck deadline is
                                    // CurTime + 0.7. A zero or negative result sets up no hold.
                                    var fg = buffer2 - DefenseConst_No_TBL.Lead_Runner_Fake_Running_Throw_Buffer - DefenseConst_No_TBL.Default_Tag_Timing;

                                    if (fg > 0)
                                    {
                                        RechekcTargetBase = DEFENSE_ACTION_BASE.Base3;
                                        RecheckTargetRunner = Target3B;
                                        Recheck_Throw = true;
                                        // From this point until the deadline, the early branch at
                                        // the top returns true on every call.
                                        m_fRecheck_ThrowTime = CurTime + fg;

                                        // Catching the ball, turning the thrower and rotating
                                        // toward the base are skipped when the first-base player
                                        // is the one tagging.
                                        if (!IsTag1B)
                                        {
                                            // Decide하기에 이미 accuracy체크 넘겨서 catch였음. 공을 잡아준다
                                            ballMgr.CatchTheBall(Thrower.m_Player.playerThrowHand);

                                            // 3루 향으로 턴하는 모션 타고 송구 준비 모션
                                            Thrower.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartCheckRunner.ToString());

                                            // 방향 돌려줌
                                            Thrower.Rotator.SetRotate(Match.Utility.GetBasePos(3) - Thrower.m_Player.GetFootStepPos_YZero(), 0.3F);
                                        }

                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
                // Any failed condition breaks out to the final false, and no state is touched.
                break;

            case DEFENSE_ACTION_BASE.BaseH:
                {
                    // The lead runner here is found by its current target base, home (4), not by
                    // the runner-ahead lookup used for third.
                    var ResH = playerMgr.runnerMgr.GetRunnerByCurrentTargetBase(4);

                    // Same live-runner and 70% distance test as for third, measured on the
                    // third-to-home path, but without a return-state check.
                    if (ResH != null && !ResH.isOut && !ResH.isScore && !ResH.isForce
                        && Vector3.Distance(ResH.m_Player.GetFootStepPos_YZero(), Match.Utility.GetBasePos(4)) > Vector3.Distance(Match.Utility.GetBasePos(3), Match.Utility.GetBasePos(4)) * 0.7f)
                    {
                        var Res2B = playerMgr.runnerMgr.GetRunner(playerMgr.runnerMgr.GetRunnerAheadToBase(2));
                        var Res1B = playerMgr.runnerMgr.GetRunner(playerMgr.runnerMgr.GetRunnerAheadToBase(1));
                        // Four cases follow, by which trailing runners are heading to second and
                        // first. With neither, no hold is possible and the method returns false.
                        if (Res2B != null && Res1B != null)
                        {
                            var buffer2 = 0f;
                            var IsThrow1 = false;
                            var IsThrow2 = false;
                            var IsTag2B = false;
                            var IsTag1B = false;

                            // In this branch IsThrow2 and IsTag1B describe the runner bound for
                            // first. IsThrow1 and IsTag2B describe the runner bound for second.
                            if (TagDoPlayer != null && TagDoPlayer.m_Player.playerRole == FindBasePlayer(DEFENSE_ACTION_BASE.Base1))
                            {
                                IsThrow2 = true;
                                IsTag1B = true;
                            }
                            else
                            {
                                IsThrow2 = _ThrowOutPossible(Thrower, Res1B, 1, out _) == true;
                            }

                            if (TagDoPlayer != null && TagDoPlayer.m_Player.playerRole == FindBasePlayer(DEFENSE_ACTION_BASE.Base2))
                            {
                                IsThrow1 = true;
                                IsTag2B = true;
                            }
                            else
                            {
                                IsThrow1 = _ThrowOutPossible(Thrower, Res2B, 2, out _);
                            }

                            if (_ThrowOutPossible(Thrower, ResH, 4, out buffer2))
                            {
                                // The runner bound for second is tried first. The runner bound for
                                // first is only used when the second-base out fails.
                                if (IsThrow1)
                                {
                                    var fg = buffer2 - DefenseConst_No_TBL.Lead_Runner_Fake_Running_Throw_Buffer - DefenseConst_No_TBL.Default_Tag_Timing;

                                    if (fg > 0)
                                    {
                                        RechekcTargetBase = DEFENSE_ACTION_BASE.BaseH;
                                        RecheckTargetRunner = ResH;
                                        Recheck_Throw = true;
                                        m_fRecheck_ThrowTime = CurTime + fg;

                                        // Only a tag already being made by the second-base player
                                        // skips the catch-and-turn here, even if the first-base
                                        // player is also tagging.
                                        if (!IsTag2B)
                                        {
                                            // Decide하기에 이미 accuracy체크 넘겨서 catch였음. 공을 잡아준다
                                            ballMgr.CatchTheBall(Thrower.m_Player.playerThrowHand);

                                            // 송구 준비 모션
                                            Thrower.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartCheckRunner.ToString());

                                            // 방향 돌려줌
                                            Thrower.Rotator.SetRotate(Match.Utility.GetBasePos(4) - Thrower.m_Player.GetFootStepPos_YZero(), 0.3F);
                                        }

                                        return true;
                                    }
                                }
                                else
                                {
                                    // This is the fallback onto the runner bound for first. Its
                                    // hold and catch-and-turn use IsTag1B instead of IsTag2B.
                                    if (IsThrow2)
                                    {
                                        var fg = buffer2 - DefenseConst_No_TBL.Lead_Runner_Fake_Running_Throw_Buffer - DefenseConst_No_TBL.Default_Tag_Timing;

                                        if (fg > 0)
                                        {
                                            RechekcTargetBase = DEFENSE_ACTION_BASE.BaseH;
                                            RecheckTargetRunner = ResH;
                                            Recheck_Throw = true;
                                            m_fRecheck_ThrowTime = CurTime + fg;

                                            if (!IsTag1B)
                                            {
                                                // Decide하기에 이미 accuracy체크 넘겨서 catch였음. 공을 잡아준다
                                                ballMgr.CatchTheBall(Thrower.m_Player.playerThrowHand);

                                                // 송구 준비 모션
                                                Thrower.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartCheckRunner.ToString());

                                                // 방향 돌려줌
                                                Thrower.Rotator.SetRotate(Match.Utility.GetBasePos(4) - Thrower.m_Player.GetFootStepPos_YZero(), 0.3F);
                                            }

                                            return true;
                                        }
                                    }
                                }
                            }
                        }
                        else if (Res2B != null && Res1B == null)
                        {
                            // Only a trailing runner bound for second exists, so the hold depends
                            // on that out alone.
                            var buffer2 = 0f;
                            var IsThrow2 = false;
                            var IsTag2B = false;

                            if (TagDoPlayer != null && TagDoPlayer.m_Player.playerRole == FindBasePlayer(DEFENSE_ACTION_BASE.Base2))
                            {
                                IsThrow2 = true;
                                IsTag2B = true;
                            }
                            else
                            {
                                IsThrow2 = _ThrowOutPossible(Thrower, Res2B, 2, out _);
                            }

                            if (_ThrowOutPossible(Thrower, ResH, 4, out buffer2))
                            {
                                if (IsThrow2)
                                {
                                    var fg = buffer2 - DefenseConst_No_TBL.Lead_Runner_Fake_Running_Throw_Buffer - DefenseConst_No_TBL.Default_Tag_Timing;

                                    if (fg > 0)
                                    {
                                        RechekcTargetBase = DEFENSE_ACTION_BASE.BaseH;
                                        RecheckTargetRunner = ResH;
                                        Recheck_Throw = true;
                                        m_fRecheck_ThrowTime = CurTime + fg;

                                        if (!IsTag2B)
                                        {
                                            // Decide하기에 이미 accuracy체크 넘겨서 catch였음. 공을 잡아준다
                                            ballMgr.CatchTheBall(Thrower.m_Player.playerThrowHand);

                                            // 송구 준비 모션
                                            Thrower.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartCheckRunner.ToString());

                                            // 방향 돌려줌
                                            Thrower.Rotator.SetRotate(Match.Utility.GetBasePos(4) - Thrower.m_Player.GetFootStepPos_YZero(), 0.3F);
                                        }

                                        return true;
                                    }
                                }
                            }
                        }
                        else if (Res2B == null && Res1B != null)
                        {
                            // Only a trailing runner bound for first exists, so the hold depends
                            // on that out alone.
                            var buffer2 = 0f;
                            var IsThrow1 = false;
                            var IsTag1B = false;

                            if (TagDoPlayer != null && TagDoPlayer.m_Player.playerRole == FindBasePlayer(DEFENSE_ACTION_BASE.Base1))
                            {
                                IsThrow1 = true;
                                IsTag1B = true;
                            }
                            else
                            {
                                IsThrow1 = _ThrowOutPossible(Thrower, Res1B, 1, out _) == true;
                            }

                            if (_ThrowOutPossible(Thrower, ResH, 4, out buffer2))
                            {
                                if (IsThrow1)
                                {
                                    var fg = buffer2 - DefenseConst_No_TBL.Lead_Runner_Fake_Running_Throw_Buffer - DefenseConst_No_TBL.Default_Tag_Timing;

                                    if (fg > 0)
                                    {
                                        RechekcTargetBase = DEFENSE_ACTION_BASE.BaseH;
                                        RecheckTargetRunner = ResH;
                                        Recheck_Throw = true;
                                        m_fRecheck_ThrowTime = CurTime + fg;

                                        if (!IsTag1B)
                                        {
                                            // Decide하기에 이미 accuracy체크 넘겨서 catch였음. 공을 잡아준다
                                            ballMgr.CatchTheBall(Thrower.m_Player.playerThrowHand);

                                            // 송구 준비 모션
                                            Thrower.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartCheckRunner.ToString());

                                            // 방향 돌려줌
                                            Thrower.Rotator.SetRotate(Match.Utility.GetBasePos(4) - Thrower.m_Player.GetFootStepPos_YZero(), 0.3F);
                                        }

                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
                break;
        }

        // Reached for targetBase values other than Base3 and BaseH, or when any condition above
        // fails.
        return false;
    }

    /// <summary>
    /// Returns the base the catching fielder should throw to, with None meaning no throw. Under
    /// team control without autoDefThrow it returns None unless bForce is set.
    /// </summary>
    public DEFENSE_ACTION_BASE DecideThrowTarget(bool bForce = false)
    {

        if (!bForce)
        {
            if (gameMgr.defenseTeam.isControl)
            {
                if (!gameMgr.defenseTeam.autoDefThrow)
                {
                    return DEFENSE_ACTION_BASE.None;
                }
            }
        }

        DEFENSE_ACTION_BASE result = DEFENSE_ACTION_BASE.None;

        // Fielder positions not listed here keep None.
        switch (CatchPlayerPosition)
        {
            case E_PLAYER_POSITION.ePP_P:
            case E_PLAYER_POSITION.ePP_C:
            case E_PLAYER_POSITION.ePP_1B:
            case E_PLAYER_POSITION.ePP_2B:
            case E_PLAYER_POSITION.ePP_3B:
            case E_PLAYER_POSITION.ePP_SS:
                // The best target is chosen first so the hold check can test it. A pending or
                // newly started hold returns None before any override below.
                result = CalcBestThrowTarget(CatchPlayerPosition);

                if (CheckLeadRunnerFakeRunning(result))
                {
                    return DEFENSE_ACTION_BASE.None;
                }

                // A pitcher-throw catch replaces the best target with the result of
                // _CalcThrowTarget_EvenCantOut.
                if (CatchType == BALL_CATCH_TYPE.PitcherThrowBall)
                {
                    result = _CalcThrowTarget_EvenCantOut();
                }

                // _CalcThrowTarget_TightTarget is only consulted when nothing has been chosen yet.
                if (result == DEFENSE_ACTION_BASE.None)
                {
                    result = _CalcThrowTarget_TightTarget();
                }

                {
                    // An infielder acting as the relay may only throw to first when a runner ahead
                    // of first is going back to first. Otherwise no throw is made.
                    var IsRelay = GetDefensePlayer(CatchPlayerPosition).ActionBase == DEFENSE_ACTION_BASE.Relay;
                    if (IsRelay)
                    {
                        if (result == DEFENSE_ACTION_BASE.Base1)
                        {
                            var lastShot = GetBaseAheadRunner(result);
                            if (lastShot != null)
                            {
                                if (lastShot.m_Player.runState != E_RUN_STATE.Return1B)
                                {
                                    result = DEFENSE_ACTION_BASE.None;
                                }
                            }
                            else
                            {
                                result = DEFENSE_ACTION_BASE.None;
                            }
                        }
                    }
                }
                break;

            case E_PLAYER_POSITION.ePP_LF:
            case E_PLAYER_POSITION.ePP_CF:
            case E_PLAYER_POSITION.ePP_RF:
                // With no runners alive and the batter out, there is no play, so an outfielder
                // chooses at random.
                if (playerMgr.GetAliveRunnerCount() == 0 && playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_BATTER).isOut)
                {
                    // Random.Range over 0 to 3 is above 1 about two times in three, giving None.
                    // The remaining third gives Relay.
                    result = Random.Range(0f, 3f) > 1f ? DEFENSE_ACTION_BASE.None : DEFENSE_ACTION_BASE.Relay;
                }
                else
                {
                    result = CalcBestThrowTarget(CatchPlayerPosition);

                    // For an outfielder, a result of first base or None is treated as weak. It is
                    // replaced by the tight target, and by Relay if that also finds nothing.
                    if (result == DEFENSE_ACTION_BASE.None || result == DEFENSE_ACTION_BASE.Base1)
                    {
                        result = _CalcThrowTarget_TightTarget();
                        if (result == DEFENSE_ACTION_BASE.None)
                        {
                            result = DEFENSE_ACTION_BASE.Relay;
                        }
                    }

                    // If the tight target still picks first, the throw goes to first only when a
                    // runner ahead of it is going back to first. Otherwise it goes to the relay.
                    if (result == DEFENSE_ACTION_BASE.Base1)
                    {
                        var lastShot = GetBaseAheadRunner(result);
                        if (lastShot != null)
                        {
                            if (lastShot.m_Player.runState != E_RUN_STATE.Return1B)
                            {

                                result = DEFENSE_ACTION_BASE.Relay;
                            }
                        }
                        else
                        {
                            result = DEFENSE_ACTION_BASE.Relay;
                        }
                    }
                }
                break;
        }

        return result;
    }
}
