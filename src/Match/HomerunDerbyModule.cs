/*
 * Runs a homerun derby match between a player-controlled batter and an AI opponent whose results
 * are simulated rather than played. The game manager's state machine drives it through the
 * OnEnter, OnUpdate and OnExit hooks: match info, then pitch setup, throw, hit or catch, and turn
 * end, looping back to the next pitch until the clock runs out. Remaining time and concentration
 * are read and written straight through to the shared homerun derby data, so they outlive this
 * module. OnUpdate counts both clocks down and spreads the AI's simulated homeruns over its clock.
 * Throws, hit results, match start and match end are reported through GameKeeper.
 */
using UnityEngine;
using System.Collections.Generic;
using Season;

namespace Match
{
    /// <summary>
    /// 홈런 더비 모드 모듈
    /// - Match 값 일체 처리
    /// - 필요 객체 생성
    /// </summary>
    public class HomerunDerbyModule : SinglePlayModule
    {
        /// <summary>
        /// Flags for the three directions a homerun can go. The set is complete only when all three
        /// are true.
        /// </summary>
        public class HomerunDir
        {
            public bool left;
            public bool center;
            public bool right;

            /// <summary>
            /// True only when left, center and right have all been hit; any single false flag makes
            /// it false.
            /// </summary>
            public bool cycling { get { return (left == true && center == true && right == true); } }
            public void Reset() { left = false; center = false; right = false; }
        }

        /// <summary>
        /// Score breakdown for one swing. The seven point parts are added together and the sum is
        /// multiplied by the burning multiplier.
        /// </summary>
        public class HR_POINT
        {
            public int hitPoint;                // 안타점수
            public int homerunPoint;            // 홈런점수
            public int distancePoint;           // 거리 보너스점수
            public int comboPoint;              // 콤보 보너스점수
            public int objectPoint;             // 오브젝트 보너스점수
            public int cyclingPoint;            // 방향전환 보너스점수
            public int aimHomerunPoint;         // 조준홈런 보너스점수
            /// <summary>
            /// Multiplier on the summed points, not a point part itself. Reset puts it back to 1 so
            /// a cleared score totals 0 instead of being zeroed out by the multiplier.
            /// </summary>
            public int burningMult;             // 불타는 타자 보너스배수

            /// <summary>
            /// Example: hitPoint 10, homerunPoint 20, distancePoint 5 and every other part 0, with
            /// burningMult 2, gives (10 + 20 + 5) * 2 = 70.
            /// </summary>
            public int totalPoint
            { get { return (hitPoint + homerunPoint + distancePoint + comboPoint + objectPoint + cyclingPoint + aimHomerunPoint) * burningMult; } }

            /// <summary>
            /// Called at the start of every hit and on every turn end without a hit, so points from
            /// an earlier swing never carry into the next record.
            /// </summary>
            public void Reset()
            {
                hitPoint = 0;
                homerunPoint = 0;
                distancePoint = 0;
                comboPoint = 0;
                objectPoint = 0;
                cyclingPoint = 0;
                aimHomerunPoint = 0;
                burningMult = 1;
            }
        }

        /// <summary>
        /// Seconds between scheduled pitches, used to step nextThrowTime down the clock.
        /// </summary>
        protected float throwTime           = 3.0f;
        /// <summary>
        /// Seconds added to the clock for a long homerun. Initialize replaces this default with a
        /// table value.
        /// </summary>
        protected float hrBonusTime         = 2.0f;
        /// <summary>
        /// Clock reading the current turn must fall below before OnUpdateTurnEnd starts the next
        /// pitch.
        /// </summary>
        protected float nextThrowTime       = 0.0f;

