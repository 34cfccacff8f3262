/*
 * Static helpers for the fielding AI that read shared match state from the defense manager and
 * ball manager through GameGlobal.Inst. CalcExpectedThrowTime estimates how long until the ball
 * can reach a given base, either directly or through a relay fielder. CalculateThrow turns a throw
 * power and target into speed, launch angle, flight time and a wait before the throw, using
 * GetDistanceTime, CalculateBoundThrow and a random one-bounce check. SelectBaseCoverPlayer ranks
 * fielders by distance to assign relay, home, third, second and first base cover, hands each to
 * SetPlayerBaseCover to queue actions, then sends idle infielders and outfielders after the ball.
 * Every result depends on the manager's CatchPlayerPosition, CatchTargetTime and catch state
 * already being set for the current play.
 */
using UnityEngine;
using Match;
using System.Collections.Generic;
using System.Linq;

public class DefenseAIUtility {
	/// <summary>
	/// Every property here re-reads GameGlobal.Inst on each access, so it reflects the manager's
	/// current state. All of them except ballMgr go through manager, so manager must be non-null
	/// when they are read.
	/// </summary>
	public static DefenseAIManager manager { get { return GameGlobal.Inst.defenseAIMgr; } }
	public static BallManager ballMgr { get { return GameGlobal.Inst.ballMgr; } }
	public static float CurTime { get { return manager.CurTime; } }
	public static E_PLAYER_POSITION CatchPlayerPosition { get { return manager.CatchPlayerPosition; } }
	public static bool BallCatchDone { get { return manager.BallCatchDone; } }
	public static E_PLAYER_POSITION ThrowTargetPlayer { get { return manager.ThrowTargetPlayer; } }
	public static float CatchTargetTime { get { return manager.CatchTargetTime; } }

	/// <summary>
	/// 다음 예상루까지 송구하는 시간(수비 기준으로 타임이 시작되는 시점부터 계산. "진행 시간" 기준은 아님)을 계산 
	/// </summary>
	public static float CalcExpectedThrowTime(int nBase, bool bLog = true)
	{
		// Any missing piece of state (manager, catch player, its AI or model, ball physics) makes
		// the method return -1. Callers get this sentinel instead of a duration.
		if (manager == null)
		{
			return -1.0f;
		}

		if(CatchPlayerPosition == E_PLAYER_POSITION.ePP_NONE)
		{
			return -1.0f;
		}
		
		DefenseAI catchPlayerAI = manager.GetDefensePlayer(CatchPlayerPosition);
		if (catchPlayerAI == null)
		{
			return -1.0f;
		}
		if (catchPlayerAI.m_Player == null)
		{
			return -1.0f;
		}

		// 공 타겟 좌표
		Vector3 vCatchTargetPos = Vector3.zero;
		
		if (ballMgr == null || ballMgr.ballPhysics == null)
		{
			return -1.0f;
		}
		vCatchTargetPos = ballMgr.ballPhysics.GetPosition(manager.CatchTargetTime);
		vCatchTargetPos.y = 0.0f;

		// 이미 수비해야하는 선수가 포구 했을 경우
		float fThrowDelayTime = -1.0f;

		// curThrowPlayer and curRelayPlayer feed only the log message at the end. curThrowPlayer
		// switches to the relay fielder when the estimate goes through one.
		PlayerPosition curThrowPlayer = catchPlayerAI.m_Player.position;
		E_PLAYER_POSITION curRelayPlayer = E_PLAYER_POSITION.ePP_NONE;

		// Case 1: the fielder catching the ball is the one assigned to nBase, so no throw is
		// needed. Once the ball is caught the cost is zero; before that it is the time left until
		// the catch, e.g. CatchTargetTime 3.2 and CurTime 2.5 give 0.7.
		if (catchPlayerAI.MyBase == (DEFENSE_ACTION_BASE)nBase)
		{
			if (manager.BallCatchDone)
			{
				fThrowDelayTime = 0.0f;
			}
			else
			{
				// 아직 공을 받지 않은 상황
				fThrowDelayTime = CatchTargetTime - CurTime;
			}
		}
		else
		{
			// Case 2: the ball is already caught and someone else covers nBase.
			if (BallCatchDone)
			{
				DefenseAI relayPlayerAI = manager.GetDefensePlayer(ThrowTargetPlayer);

				// 중계가 존재하고 송구 타겟인 선수인 중계 선수 인 경우
				if (ThrowTargetPlayer != E_PLAYER_POSITION.ePP_NONE && relayPlayerAI != null)
				{
					UnityEngine.Vector3 vRelayPos = UnityEngine.Vector3.zero;

					// 중계 타겟을 향해 하프웨이 중일 경우
					if (relayPlayerAI.ActionBase == DEFENSE_ACTION_BASE.Relay || relayPlayerAI.ActionBase == DEFENSE_ACTION_BASE.CutMan) // (중계하러가는선수인지확인 || 중계 대기 위치에 있는 선수인지 확인)
					{
						vRelayPos = relayPlayerAI.m_Player.GetFootStepPos_YZero();
						vRelayPos.y = 0.0f;
					}
					else
					{
						vRelayPos = Match.Utility.GetBasePos((int)relayPlayerAI.MyBase);
					}

					// 송구 액션 시작 시간 - 현재진행시간
					fThrowDelayTime = 0.0f;
					// The wait before the ball leaves the hand is the throw action start minus
					// now. In simulation-time mode the simulated throw time is used as the start.
					if (manager.SIMULATION_TIME_BASE == true)
					{
						fThrowDelayTime = manager.m_fSimul_ThrowTime - CurTime;
					}
					else
					{
						fThrowDelayTime = manager.ThrowActionStartTime - CurTime;
					}

					// 중계 타겟까지 타겟 선수가 들어간 시간 + 중계 선수 -> 루 송구 예상 시간
					if (relayPlayerAI.MyBase == (DEFENSE_ACTION_BASE)nBase)
					{
						fThrowDelayTime = Match.Utility.GetExpectedThrowTimeNew(
							catchPlayerAI.m_Player.GetFootStepPos_YZero(),
							Match.Utility.GetBasePos(nBase), catchPlayerAI.fThrowSpeed, fThrowDelayTime, manager.SIMULATION_TIME_BASE);
					}
					else
					{
						float fCatchToRelayTime = Match.Utility.GetExpectedThrowTimeNew(
							catchPlayerAI.m_Player.GetFootStepPos_YZero(),
							vRelayPos, catchPlayerAI.fThrowSpeed, fThrowDelayTime, manager.SIMULATION_TIME_BASE);

						float fRelayToBaseTime = Match.Utility.GetExpectedThrowTimeNew(
							relayPlayerAI.m_Player.GetFootStepPos_YZero(),
							Match.Utility.GetBasePos(nBase), relayPlayerAI.fThrowSpeed, -1.0f, false);

						fThrowDelayTime = fCatchToRelayTime + fRelayToBaseTime;

						curThrowPlayer = relayPlayerAI.m_Player.position;
					}
				}
				else
				{
					// With no throw target yet, the straight-line distance to the base, shortened
					// by the catch reach constant, is compared with the thrower's
					// D_DirectThrowLimit status to decide whether a relay is needed.
					float fDist = UnityEngine.Vector3.Distance(catchPlayerAI.m_Player.GetFootStepPos_YZero(), Match.Utility.GetBasePos(nBase)) - DefenseConst_No_TBL.Base_Catch_Dist_for_Calculate;

					// The relay candidate is whoever the manager reports as holding the relay
					// action. If there is no such fielder, a direct throw is estimated instead.
					curRelayPlayer = manager.FindRelayPlayer(DEFENSE_ACTION.eDR_RELAY);
					DefenseAI cutPlayerAI = manager.GetDefensePlayer(curRelayPlayer);

					// 중계 송구 예상치 계산
					if (fDist > catchPlayerAI.m_Player.playerStatus.GetStatus(PlayerStatusType.D_DirectThrowLimit) && cutPlayerAI != null)
					{
						float fCatchToRelayTime;
						// If the catch time is still ahead, the leg is measured on the absolute
						// timeline (catch time plus throw time) and CurTime is then subtracted.
						// Otherwise a fixed delay of Default_Throw_Delay minus
						// Normal_Throw_Delay_Diff is passed in place of -1.
						if (CatchTargetTime > CurTime)
						{
							fCatchToRelayTime = CatchTargetTime + Match.Utility.GetExpectedThrowTimeNew(catchPlayerAI.m_Player.GetFootStepPos_YZero(), cutPlayerAI.m_Player.GetFootStepPos_YZero(),
								catchPlayerAI.fThrowSpeed, -1.0f, false) - CurTime;
						}
						else
						{
							fCatchToRelayTime = Match.Utility.GetExpectedThrowTimeNew(catchPlayerAI.m_Player.GetFootStepPos_YZero(), cutPlayerAI.m_Player.GetFootStepPos_YZero(),
								catchPlayerAI.fThrowSpeed, DefenseConst_No_TBL.Default_Throw_Delay - DefenseConst_No_TBL.Normal_Throw_Delay_Diff, false);
						}

						float fRelayToBaseTime = Match.Utility.GetExpectedThrowTimeNew(
							cutPlayerAI.m_Player.GetFootStepPos_YZero(),
							Match.Utility.GetBasePos(nBase), cutPlayerAI.fThrowSpeed, -1.0f, false);

						fThrowDelayTime = fCatchToRelayTime + fRelayToBaseTime;
					}
					else
					{
						// Clearing curRelayPlayer makes the log report a direct throw.
						curRelayPlayer = E_PLAYER_POSITION.ePP_NONE;
						if (CatchTargetTime > CurTime)
						{
							fThrowDelayTime = CatchTargetTime + Match.Utility.GetExpectedThrowTimeNew(catchPlayerAI.m_Player.GetFootStepPos_YZero(), Match.Utility.GetBasePos(nBase),
								catchPlayerAI.fThrowSpeed, -1.0f, false) - CurTime;
						}
						else
						{
							fThrowDelayTime = Match.Utility.GetExpectedThrowTimeNew(catchPlayerAI.m_Player.GetFootStepPos_YZero(), Match.Utility.GetBasePos(nBase),
								catchPlayerAI.fThrowSpeed, DefenseConst_No_TBL.Default_Throw_Delay - DefenseConst_No_TBL.Normal_Throw_Delay_Diff, false);
						}
					}
				}
			}
			// 공이 잡히기 전에 송구 계산
			else
			{
				// Case 3: the ball is not caught yet. For a batted ball (Hitball) the throw is
				// assumed to start where the ball will be caught, not where the fielder now
				// stands.
				Vector3 throwerPos = catchPlayerAI.m_Player.GetFootStepPos_YZero();
				if (manager.CatchPlayerPosition != E_PLAYER_POSITION.ePP_NONE && manager.CatchType == BALL_CATCH_TYPE.Hitball)
				{
					throwerPos = manager.BallCatchTargetPosition;
				}

				throwerPos.y = 0.0f;

				float fDist = UnityEngine.Vector3.Distance(throwerPos, Match.Utility.GetBasePos(nBase)) - DefenseConst_No_TBL.Base_Catch_Dist_for_Calculate;

				curRelayPlayer = manager.FindRelayPlayer(DEFENSE_ACTION.eDR_RELAY);
				DefenseAI relayPlayerAI = manager.GetDefensePlayer(curRelayPlayer);
				// Hitball catches pass -1 as the delay argument; every other catch type uses the
				// fixed default delay minus the normal difference.
				float defaultThrowDelay = -1.0f;
				if (manager.CatchType != BALL_CATCH_TYPE.Hitball)
				{
					defaultThrowDelay = DefenseConst_No_TBL.Default_Throw_Delay - DefenseConst_No_TBL.Normal_Throw_Delay_Diff;
				}

				// 중계 송구 예상치 계산
				if (fDist > catchPlayerAI.m_Player.playerStatus.GetStatus(PlayerStatusType.D_DirectThrowLimit) && relayPlayerAI != null)
				{
					// 포구하고 중계 플레이어 도착
					fThrowDelayTime = CatchTargetTime + Match.Utility.GetExpectedThrowTimeNew(catchPlayerAI.m_Player.GetFootStepPos_YZero(), relayPlayerAI.m_Player.GetFootStepPos_YZero(),
						catchPlayerAI.fThrowSpeed, defaultThrowDelay, false);

					// 중계 플레이어 도착후 -> 루 예상치
					float fRelayToBaseTime = Match.Utility.GetExpectedThrowTimeNew(
						relayPlayerAI.m_Player.GetFootStepPos_YZero(),
						Match.Utility.GetBasePos(nBase), relayPlayerAI.fThrowSpeed,
						-1.0f, false);

					// 총 진행 예상 시간
					fThrowDelayTime = fThrowDelayTime + fRelayToBaseTime - CurTime;
				}
				else
				{
					curRelayPlayer = E_PLAYER_POSITION.ePP_NONE;
					fThrowDelayTime = CatchTargetTime + Match.Utility.GetExpectedThrowTimeNew(throwerPos, Match.Utility.GetBasePos(nBase),
						catchPlayerAI.fThrowSpeed, defaultThrowDelay, false);
					fThrowDelayTime = fThrowDelayTime - CurTime;
				}
			}
		}

		// Logs the thrower, the base, the duration and the defense-time window from CurTime to
		// CurTime plus the duration. Passing bLog false skips this.
		if (bLog == true)
		{
			if (curRelayPlayer == E_PLAYER_POSITION.ePP_NONE)
			{
				UnityEngine.Debug.LogWarningFormat("[송구][예상]현재 {0} 선수가 {1}루까지 송구하는데 걸리는 시간 : {2}, 수비 진행 시간 기준 {3}->{4}",
				curThrowPlayer, nBase, fThrowDelayTime, CurTime, CurTime + fThrowDelayTime);
			}
			else
			{
				UnityEngine.Debug.LogWarningFormat("[송구][예상]현재 {0} 선수가 중계를 거쳐서 {1}루까지 송구하는데 걸리는 시간 : {2}, 수비 진행 시간 기준 {3}->{4}",
				curThrowPlayer, nBase, fThrowDelayTime, CurTime, CurTime + fThrowDelayTime);
			}
		}
		// The result is a duration relative to CurTime, or -1 when required state was missing.
		return fThrowDelayTime;
	}

