public partial class DefenseAI : PlayerAI
{
	private void UpdateFlyCatchFail()
	{
		// Fires the catch animation once the motion start time has passed. Recording the Catch
		// value here is what the later !GetValueDelegate(Catch) tests read, so after the catch
		// starts, none of the approach, stop or slow-down steps below run again.
		if (this.MotionStartTime < this.m_Manager.CurTime && !this.GetValueDelegate(DefenseValueType.Catch))
		{
			this.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartCatch.ToString(), true, 0);
			this.AddValueDelegate(DefenseValueType.Catch, true);
		}
		if (!this.GetValueDelegate(DefenseValueType.Catch))
		{
			// Within one second of ReachTime, starts one rotation toward the world origin. The
			// IsStart check keeps an active rotation from being restarted on every update. The
			// foot position's y is zeroed so the turn stays in the ground plane. For example, feet
			// at (10, 0.1, 20) give the direction (-10, 0, -20).
			if (this.m_Manager.CurTime + 1f >= this.ReachTime && !this.Rotator.IsStart)
			{
				UnityEngine.Vector3 v = this.m_Player.GetFootStepPos();
				v.y = 0f;
                this.m_Player.aiDefense.Rotator.SetRotate(UnityEngine.Vector3.zero - v, 1.3f, -1f);
			}
			// Once ReachTime has passed, the player plays the stop step (StepType 7). The Stop
			// value makes this a one-time transition.
			if (this.m_Manager.CurTime > this.ReachTime && !this.GetValueDelegate(DefenseValueType.Stop))
			{
				this.AddValueDelegate(DefenseValueType.Stop, true);
				this.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), 7);
				this.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartStep.ToString(), false, 0);
			}
			// Within 3 units of the target, switches from running to a slow-down step chosen by
			// RunType: 1→1, 3→8, 4→10, 5→2, 6→3. Any other RunType leaves StepType as it was, but
			// StartStep still fires. The SlowDown value keeps this from repeating on later
			// updates.
			if (!this.GetValueDelegate(DefenseValueType.SlowDown) && UnityEngine.Vector3.Distance(this.Position, this.m_TargetPos) < 3f)
			{
				this.AddValueDelegate(DefenseValueType.SlowDown, true);
				int runType = this.RunType;
				if (runType != 1)
				{
					if (runType != 3)
					{
						if (runType != 4)
						{
							if (runType != 5)
							{
								if (runType == 6)
								{
									this.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), 3);
								}
							}
							else
							{
								this.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), 2);
							}
						}
						else
						{
							this.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), 10);
						}
					}
					else
					{
						this.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), 8);
					}
				}
				else
				{
					this.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), 1);
				}
				this.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartStep.ToString(), false, 0);
				// Infielders also report the slow-down to the manager as a base-cover event.
				if (this.IsInFielder)
				{
					this.m_Manager.Event_BaseCoverSlowDown(DEFENSE_ACTION.eDR_BASE_COVER_SLOW_DOWN);
				}
                // Re-plans the remaining movement from the current time and position so the player
                // still arrives at m_TargetPos exactly at ReachTime.
                this.SetupMoveDelegate(this.m_Manager.CurTime, this.ReachTime, this.Position, this.m_TargetPos);
			}
		}
	}

	private void UpdateFlyCatch()
	{
		// Until StartTime, the player is held at the original position every update. The approach
		// logic only starts after that.
		if (this.m_Manager.CurTime <= this.StartTime)
		{
			this.m_Player.SetPosition(this.m_vOrigPos, true, false);
		}
		else
		{
			// The player has stopped but not yet caught the ball. Idle waiting is refreshed, and a
			// new random wait is scheduled each time FlyRandomWaitTime expires.
			if (this.GetValueDelegate(DefenseValueType.Stop) && !this.GetValueDelegate(DefenseValueType.Catch))
			{
				this.UpdateRadomFlyBallWait();
				if (this.FlyRandomWaitTime < this.m_Manager.CurTime)
				{
					this.SetupRandomFlyBallWait(false);
				}
			}
			// When the motion start time passes, the catch animation starts once. Catch types 205,
			// 206, 307, 308 and 802 skip the quick turn toward the origin, and so does the player
			// in the ePP_C role.
			if (this.MotionStartTime < this.m_Manager.CurTime && !this.GetValueDelegate(DefenseValueType.Catch))
			{
				int catchType = this.CatchType;
				if (catchType != 205 && catchType != 206 && catchType != 307 && catchType != 308 && catchType != 802)
				{
					if (this.m_Player.playerRole != E_PLAYER_POSITION.ePP_C)
					{
						this.Rotator.SetRotate(UnityEngine.Vector3.zero - this.Position, 0.2f, -1f);
					}
				}
				this.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartCatch.ToString(), true, 0);
				this.AddValueDelegate(DefenseValueType.Catch, true);
			}
			// After slowing down, the player turns toward the origin within one second of
			// ReachTime. When ReachTime passes without a catch, the player stops (StepType 7) and
			// the random fly-ball wait is armed, which the Stop-but-no-Catch block above then
			// keeps refreshing.
			if (this.GetValueDelegate(DefenseValueType.SlowDown))
			{
				if (this.m_Manager.CurTime + 1f >= this.ReachTime && !this.Rotator.IsStart)
				{
					UnityEngine.Vector3 v = this.m_Player.GetFootStepPos();
					v.y = 0f;
                    this.m_Player.aiDefense.Rotator.SetRotate(UnityEngine.Vector3.zero - v, 1f, -1f);
				}
				if (this.m_Manager.CurTime > this.ReachTime && !this.GetValueDelegate(DefenseValueType.Stop) && !this.GetValueDelegate(DefenseValueType.Catch))
				{
					this.AddValueDelegate(DefenseValueType.Stop, true);
					this.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), 7);
					this.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartStep.ToString(), false, 0);
					this.SetupRandomFlyBallWait(true);
				}
			}
			// This is the approach phase: the player has neither slowed nor stopped. How the run
			// ends depends on BallCatchMoveType.
			if (!this.GetValueDelegate(DefenseValueType.SlowDown) && !this.GetValueDelegate(DefenseValueType.Stop))
			{
				if (this.BallCatchMoveType == BALL_CATCH_MOVE_TYPE.DefaultRun && !this.GetValueDelegate(DefenseValueType.Catch) && !this.GetValueDelegate(DefenseValueType.Stop))
				{
					// DefaultRun slows down within 3 units of the target, using the same
					// RunType-to-StepType table as UpdateFlyCatchFail. It also clears any pending
					// StartRun trigger so the run does not restart after the step.
					if (UnityEngine.Vector3.Distance(this.Position, this.m_TargetPos) < 3f)
					{
						this.AddValueDelegate(DefenseValueType.SlowDown, true);
						int runType = this.RunType;
						if (runType != 1)
						{
							if (runType != 3)
							{
								if (runType != 4)
								{
									if (runType != 5)
									{
										if (runType == 6)
										{
											this.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), 3);
										}
									}
									else
									{
										this.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), 2);
									}
								}
								else
								{
									this.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), 10);
								}
							}
							else
							{
								this.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), 8);
							}
						}
						else
						{
							this.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), 1);
						}
						this.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartStep.ToString(), false, 0);
						this.m_Player.parameter.ResetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartRun.ToString());
						if (this.IsInFielder)
						{
							this.m_Manager.Event_BaseCoverSlowDown(DEFENSE_ACTION.eDR_BASE_COVER_SLOW_DOWN);
						}
                        this.SetupMoveDelegate(this.m_Manager.CurTime, this.ReachTime, this.Position, this.m_TargetPos);
					}
				}
				else if (this.BallCatchMoveType == BALL_CATCH_MOVE_TYPE.FullSpeedStop && !this.GetValueDelegate(DefenseValueType.Catch))
				{
					// FullSpeedStop keeps full speed and stops only within 2 units of the target.
					// The stop also requires more than 0.5 s left before MotionStartTime. Example:
					// at CurTime 4.0 with MotionStartTime 4.4 there is no stop, because 4.4 is not
					// greater than 4.5. RunType 5 stops with StepType 5, 6 with 6, and every other
					// RunType with 4.
					int runType = this.RunType;
					if (runType == 5)
					{
						if (!this.GetValueDelegate(DefenseValueType.Stop) && UnityEngine.Vector3.Distance(this.Position, this.m_TargetPos) < 2f && this.MotionStartTime > this.m_Manager.CurTime + 0.5f)
						{
							this.AddValueDelegate(DefenseValueType.Stop, true);
							this.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), 5);
							this.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartStep.ToString(), false, 0);
						}
					}
					else if (runType != 6)
					{
						if (!this.GetValueDelegate(DefenseValueType.Stop) && UnityEngine.Vector3.Distance(this.Position, this.m_TargetPos) < 2f && this.MotionStartTime > this.m_Manager.CurTime + 0.5f)
						{
							this.AddValueDelegate(DefenseValueType.Stop, true);
							this.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), 4);
							this.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartStep.ToString(), false, 0);
						}
					}
					else if (!this.GetValueDelegate(DefenseValueType.Stop) && UnityEngine.Vector3.Distance(this.Position, this.m_TargetPos) < 2f && this.MotionStartTime > this.m_Manager.CurTime + 0.5f)
					{
						this.AddValueDelegate(DefenseValueType.Stop, true);
						this.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), 6);
						this.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartStep.ToString(), false, 0);
					}
				}
			}
		}
	}

	public void BodyRotation_BallOrCatcher()
	{
		// Any running rotation is cancelled before the instant LookAt, so the two turns do not
		// compete.
		this.Rotator.ResetRotator();
		// Until the catch is done, the player faces the ball projected onto the ground. Afterwards
		// the player faces the manager's catcher position.
		if (!this.m_Manager.BallCatchDone)
		{
			UnityEngine.Vector3 ballPos = this.ballMgr.GetBallPos();
			ballPos.y = 0f;
			this.m_Player.LookAt(ballPos);
		}
		else
		{
			this.m_Player.LookAt(this.m_Manager.CatcherPos);
		}
	}

	public void BodyRotation_TargetPos()
	{
		this.Rotator.ResetRotator();
		this.m_Player.LookAt(this.m_TargetPos);
	}

	public void BodyRotation_180TargetPos()
	{
		this.Rotator.ResetRotator();
		UnityEngine.Vector3 footStepPos = this.m_Player.GetFootStepPos();
		footStepPos.y = 0f;
		// Faces the point mirrored through the feet, which points away from the target. Example:
		// feet at (0,0,0) and target at (3,0,4) give a look point of (-3,0,-4). Only the foot
		// position has its y zeroed.
		this.m_Player.LookAt(footStepPos + (footStepPos - this.m_TargetPos));
	}

	public void BodyRotation_Home()
	{
		this.Rotator.ResetRotator();
		this.m_Player.LookAt(UnityEngine.Vector3.zero);
	}

	/// <summary>
	/// Stores the angle, speed and error that ThrowBall later passes on to the manager's throw. So
	/// this must be called before ThrowBall, or the previously stored values are used.
	/// </summary>
	public void SetupThrow(float fAngle, float fSpeed, THROW_ERROR_TYPE Error = THROW_ERROR_TYPE.None)
	{
		this.m_fThrowAngle = fAngle;
		this.m_fThrowSpeed = fSpeed;
		this.ThrowError = Error;
	}

	private void StartRunAndStop(float fTime, int runType = -1, bool bNormalSpeed = false)
	{
		// The direction is measured from the original position to the target, relative to the
		// player's current facing. It is used only when no explicit runType is passed.
		BALL_CATCH_DIRECTION direction = this.Is_Forehand_Or_BackHand_Or_Front_Or_Back(this.m_TargetPos - this.m_vOrigPos);
		if (runType == -1)
		{
			runType = (int)direction;
		}
		// Normal speed is encoded by adding 10 to the run type. For example, runType 2 becomes
		// RunType 12.
		if (bNormalSpeed)
		{
			runType += 10;
		}
		// The catch motion is scheduled 0.8 s before fTime. For example, fTime 3.0 gives
		// MotionStartTime 2.2.
		this.MotionStartTime = fTime - 0.8f;
		this.RunType = runType;
		this.RunTrigger(0);
		// Only players who are not infielders get the run blend set to its maximum value.
		if (!this.IsInFielder)
		{
			this.m_Player.parameter.SetParameterFLOAT(E_DEF_ANIMATOR_PARAM.RunBlend.ToString(), DefenseConst_No_TBL.Run_Blend_Max_Value);
		}
	}

	private void StartWalk(float fTime, int runType = -1)
	{
		// Starts the walk with RunTrigger(201). It turns along the vector from TargetPosition back
		// to m_vOrigPos.
		this.RunTrigger(201);
		this.Rotator.SetRotate(this.m_vOrigPos - this.TargetPosition, 0.4f, -1f);
	}

	private void StartRunAndCatch_GoFirst(BALL_CATCH_DIRECTION dir = BALL_CATCH_DIRECTION.None)
	{
		if (dir == BALL_CATCH_DIRECTION.None)
		{
			dir = this.Is_Forehand_Or_BackHand_Or_Front_Or_Back(this.m_TargetPos - this.m_vOrigPos);
		}
		BALL_CATCH_DIRECTION handSide = this.Is_Forehand_Or_BackHand(this.m_TargetPos - this.m_vOrigPos);
		// A run backwards is split by hand side: forehand gives RunType 5 and backhand gives
		// RunType 6. Front, ForeHand and BackHand use their own enum value as the RunType. Any
		// other direction leaves RunType unchanged.
		switch (dir)
		{
		case BALL_CATCH_DIRECTION.Back:
			if (handSide == BALL_CATCH_DIRECTION.ForeHand)
			{
				this.RunType = 5;
			}
			else
			{
				this.RunType = 6;
			}
			break;
		case BALL_CATCH_DIRECTION.Front:
		case BALL_CATCH_DIRECTION.ForeHand:
		case BALL_CATCH_DIRECTION.BackHand:
			this.RunType = (int)dir;
			break;
		}
		this.RunTrigger(0);
		// Clears the CatchFail animator flag so this run plays as a catch attempt.
		this.m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.CatchFail.ToString(), 0);
		if (!this.IsInFielder)
		{
			this.m_Player.parameter.SetParameterFLOAT(E_DEF_ANIMATOR_PARAM.RunBlend.ToString(), DefenseConst_No_TBL.Run_Blend_Max_Value);
		}
	}

	private void StartRun(bool bFrontRun = false)
	{
		BALL_CATCH_DIRECTION direction = this.Is_Forehand_Or_BackHand_Or_Front_Or_Back(this.m_TargetPos - this.m_vOrigPos);
		BALL_CATCH_DIRECTION fineDirection = this.Is_Forehand_Or_BackHand_Or_Front_Or_Back_New(this.m_TargetPos - this.m_vOrigPos);
		// RunType starts from the coarse four-way direction. Without bFrontRun, a target anywhere
		// in the three rear sectors of the finer eight-way classifier is replaced by 6 (backhand)
		// or 5 (forehand). With bFrontRun, RunType is forced to 1.
		this.RunType = (int)direction;
		if (!bFrontRun)
		{
			switch (fineDirection)
			{
			case BALL_CATCH_DIRECTION.Back:
			case BALL_CATCH_DIRECTION.Back_BackHand:
			case BALL_CATCH_DIRECTION.Back_ForeHand:
				switch (this.Is_Forehand_Or_BackHand(this.m_TargetPos - this.m_vOrigPos))
				{
				case BALL_CATCH_DIRECTION.BackHand:
					this.RunType = 6;
					break;
				case BALL_CATCH_DIRECTION.ForeHand:
					this.RunType = 5;
					break;
				}
				break;
			}
		}
		else
		{
			this.RunType = 1;
		}
		this.RunTrigger(0);
		if (!this.IsInFielder)
		{
			this.m_Player.parameter.SetParameterFLOAT(E_DEF_ANIMATOR_PARAM.RunBlend.ToString(), DefenseConst_No_TBL.Run_Blend_Max_Value);
		}
	}

	public void ThrowBall(float fForceTimeDiff = 0f)
	{
		// Nothing is thrown if the player or its scene object is missing.
		if (this.m_Player == null || this.m_Player.playerObject == null)
		{
			return;
		}
		// With no throw target, the player plays the Wait trigger and enters a delayed-wait action
		// at its current position instead of throwing.
		if (this.m_Manager.ThrowTargetPlayer == E_PLAYER_POSITION.ePP_NONE)
		{
			this.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.Wait.ToString(), false, 0);
			this.SetAction(DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT, this.Position, 1f, DEFENSE_ACTION.eDR_NONE);
		}
		else
		{
			// The throw aims at TargetPosition on the ground. For relays and cutoffs it aims
			// instead at the receiving player's foot position.
			UnityEngine.Vector3 throwTarget = this.TargetPosition;
			throwTarget.y = 0f;
			if (this.ActionBase == DEFENSE_ACTION_BASE.Relay || this.ActionBase == DEFENSE_ACTION_BASE.CutMan)
			{
				throwTarget = this.m_Manager.GetDefensePlayer(this.m_Manager.ThrowTargetPlayer).m_Player.GetFootStepPos_YZero();
			}
			this.gameMgr.gameSound.PlaySound(EffectSoundType.DefenseThrow);
			if (this.m_Player.playerThrowHand != null)
			{
				// The release point is the throwing hand. The direction is measured from the
				// hand's ground projection to the ground-level target, so it is horizontal, and
				// the elevation comes only from m_fThrowAngle.
				UnityEngine.Vector3 releasePos = this.m_Player.playerThrowHand.transform.position;
				UnityEngine.Vector3 handGroundPos = this.m_Player.playerThrowHand.transform.position;
				handGroundPos.y = 0f;
				// Motions 610 and 611 release at height 1.6. With SIMULATION_TIME_BASE on, the
				// switch below overrides the height for every motion: 1001/1002 use 1.0, the
				// listed 6xx motions and 1101 use 1.6, and all others use 2.1.
				if (this.FastThrowMotion == 610 || this.FastThrowMotion == 611)
				{
					releasePos.y = 1.6f;
				}
				if (this.m_Manager.SIMULATION_TIME_BASE)
				{
					switch (this.FastThrowMotion)
					{
					case 1001:
					case 1002:
						releasePos.y = 1f;
						break;
					case 602:
					case 603:
					case 604:
					case 605:
					case 606:
					case 608:
					case 609:
					case 610:
					case 611:
					case 1101:
						releasePos.y = 1.6f;
						break;
					default:
						releasePos.y = 2.1f;
						break;
					}
				}
				// The stored speed is scaled by 0.145 before it is handed to the manager. For
				// example, a speed of 100 becomes 14.5.
				this.m_Manager.ThrowBall(releasePos, throwTarget - handGroundPos, this.m_fThrowAngle, this.m_fThrowSpeed * 0.145f, this.ThrowError, this.m_Player.playerRole, fForceTimeDiff);
			}
			else
			{
                // Without a throwing-hand object, the release point is 1.8 above the player's
                // position, and the direction runs from that position to the target.
                this.m_Manager.ThrowBall(this.m_Player.GetPosition() + new UnityEngine.Vector3(0f, 1.8f, 0f), throwTarget - this.m_Player.GetPosition(), this.m_fThrowAngle, this.m_fThrowSpeed * 0.145f, this.ThrowError, this.m_Player.playerRole, fForceTimeDiff);
			}
		}
	}

	public BALL_CATCH_HEIGHT GetBallCatchHeight(float fTime)
	{
		// Classifies the ball's predicted height at fTime using strict thresholds. For example,
		// 2.1 counts as High, 1.8 as High, 1.0 as Low, and 0.5 or below as Ground.
		float y = this.ballMgr.ballPhysics.GetPosition(fTime).y;
		if (y > 2.1f)
		{
			return BALL_CATCH_HEIGHT.TooHigh;
		}
		if (y > 1.7f)
		{
			return BALL_CATCH_HEIGHT.High;
		}
		if (y > 1f)
		{
			return BALL_CATCH_HEIGHT.Front;
		}
		if (y > 0.5f)
		{
			return BALL_CATCH_HEIGHT.Low;
		}
		return BALL_CATCH_HEIGHT.Ground;
	}

	public BALL_CATCH_DIRECTION GetBallCatchLR(float fTime)
	{
		// Compares the predicted ball x with the original x only. A larger x is the glove-free
		// side for right-handers, so the result is ForeHand for them and BackHand for
		// left-handers.
		float x = this.ballMgr.ballPhysics.GetPosition(fTime).x;
		if (x > this.m_vOrigPos.x)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.ForeHand : BALL_CATCH_DIRECTION.BackHand;
		}
		return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.BackHand : BALL_CATCH_DIRECTION.ForeHand;
	}

	public BALL_CATCH_DIRECTION GetBallCatchLRCenter(float fTime)
	{
		float x = this.ballMgr.ballPhysics.GetPosition(fTime).x;
		// This works like GetBallCatchLR but with a ±0.4 dead zone treated as Front. For example,
		// original x 5.0 and ball x 5.3 gives Front, while 5.5 gives the side result.
		if (x > this.m_vOrigPos.x + 0.4f)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.ForeHand : BALL_CATCH_DIRECTION.BackHand;
		}
		if (x < this.m_vOrigPos.x - 0.4f)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.BackHand : BALL_CATCH_DIRECTION.ForeHand;
		}
		return BALL_CATCH_DIRECTION.Front;
	}

	public BALL_CATCH_DIRECTION Is_Forehand_Or_BackHand_Or_Front_Or_Back(UnityEngine.Vector3 targetPos, out float fAngle)
	{
		// Negating forward and then subtracting it from zero restores the forward vector. The
		// angle is therefore measured between the player's facing and the normalized target
		// direction on the XZ plane.
		UnityEngine.Vector3 vector = -1f * this.m_Player.playerObject.transform.forward;
		targetPos.Normalize();
		fAngle = PhysicsUtil.GetAngleXZ(UnityEngine.Vector3.zero - vector, targetPos);
		// The sectors are: within ±40° is Front, 40° to 140° on either side is a hand side, and
		// beyond that is Back. Negative angles map to BackHand for right-handers and positive
		// angles to ForeHand; left-handers are swapped. For example, 60° gives ForeHand for a
		// right-hander.
		if (fAngle > -40f && fAngle < 40f)
		{
			return BALL_CATCH_DIRECTION.Front;
		}
		if (fAngle <= -40f && fAngle > -140f)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.BackHand : BALL_CATCH_DIRECTION.ForeHand;
		}
		if (fAngle >= 40f && fAngle < 140f)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.ForeHand : BALL_CATCH_DIRECTION.BackHand;
		}
		return BALL_CATCH_DIRECTION.Back;
	}

	public BALL_CATCH_DIRECTION Is_Forehand_Or_BackHand_Or_Front_Or_Back(UnityEngine.Vector3 targetPos)
	{
		UnityEngine.Vector3 vector = -1f * this.m_Player.playerObject.transform.forward;
		targetPos.Normalize();
		float angleXZ = PhysicsUtil.GetAngleXZ(UnityEngine.Vector3.zero - vector, targetPos);
		if (angleXZ > -40f && angleXZ < 40f)
		{
			return BALL_CATCH_DIRECTION.Front;
		}
		if (angleXZ <= -40f && angleXZ > -140f)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.BackHand : BALL_CATCH_DIRECTION.ForeHand;
		}
		if (angleXZ >= 40f && angleXZ < 140f)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.ForeHand : BALL_CATCH_DIRECTION.BackHand;
		}
		return BALL_CATCH_DIRECTION.Back;
	}

	public BALL_CATCH_DIRECTION Is_Forehand_Or_BackHand_Or_Front_Or_Back(UnityEngine.Vector3 targetPos, UnityEngine.Vector3 frontVector)
	{
		// Same sectors as the facing-based overload, but the reference direction is the normalized
		// frontVector instead of the player's forward.
		UnityEngine.Vector3 vector = -1f * UnityEngine.Vector3.Normalize(frontVector);
		targetPos.Normalize();
		float angleXZ = PhysicsUtil.GetAngleXZ(UnityEngine.Vector3.zero - vector, targetPos);
		if (angleXZ > -40f && angleXZ < 40f)
		{
			return BALL_CATCH_DIRECTION.Front;
		}
		if (angleXZ <= -40f && angleXZ > -140f)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.BackHand : BALL_CATCH_DIRECTION.ForeHand;
		}
		if (angleXZ >= 40f && angleXZ < 140f)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.ForeHand : BALL_CATCH_DIRECTION.BackHand;
		}
		return BALL_CATCH_DIRECTION.Back;
	}

	public BALL_CATCH_DIRECTION Is_Forehand_Or_BackHand_Or_Front_Or_Back2(UnityEngine.Vector3 targetPos, out float fAngle)
	{
		UnityEngine.Vector3 vector = -1f * this.m_Player.playerObject.transform.forward;
		targetPos.Normalize();
		fAngle = PhysicsUtil.GetAngleXZ(UnityEngine.Vector3.zero - vector, targetPos);
		// Same as the ±40° classifier but with even 90° quadrants: Front is within ±45°, the hand
		// sides run to ±135°, and the rest is Back.
		if (fAngle > -45f && fAngle < 45f)
		{
			return BALL_CATCH_DIRECTION.Front;
		}
		if (fAngle <= -45f && fAngle > -135f)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.BackHand : BALL_CATCH_DIRECTION.ForeHand;
		}
		if (fAngle >= 45f && fAngle < 135f)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.ForeHand : BALL_CATCH_DIRECTION.BackHand;
		}
		return BALL_CATCH_DIRECTION.Back;
	}

	public BALL_CATCH_DIRECTION Is_Forehand_Or_BackHand_Or_Front_Or_Back2(UnityEngine.Vector3 targetPos)
	{
		UnityEngine.Vector3 vector = -1f * this.m_Player.playerObject.transform.forward;
		targetPos.Normalize();
		float angleXZ = PhysicsUtil.GetAngleXZ(UnityEngine.Vector3.zero - vector, targetPos);
		if (angleXZ > -45f && angleXZ < 45f)
		{
			return BALL_CATCH_DIRECTION.Front;
		}
		if (angleXZ <= -45f && angleXZ > -135f)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.BackHand : BALL_CATCH_DIRECTION.ForeHand;
		}
		if (angleXZ >= 45f && angleXZ < 135f)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.ForeHand : BALL_CATCH_DIRECTION.BackHand;
		}
		return BALL_CATCH_DIRECTION.Back;
	}

	public BALL_CATCH_DIRECTION Is_Forehand_Or_BackHand_Or_Front_Or_Back_Angle(UnityEngine.Vector3 targetPos, float frontAngle = 90f)
	{
		UnityEngine.Vector3 vector = -1f * this.m_Player.playerObject.transform.forward;
		targetPos.Normalize();
		float angleXZ = PhysicsUtil.GetAngleXZ(UnityEngine.Vector3.zero - vector, targetPos);
		// The front sector width is configurable. With frontAngle 90, Front is within ±45° and
		// each side runs from 45° to 135°. With frontAngle 60, Front is within ±30° and the sides
		// run to 150°.
		if (angleXZ > -0.5f * frontAngle && angleXZ < 0.5f * frontAngle)
		{
			return BALL_CATCH_DIRECTION.Front;
		}
		if (angleXZ <= -0.5f * frontAngle && angleXZ > -180f + 0.5f * frontAngle)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.BackHand : BALL_CATCH_DIRECTION.ForeHand;
		}
		if (angleXZ >= 0.5f * frontAngle && angleXZ < 180f - 0.5f * frontAngle)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.ForeHand : BALL_CATCH_DIRECTION.BackHand;
		}
		return BALL_CATCH_DIRECTION.Back;
	}

	public BALL_CATCH_DIRECTION Is_ForeBackHand_FrontBack_From_Ball_Catch_Pos(UnityEngine.Vector3 targetPos, float frontAngle = 90f)
	{
		// The reference direction here is the ball catch target position taken as a vector from
		// the origin, not the player's facing.
		UnityEngine.Vector3 vector = this.m_Manager.BallCatchTargetPosition * -1f;
		targetPos.Normalize();
		float angleXZ = PhysicsUtil.GetAngleXZ(UnityEngine.Vector3.zero - vector, targetPos);
		if (angleXZ > -0.5f * frontAngle && angleXZ < 0.5f * frontAngle)
		{
			return BALL_CATCH_DIRECTION.Front;
		}
		if (angleXZ <= -0.5f * frontAngle && angleXZ > -180f + 0.5f * frontAngle)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.BackHand : BALL_CATCH_DIRECTION.ForeHand;
		}
		if (angleXZ >= 0.5f * frontAngle && angleXZ < 180f - 0.5f * frontAngle)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.ForeHand : BALL_CATCH_DIRECTION.BackHand;
		}
		return BALL_CATCH_DIRECTION.Back;
	}

	public BALL_CATCH_DIRECTION Is_Forehand_Or_BackHand_Or_Front_Or_Back_New(UnityEngine.Vector3 targetPos)
	{
		UnityEngine.Vector3 vector = -1f * this.m_Player.playerObject.transform.forward;
		targetPos.Normalize();
		float angleXZ = PhysicsUtil.GetAngleXZ(UnityEngine.Vector3.zero - vector, targetPos);
		// Splits the circle into eight 45° sectors centred on Front (±22.5°), the pure sides
		// (67.5° to 112.5°) and Back (beyond ±157.5°). The diagonal sectors return the combined
		// Front_/Back_ values as coded here, flipped for left-handers.
		if (angleXZ > -22.5 && angleXZ < 22.5f)
		{
			return BALL_CATCH_DIRECTION.Front;
		}
		if (angleXZ >= 22.5f && angleXZ < 67.5f)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.Back_ForeHand : BALL_CATCH_DIRECTION.Back_BackHand;
		}
		if (angleXZ >= 67.5f && angleXZ < 112.5f)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.ForeHand : BALL_CATCH_DIRECTION.BackHand;
		}
		if (angleXZ >= 112.5f && angleXZ < 157.5f)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.Front_BackHand : BALL_CATCH_DIRECTION.Front_ForeHand;
		}
		if (angleXZ <= -22.5 && angleXZ > -67.5)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.Back_BackHand : BALL_CATCH_DIRECTION.Back_ForeHand;
		}
		if (angleXZ <= -67.5f && angleXZ > -112.5f)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.BackHand : BALL_CATCH_DIRECTION.ForeHand;
		}
		if (angleXZ <= -112.5f && angleXZ > -157.5f)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.Front_ForeHand : BALL_CATCH_DIRECTION.Front_BackHand;
		}
		return BALL_CATCH_DIRECTION.Back;
	}

	public BALL_CATCH_DIRECTION Is_Front_Or_Back(UnityEngine.Vector3 targetPos)
	{
		UnityEngine.Vector3 vector = -1f * this.m_Player.playerObject.transform.forward;
		targetPos.Normalize();
		// Unlike the sector classifiers, this measures the angle to targetPos minus the backward
		// vector. Anything within ±90° of facing counts as Front.
		float angleXZ = PhysicsUtil.GetAngleXZ(UnityEngine.Vector3.zero - vector, targetPos - vector);
		if (angleXZ > -90f && angleXZ < 90f)
		{
			return BALL_CATCH_DIRECTION.Front;
		}
		return BALL_CATCH_DIRECTION.Back;
	}

	public BALL_CATCH_DIRECTION Is_Forehand_Or_BackHand(UnityEngine.Vector3 targetPos)
	{
		UnityEngine.Vector3 vector = -1f * this.m_Player.playerObject.transform.forward;
		targetPos.Normalize();
		float angleXZ = PhysicsUtil.GetAngleXZ(UnityEngine.Vector3.zero - vector, targetPos - vector);
		// The sign of the angle alone decides the hand side, with zero counting as the negative
		// side. Right-handers get ForeHand for positive angles; left-handers are mirrored.
		if (angleXZ > 0f)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.ForeHand : BALL_CATCH_DIRECTION.BackHand;
		}
		return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.BackHand : BALL_CATCH_DIRECTION.ForeHand;
	}

	private int Decide_Throw_Motion()
	{
		// 302 is the fallback motion. The chosen value is both written to the ThrowType animator
		// parameter and returned.
		int throwType = 302;
		float distance = UnityEngine.Vector3.Distance(this.Position, this.m_TargetPos);
		this.Is_Front_Or_Back(this.m_TargetPos - this.m_vOrigPos);
		if (this.IsInFielder)
		{
			// Infielder motions depend on the distance to the target in bands above 40, 30, 20 and
			// 10. For example, at a distance of 35 on a Hitball catch, an action base of Base1
			// gives 304, and any other base gives 306.
			if (distance > 40f)
			{
				if (this.MyBase == DEFENSE_ACTION_BASE.Relay)
				{
					throwType = 306;
				}
				else if (this.ActionBase == DEFENSE_ACTION_BASE.Base1)
				{
					throwType = 304;
				}
				else
				{
					throwType = 306;
				}
			}
			else if (distance > 30f)
			{
				if (this.m_Manager.m_CatchType_ForJudge == BALL_CATCH_TYPE.Hitball)
				{
					if (this.ActionBase == DEFENSE_ACTION_BASE.Base1)
					{
						throwType = 304;
					}
					else
					{
						throwType = 306;
					}
				}
				else
				{
					throwType = 302;
				}
			}
			else if (distance > 20f)
			{
				if (this.m_Manager.m_CatchType_ForJudge == BALL_CATCH_TYPE.Hitball)
				{
					int randomType;
					// Picks 302 or 203 with roughly even odds from a 0–2 random draw.
					if (UnityEngine.Random.Range(0f, 2f) > 1f)
					{
						randomType = 302;
					}
					else
					{
						randomType = 203;
					}
					throwType = randomType;
				}
				else
				{
					throwType = 302;
				}
			}
			else if (distance > 10f)
			{
				if (this.m_Manager.m_CatchType_ForJudge == BALL_CATCH_TYPE.Hitball)
				{
					int randomType;
					if (UnityEngine.Random.Range(0f, 2f) > 1f)
					{
						randomType = 301;
					}
					else
					{
						randomType = 202;
					}
					throwType = randomType;
					// A High throw error overrides the random choice at 10–20 units with motion
					// 203.
					if (this.ThrowError == THROW_ERROR_TYPE.High)
					{
						throwType = 203;
					}
				}
				else
				{
					throwType = 203;
				}
			}
			else
			{
				int randomType;
				if (UnityEngine.Random.Range(0f, 1f) > 1f)
				{
					randomType = 101;
				}
				else
				{
					randomType = 204;
				}
				throwType = randomType;
			}
		}
		else if (distance > 60f)
		{
			throwType = 305;
		}
		else if (distance > 45f)
		{
			throwType = 306;
		}
		else
		{
			throwType = 303;
		}
		// In time-based simulation, motion 304 is always replaced by 306, after every band has
		// been decided.
		if (this.m_Manager.SIMULATION_TIME_BASE && throwType == 304)
		{
			throwType = 306;
		}
		this.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.ThrowType.ToString(), throwType);
		return throwType;
	}
}