        /// <summary>
        /// While false, the user's clock is frozen and the AI clock runs at one fifth speed. It is
        /// cleared during match info and while a homerun is in flight.
        /// </summary>
        protected bool  isCalcTime          = true;
        /// <summary>
        /// Impact distance a homerun must beat to earn bonus time and the big-homerun cameras.
        /// Initialize replaces this default with a table value.
        /// </summary>
        protected float hrBonusDistance     = 130.0f;
        /// <summary>
        /// Combo buff value; -1 means no combo. It is taken from the buff with ID 1 at match info
        /// and dropped back to -1 after any unshielded non-homerun turn.
        /// </summary>
        protected int   hrCombo             = -1;

        protected bool  isCyclingHomerun    = false;
        protected HomerunDir hrDir;

        public HR_POINT hrPoint;

        /// <summary>
        /// Proxy to the shared derby play time, so every write here changes the stored match data
        /// directly.
        /// </summary>
        protected float remainTime
        {
            get { return Instance.dataMgr.hrDerby.info.playTime; }
            set { Instance.dataMgr.hrDerby.info.playTime = value; }
        }

        /// <summary>
        /// Proxy to the shared concentration value. OnEnterPitchAndSteal clamps it into [0,
        /// Focus_Max] before it is used.
        /// </summary>
        protected int concentrate
        {
            get { return Instance.dataMgr.hrDerby.info.concentrate; }
            set { Instance.dataMgr.hrDerby.info.concentrate = value; }
        }

        /// <summary>
        /// Separate countdown for the AI player. It is seeded with the same start time as the user
        /// and paces the simulated AI homeruns.
        /// </summary>
        protected float aiRemainTime { get; set; }
        protected HRDerby hrDerby   { get { return Instance.dataMgr.hrDerby; } }

        public HRDerbyRound hrRound { get; protected set; }
        /// <summary>
        /// Both player accessors return null until hrRound has been assigned by CreatePlayer,
        /// CalcAISimul or match info.
        /// </summary>
        public HRDerbyPlayerEx userPlayer   { get { return (hrRound != null) ? hrRound.GetUserPlayer() : null; } }
        public HRDerbyPlayerEx aiPlayer     { get { return (hrRound != null) ? hrRound.GetAIPlayer() : null; } }

        /// <summary>
        /// The bonus values must be read from the table before play begins. The away team is made
        /// the user and the home team the AI. The state is only moved to MatchInfo if no state has
        /// been set yet.
        /// </summary>
        public override bool Initialize()
        {
            hrBonusTime = SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.BonusTime);
            hrBonusDistance = SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.BonusTime_Distance);

            gameMgr.awayTeam.controlType = ControlType.Player;
            gameMgr.homeTeam.controlType = ControlType.AI;

            if (gameMgr.GetGameState() == StateType.None) { gameMgr.SetGameState(StateType.MatchInfo); }

            hrPoint = new HR_POINT();
            hrDir = new HomerunDir();

            ballMgr.SetThrowDistance(14.0f);

            // Runs last because it needs the fresh hrPoint and the set control types before the
            // batter is created.
            CreatePlayer();