	/// <summary>
	/// Returns true when any runner slot from the batter through the third-base runner holds a
	/// runner who is neither out nor scored and whose run state is on the requested base. Home
	/// plate and any other value fall through to false.
	/// </summary>
	public static bool SomeoneOnBase(DEFENSE_ACTION_BASE idx)
	{
		switch (idx)
		{
		case DEFENSE_ACTION_BASE.Base1:
			for (E_PLAYER_POSITION ep = E_PLAYER_POSITION.ePP_BATTER; ep <= E_PLAYER_POSITION.ePP_RUNNER_3B; ep++)
			{
				PlayerAIAttack runner = manager.playerMgr.runnerMgr.GetRunner(ep);
				if (runner != null && !runner.isOut && !runner.isScore && runner.m_Player.runState == E_RUN_STATE.OnBase1B)
					return true;
			}
			break;
		case DEFENSE_ACTION_BASE.Base2:
			for (E_PLAYER_POSITION ep = E_PLAYER_POSITION.ePP_BATTER; ep <= E_PLAYER_POSITION.ePP_RUNNER_3B; ep++)
			{
				PlayerAIAttack runner = manager.playerMgr.runnerMgr.GetRunner(ep);
				if (runner != null && !runner.isOut && !runner.isScore && runner.m_Player.runState == E_RUN_STATE.OnBase2B)
					return true;
			}
			break;
		case DEFENSE_ACTION_BASE.Base3:
			for (E_PLAYER_POSITION ep = E_PLAYER_POSITION.ePP_BATTER; ep <= E_PLAYER_POSITION.ePP_RUNNER_3B; ep++)
			{
				PlayerAIAttack runner = manager.playerMgr.runnerMgr.GetRunner(ep);
				if (runner != null && !runner.isOut && !runner.isScore && runner.m_Player.runState == E_RUN_STATE.OnBase3B)
					return true;
			}
			break;
		}
		return false;
	}

