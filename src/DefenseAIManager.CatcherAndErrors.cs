/*
 * Picks which defender goes after a batted ball, and rebuilds both the ball path and the
 * defenders' plans when a catch attempt fails. For a ground ball, CalcBestGroundCatcher chooses
 * among several candidate dictionaries: line-drive, running, stop-and-bound, diving and fence-play
 * catch times. It writes the result into the shared CatchPlayerPosition and CatchTargetTime fields
 * and gives the chosen defender an action. CalcBestFlyCatcher only returns a position. On an
 * error, CreateAfterError_Ball re-simulates the bounce and roll segments from the error time. The
 * scenario methods then use CatchErrorPlayerPosition, CatchErrorTargetTime, FumblePlayer,
 * FumblePlay and MufPlay to pick a new catcher and queue follow-up actions.
 */
using System.Collections.Generic;
using UnityEngine;
using Match;

// 수비 AI 매니저
// 수비 AI 의 전반적인 작업을 처리한다.

public partial class DefenseAIManager {
    // 땅볼 수비 시뮬레이션
    // 땅볼일 경우 Catcher 를 선정한 다음 Catcher 에 대한 시뮬레이션을 돌린다.
    private void CalcBestGroundCatcher(BallPhysics Ball, E_PLAYER_POSITION divingFailPlayer = E_PLAYER_POSITION.ePP_NONE) {      
        // Starts at MaxValue so the first running or diving candidate always beats it. It ends up
        // as the chosen catch time and is copied into CatchTargetTime and used as the reach time.
        float catchFlyTime = float.MaxValue;                                            // 캣치 가능한 시간에 대한 변수. 플라이일 시 떨어지기 직전 시간
        // 라인드라이브성 캣치

        if (LineDriveBoundCatchDictionary.Count > 0) {
            // The line-drive branch fills CatchPlayerPosition and CatchTargetTime on its own.
            // Whenever any line-drive candidate exists, the running, diving and fence-play
            // simulations in the else block are not run at all.
            float lineDriveCatchableTimtTemp = float.MaxValue;
            E_PLAYER_POSITION lineDriveCatchPlayerPos = E_PLAYER_POSITION.ePP_NONE;

            // Keeps the smallest catch time, skipping the defender who already failed a dive. The
            // comparison is strict, so on equal times the key enumerated first keeps the ball.
            foreach (E_PLAYER_POSITION playerPos in LineDriveBoundCatchDictionary.Keys) {
                if (playerPos == divingFailPlayer)
                    continue;
                float value;
                LineDriveBoundCatchDictionary.TryGetValue(playerPos, out value);

                if (value < lineDriveCatchableTimtTemp) {
                    lineDriveCatchableTimtTemp = value;
                    lineDriveCatchPlayerPos = playerPos;
                }
            }
            CatchTargetTime = lineDriveCatchableTimtTemp;
            CatchPlayerPosition = lineDriveCatchPlayerPos;

            // A line-drive catch is given a zero reach position; only the catch time steers it.
            GetDefensePlayer(lineDriveCatchPlayerPos).SetAction(DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_GROUND_BALL, Vector3.zero, lineDriveCatchableTimtTemp, DEFENSE_ACTION.eDR_NONE);
        }
        else {
            // Holds the current best running candidate. It is cleared again later if that defender
            // is switched to a stop-and-bound catch or if no candidate is found.
            E_PLAYER_POSITION runningPlayerPosTemp = E_PLAYER_POSITION.ePP_NONE;                                           // 캣치 가능한 사람의 포지션 1차 선정
            // 러닝 바운드성 캣치 시뮬
            E_PLAYER_POSITION stopAndPlayerPosTemp = E_PLAYER_POSITION.ePP_NONE;
            if (RunningBoundCatchDictionary.Count > 0) {
                float RunningCatchTimeTemp = float.MaxValue;                                                                // 캣치 가능한 시간에 대한 변수. 플라이일 시 떨어지기 직전 시간
                foreach (E_PLAYER_POSITION playerPos in RunningBoundCatchDictionary.Keys) {
                    // 1B, 2B 시뮬레이션 보정, 만약 1B, 2B 의 시간 차이가 시간값 이내일 경우 우선순위 처리
                    if (playerPos == E_PLAYER_POSITION.ePP_1B && RunningBoundCatchDictionary.ContainsKey(E_PLAYER_POSITION.ePP_2B)) {
                        // 1B gives way to 2B unless 1B is faster by more than First_Defense_Time.
                        // For example, with a constant of 0.3, 1B at 1.0 and 2B at 1.2, 1.3 > 1.2,
                        // so 1B is skipped and 2B can take the ball.
                        float fristTime, secondTime;
                        RunningBoundCatchDictionary.TryGetValue(E_PLAYER_POSITION.ePP_1B, out fristTime);
                        RunningBoundCatchDictionary.TryGetValue(E_PLAYER_POSITION.ePP_2B, out secondTime);
                        if (fristTime + AIDefenseConstTBL.GetData(AIDefenseConstantsType.First_Defense_Time) > secondTime) {
                            continue;
                        }
                    }
                    // 3B, SS 시뮬레이션 보정, 만약 3B, SS 의 시간 차이가 시간값 이내일 경우 우선순위 처리
                    else if (playerPos == E_PLAYER_POSITION.ePP_3B && RunningBoundCatchDictionary.ContainsKey(E_PLAYER_POSITION.ePP_SS) && gameInfo.outCount < 2 && playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_2B) != null) {
                        // 3B yields to SS only with fewer than two outs and a runner on second.
                        // The yield uses Third_Defense_Time in the same way the 1B/2B rule uses
                        // its constant.
                        float thrdTime, secondTime;
                        RunningBoundCatchDictionary.TryGetValue(E_PLAYER_POSITION.ePP_3B, out thrdTime);
                        RunningBoundCatchDictionary.TryGetValue(E_PLAYER_POSITION.ePP_SS, out secondTime);
                        if (thrdTime + AIDefenseConstTBL.GetData(AIDefenseConstantsType.Third_Defense_Time) > secondTime) {
                            continue;
                        }
                    }

                    float value;
                    RunningBoundCatchDictionary.TryGetValue(playerPos, out value);

                    // This check comes after the yield rules, so a skipped 1B or 3B stays skipped
                    // even when their partner is the failed diver.
                    if (playerPos == divingFailPlayer)
                        continue;

                    // A pitcher only takes over when he beats the current best by more than
                    // Pitcher_Catch_Yield_Time_Diff. Against the initial MaxValue, any finite
                    // pitcher time passes this test.
                    if (playerPos == E_PLAYER_POSITION.ePP_P) {
                        if (value + DefenseConst_No_TBL.Pitcher_Catch_Yield_Time_Diff < RunningCatchTimeTemp) {
    
                            RunningCatchTimeTemp = value;
                            runningPlayerPosTemp = playerPos;
                        }
                    }
                    else if (runningPlayerPosTemp == E_PLAYER_POSITION.ePP_P) {
                        // When the pitcher holds the ball, another fielder takes it if he is
                        // within the yield margin of the pitcher. For example, with a margin of
                        // 0.2 and the pitcher at 1.0, SS at 1.1 wins because 1.1 < 1.2, and the
                        // best time becomes 1.1.
                        if (value < RunningCatchTimeTemp + DefenseConst_No_TBL.Pitcher_Catch_Yield_Time_Diff) {
                            RunningCatchTimeTemp = value;
                            runningPlayerPosTemp = playerPos;
                        }
                    }
                    else if (value < RunningCatchTimeTemp) {
                        RunningCatchTimeTemp = value;
                        runningPlayerPosTemp = playerPos;
                    }
                    else if (value == RunningCatchTimeTemp) {
                        // 시간이 같으면 타구 위치와 가까운 야수를 선정
                        if (playerPos == E_PLAYER_POSITION.ePP_P)
                            continue;
                        if (runningPlayerPosTemp == E_PLAYER_POSITION.ePP_P)
                            runningPlayerPosTemp = playerPos;

                        // On an exact time tie, the defender closer to where the ball will be at
                        // that moment is chosen.
                        Vector3 ballPos = Ball.GetPosition(value);
                        if (Vector3.Distance(GetDefensePlayer(playerPos).Position, ballPos) < Vector3.Distance(GetDefensePlayer(runningPlayerPosTemp).Position, ballPos)) {
                            runningPlayerPosTemp = playerPos;
                            RunningCatchTimeTemp = value;
                        }
                    }
                }
                // 위 Dictionary 에서 시간이 짧고 이미 Diving 시뮬레이션에 의해 캣치 실패한 사람이 아닐경우에
                if (runningPlayerPosTemp != E_PLAYER_POSITION.ePP_NONE && catchFlyTime >= RunningCatchTimeTemp) {
                    // This method never resets CatchPlayerPosition. If no runner or diver is
                    // chosen, the check further down sees the value it held on entry.
                    CatchPlayerPosition = runningPlayerPosTemp;
                    catchFlyTime = RunningCatchTimeTemp;
                    // A defender for whom IsInFielder holds and who also has a stop-and-bound
                    // entry is switched to that entry. Its time replaces catchFlyTime, and the
                    // running marker is cleared.
                    if (Utility.IsInFielder(runningPlayerPosTemp) && StopAndBoundCatchDictionary.ContainsKey(runningPlayerPosTemp)) {
                        runningPlayerPosTemp = E_PLAYER_POSITION.ePP_NONE;
                        stopAndPlayerPosTemp = CatchPlayerPosition;
                        StopAndBoundCatchDictionary.TryGetValue(stopAndPlayerPosTemp, out catchFlyTime);
                    }
                }
                else {
                    runningPlayerPosTemp = E_PLAYER_POSITION.ePP_NONE;
                }
            }


        // 다이빙 바운드성 캣치에 대한 시뮬레이션
        // Running 보다 시간이 빠르거나 같으면서 잡을 수 있다면 그 선수가 CatchPlayer
            E_PLAYER_POSITION divingCatchPlayer = E_PLAYER_POSITION.ePP_NONE;
            // Diving is only considered for IsInFielder positions that have no running entry.
            // Because of that, a diver can never be the same defender as the running choice.
            if (DivingBoundCatchDictionary.Count > 0) {
                float divingCatchTime = float.MaxValue;
                foreach (E_PLAYER_POSITION playerPos in DivingBoundCatchDictionary.Keys) {
                    // 야수들만 다이빙 시뮬레이션을 수행한다.
                    if (GameUtil.IsInFielder(playerPos) == false) {
                        continue;
                    }

                    // 러닝 캣치 대상인 선수는 다이빙 시뮬레이션에서 제외
                    if (RunningBoundCatchDictionary.ContainsKey(playerPos)) {
                        continue;
                    }

                    float time;
                    DivingBoundCatchDictionary.TryGetValue(playerPos, out time);

                    // The ball position is taken before the comparison because it is needed by the
                    // tie-break below.
                    Vector3 ballPos = Ball.GetPosition(time);
                    if (time < divingCatchTime) {
                        divingCatchTime = time;
                        divingCatchPlayer = playerPos;
                    }
                    // 충돌처리
                    // Comment : 현재 좌익수가 다이빙 기술을 구현해놨고 좌익수는 2B, SS, 3B, LF 가 담당하므로 이런 상황을 캣치 하기 위해 작성
                    else if (time == divingCatchTime) {
                        // 그 타구의 위치와 거리가 가까운 선수가 캣치해야 한다.
                        if (Vector3.Distance(GetDefensePlayer(playerPos).Position, ballPos) <
                        Vector3.Distance(GetDefensePlayer(divingCatchPlayer).Position, ballPos)) {
                            divingCatchPlayer = playerPos;
                            divingCatchTime = time;
                        }
                    }
                }

                if (divingCatchPlayer != E_PLAYER_POSITION.ePP_NONE) {
                    // A dive replaces the running or stop-and-bound choice only when it is
                    // strictly faster. On equal times the running catch is kept.
                    if (catchFlyTime > divingCatchTime) {
                        CatchPlayerPosition = divingCatchPlayer;
                        catchFlyTime = divingCatchTime;
                    }
                }
                else {
                    divingCatchPlayer = E_PLAYER_POSITION.ePP_NONE;
                }
            }

            if (CatchPlayerPosition != E_PLAYER_POSITION.ePP_NONE) {        // 캣치 가능한 선수가 있으면 Running 캣치로 set
                Vector3 reachPos = Vector3.zero;

                // The catch time is clamped to the ball's live time so the reach point never lies
                // past the end of the simulated path. It is then flattened onto the ground.
                if (catchFlyTime < Ball.GetLiveTime()) {
                    reachPos = Ball.GetPosition(catchFlyTime);
                }
                else {
                    reachPos = Ball.GetPosition(Ball.GetLiveTime());
                }
                reachPos.y = 0.0f;

                CatchTargetTime = catchFlyTime;

                // 다이빙 캣치 시뮬레이션이 가장 빠나면 다이빙 캣치를 아니면 대쉬 수행
                if (divingCatchPlayer == CatchPlayerPosition) {
                    GetDefensePlayer(CatchPlayerPosition).SetAction(DEFENSE_ACTION.eDR_DIVING_CATCH_GROUND_BALL, reachPos, catchFlyTime, DEFENSE_ACTION.eDR_NONE);
                }
                else {
                    GetDefensePlayer(CatchPlayerPosition).SetAction(DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL, reachPos, catchFlyTime, DEFENSE_ACTION.eDR_NONE);
                }
            }


            // 펜스 플레이 캣치 시뮬레이션
            if (FencePlayDictionary.Count > 0) {
                float tempTimeDiffer = float.MaxValue;
                foreach (E_PLAYER_POSITION playerPos in FencePlayDictionary.Keys) {
                    DefenseFencePlay fencePlay;
                    FencePlayDictionary.TryGetValue(playerPos, out fencePlay);
                    if (fencePlay.CatchReachTime < tempTimeDiffer) {
                        tempTimeDiffer = fencePlay.CatchReachTime;
                        CatchPlayerPosition = playerPos;
                    }
                }

                DefenseFencePlay tempPlay;
                FencePlayDictionary.TryGetValue(CatchPlayerPosition, out tempPlay);
                {
                    Vector3 reachPos = Vector3.zero;
                    if (tempPlay.CatchTime < Ball.GetLiveTime()) {
                        reachPos = Ball.GetPosition(tempPlay.CatchTime);
                    }
                    else {
                        reachPos = Ball.GetPosition(Ball.GetLiveTime());
                    }

                    reachPos.y = 0.0f;
                    // The defender first tracks the ball until FirstStopTime. The DirectCatch
                    // value is then registered, and a reach-before-ball catch is forced from
                    // CatchStartTime to CatchTime. The reachPos computed above is used only for
                    // this forced action.
                    GetDefensePlayer(CatchPlayerPosition).SetAction(DEFENSE_ACTION.eDR_FENCE_PLAY_TRACKING, Vector3.zero, tempPlay.FirstStopTime);
                    GetDefensePlayer(CatchPlayerPosition).AddValueDelegate(DefenseValueType.FensePlayDirect, tempPlay.DirectCatch);
                    GetDefensePlayer(CatchPlayerPosition).ForceNextAction(DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH_REACH_BEFORE_BALL, reachPos, tempPlay.CatchStartTime, tempPlay.CatchTime);
                    CatchTargetTime = tempPlay.CatchTime;
                }
            }
        }
    }

    // 야수 플라이 캣치 선정
    private E_PLAYER_POSITION CalcBestFlyCatcher(Dictionary<E_PLAYER_POSITION, float> Dic, BallPhysics Ball)
    {
        // Returns ePP_NONE when the dictionary is empty. Each value is the time at which the ball
        // can be caught for that position.
        E_PLAYER_POSITION resPosition = E_PLAYER_POSITION.ePP_NONE;

        if (Dic.Count > 0)              // 배트 볼 충돌 후 (움직임 페이크에서 넘어온 인원을 제외한) 잡을 수 있는 사람이 존재할 경우
        {
            bool myIsFlying = false;
            float everCatcherReachTime = float.MaxValue;
            float everCatcherDist = float.MaxValue;

            // 인필더 리치
            foreach (E_PLAYER_POSITION playerPos in Dic.Keys) {
                bool isFlying = false;
                float value;

                Dic.TryGetValue(playerPos, out value);
                // The landing point is the ball position at the catchable time, flattened to the
                // ground. Reach times are measured with each defender's acceleration model.
                Vector3 lastPos = Ball.GetPosition(value);
                lastPos.y = 0f;

                float dist = Vector3.Distance(GetDefensePlayer(playerPos).Position, lastPos);
                float reachTime = GetDefensePlayer(playerPos).Calc_ReachTime_WithAccelerate(dist);
                // This is the time to get within 2 m of the landing point. When the defender is
                // already within 2 m, the full reach time is used instead, so the distance never
                // goes negative.
                float reachTime_2m_Diff = GetDefensePlayer(playerPos).Calc_ReachTime_WithAccelerate(dist - 2);

                // An IsInFielder defender whose landing point is farther from the origin than
                // Infielder_Distance_Limit is dropped whenever LF, RF or CF is also a candidate.
                if (Utility.IsInFielder(playerPos) && (Vector3.Distance(Vector3.zero, lastPos) > AIDefenseConstTBL.GetData(AIDefenseConstantsType.Infielder_Distance_Limit))) {
                    if (Dic.ContainsKey(E_PLAYER_POSITION.ePP_LF) || Dic.ContainsKey(E_PLAYER_POSITION.ePP_RF) || Dic.ContainsKey(E_PLAYER_POSITION.ePP_CF)) {
                        continue;
                    }
                }

                if (dist < 2f) {
                    reachTime_2m_Diff = reachTime;
                }

                // isFlying means the defender gets within 2 m with more than one second to spare.
                // For example, a catchable time of 4.0 and a 2 m reach time of 2.5 give 3.0 > 2.5,
                // so isFlying is true.
                if (value - 1 > reachTime_2m_Diff) {
                    isFlying = true;
                }

                // A pitcher evaluated after someone else is already chosen is handled here and
                // never reaches the general rule. A pitcher who is the first candidate falls
                // through to it.
                if (playerPos == E_PLAYER_POSITION.ePP_P) {
                    if (resPosition != E_PLAYER_POSITION.ePP_NONE) {
                        if (everCatcherReachTime > reachTime) {
                            // The faster pitcher takes the ball if the landing point is within
                            // Infield_Fly_Pitcher_Dist of him. Otherwise he must be faster by more
                            // than Infield_Fly_Pitcher_Yield, and the current choice must not be
                            // flying.
                            if (dist < DefenseConst_No_TBL.Infield_Fly_Pitcher_Dist) {
                                everCatcherReachTime = reachTime;
                                everCatcherDist = dist;
                                myIsFlying = isFlying;
                                resPosition = playerPos;
                            }
                            else if (everCatcherReachTime > reachTime + DefenseConst_No_TBL.Infield_Fly_Pitcher_Yield && !myIsFlying) {
                                everCatcherReachTime = reachTime;
                                everCatcherDist = dist;
                                myIsFlying = isFlying;
                                resPosition = playerPos;
                            }
                        }
                        continue;
                    }
                }
                else if (resPosition == E_PLAYER_POSITION.ePP_P) {
                    // When the pitcher holds the ball, another defender who is as fast or faster
                    // always replaces him. If the pitcher is close to the landing point, slower
                    // defenders are ignored.
                    if (reachTime <= everCatcherReachTime) {
                        everCatcherReachTime = reachTime;
                        everCatcherDist = dist;
                        myIsFlying = isFlying;
                        resPosition = playerPos;
                    }
                    else if (everCatcherDist < DefenseConst_No_TBL.Infield_Fly_Pitcher_Dist)
                        continue;

                    else if (reachTime <= everCatcherReachTime + DefenseConst_No_TBL.Infield_Fly_Pitcher_Yield) {
                        everCatcherReachTime = reachTime;
                        everCatcherDist = dist;
                        myIsFlying = isFlying;
                        resPosition = playerPos;
                    }
                    else if (isFlying) {
                        everCatcherReachTime = reachTime;
                        everCatcherDist = dist;
                        myIsFlying = isFlying;
                        resPosition = playerPos;
                    }

                    continue;
                }

                // The general rule is a strict comparison, so on a tie the earlier enumerated
                // position is kept. everCatcherDist only matters for the pitcher rules above.
                if (reachTime < everCatcherReachTime) {
                    everCatcherReachTime = reachTime;
                    everCatcherDist = dist;
                    myIsFlying = isFlying;
                    resPosition = playerPos;
                }
            }
        }

        return resPosition;
    }

    /// <summary>
    /// Rewrites the ball's trajectory after a defensive error at fErrorTime. The new launch angles
    /// fLH and fLR and the converted force replace the old motion. If the ball is bouncing at that
    /// time, all later bounce segments and then the roll segments are rebuilt. If it is rolling,
    /// only the later roll segments are rebuilt.
    /// </summary>
    public void CreateAfterError_Ball(BallPhysics Ball, float fErrorTime, float fLH, float fLR, float force) {
        int cur;
        if (Ball.IsBounce(fErrorTime, out cur)) {
            // The live time is cut back to the error time, and each rebuilt segment then pushes it
            // forward by its own duration.
            Ball.SetLiveTime(fErrorTime);

            // The segment that was in progress is truncated so it ends at the error.
            BallBounceItem tempItem = Ball.GetBallBounceItem(cur);
            tempItem.SetEndTime(fErrorTime);

            Vector3 impactPos = Ball.GetPosition(fErrorTime);
            float mass = Ball.GetMass();
            float impactLHDegree = fLH;
            float impactLRDegree = fLR;
            float impactForce = PhysicsUtil.ConvertForce(force);
            // This rotation is used for rolling only when no bounce segment is rebuilt, which
            // happens when cur is already the last bounce index.
            Quaternion rotate = Quaternion.LookRotation(Vector3.back);
            for (int j = cur + 1; j < PhysicsUtil.cfBallImpactCount; j++) {
                BallBounceItem bounceItem = Ball.GetBallBounceItem(j);

                bounceItem.Initialize();
                // This is evaluated on the segment's start position, before AddForce moves
                // impactPos. When Utility.IsFloor returns false there, the force is not attenuated
                // for the next segment and is only raised to at least 0.2.
                bool isFloor = !Utility.IsFloor(impactPos);
                bounceItem.Initialize();
                bounceItem.SetMass(mass);
                bounceItem.SetLHDegree(impactLHDegree);
                bounceItem.SetLRDegree(impactLRDegree);
                bounceItem.SetRotate(Quaternion.Euler(0.0f, impactLRDegree, 0.0f));
                bounceItem.SetStartPos(impactPos);
                bounceItem.SetStartTime(Ball.GetLiveTime());
                // Each bounce starts where the previous one landed, at the current live time. Its
                // landing angles, position and duration then feed the next segment.
                bounceItem.AddForce(impactForce, true, false, j);

                impactLRDegree = bounceItem.GetImpactLRDegree();
                impactLHDegree = bounceItem.GetImpactLHDegree();
                impactPos = bounceItem.GetImpactPos();
                rotate = Quaternion.Euler(0.0f, impactLRDegree, 0.0f);

                Ball.SetLiveTime(Ball.GetLiveTime() + bounceItem.GetImpactTime());
                // After the last bounce segment no attenuation is needed, because the force only
                // feeds the roll phase, and it is used there unchanged.
                if (j >= PhysicsUtil.cfBallImpactCount - 1) {
                    continue;
                }

                // A throw-type first bound scales the force by cfThrowFirstBound instead of by a
                // surface coefficient.
                if (bounceItem.m_bIsThrowNoBoundBall) {
                    impactForce *= PhysicsUtil.cfThrowFirstBound;
                    continue;
                }

                if (isFloor) {
                    if (impactForce < 0.2f) {
                        impactForce = 0.2f;
                        continue;
                    }
                    continue;
                }

                // The force is attenuated by a coefficient chosen from the surface hit at landing,
                // combined with the landing angle through CalcAttenValue. Both WB_Web and
                // OT_Stadium use cfBoundWeb.
                switch (bounceItem.GetImapctMeshAttribute()) {
                    case MeshAttribute.NN_Normal:
                    case MeshAttribute.HR_HomerunChecker:
                    case MeshAttribute.Max: {
                            impactForce = impactForce * Ball.CalcAttenValue(impactLHDegree, PhysicsUtil.cfBoundNormal, false);
                            break;
                        }
                    case MeshAttribute.IR_WireMesh: {
                            impactForce = impactForce * Ball.CalcAttenValue(impactLHDegree, PhysicsUtil.cfBoundWire, false);
                            break;
                        }
                    case MeshAttribute.HD_Cement: {
                            impactForce = impactForce * Ball.CalcAttenValue(impactLHDegree, PhysicsUtil.cfBoundCement, false);
                            break;
                        }
                    case MeshAttribute.HD_Stand: {
                            impactForce = impactForce * Ball.CalcAttenValue(impactLHDegree, PhysicsUtil.cfBoundStand, false);
                            break;
                        }
                    case MeshAttribute.FS_Fence: {
                            impactForce = impactForce * Ball.CalcAttenValue(impactLHDegree, PhysicsUtil.cfBoundFence, false);
                            break;
                        }
                    case MeshAttribute.WB_Web: {
                            impactForce = impactForce * Ball.CalcAttenValue(impactLHDegree, PhysicsUtil.cfBoundWeb, false);
                            break;
                        }
                    case MeshAttribute.MD_Mound: {
                            impactForce = impactForce * Ball.CalcAttenValue(impactLHDegree, PhysicsUtil.cfBoundMound, false);
                            break;
                        }
                    case MeshAttribute.OT_Stadium: {
                            impactForce = impactForce * Ball.CalcAttenValue(impactLHDegree, PhysicsUtil.cfBoundWeb, false);
                            break;
                        }
                }
            }

            // 롤링
            for (int k = 0; k < PhysicsUtil.cfBallRollCount; k++) {
                BallRollItem rollItem = Ball.GetBallRollItem(k);

                rollItem.Initialize();
                rollItem.SetMass(mass);
                rollItem.SetRotate(rotate);
                rollItem.SetStartPos(impactPos);
                rollItem.SetStartTime(Ball.GetLiveTime());
                rollItem.SetAcceleration(-1.0f * impactForce);
                rollItem.SetLRDegree(impactLRDegree);
                if (false == rollItem.AddConvertForce(impactForce)) {
                    break;
                }

                impactLRDegree = rollItem.GetImpactLRDegree();
                impactPos = rollItem.GetImpactPos();
                impactForce = rollItem.GetImpactForce();
                rotate = Quaternion.Euler(0.0f, impactLRDegree, 0.0f);

                Ball.SetLiveTime(Ball.GetLiveTime() + rollItem.GetImpactTime());

                if (false == rollItem.GetCollision()) {
                    break;
                }

                MeshAttribute impactMeshAttribute = rollItem.GetImpactMeshAttribute();
                // After each roll collision the force is scaled down: by cfRollingFence off a
                // fence or web, otherwise by cfRollingNormal.
                if (impactMeshAttribute == MeshAttribute.FS_Fence || impactMeshAttribute == MeshAttribute.WB_Web) {
                    impactForce *= PhysicsUtil.cfRollingFence;
                }
                else {
                    impactForce *= PhysicsUtil.cfRollingNormal;
                }
            }
        }

        // This check runs independently of the bounce branch above. fLH is not used here, because
        // only the left-right direction matters while rolling.
        if (Ball.IsRoll(fErrorTime, out cur)) {
            Ball.SetLiveTime(fErrorTime);

            BallRollItem currentRollItem = Ball.GetBallRollItem(cur);
            currentRollItem.SetEndTime(fErrorTime);
            // 잔여 시간에 대해서 롤링을 적용
            Vector3 impactPos = Ball.GetPosition(fErrorTime);
            float mass = Ball.GetMass();
            float impactLRDegree = fLR;
            float impactForce = PhysicsUtil.ConvertForce(force);
            Quaternion rotate = Quaternion.Euler(0.0f, impactLRDegree, 0.0f);
            for (int l = cur + 1; l < PhysicsUtil.cfBallRollCount; l++) {
                BallRollItem nextItem = Ball.GetBallRollItem(l);

                nextItem.Initialize();
                nextItem.SetMass(mass);
                nextItem.SetRotate(rotate);
                nextItem.SetStartPos(impactPos);
                nextItem.SetStartTime(Ball.GetLiveTime());
                nextItem.SetAcceleration(-1.0f * impactForce);
                nextItem.SetLRDegree(impactLRDegree);
                if (false == nextItem.AddConvertForce(impactForce)) {
                    break;
                }

                impactLRDegree = nextItem.GetImpactLRDegree();
                impactPos = nextItem.GetImpactPos();
                impactForce = nextItem.GetImpactForce();
                rotate = Quaternion.Euler(0.0f, impactLRDegree, 0.0f);
                // Here the live time is set to the segment's end time, rather than being advanced
                // by its duration as in the roll loop above.
                Ball.SetLiveTime(nextItem.GetEndTime());

                if (false == nextItem.GetCollision()) {
                    break;
                }

                MeshAttribute impactMeshAttribute = nextItem.GetImpactMeshAttribute();
                if (impactMeshAttribute == MeshAttribute.FS_Fence || impactMeshAttribute == MeshAttribute.WB_Web) {
                    impactForce *= PhysicsUtil.cfRollingFence;
                }
                else {
                    impactForce *= PhysicsUtil.cfRollingNormal;
                }
            }
        }
    }

    /// Drop 플라이볼 시나리오를 만드는 함수
    /// Set Action < 드랍 플라이볼 타구가 생겼을 때 타구 및 선수들의 행동 세팅 >
    ///          1) Ball Set Action
    ///          2) ErrorPlayer Set Action
    /// Create After Ball < 드랍 볼 발생 이후 적용받은 ImpactForce 를 반영해 다시 볼 궤적을 그리는 과정 >
    /// Calc Drop Fly Ball Catch Player < 드랍 플라이볼 발생 후 누가 잡을지를 결정 >
    public void MakeDefenseSenario_DropFlyBall(E_PLAYER_POSITION ErrorPlayer, BallPhysics Ball, float fErrorTime) {
        // The error player and time are stored first, because CheckBackupTime below is passed
        // CatchErrorTargetTime.
        CatchErrorPlayerPosition = ErrorPlayer;
        CatchErrorTargetTime = fErrorTime;
        Setting_AfterCatchPlayerSelect(true);
        CreateMufBall();

        // The catcher cannot restart until Fumble_Delay after the drop. The backup time is
        // measured from then, toward his current target position.
        float billBackupCatchTimer = CheckBackupTime(Ball, CatchPlayerPosition, CatchErrorTargetTime + DefenseConst_No_TBL.Fumble_Delay, GetDefensePlayer(CatchPlayerPosition).TargetPosition);
        CatchTargetTime = billBackupCatchTimer;

        // The catcher is forced into a running ground-ball catch toward BallCatchTargetPosition,
        // starting after the fumble delay and ending at the new catch time.
        GetDefensePlayer(CatchPlayerPosition).ForceNextAction(DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL, BallCatchTargetPosition, CatchErrorTargetTime + DefenseConst_No_TBL.Fumble_Delay, CatchTargetTime);
        HitBallCatchType = HITBALL_CATCH_TYPE.OutfieldHit_Short;

        MufPlay = true;
    }
    // 캐치 실패했을 때 다음 행동 set
    public void Receive_Error_DefenseSenario(DEFENSE_ACTION catchAction, DEFENSE_ACTION errorAction) {
        var ball = ballMgr.ballPhysics;
        // Without ball physics there is no trajectory to read, so nothing is changed.
        if (ball == null) {
            return;
        }
        var errorPlayer = GetDefensePlayer(CatchErrorPlayerPosition);
        var catchPlayer = GetDefensePlayer(CatchPlayerPosition);

        Vector3 pos = ball.GetPosition(CatchErrorTargetTime);
        pos.y = 0f;

        if (errorAction == DEFENSE_ACTION.eDR_FUMBLE_TUNNEL) {
            // A tunnel by the player already recorded as FumblePlayer is treated as a second
            // fumble. The fumble ball is created, and the fumble scenario is rebuilt.
            if (CatchErrorPlayerPosition == FumblePlayer) {
                FumblePlay = true;
                errorPlayer.SetAction(DEFENSE_ACTION.eDR_FUMBLE_TUNNEL, pos, CatchErrorTargetTime, DEFENSE_ACTION.eDR_NONE);
                CreateFumbleBall();
                SettingAfterFumbleBall();
            }
            else {
                errorPlayer.SetAction(DEFENSE_ACTION.eDR_FUMBLE_TUNNEL, pos, CatchErrorTargetTime, DEFENSE_ACTION.eDR_NONE);
                // On a first tunnel the error player is put in the ALERT detail state. The catch
                // player is sent after the ball, and the error player later resumes his queued
                // NextAction after Tunnel_Delay.
                errorPlayer.m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), (int)E_PLAYER_TUNNEL_TYPE.ALERT);

                catchPlayer.SetAction(catchAction, BallCatchTargetPosition, CatchTargetTime, DEFENSE_ACTION.eDR_NONE);
                Setting_AfterCatchPlayerSelect(true);

                errorPlayer.ForceNextAction(errorPlayer.NextAction, Vector3.zero, CatchErrorTargetTime + DefenseConst_No_TBL.Tunnel_Delay, -1f, errorPlayer.MyBase);
            }
        }
        else if (errorAction == DEFENSE_ACTION.eDR_MUF_FLY_BALL) {
            errorPlayer.SetAction(DEFENSE_ACTION.eDR_MUF_FLY_BALL, pos, CatchErrorTargetTime, DEFENSE_ACTION.eDR_NONE);

            E_PLAYER_POSITION catchPlayerPos = CatchPlayerPosition;
            // CatchPlayerPosition is temporarily switched to the error player only for this
            // Setting_AfterCatchPlayerSelect call, then restored before the muffed ball is
            // created.
            CatchPlayerPosition = CatchErrorPlayerPosition;
            Setting_AfterCatchPlayerSelect(true);
            CatchPlayerPosition = catchPlayerPos;
            CreateMufBall();
            MufPlay = true;

            // Unlike the drop-fly scenario, the catcher here starts at the error time, with no
            // fumble delay.
            GetDefensePlayer(CatchPlayerPosition).ForceNextAction(DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL, BallCatchTargetPosition, CatchErrorTargetTime, CatchTargetTime);
        }
    }

    // 실수했던 선수가 펌블했을 때 ( 한번 실수했는데 또 펌블했을 때 ) 그 상황에 대한 시나리오를 짠다.
    private void SettingAfterFumbleBall() {
        // The else-if below tests the exact opposite condition, so exactly one branch runs.
        if (Utility.IsInFielder(FumblePlayer)) {                                                                                    // 실수한 선수가 야수일 때
            // If the fumbler is still the catcher, his renewed attempt starts only after
            // Fumble_Delay. A different catcher starts at the error time.
            if (FumblePlayer == CatchPlayerPosition) {                                                                      // 다시 실수한 애가 캣치콜이 난 애라면
                // 그 애가 다시 캐치를 시도한다.
                GetDefensePlayer(CatchPlayerPosition).ForceNextAction(
                    DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL,
                                                                              BallCatchTargetPosition,
                                                                              CatchErrorTargetTime + DefenseConst_No_TBL.Fumble_Delay,
                                                                              CatchTargetTime
                    );
            }
            else {
                // 캣치 선수가 캐치를 시도한다.
                GetDefensePlayer(CatchPlayerPosition).ForceNextAction(
                    DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL,
                                                                                           BallCatchTargetPosition,
                                                                                           CatchErrorTargetTime,
                                                                                           CatchTargetTime
                    );
            }
            if (CatchPlayerPosition != FumblePlayer) {
                if (Utility.IsInFielder(CatchPlayerPosition)) {

                    // When the new catcher is an IsInFielder position, the fumbler's detail state
                    // is reset to NORMAL.
                    GetDefensePlayer(FumblePlayer).m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), (int)E_PLAYER_TUNNEL_TYPE.NORMAL);

                    // If the new catcher had been racing to cover a base, the pitcher takes over
                    // that base by copying the catcher's ActionBase. If the fumbler is the
                    // pitcher, he takes over after the fumble delay and is given no follow action.
                    // Otherwise he takes over at once, and the fumbler follows the ball.
                    if (GetDefensePlayer(CatchPlayerPosition).CurAction == DEFENSE_ACTION.eDR_BASE_FAST_COVER) {
                        if (FumblePlayer != E_PLAYER_POSITION.ePP_P) {
                            GetDefensePlayer(E_PLAYER_POSITION.ePP_P).MyBase = GetDefensePlayer(CatchPlayerPosition).ActionBase;
                            GetDefensePlayer(E_PLAYER_POSITION.ePP_P).ActionBase = GetDefensePlayer(CatchPlayerPosition).ActionBase;
                            GetDefensePlayer(E_PLAYER_POSITION.ePP_P).SetAction(DEFENSE_ACTION.eDR_BASE_FAST_COVER, Vector3.zero);
                            GetDefensePlayer(FumblePlayer).ForceNextAction(DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW, BallCatchTargetPosition, CatchErrorTargetTime + DefenseConst_No_TBL.Fumble_Delay, CatchTargetTime);
                        }
                        else {
                            GetDefensePlayer(E_PLAYER_POSITION.ePP_P).MyBase = GetDefensePlayer(CatchPlayerPosition).ActionBase;
                            GetDefensePlayer(E_PLAYER_POSITION.ePP_P).ActionBase = GetDefensePlayer(CatchPlayerPosition).ActionBase;
                            GetDefensePlayer(E_PLAYER_POSITION.ePP_P).ForceNextAction(DEFENSE_ACTION.eDR_BASE_FAST_COVER, Vector3.zero, CatchErrorTargetTime + DefenseConst_No_TBL.Fumble_Delay);
                        }
                    }
                    else {
                        GetDefensePlayer(FumblePlayer).ForceNextAction(DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW, BallCatchTargetPosition, CatchErrorTargetTime + DefenseConst_No_TBL.Fumble_Delay, CatchTargetTime);
                    }
                }
                else {
                    // When the new catcher is not an IsInFielder position, the fumbler stays alert
                    // and is sent to relay position after the fumble delay.
                    GetDefensePlayer(FumblePlayer).m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), (int)E_PLAYER_TUNNEL_TYPE.ALERT);
                    GetDefensePlayer(FumblePlayer).MyBase = DEFENSE_ACTION_BASE.Relay;
                    GetDefensePlayer(FumblePlayer).ActionBase = DEFENSE_ACTION_BASE.Relay;
                    GetDefensePlayer(FumblePlayer).ForceNextAction(DEFENSE_ACTION.eDR_RELAY, BallCatchTargetPosition, CatchErrorTargetTime + DefenseConst_No_TBL.Fumble_Delay, CatchTargetTime);
                }
            }

            // Every outfielder except the catcher queues a follow action toward the catch point at
            // the catch time.
            float catchTime = CatchTargetTime;
            Vector3 endPos = BallCatchTargetPosition;
            if (CatchPlayerPosition != E_PLAYER_POSITION.ePP_LF) {
                GetDefensePlayer(E_PLAYER_POSITION.ePP_LF).PushNextAction(DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW, endPos, catchTime);
            }

            if (CatchPlayerPosition != E_PLAYER_POSITION.ePP_CF) {
                GetDefensePlayer(E_PLAYER_POSITION.ePP_CF).PushNextAction(DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW, endPos, catchTime);
            }

            if (CatchPlayerPosition != E_PLAYER_POSITION.ePP_RF) {
                GetDefensePlayer(E_PLAYER_POSITION.ePP_RF).PushNextAction(DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW, endPos, catchTime);
            }

            // Records the final catcher in m_CatchPlayer_ForJudge.
            m_CatchPlayer_ForJudge = CatchPlayerPosition;
        }
        else if (Utility.IsInFielder(FumblePlayer) == false) {                                                                      // 실수한 선수가 투수나 포수일 때
            if (CatchPlayerPosition == FumblePlayer) {
                GetDefensePlayer(CatchPlayerPosition).ForceNextAction(
                    DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL,
                                                                              BallCatchTargetPosition,
                                                                              CatchErrorTargetTime + DefenseConst_No_TBL.Fumble_Delay,
                                                                              CatchTargetTime
                    );
            }
            else {
                GetDefensePlayer(CatchPlayerPosition).SetAction(
                DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL,
                                                                             BallCatchTargetPosition,
                                                                             CatchTargetTime
                );
            }
            Vector3 tempPos = BallCatchTargetPosition;
            tempPos.y = 0.0f;
            // Distance from the position returned for base index 2 decides the hit type: beyond
            // Long_Hit_Dist it is a long outfield hit, otherwise a short one.
            float distance = Vector3.Distance(Utility.GetBasePos(2), tempPos);
            
            if (distance > DefenseConst_No_TBL.Long_Hit_Dist) {
                HitBallCatchType = HITBALL_CATCH_TYPE.OutfieldHit_Long;
            }
            else {
                HitBallCatchType = HITBALL_CATCH_TYPE.OutfieldHit_Short;
            }

            // Earlier dive failures are cleared before the scenario is rebuilt.
            DivingCatch_Fail_Dictionary.Clear();
            Setting_AfterCatchPlayerSelect(true);
        }
    }

    // 땅볼 또는 야수 플라이볼에서 수비수가 실책했을 때 새로운 볼 궤적과 시나리오 계산
    // ErrorPlayer : 실수한 사람
    // fErrorTime : 실수한 시간
    public void MakeDefenseSenario_FumbleBall(E_PLAYER_POSITION ErrorPlayer, BallPhysics Ball, float fErrorTime) {
        // Reads CatchErrorTargetTime, which it does not set itself, so it must already hold the
        // error time.
        FumblePlay = true;
        FumblePlayer = ErrorPlayer;
        E_PLAYER_POSITION errorPlayer = ErrorPlayer;
        CreateFumbleBall();
        // The fumbler's own recovery time, starting after Fumble_Delay, is the time every backup
        // must beat.
        float billBackupCatchTime = CheckBackupTime(Ball, errorPlayer, CatchErrorTargetTime + DefenseConst_No_TBL.Fumble_Delay, GetDefensePlayer(errorPlayer).TargetPosition);
        if (GameUtil.IsInFielder(errorPlayer)) {
            CatchPlayerPosition = errorPlayer;
            CatchTargetTime = billBackupCatchTime;

            // Iterates the enum values from ePP_P to ePP_RF, skipping the catcher and the fumbler.
            for (E_PLAYER_POSITION playerPos = E_PLAYER_POSITION.ePP_P; playerPos <= E_PLAYER_POSITION.ePP_RF; ++playerPos) {
                if (playerPos == E_PLAYER_POSITION.ePP_C)
                    continue;
                if (playerPos == errorPlayer)
                    continue;

                DefenseAI lookPlayer = GetDefensePlayer(playerPos);
                // Estimates where each defender could be at the error time: the distance he could
                // run by then toward his target, capped at the full distance to the target. If
                // target and origin coincide, Vector3.Normalize yields zero and the origin is
                // used.
                float maxReachDist = lookPlayer.Calc_ReachDist_WithAccelerate(fErrorTime);                // 걸릴 수 있는 반경
                float maxDist = Vector3.Distance(lookPlayer.TargetPosition, lookPlayer.OrigPosition);
                if (maxReachDist > maxDist) {
                    maxReachDist = maxDist;
                }
                Vector3 dir = lookPlayer.TargetPosition - lookPlayer.OrigPosition;

                Vector3 pos = Vector3.Normalize(dir) * maxReachDist + lookPlayer.OrigPosition;

                float reachTime = CheckBackupTime(Ball, playerPos, fErrorTime, pos);

                if (reachTime >= CatchTargetTime) {
                    continue;
                }
                // 실책한 선수보다 충분히 빨라야 교체
                if (CatchPlayerPosition == errorPlayer) {
                    if (reachTime + DefenseConst_No_TBL.Fumble_Orig_Catch_Time_Diff >= CatchTargetTime) {
                        continue;
                    }
                }

                CatchPlayerPosition = playerPos;
                CatchTargetTime = reachTime;
            }

            SettingAfterFumbleBall();
        }
        else {
            CatchPlayerPosition = errorPlayer;
            CatchTargetTime = billBackupCatchTime;

            // When the fumbler is not an IsInFielder position, only LF to RF are tried as backups,
            // measured from time zero at their current positions.
            for (E_PLAYER_POSITION playerPos = E_PLAYER_POSITION.ePP_LF; playerPos <= E_PLAYER_POSITION.ePP_RF; ++playerPos) {
                if (playerPos == errorPlayer)
                    continue;

                float reachTime = CheckBackupTime(Ball, playerPos, 0, GetDefensePlayer(playerPos).Position);

                if (reachTime >= CatchTargetTime) {
                    continue;
                }

                CatchPlayerPosition = playerPos;
                CatchTargetTime = reachTime;
            }

            SettingAfterFumbleBall();
        }
    }
}
