/*
 * Runs a timed homerun challenge on top of the derby module. On match info it buffs the current
 * batter and goes straight to batter admission, and pitcher admission then counts down three
 * seconds before the first pitch. Each entry to pitch-and-steal either ends the round once
 * remainTime has run out, or resets the batter's burning stats and picks a cycling target or a
 * special ball; when either is shown, the pitch waits two seconds before ThrowWait. specialBallID,
 * chosen there, is later read for pitch type and speed, for collection on a homerun, and for point
 * multipliers in OnHit and OnHomerun.
 */
using UnityEngine;

namespace Match
{
	public class HomerunModeModule : HomerunDerbyModule
	{
		protected const float homerunEffectTime = 1f;

		protected const float cyclingEffectTime = 2f;

		protected const float specialEffectTime = 2f;

		protected bool isBurningStat;

		protected const float homerunEndTime = 2f;

		/// <summary>
		/// Row of HomerunSpecialBallTBL for the current pitch; each reader tests -1 &lt;
		/// specialBallID before looking it up, so -1 means a plain pitch.
		/// </summary>
		protected int specialBallID = -1;

		public override bool Initialize()
		{
			base.Initialize();
			// Loaded after base.Initialize, so these table values take the place of any the base
			// assigned.
			hrBonusTime = HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_BonusTime);
			hrBonusDistance = HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_BonusTimeDistance);
			// The pitcher is later placed at this throw distance in OnEnterPitchAndSteal.
			ballMgr.SetThrowDistance(GameConfigTBL.GetData(GameConfigType.ThrowDistance));
			hrDerby.hrInfo.onBurningStart = gameInterface.OnBurningStart;
			return true;
		}

		public override void Destroy()
		{
			base.Destroy();
		}

		public override PlayModuleType GetModuleType()
		{
			return PlayModuleType.HomerunMode;
		}

		public override void OnUpdate(StateType state)
		{
			base.OnUpdate(state);
		}

		protected override void OnEnterWait()
		{
			// This mode has nothing to wait for and moves on to match info at once.
			gameMgr.SetGameState(StateType.MatchInfo);
		}

		protected override void OnEnterMatchInfo()
		{
			base.OnEnterMatchInfo();
			gameSound.StopSound(EffectSoundType.CrowdIdle);
			gameSound.PlaySound(EffectSoundType.CrowdIdleFullcount);
			// The batter is prepared here: hit parameter 1, the power-buff adjustment and the
			// table's contact and power bonuses added to buffStatus; RefreshStatus then recomputes
			// the stats so the buffs count from the first pitch.
			attackTeam.curBatter.hitParamID = 1;
			hrDerby.hrInfo.AdjustPowerBuff(attackTeam.curBatter);
			attackTeam.curBatter.playerBase.buffStatus.Add(PlayerAddStat.B_LContact, (int)HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_PlusContact));
			attackTeam.curBatter.playerBase.buffStatus.Add(PlayerAddStat.B_RContact, (int)HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_PlusContact));
			attackTeam.curBatter.playerBase.buffStatus.Add(PlayerAddStat.B_Power, (int)HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_PlusPower));
			attackTeam.curBatter.playerStatus.RefreshStatus();
			gameInterface.OnReset();
			// Starts the shared timer for the admission scenes; hrModeStartTime is the countdown
			// value that OnUpdatePitcherAdmission keeps updating.
			SinglePlayModule.timer.Active = true;
			gameInfo.hrModeStartTime = 3f;
			// The order is MatchInfo, then BatterAdmission, then PitcherAdmission, then
			// PitchAndSteal.
			gameMgr.SetGameState(StateType.BatterAdmission);
		}

		protected override void OnUpdateMatchInfo()
		{
		}

		protected override void OnEnterAttackLineupInfo()
		{
		}

		protected override void OnUpdateAttackLineupInfo()
		{
		}

		protected override void OnEnterPitcherAdmission()
		{
			gameCamera.ActiveBatterCamera(attackTeam.curBatter.isLeftHand);
			gameCamera.camera.nearClipPlane = 2f;
			gameInterface.OnReset();
			playerMgr.ActiveSetItemEffect(true, true, false);
		}

		protected override void OnUpdatePitcherAdmission()
		{
			if (SinglePlayModule.timer.Active)
			{
				float num = 3f;
				// Counts down from 3: at a timer of 1.2 it shows 1.8; once the time passes 3 the
				// timer is switched off and the first pitch starts, and on that frame the shown
				// value can dip just below zero.
				gameInfo.hrModeStartTime = num - SinglePlayModule.timer.Time;
				if (SinglePlayModule.timer.Time > num)
				{
					SinglePlayModule.timer.Active = false;
					gameMgr.SetGameState(StateType.PitchAndSteal);
				}
			}
		}

		protected override void OnEnterBatterAdmission()
		{
			playerMgr.ActiveSetItemEffect(true, true, false);
			directionPlayTime = 0f;
			if (attackTeam.curBatter.isLeftHand)
			{
				gameMgr.PlayDirection(IngameDirectionType.BatterAdmission_L, out directionTime);
			}
			else
			{
				gameMgr.PlayDirection(IngameDirectionType.BatterAdmission_R, out directionTime);
			}
		}

		protected override void OnUpdateBatterAdmission()
		{
			// Leaves after 4 seconds on the active timer, or at once while the left mouse button
			// is held down.
			if ((SinglePlayModule.timer.Active && SinglePlayModule.timer.Time > 4f) || Input.GetMouseButton(0))
			{
				SinglePlayModule.timer.Active = false;
				gameMgr.SetGameState(StateType.PitcherAdmission);
			}
		}

		protected override void OnEnterPitchAndSteal()
		{
			isCalcTime = true;
			gameCamera.ActiveBatterCamera(attackTeam.curBatter.isLeftHand);
			gameCamera.camera.nearClipPlane = 2f;
			gameInterface.OnStartTime(0);
			ballMgr.Reset();
			ballMgr.CatchTheBall(defenseTeam.pitcher.playerThrowHand);
			// While time remains another pitch is set up; otherwise the round is recorded as
			// finished and the game ends.
			if (0f < remainTime)
			{
				defenseTeam.pitcher.SetPosition(new Vector3(-0.3f, 0.0f, ballMgr.throwDistance), true, false);
				gameInterface.OnReset();
				playerMgr.ActiveSetItemEffect(false, true, true);
				gameInfo.ResetResult();
				// While burning, the dynamic stats are set to the table's burning contact and
				// power, and otherwise cleared, so the boost holds only for pitches thrown while
				// burning; RefreshStatus then applies the change.
				if (hrDerby.hrInfo.isBurning)
				{
					attackTeam.curBatter.playerBase.dyncStatus.Set(PlayerAddStat.B_LContact, (int)HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_BurningContact));
					attackTeam.curBatter.playerBase.dyncStatus.Set(PlayerAddStat.B_RContact, (int)HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_BurningContact));
					attackTeam.curBatter.playerBase.dyncStatus.Set(PlayerAddStat.B_Power, (int)HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_BurningPower));
				}
				else
				{
					attackTeam.curBatter.playerBase.dyncStatus.Reset();
				}
				attackTeam.curBatter.playerStatus.RefreshStatus();
				// During a cycling chase one direction is picked uniformly, since Range(0, 3)
				// returns 0, 1 or 2, and shown as the bullseye. The markers are cleared first, no
				// special ball is used, and isCalcTime false makes OnUpdatePitchAndSteal hold the
				// pitch.
				if (isCyclingHomerun)
				{
					hrDir.Reset();
					int num3 = UnityEngine.Random.Range(0, 3);
					if (num3 == 0)
					{
						hrDir.left = true;
					}
					else if (num3 == 1)
					{
						hrDir.center = true;
					}
					else if (num3 == 2)
					{
						hrDir.right = true;
					}
					gameInterface.OnStadiumHR(stadiumLeft: false, stadiumCenter: false, stadiumRight: false);
					gameInterface.OnStadiumHR(hrDir.left, hrDir.center, hrDir.right);
					gameInterface.OnBullsEye(hrDir.left, hrDir.center, hrDir.right);
					isCalcTime = false;
					specialBallID = -1;
				}
				else
				{
					// The choice depends on the group, total count, combo, total points, play time
					// minus remaining time cut to an int, and a roll from 0 to 99.
					specialBallID = HomerunSpecialBallTBL.GetBallType(hrDerby.hrInfo.specialGroupID, userPlayer.totalCount, hrCombo, hrPoint.totalPoint, (int)(HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_PlayTime) - remainTime), UnityEngine.Random.Range(0, 100));
					if (-1 < specialBallID)
					{
						isCalcTime = false;
						gameInterface.OnSpecialBall(specialBallID);
						gameSound.PlaySound(EffectSoundType.BallAppear);
					}
				}
				// Only a plain pitch moves on here; a special ball or a cycling target leaves
				// isCalcTime false, so OnUpdatePitchAndSteal moves on after the display.
				if (isCalcTime)
				{
					gameMgr.SetGameState(StateType.ThrowWait);
				}
			}
			else
			{
				hrDerby.rounds.RoundFinish(hrDerby.roundNumber);
				gameMgr.SetGameState(StateType.GameEnd);
			}
		}

		protected override void OnUpdatePitchAndSteal()
		{
			if (SinglePlayModule.timer.Active)
			{
				// While the timer runs, a special ball or a cycling target keeps the pitch back
				// for 2 seconds; with the timer inactive there is no hold.
				if (-1 < specialBallID && SinglePlayModule.timer.Time < 2f)
				{
					return;
				}
				if (isCyclingHomerun && SinglePlayModule.timer.Time < 2f)
				{
					return;
				}
			}
			// isCalcTime makes the switch happen once; for a plain pitch it is already true and
			// nothing happens here.
			if (!isCalcTime)
			{
				isCalcTime = true;
				gameMgr.SetGameState(StateType.ThrowWait);
			}
		}

		protected override void OnExitPitchAndSteal()
		{
			float num = 0f;
			gameInfo.pitchID = defenseTeam.pitcher.playerStatus.GetFirstPitchID();
			gameInfo.pitchRelease = PitchRelease.Normal;
			// Table speeds are scaled by 0.001, so a table value of 1500 gives a ball speed of
			// 1.5.
			num = HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_BallSpeed) * 0.001f;
			if (-1 < specialBallID)
			{
				HomerunSpecialBallData data;
				data = HomerunSpecialBallTBL.GetData(specialBallID);
				if (data != null)
				{
					// Kind 2 swaps in the pitch type in effect1 with movement effect2 and speed
					// effect3 / 1000, but only when the pitcher has that pitch (pitchID above 0).
					// Kind 1 changes only the speed, to effect1 / 1000.
					if (data.specialBallKind == 2)
					{
						PlayerPitchStat pitch = defenseTeam.pitcher.playerStatus.GetPitch((PitchType)data.specialBallEffect1);
						if (0 < pitch.pitchID)
						{
							gameInfo.pitchID = pitch.pitchID;
							pitch.move = data.specialBallEffect2;
							num = data.specialBallEffect3 * 0.001f;
						}
					}
					else if (data.specialBallKind == 1)
					{
						num = data.specialBallEffect1 * 0.001f;
					}
				}
			}
			aiFunc.CalcPitching(defenseTeam.pitcher, false);
			GameInfo obj = gameInfo;
			// Written after CalcPitching, so the pitch and its indicator land on a random point
			// within 0.1 of the strike-zone centre.
			Vector2 vector = Utility.strikeZoneCenter + UnityEngine.Random.insideUnitCircle * 0.1f;
			gameInfo.pitchIndicatorPos = vector;
			obj.pitchPos = vector;
			gameInfo.ballSpeed = num;
		}

		protected override void OnEnterHit()
		{
			// Capped before the base handles the hit, so scoring and the burning gauge use the
			// capped distance.
			gameInfo.impactDistance = Mathf.Min(gameInfo.impactDistance, HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_MaxDistance));
			base.OnEnterHit();
			if (!gameInfo.isFoul)
			{
				if (!hrDerby.hrInfo.isBurning)
				{
					// The gauge grows by distance over BurningMax for each fair hit: 120 against a
					// maximum of 600 adds 0.2. It does not grow while already burning.
					hrDerby.hrInfo.AddBurning(gameInfo.impactDistance / HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_BurningMax));
				}
				GameKeeper.OnSend_N_HOMERUNMODE_DATA(hrPoint.totalPoint, gameInfo.hitResult == HitResult.Homerun, userPlayer.maxCombo, (int)userPlayer.maxDistance);
			}
		}

		protected override void OnExitTurnEnd()
		{
			base.OnExitTurnEnd();
			// The chase ends on a foul, a take, or a swing that scored neither cycling nor aim
			// points, and the targets are cleared. The homerun that starts a chase sets
			// cyclingPoint, so that turn keeps it going.
			if ( isCyclingHomerun && ( gameInfo.isFoul || !gameInfo.isSwing || (hrPoint.cyclingPoint == 0 && hrPoint.aimHomerunPoint == 0) ) )
			{
				hrDir.Reset();
				isCyclingHomerun = false;


				gameInterface.OnStadiumHR(false, false, false);
			}
		}

		protected override void OnEnterHomeRun()
		{
			if (-1 < specialBallID)
			{
				HomerunSpecialBallData data = HomerunSpecialBallTBL.GetData(specialBallID);
				// Only kind 4 special balls are collected, and only when hit for a homerun.
				if (data != null && data.specialBallKind == 4)
				{
					hrDerby.hrInfo.AddSpecialBall(data.specialBallUID);
				}
			}
			gameInterface.OnStadiumHR(hrDir.left, hrDir.center, hrDir.right);
		}

		protected override void OnUpdateHomeRun()
		{
			// When the first bounce hit a target mesh, TurnEnd is held for up to 1 second of the
			// active timer.
			if ( SinglePlayModule.timer.Active && SinglePlayModule.timer.Time < 1f && ballMgr.ballPhysics.GetBallBounceItem(0).GetImapctMeshAttribute() == MeshAttribute.TG_Target )
			{
				return;
			}
			gameMgr.SetGameState(StateType.TurnEnd);
		}

		protected override void OnEnterGameEnd()
		{
		}

		protected override void OnUpdateGameEnd()
		{
			// Moves on to exit 2 seconds into game end, but only while the timer is active.
			if (SinglePlayModule.timer.Active && SinglePlayModule.timer.Time > 2f)
			{
				gameMgr.SetGameState(StateType.GameExit);
			}
		}

		protected override void OnEnterGameExit()
		{
			base.OnEnterGameExit();
		}

		protected override void OnUpdateGameExit()
		{
		}

		protected override void OnExitGameExit()
		{
		}

		protected override void OnHit()
		{
			// A fair hit that is not a homerun scores distance points from the table plus the
			// fixed hit point. Burning sets the multiplier, and a kind 3 special ball multiplies
			// it by effect1.
			hrPoint.distancePoint = HomerunDistancePointTBL.GetPoint(gameInfo.impactDistance);
			hrPoint.hitPoint = (int)HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_HitPoint);
			if (hrDerby.hrInfo.isBurning)
			{
				hrPoint.burningMult = (int)HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_BurningEffect);
			}
			if (-1 < specialBallID)
			{
				HomerunSpecialBallData data = HomerunSpecialBallTBL.GetData(specialBallID);
				if (data != null && data.specialBallKind == 3)
				{
					hrPoint.burningMult *= data.specialBallEffect1;
				}
			}
			gameInterface.OnHRResult(HRGameResult.Hit, hrPoint.totalPoint);
			base.OnHit();
		}

		protected override void OnHomerun()
		{
			hrPoint.distancePoint = HomerunDistancePointTBL.GetPoint(gameInfo.impactDistance);
			hrPoint.homerunPoint = (int)HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_HomerunPoint);
			// num is the shown multiplier: 1, times BurningEffect while burning, times effect1 for
			// a kind 3 ball. With 30 distance and 100 homerun points, burning 2 and effect 3, it
			// shows 130 * 6 = 780.
			int num = 1;
			if (Instance.dataMgr.hrDerby.hrInfo.isBurning)
			{
				num *= (int)HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_BurningEffect);
			}
			if (-1 < specialBallID)
			{
				HomerunSpecialBallData data = HomerunSpecialBallTBL.GetData(specialBallID);
				if (data != null && data.specialBallKind == 3)
				{
					num *= data.specialBallEffect1;
				}
			}
			int num2 = (hrPoint.distancePoint + hrPoint.homerunPoint) * num;
			gameInterface.OnHRResult(HRGameResult.Homerun, num2, 0, num);
			// comboPoint is hrCombo times ComboPoint, so with ComboPoint 10 a combo of 3 gives 30.
			hrCombo++;
			if (hrCombo > 0)
			{
				hrPoint.comboPoint = hrCombo * (int)HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_ComboPoint);
				gameInterface.OnHRResult(HRGameResult.Combo, hrPoint.comboPoint, hrCombo);
			}
			// A homerun whose first bounce hit a target mesh adds that target's crash points when
			// the table has an entry for it.
			if (ballMgr.ballPhysics.GetBallBounceItem(0).GetImapctMeshAttribute() == MeshAttribute.TG_Target)
			{
				HomerunCrashPointData data2 = HomerunCrashPointTBL.GetData(ballMgr.ballPhysics.GetBallBounceItem(0).GetTargetID());
				if (data2 != null)
				{
					hrPoint.objectPoint = data2.objectCrashPoint;
					gameInterface.OnHRResult(HRGameResult.Crash, hrPoint.objectPoint);
				}
			}
			if (isCyclingHomerun)
			{
				// LRValue splits the field: below -15 is left, -15 up to 15 is centre, 15 and
				// above is right. A landing of 20 with the right target marked scores AimHomerun.
				if ((gameInfo.LRValue < -15f && hrDir.left) || (-15f <= gameInfo.LRValue && gameInfo.LRValue < 15f && hrDir.center) || (15f <= gameInfo.LRValue && hrDir.right))
				{
					hrPoint.aimHomerunPoint = (int)HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_AimHomerun);
					gameInterface.OnHRResult(HRGameResult.BullsEye, hrPoint.aimHomerunPoint);
				}
			}
			else
			{
				// Outside a chase, each homerun marks its direction; once hrDir.cycling is true
				// the chase starts, cycling points are given, and the next OnEnterPitchAndSteal
				// picks targets.
				if (gameInfo.LRValue < -15f)
				{
					hrDir.left = true;
				}
				else if (gameInfo.LRValue < 15f)
				{
					hrDir.center = true;
				}
				else
				{
					hrDir.right = true;
				}
				if (hrDir.cycling)
				{
					isCyclingHomerun = true;
					hrPoint.cyclingPoint = (int)HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_CyclingHomerun);
					gameInterface.OnHRResult(HRGameResult.Cycling, hrPoint.cyclingPoint);
				}
			}
			// burningMult is set the same way as num above, for the base handling that follows.
			if (hrDerby.hrInfo.isBurning)
			{
				hrPoint.burningMult = (int)HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_BurningEffect);
			}
			if (-1 < specialBallID)
			{
				HomerunSpecialBallData data3 = HomerunSpecialBallTBL.GetData(specialBallID);
				if (data3 != null && data3.specialBallKind == 3)
				{
					hrPoint.burningMult *= data3.specialBallEffect1;
				}
			}
			// Called last so the base sees every hrPoint field set above.
			base.OnHomerun();
		}
	}
}
