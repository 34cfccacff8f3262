/*
 * Runs the one-time setup for a defensive action when the AI enters it. OnEnterAction branches on
 * CurAction and, for that action, fixes the target position, the start, reach and motion-start
 * times, the movement curve, animator parameters and rotations. Many branches chain the next step
 * through PushNextAction, and some hand off at once to another action through SetAction and
 * return. The branches share instance state, notably m_vOrigPos, m_TargetPos, StartTime,
 * ReachTime, MotionStartTime, CatchType and BeforeAction, so each branch works on whatever the
 * caller or the previous action left there. Times are mostly absolute on m_Manager.CurTime's
 * scale, with durations written as ReachTime - StartTime.
 */
using UnityEngine;
using System;
using Match;

public partial class DefenseAI : PlayerAI
{
	private void OnEnterAction()
	{
		// Runs before the switch, so head tracking is set up for every action, including those
		// that hand off through SetAction and return early.
		SetupHeadLookAt();

		switch (CurAction)
		{
			case DEFENSE_ACTION.eDR_NONE:
				// NONE clears value flags, turns the body home, clears both the reserved direction
				// action and the forced next action, then forces NONE with zero position and -1
				// times, so nothing queued from an earlier play survives.
				ResetValueDelegate();
				BodyRotation_Home();
				ReserveDirectionAction = DEFENSE_ACTION.eDR_NONE;
				ForcedNextAction = DEFENSE_ACTION.eDR_NONE;
				ResetMoveDelegate();
				ForceNextAction(DEFENSE_ACTION.eDR_NONE, Vector3.zero, -1.0f, -1.0f, DEFENSE_ACTION_BASE.None);
				break;
			case DEFENSE_ACTION.eDR_CATCH_BACKUP:
				// ReachTime is pushed later by the backup constant before the distance is
				// computed, so the run covers what can be reached in the enlarged window ReachTime
				// - StartTime; SetVectorDist then places the target at that reachable distance
				// from m_vOrigPos along the line toward the point derived from the catch position.
				ReachTime += DefenseConst_No_TBL.Infielder_Catch_Backup_Time;
				m_TargetPos = Utility.ExtendVector(Vector3.zero, m_Manager.BallCatchTargetPosition, 3.0f);
				float infielder_catch_backup_ReachTime = Calc_ReachDist_WithAccelerate(ReachTime - StartTime, -1.0f);
				m_TargetPos = Utility.SetVectorDist(m_vOrigPos, m_TargetPos, infielder_catch_backup_ReachTime);
				StartRunAndStop(ReachTime, -1, false);
				PushNextAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1.0f, false);
				SetupMoveAccelDelegate(DefenseRunSpeed, StartTime, ReachTime, m_vOrigPos, m_TargetPos, AccelTime);
				AddValueDelegate(DefenseValueType.Run, true);
				break;
			case DEFENSE_ACTION.eDR_PITCHER_BACKUP:
				// A hit counts as deep when it is OutfieldHit_Long, or OutfieldHit_Short with
				// CatchTargetTime above 2.5. Runner on third: a shallow hit sends the backup home;
				// a deep one goes home if second is also taken, else third if first is taken, else
				// second. Runner on second only: deep goes home, shallow to third. Runner on first
				// only: deep to third, shallow to second; e.g. a short outfield hit caught at 3.0
				// gives Base3, at 2.0 gives Base2. With no runners the pitcher only watches the
				// ball and the method returns.
				if (m_Manager.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_3B) != null)
				{
					if (m_Manager.HitBallCatchType == HITBALL_CATCH_TYPE.OutfieldHit_Long ||
					   (m_Manager.HitBallCatchType == HITBALL_CATCH_TYPE.OutfieldHit_Short && m_Manager.CatchTargetTime > 2.5f))
					{
						if (m_Manager.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_2B) != null)
							ActionBase = DEFENSE_ACTION_BASE.BaseH;
						else if (m_Manager.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_1B) != null)
							ActionBase = DEFENSE_ACTION_BASE.Base3;
						else
							ActionBase = DEFENSE_ACTION_BASE.Base2;
					}
					else
						ActionBase = DEFENSE_ACTION_BASE.BaseH;
				}
				else if (m_Manager.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_2B) != null)
				{
					if (m_Manager.HitBallCatchType == HITBALL_CATCH_TYPE.OutfieldHit_Long ||
					   (m_Manager.HitBallCatchType == HITBALL_CATCH_TYPE.OutfieldHit_Short && m_Manager.CatchTargetTime > 2.5f))
						ActionBase = DEFENSE_ACTION_BASE.BaseH;
					else
						ActionBase = DEFENSE_ACTION_BASE.Base3;
				}
				else if (m_Manager.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_1B) != null)
				{
					if (m_Manager.HitBallCatchType == HITBALL_CATCH_TYPE.OutfieldHit_Long ||
					   (m_Manager.HitBallCatchType == HITBALL_CATCH_TYPE.OutfieldHit_Short && m_Manager.CatchTargetTime > 2.5f))
						ActionBase = DEFENSE_ACTION_BASE.Base3;
					else
						ActionBase = DEFENSE_ACTION_BASE.Base2;
				}
				else
				{
					SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1.0f);
					return;
				}

				// The target lies on the line from the catch point through the chosen base, passed
				// to ExtendVector with 10, and ReachTime becomes the absolute arrival time for
				// that straight-line distance with acceleration.
				m_TargetPos = Utility.ExtendVector(m_Manager.BallCatchTargetPosition, Utility.GetBasePos((int)ActionBase), 10.0f);
				float pitcher_backup_tp_dist = Vector3.Distance(m_vOrigPos, m_TargetPos);

				ReachTime = Calc_ReachTime_WithAccelerate(pitcher_backup_tp_dist, -1.0f, -1.0f);
				StartRunAndStop(ReachTime, -1, false);
				PushNextAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1.0f, false);
				SetupMoveAccelDelegate(DefenseRunSpeed, StartTime, ReachTime, m_vOrigPos, m_TargetPos, AccelTime);
				AddValueDelegate(DefenseValueType.Run, true);
				break;
			// No setup is done on entry for this action.
			case DEFENSE_ACTION.eDR_PITCHER_CATCHER_DELAY:

				break;
			case DEFENSE_ACTION.eDR_END_RETURN:
				SetUpEndReturn();
				break;
			case DEFENSE_ACTION.eDR_GO_DUGOUT:
				// Is1BDugOut's result picks the side: true sends the fielder to a random point
				// between (25,0,5) and (30,0,10), false to the mirrored negative-x range; the
				// catcher instead gets a fixed point at x 18 or -18, z -10. The float Random.Range
				// includes both ends, so either end point can be chosen.
				bool isAwayTeam = Match.Utility.Is1BDugOut(m_Player.isHomeTeam);

				if (isAwayTeam)
				{
					m_TargetPos = Vector3.Lerp(new Vector3(25.0f, 0.0f, 5.0f),
												new Vector3(30.0f, 0.0f, 10.0f),
												UnityEngine.Random.Range(0.0f, 1.0f));

					if (m_Player.playerRole == E_PLAYER_POSITION.ePP_C)
					{
						m_TargetPos = new Vector3(18.0f, 0.0f, -10.0f);
					}
				}
				else
				{
					m_TargetPos = Vector3.Lerp(new Vector3(-25.0f, 0.0f, 5.0f),
												new Vector3(-30.0f, 0.0f, 10.0f),
												UnityEngine.Random.Range(0.0f, 1.0f));

					if (m_Player.playerRole == E_PLAYER_POSITION.ePP_C)
					{
						m_TargetPos = new Vector3(-18.0f, 0.0f, -10.0f);
					}
				}

				bStart = true;

				// The emotion type is derived from the home, away and inning scores, the fielder's
				// team and the inning; pitcher and catcher get their own setup and every other
				// role the generic dugout setup, each called after m_TargetPos is already set.
				INNING_END_EMOTION_TYPE emotionType = Match.Utility.GetInningEndEmotionType(
					gameMgr.gameInfo.homeScore,
					gameMgr.gameInfo.awayScore,
					gameMgr.gameInfo.inningScore,
					m_Player.isHomeTeam,
					gameMgr.gameInfo.inning);
				switch (m_Player.playerRole)
				{
					case E_PLAYER_POSITION.ePP_P:
						SetupPitcherInningEnd(emotionType);
						break;
					case E_PLAYER_POSITION.ePP_C:
						SetupCatcherInningEnd(emotionType);
						break;
					default:
						SetUpGoDugout(emotionType);
						break;
				}
				break;
			case DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL:
				// Watching the ball is a zero-length action: movement is cleared, the Ready flag
				// set and ReachTime equals StartTime, so the fielder stays where he is and only
				// turns to stand.
				ResetMoveDelegate();
				AddValueDelegate(DefenseValueType.Ready, true);
				ReachTime = StartTime;
				SetupStandTurn(true);
				break;
			case DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_FLY_BALL:
			case DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_GROUND_BALL:        // 라인 드라이브피치 잡기
			case DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_MISS:
				// A line drive is caught in place: the target stays at m_vOrigPos and only the
				// catch animation varies. High and TooHigh use the three-way centre direction
				// (LINEDRIVE1, 4, 8), Low and Front the two-way forehand/backhand split (2, 5),
				// Ground the three-way split again (3, 6, 7). A height or direction not listed
				// leaves Set_CatchType uncalled.
				m_TargetPos = m_vOrigPos;

				BALL_CATCH_HEIGHT lineCatch_height = GetBallCatchHeight(ReachTime);
				BALL_CATCH_DIRECTION lineCatch_lr = GetBallCatchLR(ReachTime);
				BALL_CATCH_DIRECTION lineCatch_LRCenter = GetBallCatchLRCenter(ReachTime);
				switch (lineCatch_height)
				{
					case BALL_CATCH_HEIGHT.High:
					case BALL_CATCH_HEIGHT.TooHigh:
						switch (lineCatch_LRCenter)
						{
							case BALL_CATCH_DIRECTION.ForeHand:
								Set_CatchType(E_DEF_CATCH_TYPE_NEW.LINEDRIVE1, ReachTime, m_TargetPos);
								break;
							case BALL_CATCH_DIRECTION.BackHand:
								Set_CatchType(E_DEF_CATCH_TYPE_NEW.LINEDRIVE4, ReachTime, m_TargetPos);
								break;
							case BALL_CATCH_DIRECTION.Front:
								Set_CatchType(E_DEF_CATCH_TYPE_NEW.LINEDRIVE8, ReachTime, m_TargetPos);
								break;
						}
						break;
					case BALL_CATCH_HEIGHT.Low:
					case BALL_CATCH_HEIGHT.Front:
						switch (lineCatch_lr)
						{
							case BALL_CATCH_DIRECTION.ForeHand:
								Set_CatchType(E_DEF_CATCH_TYPE_NEW.LINEDRIVE2, ReachTime, m_TargetPos);
								break;
							case BALL_CATCH_DIRECTION.BackHand:
								Set_CatchType(E_DEF_CATCH_TYPE_NEW.LINEDRIVE5, ReachTime, m_TargetPos);
								break;
						}
						break;
					case BALL_CATCH_HEIGHT.Ground:
						switch (lineCatch_LRCenter)
						{
							case BALL_CATCH_DIRECTION.ForeHand:
								Set_CatchType(E_DEF_CATCH_TYPE_NEW.LINEDRIVE3, ReachTime, m_TargetPos);
								break;
							case BALL_CATCH_DIRECTION.BackHand:
								Set_CatchType(E_DEF_CATCH_TYPE_NEW.LINEDRIVE6, ReachTime, m_TargetPos);
								break;
							case BALL_CATCH_DIRECTION.Front:
								Set_CatchType(E_DEF_CATCH_TYPE_NEW.LINEDRIVE7, ReachTime, m_TargetPos);
								break;
						}
						break;
				}

				// A line-drive miss queues no follow-up; both catch variants queue the post-catch
				// wait with 0.2.
				if (CurAction != DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_MISS)
				{
					PushNextAction(DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT, m_TargetPos, 0.2f);
				}
				break;
			case DEFENSE_ACTION.eDR_CATCH_FLY_BALL:
			case DEFENSE_ACTION.eDR_MUF_FLY_BALL:
				// SetUpFlyCatch runs first, so the acceleration move below uses the target and
				// ReachTime as they stand after it; a muff only adds the CatchFail animator flag.
				SetUpFlyCatch();

				if (CurAction == DEFENSE_ACTION.eDR_MUF_FLY_BALL)
				{
					m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.CatchFail.ToString(), 1);
				}
				SetupMoveAccelDelegate(DefenseRunSpeed, StartTime, ReachTime, m_vOrigPos, m_TargetPos, AccelTime);
				break;
			case DEFENSE_ACTION.eDR_DIVING_CATCH_FLY_BALL:
			case DEFENSE_ACTION.eDR_DIVING_CATCH_GROUND_BALL:
				// The dive is classified by the direction from origin to the planned target. Front
				// or back dives, or any target under 1.25 away, stop 0.35 short and then shift
				// 0.25 sideways, perpendicular to the run, to one side for left-handers and the
				// other for right-handers: a target 1.0 straight ahead ends 0.65 ahead and 0.25
				// aside. Forehand and backhand dives stop 1.0 short; since distances below 1.25
				// take the first branch, that shortened distance is at least 0.25.
				Vector3 diving_orig_Dir = Vector3.Normalize(m_TargetPos - m_vOrigPos);
				float diving_orig_dist = Vector3.Distance(m_TargetPos, m_vOrigPos);
				BALL_CATCH_DIRECTION diving_directionType = Is_Forehand_Or_BackHand_Or_Front_Or_Back(m_TargetPos - m_vOrigPos);

				if (diving_directionType == BALL_CATCH_DIRECTION.Front ||
					diving_directionType == BALL_CATCH_DIRECTION.Back ||
					diving_orig_dist < 1.25f)
				{
					m_TargetPos = diving_orig_Dir * (diving_orig_dist - 0.35f) + m_vOrigPos;

					Vector3 diving_moveDir = Vector3.Normalize(PhysicsUtil.RotateVectorToAngle(m_TargetPos - m_vOrigPos, 90.0f));
					m_TargetPos += diving_moveDir * ((m_Player.isLeftHand) ? 0.25f : -0.25f);


					Set_CatchType(E_DEF_CATCH_TYPE_NEW.DIVING1, ReachTime, m_TargetPos);
				}
				else if (diving_directionType == BALL_CATCH_DIRECTION.ForeHand)
				{
					m_TargetPos = diving_orig_Dir * (diving_orig_dist - 1.0f) + m_vOrigPos;
					Set_CatchType(E_DEF_CATCH_TYPE_NEW.DIVING2, ReachTime, m_TargetPos);
				}
				else if (diving_directionType == BALL_CATCH_DIRECTION.BackHand)
				{
					m_TargetPos = diving_orig_Dir * (diving_orig_dist - 1.0f) + m_vOrigPos;
					Set_CatchType(E_DEF_CATCH_TYPE_NEW.DIVING3, ReachTime, m_TargetPos);
				}
				StartRun(false);
				PushNextAction(DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT, m_TargetPos, 1.0f, false);
				SetupMoveAccelDelegate(DefenseRunSpeed, StartTime, ReachTime, m_vOrigPos, m_TargetPos, AccelTime);
				break;
			case DEFENSE_ACTION.eDR_DIVING_MISS:
				// The target starts at the ball's predicted position at ReachTime and is pulled
				// back toward the fielder, so the dive ends short of the ball. CatchType is
				// written after Set_CatchType, so nCommonDetailType receives 7 for forehand, 8 for
				// backhand and 6 for the sliding case used for any other direction.
				m_TargetPos = ballMgr.ballPhysics.GetPosition(ReachTime);
				// The straight-line gap minus 0.9.
				float diving_miss_Distance = Vector3.Distance(m_vOrigPos, m_TargetPos) - 0.9f;
				m_TargetPos = Match.Utility.SetVectorDist(m_vOrigPos, m_TargetPos, diving_miss_Distance);

				BALL_CATCH_DIRECTION missType = Is_Forehand_Or_BackHand_Or_Front_Or_Back(m_TargetPos - m_vOrigPos);
				if (missType == BALL_CATCH_DIRECTION.ForeHand)
				{
					Set_CatchType(E_DEF_CATCH_TYPE_NEW.DIVING2, ReachTime, m_TargetPos);
					CatchType = 7;
				}
				else if (missType == BALL_CATCH_DIRECTION.BackHand)
				{
					Set_CatchType(E_DEF_CATCH_TYPE_NEW.DIVING3, ReachTime, m_TargetPos);
					CatchType = 8;
				}
				else
				{
					Set_CatchType(E_DEF_CATCH_TYPE_NEW.SLIDING1, ReachTime, m_TargetPos);
					CatchType = 6;
				}
				m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), CatchType);
				StartRun(false);

				m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.CatchFail.ToString(), 1);
				// A dive miss moves on the plain move delegate rather than the acceleration one,
				// with CatchFail set after StartRun.
				SetupMoveDelegate(StartTime, ReachTime, m_vOrigPos, m_TargetPos);
				break;
			case DEFENSE_ACTION.eDR_THROW_BALL:
				// Motion 1501 keeps the ball on the glove; every other motion parents it to the
				// throwing hand. ThrowType is reset to 0 before the facing is chosen.
				if (FastThrowMotion == 1501)
				{
					ballMgr.SetParent(m_Player.playerGlove);
				}
				else
				{
					ballMgr.SetParent(m_Player.playerThrowHand);
				}

				m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.ThrowType.ToString(), 0);

				switch (FastThrowMotion)
				{
					case 602:
					case 604:
					case 605:
					case 606:
						// For these motions the body turns, over 0.5, to whichever of the two
						// perpendiculars to the throw direction is closer to the current facing in
						// the XZ plane. Example: 30 degrees off sideDir and 150 off sideDir2 turns
						// toward sideDir; on a tie sideDir is used.
						Vector3 throwDir = TargetPosition - Position;
						Vector3 sideDir = PhysicsUtil.RotateVectorToAngle(throwDir, 90.0f);
						Vector3 sideDir2 = PhysicsUtil.RotateVectorToAngle(throwDir, -90.0f);
						float diveAngle = Mathf.Abs(PhysicsUtil.GetAngleXZ(m_Player.playerObject.transform.forward, sideDir));
						float diveAngle2 = Mathf.Abs(PhysicsUtil.GetAngleXZ(m_Player.playerObject.transform.forward, sideDir2));
						if (diveAngle > diveAngle2)
						{
							Rotator.SetRotate(sideDir2, 0.5f);
						}
						else
						{
							Rotator.SetRotate(sideDir, 0.5f);
						}
						break;
					// Motions 701, 501 and 1302 turn away from the target (Position -
					// TargetPosition), over 0.5 for 701 and 1.0 for the others; 201 to 205 and 101
					// face the target over 0.25, 901 over 0.8 and unlisted motions over 0.5. The
					// group of 503 to 1301 leaves the rotation alone.
					case 701:
						Rotator.SetRotateThrow(Position - TargetPosition, 0.5f, m_Player.isLeftHand);
						break;
					case 201:
					case 202:
					case 203:
					case 204:
					case 205:
					case 101:
						Rotator.SetRotateThrow(TargetPosition - Position, 0.25f, m_Player.isLeftHand);
						break;
					case 501:
					case 1302:
						Rotator.SetRotateThrow(Position - TargetPosition, 1.0f, m_Player.isLeftHand);
						break;
					case 503:
					case 608:
					case 609:
					case 703:
					case 704:
					case 1301:
						break;
					case 901:
						Rotator.SetRotateThrow(TargetPosition - Position, 0.8f, m_Player.isLeftHand);
						break;
					default:
						Rotator.SetRotateThrow(TargetPosition - Position, 0.5f, m_Player.isLeftHand);
						break;
				}
				break;
			case DEFENSE_ACTION.eDR_ON_BASE:
				// Only arrival through BASE_REACH_END adds a stand turn; the action has no
				// duration (ReachTime equals StartTime) and records ActionBase as MyBase.
				if (BeforeAction == DEFENSE_ACTION.eDR_BASE_REACH_END)
				{
					SetupStandTurn(true);
				}

				AddValueDelegate(DefenseValueType.Ready, true);
				ReachTime = StartTime;

				MyBase = ActionBase;
				break;
			case DEFENSE_ACTION.eDR_BASE_CLEAR:
				// Clearing the base lasts Base_Clear_Time, cancels movement, plays stop-run type
				// 30 and turns toward the fixed field point (0,0,18.8) measured from m_vOrigPos.
				ReachTime = StartTime + DefenseConst_No_TBL.Base_Clear_Time;
				ResetMoveDelegate();

				m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), 30);
				m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString(), true, 0);
				Rotator.SetRotate(new Vector3(0.0f, 0.0f, 18.8f) - m_vOrigPos,
					DefenseConst_No_TBL.Base_Clear_Rotation_Time);
				break;
			case DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE:
			case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
				MyBase = ActionBase;
				// The origin is refreshed from the current foot position and the start set 0.2
				// after now, so the move begins from where the player actually stands.
				m_TargetPos = Utility.GetNearBasePos((int)MyBase);
				m_vOrigPos = m_Player.GetFootStepPos_YZero();
				float move_near_base_dist = Vector3.Distance(m_vOrigPos, m_TargetPos);

				StartTime = m_Manager.CurTime + 0.2f;
				float zPosTime = ballMgr.ballPhysics.GetZPosTime(Vector3.Distance(Vector3.zero, m_vOrigPos));
				Vector3 tempPos = ballMgr.ballPhysics.GetPosition(zPosTime);
				E_DEF_LOOK_HIT_BALL_TYPE forehandHit = E_DEF_LOOK_HIT_BALL_TYPE.None;
				if (Is_Forehand_Or_BackHand(tempPos - m_vOrigPos) == BALL_CATCH_DIRECTION.ForeHand)
				{
					forehandHit = (!m_Player.isLeftHand) ? E_DEF_LOOK_HIT_BALL_TYPE.Right : E_DEF_LOOK_HIT_BALL_TYPE.Left;
				}
				else
				{
					forehandHit = (!m_Player.isLeftHand) ? E_DEF_LOOK_HIT_BALL_TYPE.Left : E_DEF_LOOK_HIT_BALL_TYPE.Right;
				}

				// A fast move is downgraded to slow when the expected throw time exceeds half the
				// distance. Example: distance 10 gives 5, so an expected throw time of 6 turns
				// FAST into SLOW, while 4 keeps it fast.
				if (CurAction == DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE)
				{
					float expected_throw_time = DefenseAIUtility.CalcExpectedThrowTime((int)MyBase, false);
					if (expected_throw_time > move_near_base_dist / 2.0f)
						CurAction = DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE;
				}

				switch (CurAction)
				{
					case DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE:
						ReachTime = Calc_ReachTime_WithAccelerate(move_near_base_dist, -1.0f);
						SetupMoveAccelDelegate(DefenseRunSpeed, StartTime, ReachTime, m_vOrigPos, m_TargetPos, AccelTime);
						break;
					case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
						// The slow move averages 2 units per second in two linear segments: the
						// midpoint, dist/2 from origin, is reached after dist/6 seconds and the
						// base-side point by StartTime + dist/2. Example: distance 12 reaches 6
						// units at StartTime + 2 and the end at StartTime + 6.
						ReachTime = StartTime + move_near_base_dist / 2.0f;
						SetupMoveDelegate(StartTime, StartTime + move_near_base_dist / 2.0f / 3.0f, m_vOrigPos, Utility.SetVectorDist(m_vOrigPos, m_TargetPos, move_near_base_dist / 2.0f));
						SetupMoveDelegate(StartTime + move_near_base_dist / 2.0f / 3.0f, ReachTime, Utility.SetVectorDist(m_vOrigPos, m_TargetPos, move_near_base_dist / 2.0f), m_TargetPos);
						break;
				}
				break;
			case DEFENSE_ACTION.eDR_BASE_FAST_COVER:
			case DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY:
			case DEFENSE_ACTION.eDR_BASE_COVER_SLOW_DOWN:
			case DEFENSE_ACTION.eDR_BASE_SLOW_WALK_COVER:
				// ReachTime starts at Single.MaxValue and stays there unless SetUpBaseCover runs
				// now. Coming straight from a throw delay step, except in the WITHOUT_DELAY
				// variant, retargets the base from the current foot position and delays the start
				// by 2 seconds. SetUpBaseCover runs on entry only when StartTime is not later than
				// now.
				ReachTime = Single.MaxValue;
				if (BeforeAction == DEFENSE_ACTION.eDR_THROW_BALL_DELAY_STEP &&
					CurAction != DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY)
				{
					m_TargetPos = Utility.GetBasePos((int)ActionBase);
					m_vOrigPos = m_Player.GetFootStepPos_YZero();

					StartTime += 2.0f;
				}

				bStart = false;

				if (StartTime <= m_Manager.CurTime)
				{
					SetUpBaseCover();
				}

				switch (CurAction)
				{
					case DEFENSE_ACTION.eDR_BASE_FAST_COVER:
					case DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY:
						// For fast covers BaseReachTime adds the reaching and reach-end durations
						// to ReachTime; while ReachTime is still Single.MaxValue the float sum
						// rounds back to Single.MaxValue.
						BaseReachTime = ReachTime + DefenseConst_No_TBL.Base_Reaching_Time + DefenseConst_No_TBL.Base_Reach_End_Time;
						break;
				}
				break;
			case DEFENSE_ACTION.eDR_BASE_REACHING:
				m_TargetPos = Utility.GetBasePos((int)ActionBase);
				m_vOrigPos = m_Player.GetFootStepPos_YZero();

				// Within Base_Reach_End_Start_Dist of the base the reaching phase is skipped and
				// BASE_REACH_END starts at once. Otherwise the player faces the base and moves
				// linearly, over the fixed Base_Reaching_Time, to the point ExtendVector gives for
				// minus that distance; BaseReachTime also includes the reach-end time.
				if (Vector3.Distance(m_vOrigPos, m_TargetPos) < DefenseConst_No_TBL.Base_Reach_End_Start_Dist)
				{
					SetAction(DEFENSE_ACTION.eDR_BASE_REACH_END, Vector3.zero, -1.0f);
				}
				else
				{
					Rotator.SetRotate(m_TargetPos - m_vOrigPos, DefenseConst_No_TBL.Base_Reaching_Rotation_Time);
					m_TargetPos = Utility.ExtendVector(m_vOrigPos, m_TargetPos, -DefenseConst_No_TBL.Base_Reach_End_Start_Dist);
					ReachTime = StartTime + DefenseConst_No_TBL.Base_Reaching_Time;
					BaseReachTime = StartTime + DefenseConst_No_TBL.Base_Reaching_Time + DefenseConst_No_TBL.Base_Reach_End_Time;

					SetupMoveDelegate(StartTime,
						StartTime + DefenseConst_No_TBL.Base_Reaching_Time,
						m_vOrigPos, m_TargetPos);

					m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), 22);
					m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString(), false, 0);
				}
				break;
			case DEFENSE_ACTION.eDR_BASE_REACH_END:
				// The final step aims at the base itself; ReachTime is StartTime plus
				// Base_Reach_End_Time, while the move starts from the current foot position and
				// runs Base_Reach_End_Rotation_Time past ReachTime.
				m_TargetPos = Utility.GetBasePos((int)ActionBase);
				m_vOrigPos = m_Player.GetFootStepPos_YZero();

				Rotator.SetRotate(m_TargetPos - m_vOrigPos,
					DefenseConst_No_TBL.Base_Reach_End_Rotation_Time);
				ReachTime = StartTime + DefenseConst_No_TBL.Base_Reach_End_Time;
				BaseReachTime = ReachTime;

				SetupMoveDelegate(StartTime, ReachTime + DefenseConst_No_TBL.Base_Reach_End_Rotation_Time,
					m_Player.GetFootStepPos_YZero(), m_TargetPos);
				m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), 31);
				m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString(), false, 0);
				break;
			case DEFENSE_ACTION.eDR_BASE_RUN_AND_TAG:
				m_TargetPos = Utility.GetBasePos((int)ActionBase);
				MyBase = ActionBase;
				// MotionStartTime first takes the incoming ReachTime. Within 0.5 of the base the
				// manager tries a tag at once and, if SetupTag returns false, the fielder switches
				// to the post-catch wait with 1.0. Otherwise the time is that for the distance
				// minus 0.5 at constant DefenseRunSpeed, with no acceleration, while the move
				// still ends on the base: 5.5 at speed 5 gives StartTime + 1.0, motion 0.3
				// earlier. Both branches set a linear move.
				MotionStartTime = ReachTime;

				float base_run_and_tag_dist = Vector3.Distance(m_TargetPos, m_vOrigPos);
				if (base_run_and_tag_dist < 0.5f)
				{
					if (!m_Manager.SetupTag(this))
					{
						SetAction(DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT, Vector3.zero, 1.0f);
					}
				}
				else
				{
					ReachTime = StartTime + (base_run_and_tag_dist - 0.5f) / DefenseRunSpeed;
					AddValueDelegate(DefenseValueType.Run, true);
					BodyRotation_TargetPos();
					StartRunAndStop(ReachTime, 1, false);
					MotionStartTime = ReachTime - 0.3f;

					PushNextAction(DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT, m_TargetPos, 0.1f);
				}
				SetupMoveDelegate(StartTime, ReachTime, m_vOrigPos, m_TargetPos);
				break;
			case DEFENSE_ACTION.eDR_BASE_STEP:
				// Origin and base target are both flattened to y = 0; the fielder only turns
				// toward the base over 0.2, sets the Stop flag without moving and queues the wait
				// with 0.5.
				m_vOrigPos = m_Player.GetFootStepPos();
				m_vOrigPos.y = 0.0f;
				m_TargetPos = Utility.GetBasePos((int)ActionBase);
				m_TargetPos.y = 0.0f;
				MyBase = ActionBase;

				Rotator.SetRotate(m_TargetPos - m_vOrigPos, 0.2f);
				AddValueDelegate(DefenseValueType.Stop, false);
				PushNextAction(DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT, m_TargetPos, 0.5f);
				break;
			case DEFENSE_ACTION.eDR_BASE_RUN_AND_STEP:
				// After a jump catch of an errant throw the run is replaced by a plain base step
				// scheduled Base_Self_Cover_Delay after now, and the method returns.
				if (BeforeAction == DEFENSE_ACTION.eDR_JUMP_CATCH_THROW_ERROR_BALL)
				{
					SetAction(DEFENSE_ACTION.eDR_BASE_STEP, Vector3.zero, DefenseConst_No_TBL.Base_Self_Cover_Delay + m_Manager.CurTime);
					return;
				}

				m_vOrigPos = m_Player.GetFootStepPos();
				m_vOrigPos.y = 0.0f;
				m_TargetPos = Utility.GetBasePos((int)ActionBase);
				m_TargetPos.y = 0.0f;
				MyBase = ActionBase;

				Rotator.SetRotate(m_TargetPos - m_vOrigPos, 0.2f);
				float base_step_and_run_dist = Vector3.Distance(m_vOrigPos, m_TargetPos);
				// Close to the base (under 2.5) and not coming from a running catch-throw, the
				// fielder stops 0.75 short via ExtendVector, plays touch-base type 1 and takes a
				// fixed 0.55 seconds.
				if (base_step_and_run_dist < 2.5f && BeforeAction != DEFENSE_ACTION.eDR_RUN_CATCH_THROW_BALL)
				{
					m_TargetPos = Utility.ExtendVector(m_vOrigPos, m_TargetPos, -0.75f);
					AddValueDelegate(DefenseValueType.Stop, true);
					m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.TouchBaseType.ToString(), 1);
					m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.TouchBase.ToString(), true, 0);
					ReachTime = 0.55f + StartTime;
					MotionStartTime = ReachTime;
				}
				else
				{
					// Otherwise touch type 2 is the default. From a running catch-throw under 1.0
					// away it becomes 5 with a 0.5-second window from StartTime; from a running
					// catch-throw no StartRunAndStop is issued, and in the other case it receives
					// ReachTime before the recomputation below. Type 2 stops 0.45 short at
					// constant speed: 4.45 away at speed 5 gives a 4.0 run of 0.8 seconds, with
					// motion 0.3 before arrival.
					int base_step_anim_value = 2;
					if (BeforeAction == DEFENSE_ACTION.eDR_RUN_CATCH_THROW_BALL)
					{
						if (base_step_and_run_dist < 1.0f)
						{
							base_step_anim_value = 5;
							MotionStartTime = StartTime;
							ReachTime = MotionStartTime + 0.5f;
						}
					}
					else
					{
						StartRunAndStop(ReachTime, 100, false);
					}

					if (base_step_anim_value == 2)
					{
						m_TargetPos = Utility.ExtendVector(m_vOrigPos, m_TargetPos, -0.45f);
						ReachTime = StartTime + Vector3.Distance(m_vOrigPos, m_TargetPos) / DefenseRunSpeed;
						MotionStartTime = ReachTime - 0.3f;
					}

					m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.TouchBaseType.ToString(), base_step_anim_value);
					AddValueDelegate(DefenseValueType.Run, true);
				}
				// Both paths queue the post-catch wait at ReachTime - 0.3 and a linear move to the
				// possibly shortened target.
				PushNextAction(DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT, m_TargetPos, ReachTime - 0.3f, true);
				SetupMoveDelegate(StartTime, ReachTime, m_vOrigPos, m_TargetPos);
				break;
			case DEFENSE_ACTION.eDR_RUN_CATCH_THROW_BALL:
				// The catch motion begins 0.26 before arrival; any StopRun trigger still pending
				// from an earlier action is cleared, and the move starts from the current foot
				// position rather than m_vOrigPos.
				MotionStartTime = ReachTime - 0.26f;
				RunTrigger(101);
				m_Player.parameter.ResetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString());
				SetupMoveDelegate(StartTime, ReachTime, m_Player.GetFootStepPos_YZero(), m_TargetPos);
				AddValueDelegate(DefenseValueType.RunThrowCatch, true);
				m_Player.parameter.SetParameterFLOAT(E_DEF_ANIMATOR_PARAM.RunBlend.ToString(), CalcRunBlendValue());
				break;
			case DEFENSE_ACTION.eDR_HOME_CUT_MAN:
				// ReachTime is first a duration, CatchTargetTime - StartTime + 1, clamped at zero.
				// For an outfield catch the cutoff target is a third of the way from the field
				// origin to the catch point, e.g. 20 out for a catch 60 away; if the accelerated
				// run would take longer than that window, the target is cut to the distance
				// reachable in it, and ReachTime then becomes the absolute arrival time.
				ReachTime = m_Manager.CatchTargetTime - StartTime + 1.0f;
				ReachTime = (ReachTime > 0.0f) ? ReachTime : 0.0f;

				Vector3 cutman_ball_target = m_Manager.BallCatchTargetPosition;
				E_PLAYER_POSITION cutman_catcher_pos = m_Manager.CatchPlayerPosition;
				switch (cutman_catcher_pos)
				{
					case E_PLAYER_POSITION.ePP_LF:
					case E_PLAYER_POSITION.ePP_RF:
					case E_PLAYER_POSITION.ePP_CF:
						m_TargetPos = Utility.SetVectorDist(Vector3.zero, cutman_ball_target,
							Vector3.Distance(Vector3.zero, cutman_ball_target) / 3.0f);
						float move_ReachTime_fromm_m_Pos = Calc_ReachTime_WithAccelerate(Vector3.Distance(m_vOrigPos, m_TargetPos), -1.0f) - StartTime;
						if (move_ReachTime_fromm_m_Pos > ReachTime)
						{
							float cutman_dist_with_reach = Calc_ReachDist_WithAccelerate(ReachTime);
							m_TargetPos = m_vOrigPos + Vector3.Normalize(m_TargetPos - m_vOrigPos) * cutman_dist_with_reach;
						}
						ReachTime = Calc_ReachTime_WithAccelerate(Vector3.Distance(m_vOrigPos, m_TargetPos));
						break;
				}

				// The run is started only when the Stop flag is not set; the acceleration move and
				// a MotionStartTime 0.1 before ReachTime are set either way.
				if (!GetValueDelegate(DefenseValueType.Stop))
				{
					StartRunAndStop(ReachTime, -1, false);
				}

				MotionStartTime = ReachTime - 0.1f;
				SetupMoveAccelDelegate(DefenseRunSpeed, StartTime, ReachTime,
					m_vOrigPos, m_TargetPos, AccelTime);
				break;
			case DEFENSE_ACTION.eDR_RELAY:
				AddValueDelegate(DefenseValueType.Run, false);
				// ReachTime is first a duration to the catch, clamped at zero. The relay spot is
				// halfway between the catch point and an anchor: with a runner alive, the midpoint
				// of base positions 3 and 4 for CF, RF and infielders and base 4 for LF, else base
				// 2. The spot is held within 35 of the anchor, 50 for LF with runners, 10 with
				// none; infielders with no runners measure the 10 from their own origin. Example:
				// anchor z 40, catch z 120: midpoint z 80 is 40 away, so it moves to z 75.
				ReachTime = m_Manager.CatchTargetTime - StartTime;
				ReachTime = (ReachTime > 0.0f) ? ReachTime : 0.0f;
				Vector3 ballCatchTargetPosition = m_Manager.BallCatchTargetPosition;

				E_PLAYER_POSITION catcherPos = m_Manager.CatchPlayerPosition;
				m_vOrigPos = m_Player.GetFootStepPos_YZero();
				switch (catcherPos)
				{
					case E_PLAYER_POSITION.ePP_CF:
						if (m_Manager.playerMgr.GetAliveRunnerCount() > 0)
						{
							Vector3 t_2B_Pos = (Utility.GetBasePos(3) +
												Utility.GetBasePos(4)) / 2.0f;

							m_TargetPos = (t_2B_Pos - ballCatchTargetPosition) * 0.5f + ballCatchTargetPosition;

							if (Vector3.Distance(t_2B_Pos, m_TargetPos) > 35.0f)
								m_TargetPos = Match.Utility.SetVectorDist(t_2B_Pos, m_TargetPos, 35.0f);
						}
						else
						{
							Vector3 t2Pos = Utility.GetBasePos(2);
							m_TargetPos = (t2Pos - ballCatchTargetPosition) * 0.5f + ballCatchTargetPosition;

							if (Vector3.Distance(t2Pos, m_TargetPos) > 10.0f)
								m_TargetPos = Match.Utility.SetVectorDist(t2Pos, m_TargetPos, 10.0f);
						}
						break;
					case E_PLAYER_POSITION.ePP_LF:
						Vector3 lfPos = Vector3.zero;
						if (m_Manager.playerMgr.GetAliveRunnerCount() > 0)
						{
							lfPos = Utility.GetBasePos(4);
							m_TargetPos = (lfPos - ballCatchTargetPosition) * 0.5f + ballCatchTargetPosition;

							if (Vector3.Distance(lfPos, m_TargetPos) > 50.0f)
								m_TargetPos = Match.Utility.SetVectorDist(lfPos, m_TargetPos, 50.0f);
						}
						else
						{
							lfPos = Utility.GetBasePos(2);
							m_TargetPos = (lfPos - ballCatchTargetPosition) * 0.5f + ballCatchTargetPosition;
							if (Vector3.Distance(lfPos, m_TargetPos) > 10.0f)
								m_TargetPos = Match.Utility.SetVectorDist(lfPos, m_TargetPos, 10.0f);
						}
						break;
					case E_PLAYER_POSITION.ePP_RF:
						Vector3 rfPos = Vector3.zero;
						if (m_Manager.playerMgr.GetAliveRunnerCount() > 0)
						{
							rfPos = (Utility.GetBasePos(3) + Utility.GetBasePos(4)) / 2.0f;
							m_TargetPos = (rfPos - ballCatchTargetPosition) * 0.5f + ballCatchTargetPosition;
							if (Vector3.Distance(rfPos, m_TargetPos) > 35.0f)
								m_TargetPos = Match.Utility.SetVectorDist(rfPos, m_TargetPos, 35.0f);
						}
						else
						{
							rfPos = Utility.GetBasePos(2);
							m_TargetPos = (rfPos - ballCatchTargetPosition) * 0.5f + ballCatchTargetPosition;

							if (Vector3.Distance(rfPos, m_TargetPos) > 10.0f)
								m_TargetPos = Match.Utility.SetVectorDist(rfPos, m_TargetPos, 10.0f);
						}
						break;
					default:    // Infielder)
						// For infielders the window instead ends at the ball time GetZPosTime
						// gives for the table's Infielder_Distance_Limit, minus StartTime, clamped
						// at zero.
						ReachTime = m_Manager.ballMgr.ballPhysics.GetZPosTime(AIDefenseConstTBL.GetData(AIDefenseConstantsType.Infielder_Distance_Limit)) - StartTime;
						ReachTime = (ReachTime > 0.0f) ? ReachTime : 0.0f;

						Vector3 defaultPos = Vector3.zero;
						if (m_Manager.playerMgr.GetAliveRunnerCount() > 0)
						{
							defaultPos = (Utility.GetBasePos(3) + Utility.GetBasePos(4)) / 2.0f;
							m_TargetPos = (defaultPos - ballCatchTargetPosition) * 0.5f + ballCatchTargetPosition;

							// 착지지점으로부터 35M를 넘어가면 안된다.
							if (Vector3.Distance(defaultPos, m_TargetPos) > 35.0f)
								m_TargetPos = Match.Utility.SetVectorDist(defaultPos, m_TargetPos, 35.0f);
						}
						else
						{
							defaultPos = Utility.GetBasePos(2);
							m_TargetPos = (defaultPos - ballCatchTargetPosition) * 0.5f + ballCatchTargetPosition;
							if (Vector3.Distance(m_vOrigPos, m_TargetPos) > 10.0f)
								m_TargetPos = Match.Utility.SetVectorDist(m_vOrigPos, m_TargetPos, 10.0f);
						}
						break;
				}

				// After a failed catch, judged by CheckCatchFailType on BeforeAction, the fielder
				// heads 2 units straight toward the catch point. With under 1.5 left, or that
				// point already within To_Realy_Throw_Min_Dist of the catch point, he stays put,
				// turns toward the catch point, plays stop type 20 and sets Stop; otherwise Run is
				// set.
				bool direct_action = false;
				if (CheckCatchFailType(BeforeAction))
				{
					direct_action = true;
					m_TargetPos = Vector3.Normalize(ballCatchTargetPosition - m_vOrigPos) * 2.0f + m_vOrigPos;
					if (ReachTime < 1.5f ||
						Vector3.Distance(m_TargetPos, ballCatchTargetPosition) <= DefenseConst_No_TBL.To_Realy_Throw_Min_Dist)
					{
						m_TargetPos = m_vOrigPos;
						Rotator.SetRotate(m_Manager.BallCatchTargetPosition, 0.2f, 0.8f);
						ResetMoveDelegate();

						m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), 20);
						m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString(), true, 0);
						AddValueDelegate(DefenseValueType.Stop, true);
					}
					else
					{
						AddValueDelegate(DefenseValueType.Run, true);
					}
				}

				// As in the cutoff case the target is cut to what the accelerated run covers in
				// the window, then ReachTime is recomputed as an absolute time. While stopped no
				// run or move is set; otherwise StartRunAndStop gets 100 after START_TOWARD_BALL
				// or a direct post-failure run, else -1.
				float default_ReachTime = Calc_ReachTime_WithAccelerate(Vector3.Distance(m_vOrigPos, m_TargetPos)) - StartTime;
				if (default_ReachTime > ReachTime)
				{
					float relay_dist = Calc_ReachDist_WithAccelerate(ReachTime);
					m_TargetPos = m_vOrigPos + Vector3.Normalize(m_TargetPos - m_vOrigPos) * relay_dist;
				}
				ReachTime = Calc_ReachTime_WithAccelerate(Vector3.Distance(m_vOrigPos, m_TargetPos));

				if (!GetValueDelegate(DefenseValueType.Stop))
				{
					if (BeforeAction == DEFENSE_ACTION.eDR_START_TOWARD_BALL)
					{
						StartRunAndStop(ReachTime, 100, false);
					}
					else if (direct_action == true)
					{
						StartRunAndStop(ReachTime, 100, false);
					}
					else
					{
						StartRunAndStop(ReachTime, -1, false);
					}
					SetupMoveDelegate(StartTime, ReachTime, m_vOrigPos, m_TargetPos);
				}
				MotionStartTime = ReachTime - 0.1f;
				break;
			case DEFENSE_ACTION.eDR_FUMBLE_TUNNEL:
				// A fumble uses the ground-catch setup with CatchFail set and a linear move; the
				// before-ball variant writes CatchFail 0 so a 1 written by an earlier action does
				// not carry over, and uses the acceleration move.
				SetUpGroundCatch();
				m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.CatchFail.ToString(), 1);
				SetupMoveDelegate(StartTime, ReachTime, m_vOrigPos, m_TargetPos);
				break;
			case DEFENSE_ACTION.eDR_CATCH_GROUND_BALL_REACH_BEFORE_BALL:
				SetUpGroundCatch();
				m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.CatchFail.ToString(), 0);
				SetupMoveAccelDelegate(DefenseRunSpeed, StartTime, ReachTime,
					m_vOrigPos, m_TargetPos, AccelTime);
				break;
			case DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL:
				// All triggers are reset first. ErrorCatch follows a failed previous catch, and
				// entering this action as the forced next action also forces ErrorCatch and turns
				// toward the target.
				m_Player.parameter.DefenderResetAllTRIGGER();
				bool running_succession_fail = CheckCatchFailType(BeforeAction);
				AddValueDelegate(DefenseValueType.ErrorCatch, running_succession_fail);

				if (ForcedNextAction == CurAction)
				{
					AddValueDelegate(DefenseValueType.ErrorCatch, true);
					Rotator.SetRotate(m_TargetPos - m_vOrigPos, 0.2f);
				}

				// The planned ReachTime is kept and the arrival recomputed from the current foot
				// position. A bunt keeps the planned time. Otherwise, without ErrorCatch, arriving
				// before 95% of the plan switches to the before-ball ground catch: plan 2.0 and
				// recomputed 1.8 is below 1.9, so it switches; 1.95 does not.
				// SetUpRunningGroundCatch gets the planned time while ReachTime holds the new one.
				float old_ReachTime = ReachTime;

				Vector3 currentPosition = m_Player.GetFootStepPos();
				currentPosition.y = 0.0f;
				float running_dist = Vector3.Distance(currentPosition, m_TargetPos);
				float running_react_result = Calc_ReachTime_WithAccelerate(running_dist);

				if (gameMgr.gameInfo.swingType == SwingType.BuntSwing)
				{	// 강제 번트 대쉬..
					running_react_result = old_ReachTime;
				}
				else if (running_react_result < old_ReachTime * 0.95f &&
					!GetValueDelegate(DefenseValueType.ErrorCatch))
				{	// 수비수가 켄슬액션을 했는데 출발이 많이 늦으면 그냥 늦게 캐치..
					SetAction(DEFENSE_ACTION.eDR_CATCH_GROUND_BALL_REACH_BEFORE_BALL, m_TargetPos, ReachTime);
					return;
				}

				ReachTime = running_react_result;
				SetUpRunningGroundCatch(old_ReachTime);

				SetupMoveAccelDelegate(DefenseRunSpeed, StartTime, ReachTime,
					m_vOrigPos, m_TargetPos, AccelTime);
				break;
			case DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT:
				// Both waits record now as m_ThrowCheckTick; the step variant checks for floor at
				// ExtendVector 0.5 and, finding none, uses ExtendVector -0.5 instead before the
				// linear move.
				m_ThrowCheckTick = m_Manager.CurTime;
				break;
			case DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_STEP:
				m_ThrowCheckTick = m_Manager.CurTime;
				Vector3 stepCheckPos = Match.Utility.ExtendVector(m_vOrigPos, m_TargetPos, 0.5f);
				if (!Match.Utility.IsFloor_NotCheckFromSky(stepCheckPos, out _))
				{
					m_TargetPos = Match.Utility.ExtendVector(m_vOrigPos, m_TargetPos, -0.5f);
				}
				SetupMoveDelegate(StartTime, ReachTime, m_vOrigPos, m_TargetPos);
				break;
			case DEFENSE_ACTION.eDR_OUTFIELDER_HOMERUN_FOLLOW:
				// A fair home run or ground double aims at the ball's impact position; otherwise
				// the incoming m_TargetPos is kept. The follow stops 1 short, never below zero,
				// and if the floor check between origin and target fails it ends 3 short of the
				// returned floor point. At SlowMoveSpeed the target is cut to what fits before
				// ReachTime: distance 20 at speed 4 from StartTime 0 needs 5, so with ReachTime 3
				// it stops 12 out.
				if (!m_Manager.gameInfo.isFoul && gameMgr.gameInfo.hitResult == Match.HitResult.Homerun)
				{
					m_TargetPos = ballMgr.ballPhysics.GetImpactPosition();
				}
				else if (!m_Manager.gameInfo.isFoul && gameMgr.gameInfo.hitResult == Match.HitResult.GroundDouble)
				{
					m_TargetPos = ballMgr.ballPhysics.GetImpactPosition();
				}

				float homerun_follow_dist = Vector3.Distance(m_TargetPos, m_vOrigPos) - 1.0f;

				if (homerun_follow_dist < 0.0f)
					homerun_follow_dist = 0.0f;

				Vector3 homerun_floorPos;
				if (!Match.Utility.IsFloor_NotCheckFromSky(m_vOrigPos, m_TargetPos, out homerun_floorPos))
				{
					homerun_follow_dist = Vector3.Distance(homerun_floorPos, m_vOrigPos) - 3.0f;

					if (homerun_follow_dist < 0.0f)
						homerun_follow_dist = 0.0f;

					m_TargetPos = m_vOrigPos + Vector3.Normalize(homerun_floorPos - m_vOrigPos) * homerun_follow_dist;
				}

				float homerun_follow_reach_time = StartTime + (homerun_follow_dist / SlowMoveSpeed);
				if (homerun_follow_reach_time > ReachTime)
				{	// 원하는 시간 내에 도착가능한 거리만 이동
					m_TargetPos = m_vOrigPos + Vector3.Normalize(m_TargetPos - m_vOrigPos) * (ReachTime - StartTime) * SlowMoveSpeed;
				}

				StartRun(false);
				AddValueDelegate(DefenseValueType.Run, true);
				// MotionStartTime is 0.8 before ReachTime, and the move is linear.
				MotionStartTime = ReachTime - 0.8f;
				SetupMoveDelegate(StartTime, ReachTime, m_vOrigPos, m_TargetPos);
				break;
			case DEFENSE_ACTION.eDR_OUTFIELDER_FENSEPLAY_FOLLOW:
				DefenseAI fenseplay_player = m_Manager.GetDefensePlayer(m_Manager.CatchPlayerPosition);
				// 다른 선수의 캐치이벤트에서 해당 정보가 초기화 됨..
				if (fenseplay_player == null)
				{
					SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero);
					return;
				}

				float fenseplay_with_ReachTime = m_Manager.CatchTargetTime;
				Vector3 fenseplay_catch_pos = m_Manager.BallCatchTargetPosition;

				// A backup fielder already closer to the catch point than
				// FENCEPLAY_BACKUP_DISTANCE_MIN does not move: he faces the catch point, takes the
				// Ready state with detail type 2 and the method returns.
				if (AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCEPLAY_BACKUP_DISTANCE_MIN) >
					Vector3.Distance(m_vOrigPos, fenseplay_catch_pos))
				{
					Rotator.SetRotate(fenseplay_catch_pos, m_vOrigPos, 0.5f);
					AddValueDelegate(DefenseValueType.Ready, true);
					m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 2);
					m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.Ready.ToString(), false, 0);
					return;
				}

				// Otherwise the backup point is ExtendVector with a negative random amount between
				// the MIN and MAX table distances, reached by the catch time at DefenseRunSpeed
				// scaled by FENCEPLAY_DECREASE_SPEED_RATE; if that pace cannot make it, the target
				// is cut to speed times the window. ReachTime is the catch time itself.
				float fenseplay_backup_dir = -1.0f * UnityEngine.Random.Range(AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCEPLAY_BACKUP_DISTANCE_MIN), AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCEPLAY_BACKUP_DISTANCE_MAX));
				m_TargetPos = Utility.ExtendVector(m_vOrigPos, fenseplay_catch_pos, fenseplay_backup_dir);

				float fenseplay_move_dist = Vector3.Distance(m_vOrigPos, m_TargetPos);
				ReachTime = fenseplay_with_ReachTime;

				float after_move_speed = DefenseRunSpeed * AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCEPLAY_DECREASE_SPEED_RATE);
				if (StartTime + (fenseplay_move_dist / after_move_speed) > fenseplay_with_ReachTime)
				{
					m_TargetPos = after_move_speed * (ReachTime - StartTime) * Vector3.Normalize(m_TargetPos - m_vOrigPos) + m_vOrigPos;
				}

				SetupMoveDelegate(StartTime, ReachTime, m_vOrigPos, m_TargetPos);
				RunTrigger(101);
				break;
			case DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW:
				m_Player.parameter.DefenderResetAllTRIGGER();
				// Triggers are reset; the follower falls back to watching when no catcher is
				// registered, or switches to the fence-play follow when the catcher is tracking a
				// fence play. The follow point scales the incoming target from the field origin by
				// a random 2 to 4 via ExtendVector, and SLOW_DOWN is queued next.
				DefenseAI catch_position_player = m_Manager.GetDefensePlayer(m_Manager.CatchPlayerPosition);
				// 다른 선수의 캐치이벤트에서 해당 정보가 초기화 됨..
				if (catch_position_player == null)
				{
					SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero);
					return;
				}

				if (catch_position_player.CurAction == DEFENSE_ACTION.eDR_FENCE_PLAY_TRACKING)
				{
					SetAction(DEFENSE_ACTION.eDR_OUTFIELDER_FENSEPLAY_FOLLOW, Vector3.zero);
					return;
				}

				m_TargetPos = Utility.ExtendVector(Vector3.zero, m_TargetPos, UnityEngine.Random.Range(2.0f, 4.0f));

				PushNextAction(DEFENSE_ACTION.eDR_SLOW_DOWN, m_TargetPos, -1.0f, false);

				bool fense_play_check = false;

				if (catch_position_player != null)
				{
					// When the catcher dove, or a dive miss came just before, the arrival time is
					// computed without a speed argument and the follow is dropped if that time is
					// already past; otherwise DefenseRunSpeed is passed.
					if (catch_position_player.CurAction == DEFENSE_ACTION.eDR_DIVING_CATCH_FLY_BALL ||
						catch_position_player.CurAction == DEFENSE_ACTION.eDR_DIVING_MISS ||
						BeforeAction == DEFENSE_ACTION.eDR_DIVING_MISS)
					{
						fense_play_check = true;
					}
				}

				if (fense_play_check)
				{	// 다이빙 플레이에 의한 커버라면 계산된 위치에 바로가야함.
					ReachTime = Calc_ReachTime_WithAccelerate(Vector3.Distance(m_vOrigPos, m_TargetPos));
					if (ReachTime < m_Manager.CurTime)
					{
						SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, m_vOrigPos, -1.0f);
						return;
					}
				}
				else
				{
					ReachTime = Calc_ReachTime_WithAccelerate(Vector3.Distance(m_vOrigPos, m_TargetPos), DefenseRunSpeed);
				}

				// The target is cut to the distance the accelerated run covers in the window and
				// the run and move are set up; only then is ReachTime cut to 70% of the window, so
				// it ends before the move's end time: start 10 and reach 14 give ReachTime 12.8.
				float just_follow_dist = Calc_ReachDist_WithAccelerate(ReachTime - StartTime);
				m_TargetPos = m_vOrigPos + Vector3.Normalize(m_TargetPos - m_vOrigPos) * just_follow_dist;

				StartRunAndStop(ReachTime, -1, false);
				SetupMoveAccelDelegate(DefenseRunSpeed, StartTime, ReachTime,
					m_vOrigPos, m_TargetPos, AccelTime);
				ReachTime = (ReachTime - StartTime) * 0.7f + StartTime;
				break;
			case DEFENSE_ACTION.eDR_SLOW_DOWN:
				// Slowing down plays step type 1, stopping plays stop-run type 1, and the throw
				// delay step needs no setup.
				m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), 1);
				m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartStep.ToString(), false, 0);
				break;
			case DEFENSE_ACTION.eDR_SLOW_DOWN_STOP:
				m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), 1);
				m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString(), false, 0);
				break;
			case DEFENSE_ACTION.eDR_THROW_BALL_DELAY_STEP:
				break;
			case DEFENSE_ACTION.eDR_TAG:
				// A tag snaps the fielder onto the base, making origin and target equal, after
				// clearing value flags and recording now as the throw check tick.
				ResetValueDelegate();
				m_ThrowCheckTick = m_Manager.CurTime;
				m_TargetPos = m_vOrigPos = Match.Utility.GetBasePos((int)ActionBase);
				m_Player.SetPosition(m_vOrigPos, false, false);
				Set_TagType();
				break;
			case DEFENSE_ACTION.eDR_JUMP_CATCH_THROW_ERROR_BALL:
				{
					// The target is 0.3 past the base on the side away from the ball's current
					// ground position: ball at (0,0,10) and base at (0,0,20) give (0,0,20.3).
					MyBase = ActionBase;
					Vector3 ballPos = m_Manager.ballMgr.ballPhysics.GetPosition(0.0f);
					Vector3 basePos = Match.Utility.GetBasePos((int)MyBase);
					ballPos.y = 0.0f;
					basePos.y = 0.0f;

					m_TargetPos = basePos + 0.3f * Vector3.Normalize(basePos - ballPos);
					Set_CatchType(E_DEF_CATCH_TYPE_NEW.JUMP, ReachTime, m_TargetPos);
				}
				break;
			case DEFENSE_ACTION.eDR_MOVE_CATCH_THROW_ERROR_BALL:
				// The target is the ball's position at the window's end, pulled toward the origin
				// to the fraction of the window reached at MotionStartTime, 0.4 before arrival: a
				// 2-second window gives 1.6 / 2 = 0.8 of the way. Forehand gives RunCatchThrowType
				// 5 and RunType 300, backhand 4 and 301; other directions leave RunType unchanged
				// before RunTrigger(0).
				m_TargetPos = m_Manager.ballMgr.ballPhysics.GetPosition(ReachTime - StartTime);
				MotionStartTime = ReachTime - 0.4f;
				m_TargetPos = Vector3.Lerp(m_vOrigPos, m_TargetPos, (MotionStartTime - StartTime) / (ReachTime - StartTime));
				SetupMoveDelegate(StartTime, ReachTime, m_vOrigPos, m_TargetPos);

				switch (Is_Forehand_Or_BackHand(m_TargetPos - m_vOrigPos))
				{
					case BALL_CATCH_DIRECTION.ForeHand:
						m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.RunCatchThrowType.ToString(), 5);
						RunType = 300;
						break;
					case BALL_CATCH_DIRECTION.BackHand:
						m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.RunCatchThrowType.ToString(), 4);
						RunType = 301;
						break;
				}
				RunTrigger(0);
				break;
			case DEFENSE_ACTION.eDR_CATCH_THROW_BALL:
                // 동작에 의한 태그준비시간 계산
                {
					// A fielder catching on a base aims at the base; relay and cutoff men, and
					// off-base catchers, catch where they stand. Base1 uses its own tough-catch
					// margin. The ball's flattened start position is the reference for every
					// throw-distance timing below.
					if (OnBaseCatch && !(ActionBase == DEFENSE_ACTION_BASE.Relay || ActionBase == DEFENSE_ACTION_BASE.CutMan))
					{
						m_TargetPos = Match.Utility.GetBasePos((int)ActionBase);
					}
					else
					{
						m_TargetPos = m_vOrigPos;
					}

					float b_tough_margin = DefenseConst_No_TBL.Base_Tough_Catch_Margin;
					if (ActionBase == DEFENSE_ACTION_BASE.Base1)
					{
						b_tough_margin = DefenseConst_No_TBL.Base1_Tough_Catch_Margin;
					}

					Vector3 shortstopPos = ballMgr.ballPhysics.GetStartPos();
					shortstopPos.y = 0.0f;
					CatchType = 0;
					// Off base, the catch is timed at the ball's GetZPosTime for the distance from
					// the throw start to the fielder minus 0.2, and CatchTargetTime is rewritten
					// from ThrowStartTime. BaseCatchType is 13 for a catch at height 1.0 or below,
					// otherwise 0 for relay and cutoff men and 12 for others; CatchType stays 0
					// here.
					if (ActionBase == DEFENSE_ACTION_BASE.Relay ||
						ActionBase == DEFENSE_ACTION_BASE.CutMan ||
						!OnBaseCatch)
					{
						MyBase = ActionBase;
						MotionStartTime = ReachTime - 0.3f;

						float minLimitDist = Vector3.Distance(shortstopPos, m_Player.GetFootStepPos_YZero());
						float catchTime = ballMgr.ballPhysics.GetZPosTime(minLimitDist - 0.2f);
						m_Manager.CatchTargetTime = m_Manager.ThrowStartTime + catchTime;
						Vector3 catchPosition = ballMgr.ballPhysics.GetPosition(catchTime);
						float impactPosY = catchPosition.y;

						if (impactPosY > 1.0f)
						{
							if (ActionBase == DEFENSE_ACTION_BASE.Relay ||
								ActionBase == DEFENSE_ACTION_BASE.CutMan)
							{
								m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.BaseCatchType.ToString(), 0);
							}
							else
							{
								m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.BaseCatchType.ToString(), 12);
							}
						}
						else
						{
							m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.BaseCatchType.ToString(), 13);
						}
					}
					else
					{
						// 태그타이밍에 맞춰 베이스에 끼어드는 경우에 대한 처리..

						PlayerAIAttack runner = null;
						// The runner bound for the base is looked up: for bases 1 to 3 through
						// GetRunnerAheadToBase, for home the runner whose current target base is
						// 4; any other base leaves it null.
						switch (ActionBase)
						{
							case DEFENSE_ACTION_BASE.Base1:
							case DEFENSE_ACTION_BASE.Base2:
							case DEFENSE_ACTION_BASE.Base3:
								runner = m_Manager.playerMgr.runnerMgr.GetRunner(m_Manager.playerMgr.runnerMgr.GetRunnerAheadToBase((int)ActionBase));
								break;
							case DEFENSE_ACTION_BASE.BaseH:
								runner = m_Manager.playerMgr.runnerMgr.GetRunnerByCurrentTargetBase(4, false);
								break;
						}

						MotionStartTime = ReachTime - 0.5f;

						// The type comes from the ball's height at the window end plus the ball's
						// action time; above 2.0 gives 8. Lower bands use the waiting type (2, 12
						// or 13) with no runner or a MotionStartTime already past, and the tag
						// type (5, 3, 7) when the runner is not out, not on base, in
						// base-catch-out state and RemainTime minus the window is under the
						// margin; Base1 in the lowest band skips that margin test. Example:
						// RemainTime 1.2, window 1.0, margin 0.3 gives 0.2, a tag.
						float impactPosY = ballMgr.ballPhysics.GetPosition(ReachTime - StartTime +
							ballMgr.ballPhysics.GetActionTime()).y;
						if (impactPosY > 2.0f)
						{
							CatchType = 8;
						}
						else if (impactPosY > 1.0f)
						{
							// 잡는위치에 도착했는데 주자가 없는 경우
							if (runner == null || MotionStartTime < m_Manager.CurTime)
							{
								CatchType = 2;
							}
							else if (!runner.isOut && !runner.isBaseReach && runner.isBaseCatchOutState &&
									runner.RemainTime - (ReachTime - StartTime) < b_tough_margin) // 태그가 가능한 경우
							{
								CatchType = 5;
							}
							else
							{
								CatchType = 2;
							}
						}
						else if (impactPosY > 0.5f)
						{
							// 잡는위치에 도착했는데 주자가 없는 경우
							if (runner == null || MotionStartTime < m_Manager.CurTime)
							{
								CatchType = 12;
							}
							else if (!runner.isOut && !runner.isBaseReach && runner.isBaseCatchOutState &&
								(runner.RemainTime - (ReachTime - StartTime) < b_tough_margin))
								// 태그가 가능한 경우
							{
								CatchType = 3;
							}
							else if (!runner.isOut && !runner.isBaseReach && !runner.isBaseCatchOutState)
							{
								CatchType = 14;
							}
							else
							{
								CatchType = 12;
							}
						}
						else
						{
							// 잡는위치에 도착했는데 주자가 없는 경우
							if (runner == null || MotionStartTime < m_Manager.CurTime)
							{
								CatchType = 13;
							}
							else if (!runner.isOut && !runner.isBaseReach && runner.isBaseCatchOutState &&
									(runner.RemainTime - (ReachTime - StartTime) < b_tough_margin ||
									ActionBase == DEFENSE_ACTION_BASE.Base1))// 태그가 가능한 경우
							{
								CatchType = 7;
							}
							else if (!runner.isOut && !runner.isBaseReach && !runner.isBaseCatchOutState)
							{
								CatchType = 14;
							}
							else
							{
								CatchType = 13;
							}
						}

						// If the throwing fielder used one of the listed motions, the type is
						// forced to 2 whatever height and runner gave.
						DefenseAI throwPlayer = m_Manager.GetDefensePlayer(m_Manager.ThrowPlayer);
						if (throwPlayer != null && ((throwPlayer.FastThrowMotion == 602)
							|| (throwPlayer.FastThrowMotion == 603)
							|| (throwPlayer.FastThrowMotion == 604)
							|| (throwPlayer.FastThrowMotion == 605)
							|| (throwPlayer.FastThrowMotion == 606)
							|| (throwPlayer.FastThrowMotion == 608)
							|| (throwPlayer.FastThrowMotion == 609)
							|| (throwPlayer.FastThrowMotion == 610)
							))
						{
							CatchType = 2;
						}

						m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.BaseCatchType.ToString(), CatchType);

						// Each type sets the catch time as the ball's GetZPosTime for the throw
						// distance minus a type-specific lead, and the motion start a further
						// fraction earlier, both offset from ThrowStartTime. Example for 13:
						// distance 20 uses GetZPosTime(19.5); if that is 0.8, MotionStartTime is
						// ThrowStartTime + 0.3 and CatchTargetTime ThrowStartTime + 0.8. Type 7
						// times its motion from the 2.5 lead rather than its 1.5 catch lead.
						float shortStop_dist = Vector3.Distance(shortstopPos, m_TargetPos);
						float throw_startTime = m_Manager.ThrowStartTime;
						switch (CatchType)
						{
							case 2:
								throw_startTime = ballMgr.ballPhysics.GetZPosTime(shortStop_dist - 0.8f);
								MotionStartTime = m_Manager.ThrowStartTime +
									throw_startTime - 0.4f;
								break;
							case 3:
							case 4:
							case 5:
								throw_startTime = ballMgr.ballPhysics.GetZPosTime(shortStop_dist - 1.5f);
								MotionStartTime = m_Manager.ThrowStartTime +
									throw_startTime - 0.5f;
								break;
							case 7:
								throw_startTime = ballMgr.ballPhysics.GetZPosTime(shortStop_dist - 1.5f);
								MotionStartTime = m_Manager.ThrowStartTime + ballMgr.ballPhysics.GetZPosTime(shortStop_dist - 2.5f) -
									0.4f;
								break;
							case 8:
								throw_startTime = ballMgr.ballPhysics.GetZPosTime(shortStop_dist);
								MotionStartTime = m_Manager.ThrowStartTime +
									throw_startTime - 0.5f;
								break;
							case 11:
								throw_startTime = ballMgr.ballPhysics.GetZPosTime(shortStop_dist - 0.2f);
								MotionStartTime = m_Manager.ThrowStartTime +
									throw_startTime - 0.5f;
								break;
							case 12:
								throw_startTime = ballMgr.ballPhysics.GetZPosTime(shortStop_dist - 0.2f);
								MotionStartTime = m_Manager.ThrowStartTime +
									throw_startTime - 0.3f;
								break;
							case 13:
								throw_startTime = ballMgr.ballPhysics.GetZPosTime(shortStop_dist - 0.5f);
								MotionStartTime = m_Manager.ThrowStartTime +
									throw_startTime - 0.5f;
								break;
							case 14:
								throw_startTime = ballMgr.ballPhysics.GetZPosTime(shortStop_dist - 1.0f);
								MotionStartTime = m_Manager.ThrowStartTime +
									throw_startTime - 0.2f;
								break;
						}

						m_Manager.CatchTargetTime = m_Manager.ThrowStartTime + throw_startTime;
					}

					switch (BeforeAction)
					{
						// For fielders arriving through cover or reaching, the linear move runs
						// from m_vOrigPos to the target and ends at BaseReachTime rather than
						// ReachTime.
						case DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY:
						case DEFENSE_ACTION.eDR_BASE_REACHING:
						case DEFENSE_ACTION.eDR_BASE_REACH_END:
							// When the motion starts after base arrival, the animation plays
							// normally. Otherwise FastBaseCatch is set (no WaitBaseCatch on arrival),
							// and the motion starts 0.1 seconds before the catch, folded into the
							// waiting types 12 or 13.
							if (MotionStartTime > BaseReachTime)
							{
								m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.FastBaseCatch.ToString(), 0);
							}
							else
							{
								// BaseReachTime이 지난 것은 빨리 대기하고있는 동작을 수행해라..
								MotionStartTime = m_Manager.CatchTargetTime - 0.1f;
								m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.FastBaseCatch.ToString(), 1);
								switch (CatchType)
								{
									case 2:
									case 3:
									case 5:
									case 12:
										CatchType = 12;
										break;
									case 7:
									case 13:
										CatchType = 13;
										break;
								}
							}

							SetupMoveDelegate(StartTime, BaseReachTime, m_vOrigPos, m_TargetPos);
							break;
						case DEFENSE_ACTION.eDR_NONE:
						case DEFENSE_ACTION.eDR_ON_BASE:
							// A fielder already on the base skips the fast catch; during live play
							// he turns, over 0.25, along the direction from his base to the
							// thrower's foot position and fires WaitBaseCatch. Stop is set in
							// either situation, and every path of this action then queues the
							// post-catch wait.
							m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.FastBaseCatch.ToString(), 0);

							if (m_Manager.Situation == DEFENSE_SITUATION.In_Play)
							{
								DefenseAI throwPlayer2 = m_Manager.GetDefensePlayer(m_Manager.ThrowPlayer);
								Rotator.SetRotate(throwPlayer2.m_Player.GetFootStepPos_YZero() -
									Utility.GetBasePos((int)MyBase),
									0.25f);

								m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.WaitBaseCatch.ToString(), false, 0);
							}
							AddValueDelegate(DefenseValueType.Stop, true);
							break;
					}
					PushNextAction(DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT, Vector3.zero, 1.0f, false);
				}
				break;
			case DEFENSE_ACTION.eDR_GIVEUP:
				// Giving up cancels the move and only records as m_TargetPos the point the run
				// would reach at DefenseRunSpeed in the window; no new move is set.
				ResetMoveDelegate();
				m_TargetPos = m_vOrigPos + Vector3.Normalize(m_TargetPos - m_vOrigPos) * (ReachTime - StartTime) * DefenseRunSpeed;
				break;
			case DEFENSE_ACTION.eDR_GIVEUP_BASE:
				// Giving up a base holds Ready for a fixed 1.5 seconds, plays stop type 31 and
				// turns toward the catch point over 1.0.
				AddValueDelegate(DefenseValueType.Ready, true);

				ReachTime = StartTime + 1.5f;
				m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), 31);
				m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString(), false, 0);
				Rotator.SetRotate(m_Manager.BallCatchTargetPosition - m_Player.GetFootStepPos_YZero(),
					1.0f);
				break;
			case DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL_MISS:
				// The miss runs toward the ball's position at ReachTime only as far as the
				// accelerated run covers in the window; nCommonDetailType is 1 for forehand and 2
				// otherwise.
				m_TargetPos = ballMgr.ballPhysics.GetPosition(ReachTime);

				float running_miss_dist = Calc_ReachDist_WithAccelerate(ReachTime - StartTime);
				m_TargetPos = Match.Utility.SetVectorDist(m_vOrigPos, m_TargetPos, running_miss_dist);
				m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(),
					(Is_Forehand_Or_BackHand(m_TargetPos - m_vOrigPos) == BALL_CATCH_DIRECTION.ForeHand) ? 1 : 2);
				StartRunAndStop(ReachTime, -1, false);
				SetupMoveAccelDelegate(DefenseRunSpeed, StartTime, ReachTime,
					m_vOrigPos, m_TargetPos, AccelTime);

				break;
			case DEFENSE_ACTION.eDR_JUMP_CATCH_MISS:
				// The jump miss starts as CatchType 3 with motion 0.65 before the planned
				// ReachTime, then recomputes ReachTime for the full flattened distance. When the
				// target is over 1 away and the motion would start before the fielder gets within
				// 1 unit, the run ends 0.2 after motion start and the type becomes 5 backhand or 4
				// forehand: a motion start of 1.35 with 1.6 needed ends the run at 1.55.
				m_TargetPos = ballMgr.ballPhysics.GetPosition(ReachTime);
				m_TargetPos.y = 0.0f;

				CatchType = 3;
				StartRun(false);
				MotionStartTime = ReachTime - 0.65f;

				float jump_miss_dist = Vector3.Distance(m_vOrigPos, m_TargetPos);
				ReachTime = Calc_ReachTime_WithAccelerate(jump_miss_dist);
				if (jump_miss_dist > 1.0f && MotionStartTime < Calc_ReachTime_WithAccelerate(jump_miss_dist - 1.0f))
				{
					ReachTime = MotionStartTime + 0.2f;
					jump_miss_dist = Calc_ReachDist_WithAccelerate(ReachTime - StartTime);
					m_TargetPos = Utility.SetVectorDist(m_vOrigPos, m_TargetPos, jump_miss_dist);

					switch (Is_Forehand_Or_BackHand(m_TargetPos - m_vOrigPos))
					{
						case BALL_CATCH_DIRECTION.BackHand:
							CatchType = 5;
							break;
						case BALL_CATCH_DIRECTION.ForeHand:
							CatchType = 4;
							break;
					}
				}
				m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), CatchType);
				SetupMoveAccelDelegate(DefenseRunSpeed, StartTime, ReachTime,
					m_vOrigPos, m_TargetPos, AccelTime);

				break;
			case DEFENSE_ACTION.eDR_JUMP_CATCH:
				SetUpJumpCatch();
				break;
			case DEFENSE_ACTION.eDR_FENCE_PLAY_TRACKING:
				// Fence tracking aims at the ball's flattened position at fence impact, cut to
				// what the accelerated run covers by ReachTime, with the run blend at its maximum
				// and the motion 0.7 before arrival.
				float fence_play_impactTime = ballMgr.ballPhysics.GetFenseImpactTime();
				m_TargetPos = ballMgr.ballPhysics.GetPosition(fence_play_impactTime);
				m_TargetPos.y = 0.0f;

				float fence_play_dist = Calc_ReachDist_WithAccelerate(ReachTime - StartTime);
				m_TargetPos = m_vOrigPos + Vector3.Normalize(m_TargetPos - m_vOrigPos) * fence_play_dist;
				StartRun(false);
				m_Player.parameter.SetParameterFLOAT(E_DEF_ANIMATOR_PARAM.RunBlend.ToString(), DefenseConst_No_TBL.Run_Blend_Max_Value);
				AddValueDelegate(DefenseValueType.Run, true);
				MotionStartTime = ReachTime - 0.7f;
				SetupMoveAccelDelegate(DefenseRunSpeed, StartTime, ReachTime,
					m_vOrigPos, m_TargetPos, AccelTime);
				break;
			case DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH:
				// The fence catch resets triggers, turns toward the target from the current foot
				// position over 0.2 and hands the current ReachTime to SetUpRunningGroundCatch
				// before the linear move.
				m_Player.parameter.DefenderResetAllTRIGGER();
				Rotator.SetRotate(m_TargetPos - m_Player.GetFootStepPos_YZero(),
					0.2f);

				SetUpRunningGroundCatch(ReachTime);
				AddValueDelegate(DefenseValueType.Run, true);
				SetupMoveDelegate(StartTime, ReachTime, m_vOrigPos, m_TargetPos);
				break;
			case DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH_REACH_BEFORE_BALL:
				m_Player.parameter.DefenderResetAllTRIGGER();
				// The origin is refreshed from the feet and the arrival recomputed with AccelTime
				// scaled by After_Fense_Play_Reaction_Rate, while SetGroudCatchType gets the
				// planned time. With FensePlayDirect the fielder moves on a curve with run trigger
				// 100; otherwise on the acceleration move with the same scaled AccelTime, turning
				// toward the target, with trigger 20.
				m_vOrigPos = m_Player.GetFootStepPos();
				m_vOrigPos.y = 0.0f;
				float fense_play_old_time = ReachTime;
				float fense_play_fence_dist = Vector3.Distance(m_vOrigPos, m_TargetPos);
				ReachTime = Calc_ReachTime_WithAccelerate(fense_play_fence_dist, DefenseRunSpeed,
					AccelTime * DefenseConst_No_TBL.After_Fense_Play_Reaction_Rate);

				SetGroudCatchType(fense_play_old_time, true);
				m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.CatchFail.ToString(), 0);
				if (GetValueDelegate(DefenseValueType.FensePlayDirect))
				{
					SetupMoveCurveDelegate(StartTime, ReachTime,
						m_vOrigPos, m_TargetPos);
					RunTrigger(100);
				}
				else
				{
					SetupMoveAccelDelegate(DefenseRunSpeed, StartTime, ReachTime,
						m_vOrigPos, m_TargetPos, AccelTime * DefenseConst_No_TBL.After_Fense_Play_Reaction_Rate);
					Rotator.SetRotate(m_TargetPos - m_vOrigPos,
					   0.2f);
					RunTrigger(20);
				}

				PushNextAction(DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT, m_TargetPos, 1.0f, false);
				break;
			case DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH:
			case DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH_FAIL:
			case DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH_GIVEUP:
				m_Player.parameter.DefenderResetAllTRIGGER();

				// All three variants aim at the ball's ground position at ReachTime; CatchType is
				// 1302 for forehand, 1301 otherwise, later cast to E_DEF_CATCH_TYPE_NEW. ReachTime
				// moves 0.8 earlier; within 1.5 no run is set up, otherwise a linear run to the
				// ExtendVector -1.5 point with RunType 5 or 6, and the motion starts at the
				// shifted ReachTime.
				m_TargetPos = ballMgr.ballPhysics.GetPosition(ReachTime);
				m_TargetPos.y = 0.0f;
				float fence_jump_catch_dist = Vector3.Distance(m_vOrigPos, m_TargetPos);

				var fence_jump_catch_forehand = Is_Forehand_Or_BackHand(m_TargetPos - m_vOrigPos);
				if (fence_jump_catch_forehand == BALL_CATCH_DIRECTION.ForeHand)
				{
					CatchType = 1302;
				}
				else
				{
					CatchType = 1301;
				}

				ReachTime -= 0.8f;
				if (fence_jump_catch_dist < 1.5f)
				{
					// 공 취득가능범위에 들어오면 점프동작을 할 필요가 없다..
				}
				else
				{
					m_TargetPos = Utility.ExtendVector(m_vOrigPos, m_TargetPos, -1.5f);
					RunType = (fence_jump_catch_forehand == BALL_CATCH_DIRECTION.ForeHand) ? 5 : 6;

					RunTrigger(RunType);
					m_Player.parameter.SetParameterFLOAT(E_DEF_ANIMATOR_PARAM.RunBlend.ToString(),
						CalcRunBlendValue());
					SetupMoveDelegate(StartTime, ReachTime, m_vOrigPos, m_TargetPos);
				}

				MotionStartTime = ReachTime;
				// Only the successful jump sets the catch type and queues the wait; a failure maps
				// 1301 to detail 9 and 1302 to 10, and a give-up uses detail 11.
				switch (CurAction)
				{
					case DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH:
						Set_CatchType((E_DEF_CATCH_TYPE_NEW)CatchType, ReachTime, m_TargetPos);
						PushNextAction(DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT, m_TargetPos, 1.0f, false);
						break;
					case DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH_FAIL:
						switch (CatchType)
						{
							case 1301:
								m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(),
									9);
								break;
							case 1302:
								m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(),
									10);
								break;
						}
						break;
					case DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH_GIVEUP:
						m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(),
							11);
						break;
				}
				break;
			case DEFENSE_ACTION.eDR_1B_SITUATION_END_THROW:
				m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.SituationEnd.ToString(), false, 0);
				break;
			case DEFENSE_ACTION.eDR_1B_CATCH_GO_DUGOUT:
				// The reserved direction is cleared and the action lasts
				// Base_Catch_Inning_End_Delay; a CatchType of 7 left from the base catch also sets
				// ReserveDirectionTime to Go_Dugout_Start_Max_Time after the start.
				ReserveDirectionAction = DEFENSE_ACTION.eDR_NONE;
				ReachTime = StartTime + DefenseConst_No_TBL.Base_Catch_Inning_End_Delay;
				if (CatchType == 7)
				{
					ReserveDirectionTime = StartTime + DefenseConst_No_TBL.Go_Dugout_Start_Max_Time;
				}
				break;
			case DEFENSE_ACTION.eDR_BASE_ROAMING:
				// Base roaming is set up like watching the ball: Ready flag, zero length and a
				// stand turn.
				AddValueDelegate(DefenseValueType.Ready, true);
				ReachTime = StartTime;
				SetupStandTurn(true);
				break;
			case DEFENSE_ACTION.eDR_START_TOWARD_BALL:
				// The first step toward the ball covers only what the accelerated run reaches by
				// ReachTime along the line to the incoming target.
				StartRun(false);
				float start_toward_dist = Calc_ReachDist_WithAccelerate(ReachTime - StartTime);
				m_TargetPos = Utility.SetVectorDist(m_vOrigPos, m_TargetPos, start_toward_dist);
				SetupMoveAccelDelegate(DefenseRunSpeed, StartTime, ReachTime, m_vOrigPos, m_TargetPos, AccelTime);
				break;
		}
	}
}