            return true;
        }

        public override void Destroy() { }

        public override PlayModuleType GetModuleType() { return PlayModuleType.HomerunDerby; }

        /// <summary>
        /// 타임에 따른 상태 처리
        /// </summary>
        public override void OnUpdate(StateType state)
        {
            // Every active play state runs the clocks; states not listed here, such as GameExit,
            // leave both clocks untouched.
            switch (state)
            {
                case StateType.Wait:
                case StateType.MatchInfo:
                case StateType.PitchStart:
                case StateType.PitchAndSteal:
                case StateType.ThrowWait:
                case StateType.ThrowStart:
                case StateType.Throw:
                case StateType.Hit:
                case StateType.ThrowEnd:
                case StateType.TurnEnd:
                    if (isCalcTime)
                    {
                        // Dividing by timeScale undoes time scaling, so the countdown follows real
                        // seconds even while slow motion or speed-up is active.
                        remainTime -= (Time.deltaTime / Time.timeScale);
                        aiRemainTime -= (Time.deltaTime / Time.timeScale);

                        // Burning is updated every frame the clock runs, so it pauses together
                        // with the user's clock.
                        hrDerby.hrInfo.UpdateBurning();

                        // 모듈레이션
                        if (aiPlayer != null && hrRound != null)
                        {
                            // AI homeruns are only added until the simulated count has been
                            // reached.
                            if (aiPlayer.totalCount < aiPlayer.simulCount)
                            {
                                float playTurm = (hrDerby.info.isDrawRound) ? SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.PlayTime_Rematch) : SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.PlayTime);
                                // The round time is split into simulCount + 1 equal slices, and
                                // the next AI homerun is due once its clock passes the matching
                                // boundary. Example: playTurm 60 and simulCount 5 give slices of
                                // 10. With totalCount 0 the threshold is 50, so the first homerun
                                // lands when aiRemainTime drops below 50; with totalCount 1 it
                                // becomes 40.
                                if (aiRemainTime < ((playTurm / (aiPlayer.simulCount + 1)) * (aiPlayer.simulCount - aiPlayer.totalCount)))
                                {
                                    aiPlayer.AddHomerun(1, 0, 0, 0);
                                    GameKeeper.OnSend_N_SEASON_HRDERBY_HITRESULT(aiPlayer == hrRound.homePlayer, (int)remainTime, concentrate, aiPlayer.maxDistance, 1);
                                }
                            }
                        }
                    }
                    else
                    {
                        // While the user's clock is paused, the AI clock keeps moving at 20% of
                        // real time, so its simulated homeruns are delayed rather than stopped.
                        aiRemainTime -= (Time.deltaTime / Time.timeScale) * 0.2f;
                    }
                    break;
            }

            base.OnUpdate(state);
        }

        #region State Action

        /// <summary>
        /// 대기 모드
        /// </summary>
        protected override void OnEnterWait() 
        {
            // A finished derby leaves the match. Otherwise the AI result is simulated before the
            // server is told the match is starting.
            if (hrDerby.info.isEnding) { gameMgr.SetGameState(StateType.GameExit); }
            else 
            {
                CalcAISimul();
                GameKeeper.OnSend_R_SEASON_HRDERBY_MATCHSTART();
            }
        }
        protected override void OnUpdateWait() { }
        protected override void OnExitWait() { }

        /// <summary>
        /// 선수소개
        /// </summary>
        protected override void OnEnterMatchInfo()
        {
            // The AI player is adjusted for the current round before the status display is
            // refreshed, so the interface shows the adjusted values.
            hrDerby.AdjustAIPlayer(gameMgr, hrDerby.roundNumber);
            gameInterface.RefreshPlayerStatus();
            gameSound.PlaySound(EffectSoundType.CrowdIdle);

            if (hrDerby != null)
            {
                hrRound = hrDerby.GetPlayerRound();
                // A round that is not being played goes back to Wait, where the match either ends
                // or is started again.
                if (hrRound.isPlaying == false) { gameMgr.SetGameState(StateType.Wait); }
                else
                {
                    // Both clocks start from the user's stored remaining time, so a resumed round
                    // continues where it stopped. The first pitch is then scheduled one throwTime
                    // below that reading.
                    float time = userPlayer.remainTime;
                    remainTime = time;
                    aiRemainTime = time;
                    nextThrowTime = remainTime - throwTime;

                    concentrate = (int)userPlayer.concentrate;
                }

                // Combo
                if (hrDerby.hrInfo != null && 0 < hrDerby.hrInfo.buffs.Count)
                {
                    // If several buffs have ID 1, the last one in the list sets the combo value.
                    foreach (HomerunBuffItemData data in hrDerby.hrInfo.buffs)
                    {
                        if (data.buffID == 1/*HR_BUFF_COMBO*/) { hrCombo = data.buffEffect; }
                    }
                }
            }

            // Both clocks stay frozen during player introduction; OnExitMatchInfo restarts them.
            isCalcTime = false;
        }

        protected override void OnUpdateMatchInfo() { }

        protected override void OnExitMatchInfo() 
        {
            isCalcTime = true;
            gameInterface.OnReset();
        }

        /// <summary>
        /// 투구종류 결정
        /// </summary>
        protected override void OnEnterPitchAndSteal() 
        {
            // Restarts the clock in case the previous turn paused it for a homerun.
            isCalcTime = true;
            gameCamera.ActiveBatterCamera(attackTeam.curBatter.isLeftHand);
            gameCamera.camera.nearClipPlane = 2.0f;

            ballMgr.Reset();
            gameInterface.OnReset();
            playerMgr.ActiveSetItemEffect(false, true, true);
            
            ballMgr.CatchTheBall(defenseTeam.pitcher.playerThrowHand);

            // Clamps concentration into [0, Focus_Max] so the probability lookup below reads an
            // in-range value.
            if (concentrate < 0) concentrate = 0;
            else if (SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.Focus_Max) < concentrate) concentrate = SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.Focus_Max);

            // Starts at 100 and subtracts one table penalty picked by concentration band. The
            // bands have upper limits 20, 30, ... 100, and the first band that holds the value
            // picks entry Concentrate_1 + (9 - i). Example: concentration 35 first fits at i = 2
            // (limit 40), so entry Concentrate_1 + 7 is subtracted. A value above 100 fits no band
            // and keeps 100.
            int percent = 100;
            for (int i = 0; i < 9; i++)
            {
                if (concentrate <= (20 + (i * 10)))
                {
                    percent -= SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.Concentrate_1 + (9 - i));
                    break;
                }
            }

            attackTeam.curBatter.playerStatus.SetHomerunDerbyStatProbability(percent);

            // With time left, the pitcher is placed and the next throw starts. Otherwise the other
            // rounds are simulated, this round is closed and the match end is sent; no new state
            // is set here.
            if (0 < remainTime)
            {
                defenseTeam.pitcher.SetPosition(new Vector3(-0.3f, 0.0f, ballMgr.throwDistance), true, false);

                gameInfo.ResetResult();
                gameMgr.SetGameState(StateType.ThrowWait);
            }
            else 
            {
                CalcOtherAISimul();
                hrDerby.rounds.RoundFinish(hrDerby.roundNumber);
                GameKeeper.OnSend_R_SEASON_HRDERBY_MATCHEND();
            }
        }
        protected override void OnUpdatePitchAndSteal() { }

        /// <summary>
        /// 공 조작
        /// </summary>
        protected override void OnExitPitchAndSteal()
        {
            // The pitcher always uses its first pitch type, with a normal release.
            gameInfo.pitchID = defenseTeam.pitcher.playerStatus.GetFirstPitchID();
            gameInfo.pitchRelease = PitchRelease.Normal;
            
            aiFunc.CalcPitching(defenseTeam.pitcher, false);

            // The pitch aims at the strike zone center with a random offset of at most 0.1, and
            // the indicator shows that exact spot.
            gameInfo.pitchIndicatorPos = gameInfo.pitchPos = Utility.strikeZoneCenter + (Random.insideUnitCircle * 0.1f);   // 완전중앙으로 가기때문에 인디케이터까지 짜투리주지 않는다.
            gameInfo.ballSpeed = SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.BallSpeed) * 0.001f;
        }

        /// <summary>
        /// Builds the sample spline at throw start and sends the remaining time, truncated to whole
        /// seconds, and the concentration with the throw report. OnEnterThrow builds the final path
        /// afterwards from the same pitch data.
        /// </summary>
        protected override void OnEnterThrowStart()
        {
            // 투구 타입 처리
            BallData ballData = BallDataTBL.GetBallData(gameInfo.pitchID);

            // 최종위치 계산
            ballMgr.BuildSplinePoint_Sample(ballData, gameInfo.ballMovement, defenseTeam.pitcher.playerThrowHand.transform.position, gameInfo.pitchPos);

            if (defenseTeam.pitcher != null) { defenseTeam.pitcher.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bPitcherThrow.ToString(), 1); }

            GameKeeper.OnSend_N_SEASON_HRDERBY_THROW((int)remainTime, concentrate);
        }
        protected override void OnUpdateThrowStart() { }
        protected override void OnExitThrowStart()
        {
            attackTeam.curBatter.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bReady.ToString(), 1);
        }

        protected override void OnEnterThrow()
        {
            base.OnEnterThrow();
            
            // 투구 타입 처리
            BallData ballData = BallDataTBL.GetBallData(gameInfo.pitchID);

            // 최종위치 계산
            ballMgr.BuildSplinePoint(ballData, gameInfo.ballMovement, defenseTeam.pitcher.playerThrowHand.transform.position, gameInfo.pitchPos);
        }

        /// <summary>
        /// The impact effect has four tiers. Low graphics quality always uses the normal effect. A
        /// fair ball beyond bigHitDistance gets the critical effect with its UI part. Beyond
        /// outFieldDistance the normal effect is used, and anything shorter gets the low effect.
        /// </summary>
        protected override void OnEnterHit()
        {
            // 맞은 위치에 이펙트
            if (GameSetting.gQuality == GameSetting.GrapicQuality.Low)
            { gameMgr.effectMgr.PlayEffectByPos(EffectType.HitNormal, gameInfo.hitPos); }
            else if (gameInfo.isFoul == false && Singleton<GameGlobal>.Inst.bigHitDistance < gameInfo.impactDistance)
            {
                gameMgr.effectMgr.PlayEffectByPos(EffectType.HitCritical, gameInfo.hitPos);
                gameMgr.effectMgr.PlayEffect(EffectType.HitCritical_UI);
            }
            else if (Singleton<GameGlobal>.Inst.outFieldDistance < gameInfo.impactDistance)
            { gameMgr.effectMgr.PlayEffectByPos(EffectType.HitNormal, gameInfo.hitPos); }
            else
            { gameMgr.effectMgr.PlayEffectByPos(EffectType.HitLow, gameInfo.hitPos); }

            // 타격 사운드
            if (Singleton<GameGlobal>.Inst.outFieldDistance < gameInfo.impactDistance)
            { gameSound.PlaySound(EffectSoundType.Hit3); }
            else if (Singleton<GameGlobal>.Inst.inFieldDistance < gameInfo.impactDistance)
            { gameSound.PlaySound(EffectSoundType.Hit2); }
            else
            { gameSound.PlaySound(EffectSoundType.Hit1); }

            // 카메라 흔들기
            if (gameInfo.impactDistance > Singleton<GameGlobal>.Inst.bigHitDistance)
            { if (attackTeam.isControl == true) { gameCamera.Shake(); } }

            // Clears the score before recording and resumes the clock; a homerun pauses it again
            // below.
            hrPoint.Reset();
            isCalcTime = true;

            if (gameInfo.isFoul == false)
            {
                if (gameInfo.hitResult == HitResult.Homerun)
                {
                    GameSetting.PlayVibrate();
                    gameSound.PlaySound(EffectSoundType.CrowdCheerHit_Home);

                    gameInfo.turnResult = TurnResult.Homerun;
                    gameInterface.OnTurnResult(gameInfo.turnResult, attackTeam.curBatter);

                    OnHomerun();

                    // Reports the homerun with a hit flag of 1. The first argument is true when
                    // the user is the round's home player.
                    GameKeeper.OnSend_N_SEASON_HRDERBY_HITRESULT(userPlayer == hrRound.homePlayer, (int)remainTime, concentrate, userPlayer.maxDistance, 1);
                    // Freezes the user's clock while the homerun flies; OnUpdateTurnEnd later uses
                    // this to move on after a short wait.
                    isCalcTime = false;

                    // Long homeruns get a big-homerun camera picked by batter hand and LRValue:
                    // above 10, between -10 and 10, or at -10 and below. Shorter ones just follow
                    // the ball.
                    if (gameInfo.impactDistance > hrBonusDistance) 
                    {
                        if (attackTeam.curBatter.isLeftHand)
                        {
                            if (10.0f < gameInfo.LRValue) { gameCamera.ActiveCamera(CameraType.BigHomeRun_L_01, false); }
                            else if (-10.0f < gameInfo.LRValue) { gameCamera.ActiveCamera(CameraType.BigHomeRun_L_02, false); }
                            else { gameCamera.ActiveCamera(CameraType.BigHomeRun_L_03, false); }
                        }
                        else
                        {
                            if (10.0f < gameInfo.LRValue) { gameCamera.ActiveCamera(CameraType.BigHomeRun_R_01, false); }
                            else if (-10.0f < gameInfo.LRValue) { gameCamera.ActiveCamera(CameraType.BigHomeRun_R_02, false); }
                            else { gameCamera.ActiveCamera(CameraType.BigHomeRun_R_03, false); }
                        }
                    }
                    else
                    {
                        gameCamera.SetTarget(ballMgr.ballObject, 10.0f < gameInfo.LHValue);
                        gameCamera.SetTargetPos();
                    }

                    // Returns without moving to TurnEnd, so the homerun stays in the Hit state
                    // while OnUpdateHit switches cameras.
                    return;
                }
                else
                {
                    OnHit();
                    GameKeeper.OnSend_N_SEASON_HRDERBY_HITRESULT(userPlayer == hrRound.homePlayer, (int)remainTime, concentrate, userPlayer.maxDistance, 0);
 	            }
            }

            // Reached for fouls and for non-homerun hits; both move straight to turn end.
            gameMgr.SetGameState(StateType.TurnEnd);
        }

        /// <summary>
        /// For a homerun, this waits until the timer has run 1 second before switching to a trace
        /// camera. It then turns the timer off, so the switch happens once per hit.
        /// </summary>
        protected override void OnUpdateHit()
        {
            if (timer.Active)
            {
                if (gameInfo.hitResult == HitResult.Homerun)
                {
                    if (timer.Time < 1.0f) { return; }

                    if (gameInfo.impactDistance > hrBonusDistance) 
                    {
                        if (10.0f < gameInfo.LRValue) { gameCamera.ActiveCamera(CameraType.TraceCamera_03, false); }
                        else if (-10.0f < gameInfo.LRValue) { gameCamera.ActiveCamera(CameraType.TraceCamera_04, false); }
                        else { gameCamera.ActiveCamera(CameraType.TraceCamera_05, false); }
                        gameCamera.SetTarget(ballMgr.ballObject, true);
                        gameCamera.SetTargetPos();
                    }
                    else
                    {
                        gameCamera.OnHitCamera(CameraType.TraceCamera_01);
                        gameCamera.SetMove();
                        gameCamera.SetTraceBall(false);
                    }
                }

                timer.Active = false;
            }
        }

        protected override void OnExitHit() 
        {
            // Every swing that reaches the Hit state, foul or not, costs the Focus_Swing amount of
            // concentration.
            concentrate -= SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.Focus_Swing);
        }

        protected override void OnEnterThrowEnd()
        {
            gameSound.PlaySound(EffectSoundType.CatcherCatch);

            Player batter = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_BATTER);
            // The hit-cancel flag is set only when the batter did not swing.
            if (batter != null) { batter.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bHitCancel.ToString(), gameInfo.isSwing ? 0 : 1); }

            gameMgr.SetGameState(StateType.TurnEnd);

            // A swing and miss lowers concentration by Focus_Swing, while a pitch taken without
            // swinging raises it by Focus_Looking.
            if (gameInfo.isSwing) { concentrate -= SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.Focus_Swing); }
            else { concentrate += SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.Focus_Looking); }
        }
        protected override void OnUpdateThrowEnd() { }
        protected override void OnExitThrowEnd() { }

        /// <summary>
        /// 기록 처리
        /// </summary>
        protected override void OnEnterTurnEnd()
        {
            // Without a hit, the score is cleared so no stale points are shown or recorded.
            if (gameInfo.isHit == false) hrPoint.Reset();

            if (gameInfo.hitResult != HitResult.Homerun)
            {
                // An active shield absorbs the failed turn: only the shield UI is shown, the miss
                // is not recorded and the combo is kept.
                if (0 < hrDerby.hrInfo.shieldCount) { gameInterface.OnShield(); }
                else
                {
                    // Records the failed turn with the current count, this impact distance and
                    // current points, and breaks the combo.
                    userPlayer.SetHomerun(userPlayer.totalCount, gameInfo.impactDistance, userPlayer.curPoint, 0);
                    hrCombo = -1;
                }
            }
        }
        /// <summary>
        /// Decides each frame when the next pitch starts. A homerun reschedules the next pitch one
        /// throwTime below the current clock, after adding bonus time for long homeruns outside
        /// draw rounds. Otherwise the next pitch waits until the clock passes nextThrowTime.
        /// Example: next pitch at 57 and a turn ending at 58 waits until below 57, then sets it to
        /// 54. A frozen clock moves on after 1 second of timer instead.
        /// </summary>
        protected override void OnUpdateTurnEnd()
        {
            if (gameInfo.hitResult == HitResult.Homerun)
            {
                if (gameInfo.impactDistance > hrBonusDistance && hrDerby.info.isDrawRound == false) { remainTime += hrBonusTime; }
                nextThrowTime = remainTime - throwTime;
            }
            else if (remainTime < nextThrowTime) { nextThrowTime -= throwTime; }
            else if (isCalcTime == false && 1.0f < timer.Time) { nextThrowTime -= throwTime; }
            else { return; }

            gameMgr.SetGameState(StateType.PitchAndSteal);
        }

        protected override void OnExitTurnEnd() { gameMgr.effectMgr.StopEffect(); }

        /// <summary>
        /// 홈런
        /// </summary>
        protected override void OnEnterHomeRun() { gameMgr.SetGameState(StateType.TurnEnd); }
        protected override void OnUpdateHomeRun() { }
        protected override void OnExitHomeRun() { }

        /// <summary>
        /// 승패 출력
        /// </summary>
        protected override void OnEnterGameEnd() { }
        protected override void OnUpdateGameEnd() { }
        protected override void OnExitGameEnd() { }

        /// <summary>
        /// 게임 나가기
        /// </summary>
        protected override void OnEnterGameExit() 
        {
            base.OnEnterGameExit();
        }
        protected override void OnUpdateGameExit() { }
        protected override void OnExitGameExit() { }

        #endregion
        /// <summary>
        /// Creates the pitcher and defenders, marks the pitcher for derby mode, then finds the
        /// user's player in the batting lineup. A batter found at index 9 or later is swapped into
        /// slot 0 and bats first; otherwise its own slot bats. The batter object is created after
        /// the order is set.
        /// </summary>
        private void CreatePlayer()
        {
            playerMgr.CreatePitcher();
            playerMgr.CreateDefender();

            defenseAIMgr.SetDefensePlayer();

            if (defenseTeam.pitcher != null) { defenseTeam.pitcher.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bHomerunDerbyMode.ToString(), 1); }

            if (hrDerby != null)
            {
                // hrRound must be set here because userPlayer depends on it in the loop below.
                hrRound = hrDerby.GetPlayerRound();
                for (int i = 0; i < attackTeam.batters.Length; i++)
                {
                    if (attackTeam.batters[i] != null && attackTeam.batters[i].playerID == userPlayer.player.playerID)
                    {
                        attackTeam.batters[i].playerBase.condition = ConditionState.Normal;
                        attackTeam.batters[i].playerStatus.RefreshStatus();
                        if (9 <= i)
                        {
                            attackTeam.ChangePlayer(attackTeam.batters[0].playerID, attackTeam.batters[i].playerID);
                            attackTeam.SetBattingOrder(0);
                        }
                        else { attackTeam.SetBattingOrder(i); }
                        break;
                    }
                }
                playerMgr.CreateBatter();
            }
        }

        /// <summary>
        /// Records a non-homerun hit with a homerun count of 0, the distance and this swing's
        /// points, both in the round data and in the player's own record.
        /// </summary>
        protected virtual void OnHit()
        {
            if (userPlayer != null)
            {
                userPlayer.AddHomerun(0, gameInfo.impactDistance, hrPoint.totalPoint, 0);
                userPlayer.player.AddRecord(0, gameInfo.impactDistance, hrPoint.totalPoint, 0);
            }
        }

        protected virtual void OnHomerun()
        {
            // The last argument is 1 only when a combo buff value above 0 is active.
            if (userPlayer != null) { userPlayer.AddHomerun(1, gameInfo.impactDistance, hrPoint.totalPoint, (hrCombo <= 0) ? 0 : 1); }
        }

        /// <summary>
        /// Refreshes hrRound, then asks for a simulated homerun count and distance for the AI,
        /// based on season level and whether this is a draw round.
        /// </summary>
        private void CalcAISimul()
        {
            if (aiPlayer == null) return;

            hrRound = hrDerby.GetPlayerRound();

            int num;
            float dis;
            HRDerbyManager.GetSimulResult(Singleton<SeasonManager>.Inst.seasonSetInfo.seasonLevel, aiPlayer.player, out num, out dis, hrDerby.info.isDrawRound);
            aiPlayer.SetSimul(num, dis);
        }

        /// <summary>
        /// Simulates every other round that has no result yet. Both players get a simulated count
        /// and distance, which are then stored as their homerun result.
        /// </summary>
        private void CalcOtherAISimul()
        {
            List<HRDerbyRound> roundList = hrDerby.GetOhterRounds();
            if (roundList == null) return;

            foreach (HRDerbyRound round in roundList)
            {
                if (round.isResult) { continue; }
                if (round == null || round.isValid == false)
                {
                    // An invalid round is logged, the Unity editor is paused, and the remaining
                    // rounds are left unsimulated.
                    Debug.LogErrorFormat("!!!--ERROR--!!! : {0}({1},{2})", "SeasonHRDerbySimulScene", round.noRound, round.playIndex);
                    Debug.Break();
                    break;
                }

                int awayNum;
                float awayDis;
                SeasonSetInfo test = Singleton<SeasonManager>.Inst.seasonSetInfo;
                if (HRDerbyManager.GetSimulResult(test.seasonLevel, round.awayPlayer.player, out awayNum, out awayDis, false))
                {
                    round.awayPlayer.SetSimul(awayNum, awayDis);
                    round.awayPlayer.SetHomerun(awayNum, awayDis, 0, 0);
                }

                int homeNum;
                float homeDis;
                if (HRDerbyManager.GetSimulResult(Singleton<SeasonManager>.Inst.seasonSetInfo.seasonLevel, round.homePlayer.player, out homeNum, out homeDis, false))
                {
                    // A home count equal to the away count is raised by one, so a simulated round
                    // never ends level. Example: away 4 and home 4 become away 4 and home 5.
                    if (homeNum == awayNum) { homeNum++; }
                    round.homePlayer.SetSimul(homeNum, homeDis);
                    round.homePlayer.SetHomerun(homeNum, homeDis, 0, 0);
                }
            }
        }
    }
}
