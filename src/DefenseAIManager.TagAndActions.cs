/*
 * Decides how the defense finishes a play once someone has the ball. It picks between tagging a
 * runner and throwing, checks whether a runner can still be tagged at a base, and sets up
 * base-cover runs and throws. It also classifies who handles a batted ball for the runners'
 * judgment, supplies catch and camera positions, and places fielders in formation.
 * OnBaseCatchTrySenario calls CheckTag first, then MakeDefenseSenario_ThrowBall or SetupTag, and
 * reads ThrowTargetPlayer to see whether a throw was chosen. Setup_Defender_RunTo_Base and
 * Setup_Defender_Throw overwrite shared state (CatchPlayerPosition, CatchType, the m_Packet*
 * fields, ThrowActionStartTime, m_bSwitchThrowAction), which the position getters and later frames
 * read.
 */
#region

using System.Collections.Generic;
using UnityEngine;

#endregion

public partial class DefenseAIManager
{
  
    /// <summary>
    /// 베이스 캐치(베이스 터치 태깅) 여부 판단까지 마무리 되었을 때처리할 시나리오.
    /// 태그가 불가능하면 송구 시나리오를 만들고, 가능하면 태그 또는 송구 중 하나를 선택한다.
    /// </summary>
    public void OnBaseCatchTrySenario()
    {
        // The defender holding the ball is found through CatchPlayerPosition; when none is mapped
        // the method does nothing.
        var Player = GetDefensePlayer(CatchPlayerPosition);

        if (Player == null)
            return;

        // CheckTag returns false when no live runner can be tagged at this player's ActionBase, so
        // this branch plays an end-of-catch motion and moves on to a throw instead.
        if (!CheckTag(Player, true))
        {
            // Passed as an int to SetParameterBOOL, so 0 and 1 act as false and true; it becomes 1
            // only when the turn can end.
            int endMotionTPose = 0;

            if (playerMgr.IsEnableTurnEnd())
                endMotionTPose = 1;

            // The random detail motion is chosen only when the turn is not ending. Random.Range
            // with ints excludes the upper bound, so the value is 0 or 1.
            if (endMotionTPose == 0)
                Player.m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), Random.Range(0, 2));