	/// <summary>
	/// Gives the horizontal distance after fTime seconds when the horizontal speed
	/// fSpeed·cos(fAngle) falls by 3 units per second. It takes the average of start and end speed
	/// times the time, i.e. h·t − 1.5·t². Here fAngle is in radians, unlike in GetDistanceTime.
	/// </summary>
	public static float CalcDistReachTime(float fSpeed, float fAngle, float fTime)
	{
		float fHSpeed = fSpeed * Mathf.Cos(fAngle);
		float FinalDist = ((fHSpeed - 3 * fTime) + fHSpeed) / 2 * fTime;
		return FinalDist;
	}
	/// <summary>
	/// Inverse of CalcDistReachTime with the angle in degrees. It solves 3t² − 2a·t + 2·Dist = 0
	/// for a = velocity·cos(angle) and keeps the smaller root, the first moment the distance is
	/// reached.
	/// </summary>
	public static float GetDistanceTime(float Dist, float LHAngle, float m_fVelocity)
	{
		float cos = Mathf.Cos(LHAngle * Mathf.Deg2Rad);
		float time = Dist / (m_fVelocity * cos);

		float a = (m_fVelocity * cos);
		float b = 3f;
		float c = -2f * a;
		float d = 2f * Dist;

		// Example: a = 30 and Dist = 40 give 3t² − 60t + 80 = 0, with root (60 − √2640)/6 ≈ 1.44
		// s; check: 30·1.44 − 1.5·1.44² ≈ 40. When Dist exceeds a²/6 the discriminant is negative
		// and Mathf.Sqrt yields NaN.
		time = (-c - Mathf.Sqrt(c * c - 4 * b * d)) / (2f * b);

		return time;
	}

	/// <summary>
	/// Randomly decides whether a throw to targetBase should be a one-bounce throw, using per-base
	/// distance and percentage bounds from AIDefenseConstTBL.
	/// </summary>
	public static bool CheckOneBoundThrowCondition(DEFENSE_ACTION_BASE targetBase, float fDist)
	{
		float min_Distance = 0.0f;
		float max_Distance = 0.0f;
		float min_GoRate = 0.0f;
		float max_GoRate = 0.0f;

		switch (targetBase)
		{
		case DEFENSE_ACTION_BASE.Base1:
			min_Distance = AIDefenseConstTBL.GetData(AIDefenseConstantsType.ONEBOUND_TO1B_DISTANCE_MIN);
			max_Distance = AIDefenseConstTBL.GetData(AIDefenseConstantsType.ONEBOUND_TO1B_DISTANCE_MAX);
			min_GoRate = AIDefenseConstTBL.GetData(AIDefenseConstantsType.ONEBOUND_TO1B_RATE_MIN);
			max_GoRate = AIDefenseConstTBL.GetData(AIDefenseConstantsType.ONEBOUND_TO1B_RATE_MAX);
			break;
		case DEFENSE_ACTION_BASE.Base2:
			min_Distance = AIDefenseConstTBL.GetData(AIDefenseConstantsType.ONEBOUND_TO2B_DISTANCE_MIN);
			max_Distance = AIDefenseConstTBL.GetData(AIDefenseConstantsType.ONEBOUND_TO2B_DISTANCE_MAX);
			min_GoRate = AIDefenseConstTBL.GetData(AIDefenseConstantsType.ONEBOUND_TO2B_RATE_MIN);
			max_GoRate = AIDefenseConstTBL.GetData(AIDefenseConstantsType.ONEBOUND_TO2B_RATE_MAX);
			break;
		case DEFENSE_ACTION_BASE.Base3:
			min_Distance = AIDefenseConstTBL.GetData(AIDefenseConstantsType.ONEBOUND_TO3B_DISTANCE_MIN);
			max_Distance = AIDefenseConstTBL.GetData(AIDefenseConstantsType.ONEBOUND_TO3B_DISTANCE_MAX);
			min_GoRate = AIDefenseConstTBL.GetData(AIDefenseConstantsType.ONEBOUND_TO3B_RATE_MIN);
			max_GoRate = AIDefenseConstTBL.GetData(AIDefenseConstantsType.ONEBOUND_TO3B_RATE_MAX);
			break;
		case DEFENSE_ACTION_BASE.BaseH:
			min_Distance = AIDefenseConstTBL.GetData(AIDefenseConstantsType.ONEBOUND_TOHOME_DISTANCE_MIN);
			max_Distance = AIDefenseConstTBL.GetData(AIDefenseConstantsType.ONEBOUND_TOHOME_DISTANCE_MAX);
			min_GoRate = AIDefenseConstTBL.GetData(AIDefenseConstantsType.ONEBOUND_TOHOME_RATE_MIN);
			max_GoRate = AIDefenseConstTBL.GetData(AIDefenseConstantsType.ONEBOUND_TOHOME_RATE_MAX);
			break;
		default:
			return false;// never happen
		}

		// Below the minimum distance the throw is never bounced.
		if (fDist < min_Distance)// Close to base, normally throw
			return false;
		// rate can exceed 1 past the maximum distance, but Mathf.Lerp clamps it, so go_rate stays
		// between the two table rates. Example: min 30, max 60, rates 10 and 50, fDist 45 give
		// rate 0.5 and go_rate 30.
		float rate = (fDist - min_Distance) / (max_Distance - min_Distance);

		float go_rate = Mathf.Lerp(min_GoRate, max_GoRate, rate);

		// Random.Range with int arguments returns an integer from 0 to 99, so go_rate acts as a
		// percentage chance; a go_rate of 30 succeeds for dice 0 through 29.
		float dice = Random.Range(0, 100);
		if (dice < go_rate)
			return true;
		else
			return false;
	}

