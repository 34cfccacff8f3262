/*
 * Plays a network match with both teams under AI control. Only the main client moves the state
 * machine on and sends match messages, while the other clients still run the ball and camera
 * locally. In each at-bat the main client reports admission, ball count, defense form and throw
 * readiness through Instance.matchProtocol. During the throw the ball follows a spline, and the
 * main client fires the AI's swing or bunt when its timing ratio passes hitRatio. Several update
 * handlers run their base only on the main client.
 */
using Match;
using UnityEngine;

namespace Match
{
	public class NetAIPlayModule : NetPlayModule
	{
		private MatchProtocol matchProtocol
		{
			get
			{
				return Instance.matchProtocol;
			}
		}

		public override bool Initialize()
		{
			gameMgr.awayTeam.controlType = ControlType.AI;
			gameMgr.homeTeam.controlType = ControlType.AI;
			return true;
		}

		public override void Destroy()
		{
		}

		public override PlayModuleType GetModuleType()
		{
			return PlayModuleType.NetworkAI;
		}

		public override float CalcTimeScale(StateType state)
		{
			// The intro and lineup states run at 1.25 times speed; every other state uses the
			// simulation default from the common table.
			if (state == StateType.StartWait || state == StateType.Wait || state == StateType.MatchInfo || state == StateType.AttackLineupInfo || state == StateType.DefenseLineupInfo)
			{
				return 1.25f;
			}
			return GameCommonTBL.GetData(GameCommonData.SimulationDefaultSpeed);
		}

		protected override void OnEnterBatterAdmission()
		{
			gameCamera.ActiveCamera(CameraType.SingleAIPlayCamera);
			gameCamera.SetLock(true);
			playerMgr.CreateBatter();
			GameRecorder.OnEnterAtBat(attackTeam.curBatter, defenseTeam.pitcher);
			gameInterface.OnReset();
			gameInterface.RefreshPlayerStatus();
			gameInterface.RefreshPlayerRecord();
			// The fielders take their formation for this batter, as the base admission does.
			defenseTeam.defenseForm.Reset();
			gameMgr.AdjustDefenseFormation();
		}

		protected override void OnUpdateBatterAdmission()
		{
			// Turning the timer off makes the main client send admission complete once.
			if (SinglePlayModule.timer.Active && gameInfo.mainClient)
			{
				SinglePlayModule.timer.Active = false;
				matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.BatterAdmissionComplete);
			}
		}

		protected override void OnEnterPitchAndSteal()
		{
			gameCamera.ActiveCamera(CameraType.SingleAIPlayCamera);
			gameCamera.SetLock(true);
			if (gameInfo.mainClient)
			{
				// When a player change is pending, the timer is stopped so OnUpdatePitchAndSteal
				// does not move on to ThrowWait.
				if (gameMgr.CheckPlayerChange())
				{
					SinglePlayModule.timer.Active = false;
					return;
				}
				gameInterface.RefreshPlayerRecord();
				gameMgr.CalcAIPitchAndSteal();
				matchProtocol.OnSend_N_MATCH_BALL_COUNT(true);
				matchProtocol.OnSend_N_MATCH_SWITCH_DEFFORM();
			}
			ballMgr.CatchTheBall(defenseTeam.pitcher.playerThrowHand);
		}

		protected override void OnUpdatePitchAndSteal()
		{
			if (SinglePlayModule.timer.Active && gameInfo.mainClient)
			{
				gameMgr.SetGameState(StateType.ThrowWait);
			}
		}

		protected override void OnEnterThrowWait()
		{
			if (gameInfo.mainClient)
			{
				matchProtocol.OnSend_N_MATCH_PREPARE2THROW_PITCHER_COMPLETE();
				matchProtocol.OnSend_N_MATCH_PREPARE2THROW_BATTER_COMPLETE();
			}
		}

		protected override void OnUpdateThrowWait()
		{
		}

