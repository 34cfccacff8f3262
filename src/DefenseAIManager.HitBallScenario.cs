using System.Collections.Generic;
using UnityEngine;
using Match;

// 수비 AI 매니저: the hit-ball scenario, the catch, and the throw-target choices.
public partial class DefenseAIManager
{
    // 타구 시뮬레이션 간격 (초)
    private const float HitBallSimulStep = 0.05f;
    // A fly an infielder catches still rising, or within this time of the hit, is a line drive.
    private const float LineDriveCatchTime = 1.0f;

    /// <summary>
    /// 타구 수비 시나리오: every fielder's earliest catch of the hit ball is simulated, in the air
    /// (a fly) or after the first bounce; the best fly catcher fields it, otherwise the ground
    /// catcher. A ball nobody reaches in play is chased by the fielder nearest to where it stops.
    /// The others then take their roles.
    /// </summary>
    public void MakeDefenseSenario_HitBall(bool bBuntDefense)
    {
        BallPhysics Ball = ballMgr.ballPhysics;
        if (Ball == null)
            return;

        // The plan is made before play starts (OnHit starts it), on the hit's own clock: the last
        // play stops and is cleared here.
        SetPlay(false);
        Reset();
        BuntDefense = bBuntDefense;
        Situation = DEFENSE_SITUATION.In_Play;
        CatchType = BALL_CATCH_TYPE.Hitball;

        // Over the fence, or over it after one bounce: nobody fields it.
        if (!gameInfo.isFoul && (gameInfo.hitResult == HitResult.Homerun || gameInfo.hitResult == HitResult.GroundDouble))
        {
            HitBallCatchType = HITBALL_CATCH_TYPE.HomeRun;
            DefenseAIUtility.SelectBaseCoverPlayer(Ball);
            return;
        }

        float landTime = Ball.GetImpactTime(0);
        float liveTime = Ball.GetLiveTime();
        float infieldLimit = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Infielder_Distance_Limit);

        for (E_PLAYER_POSITION pos = E_PLAYER_POSITION.ePP_P; pos <= E_PLAYER_POSITION.ePP_RF; ++pos)
        {
            DefenseAI player = GetDefensePlayer(pos);
            if (player == null || player.m_Player == null)
                continue;

            for (float t = HitBallSimulStep; t <= liveTime; t += HitBallSimulStep)
            {
                Vector3 ballPos = Ball.GetPosition(t);
                if (ballPos.y > DefenseConst_No_TBL.Max_Catch_Height)
                    continue;
                ballPos.y = 0.0f;

                bool isFly = t < landTime;
                // Infielders leave a ball on the ground beyond their area to the outfield.
                if (!isFly && player.IsInFielder && ballPos.magnitude > infieldLimit)
                    continue;
                if (!CheckReachPossible(player, ballPos, t, 0.0f, true))
                    continue;

                if (isFly)
                    FlyCatchDictionary[pos] = t;
                else
                    RunningBoundCatchDictionary[pos] = t;
                break;
            }
        }

        E_PLAYER_POSITION flyCatcher = CalcBestFlyCatcher(FlyCatchDictionary, Ball);
        // A foul a fielder catches on the fly is a foul fly out (GameManager plays a foul's catch
        // only then).
        if (gameInfo.isFoul && gameInfo.hitResult == HitResult.Foul && flyCatcher != E_PLAYER_POSITION.ePP_NONE)
            gameInfo.hitResult = HitResult.FlyOut;
        if (flyCatcher != E_PLAYER_POSITION.ePP_NONE)
        {
            CatchPlayerPosition = flyCatcher;
            CatchTargetTime = FlyCatchDictionary[flyCatcher];
            GetDefensePlayer(flyCatcher).SetAction(DEFENSE_ACTION.eDR_CATCH_FLY_BALL, BallCatchTargetPosition, CatchTargetTime, DEFENSE_ACTION.eDR_NONE);
        }
        else if (RunningBoundCatchDictionary.Count > 0)
        {
            CalcBestGroundCatcher(Ball);
        }