            Player.m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.BaseCatchEndMotion.ToString(), endMotionTPose);

            // Building the throw scenario with no preferred base lets it pick a receiver on its
            // own; the first-base handling below runs after it.
            MakeDefenseSenario_ThrowBall(DEFENSE_ACTION_BASE.None);

            if (Player.m_Player.playerRole == E_PLAYER_POSITION.ePP_1B)
            {
                //2아웃 이하 && 모든 주자가 아웃 또는 득점한 상황
                if (gameInfo.outCount <= 2 && playerMgr.runnerMgr.IsAllRunnerOutOrScore() && Player.CatchType != (int)HITBALL_CATCH_TYPE.InfieldHit_Pitcher)
                {
                    // Random.Range with floats gives 0 to 3. Below 1 forces end type 10 (start 0.5
                    // s, end 1 s from now). From 1 to below 2 forces end type 11 (0.1 s and 1.5
                    // s). At 2 or above nothing is forced, so each outcome covers roughly a third
                    // of the range.
                    float randomOut = Random.Range(0f, 3f);

                    if (randomOut < 1f)
                    {
                        Player.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.SituationEndType.ToString(), 10);
                        Player.ForceNextAction(DEFENSE_ACTION.eDR_1B_SITUATION_END_THROW, Match.Utility.GetBasePos((int)DEFENSE_ACTION_BASE.Base2), CurTime + 0.5f, CurTime + 1f);
                    }
                    else if (randomOut < 2f)
                    {
                        Player.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.SituationEndType.ToString(), 11);
                        Player.ForceNextAction(DEFENSE_ACTION.eDR_1B_SITUATION_END_THROW, Match.Utility.GetBasePos((int)DEFENSE_ACTION_BASE.Base2), CurTime + 0.1f, CurTime + 1.5f);
                    }
                }
                else if (gameInfo.outCount > 2)
                {
                    // More than two outs means the inning is over, so the first baseman walks off
                    // to the dugout right away and makes no situation-end throw.
                    Player.SetAction(DEFENSE_ACTION.eDR_1B_CATCH_GO_DUGOUT, Vector3.zero, AttackConst.invalidNumber, DEFENSE_ACTION.eDR_NONE);
                }
            }
        }
        else
        {
            // Cleared so that after MakeDefenseSenario_ThrowBall the code can tell from this field
            // whether a receiver was actually chosen.
            ThrowTargetPlayer = E_PLAYER_POSITION.ePP_NONE;

            // A human-controlled defense without auto throw always tags first and leaves any later
            // throw to the player; AI or auto-throw teams weigh a throw first.
            if (!gameMgr.defenseTeam.isAI && !gameMgr.defenseTeam.autoDefThrow)
                SetupTag(Player);
            else
            {
                var n = CalcBestThrowTarget(CatchPlayerPosition);

                // Tags when the best throw target is a valid base (non-negative and no later than
                // home in enum order) that is not ahead of the base this player covers. Otherwise
                // it tries a throw.
                if (((int)n >= 0) && (n <= DEFENSE_ACTION_BASE.BaseH) && n <= Player.ActionBase)
                {
                    SetupTag(Player);
                }
                else
                {
                    MakeDefenseSenario_ThrowBall(DEFENSE_ACTION_BASE.None);

                    // If the throw scenario could not find a receiver, a tag at the player's own
                    // base is the fallback, so the play still resolves.
                    if (ThrowTargetPlayer == E_PLAYER_POSITION.ePP_NONE)
                        SetupTag(Player);
                }
            }
        }
    }

    /// <summary>
    /// 베이스 주자와 (아직) 만나지 않은 상태에서의 판단.
    /// 베이스 캐치모션 전환되야 하는지의 여부를 체크한다. 
    /// 반환값은 베이스 도착여부를 판단하지 않도록, 바로 캐치체크를 넘겨줄지의 여부.
    /// </summary>
    /// <param name="Player"></param>
    /// <param name="bRightAfterCatch">공을 잡고나서 바로 판단?</param>
    /// <returns></returns>
    public bool CheckTag(DefenseAI Player, bool bRightAfterCatch = false)
    {
        // With no player there is nothing to tag, so the method reports that no tag is possible.
        if (Player == null)
            return false;

        // Only first, second, third and home are checked; any other ActionBase falls through to
        // the final false.
        switch (Player.ActionBase)
        {
            case DEFENSE_ACTION_BASE.Base1:
            case DEFENSE_ACTION_BASE.Base2:
            case DEFENSE_ACTION_BASE.Base3:
                {
                    //first,second,third
                    var otherBase = playerMgr.runnerMgr.GetRunnerAheadToBase((int)Player.ActionBase);
                    // The runner is looked up as the one heading toward this base, not the one
                    // standing on it.
                    var RunnerAI = playerMgr.runnerMgr.GetRunner(otherBase);

                    if (RunnerAI != null)
                    {
                        // Starts from the runner's base-catch-out flag. The inner switch clears it
                        // when the runner is voluntarily returning to this same base, so that
                        // runner is treated as live and must be tagged.
                        bool isOut = RunnerAI.isBaseCatchOutState;

                        switch (Player.ActionBase)
                        {
                            case DEFENSE_ACTION_BASE.Base1:
                                //주자가 1B로 리턴중이고 강제 귀루 상황이 아닌 상태
                                if (RunnerAI.m_Player.runState == E_RUN_STATE.Return1B && !RunnerAI.isMustReturnBase)
                                    isOut = false;
                                break;

                            case DEFENSE_ACTION_BASE.Base2:
                                if (RunnerAI.m_Player.runState == E_RUN_STATE.Return2B && !RunnerAI.isMustReturnBase)
                                    isOut = false;
                                break;

                            case DEFENSE_ACTION_BASE.Base3:
                                //주자가 3B로 리턴중이고 강제 귀루 상황이 아닌 상태
                                if (RunnerAI.m_Player.runState == E_RUN_STATE.Return3B && !RunnerAI.isMustReturnBase)
                                    isOut = false;
                                break;
                        }

                        // A tag only matters for a runner who is neither already out nor flagged
                        // out by a base catch.
                        if ((!isOut) && (!RunnerAI.isOut))
                        {
                            // A runner who has reached a base or stands on one can no longer be
                            // tagged, so no tag is reported.
                            if (((RunnerAI.GetActionStatus() == AttackStatus.reach) && (RunnerAI.isBaseReach)) ||
                                ((RunnerAI.m_Player.runState == E_RUN_STATE.OnBase1B) || (RunnerAI.m_Player.runState == E_RUN_STATE.OnBase2B) || (RunnerAI.m_Player.runState == E_RUN_STATE.OnBase3B)))
                            {
                                return false;
                            }
                            else
                            {
                                // While the runner is still moving, his run is capped at this base
                                // and the throw-reach motion is played. The method reports a tag
                                // either way, even if he has already finished moving.
                                if (!RunnerAI.m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString()))
                                {
                                    playerMgr.runnerMgr.SetLimitBaseRun(RunnerAI.m_Player.playerRole, (int)Player.ActionBase); //베이스 잠금

                                    RunnerAI.SetThrowBaseReachMotion();
                                }

                                return true;
                            }
                        }
                    }
                }
                break;

            // Home uses the runner whose current target is home. That runner must also not have
            // scored.
            case DEFENSE_ACTION_BASE.BaseH:
                {
                    //현재 보내는 곳의 주자를 가져온다. 
                    var RunnerAI = playerMgr.runnerMgr.GetRunnerByCurrentTargetBase((int)DEFENSE_ACTION_BASE.BaseH);

                    if (RunnerAI != null && (!RunnerAI.isBaseCatchOutState) && (!RunnerAI.isOut) && (!RunnerAI.isScore))
                    {
                        // Unlike the first-to-third case, a runner who has already reached home
                        // still produces a true result here; only the reach motion is skipped.
                        if (((RunnerAI.GetActionStatus() == AttackStatus.reach) && (RunnerAI.isBaseReach)))
                        {
                        }
                        else
                        {
                            if (!RunnerAI.m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString()))
                            {
                                RunnerAI.SetThrowBaseReachMotion();
                            }
                        }
                        return true;
                    }
                }
                break;
        }

        // Also reached when a base has no matching runner or the runner failed the checks.
        return false;
    }

    /// <summary>
    /// 지정된 수비수가 태그를 수행할 수 있는가?
    /// 태그가 가능하면 태그할 수비수와 대상 주자를 지정하고 베이스 태그를 시작한다.
    /// </summary>
    /// <param name="Player"></param>
    /// <returns></returns>
    public bool SetupTag(DefenseAI Player)
    {
        // Bails out only when the defense is neither controlled nor AI; either flag alone lets the
        // tag proceed.
        if (!gameMgr.defenseTeam.isControl)
            if (!gameMgr.defenseTeam.isAI)
                return false;

        var CatchRandTime = float.MaxValue;

        // Forces the tag to happen at the base this defender covers, overriding whatever base the
        // last action set.
        Player.ActionBase = Player.MyBase;

        switch (Player.ActionBase)
        {
            case DEFENSE_ACTION_BASE.Base1:
            case DEFENSE_ACTION_BASE.Base2:
            case DEFENSE_ACTION_BASE.Base3:
                {
                    //first,second,third
                    var otherBase = playerMgr.runnerMgr.GetRunnerAheadToBase((int)Player.ActionBase);
                    var RunnerAI = playerMgr.runnerMgr.GetRunner(otherBase);


                    if (RunnerAI != null)
                    {
                        // Same liveness rules as CheckTag: a runner voluntarily returning to this
                        // base, without a forced return, stays taggable.
                        bool isOut = RunnerAI.isBaseCatchOutState;

                        switch (Player.ActionBase)
                        {
                            case DEFENSE_ACTION_BASE.Base1:
                                //RunnerAI가 1B로 리턴중이고 강제 귀루 상황이 아닌 상태
                                if (RunnerAI.m_Player.runState == E_RUN_STATE.Return1B && !RunnerAI.isMustReturnBase)
                                    isOut = false;
                                break;

                            case DEFENSE_ACTION_BASE.Base2:
                                if (RunnerAI.m_Player.runState == E_RUN_STATE.Return2B && !RunnerAI.isMustReturnBase)
                                    isOut = false;
                                break;

                            case DEFENSE_ACTION_BASE.Base3:
                                //RunnerAI가 3B로 리턴중이고 강제 귀루 상황이 아닌 상태
                                if (RunnerAI.m_Player.runState == E_RUN_STATE.Return3B && !RunnerAI.isMustReturnBase)
                                    isOut = false;
                                break;
                        }

                        if ((!isOut) && (!RunnerAI.isOut))
                        {
                            if (((RunnerAI.GetActionStatus() == AttackStatus.reach) && (RunnerAI.isBaseReach)) ||
                                ((RunnerAI.m_Player.runState == E_RUN_STATE.OnBase1B) || (RunnerAI.m_Player.runState == E_RUN_STATE.OnBase2B) || (RunnerAI.m_Player.runState == E_RUN_STATE.OnBase3B)))
                            {
                                // The runner is safe on a base, so no tagger or target is
                                // recorded.
                                return false;
                            }
                            else
                            {
                                if (!RunnerAI.m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString()))
                                {
                                    // Locking the runner at this base before the reach motion
                                    // keeps him from running past the base the tag is set for.
                                    playerMgr.runnerMgr.SetLimitBaseRun(RunnerAI.m_Player.playerRole, (int)Player.ActionBase);
                                    RunnerAI.SetThrowBaseReachMotion();
                                }

                                // Tagger and target are stored before Setup_BaseTag starts the tag
                                // action with the tagger's role and base.
                                TagDoPlayer = Player;
                                TagTargetPlayer = RunnerAI;
                                Setup_BaseTag(TagDoPlayer.m_Player.playerRole, TagDoPlayer.ActionBase, BASE_TAG_TYPE.Base_Tag_Action_Start);
                              
                                return true;
                            }
                        }
                    }
                }
                break;

            case DEFENSE_ACTION_BASE.BaseH:
                {
                    //현재 보내는 곳의 주자를 가져온다. 
                    var RunnerAI = playerMgr.runnerMgr.GetRunnerByCurrentTargetBase((int)DEFENSE_ACTION_BASE.BaseH);

                    // At home the runner must be live and not yet scored; a runner who already
                    // reached home is still tagged, with CatchRandTime set 0.15 s ahead.
                    if (RunnerAI != null && (!RunnerAI.isBaseCatchOutState) && (!RunnerAI.isOut) && (!RunnerAI.isScore))
                    {
                        if (((RunnerAI.GetActionStatus() == AttackStatus.reach) && (RunnerAI.isBaseReach)))
                        {
                            CatchRandTime = CurTime + 0.15f;
                        }
                        else
                        {
                            if (!RunnerAI.m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString()))
                            {
                                RunnerAI.SetThrowBaseReachMotion();
                            }
                        }

                        TagDoPlayer = Player;
                        TagTargetPlayer = RunnerAI;
                        // The same start call as at first to third, keyed on the tagger's role and
                        // home as ActionBase.
                        Setup_BaseTag(TagDoPlayer.m_Player.playerRole, TagDoPlayer.ActionBase, BASE_TAG_TYPE.Base_Tag_Action_Start);

                        return true;
                    }
                }
                break;
        }

        return false;
    }

    /// <summary>
    /// 타깃 주자가 베이스에 도달했을 때 하는 일.
    /// </summary>
    public void OnBaseReach(DefenseAI _Player)
    {
        // A judge report about the base catch is sent for every hit result except HitResult.Balls.
        if (gameMgr.gameInfo.hitResult != Match.HitResult.Balls)
            gameMgr.OnJudgeReport(AI_REPORT.eAR_DEFENDER_BASE_CATCH, _Player.m_Player, _Player);

        // Cleared by Setup_Defender_RunTo_Base when a new base-cover run starts, and set here when
        // the target base is reached.
        m_baseReachDone = true;

        // Resetting to invalidNumber marks that no base-reach time is pending anymore.
        BaseReachTargetTime = AttackConst.invalidNumber;
    }

    public E_PLAYER_POSITION FindBasePlayer(DEFENSE_ACTION_BASE TargetBase)
    {
        // Scans from pitcher to right fielder in enum order and returns the first whose MyBase
        // matches, or ePP_NONE if none does.
        for (E_PLAYER_POSITION i = E_PLAYER_POSITION.ePP_P; i <= E_PLAYER_POSITION.ePP_RF; ++i)
        {
            var P = GetDefensePlayer(i);

            if (P.MyBase == TargetBase)
                return i;
        }

        return E_PLAYER_POSITION.ePP_NONE;
    }

    /// <summary>
    /// Checks actions already running first. Only if no fielder is currently doing the action does
    /// it look at queued or forced next actions.
    /// </summary>
    public E_PLAYER_POSITION FindRelayPlayer(DEFENSE_ACTION action = DEFENSE_ACTION.eDR_RELAY)
    {
        for (var i = E_PLAYER_POSITION.ePP_P; i <= E_PLAYER_POSITION.ePP_RF; ++i)
        {
            if (GetDefensePlayer(i).GetDefenseAction() == action)
                return i;
        }

        return FindGoingToRelayPlayer(action);
    }

    public E_PLAYER_POSITION FindGoingToRelayPlayer(DEFENSE_ACTION action)
    {
        for (var i = E_PLAYER_POSITION.ePP_P; i <= E_PLAYER_POSITION.ePP_RF; ++i)
        {
            // The list is indexed by role value minus one. Both the normal next action and a
            // forced reserved one count as going to the relay.
            if (m_DefensePlayerList[(int)i - 1].NextAction == action)
                return i;
            //강제로 예약된 다음 액션도 확인
            if (m_DefensePlayerList[(int)i - 1].ForcedNextAction == action)
                return i;
        }

        return E_PLAYER_POSITION.ePP_NONE;
    }

    //주자 달리기 보고
    public void ReportRunnerRun(PlayerAIAttack Runner)
    {
    }