	/// <summary>
	/// Fills throw parameters for ThrowPlayer throwing toward TargetPlayer at vBasePos and returns
	/// TargetPlayer as an int, or -1 with all outputs zeroed when the manager or either fielder's
	/// AI is missing. vTargetPos is the aim point, fThrowSpeed and fTargetAngle (degrees) are the
	/// launch values, fTime is the flight time, beforeDelay is how long the throw waits for the
	/// receiver, and OpenBaseCatch marks a catch away from a covered base.
	/// </summary>
	public static int CalculateThrow(
		E_PLAYER_POSITION ThrowPlayer,
		E_PLAYER_POSITION TargetPlayer,
		Vector3 vBasePos,
		float fThrowPower, float fHeight,
		out Vector3 vTargetPos, out float fThrowSpeed, out float fTargetAngle,
		out float fTime, out float beforeDelay, out bool OpenBaseCatch)
	{
		// The outputs are assigned first because every out parameter must be set before the early
		// returns.
		vTargetPos = Vector3.zero;
		fThrowSpeed = 0;
		fTargetAngle = 0;
		fTime = 0;
		beforeDelay = 0.0f;
		OpenBaseCatch = false;
		if (manager == null)
		{
			return -1;
		}

		DefenseAI throwAI = manager.GetDefensePlayer(ThrowPlayer);
		DefenseAI targetAI = manager.GetDefensePlayer(TargetPlayer);

		if (throwAI == null || targetAI == null)
		{
			return -1;
		}
		// 중계로 송구가 갈 경우
		if (targetAI.CurAction == DEFENSE_ACTION.eDR_RELAY)
		{
			// beforeDelay set here is reset to zero further down, so only OpenBaseCatch and
			// vBasePos carry forward.
			beforeDelay = CurTime;
			OpenBaseCatch = true;
		}
		else if (targetAI.CurAction != DEFENSE_ACTION.eDR_ON_BASE)
		{
			switch (targetAI.CurAction)
			{
			case DEFENSE_ACTION.eDR_BASE_CLEAR:
			case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
			case DEFENSE_ACTION.eDR_BASE_ROAMING:
			case DEFENSE_ACTION.eDR_GIVEUP_BASE:

				PlayerAIAttack runner = manager.GetBaseAheadRunner(targetAI.MyBase);
				if (runner == null || runner.isBaseReach || runner.isScore || runner.isOut)
				{
					beforeDelay = CurTime;
					OpenBaseCatch = true;
					vBasePos = targetAI.m_Player.GetFootStepPos_YZero();
				}

				break;
			}
		}

		vTargetPos = vBasePos;

		// The distance is shortened by the catch reach constant, since the receiver catches short
		// of the aim point.
		float fDist = Vector3.Distance(throwAI.m_Player.GetFootStepPos_YZero(), vTargetPos) - DefenseConst_No_TBL.Base_Catch_Dist_for_Calculate;

		float fVelocity = fThrowPower;
		// The launch angle is the arcsine of 4.905·d / (2v²) in radians; e.g. d = 40 and v = 30
		// give about 0.109 rad, or 6.3°.
		float fTimeToPlayer = 4.905f * fDist / (2 * fVelocity * fVelocity);
		float fThrowAngle = Mathf.Asin(fTimeToPlayer);
		float fRotThrowAngle = fThrowAngle * Mathf.Rad2Deg;
		beforeDelay = 0.0f;
		fTime = GetDistanceTime(fDist, fRotThrowAngle, fVelocity);
		fTargetAngle = fRotThrowAngle;
		fThrowSpeed = fVelocity;

        // 거리가 멀수록 각도의 오차가 커진다(극좌, 극우 송구)
        float range = Mathf.Lerp(0f, 1f, fDist / 50f);
        // Aim error grows with distance. Mathf.Lerp clamps fDist/50, so the spread is ±fDist/50
        // degrees, capped at ±1° from 50 on; e.g. ±0.5° at 25.
        fTargetAngle = fTargetAngle + UnityEngine.Random.Range(-1f * range, range);

		//원 바운드 거리를 체크한후 1바운드 송구로 전환할지를 판단

		bool bOneBoundThrow = false;
		//익셀 67라인 이동한거리, 71라인 도착시간 조건 만족할때 원 바운드를 시켜라.
		float fImpactTime = PhysicsUtil.CalcImpactTime(fVelocity, fRotThrowAngle, fHeight, 0.0f);
		// The physics check marks a bounce when the ball, slowing horizontally as in
		// CalcDistReachTime, travels less than fDist before the impact time
		// PhysicsUtil.CalcImpactTime returns for a release at fHeight.
		if (CalcDistReachTime(fVelocity, fThrowAngle, fImpactTime) < fDist)
		{
			bOneBoundThrow = true;
		}

		//백런 스틸과 투수견제 동작해선 이전에 시뮬레이션한 각도로 송구 하면 안됨
		if (manager.Situation == DEFENSE_SITUATION.Runner_Steal && manager.CatchType == BALL_CATCH_TYPE.PitcherThrowBall)
		{
			// For the steal throw, vTargetPos is passed through PhysicsUtil.RotateVectorToAngle
			// with -1 before the launch is recomputed.
			vTargetPos = PhysicsUtil.RotateVectorToAngle(vTargetPos, -1f);
			CalculateBoundThrow(DefenseConst_No_TBL.Default_Medium_Throw_Height, fThrowPower, Vector3.Distance(throwAI.m_Player.GetFootStepPos_YZero(), vTargetPos), out fVelocity, out fRotThrowAngle);
			fTargetAngle = fRotThrowAngle;
			fThrowSpeed = fVelocity;

			fTime = GetDistanceTime(fDist, fRotThrowAngle, fVelocity);
		}
		else if (manager.Situation == DEFENSE_SITUATION.Pitcher_Hold)
		{
			CalculateBoundThrow(DefenseConst_No_TBL.Default_Toss_Height, fThrowPower, Vector3.Distance(throwAI.m_Player.GetFootStepPos_YZero(), vTargetPos), out fVelocity, out fRotThrowAngle);
			fTargetAngle = fRotThrowAngle;
			fThrowSpeed = fVelocity;

			fTime = GetDistanceTime(fDist, fRotThrowAngle, fVelocity);
		}
		else
		{
			bOneBoundThrow = CheckOneBoundThrowCondition(targetAI.MyBase, Vector3.Distance(throwAI.m_Player.GetFootStepPos_YZero(), vTargetPos));
		}

		if (bOneBoundThrow == true)
		{
			// A bounce throw is computed from the default throw height over a distance shortened
			// by the one-bounce catch constant.
			CalculateBoundThrow(DefenseConst_No_TBL.Default_Throw_Height, fThrowPower, Vector3.Distance(throwAI.m_Player.GetFootStepPos_YZero(), vTargetPos) - DefenseConst_No_TBL.Base_Catch_Dist_for_Calculate_OneBound, out fVelocity, out fRotThrowAngle);
			fTargetAngle = fRotThrowAngle;
			fThrowSpeed = fVelocity;

			fTime = GetDistanceTime(fDist, fRotThrowAngle, fVelocity);
		}

		if (OpenBaseCatch == false)
		{
			// A receiver covering a base waits for its run time to vBasePos plus the reach-end
			// constant, on the absolute timeline (CurTime included). Example: 6 m at 6 m/s with
			// CurTime 2.0 and a constant of 0.3 gives 3.3.
			beforeDelay = (Vector3.Distance(targetAI.m_Player.GetFootStepPos_YZero(), vBasePos) / targetAI.DefenseRunSpeed) + CurTime + DefenseConst_No_TBL.Base_Reach_End_Time;

			// 타겟이 타임을 받았으면 -> 예상 타이밍을 기다림
			// -> 읽는 시간을 타이밍 기다림 딜레이에 포함 시킴
			if (targetAI.CurAction == DEFENSE_ACTION.eDR_DIVING_MISS
				|| targetAI.CurAction == DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_MISS
				|| targetAI.CurAction == DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL_MISS)
			{
				// A receiver still recovering from a missed dive, line drive or ground ball adds
				// the time until its ReachTime plus one second.
				beforeDelay += (targetAI.ReachTime + 1.0f - CurTime);
			}
		}

		return (int)TargetPlayer;
	}

	/// <summary>
	/// Recomputes a launch so the throw covers fBaseDist with fSpeed as the horizontal speed. The
	/// flight time comes from the same quadratic as GetDistanceTime. The vertical speed is chosen
	/// so the height change over that time, with a 2.4525·t² drop, cancels fThrowHeight, and speed
	/// and angle (degrees) combine both components.
	/// </summary>
	public static void CalculateBoundThrow(float fThrowHeight, float fSpeed,
			float fBaseDist, out float FinalSpeed, out float FinalAngle)
	{
		//y1 = -1/2 * g * time^2 + fSpeed * time = 1
		float a = 3f;
		float b = -2f * fSpeed;
		float c = 2 * fBaseDist;
		// Example: fSpeed 30 and fBaseDist 40 give t ≈ 1.44, so the drop is −5.06. With
		// fThrowHeight 1 the change is −4.06, giving a vertical speed of 2.83, FinalSpeed ≈ 30.13
		// and FinalAngle ≈ 5.4°. Distances beyond fSpeed²/6 make the root NaN.
		float time = (-b - Mathf.Sqrt(b * b - 4 * a * c)) / (2f * a);
		float t = time;

		float fFHeight = -(2.4525f * t * t);
		float fHChangeHeight = fThrowHeight + fFHeight;// = 90 * sin@ * t - 4.9 * t^2

		float fHFinalAngle = -fHChangeHeight / t; // = 90 * sin@ - 9.8 * t
		FinalSpeed = Mathf.Sqrt(fHFinalAngle * fHFinalAngle + fSpeed * fSpeed);
		FinalAngle = Mathf.Atan2(fHFinalAngle, fSpeed) * Mathf.Rad2Deg;
	}