        if (CatchPlayerPosition == E_PLAYER_POSITION.ePP_NONE)
        {
            // 아무도 못 잡는 공: the outfielder who gets first to where the ball stops.
            Vector3 restPos = Ball.GetPosition(liveTime);
            restPos.y = 0.0f;
            float bestTime = float.MaxValue;
            for (E_PLAYER_POSITION pos = E_PLAYER_POSITION.ePP_LF; pos <= E_PLAYER_POSITION.ePP_RF; ++pos)
            {
                DefenseAI player = GetDefensePlayer(pos);
                if (player == null)
                    continue;
                float reachTime = player.Calc_ReachTime_WithAccelerate(Vector3.Distance(player.Position, restPos)) - player.StartTime;
                if (reachTime < bestTime)
                {
                    bestTime = reachTime;
                    CatchPlayerPosition = pos;
                }
            }
            if (CatchPlayerPosition == E_PLAYER_POSITION.ePP_NONE)
                return;
            CatchTargetTime = Mathf.Max(liveTime, bestTime);
            GetDefensePlayer(CatchPlayerPosition).SetAction(DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL, restPos, CatchTargetTime, DEFENSE_ACTION.eDR_NONE);
        }

        HitBallCatchType = CalcHitBallCatchType(flyCatcher != E_PLAYER_POSITION.ePP_NONE);

