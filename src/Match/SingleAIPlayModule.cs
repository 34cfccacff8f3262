/*
 * Runs a match with both teams under AI control at the configured simulation speed. It shortens
 * the SinglePlayModule state flow: pitcher admission is skipped, and batter admission and the
 * player status view go straight on to PitchAndSteal. CalcTimeScale sets playback speed per state.
 * During Throw, the ball is moved along its flight by the timer. The AI's pending swing or bunt is
 * triggered once its timing passes hitRatio or the ball arrives.
 */
using UnityEngine;
using Season;

namespace Match
{
    public class SingleAIPlayModule : SinglePlayModule
    {
        public SingleAIPlayModule()
        {

        }

        public override bool Initialize()
        {
            // The base result is ignored; both teams are then forced to AI whatever the base set.
            base.Initialize();

            gameMgr.awayTeam.controlType = ControlType.AI;
            gameMgr.homeTeam.controlType = ControlType.AI;

            gameInfo.simulaionSpeed = GameSetting.simulGameSpeed;

            // GetModuleType is virtual, so a subclass returning another type skips the difficulty
            // and simulator setup below.
            if( GetModuleType() == PlayModuleType.SingleAI )
            {
                // AI 민감도
                if( Season.Utility.GetSeasonDifficultAISensitive(Singleton<SeasonManager>.Inst.seasonLevel) == 0 )
                {
                    // Only when the season level's AI sensitivity is 0 is a CakeWalk level raised
                    // to VeryEasy; other levels stay unchanged.
                    if( GlobalConstTBL.level == GlobalConstLevel.CakeWalk )
                        GlobalConstTBL.SetLevel(GlobalConstLevel.VeryEasy);
                }

                // 시뮬레이터 기본설정
                if( gameInfo.playStyle == PlayStyle.TwoMatch )
                {
                    GameKeeper.OnSend_INGAME_PLAYTYPE(PlayType.Simul);
                }
            }
            
            return true;
        }

        public override void Destroy()
        {

        }

        public override PlayModuleType GetModuleType()
        {
            return PlayModuleType.SingleAI;
        }

        public override float CalcTimeScale(StateType state)
        {
            switch (state)
            {
                // 1.25
                case StateType.MatchInfo:
                case StateType.AttackLineupInfo:
                case StateType.DefenseLineupInfo:
                    return 1.25f;
                default:
                    // The speed entry is offset from GamePlay_Speed01 by simulaionSpeed, so a
                    // speed of 2 reads the entry two after GamePlay_Speed01.
                    return GameCommonTBL.GetData(GameCommonData.GamePlay_Speed01 + gameInfo.simulaionSpeed);
            }
        }

        protected override void OnEnterPitcherAdmission()
        {
            // Pitcher admission is skipped by jumping straight to BatterAdmission.
            gameMgr.SetGameState(StateType.BatterAdmission);
        }

        protected override void OnUpdatePitcherAdmission()
        {
        }

        protected override void OnEnterBatterAdmission()
        {
            gameCamera.ActiveCamera(CameraType.SingleAIPlayCamera);
            // 시뮬레이션에서는 반드시 락 설정해야함 아니면 타자입장의 부스터 효과가 출력안됨
            gameCamera.SetLock(true);

            // The batter is created before the at-bat is recorded and before skills and the
            // interface are refreshed, since those steps use the current batter.
            playerMgr.CreateBatter();
            GameRecorder.OnEnterAtBat(attackTeam.curBatter, defenseTeam.pitcher);

            gameMgr.skillCasting.RefreshGamePlayers();

            gameInterface.OnReset();
            gameInterface.RefreshPlayerStatus();
            gameInterface.RefreshPlayerRecord();

            // The fielders take their formation for this batter, as the base admission does.
            defenseTeam.defenseForm.Reset();
            gameMgr.AdjustDefenseFormation();
        }

        protected override void OnUpdateBatterAdmission()
        {
            // Batter admission and the player status view both lead straight to PitchAndSteal,
            // with no timed wait.
            gameMgr.SetGameState(StateType.PitchAndSteal);
        }

        protected override void OnEnterPlayerStatusView()
        {
            gameMgr.SetGameState(StateType.PitchAndSteal);
        }

