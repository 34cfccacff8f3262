/*
 * Helpers for the defense AI. They estimate when a throw or a pitcher's hold throw reaches a base,
 * and find the earliest time a backup fielder can meet the ball along its bounce and roll path.
 * They also send a fielder to cover a base, judge throwing errors, run the base-tag steps, spawn
 * fumble and muff balls, and check fence jump catches. Shared manager state ties them together:
 * CheckFenseJumpCatch writes CatchTargetTime and CatchPlayerPosition, which GetExpectedThrowTime
 * and Setting_RunTo_Base read. Setup_BaseTag with Base_Tag_Action_Start calls UpdateBaseTag, which
 * calls Setup_BaseTag again with Wait, Tag or Cancel as time passes. Network games mirror tag and
 * base-run setups through matchProtocol.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class DefenseAIManager {

    /// <summary>
    /// Returns the time on the CatchTargetTime clock at which a throw from the current catching
    /// fielder would arrive at base nBase. That is the catch time plus the flight time
    /// Match.Utility computes from the ball position, the base position and the fielder's
    /// fThrowSpeed. -1 means no catcher, no player object or no ball physics, so callers must test
    /// for a negative result.
    /// </summary>
    public float GetExpectedThrowTime(int nBase, bool bThrow = false) {
        if (CatchPlayerPosition == E_PLAYER_POSITION.ePP_NONE) {
            return -1f;
        }

        DefenseAI player = GetDefensePlayer(CatchPlayerPosition);
        if (player == null || player.m_Player == null) {
            return -1f;
        }

        if (ballMgr == null || ballMgr.ballPhysics == null) {
            return -1f;
        }

        // With bThrow the ball's present position is the throw origin; otherwise the physics
        // prediction at CatchTargetTime is used, where the fielder is expected to hold it.
        Vector3 v3BallPos = bThrow? ballMgr.GetBallPos() : ballMgr.ballPhysics.GetPosition(CatchTargetTime);
        float fTime = CatchTargetTime;

        // Example: CatchTargetTime 2.0 and a computed flight of 1.2 gives 3.2.
        fTime += Match.Utility.GetExpectedThrowTime(v3BallPos, Match.Utility.GetBasePos(nBase), player.fThrowSpeed);

        return fTime;
    }

    /// <summary>
    /// Estimates the pitcher's (ePP_P) throw to base nBase from his foot position flattened to y =
    /// 0, including Pitcher_Hold_Motion_Time. Unlike GetExpectedThrowTime, no catch time is added,
    /// and -1 means there is no pitcher.
    /// </summary>
    public float GetExpectedHoldTime(int nBase) {
        DefenseAI player = GetDefensePlayer(E_PLAYER_POSITION.ePP_P);
        if (player == null || player.m_Player == null) {
            return -1f;
        }

        float fTime;

        // THROW_EXPECT_NEW_VERSION picks between GetExpectedThrowTimeNew, which gets an extra true
        // argument, and the older GetExpectedThrowTime. Both get the same start, base, speed and
        // motion time.
        if (DefenseConst_No_TBL.THROW_EXPECT_NEW_VERSION) {
            fTime = Match.Utility.GetExpectedThrowTimeNew(player.m_Player.GetFootStepPos_YZero(), 
            Match.Utility.GetBasePos(nBase), player.fThrowSpeed, DefenseConst_No_TBL.Pitcher_Hold_Motion_Time, true);
        } else { 
        // 마운드위라고 가정
        fTime = Match.Utility.GetExpectedThrowTime(player.m_Player.GetFootStepPos_YZero(), 
        Match.Utility.GetBasePos(nBase), player.fThrowSpeed, DefenseConst_No_TBL.Pitcher_Hold_Motion_Time);

        }

        return fTime;
    }
    /// <summary>
    /// 공의 타점 드가리가 가능한 시점으로부터 최대 dalay 초까지의 시간 중, 공을 잡을 수 있는 가장 빠른 시점을 리턴함
    /// </summary>
    public float CheckBackupTime(BallPhysics Ball, E_PLAYER_POSITION pos, float fDelay, Vector3 vPlayerPos) {
        // Scans the ball's bounce spans first, then its roll spans, each sampled at ten evenly
        // spaced ground points. The first point the player can run to from vPlayerPos, with
        // acceleration, before the ball gets there less fDelay is refined by BackupDetailTime or
        // BackupDetailTimeRoll, and that result is returned. If nothing qualifies, it returns the
        // run time to the ball's final position plus fDelay. A missing player returns fDelay
        // unchanged.
        DefenseAI player = GetDefensePlayer(pos);
        if (player == null) {
            return fDelay;
        }

        // The three lists are parallel: entry i holds a bounce item plus the front and back
        // positions of the span to sample on it.
        List<BallBounceItem> listBallBounceItem = new List<BallBounceItem>();
        List<Vector3> listFrontBackBaseCatcableRangePsotion = new List<Vector3>();
        List<Vector3> listBackFrontBaseCatcableRangePsotion = new List<Vector3>();
        // Bounce index 0 is never sampled here. Null items and items whose start height is NaN are
        // skipped.
        for (int count = 1; count < PhysicsUtil.cfBallImpactCount; count++) {
            BallBounceItem targetBallBounceItem = Ball.GetBallBounceItem(count);
            if (targetBallBounceItem == null || float.IsNaN(targetBallBounceItem.m_v3StartPos.y)) {
                continue;
            }
            float fTargetCatchableStartTime;
            float fTargetCatchableEndTime;
            float fTargetBallBounceItemTextureVersion_TargetCatchableStartTime;
            float fTargetBallBounceItemTextureVersion_TargetCatchableEndTime;
            // 2.3f is passed as is; GetCatchableRange gives two time windows, and a false result
            // drops the bounce.
            if (!targetBallBounceItem.GetCatchableRange(2.3f, out fTargetCatchableStartTime,
                out fTargetCatchableEndTime, out fTargetBallBounceItemTextureVersion_TargetCatchableStartTime, out fTargetBallBounceItemTextureVersion_TargetCatchableEndTime)) {
                continue;
            }
            // First pair for this bounce: positions at the start and end of the first window.
            listFrontBackBaseCatcableRangePsotion.Add(targetBallBounceItem.CalcPosition(fTargetCatchableStartTime));
            listBackFrontBaseCatcableRangePsotion.Add(targetBallBounceItem.CalcPosition(fTargetCatchableEndTime));
            listBallBounceItem.Add(targetBallBounceItem);
            // Second pair: the front is the midpoint of the second window and the back its end, so
            // only the later half is sampled. Example: a window of 1.0 to 2.0 is sampled from 1.5
            // toward 2.0.
            listFrontBackBaseCatcableRangePsotion.Add(targetBallBounceItem.CalcPosition
                ((fTargetBallBounceItemTextureVersion_TargetCatchableStartTime + fTargetBallBounceItemTextureVersion_TargetCatchableEndTime) / 2));
            listBackFrontBaseCatcableRangePsotion.Add(targetBallBounceItem.CalcPosition
                (fTargetBallBounceItemTextureVersion_TargetCatchableEndTime));
            listBallBounceItem.Add(targetBallBounceItem);
        }
        // Samples are stored in pairs per bounce (full range, then the texture range) and are
        // tried in order from index 0.
        for (int forIndex = 0; forIndex < listBallBounceItem.Count; forIndex++) {
            if (listBallBounceItem[forIndex] == null) {
                continue;
            }
            Vector3 v3FronPosYZero;
            v3FronPosYZero = new Vector3(listFrontBackBaseCatcableRangePsotion[forIndex].x, 0f,
                listFrontBackBaseCatcableRangePsotion[forIndex].z);
            Vector3 v3BackPosYZero;
            v3BackPosYZero = new Vector3(listBackFrontBaseCatcableRangePsotion[forIndex].x, 0f,
                listBackFrontBaseCatcableRangePsotion[forIndex].z);
            // The ground step is one tenth of the flattened span. v3DetailPerOneTenth keeps the
            // height difference and becomes the refinement span for BackupDetailTime.
            Vector3 v3DistnacePerOneTenth = (v3BackPosYZero - v3FronPosYZero) / 10;
            Vector3 v3DetailPerOneTenth = (listBackFrontBaseCatcableRangePsotion[forIndex] - listFrontBackBaseCatcableRangePsotion[forIndex]) / 10;
            if (player.IsInFielder && Vector3.Distance(Vector3.zero, v3FronPosYZero) > AIDefenseConstTBL.GetData(AIDefenseConstantsType.Infielder_Distance_Limit)) {
                continue;
            }
            for (int doIndex = 0; doIndex < 10; doIndex++) {
                // Only the very first sample of the first span is skipped.
                if (forIndex == 0 && doIndex == 0)
                {
                    continue;
                }
                // doIndex stops at 9, so the back point itself (ten tenths) is never tried.
                Vector3 v3PerOneTenthPosYZero = v3FronPosYZero + v3DistnacePerOneTenth * doIndex;
                Vector3 v3Vector = listBallBounceItem[forIndex].GetStartPos();
                v3Vector.y = 0;
                float fDistance = Vector3.Distance(v3Vector, v3PerOneTenthPosYZero);
                // GetZPosTime gives the time within the segment to cover that ground distance;
                // adding the segment's start time puts it on the ball's overall clock.
                float fReachTime = listBallBounceItem[forIndex].GetZPosTime(fDistance) + listBallBounceItem[forIndex].GetStartTime();
                if (player.IsInFielder && Vector3.Distance(Vector3.zero, v3PerOneTenthPosYZero) > AIDefenseConstTBL.GetData(AIDefenseConstantsType.Infielder_Distance_Limit)) {
                    continue;
                }
                // Samples earlier than Min_Normal_Catch_Time, or earlier than the delay, are
                // rejected.
                if (fReachTime < DefenseConst_No_TBL.Min_Normal_Catch_Time) {
                    continue;
                }
                if (fReachTime - fDelay < 0) {
                    continue;
                }
                float fDistancePlayerToPosition = Vector3.Distance(vPlayerPos, v3PerOneTenthPosYZero);
                float fExpectedRunTime = player.Calc_ReachTime_WithAccelerate(fDistancePlayerToPosition);
                // The player must arrive strictly before the ball's time less the delay. Example:
                // ball at 3.0, delay 1.0, run 1.6 is under 2.0, so this sample is accepted.
                if (fExpectedRunTime < fReachTime - fDelay && fDelay < fReachTime) {
                    float fTarget;
                    // The refined time is returned at once, so later spans are not examined.
                    BackupDetailTime(player, vPlayerPos, listBallBounceItem[forIndex], v3PerOneTenthPosYZero, v3DetailPerOneTenth, fReachTime, fDelay, out fTarget);
                    return fTarget;
                }
            }
        }
        // The two position lists are cleared and refilled with the start and end of each used roll
        // item.
        listFrontBackBaseCatcableRangePsotion.Clear();
        listBackFrontBaseCatcableRangePsotion.Clear();
        for (int count = 0; count < PhysicsUtil.cfBallRollCount; count++) {
            BallRollItem targetBallRollItem = Ball.GetBallRollItem(count);
            if (targetBallRollItem == null || !targetBallRollItem.GetUseItem()) {
                continue;
            }
            float fTargetBallRollItemStartTime = targetBallRollItem.GetStartTime();
            float fTargetBallRollItemEndTime = targetBallRollItem.GetEndTime();
            Vector3 v3FronPos = targetBallRollItem.GetStartPos();
            listFrontBackBaseCatcableRangePsotion.Add(v3FronPos);
            // CalcPosition takes time relative to the item's start, so end minus start gives the
            // position where the roll ends.
            Vector3 v3BackPos = targetBallRollItem.CalcPosition(fTargetBallRollItemEndTime - fTargetBallRollItemStartTime);
            listBackFrontBaseCatcableRangePsotion.Add(v3BackPos);
        }
        for (int count = 0; count < listFrontBackBaseCatcableRangePsotion.Count; count++) {
            Vector3 v3FronPosYZero = new Vector3(listFrontBackBaseCatcableRangePsotion[count].x,
                0f, listFrontBackBaseCatcableRangePsotion[count].z);
            Vector3 v3BackPosYZero = new Vector3(listBackFrontBaseCatcableRangePsotion[count].x,
                0f, listBackFrontBaseCatcableRangePsotion[count].z);
            Vector3 v3DistancePerOneTenth = (v3BackPosYZero - v3FronPosYZero) / 10;
            for (int doIndex = 0; doIndex < 10; doIndex++) {
                Vector3 v3PerOneTenthPosYZero = v3FronPosYZero + v3DistancePerOneTenth * doIndex;
                // Unlike the bounce loop, the roll start position is not flattened before
                // measuring the distance.
                float fDistance = Vector3.Distance(Ball.GetBallRollItem(count).GetStartPos(), v3PerOneTenthPosYZero);
                float fReachTime = Ball.GetBallRollItem(count).CalcZPosTime(fDistance) + Ball.GetBallRollItem(count).GetStartTime();
                if (fReachTime < DefenseConst_No_TBL.Min_Normal_Catch_Time) {
                    continue;
                }
                float fDistancePlayerToPosition = Vector3.Distance(vPlayerPos, v3PerOneTenthPosYZero);
                if (fReachTime - fDelay < 0) {
                    continue;
                }
                // Same acceptance rule as the bounce phase, but the roll phase has no infielder
                // distance limit.
                if (player.Calc_ReachTime_WithAccelerate(fDistancePlayerToPosition) < fReachTime - fDelay) {
                    float fZeroTenthDegreeDetailtime = 0;
                    // The horizontal one-tenth step is passed as the refinement span.
                    BackupDetailTimeRoll(player, vPlayerPos, Ball.GetBallRollItem(count), v3PerOneTenthPosYZero, v3DistancePerOneTenth, fReachTime, fDelay, out fZeroTenthDegreeDetailtime);
                    return fZeroTenthDegreeDetailtime;
                }
            }
        }

        // Fallback uses the ball's position at GetLiveTime; this result is run time plus delay,
        // not a ball arrival time as in the other returns.
        float fDistanceRet = Vector3.Distance(Ball.GetPosition(Ball.GetLiveTime()), vPlayerPos);
        return player.Calc_ReachTime_WithAccelerate(fDistanceRet) + fDelay;
    }
    /// <summary>
    /// Refines a coarse hit at vPos with ball time fTime. If the average speed needed to reach vPos
    /// from DelayPos by fTime is at least 90% of DefenseRunSpeed, fTime is kept. Otherwise it walks
    /// from the previous coarse sample (vPos - vDiff) toward vPos and returns the ball time at the
    /// first edge point that passes the same reach test; fTime is the default.
    /// </summary>
    private void BackupDetailTime(DefenseAI player, Vector3 DelayPos, BallBounceItem Ball, Vector3 vPos, Vector3 vDiff, float fTime, float fDelay, out float fDetailTime) {
        Vector3 v3DelayPosYZero = DelayPos;
        v3DelayPosYZero.y = 0;
        if ((Vector3.Distance(vPos, v3DelayPosYZero) / fTime) >= player.DefenseRunSpeed * 0.9f) {
            fDetailTime = fTime;
            return;
        }
        // The edge count is about ten per unit of span length. Example: a length of 1.25 gives
        // (int)125 / 10 = 12 steps of about 0.104 each.
        int edgeCount = (int)(Vector3.Distance(Vector3.zero, vDiff) * 100) / 10;
        Vector3 v3OneEdgeDiff = vDiff / edgeCount;
        fDetailTime = fTime;
        for (int count = 0; count < edgeCount; count++) {
            Vector3 v3EdgePos = (vPos - vDiff) + v3OneEdgeDiff * count;
            Vector3 v3PosYZero = Ball.GetStartPos();
            v3PosYZero.y = 0;
            float fDistance = Vector3.Distance(v3PosYZero, v3EdgePos);
            float fReachTime = Ball.GetZPosTime(fDistance) + Ball.GetStartTime();
            // Edge points the ball reaches within 0.05 s of the segment's start are ignored.
            if(fReachTime < Ball.GetStartTime() + 0.05f) {
                continue;
            }
            if (fReachTime - fDelay < 0) {
                continue;
            }
            float fDistancePlayerToPosition = Vector3.Distance(v3DelayPosYZero, v3EdgePos);
            if (player.Calc_ReachTime_WithAccelerate(fDistancePlayerToPosition) < fReachTime - fDelay) {
                fDetailTime = fReachTime;
                return;
            }
        }
    }
    /// <summary>
    /// Roll counterpart of BackupDetailTime with the same speed shortcut, stepping and reach test.
    /// The delay and start-time filters come in the other order, which gives the same result
    /// because both simply skip the point.
    /// </summary>
    private void BackupDetailTimeRoll(DefenseAI player, Vector3 DelayPos, BallRollItem Ball, Vector3 vPos, Vector3 vDiff, float fTime, float fDelay, out float fDetailTime) {
        Vector3 v3DelayPosYZero = DelayPos;
        v3DelayPosYZero.y = 0;
        if ((Vector3.Distance(vPos, v3DelayPosYZero) / fTime) >= player.DefenseRunSpeed * 0.9f) {
            fDetailTime = fTime;
            return;
        }
        int edgeCount = (int)(Vector3.Distance(Vector3.zero, vDiff) * 100) / 10;
        Vector3 v3OneEdgeDiff = vDiff / edgeCount;
        fDetailTime = fTime;
        for (int count = 0; count < edgeCount; count++) {
            Vector3 v3EdgePos = (vPos - vDiff) + v3OneEdgeDiff * count;
            float fDistance = Vector3.Distance(Ball.GetStartPos(), v3EdgePos);
            float fReachTime = Ball.CalcZPosTime(fDistance) + Ball.GetStartTime();
            if (fReachTime - fDelay < 0) {
                continue;
            }
            if(fReachTime < Ball.GetStartTime() + 0.05f) {
                continue;
            }
            float fDistancePlayerToPosition = Vector3.Distance(v3DelayPosYZero, v3EdgePos);
            if (player.Calc_ReachTime_WithAccelerate(fDistancePlayerToPosition) < fReachTime - fDelay) {
                fDetailTime = fReachTime;
                return;
            }
        }
    }
    /// <summary>
    /// 뛰어서 잡기가 가능한 시점인지 판정 (현재 주자 경기상황으로 판정)
    /// </summary>
    private bool IsEnableTryDivingFlyCatch() {
        // In the bottom half this is away minus home, otherwise home minus away. Under the usual
        // rule that the home side bats in the bottom, this is the fielding side's lead.
        int scoreDifferent = gameMgr.gameInfo.inningType == Match.InningType.Bottom ?
            gameMgr.gameInfo.awayScore - gameMgr.gameInfo.homeScore :
            gameMgr.gameInfo.homeScore - gameMgr.gameInfo.awayScore;
        // With no runners on base, the dive is always allowed.
        int baseRunnerCount = playerMgr.runnerMgr.GetBaseRunnerCount();
        if (baseRunnerCount == 0) {
            return true;
        }
        // 기사 경기 상황에 따라 달라질 수 있음

        if (0 <= scoreDifferent && scoreDifferent < baseRunnerCount) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Sends Player running to TargetBase with an arrival time of CurTime + straight distance /
    /// DefenseRunSpeed + delay. Example: 9 units at speed 6 with a 0.5 delay gives CurTime + 2.0.
    /// The delay is the time left in a catch motion plus Base_Self_Cover_Delay, reset to 0 for a
    /// player in the delayed-catch wait. In network games the same arguments are sent so the remote
    /// side matches. If the runner ahead is out or has scored, nothing is set up.
    /// </summary>
    private void Setting_RunTo_Base(DefenseAI Player, DEFENSE_ACTION_BASE TargetBase) {
        Vector3 v3TargetBase = Match.Utility.GetBasePos((int)TargetBase);
        float fDelay = 0;
        // HitCatchDelayTime is an absolute time, so subtracting CurTime leaves the time still to
        // wait.
        if (Player.GetValueDelegate.Invoke(DefenseValueType.OnCatchMotion)) {
            fDelay = Player.HitCatchDelayTime - CurTime;
        }
        fDelay += DefenseConst_No_TBL.Base_Self_Cover_Delay;
        if (Player.CurAction == DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT)
        {
            fDelay = 0;
        }
        PlayerAIAttack runner = GetBaseAheadRunner(TargetBase);
        bool useTagAccelerate = true;
        // The last argument to Setup_Defender_RunTo_Base is true only when a live runner ahead is
        // not in the base-catch-out state; it is false otherwise and when there is no runner.
        if (runner != null && !runner.isOut && !runner.isScore)
        {
            if (runner.isBaseCatchOutState == false)
            {
                useTagAccelerate = false;
            }
            if (useTagAccelerate) {
                BaseReachTargetTime = CurTime + Vector3.Distance(Player.Position, v3TargetBase) / Player.DefenseRunSpeed + fDelay;
                Setup_Defender_RunTo_Base(CatchPlayerPosition, Player.Position, TargetBase, BaseReachTargetTime, fDelay, E_PLAYER_POSITION.ePP_NONE, false);
                if (gameMgr.isNetworkGame) {
                    Match.Instance.matchProtocol.OnSend_N_MATCH_DEFENDER_RUN_TO_BASE(CatchPlayerPosition, Player.Position, TargetBase, BaseReachTargetTime, fDelay, E_PLAYER_POSITION.ePP_NONE, false);
                }
            }
            else {
                BaseReachTargetTime = CurTime + Vector3.Distance(Player.Position, v3TargetBase) / Player.DefenseRunSpeed + fDelay;
                Setup_Defender_RunTo_Base(CatchPlayerPosition, Player.Position, TargetBase, BaseReachTargetTime, fDelay, E_PLAYER_POSITION.ePP_NONE, true);
                if (gameMgr.isNetworkGame) {
                    Match.Instance.matchProtocol.OnSend_N_MATCH_DEFENDER_RUN_TO_BASE(CatchPlayerPosition, Player.Position, TargetBase, BaseReachTargetTime, fDelay, E_PLAYER_POSITION.ePP_NONE, true);
                }
            }
        }
        if (runner == null) {
            BaseReachTargetTime = CurTime + Vector3.Distance(Player.Position, v3TargetBase) / Player.DefenseRunSpeed + fDelay;
            Setup_Defender_RunTo_Base(CatchPlayerPosition, Player.Position, TargetBase, BaseReachTargetTime, fDelay, E_PLAYER_POSITION.ePP_NONE, false);
            if (gameMgr.isNetworkGame) {
                Match.Instance.matchProtocol.OnSend_N_MATCH_DEFENDER_RUN_TO_BASE(CatchPlayerPosition, Player.Position, TargetBase, BaseReachTargetTime, fDelay, E_PLAYER_POSITION.ePP_NONE, false);
            }
        }
    }

    /// <summary>
    /// Adds one error to the fielder stored in ErrorJudgeThrowPlayer, with no further test.
    /// </summary>
    public void Jugde_ThrowPlayerError() {
        DefenseAI defense = GetDefensePlayer(ErrorJudgeThrowPlayer);
        if (defense != null) {
            defense.AddCurrentTurnErrorCount();
        }
    }

    /// <summary>
    /// Judges the stored throw only when a thrower and a target runner are recorded and CatchPlayer
    /// is acting at ErrorJudgeBase. It counts as an error if the given runner is the target and has
    /// reached a base or scored, or if the target's run state shows he is already at or past that
    /// base. On an error it charges the thrower and returns his position; otherwise it returns
    /// ePP_NONE.
    /// </summary>
    public E_PLAYER_POSITION Judge_ThrowPlayerError(DefenseAI CatchPlayer, PlayerAIAttack runner) {
        bool isError = false;
        if (ErrorJudgeThrowPlayer != E_PLAYER_POSITION.ePP_NONE && ThrowErrorJudgeTargetPlayer != null && ErrorJudgeBase == CatchPlayer.ActionBase) {
            if (runner != null && runner == ThrowErrorJudgeTargetPlayer) {
                if (runner.isBaseReach || runner.isScore) {
                    isError = true;
                }
            }
            switch (ErrorJudgeBase) {
                case DEFENSE_ACTION_BASE.Base1:
                    // At first base, any state other than running to first or standing in the
                    // batter box is an error, as is running to first with the base already
                    // reached.
                    if (ThrowErrorJudgeTargetPlayer.m_Player.runState != E_RUN_STATE.RunTo1B && ThrowErrorJudgeTargetPlayer.m_Player.runState != E_RUN_STATE.OnBatterBox) {
                        isError = true;
                    } else if (ThrowErrorJudgeTargetPlayer.m_Player.runState == E_RUN_STATE.RunTo1B && ThrowErrorJudgeTargetPlayer.isBaseReach) {
                        isError = true;
                    }
                    break;
                case DEFENSE_ACTION_BASE.Base2:
                    // At second, any listed state counts as being at or beyond second, as does
                    // running to second with the base reached.
                    if (ThrowErrorJudgeTargetPlayer.m_Player.runState == E_RUN_STATE.RunTo3B
                        || ThrowErrorJudgeTargetPlayer.m_Player.runState == E_RUN_STATE.RunToH
                        || ThrowErrorJudgeTargetPlayer.m_Player.runState == E_RUN_STATE.Return2B
                        || ThrowErrorJudgeTargetPlayer.m_Player.runState == E_RUN_STATE.Return3B
                        || ThrowErrorJudgeTargetPlayer.m_Player.runState == E_RUN_STATE.OnBase2B
                        || ThrowErrorJudgeTargetPlayer.m_Player.runState == E_RUN_STATE.OnBase3B
                        || ThrowErrorJudgeTargetPlayer.m_Player.runState == E_RUN_STATE.OnBaseH) {
                        isError = true;
                    } else if (ThrowErrorJudgeTargetPlayer.m_Player.runState == E_RUN_STATE.RunTo2B && ThrowErrorJudgeTargetPlayer.isBaseReach) {
                        isError = true;
                    }
                    break;
                case DEFENSE_ACTION_BASE.Base3:
                    // At third, the same pattern with the states for third and home.
                    if (ThrowErrorJudgeTargetPlayer.m_Player.runState == E_RUN_STATE.RunToH
                        || ThrowErrorJudgeTargetPlayer.m_Player.runState == E_RUN_STATE.Return3B
                        || ThrowErrorJudgeTargetPlayer.m_Player.runState == E_RUN_STATE.OnBase3B
                        || ThrowErrorJudgeTargetPlayer.m_Player.runState == E_RUN_STATE.OnBaseH) {
                        isError = true;
                    } else if (ThrowErrorJudgeTargetPlayer.m_Player.runState == E_RUN_STATE.RunTo3B && ThrowErrorJudgeTargetPlayer.isBaseReach) {
                        isError = true;
                    }
                    break;
                case DEFENSE_ACTION_BASE.BaseH:
                    // At home, the error stands once the runner is on home or has scored.
                    if (ThrowErrorJudgeTargetPlayer.m_Player.runState == E_RUN_STATE.OnBaseH || ThrowErrorJudgeTargetPlayer.isScore) {
                        isError = true;
                    }
                    break;
            }
        }
        E_PLAYER_POSITION retPlayer = E_PLAYER_POSITION.ePP_NONE;
        if (isError) {
            retPlayer = ErrorJudgeThrowPlayer;
            DefenseAI playerAI = GetDefensePlayer(retPlayer);
            if (playerAI != null) {
                playerAI.AddCurrentTurnErrorCount();
            }
        }
        return retPlayer;
    }
    /// <summary>
    /// Entry point for each tag step. Outside SIMULATION_TIME_BASE the ball is caught first if it
    /// has not been. Calls with an unknown player, Base_Tag_None or a base outside Base1 to BaseH
    /// are ignored. The tag message is sent before the local change, with no isNetworkGame check.
    /// </summary>
    public void Setup_BaseTag(E_PLAYER_POSITION tagPlayer, DEFENSE_ACTION_BASE tagBase, BASE_TAG_TYPE tagType) {
        if (!SIMULATION_TIME_BASE && !BallCatchDone) {
            CatchBall();
        }

        DefenseAI Player = GetDefensePlayer(tagPlayer);
        if (Player == null) {
            return;
        }
        if (tagType == BASE_TAG_TYPE.Base_Tag_None) {
            return;
        }
        if (tagBase < DEFENSE_ACTION_BASE.Base1 || tagBase > DEFENSE_ACTION_BASE.BaseH) {
            return;
        }
        Match.Instance.matchProtocol.OnSend_N_MATCH_TAG(tagPlayer, tagBase, tagType);

        switch (tagType) {
            case BASE_TAG_TYPE.Base_Tag_Action_Start:
                // float.MaxValue as the action time keeps the tag action from ending on a timer.
                // UpdateBaseTag then runs at once and may move on to the next step in the same
                // call.
                Player.SetAction(DEFENSE_ACTION.eDR_TAG, Vector3.zero, float.MaxValue, DEFENSE_ACTION.eDR_NONE);
                if (SIMULATION_TIME_BASE) {
                    Player.StartTime = CatchTargetTime;
                }
                UpdateBaseTag();
                break;
            case BASE_TAG_TYPE.Base_Tag_Wait:
                // StartTime restarts here so UpdateBaseTag measures the tag timing from the start
                // of the wait.
                Player.StartTime = CurTime;
                Player.m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), (int)Player.TagType);
                Player.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartBaseTagWait.ToString());
                Player.AddValueDelegate.Invoke(DefenseValueType.Catch, true);  // 이건없으면 에러
                break;
            case BASE_TAG_TYPE.Base_Tag:
                Player.AddValueDelegate.Invoke(DefenseValueType.Tag, true);  // 이건없으면 에러
                Player.m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), (int)Player.TagType);
                Player.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartBaseTag.ToString());
                // BaseCatchEndMotion is 1 only when playerMgr reports that the turn can end.
                int catchEndMothion = 0;
                if (playerMgr.IsEnableTurnEnd()) {
                    catchEndMothion = 1;
                }
                Player.m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.BaseCatchEndMotion.ToString(), catchEndMothion);
                Player.ResetValueDelegate();  // 이건없으면 에러
                // After the tag the fielder holds the delayed-catch wait for 0.5 s at
                // OrigPosition.
                Player.SetAction(DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT, Player.OrigPosition, .5f + CurTime, DEFENSE_ACTION.eDR_NONE);
                break;
            case BASE_TAG_TYPE.Base_Tag_Cancel:
                Player.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.ThrowReady.ToString());
                // The cancel wait ends at CurTime, so it expires at once.
                Player.SetAction(DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT, Player.OrigPosition, CurTime, DEFENSE_ACTION.eDR_NONE);
                break;
        }
    }

    // 자동 태그 판단을 수행.
    private void UpdateBaseTag() {
        if (!gameMgr.defenseTeam.isControl && !gameMgr.defenseTeam.isAI) {   // 수비팀이 AI랑 수비팀 컨트롤이 아니라면 불필요계산
            return;
        }
        // Work is done only while TagDoPlayer exists and is still in eDR_TAG.
        if (TagDoPlayer == null) {
            return;
        }
        if (TagDoPlayer.CurAction != DEFENSE_ACTION.eDR_TAG) {
            return;
        }
        // isChangedTarget starts true when there is no target; once the ball is caught, it also
        // becomes true when the target is no longer the runner bound for this base.
        bool isChangedTarget = false;
        if (TagTargetPlayer == null) {
            isChangedTarget = true;
        }

        // 타겟 nul 이면 태그 취소.
        if (TagDoPlayer.GetValueDelegate.Invoke(DefenseValueType.Catch)) {
            if (!isChangedTarget) {
                if (TagDoPlayer.ActionBase == DEFENSE_ACTION_BASE.BaseH) {
                    // At home the target stays valid while he is the runner heading to base 4 or
                    // has scored.
                    if (TagTargetPlayer != playerMgr.runnerMgr.GetRunnerByCurrentTargetBase(4) && !TagTargetPlayer.isScore) {
                        isChangedTarget = true;
                    }
                }
                else {
                    // At other bases the target's role must match the runner ahead of that base
                    // number.
                    if (TagTargetPlayer.m_Player.playerRole != playerMgr.runnerMgr.GetRunnerAheadToBase((int)TagDoPlayer.ActionBase)) {
                        isChangedTarget = true;
                    }
                }
            }
            // ReachTime of float.MaxValue means not yet scheduled. It becomes CurTime if the
            // runner has reached the base, or CurTime plus his remaining time unless he is
            // turning. It is then raised to at least StartTime + Default_Tag_Timing. Example:
            // StartTime 5.0, timing 0.3, remaining 0.1 at 5.0 gives 5.1, raised to 5.3.
            if (!isChangedTarget && TagDoPlayer.ReachTime == float.MaxValue && !TagDoPlayer.GetValueDelegate.Invoke(DefenseValueType.Tag)) {
                if (TagTargetPlayer.isBaseReach) {
                    TagDoPlayer.ReachTime = CurTime;
                }
                else if (TagTargetPlayer.GetActionStatus() != AttackStatus.turn) {
                    TagDoPlayer.ReachTime = TagTargetPlayer.RemainTime + CurTime;
                }
                if (TagDoPlayer.ReachTime < TagDoPlayer.StartTime + DefenseConst_No_TBL.Default_Tag_Timing) {
                    TagDoPlayer.ReachTime = TagDoPlayer.StartTime + DefenseConst_No_TBL.Default_Tag_Timing;
                }
            }

            // The tag fires once the runner is due within Default_Tag_Timing and that long has
            // passed since StartTime. This branch comes before the cancel branch, so a changed
            // target still gets tagged, only without the judge report.
            if (CurTime + DefenseConst_No_TBL.Default_Tag_Timing > TagDoPlayer.ReachTime && CurTime > TagDoPlayer.StartTime + DefenseConst_No_TBL.Default_Tag_Timing && !TagDoPlayer.GetValueDelegate.Invoke(DefenseValueType.Tag)) {
                if (!isChangedTarget && TagTargetPlayer != null)
                {
                    Debug.LogWarningFormat("[송구][실제]수비수 실제 공 태그 시간 : {0}, 투수 투구 시작시점 기준 : {1}", CurTime, GlobalTime);
                    gameMgr.OnJudgeReport(AI_REPORT.eAR_DEFENDER_BASE_TAG, TagTargetPlayer.m_Player, TagDoPlayer);
                }
                Setup_BaseTag(TagDoPlayer.m_Player.playerRole, TagDoPlayer.ActionBase, BASE_TAG_TYPE.Base_Tag);
                return;
            }
            else if (isChangedTarget) {
                Setup_BaseTag(TagDoPlayer.m_Player.playerRole, TagDoPlayer.ActionBase, BASE_TAG_TYPE.Base_Tag_Cancel);
                return;
            }
            else if (CurTime > TagDoPlayer.ReachTime && CurTime > TagDoPlayer.StartTime + DefenseConst_No_TBL.Default_Tag_Timing && !TagDoPlayer.GetValueDelegate.Invoke(DefenseValueType.Tag)) {
                if (!isChangedTarget && TagTargetPlayer != null) {
                    gameMgr.OnJudgeReport(AI_REPORT.eAR_DEFENDER_BASE_TAG, TagTargetPlayer.m_Player, TagDoPlayer);
                }
                Setup_BaseTag(TagDoPlayer.m_Player.playerRole, TagDoPlayer.ActionBase, BASE_TAG_TYPE.Base_Tag);
                return;
            }
        }
        else {
            // Before the catch, the fielder switches to the tag wait as soon as StartTime has
            // passed.
            if (CurTime >= TagDoPlayer.StartTime) {
                Setup_BaseTag(TagDoPlayer.m_Player.playerRole, TagDoPlayer.ActionBase, BASE_TAG_TYPE.Base_Tag_Wait);
                return;
            }
        }

        // Throw targets are re-evaluated at most once per Throw_Check_Tick, and only for an AI
        // team or one with automatic defensive throws.
        if (TagDoPlayer.m_ThrowCheckTick < CurTime) {
            TagDoPlayer.m_ThrowCheckTick = CurTime + DefenseConst_No_TBL.Throw_Check_Tick;
            if (gameMgr.defenseTeam.isAI || gameMgr.defenseTeam.autoDefThrow) {
                DEFENSE_ACTION_BASE FastLunch = CalcBestThrowTarget(CatchPlayerPosition);
                // If the best target is None or a base no further than the one being tagged, the
                // tag goes on; otherwise a throw scenario is built instead.
                if ((FastLunch >= DEFENSE_ACTION_BASE.None && FastLunch <= DEFENSE_ACTION_BASE.BaseH) && (FastLunch <= TagDoPlayer.ActionBase)) {
                    // 포수같이 아웃 조건에 맞아서 베이스로 왔을 때
                }
                else {
                    MakeDefenseSenario_ThrowBall();
                }
            }
        }
    }
    private void CreateFumbleBall() {
        // The fumble goes back opposite the hit direction, offset by errorLRDegeree, with force
        // cut by errorPower percent. Example: hitForce 40 and errorPower 25 give 30.
        float fTargetLHAngle = gameInfo.LRValue + 180f + gameInfo.errorLRDegeree;
        float fTargetForce = gameInfo.hitForce - gameInfo.hitForce * gameInfo.errorPower / 100;
        CreateAfterError_Ball(ballMgr.ballPhysics, CatchErrorTargetTime, gameInfo.errorLHDegeree, fTargetLHAngle, fTargetForce);
    }
    private void CreateMufBall() {
        // The muff uses fixed values of 30 and 30 with the reversed hit direction.
        CreateAfterError_Ball(ballMgr.ballPhysics, CatchErrorTargetTime, 30f, gameInfo.LRValue + 180f, 30f);
    }
    public void CreateErrorBall() {
        // FumblePlay wins when both flags are set; with neither, no ball is created.
        if (FumblePlay) {
            CreateFumbleBall();
        }
        else if (MufPlay) {
            CreateMufBall();
        }
    }
    public void SetPlay(bool bPlay) {
        Play = bPlay;
        // Every entry of m_DefensePlayerList is accessed directly, so each must be non-null.
        for (int index = 0; index < m_DefensePlayerList.Length; index++) {
            m_DefensePlayerList[index].SetPlay(bPlay);
        }
    }
    /** 잡을 수 있는 상황 확인. 외야수의 펜스점프가 있는지 체크 */
    public bool CheckFenseJumpCatch(BallPhysics Ball) {
        // In a network game where the attacking side is neither locally controlled nor AI, no
        // fence catch is evaluated; fouls are never evaluated.
        if (gameMgr.isNetworkGame && !gameMgr.attackTeam.isControl && !gameMgr.attackTeam.isAI) {
            return false;
        }
        if (gameInfo.isFoul) {
            return false;
        }

        bool bIsPossible = false;
        Vector3 v3FencePos = Vector3.zero;
        float fFencePassedTime = -1;

        BallBounceItem targetBounceItem = Ball.GetBallBounceItem(0);
        // The position GetFenceImpactDistance returns is replaced by the ball's predicted position
        // at the time it covers that ground distance, so its height is the ball's height at the
        // fence.
        float fDistance = PhysicsUtil.GetFenceImpactDistance(gameInfo.hitPos, gameInfo.LRValue, out v3FencePos);
        v3FencePos = Ball.GetPosition(Ball.GetZPosTime(fDistance));
        if (targetBounceItem.IsOverFence()) {
            // A catch is possible only for a height from FENCE_CATCH_HEIGHT_MIN to
            // FENCE_CATCH_GIVEUP. The passing time is the over-fence time or the fence impact
            // time.
            if (v3FencePos.y >= AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_HEIGHT_MIN)
                && v3FencePos.y <= AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_GIVEUP)) {
                bIsPossible = true;
                fFencePassedTime = targetBounceItem.GetOverFenceTime();
            }
        }
        else if (targetBounceItem.GetFenceCollision()) {
            if (v3FencePos.y >= AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_HEIGHT_MIN)
                && v3FencePos.y <= AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_GIVEUP)) {
                bIsPossible = true;
                fFencePassedTime = targetBounceItem.GetImpactTime();
            }
        }

        if (bIsPossible) {
            // List entries 6 to 8 are tried in order; a fail or give-up lets the next one be
            // tried, and the first success returns.
            for (int count = 6; count < 9; count++) {
                bool bFailed = false;
                bool bTry = false;
                Vector3 v3TargetPos = v3FencePos;
                v3TargetPos.y = 0;
                if (CheckReachPossible(m_DefensePlayerList[count], v3TargetPos, fFencePassedTime, 0f, true)) {
                    // Above FENCE_CATCH_TRY the fielder gives up; above FENCE_CATCH_HEIGHT_MAX he
                    // fails; otherwise a roll based on C_Defense decides.
                    if (v3FencePos.y > AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_TRY)) {
                        bTry = true;
                    }
                    else if (v3FencePos.y > AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_HEIGHT_MAX)) {
                        bFailed = true;
                    }
                    else {
                        // 펜스위 뛰기 시도 성공/실패 판단
                        float fSuccessRate = Match.Utility.CalcStatus(AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_SUCCESS_MAX), AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_SUCCESS_MIN), m_DefensePlayerList[count].m_Player.playerStatus.GetStatus(Match.PlayerStatusType.C_Defense));
                        // Random.Range with ints returns 0 to 99. Example: a rate of 70 fails on
                        // 71 to 99, 29 rolls in 100.
                        if(Random.Range(0,100) > fSuccessRate) {
                            bFailed = true;
                        }
                    }

                    if (bFailed) {
                        // Fail and give-up animations are set only for a homerun or GroundDouble
                        // result.
                        if (gameMgr.gameInfo.hitResult == Match.HitResult.Homerun || gameMgr.gameInfo.hitResult == Match.HitResult.GroundDouble) {
                            m_DefensePlayerList[count].SetAction(DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH_FAIL,
                            Vector3.zero, fFencePassedTime);
                        }
                    }
                    else if (bTry) {
                        if (gameMgr.gameInfo.hitResult == Match.HitResult.Homerun || gameMgr.gameInfo.hitResult == Match.HitResult.GroundDouble) {
                            m_DefensePlayerList[count].SetAction(DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH_GIVEUP,
                            Vector3.zero, fFencePassedTime);
                        }
                    }
                    else {
                        m_DefensePlayerList[count].SetAction(DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH,
                        Vector3.zero, fFencePassedTime);
                        CatchTargetTime = fFencePassedTime;
                        // The position enum is the list index plus one, so entry 6 maps to value
                        // 7.
                        CatchPlayerPosition = (E_PLAYER_POSITION)(count + 1);
                        return true;
                    }
                }
            }
        }
        return false;
    }

    public void SetPitcherThrowReachTime(float fTime) {
        // Stores the pitcher throw end time for the simulation.
        m_fSimul_PitcherThrowEndTime = fTime;
    }
    public void SetSimulThrowCheckTimer(bool bFlag) {
        // Turning the check timer on or off also resets its elapsed time to 0.
        m_bSimul_OnPitcherThrowCheckTimer = bFlag;
        m_fSimul_PitcherThrowCheckTimer = 0;
    }
}