        // 인필드 플라이: an easy infield fly with first and second taken and fewer than two outs.
        PlayerAIAttack runner1B = playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_1B);
        PlayerAIAttack runner2B = playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_2B);
        IsInfieldFly = !gameInfo.isFoul && !bBuntDefense && gameInfo.outCount < 2 && runner1B != null && runner2B != null
            && HitBallCatchType == HITBALL_CATCH_TYPE.EasyInfieldFly;

        Setting_AfterCatchPlayerSelect(true);
    }

    // 타구 포구 종류: from who catches, where and how much time he has to spare (one second is
    // easy).
    private HITBALL_CATCH_TYPE CalcHitBallCatchType(bool bFly)
    {
        DefenseAI catcher = GetDefensePlayer(CatchPlayerPosition);
        Vector3 catchPos = BallCatchTargetPosition;
        catchPos.y = 0.0f;
        float reachTime = catcher.Calc_ReachTime_WithAccelerate(Vector3.Distance(catcher.Position, catchPos)) - catcher.StartTime;
        bool easy = reachTime + 1.0f < CatchTargetTime;
        bool isLong = Vector3.Distance(Utility.GetBasePos(2), catchPos) > DefenseConst_No_TBL.Long_Hit_Dist;

        if (bFly)
        {
            if (catcher.IsInFielder)
            {
                BallPhysics Ball = ballMgr.ballPhysics;
                bool rising = Ball.GetPosition(CatchTargetTime + HitBallSimulStep).y >= Ball.GetPosition(CatchTargetTime).y;
                if (rising || CatchTargetTime < LineDriveCatchTime)
                    return HITBALL_CATCH_TYPE.InfieldLineDrive;
                return easy ? HITBALL_CATCH_TYPE.EasyInfieldFly : HITBALL_CATCH_TYPE.HardInfieldFly;
            }
            if (!easy)
                return HITBALL_CATCH_TYPE.HardOutfieldFly;
            return isLong ? HITBALL_CATCH_TYPE.EasyOutfieldFly_Long : HITBALL_CATCH_TYPE.EasyOutfieldFly_Short;
        }

        if (catcher.IsInFielder)
        {
            if (CatchPlayerPosition == E_PLAYER_POSITION.ePP_P)
                return HITBALL_CATCH_TYPE.InfieldHit_Pitcher;
            return easy ? HITBALL_CATCH_TYPE.EasyInfieldGround : HITBALL_CATCH_TYPE.HardInfieldGround;
        }
        return isLong ? HITBALL_CATCH_TYPE.OutfieldHit_Long : HITBALL_CATCH_TYPE.OutfieldHit_Short;
    }

    /// <summary>
    /// 포구 선수 선정 이후: the fielder of the ball is now the one judged for the catch, and the
    /// others cover the bases, relay and back up. bHitBall: the ball being fielded is the hit
    /// ball (not a throw).
    /// </summary>
    public void Setting_AfterCatchPlayerSelect(bool bHitBall)
    {
        if (bHitBall)
        {
            CatchType = BALL_CATCH_TYPE.Hitball;
            m_CatchType_ForJudge = BALL_CATCH_TYPE.Hitball;
        }
        m_CatchPlayer_ForJudge = CatchPlayerPosition;
        DefenseAIUtility.SelectBaseCoverPlayer(ballMgr.ballPhysics);
    }

    /// <summary>
    /// 도달 가능: the fielder gets from where he stands to the point by fTime, starting fDelay
    /// late; bAccelerate counts his start-up (reaction) time, else he runs at full speed at once.
    /// </summary>
    public bool CheckReachPossible(DefenseAI player, Vector3 vTargetPos, float fTime, float fDelay, bool bAccelerate)
    {
        if (player == null || player.m_Player == null)
            return false;

        Vector3 from = player.m_Player.GetFootStepPos_YZero();
        vTargetPos.y = 0.0f;
        float dist = Vector3.Distance(from, vTargetPos);
        float runTime = bAccelerate ? player.Calc_ReachTime_WithAccelerate(dist) - player.StartTime : dist / player.DefenseRunSpeed;
        return fDelay + runTime <= fTime;
    }

    /// <summary>
    /// 포구: the fielder of the ball has it. The ball goes into his glove; a fly caught before it
    /// lands puts the batter out, an error throw caught is judged. bDecideNext: decide at once what
    /// follows (a throw, or a tag on the base). bSimulation: the timeline catch, dated at the
    /// planned catch time.
    /// </summary>
    public void CatchBall(bool bDecideNext = false, bool bSimulation = false)
    {
        if (BallCatchDone)
            return;

        DefenseAI catcher = GetDefensePlayer(CatchPlayerPosition);
        if (catcher == null || catcher.m_Player == null)
            return;

        BallCatchDone = true;
        CatchedTime = bSimulation ? CatchTargetTime : CurTime;

        // On a base step or tag he already holds the ball; the catch is only marked done.
        switch (CatchType)
        {
            case BALL_CATCH_TYPE.Hitball:
                ballMgr.CatchTheBall(catcher.m_Player.playerGlove);
                // Caught in the air: the batter is out and the runners play the catch (tag up, or
                // go back from halfway).
                if (!MufPlay && !FumblePlay && ballMgr.ballPhysics != null && CatchedTime < ballMgr.ballPhysics.GetImpactTime(0))
                {
                    gameMgr.OnJudgeReport(AI_REPORT.eAR_FLY_CATCH, catcher.m_Player, catcher);
                    playerMgr.runnerMgr.OnCatchRunnerState(true, RunnerJudgment_HitBall(RunnerBallJudgmentTiming.OnCatch));
                }
                if (bDecideNext)
                    MakeDefenseSenario_ThrowBall(DEFENSE_ACTION_BASE.None);
                break;

            case BALL_CATCH_TYPE.ThrowBall:
            case BALL_CATCH_TYPE.ThrowBall_Error:
            case BALL_CATCH_TYPE.PitcherThrowBall:
                ballMgr.CatchTheBall(catcher.m_Player.playerGlove);
                if (m_CatchType_ForJudge == BALL_CATCH_TYPE.ThrowBall_Error && !catcher.OnBaseCatch)
                    gameMgr.OnJudgeReport(AI_REPORT.eAR_ERRORBALL_CATCH, catcher.m_Player, catcher);
                if (bDecideNext)
                {
                    if (catcher.OnBaseCatch)
                        OnBaseCatchTrySenario();
                    else
                        MakeDefenseSenario_ThrowBall(DEFENSE_ACTION_BASE.None);
                }
                break;
        }
    }

    public void SetThrowTargetIfNotFumble(DEFENSE_ACTION_BASE targetBase)
    {
        ThrowTargetIfNotFumble = targetBase;
    }

    /// <summary>
    /// 견제: the pitcher, ball in hand on the mound, throws to the base; the fielder of that base
    /// (first, second or third baseman) covers it to take the throw.
    /// </summary>
    public void Excute_RunnerHold(DEFENSE_ACTION_BASE targetBase)
    {
        DoublePlaySituation = false;
        Situation = DEFENSE_SITUATION.Pitcher_Hold;
        CurTime = 0.0f;
        SetPlay(true);

        DefenseAI cover = GetDefensePlayer(E_PLAYER_POSITION.ePP_1B + ((int)targetBase - (int)DEFENSE_ACTION_BASE.Base1));
        cover.MyBase = cover.ActionBase = targetBase;
        cover.OnBaseCatch = true;
        cover.SetAction(DEFENSE_ACTION.eDR_BASE_FAST_COVER);

        CatchPlayerPosition = E_PLAYER_POSITION.ePP_P;
        DefenseAI pitcher = GetDefensePlayer(CatchPlayerPosition);
        pitcher.MyBase = pitcher.ActionBase = DEFENSE_ACTION_BASE.None;
        pitcher.SetAction(DEFENSE_ACTION.eDR_NONE);
        pitcher.HitCatchDelayTime = DefenseConst_No_TBL.Pitcher_Hold_Motion_Time;

        CatchType = BALL_CATCH_TYPE.None;
        CatchedTime = CurTime;
        BallCatchDone = true;

        Reserved_ThrowTarget = targetBase;
        MakeDefenseSenario_ThrowBall(DEFENSE_ACTION_BASE.None);
    }

    /// <summary>
    /// 송구 아웃 가능: the ball from the thrower (through the relay where one is needed) beats the
    /// runner to the base, by a tag's time when the runner is not forced. fBuffer is the runner's
    /// time left when the ball arrives (float.MinValue when there is no play).
    /// </summary>
    private bool _ThrowOutPossible(DefenseAI Thrower, PlayerAIAttack Runner, int nBase, out float fBuffer)
    {
        fBuffer = float.MinValue;
        if (Thrower == null || Runner == null || Runner.m_Player == null || Runner.isOut || Runner.isScore)
            return false;

        float throwTime = _ExpectedThrowTime(Thrower, nBase);
        if (throwTime < 0.0f)
            return false;

        Vector3 basePos = Utility.GetBasePos(nBase);
        float runTime = playerMgr.runnerMgr.GetExpectedRunTime(Runner, Runner.m_Player.GetPosition(), basePos);
        fBuffer = runTime - throwTime;
        return (Runner.isForce ? 0.0f : DefenseConst_No_TBL.Default_Tag_Timing) < fBuffer;
    }

    // Seconds from now until the thrower's ball reaches the base.
    private float _ExpectedThrowTime(DefenseAI Thrower, int nBase)
    {
        if (Thrower.m_Player.playerRole == CatchPlayerPosition)
            return DefenseAIUtility.CalcExpectedThrowTime(nBase, false);

        return Utility.GetExpectedThrowTimeNew(Thrower.m_Player.GetFootStepPos_YZero(), Utility.GetBasePos(nBase),
            Thrower.fThrowSpeed, DefenseConst_No_TBL.Default_Throw_Delay, SIMULATION_TIME_BASE);
    }

    /// <summary>
    /// 최적 송구 대상: the base where the thrower gets an out. With two outs any out ends the
    /// inning, so the surest one (the most time to spare); otherwise the lead runner. None when no
    /// runner can be put out.
    /// </summary>
    public DEFENSE_ACTION_BASE CalcBestThrowTarget(E_PLAYER_POSITION throwPlayer)
    {
        DefenseAI Thrower = GetDefensePlayer(throwPlayer);
        if (Thrower == null)
            return DEFENSE_ACTION_BASE.None;

        DEFENSE_ACTION_BASE best = DEFENSE_ACTION_BASE.None;
        float bestBuffer = float.MinValue;
        for (DEFENSE_ACTION_BASE targetBase = DEFENSE_ACTION_BASE.BaseH; targetBase >= DEFENSE_ACTION_BASE.Base1; --targetBase)
        {
            float buffer;
            if (!_ThrowOutPossible(Thrower, GetBaseAheadRunner(targetBase), (int)targetBase, out buffer))
                continue;
            if (gameInfo.outCount < 2)
                return targetBase;
            if (buffer > bestBuffer)
            {
                bestBuffer = buffer;
                best = targetBase;
            }
        }
        return best;
    }

    /// <summary>
    /// 아웃이 안 되더라도: the base the lead runner still on his way is heading to, out or not
    /// (a catcher's throw on a steal).
    /// </summary>
    private DEFENSE_ACTION_BASE _CalcThrowTarget_EvenCantOut()
    {
        for (DEFENSE_ACTION_BASE targetBase = DEFENSE_ACTION_BASE.BaseH; targetBase >= DEFENSE_ACTION_BASE.Base1; --targetBase)
        {
            PlayerAIAttack runner = GetBaseAheadRunner(targetBase);
            if (runner != null && !runner.isOut && !runner.isScore && !runner.isBaseReach)
                return targetBase;
        }
        return DEFENSE_ACTION_BASE.None;
    }

    /// <summary>
    /// 박빙 대상: with no sure out, the base where the play is closest, if the runner beats the
    /// ball there by no more than a tough catch's margin; None otherwise.
    /// </summary>
    private DEFENSE_ACTION_BASE _CalcThrowTarget_TightTarget()
    {
        DefenseAI Thrower = GetDefensePlayer(CatchPlayerPosition);
        if (Thrower == null)
            return DEFENSE_ACTION_BASE.None;

        DEFENSE_ACTION_BASE best = DEFENSE_ACTION_BASE.None;
        float bestBuffer = -DefenseConst_No_TBL.Base_Tough_Catch_Margin;
        for (DEFENSE_ACTION_BASE targetBase = DEFENSE_ACTION_BASE.BaseH; targetBase >= DEFENSE_ACTION_BASE.Base1; --targetBase)
        {
            PlayerAIAttack runner = GetBaseAheadRunner(targetBase);
            if (runner == null || runner.isBaseReach)
                continue;
            float buffer;
            _ThrowOutPossible(Thrower, runner, (int)targetBase, out buffer);
            if (buffer > bestBuffer)
            {
                bestBuffer = buffer;
                best = targetBase;
            }
        }
        return best;
    }

    /// <summary>
    /// 이동 송구: a throw to a receiver still running to the target. The ball meets him on his way:
    /// the first point of his run that he reaches no later than a ball thrown at fThrowStartTime.
    /// Gives the point, the catch time, the throw's speed and angle; false when he only gets
    /// there after the ball.
    /// </summary>
    public bool CalculateMoveThrow(E_PLAYER_POSITION throwPlayer, E_PLAYER_POSITION receivePlayer, Vector3 vTargetPos, float fThrowStartTime, PlayerAIAttack runner,
        out Vector3 vCatchPos, out float fCatchTime, out float fVelocity, out float fAngle)
    {
        vCatchPos = vTargetPos;
        fCatchTime = fVelocity = fAngle = 0.0f;

        DefenseAI Thrower = GetDefensePlayer(throwPlayer);
        DefenseAI Receiver = GetDefensePlayer(receivePlayer);
        if (Thrower == null || Receiver == null)
            return false;

        Vector3 throwPos = Thrower.m_Player.GetFootStepPos_YZero();
        Vector3 runFrom = Receiver.m_Player.GetFootStepPos_YZero();
        vTargetPos.y = 0.0f;
        float runDist = Vector3.Distance(runFrom, vTargetPos);
        const int steps = 10;

        for (int i = 0; i <= steps; ++i)
        {
            Vector3 point = Vector3.Lerp(runFrom, vTargetPos, (float)i / steps);
            float receiverTime = CurTime + (runDist * i / steps) / Receiver.DefenseRunSpeed;
            float ballTime = fThrowStartTime + DefenseConst_No_TBL.Normal_Throw_Action_Time + Utility.GetExpectedThrowTime(throwPos, point, Thrower.fThrowSpeed);
            if (receiverTime > ballTime)
                continue;

            // A tag needs the receiver on the base before the runner.
            if (runner != null && !runner.isBaseCatchOutState && i < steps)
                continue;

            vCatchPos = point;
            fCatchTime = ballTime;
            PhysicsUtil.CalcDegreeAndVel_ByTime(0.0f, Vector3.Distance(throwPos, point), ballTime - fThrowStartTime - DefenseConst_No_TBL.Normal_Throw_Action_Time, out fVelocity, out fAngle);
            return true;
        }
        return false;
    }
}