	/// <summary>
	/// Assigns Player to TargetBase and starts or queues its actions for the given cover level. An
	/// idle player (eDR_NONE) starts at once; a busy one gets the action through ForceNextAction,
	/// to begin at its ReachTime plus Hit_Ball_Trace_Stop_Time.
	/// </summary>
	private static void SetPlayerBaseCover(BallPhysics Ball, DefenseAI Player, DEFENSE_ACTION_BASE TargetBase, E_BASE_COVER_LEVEL CoverLevel)
	{
		// The base is recorded before the early return, so even the fielder making the catch keeps
		// the assignment without getting new actions.
		Player.MyBase = TargetBase;
		Player.ActionBase = TargetBase;
		bool bGiveUp = false;
		// bGiveUp is set for the catcher, for home plate, or when the ball's left-right angle and
		// the player's x position have opposite signs. Players with bGiveUp set skip the first
		// move toward the ball.
		if (Player.m_Player.playerRole == E_PLAYER_POSITION.ePP_C || TargetBase == DEFENSE_ACTION_BASE.BaseH)
		{
			bGiveUp = true;
		}
		if (Ball.GetLRDegree() * Player.m_Player.GetFootStepPos_YZero().x < 0)
		{
			bGiveUp = true;
		}

		if (CatchPlayerPosition == Player.m_Player.playerRole)
		{
			return;
		}
		if (bGiveUp == true)
		{
			// In this branch, HARD_TO_BASE starts with eDR_BASE_FAST_COVER when the player is
			// idle, but a busy player gets the WITHOUT_DELAY variant queued.
			switch (CoverLevel)
			{
			case E_BASE_COVER_LEVEL.NONE:
				if (Player.CurAction == DEFENSE_ACTION.eDR_NONE)
				{
					Player.SetAction(DEFENSE_ACTION.eDR_GIVEUP_BASE, Vector3.zero, -1, DEFENSE_ACTION.eDR_NONE);
				}
				else
				{
					Player.ForceNextAction(DEFENSE_ACTION.eDR_GIVEUP_BASE, Vector3.zero, Player.ReachTime + DefenseConst_No_TBL.Hit_Ball_Trace_Stop_Time,
						-1, TargetBase);
				}
				break;
			case E_BASE_COVER_LEVEL.HARD_TO_BASE:
				if (Player.CurAction == DEFENSE_ACTION.eDR_NONE)
				{
					Player.SetAction(DEFENSE_ACTION.eDR_BASE_FAST_COVER, Vector3.zero, -1, DEFENSE_ACTION.eDR_NONE);
				}
				else
				{
					Player.ForceNextAction(DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY, Vector3.zero,
						Player.ReachTime + DefenseConst_No_TBL.Hit_Ball_Trace_Stop_Time, -1, TargetBase);
				}
				break;
			case E_BASE_COVER_LEVEL.HARD_TO_NEAR:
				if (Player.CurAction == DEFENSE_ACTION.eDR_NONE)
				{
					Player.SetAction(DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE, Vector3.zero, -1, DEFENSE_ACTION.eDR_NONE);
				}
				else
				{
					Player.ForceNextAction(DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE, Vector3.zero,
						Player.ReachTime + DefenseConst_No_TBL.Hit_Ball_Trace_Stop_Time, -1, TargetBase);
				}
				break;
			case E_BASE_COVER_LEVEL.WALK_TO_NEAR:
				if (Player.CurAction == DEFENSE_ACTION.eDR_NONE)
				{
					Player.SetAction(DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE, Vector3.zero, -1, DEFENSE_ACTION.eDR_NONE);
				}
				else
				{
					Player.ForceNextAction(DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE, Vector3.zero,
						Player.ReachTime + DefenseConst_No_TBL.Hit_Ball_Trace_Stop_Time, -1, TargetBase);
				}
				break;
			}
		}
		else
		{
			// Otherwise the player first heads for the nearest point on the ball path for fTime
			// seconds. fTime is a fixed infield trace time when an infielder is catching;
			// otherwise it is the ball's time to reach the player's distance from the origin,
			// falling back to the infield time if that is zero or negative.
			Vector3 vNearest = PhysicsUtil.GetNearestPosition2(Ball, Player.m_Player.GetFootStepPos_YZero());
			float fTime = 0;
			if (Match.Utility.IsInFielder(CatchPlayerPosition))
			{
				fTime = DefenseConst_No_TBL.Hit_Ball_Trace_Time_Infield;
			}
			else
			{
				fTime = Ball.GetZPosTime(Vector3.Distance(Vector3.zero, Player.m_Player.GetFootStepPos_YZero()));
				if (fTime <= 0)
				{
					fTime = DefenseConst_No_TBL.Hit_Ball_Trace_Time_Infield;
				}
			}

			switch (CoverLevel)
			{
			case E_BASE_COVER_LEVEL.NONE:
				if (Player.CurAction == DEFENSE_ACTION.eDR_NONE)
				{
					Player.SetAction(DEFENSE_ACTION.eDR_START_TOWARD_BALL, vNearest, fTime, DEFENSE_ACTION.eDR_NONE);
					Player.ForceNextAction(DEFENSE_ACTION.eDR_GIVEUP_BASE, Vector3.zero, fTime, -1, TargetBase);
				}
				else
				{
					Player.ForceNextAction(DEFENSE_ACTION.eDR_GIVEUP_BASE, Vector3.zero,
						Player.ReachTime + DefenseConst_No_TBL.Hit_Ball_Trace_Stop_Time, -1, TargetBase);
				}
				break;
			// HARD_TO_BASE skips the move toward the ball and covers straight away.
			case E_BASE_COVER_LEVEL.HARD_TO_BASE:
				if (Player.CurAction == DEFENSE_ACTION.eDR_NONE)
				{
					Player.SetAction(DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY, Vector3.zero, -1, DEFENSE_ACTION.eDR_NONE);
				}
				else
				{
					Player.ForceNextAction(DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY, Vector3.zero,
						Player.ReachTime + DefenseConst_No_TBL.Hit_Ball_Trace_Stop_Time, -1, TargetBase);
				}
				break;
			case E_BASE_COVER_LEVEL.HARD_TO_NEAR:
				if (Player.CurAction == DEFENSE_ACTION.eDR_NONE)
				{
					Player.SetAction(DEFENSE_ACTION.eDR_START_TOWARD_BALL, vNearest, fTime, DEFENSE_ACTION.eDR_NONE);
					Player.ForceNextAction(DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE, Vector3.zero, fTime, -1, TargetBase);
				}
				else
				{
					Player.ForceNextAction(DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE, Vector3.zero,
						Player.ReachTime + DefenseConst_No_TBL.Hit_Ball_Trace_Stop_Time, -1, TargetBase);
				}
				break;
			case E_BASE_COVER_LEVEL.WALK_TO_NEAR:
				if (Player.CurAction == DEFENSE_ACTION.eDR_NONE)
				{
					Player.SetAction(DEFENSE_ACTION.eDR_START_TOWARD_BALL, vNearest, fTime, DEFENSE_ACTION.eDR_NONE);
					Player.ForceNextAction(DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE, Vector3.zero, fTime, -1, TargetBase);
				}
				else
				{
					Player.ForceNextAction(DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE, Vector3.zero,
						Player.ReachTime + DefenseConst_No_TBL.Hit_Ball_Trace_Stop_Time, -1, TargetBase);
				}
				break;
			}
		}
	}

	/// <summary>
	/// Assigns every fielder a job right after contact: a relay man, cover for home, third, second
	/// and first, and follow or give-up moves for the rest. Cover levels come from the hit-ball
	/// catch type and the occupied bases. Players are then picked by distance, skipping the
	/// catching fielder and anyone already chosen.
	/// </summary>
	public static void SelectBaseCoverPlayer(BallPhysics Ball)
	{
		//파울볼의 경우 파울볼 판단하자마자 수비해라        
		if (manager.gameInfo.isFoul == true)
		{
			//투수 출발
			if (CatchPlayerPosition != E_PLAYER_POSITION.ePP_P)
			{
				// On a foul ball nobody covers: the pitcher and each fielder from 1B through RF
				// only watch the ball, the catching fielder excepted, and the method stops here.
				manager.GetDefensePlayer(E_PLAYER_POSITION.ePP_P).SetAction(DEFENSE_ACTION.eDR_PITCHER_LOOK_THE_BALL, Vector3.zero, -1, DEFENSE_ACTION.eDR_NONE);
			}
			//기타 출발
			for (int nPos = (int)E_PLAYER_POSITION.ePP_1B; nPos <= (int)E_PLAYER_POSITION.ePP_RF; nPos++)
			{
				if (CatchPlayerPosition != (E_PLAYER_POSITION)nPos)
				{
					manager.GetDefensePlayer((E_PLAYER_POSITION)nPos).SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1, DEFENSE_ACTION.eDR_NONE);
				}
			}

			return;
		}
		// 힛볼 포구 했는지가 기준
		E_PLAYER_POSITION e1B = E_PLAYER_POSITION.ePP_NONE;
		E_PLAYER_POSITION e2B = E_PLAYER_POSITION.ePP_NONE;
		E_PLAYER_POSITION e3B = E_PLAYER_POSITION.ePP_NONE;
		E_PLAYER_POSITION eHB = E_PLAYER_POSITION.ePP_NONE;
		E_PLAYER_POSITION eRB = E_PLAYER_POSITION.ePP_NONE;    // Relay

		E_BASE_COVER_LEVEL e1BCL = E_BASE_COVER_LEVEL.NONE;
		E_BASE_COVER_LEVEL e2BCL = E_BASE_COVER_LEVEL.NONE;
		E_BASE_COVER_LEVEL e3BCL = E_BASE_COVER_LEVEL.NONE;
		E_BASE_COVER_LEVEL eHBCL = E_BASE_COVER_LEVEL.NONE;