		protected override void OnEnterThrowStart()
		{
			if (defenseTeam.pitcher != null)
			{
				defenseTeam.pitcher.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bPitcherThrow.ToString(), 1);
			}
			if (!gameInfo.mainClient)
			{
				gameMgr.skillCasting.RefreshGamePlayers();
			}
			if (!Singleton<GameGlobal>.Inst.gameMgr.defenseAIMgr.SIMULATION_TIME_BASE)
			{
				playerMgr.ActiveSteal(false);
			}
		}

		protected override void OnEnterThrow()
		{
			ballMgr.SetBallType(BallType.PitchBall);
			BallData ballData = BallDataTBL.GetBallData(gameInfo.pitchID, true);
			// The spline starts at the stored aiSimulPitchStart, which is only then set to the
			// pitcher's hand position, so each pitch uses the position saved by the one before.
			ballMgr.BuildSplinePoint(ballData, gameInfo.ballMovement, GameUtil.aiSimulPitchStart, gameInfo.pitchPos, true);
			GameUtil.aiSimulPitchStart = defenseTeam.pitcher.playerThrowHand.transform.position;
			gameSound.PlaySound(EffectSoundType.PitchBall);
			if (gameInfo.aiBunt)
			{
				gameInterface.OnPressBunt(gameInfo.buntType);
			}
		}

		protected override void OnUpdateThrow()
		{
			if (ballMgr.splineBall == null || ballMgr.pitchRatio >= 1f)
			{
				if (!gameInfo.isHit && gameInfo.mainClient)
				{
					if (ballMgr.ballType == BallType.PitchBall)
					{
						ballMgr.DestroyBall();
					}
					gameMgr.SetGameState(StateType.ThrowEnd);
				}
			}
			else
			{
				// The time is held at 0.05 seconds or more before it places the ball.
				if (SinglePlayModule.timer.Time < 0.05f)
				{
					SinglePlayModule.timer.Time = 0.05f;
				}
				ballMgr.UpdateBallLocation(SinglePlayModule.timer.Time, gameInfo.ballSpeed);
			}
			if (gameInfo.mainClient)
			{
				float num = 0f;
				// The ratio is elapsed time plus the swing motion or bunt lead time, over ball
				// speed: 0.3 plus 0.2 at speed 1.0 gives 0.5. The action fires once that passes
				// hitRatio or the pitch arrives, and clearing the flag makes it fire once.
				if (gameInfo.aiSwing)
				{
					num = (SinglePlayModule.timer.Time + Singleton<GameGlobal>.Inst.hitMotionTime) / gameInfo.ballSpeed;
				}
				else if (gameInfo.aiBunt)
				{
					num = (SinglePlayModule.timer.Time + Singleton<GameGlobal>.Inst.buntTiming) / gameInfo.ballSpeed;
				}
				if (num > gameInfo.hitRatio || ballMgr.pitchRatio >= 1f)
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
		}

		protected override void OnUpdateThrowEnd()
		{
			if (gameInfo.mainClient)
			{
				base.OnUpdateThrowEnd();
			}
		}

		protected override void OnEnterTurnEnd()
		{
			if (gameInfo.hitResult == HitResult.Strike || gameInfo.hitResult == HitResult.Ball)
			{
				Debug.Log("bug");
			}
			base.OnEnterTurnEnd();
		}

		protected override void OnUpdateTurnEnd()
		{
			if (gameInfo.mainClient)
			{
				base.OnUpdateTurnEnd();
			}
		}

		protected override void OnUpdateControl()
		{
			if (gameInfo.mainClient)
			{
				base.OnUpdateControl();
			}
		}

		protected override void OnUpdateHomeRun()
		{
			if (gameInfo.mainClient)
			{
				base.OnUpdateHomeRun();
			}
		}

		protected override void OnUpdateScore()
		{
			if (gameInfo.mainClient)
			{
				base.OnUpdateScore();
			}
		}

		protected override void OnUpdateChangeInningEnd()
		{
			if (gameInfo.mainClient)
			{
				base.OnUpdateChangeInningEnd();
			}
		}

		protected override void OnEnterGameEnd()
		{
			base.OnEnterGameEnd();
			// Releases the camera lock set during admission and pitching.
			gameCamera.SetLock(false);
		}
	}
}