#region Hit Catch Type
    //누가 타구를 처리하는지를 판단한다.
    /// <summary>
    /// 주자의 타구 판단 시점별로 수비 처리 타입을 구한다.
    /// </summary>
    /// <param name="Timing"></param>
    /// <returns>최종 처리 수비수(Catch), 수비수 명단에 없으면 결과는 HITBALL_CATCH_TYPE.None</returns>
    public HITBALL_CATCH_TYPE RunnerJudgment_HitBall(RunnerBallJudgmentTiming Timing, HITBALL_CATCH_TYPE thisPlayerCatchType = HITBALL_CATCH_TYPE.None)
    {
        // The same batted ball is classified differently depending on when the runner judges it:
        // at contact, at the bounce, or at the catch.
        switch (Timing)
        {
            //타격 시점
            case RunnerBallJudgmentTiming.OnHit:
                {
                    //수비수 처리 타입
                    var type = HitBallCatchType;

                    //어느 플레이어도 하지 않는 타구
                    if (CatchPlayerPosition == E_PLAYER_POSITION.ePP_NONE)
                    {
                        // With no assigned fielder the stored catch type is returned unchanged.
                        return type;
                    }

                    //뜬공을 잡으러 가는 수비수
                    if (GetDefensePlayer(CatchPlayerPosition).CurAction == DEFENSE_ACTION.eDR_MUF_FLY_BALL)
                    {
                        // A fly being chased by an infielder is always easy. For an outfielder,
                        // the catch point's distance from the origin compared to Long_Hit_Dist
                        // picks long or short.
                        if (GetDefensePlayer(CatchPlayerPosition).IsInFielder)
                        {
                            return HITBALL_CATCH_TYPE.EasyInfieldFly;
                        }
                        else
                        {
                            //잡는 곳까지의 거리가 장타 기준 이하면 단타, 그 이상은 장타
                            if (Vector3.Distance(Vector3.zero, BallCatchTargetPosition) > DefenseConst_No_TBL.Long_Hit_Dist)
                            {
                                return HITBALL_CATCH_TYPE.EasyOutfieldFly_Long;
                            }
                            else
                            {
                                return HITBALL_CATCH_TYPE.EasyOutfieldFly_Short;
                            }
                        }
                    }
                    //잡기 실패로 보고된 수비수가 있으면
                    else if (DivingCatch_Fail_Dictionary.Count > 0 || RunningCatch_Fail_Dictionary.Count > 0)
                    {
                        // Holds indices of infielders flagged as catch-fail who are in a diving
                        // miss. Outfielders are handled separately through the flag below.
                        List<int> list = new List<int>();//실패했다고 보고한 내야수 목록
                        bool foundSomeoneInOutfield = false;//실패했다고 보고한 외야수가 있는가?

                        //실패보고를 한 수비수 인덱스 확인
                        for (int i = 0; i < m_DefensePlayerList.Length; i++)
                        {
                            if (m_DefensePlayerList[i].IsInFielder) //내야
                            {
                                if (m_DefensePlayerList[i].IsCatchFailType && m_DefensePlayerList[i].CurAction == DEFENSE_ACTION.eDR_DIVING_MISS)
                                {
                                    list.Add(i);
                                }
                            }
                            else //외야
                            {
                                if (m_DefensePlayerList[i].CurAction == DEFENSE_ACTION.eDR_DIVING_MISS)
                                {
                                    // Any outfielder in a diving miss gets HardOutfieldFly as miss
                                    // type, whether or not the catch-fail flag is set.
                                    m_DefensePlayerList[i].MyMissCatchType = HITBALL_CATCH_TYPE.HardOutfieldFly;
                                    foundSomeoneInOutfield = true;
                                }
                            }
                        }

                        // Tracks the earliest reach time among failed infielders, so the fastest
                        // one decides the type.
                        float minReachTime = float.MaxValue; //가장 빠른 도달 시간

                        //내야수의 경우
                        if (list.Count > 0)
                        {
                            for (int i = 0; i < list.Count; i++)
                            {
                                DefenseAI defenseAI = m_DefensePlayerList[list[i]];

                                //인필드 터널링 동작 -> 땅볼로 판정
                                if (defenseAI.CurAction == DEFENSE_ACTION.eDR_FUMBLE_TUNNEL)
                                {
                                    // A tunneling infielder ends the whole check at once as an
                                    // easy grounder, even if other failed infielders come later in
                                    // the list.
                                    return HITBALL_CATCH_TYPE.EasyInfieldGround;
                                }

                                float reachTime = defenseAI.ReachTime;

                                // Reaching before the ball's first impact means the miss was in
                                // the air (HardInfieldFly); reaching after means it was on the
                                // ground. For example, with impact at 1.0 s and reaches of 0.8 s
                                // and 1.2 s, the 0.8 s fielder wins and the type is
                                // HardInfieldFly.
                                if (reachTime < ballMgr.ballPhysics.GetImpactTime(0))
                                {
                                    defenseAI.MyMissCatchType = HITBALL_CATCH_TYPE.HardInfieldFly;

                                    if (reachTime < minReachTime)
                                    {
                                        minReachTime = reachTime;
                                        type = defenseAI.MyMissCatchType;
                                    }
                                }
                                else
                                {
                                    defenseAI.MyMissCatchType = HITBALL_CATCH_TYPE.HardInfieldGround;

                                    if (reachTime < minReachTime)
                                    {
                                        minReachTime = reachTime;
                                        type = defenseAI.MyMissCatchType;

                                    }
                                }
                            }
                        }

                        //외야수의 경우
                        if (foundSomeoneInOutfield)
                        {
                            // An outfield failed catch overrides whatever the infield loop chose.
                            type = HITBALL_CATCH_TYPE.HardOutfieldFly;
                        }
                    }

                    // A type outside the valid range falls back to the stored catch type.
                    if (!(type > HITBALL_CATCH_TYPE.None && type <= HITBALL_CATCH_TYPE.Max))
                    {
                        // Anything outside None to Max, including a type still at None, reverts to
                        // the stored catch type.
                        type = HitBallCatchType;
                    }

                    return type;
                }
            case RunnerBallJudgmentTiming.OnBound:
                {
                    //수비수 처리 타입
                    var type = thisPlayerCatchType;

                    //어느 플레이어도 하지 않는 타구
                    if (CatchPlayerPosition == E_PLAYER_POSITION.ePP_NONE)
                    {
                        return type;
                    }

                    // Counts catch-fail infielders who are not yet ready. An outfielder in a
                    // diving miss who is not ready sets the flag instead.
                    int missedPlayerCount = 0;
                    bool isTherePlayerCannotCatch = false;

                    for (int i = 0; i < m_DefensePlayerList.Length; i++)
                    {
                        //내야수
                        if (m_DefensePlayerList[i].IsInFielder) 
                        {                         
                            //인필드면서 잡기 실패 명령을 받은 수비수인가?
                            if (m_DefensePlayerList[i].IsCatchFailType)
                            {
                                if (m_DefensePlayerList[i].CurAction == DEFENSE_ACTION.eDR_FUMBLE_TUNNEL)
                                {
                                    //터널링 상태이고 아직 포구 판정이 나지 않았다면
                                    if (!m_DefensePlayerList[i].GetValueDelegate(DefenseValueType.Catch))
                                    {
                                        // A tunneling infielder whose catch has not been judged
                                        // yet means nobody fields the bounce, and this returns
                                        // immediately.
                                        return HITBALL_CATCH_TYPE.None; 
                                    }     
                                }

                                //준비가 덜된 수비수 체크 
                                if(!m_DefensePlayerList[i].GetValueDelegate(DefenseValueType.Ready))
                                {
                                    missedPlayerCount++; 
                                }
                            }
                        }
                        else //외야수이면서 잡기 실패 수비수이면?
                        {
                            if (m_DefensePlayerList[i].CurAction == DEFENSE_ACTION.eDR_DIVING_MISS)
                            {
                                if(!m_DefensePlayerList[i].GetValueDelegate(DefenseValueType.Ready))
                                {
                                    isTherePlayerCannotCatch = true; //무조건 실패
                                }
                            }
                        }
                        
                        // Any fielder still chasing a fly returns an easy fly type right away,
                        // sized by his foot position's distance from the origin. Any counts
                        // gathered so far are then ignored.
                        if (m_DefensePlayerList[i].CurAction == DEFENSE_ACTION.eDR_MUF_FLY_BALL)
                        {
                            if (Vector3.Distance(Vector3.zero, m_DefensePlayerList[i].m_Player.GetFootStepPos_YZero()) > DefenseConst_No_TBL.Long_Hit_Dist)
                            {
                                return HITBALL_CATCH_TYPE.EasyOutfieldFly_Long;
                            }
                            else
                            {
                                return HITBALL_CATCH_TYPE.EasyOutfieldFly_Short;
                            }
                        }
                    }

                    //준비가 안 된 내야수가 있는 외야 안타 타구이면 아무도 잡지 않는 것으로 처리
                    if (missedPlayerCount > 0)
                    {
                        // A not-ready failed infielder only turns the result into None when the
                        // stored type is an outfield hit.
                        if(HitBallCatchType == HITBALL_CATCH_TYPE.OutfieldHit_Short || HitBallCatchType == HITBALL_CATCH_TYPE.OutfieldHit_Long)
                        {
                            type = HITBALL_CATCH_TYPE.None;
                        }
                    }

                    // 누가 잡기 실패 판정 보고를 하면
                    if (isTherePlayerCannotCatch)
                    {
                        type = HITBALL_CATCH_TYPE.None;
                    }

                    return type;
                }
            case RunnerBallJudgmentTiming.OnCatch:
                {
                    // At catch time the stored type is already final.
                    return HitBallCatchType;
                }
        }

        // Fallback for any timing value not matched by a case.
        return HitBallCatchType;        
    }
    #endregion

    //수비의 현재 위치
    public Vector3 CatcherPos
    {
        get
        {
            // Returns the zero vector rather than failing when no fielder is assigned.
            if (CatchPlayerPosition == E_PLAYER_POSITION.ePP_NONE)
                return Vector3.zero;

            return GetDefensePlayer(CatchPlayerPosition).Position;
        }
    }

    //수비의 목표 위치
    public Vector3 CatcherTargetPos
    {
        get
        {
            if (CatchPlayerPosition == E_PLAYER_POSITION.ePP_NONE)
                return Vector3.zero;

            return GetDefensePlayer(CatchPlayerPosition).TargetPosition;
        }
    }

    //연출(스테디캠, 줌) 타겟으로 쓰이는 공의 캐치 위치
    public Vector3 CatcherTarget_For_Camera
    {
        get
        {
            if (CatchPlayerPosition == E_PLAYER_POSITION.ePP_NONE)
            {
                // Without an assigned fielder the camera has no catch target and gets the zero
                // vector.
                return Vector3.zero;
            }

            //포구 실패 수비수 중 가장 빨리 도달하는 수비수의 목표 위치 지정
          Vector3 catchPos = GetDefensePlayer(CatchPlayerPosition).TargetPosition;
            // Despite its name this holds a reach time. The failed fielder, excluding jump-catch
            // misses, with the smallest ReachTime supplies the camera target.
            float minDist = float.MaxValue;

            for (int i = 0; i < m_DefensePlayerList.Length; i++)
            {
                if (m_DefensePlayerList[i].IsCatchFailType && m_DefensePlayerList[i].CurAction != DEFENSE_ACTION.eDR_JUMP_CATCH_MISS)
                {
                    if (m_DefensePlayerList[i].ReachTime < minDist)
                    {
                        minDist = m_DefensePlayerList[i].ReachTime;
                        catchPos = m_DefensePlayerList[i].TargetPosition;
                    }
                }
            }

            //펜스플레이일 때
            if (GetDefensePlayer(CatchPlayerPosition).CurAction == DEFENSE_ACTION.eDR_FENCE_PLAY_TRACKING ||
                GetDefensePlayer(CatchPlayerPosition).CurAction == DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH_REACH_BEFORE_BALL)
            {
                // During fence play the camera follows the ball's catch point instead of any
                // fielder's target.
                catchPos = BallCatchTargetPosition;
            }

            return catchPos;
        }
    }

    public Vector3 BallCatchTargetPosition
    {
        get
        {
            Vector3 p;
            BallPhysics ROTB = ballMgr.ballPhysics;

            //잡는 사람이 없을 때는 낙구 지점을 사용한다.
            if (CatchPlayerPosition == E_PLAYER_POSITION.ePP_NONE)
            {
                // With no catcher the ball's first impact point is used, flattened onto the ground
                // by zeroing y.
                p = ROTB.GetImpactPosition(0);
                p.y = 0f;
            }
            else
            {
                if ((ROTB == null))
                {
                    return Vector3.zero;
                }
                else
                {
                    // The ball's predicted position at CatchTargetTime, so it follows whatever
                    // catch time the current plan holds.
                    p = ROTB.GetPosition(CatchTargetTime);
                }
            }

            return p;
        }
    }

    #region Gizmo
    //수비들의 캐치 범위를 그린다. 디버깅 용도
    public void OnDrawGizmos()
    {
        for (int i = 0; i < m_DefensePlayerList.Length; i++)
        {
            // Entries may be null, so each is checked before drawing its catch range.
            if (m_DefensePlayerList[i] != null)
            {
                m_DefensePlayerList[i].OnDrawGizmos();
            }
        }
    }
    #endregion


    #region Player Action Problem
    /// <summary>
    /// 주자가 도달하기 전에 베이스를 커버하는 역할
    /// </summary>
    public void Setup_Defender_RunTo_Base(E_PLAYER_POSITION playerRole, Vector3 playerPos, DEFENSE_ACTION_BASE TargetBase, float fTargetTime, float fDelay, E_PLAYER_POSITION GiveUpPlayer, bool RunAndTag)
    {
        // Stored before the ePP_NONE check, so the target time and the cleared CatchPlayerPosition
        // persist even when no player is given.
        BaseReachTargetTime = fTargetTime; 

        var basePos = Match.Utility.GetBasePos((int)TargetBase);

        CatchPlayerPosition = playerRole;

        if (CatchPlayerPosition == E_PLAYER_POSITION.ePP_NONE)
        {
            return;
        }

        // OnBaseCatch is set on the role passed in, which equals CatchPlayerPosition after the
        // assignment above.
        GetDefensePlayer(playerRole).OnBaseCatch = true;
        BaseCoverGiveUpPlayer = GiveUpPlayer;

        // RunAndTag picks between running to tag and running to catch; the same choice drives the
        // packet action and CatchType below.
        GetDefensePlayer(CatchPlayerPosition).PushThrowAction(RunAndTag ? DEFENSE_ACTION.eDR_COVER_BASE_RUN_AND_TAG : DEFENSE_ACTION.eDR_COVER_BASE_RUN_AND_CATCH, basePos, TargetBase, fTargetTime);

        // These mirror the action just pushed (action, base position, base and target time).
        // Setup_Defender_Throw overwrites them the same way.
        m_PacketThrowAction = RunAndTag ? DEFENSE_ACTION.eDR_COVER_BASE_RUN_AND_TAG : DEFENSE_ACTION.eDR_COVER_BASE_RUN_AND_CATCH;
        m_vPacketThrowTargetPos = basePos;
        m_PacketThrowTargetBase = TargetBase;
        m_fPacketThrowStartTime = fTargetTime;

        CatchType = RunAndTag ? BALL_CATCH_TYPE.RunBaseTag : BALL_CATCH_TYPE.RunBaseCatch;

        // Reset so that OnBaseReach can mark arrival for this new cover run.
        m_baseReachDone = false;
        m_bSwitchThrowAction = true;
        // The switch flag and start time, fDelay seconds from now, are set together; both setup
        // methods write this pair.
        ThrowActionStartTime = CurTime + fDelay;

        // In time-based simulation the absolute target time is copied to the player as his catch
        // delay.
        if (SIMULATION_TIME_BASE)
            GetDefensePlayer(CatchPlayerPosition).HitCatchDelayTime = BaseReachTargetTime;
    }

    /// <summary>
    /// 공을 잡은 사람이 송구를 하기 위해 사용합니다. 송구를 받는 사람은 지정된 베이스를 커버하기 위해 이동하게 됩니다.
    /// </summary>
    /// <param name="throwPlayerRole">공을 던지는 사람</param>
    /// <param name="throwTargetRole">공을 던질 대상</param>
    /// <param name="targetBase">송구를 받는 사람이 맡게 될 베이스.</param>
    /// <param name="targetPosition">송구 목표 위치</param>
    /// <param name="fThrowStartTime">송구 시작 시간</param>
    /// <param name="fThrowTargetTime">송구 도달 시간</param>
    /// <param name="fThrowAngle">송구 각도</param>
    /// <param name="fThrowSpeed">송구 속도</param>
    /// <param name="MoveCatchType"></param>
    public void Setup_Defender_Throw(E_PLAYER_POSITION throwPlayerRole, E_PLAYER_POSITION throwTargetRole, DEFENSE_ACTION_BASE targetBase, Vector3 targetPosition, float fThrowStartTime, float fThrowTargetTime, float fThrowAngle, float fThrowSpeed, MOVE_CATCH_TYPE MoveCatchType, bool bOpenBaseCatch, THROW_ERROR_TYPE ThrowError = THROW_ERROR_TYPE.None)
    {
        // SetPlay(true) runs first, before any throw state is written.
        SetPlay(true);


        // An open base catch never carries a throw error, whatever error the caller passed.
        if (bOpenBaseCatch)
            ThrowError = THROW_ERROR_TYPE.None;

        //아직 공을 잡지 않은 상태에서 송구하는 경우
        if (!SIMULATION_TIME_BASE && !BallCatchDone)
        {
            CatchBall(false, false);
        }

        CurrentThrowError = ThrowError;
        CurMoveCatchType = MoveCatchType;

        bool b_squeezeSafeThrow = false;

        //주자 도루 상황에서 투수의 송구를 받는 경우 태그 대기 모션으로 전환한다.
        if (Situation == DEFENSE_SITUATION.Runner_Steal && CatchType == BALL_CATCH_TYPE.PitcherThrowBall)
        {
            b_squeezeSafeThrow = true;
            GetDefensePlayer(throwTargetRole).m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.TagCatchWaitType.ToString(), 4);
            GetDefensePlayer(throwTargetRole).m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartTagCatchWait.ToString());
        }

        // 1501 is the juggle marker this method sets below. Clearing it here keeps a juggle from
        // an earlier throw from carrying into this one.
        if (GetDefensePlayer(throwPlayerRole).FastThrowMotion == 1500 + 1)
        {
            GetDefensePlayer(throwPlayerRole).FastThrowMotion = 0;
        }

        switch (CurrentThrowError)
        {
            // Left-right and high errors change CatchType to ThrowBall_Error. They also record the
            // runner heading to the target base, the base and the thrower for the error judgment.
            case THROW_ERROR_TYPE.LeftRight:
            case THROW_ERROR_TYPE.High:
                {
                    CatchType = BALL_CATCH_TYPE.ThrowBall_Error;

                    ThrowErrorPlay = true;
                    ThrowErrorJudgeTargetPlayer = GetBaseAheadRunner(targetBase);
                    ErrorJudgeBase = targetBase;
                    ErrorJudgeThrowPlayer = throwPlayerRole;
                    break;
                }    
            case THROW_ERROR_TYPE.Juggle:
                {
                    // A juggle keeps an ordinary ThrowBall catch type but marks the thrower's fast
                    // motion and still records the error judgment.
                    GetDefensePlayer(throwPlayerRole).FastThrowMotion = 1500 + 1;

                    CatchType = BALL_CATCH_TYPE.ThrowBall;

                    ThrowErrorPlay = true;
                    ThrowErrorJudgeTargetPlayer = GetBaseAheadRunner(targetBase);
                    ErrorJudgeBase = targetBase;
                    ErrorJudgeThrowPlayer = throwPlayerRole;
                    break;
                }
            default:
                {
                    // With no error, all error-judgment fields are cleared so nothing from an
                    // earlier throw carries over.
                    CatchType = BALL_CATCH_TYPE.ThrowBall;

                    ThrowErrorPlay = false;
                    ThrowErrorJudgeTargetPlayer = null;
                    ErrorJudgeBase = DEFENSE_ACTION_BASE.None;
                    ErrorJudgeThrowPlayer = E_PLAYER_POSITION.ePP_NONE;
                    break;
                }
        }

        //해당 스틸에 대해서는 에러처리를 시키지 않는다.
        if (b_squeezeSafeThrow)
            ThrowErrorPlay = false;
       
        // From here on the thrower is the catch player, so CatcherPos and BallCatchTargetPosition
        // track him until the receiver takes over.
        CatchPlayerPosition = throwPlayerRole;
        ThrowTargetPlayer = throwTargetRole;
        var ThrowerDA = GetDefensePlayer(CatchPlayerPosition);
        var ReceiverDA = GetDefensePlayer(ThrowTargetPlayer);
        // The throw is queued with its delay, and the packet fields below copy the same values.
        ThrowerDA.PushThrowAction(DEFENSE_ACTION.eDR_THROW_BALL, targetPosition, targetBase, fThrowStartTime);

        m_PacketThrowAction = DEFENSE_ACTION.eDR_THROW_BALL;
        m_vPacketThrowTargetPos = targetPosition;
        m_PacketThrowTargetBase = targetBase;
        m_fPacketThrowStartTime = fThrowStartTime;

        //--------------공 속도, 포물선, 송구 실수 등 셋팅----------------
        ThrowerDA.SetupThrow(fThrowAngle, fThrowSpeed, CurrentThrowError);

        //---------------------------------------------------

        //송구를 받는 수비수의 목표 베이스 지정
        ReceiverDA.ActionBase = targetBase;

        //베이스 커버 이동
        if (ReceiverDA.CurAction != DEFENSE_ACTION.eDR_ON_BASE
            && ReceiverDA.CurAction != DEFENSE_ACTION.eDR_BASE_FAST_COVER
            && ReceiverDA.CurAction != DEFENSE_ACTION.eDR_BASE_REACHING
            && ReceiverDA.CurAction != DEFENSE_ACTION.eDR_BASE_REACH_END
            && ReceiverDA.ActionBase != DEFENSE_ACTION_BASE.Relay
            && ReceiverDA.ActionBase != DEFENSE_ACTION_BASE.CutMan
            && CurMoveCatchType == MOVE_CATCH_TYPE.None
            && !bOpenBaseCatch)
        {
            ReceiverDA.SetAction(DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY, Vector3.zero, AttackConst.invalidNumber, DEFENSE_ACTION.eDR_NONE);               
        }

        //송구 무브캐치 값 초기화 
        ReceiverDA.AddValueDelegate(DefenseValueType.RunThrowCatch, false);

        //수비수 무브캐치
        if (CurMoveCatchType != MOVE_CATCH_TYPE.None)
        {
            float dist = Vector3.Distance(ReceiverDA.m_Player.GetFootStepPos_YZero(), targetPosition);

            // Within arm's length the catch point snaps to the receiver's feet. Otherwise dist
            // minus the arm length goes to SetVectorDist; for example, dist 5 with arm length 1
            // passes 4.
            if (dist < DefenseConst_No_TBL.Move_Catch_Throw_Ball_Arm_Length) //잡는 사람이랑 타겟 위치 간 거리가 팔 길이보다 짧으면
            {
                targetPosition = ReceiverDA.m_Player.GetFootStepPos_YZero(); //target 캐치 위치를 잡는 사람의 발 위치로
            }
            else
            {
                targetPosition = Match.Utility.SetVectorDist(ReceiverDA.m_Player.GetFootStepPos_YZero(), targetPosition, dist - DefenseConst_No_TBL.Move_Catch_Throw_Ball_Arm_Length); //멀면 거리 기반으로 잡는 사람이 최대한 가서 잡도록
            }
            // The receiver runs to the adjusted point to meet the ball at fThrowTargetTime.
            ReceiverDA.SetAction(DEFENSE_ACTION.eDR_RUN_CATCH_THROW_BALL, targetPosition, fThrowTargetTime, DEFENSE_ACTION.eDR_NONE);

            switch (CurMoveCatchType)
            {
                case MOVE_CATCH_TYPE.Step:
                    // After the move catch, a step or tag on the receiver's base is forced 0.1 s
                    // after the ball arrives.
                    ReceiverDA.ForceNextAction(DEFENSE_ACTION.eDR_BASE_RUN_AND_STEP, Vector3.zero, fThrowTargetTime + 0.1f, -1f, ReceiverDA.ActionBase);
                    break;
                case MOVE_CATCH_TYPE.Tag:
                    ReceiverDA.ForceNextAction(DEFENSE_ACTION.eDR_BASE_RUN_AND_TAG, Vector3.zero, fThrowTargetTime + 0.1f, -1f, ReceiverDA.ActionBase);
                    break;
            }
        }

        //잡는 방식을 모두 지정해주면 이제 던진다.
        ThrowerDA.SetupThrow(fThrowAngle, fThrowSpeed, CurrentThrowError);

        m_bSwitchThrowAction = true;
        // The throw starts fThrowStartTime seconds from now.
        ThrowActionStartTime = CurTime + fThrowStartTime;
        // A receiver doing a relay, a move catch, an error throw or an open base catch is not
        // treated as catching on the base; every other receiver is.
        if (ReceiverDA.ActionBase == DEFENSE_ACTION_BASE.Relay
            || CurMoveCatchType != MOVE_CATCH_TYPE.None
            || CatchType == BALL_CATCH_TYPE.ThrowBall_Error
            || bOpenBaseCatch  //오픈 베이스 캐치 : 베이스 커버 불필요
           )
            ReceiverDA.OnBaseCatch = false;
        else
            ReceiverDA.OnBaseCatch = true;

        //오픈 베이스 캐치 시에는 베이스커버 차단
        if (bOpenBaseCatch && ReceiverDA.ActionBase != DEFENSE_ACTION_BASE.Relay && ReceiverDA.ActionBase != DEFENSE_ACTION_BASE.CutMan)
        {
            // Open base catch: the receiver just watches the ball with no time limit, and his
            // forced next action is cleared so no base cover starts.
            ReceiverDA.SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, float.MaxValue, DEFENSE_ACTION.eDR_NONE);
            ReceiverDA.ForceNextAction(DEFENSE_ACTION.eDR_NONE, Vector3.zero, AttackConst.invalidNumber, AttackConst.invalidNumber, DEFENSE_ACTION_BASE.None);
        }

        #region Simulation
        if (SIMULATION_TIME_BASE)
        {
            if (DoublePlaySituation)
            {
                if (CurrentThrowError != THROW_ERROR_TYPE.None)
                {
                    // Only logs a warning when a throw error happens during a double-play chance;
                    // the throw setup itself is unchanged.
                    Debug.LogWarning($"[병살] 병살 가능 상황에서 송구 에러!");
                }
            }
            m_bSimul_SwitchThrow = true;
            if (CurrentThrowError == THROW_ERROR_TYPE.Juggle)
            {
                // In simulation a juggle delays the release by Juggle_Delay after the throw start.
                m_fSimul_ThrowTime = ThrowActionStartTime + DefenseConst_No_TBL.Juggle_Delay;
            }
            else
            {
                // The throw distance, minus Base_Catch_Dist, is compared to Long_Throw_Dist. Above
                // it the long-throw action time is added to the start; otherwise the normal action
                // time is.
                if (Vector3.Distance(ThrowerDA.m_Player.GetFootStepPos_YZero(), targetPosition) - DefenseConst_No_TBL.Base_Catch_Dist > DefenseConst_No_TBL.Long_Throw_Dist)
                {
                    m_fSimul_ThrowTime = ThrowActionStartTime + DefenseConst_No_TBL.Long_Dist_Throw_Action_Time;
                }
                else
                {
                    m_fSimul_ThrowTime = ThrowActionStartTime + DefenseConst_No_TBL.Normal_Throw_Action_Time;
                }
            }
            // The throw parameters are copied so the simulation can replay this throw without the
            // animation.
            m_fSimul_ThrowAngle = fThrowAngle;
            m_fSimul_ThrowSpeed = fThrowSpeed;
            m_bSimul_MoveCatch = CurMoveCatchType;
            m_Simul_ThrowError = CurrentThrowError;
        }
        #endregion
    }
    #endregion

    /// <summary>
    /// 지정된 베이스로 향하고 있는 주자를 가져온다.
    /// </summary>
    public PlayerAIAttack GetBaseAheadRunner(DEFENSE_ACTION_BASE TargetBase, bool bJudge = false)
    {
        PlayerAIAttack runner = null;

        // First to third use the runner heading toward that base. Home uses the runner currently
        // targeting home, and bJudge is passed to that lookup.
        if (TargetBase <= DEFENSE_ACTION_BASE.Base3)
        {
            var aheadRunner = playerMgr.runnerMgr.GetRunnerAheadToBase((int)TargetBase);
            runner = playerMgr.runnerMgr.GetRunner(aheadRunner);
        }
        else if (TargetBase == DEFENSE_ACTION_BASE.BaseH)
        {
            runner = playerMgr.runnerMgr.GetRunnerByCurrentTargetBase((int)DEFENSE_ACTION_BASE.BaseH, bJudge);
        }

        // Returns null for any other base or when no runner matches.
        return runner;
    }

    //3아웃이면 수비수 전원 덕아웃으로
    public void OnRunnerOut(bool isOUt)
    {
        // Acts only on an out that makes three or more outs; each defender then reserves a dugout
        // walk after a random delay.
        if (isOUt && gameInfo.outCount >= 3)
        {
            for (int i = 0; i < m_DefensePlayerList.Length; i++)
            {
                SetPlay(true);
                m_DefensePlayerList[i].ReserveAction_AfterRandomTime(DEFENSE_ACTION.eDR_GO_DUGOUT, false);
            }
        }
    }

    /// <summary>
    /// 수비 포메이션을 배치한다.
    /// </summary>
    public void SetFormation(int formationGroupID, bool bHomerunFormation = false)
    {
        // The formation is looked up by the current stadium and the group id; with no data the
        // fielders stay where they are.
        FormationData formation = DefenseFormationTBL.GetFormationData_ByGroupID(Match.Instance.dataMgr.setInfo.stadiumID, formationGroupID);

        if (formation == null)
            return;

        Match.Player runner1B = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
        Match.Player runner3B = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);

        for (int i = 0; i < m_DefensePlayerList.Length; i++)
        {
            // Null entries or entries without a player are skipped, so a partial lineup does not
            // stop placement.
            if (m_DefensePlayerList[i] == null || m_DefensePlayerList[i].m_Player == null)
                continue;

            //홈런 포메이션은 내야수만 배치한다.
            if (bHomerunFormation && !m_DefensePlayerList[i].IsInFielder)
                continue;

            // Formation positions are read by the same index as the defender list.
            Vector3 pos = formation.position[i];

            //투수는 마운드 높이
            if (m_DefensePlayerList[i].m_Player.playerRole == E_PLAYER_POSITION.ePP_P)
                pos.y = 0.23f;

            if (m_DefensePlayerList[i].m_Player.playerRole == E_PLAYER_POSITION.ePP_1B)
            {
                //1루 주자가 있을 때의 위치
                if (formation.runner1B == 1 && runner1B != null)
                {
                    pos.x = formation.positionFB.x;
                    pos.z = formation.positionFB.z;
                }
            }
            else if (m_DefensePlayerList[i].m_Player.playerRole == E_PLAYER_POSITION.ePP_3B && formation.runner3B == 1 && runner3B != null)
            {
                //3루 주자가 있을 때의 위치
                pos.x = formation.positionTB.x;
                pos.z = formation.positionTB.z;
            }

            // After moving, each fielder turns to face the origin.
            m_DefensePlayerList[i].m_Player.SetPosition(pos, true, false);
            m_DefensePlayerList[i].m_Player.LookAt(Vector3.zero);
        }
    }

    public void Event_RunnerRun(int TargetBase)
    {
        for (int i = 0; i < m_DefensePlayerList.Length; i++)
        {
            // Every defender gets the runner-run event with the same base and both flags false.
            m_DefensePlayerList[i].Event_RunnerRun(TargetBase, false, false);
        }
    }

    //내야 뜬공, 라인드라이브일 때 베이스 커버 수비수 감속
    public void Event_BaseCoverSlowDown(DEFENSE_ACTION applyAction = DEFENSE_ACTION.eDR_SLOW_DOWN_STOP)
    {
        // Only infield flies, both easy and hard, and infield line drives slow the base-cover
        // fielders; other ball types leave them running.
        if (HitBallCatchType == HITBALL_CATCH_TYPE.EasyInfieldFly || HitBallCatchType == HITBALL_CATCH_TYPE.HardInfieldFly || HitBallCatchType == HITBALL_CATCH_TYPE.InfieldLineDrive)
        {
            for (int i = 0; i < m_DefensePlayerList.Length; i++)
            {
                m_DefensePlayerList[i].Event_BaseCoverSlowDown(applyAction);
            }
        }
    }
}