		// A null runner means that base is empty; these runners drive the cover levels below.
		PlayerAIAttack Runner1B = manager.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_1B);
		PlayerAIAttack Runner2B = manager.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_2B);
		PlayerAIAttack Runner3B = manager.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_3B);

		HITBALL_CATCH_TYPE ht = manager.HitBallCatchType;
		//의도된 에러의 경우 상대의 실책 여부 결정지어준 후 Hitball 계산을 하고
		//LaunchedBall에서 실책 여부에 대해 다시 판단하기 때문에 이 시점에서는 Result가 바뀌어서 오는 경우가 있을 수 있다.

        switch (ht)
		{
		// Easy infield flies and infield liners: walk toward 1B; walk toward 2B or 3B only when a
		// runner could use them; walk toward home only with a runner on third. The base of any
		// stealing runner gets HARD_TO_BASE.
		case HITBALL_CATCH_TYPE.EasyInfieldFly:
		case HITBALL_CATCH_TYPE.InfieldLineDrive:
			e1BCL = E_BASE_COVER_LEVEL.WALK_TO_NEAR;
			if (Runner1B != null || Runner2B != null)
			{
				e2BCL = E_BASE_COVER_LEVEL.WALK_TO_NEAR;
			}
			else
			{
				e2BCL = E_BASE_COVER_LEVEL.NONE;
			}
			if (Runner2B != null || Runner3B != null)
			{
				e3BCL = E_BASE_COVER_LEVEL.WALK_TO_NEAR;
			}
			else
			{
				e3BCL = E_BASE_COVER_LEVEL.NONE;
			}
			if (Runner3B != null)
			{

				eHBCL = E_BASE_COVER_LEVEL.WALK_TO_NEAR;
			}
			else
			{
				eHBCL = E_BASE_COVER_LEVEL.NONE;
			}
			if (Runner1B != null && Runner1B.isSteal == true)
			{
				e1BCL = E_BASE_COVER_LEVEL.HARD_TO_BASE;
			}
			if (Runner2B != null && Runner2B.isSteal == true)
			{
				e2BCL = E_BASE_COVER_LEVEL.HARD_TO_BASE;
			}
			if (Runner3B != null && Runner3B.isSteal == true)
			{
				e3BCL = E_BASE_COVER_LEVEL.HARD_TO_BASE;
			}

			break;
		// Hard flies and ground balls: hard cover at 1B, and at the next base of a forced runner
		// or of a runner the manager reports as the one ahead of that base. Home gets hard cover
		// for a forced runner on third, or when the catcher fields with a runner on third. An
		// unforced runner on 2B or 3B sets that base to HARD_TO_NEAR if it is still unset, and 2B
		// defaults to WALK_TO_NEAR.
		case HITBALL_CATCH_TYPE.HardInfieldFly:
		case HITBALL_CATCH_TYPE.EasyInfieldGround:
		case HITBALL_CATCH_TYPE.HardInfieldGround:
		case HITBALL_CATCH_TYPE.InfieldGroundHit:
			e1BCL = E_BASE_COVER_LEVEL.HARD_TO_BASE;
			if (Runner1B != null && Runner1B.isForce == true)
			{
				e2BCL = E_BASE_COVER_LEVEL.HARD_TO_BASE;
			}
			else if (Runner1B != null && Runner1B == manager.GetBaseAheadRunner(DEFENSE_ACTION_BASE.Base2))
			{
				e2BCL = E_BASE_COVER_LEVEL.HARD_TO_BASE;
			}
			if (Runner2B != null && Runner2B.isForce == true)
			{
				e3BCL = E_BASE_COVER_LEVEL.HARD_TO_BASE;
			}
			else if (Runner2B != null && Runner2B == manager.GetBaseAheadRunner(DEFENSE_ACTION_BASE.Base3))
			{
				e3BCL = E_BASE_COVER_LEVEL.HARD_TO_BASE;
			}
			if (Runner3B != null && Runner3B.isForce == true)
			{
				eHBCL = E_BASE_COVER_LEVEL.HARD_TO_BASE;
			}
			else if (Runner3B != null && CatchPlayerPosition == E_PLAYER_POSITION.ePP_C)
			{
				eHBCL = E_BASE_COVER_LEVEL.HARD_TO_BASE;
			}
			if (Runner2B != null && Runner2B.isForce == false && e2BCL == E_BASE_COVER_LEVEL.NONE)
			{
				e2BCL = E_BASE_COVER_LEVEL.HARD_TO_NEAR;
			}
			if (Runner3B != null && Runner3B.isForce == false && e3BCL == E_BASE_COVER_LEVEL.NONE)
			{
				e3BCL = E_BASE_COVER_LEVEL.HARD_TO_NEAR;
			}
			if (e2BCL == E_BASE_COVER_LEVEL.NONE)
			{
				e2BCL = E_BASE_COVER_LEVEL.WALK_TO_NEAR;
			}
			break;
		// Any other catch type: no 1B cover and a hard move near 2B. Near 3B the move is hard with
		// a runner on first or second and a walk otherwise, and home gets a walk.
		default:
			e1BCL = E_BASE_COVER_LEVEL.NONE;
			e2BCL = E_BASE_COVER_LEVEL.HARD_TO_NEAR;
			if (Runner1B != null || Runner2B != null)
			{
				e3BCL = E_BASE_COVER_LEVEL.HARD_TO_NEAR;
			}
			else
			{
				e3BCL = E_BASE_COVER_LEVEL.WALK_TO_NEAR;
			}
			
			eHBCL = E_BASE_COVER_LEVEL.WALK_TO_NEAR;

			break;
		}
        
        // Home normally goes to the catcher. When the catcher fields the ball and home needs hard
        // cover, the pitcher takes it.
        if (CatchPlayerPosition == E_PLAYER_POSITION.ePP_C)
		{
			if (eHBCL == E_BASE_COVER_LEVEL.HARD_TO_BASE)
			{
				eHB = E_PLAYER_POSITION.ePP_P;
			}
			else
			{
				eHB = E_PLAYER_POSITION.ePP_C;
			}
		}
		else
		{
			eHB = E_PLAYER_POSITION.ePP_C;
		}

        //어디에 들어가는지 파악
        Dictionary<E_PLAYER_POSITION, float> homeBaseDegrees = new Dictionary<E_PLAYER_POSITION, float>();
        Dictionary<E_PLAYER_POSITION, float> firstBaseDegrees = new Dictionary<E_PLAYER_POSITION, float>();
        Dictionary<E_PLAYER_POSITION, float> thirdBaseDegrees = new Dictionary<E_PLAYER_POSITION, float>();
        Dictionary<E_PLAYER_POSITION, float> ballCatchTargets = new Dictionary<E_PLAYER_POSITION, float>();

        // Candidates run from P through SS, skipping C and a pitcher already on hard home cover.
        // Despite their names, homeBaseDegrees holds distance to base 1, firstBaseDegrees to base
        // 2 and thirdBaseDegrees to base 3. The pitcher's entries include extra margins, so the
        // pitcher ranks behind fielders at a similar distance.
        for (E_PLAYER_POSITION except_lfc = E_PLAYER_POSITION.ePP_P; except_lfc <= E_PLAYER_POSITION.ePP_SS; except_lfc++)
        {
            if (eHB == except_lfc && eHBCL == E_BASE_COVER_LEVEL.HARD_TO_BASE)
            {
                continue;
            }
            if (except_lfc == E_PLAYER_POSITION.ePP_C)
            {
                continue;
            }

			float hAdditionalDist = (except_lfc == E_PLAYER_POSITION.ePP_P) ? DefenseConst_No_TBL.Pitcher_1Base_Dist_Check_Margin : 0;
			float dAdditionalDist = (except_lfc == E_PLAYER_POSITION.ePP_P) ? DefenseConst_No_TBL.Pitcher_Base_Dist_Check_Margin : 0;

			float disToFB = Vector3.Distance(manager.GetDefensePlayer(except_lfc).m_Player.GetFootStepPos_YZero(), Match.Utility.GetBasePos(1));
            float disToSB = Vector3.Distance(manager.GetDefensePlayer(except_lfc).m_Player.GetFootStepPos_YZero(), Match.Utility.GetBasePos(2));
            float disToTB = Vector3.Distance(manager.GetDefensePlayer(except_lfc).m_Player.GetFootStepPos_YZero(), Match.Utility.GetBasePos(3));

            homeBaseDegrees.Add(except_lfc, hAdditionalDist + disToFB);
            firstBaseDegrees.Add(except_lfc, dAdditionalDist + disToSB);
            thirdBaseDegrees.Add(except_lfc, dAdditionalDist + disToTB);

			// For the HomeRun catch type, distance is measured to the ball's first impact point
			// instead of the catch target.
			if (manager.HitBallCatchType == HITBALL_CATCH_TYPE.HomeRun) { ballCatchTargets.Add(except_lfc, dAdditionalDist + Vector3.Distance(manager.GetDefensePlayer(except_lfc).m_Player.GetFootStepPos_YZero(), Ball.GetImpactPosition(0)) ); }
			else
                ballCatchTargets.Add(except_lfc, dAdditionalDist + Vector3.Distance(manager.GetDefensePlayer(except_lfc).m_Player.GetFootStepPos_YZero(), manager.BallCatchTargetPosition));
        }
        //해당 선수들을 뽑을 기준이 되는것 ball target 위주. 
        var ballCatchTargetsList = from pair in ballCatchTargets
                                   orderby pair.Value ascending
                                   select pair;
        // These LINQ queries are deferred and are evaluated again on every ElementAt call; each
        // yields candidates nearest first.
        var homeBaseDegreesList = from pair in homeBaseDegrees
                                  orderby pair.Value ascending
                                  select pair;
        var thirdBaseDegreesList = from pair in thirdBaseDegrees
                                   orderby pair.Value ascending
                                   select pair;
        var firstBaseDegreesList = from pair in firstBaseDegrees
                                   orderby pair.Value ascending
                                   select pair;

        //포구한 사람은 빼줘야한다.
        if (Utility.IsInFielder(CatchPlayerPosition) == false || manager.HitBallCatchType == HITBALL_CATCH_TYPE.HomeRun)
		{
			// When an outfielder catches the ball, or on the HomeRun catch type, the infielder
			// nearest the ball becomes the relay man. The candidate set is never empty, since only
			// C and possibly P are skipped.
			var myPair = ballCatchTargetsList.ElementAt(0);
			eRB = myPair.Key;
		}

		DefenseAI defencePlayerAI;

		// Hard third-base cover is picked first: the nearest idle candidate that is neither the
		// catching fielder nor the relay man. Once it is set, the remaining iterations do nothing.
		if (e3BCL == E_BASE_COVER_LEVEL.HARD_TO_BASE)
		{
			for (int i = 0; i < thirdBaseDegrees.Count; i++)
			{
				if (e3B == E_PLAYER_POSITION.ePP_NONE)
				{
					var e3bPair = thirdBaseDegreesList.ElementAt(i);
					E_PLAYER_POSITION CoverPlayerTemp = e3bPair.Key;

					if (CatchPlayerPosition == CoverPlayerTemp)
						continue;
					if (eRB == CoverPlayerTemp)
						continue;

					defencePlayerAI = manager.GetDefensePlayer(CoverPlayerTemp);
					if (defencePlayerAI != null && defencePlayerAI.CurAction == DEFENSE_ACTION.eDR_NONE)
					{
						e3B = CoverPlayerTemp;
						continue;
					}
				}
			}
		}

		bool bSelectedSB = false;
		// Hard second-base cover takes the nearest idle candidate. If that player stands on the
		// ball's side (bSameSide), the scan continues, and a later opposite-side candidate
		// replaces it when its distance to base 2 is less than the first pick's plus
		// Base_Same_Side_Dist_Check_Margin. Example: margin 5, first pick 12 from the base, next
		// candidate 15 from it on the far side: 12 + 5 > 15, so the second one takes over and the
		// scan stops.
		if (e2BCL == E_BASE_COVER_LEVEL.HARD_TO_BASE)
		{
			for (int i = 0; i < firstBaseDegrees.Count; i++)
			{
				if (e2B == E_PLAYER_POSITION.ePP_NONE || bSelectedSB)
				{
					var fbPair = firstBaseDegreesList.ElementAt(i);
					E_PLAYER_POSITION CoverPlayerTemp = fbPair.Key;

					if (CatchPlayerPosition == CoverPlayerTemp)
						continue;
					if (e3B == CoverPlayerTemp)
						continue;
					if (eRB == CoverPlayerTemp)
						continue;

					defencePlayerAI = manager.GetDefensePlayer(CoverPlayerTemp);
					if (defencePlayerAI != null && defencePlayerAI.CurAction == DEFENSE_ACTION.eDR_NONE)
					{
						float fAngle = Ball.GetLRDegree();
						Vector3 vPos = defencePlayerAI.m_Player.GetFootStepPos_YZero();
						// bSameSide requires the ball angle and the player's x to share a sign,
						// the angle's size to exceed the minimum, and the catch point to be far
						// enough from the origin.
						bool bSameSide = fAngle * vPos.x > 0
							&& Mathf.Abs(Ball.GetLRDegree()) > DefenseConst_No_TBL.Base_Same_Side_Check_Min_Angle
							&& Vector3.Distance(Vector3.zero, manager.BallCatchTargetPosition) > DefenseConst_No_TBL.Base_Same_Side_Check_Min_Dist;

						// 이전 2루수 선수가 공을 잡을수 있는 선수
						// 즉 3루 가까운 쪽
						if (e2B != E_PLAYER_POSITION.ePP_NONE)
						{
							if (bSelectedSB == true && bSameSide == false
								&& (Vector3.Distance(Match.Utility.GetBasePos(2), manager.GetDefensePlayer(e2B).m_Player.GetFootStepPos_YZero()) + DefenseConst_No_TBL.Base_Same_Side_Dist_Check_Margin
								> Vector3.Distance(Match.Utility.GetBasePos(2), defencePlayerAI.m_Player.GetFootStepPos_YZero()))
								)
							{
								bSelectedSB = bSameSide;
								e2B = CoverPlayerTemp;
							}
						}
						else
						{
							bSelectedSB = bSameSide;
							e2B = CoverPlayerTemp;
						}
					}
				}
			}
		}

		// 1루 커버 선수 지정
		for (int i = 0; i < homeBaseDegrees.Count; i++)
		{
			// First base goes to the nearest remaining candidate by distance to base 1; only under
			// HARD_TO_BASE must that candidate be idle.
			if (e1B == E_PLAYER_POSITION.ePP_NONE)
			{
				var myPair = homeBaseDegreesList.ElementAt(i);
				E_PLAYER_POSITION CoverPlayerTemp = myPair.Key;

				if (CatchPlayerPosition == CoverPlayerTemp)
					continue;
				if (e3B == CoverPlayerTemp)
					continue;
				if (e2B == CoverPlayerTemp)
					continue;
				if (eRB == CoverPlayerTemp)
					continue;

				defencePlayerAI = manager.GetDefensePlayer(CoverPlayerTemp);
				if (e1BCL == E_BASE_COVER_LEVEL.HARD_TO_BASE)
				{
					if (defencePlayerAI != null && defencePlayerAI.CurAction == DEFENSE_ACTION.eDR_NONE)
					{
						e1B = CoverPlayerTemp;
					}
				}
				else if (defencePlayerAI != null)
				{
					e1B = CoverPlayerTemp;
				}
			}
		}

		// 남은 선수 중에서 2루 커버 선수 지정
		bSelectedSB = false;
		// A second pass fills second base from the players still free, using the same same-side
		// rule. It does nothing if the hard pass already chose someone, because bSelectedSB has
		// been reset to false.
		for (int i = 0; i < firstBaseDegrees.Count; i++)
		{
			if (e2B == E_PLAYER_POSITION.ePP_NONE || bSelectedSB)
			{
				var fbPair = firstBaseDegreesList.ElementAt(i);
				E_PLAYER_POSITION CoverPlayerTemp = fbPair.Key;

				if (CatchPlayerPosition == CoverPlayerTemp)
					continue;
				if (e1B == CoverPlayerTemp)
					continue;
				if (e3B == CoverPlayerTemp)
					continue;
				if (eRB == CoverPlayerTemp)
					continue;

				defencePlayerAI = manager.GetDefensePlayer(CoverPlayerTemp);
				if (defencePlayerAI != null)
				{
					float fAngle = Ball.GetLRDegree();
					Vector3 vPos = defencePlayerAI.m_Player.GetFootStepPos_YZero();
					bool bSameSide = fAngle * vPos.x > 0
						&& Mathf.Abs(Ball.GetLRDegree()) > DefenseConst_No_TBL.Base_Same_Side_Check_Min_Angle
						&& Vector3.Distance(Vector3.zero, manager.BallCatchTargetPosition) > DefenseConst_No_TBL.Base_Same_Side_Check_Min_Dist;

					if (e2B != E_PLAYER_POSITION.ePP_NONE)
					{
						if (bSelectedSB == true && bSameSide == false
							&& (Vector3.Distance(Match.Utility.GetBasePos(2), manager.GetDefensePlayer(e2B).m_Player.GetFootStepPos_YZero()) + DefenseConst_No_TBL.Base_Same_Side_Dist_Check_Margin
							> Vector3.Distance(Match.Utility.GetBasePos(2), defencePlayerAI.m_Player.GetFootStepPos_YZero()))
							)
						{
							bSelectedSB = bSameSide;
							e2B = CoverPlayerTemp;
						}
					}
					else
					{
						bSelectedSB = bSameSide;
						e2B = CoverPlayerTemp;
					}
				}
			}
		}

		// 남은 선수 중에서 3루 커버 선수 지정
		for (int i = 0; i < thirdBaseDegrees.Count; i++)
		{
			// Third base, if still open, takes the nearest candidate not already used, whether
			// idle or busy.
			if (e3B == E_PLAYER_POSITION.ePP_NONE)
			{
				var e3bPair = thirdBaseDegreesList.ElementAt(i);
				E_PLAYER_POSITION CoverPlayerTemp = e3bPair.Key;

				if (CatchPlayerPosition == CoverPlayerTemp)
					continue;
				if (e1B == CoverPlayerTemp)
					continue;
				if (e2B == CoverPlayerTemp)
					continue;
				if (eRB == CoverPlayerTemp)
					continue;

				defencePlayerAI = manager.GetDefensePlayer(CoverPlayerTemp);
				if (defencePlayerAI != null)
				{
					e3B = CoverPlayerTemp;
				}
			}
		}

		// Actions are applied in the order relay, home, 3B, 2B, 1B; the null checks skip any role
		// whose lookup returns no player.
		DefenseAI eRBAI = manager.GetDefensePlayer(eRB);
		if (eRBAI != null)
		{
			// The relay man gets the Relay base and the eDR_RELAY action, immediately if idle,
			// otherwise after its current reach.
			eRBAI.MyBase = DEFENSE_ACTION_BASE.Relay;
			if (eRBAI.CurAction == DEFENSE_ACTION.eDR_NONE)
			{
				eRBAI.SetAction(DEFENSE_ACTION.eDR_RELAY, Vector3.zero, -1, DEFENSE_ACTION.eDR_NONE);
			}
			else
			{
				eRBAI.ForceNextAction(DEFENSE_ACTION.eDR_RELAY, Vector3.zero, eRBAI.ReachTime + DefenseConst_No_TBL.Hit_Ball_Trace_Stop_Time, -1, DEFENSE_ACTION_BASE.None);
			}
		}
		DefenseAI eHBAI = manager.GetDefensePlayer(eHB);
		if (eHBAI != null)
		{
			// With no catching fielder, the home cover player only watches.
			if (CatchPlayerPosition == E_PLAYER_POSITION.ePP_NONE)
			{
				eHBAI.SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1, DEFENSE_ACTION.eDR_NONE);
			}
			else
			{
				SetPlayerBaseCover(Ball, eHBAI, DEFENSE_ACTION_BASE.BaseH, eHBCL);
			}
		}
		DefenseAI e3BAI = manager.GetDefensePlayer(e3B);
		if (e3BAI != null)
		{
			SetPlayerBaseCover(Ball, e3BAI, DEFENSE_ACTION_BASE.Base3, e3BCL);
		}
		DefenseAI e2BAI = manager.GetDefensePlayer(e2B);
		if (e2BAI != null)
		{
			SetPlayerBaseCover(Ball, e2BAI, DEFENSE_ACTION_BASE.Base2, e2BCL);
		}
		DefenseAI e1BAI = manager.GetDefensePlayer(e1B);
		if (e1BAI != null)
		{
			SetPlayerBaseCover(Ball, e1BAI, DEFENSE_ACTION_BASE.Base1, e1BCL);
		}
		DefenseAI ePPAI = manager.GetDefensePlayer(E_PLAYER_POSITION.ePP_P);
		if (ePPAI != null)
		{
			// A pitcher left without a job watches the ball and then gives up after
			// Hit_Ball_Trace_Stop_Time; a busy pitcher has the give-up queued after its current
			// reach.
			if (CatchPlayerPosition != E_PLAYER_POSITION.ePP_P && e1B != E_PLAYER_POSITION.ePP_P &&
				e2B != E_PLAYER_POSITION.ePP_P && e3B != E_PLAYER_POSITION.ePP_P &&
				eHB != E_PLAYER_POSITION.ePP_P && eRB != E_PLAYER_POSITION.ePP_P)
			{
				if (ePPAI.CurAction == DEFENSE_ACTION.eDR_NONE)
				{
					ePPAI.SetAction(DEFENSE_ACTION.eDR_PITCHER_LOOK_THE_BALL, Vector3.zero, -1, DEFENSE_ACTION.eDR_NONE);
					ePPAI.ForceNextAction(DEFENSE_ACTION.eDR_GIVEUP_BASE, Vector3.zero, DefenseConst_No_TBL.Hit_Ball_Trace_Stop_Time, -1, DEFENSE_ACTION_BASE.None);
				}
				else
				{
					ePPAI.ForceNextAction(DEFENSE_ACTION.eDR_GIVEUP_BASE, Vector3.zero,
						ePPAI.ReachTime + DefenseConst_No_TBL.Hit_Ball_Trace_Stop_Time, -1, DEFENSE_ACTION_BASE.None);
				}
			}
		}
		//내야 처리
		for (E_PLAYER_POSITION i = E_PLAYER_POSITION.ePP_1B; i <= E_PLAYER_POSITION.ePP_SS; i++)
		{
			// Any infielder still idle after the assignments moves toward the nearest point on the
			// ball path for the infield trace time and then gives up.
			DefenseAI aiTemp = manager.GetDefensePlayer(i);
			if (aiTemp == null || aiTemp.CurAction != DEFENSE_ACTION.eDR_NONE)
			{
				continue;
			}

			Vector3 nearestPos = PhysicsUtil.GetNearestPosition2(Ball, aiTemp.m_Player.GetFootStepPos_YZero());

			aiTemp.SetAction(DEFENSE_ACTION.eDR_START_TOWARD_BALL, nearestPos, DefenseConst_No_TBL.Hit_Ball_Trace_Time_Infield, DEFENSE_ACTION.eDR_NONE);
			aiTemp.ForceNextAction(DEFENSE_ACTION.eDR_GIVEUP_BASE, Vector3.zero, DefenseConst_No_TBL.Hit_Ball_Trace_Time_Infield, -1, DEFENSE_ACTION_BASE.None);

		}


		//외야 처리
		for (E_PLAYER_POSITION i = E_PLAYER_POSITION.ePP_LF; i <= E_PLAYER_POSITION.ePP_RF; i++)
		{
			// Idle outfielders other than the catching one follow the ball to the catch target by
			// CatchTargetTime. On the HomeRun catch type they follow to the first impact point
			// instead: by the fence-crossing time for a Homerun result, by the impact time for a
			// GroundDouble result, and by the catch time for any other result.
			DefenseAI aiTemp = manager.GetDefensePlayer(i);
			if (aiTemp == null || aiTemp.CurAction != DEFENSE_ACTION.eDR_NONE || CatchPlayerPosition == i)
			{
				continue;
			}

			float destTime = CatchTargetTime;
			Vector3 dest = manager.BallCatchTargetPosition;
			if (manager.HitBallCatchType == HITBALL_CATCH_TYPE.HomeRun)
			{
				if (manager.gameInfo.isFoul == false && manager.gameInfo.hitResult == HitResult.Homerun)
				{
					//홈런인 경우, 넘어가는 위치와 시간 설정
					dest = Ball.GetImpactPosition(0);
					destTime = Ball.GetBallBounceItem(0).GetOverFenceTime();
				}
				else if (manager.gameInfo.isFoul == false && manager.gameInfo.hitResult == HitResult.GroundDouble)
				{
					//그라운드 더블인 경우, 포구위치와 시간 설정
					dest = Ball.GetImpactPosition(0);
					destTime = Ball.GetBallBounceItem(0).GetImpactTime();
				}
				aiTemp.SetAction(DEFENSE_ACTION.eDR_OUTFIELDER_HOMERUN_FOLLOW, dest, destTime, DEFENSE_ACTION.eDR_NONE);
			}
			else
			{
				aiTemp.SetAction(DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW, dest, destTime, DEFENSE_ACTION.eDR_NONE);
			}
		}
	}
}