        protected override void OnEnterPitchAndSteal()
        {
            gameCamera.ActiveCamera(CameraType.SingleAIPlayCamera);
            gameCamera.SetLock(true);

            // 교체창으로 교체됬으면 타이머 OFF
            if (gameMgr.CheckPlayerChange())
            {
                timer.Active = false;
                return;
            }

            playerMgr.ActiveSetItemEffect(false, true, false);

            // 기록이 변경됬을수 있음
            gameInterface.RefreshPlayerRecord();

            gameMgr.skillCasting.RefreshGamePlayers();
            // The AI's pitch and steal choices are computed before the pitcher takes the ball in
            // its throwing hand.
            gameMgr.CalcAIPitchAndSteal();
            ballMgr.CatchTheBall(defenseTeam.pitcher.playerThrowHand);
        }

        protected override void OnUpdatePitchAndSteal()
        {
            if (timer.Active)
            {
                gameMgr.SetGameState(StateType.ThrowWait);
            }
        }

        protected override void OnEnterThrowStart()
        {
            if (defenseTeam.pitcher != null)
            {
                defenseTeam.pitcher.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bPitcherThrow.ToString(), 1);    	// 투구 동작
            }

            // Steal is switched off at throw start only when the defense AI is not in
            // SIMULATION_TIME_BASE mode.
            if (!Singleton<GameGlobal>.Inst.gameMgr.defenseAIMgr.SIMULATION_TIME_BASE)
            {
                playerMgr.ActiveSteal(false);
            }

        }

        protected override void OnEnterThrow()
        {
            ballMgr.SetBallType(BallType.PitchBall);
            gameSound.PlaySound(EffectSoundType.PitchBall);
            // Stores the pitcher's throwing-hand position as the release point for the simulated
            // pitch.
            GameUtil.aiSimulPitchStart = defenseTeam.pitcher.playerThrowHand.transform.position;
            if (gameInfo.aiBunt)
            {
                gameInterface.OnPressBunt(gameInfo.buntType);
            }

            defenseTeam.pitcher.IncPitchCount(1);
        }

        protected override void OnUpdateThrow()
        {
            // The flight ends when no spline ball exists or pitchRatio reaches 1. Unless a hit
            // happened, a pitch ball is destroyed and the state moves to ThrowEnd.
            if (ballMgr.splineBall == null || 1f <= ballMgr.pitchRatio)
            {
                if (gameInfo.isHit == false)
                {
                    if (ballMgr.ballType == BallType.PitchBall)
                        ballMgr.DestroyBall();

                    gameMgr.SetGameState(StateType.ThrowEnd);
                }
            }
            else
            {
                // Clamping the timer to at least 0.05 means the ball is never placed at an earlier
                // point of its flight.
                if (timer.Time < 0.05f) timer.Time = 0.05f;
                ballMgr.UpdateBallLocation(timer.Time, gameInfo.ballSpeed);
            }

            float updateTimer = 0f;
            if (gameInfo.aiSwing)
            {
                // Swing timing adds the hit motion time and divides by ball speed. For example, a
                // timer of 0.3, a motion time of 0.2 and a ball speed of 1 give 0.5, so a hitRatio
                // of 0.45 triggers the swing.
                updateTimer = (timer.Time + Singleton<GameGlobal>.Inst.hitMotionTime) / gameInfo.ballSpeed;
            }
            else if (gameInfo.aiBunt)
            {
                updateTimer = (timer.Time + Singleton<GameGlobal>.Inst.buntTiming) / gameInfo.ballSpeed;
            }

            // The pitchRatio check forces a pending swing or bunt at the latest when the ball
            // arrives. Clearing aiSwing or aiBunt first makes it fire only once.
            if (updateTimer > gameInfo.hitRatio || 1f <= ballMgr.pitchRatio)
            {
                if (gameInfo.aiSwing)
                {
                    gameInfo.aiSwing = false;
                    gameInterface.OnSwing(true);
                }
                else if (gameInfo.aiBunt)
                {
                    gameInfo.aiBunt = false;
                    gameInterface.OnBunt(true);
                }
            }
        }

        protected override void OnEnterTurnEnd()
        {
            base.OnEnterTurnEnd();
        }
    }
}
