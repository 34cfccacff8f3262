/*
 * Drives one attacking player, batter or runner, through a state machine keyed by AttackStatus.
 * SetActionStatus runs the old state's exit handler, resets the per-state timing fields and runs
 * the new state's enter handler; Update advances the timer each frame and calls the matching
 * update handler. Movement is timed: SetLinearMove or SetOverrunMove turn distance and a speed
 * from CalcRunnerSpeed into reachTime, and the update handlers place the player on a straight line
 * or a quadratic Bezier curve by elapsed time. Base progress lives in startBase, currentBase,
 * targetBase and nextBase, with 0 as the batter's spot and 4 as home. Out, force, scoring and
 * reporting decisions are shared with an AttackAIManager that SetAttackerManager must assign
 * before run, reach or SetOut are used.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;


/// <summary>
/// Player AI에서 공격 관련(타자, 주자) 트래킹 모듈
/// </summary>
public class PlayerAIAttack : PlayerAI
{
	/// <summary>
	/// AttackAIManager 참조 객체
	/// </summary>
	private AttackAIManager m_Manager;

	/// <summary>
	/// 상태
	/// </summary>
	private AttackStatus actionStatus;

	/// <summary>
	/// 모션 시작을 위한 거리
	/// </summary>
	public float motionFadeDist;

	/// <summary>
	/// 진루 데이터 경로 인덱스
	/// </summary>
	public int overrunDataIndex;

	/// <summary>
	/// 오버런 이동 좌표 계산용 시간
	/// </summary>
	private float overrunTime;

	/// <summary>
	/// 오버런 이동 좌표 데이터(선택된)
	/// </summary>
	private S_Overrun stOverrun;

	/// <summary>
	/// 오버런 이동 진행 판단
	/// </summary>
	public bool isOverrunMove;

	/// <summary>
	/// 오버런 이동 생략
	/// </summary>
	private bool isIgnoreOverrunMove;

	/// <summary>
	/// 오버런 이동 좌표 계산용 전체 거리
	/// </summary>
	private float fTotalDist;

	/// <summary>
	/// 이동 시작 좌표
	/// </summary>
	public Vector3 moveSrc;

	/// <summary>
	/// 이동 종료 좌표
	/// </summary>
	public Vector3 moveDst;

	/// <summary>
	/// 이동 시간
	/// </summary>
	public float moveTime;

	/// <summary>
	/// 이동 속도
	/// </summary>
	public float moveSpeed;

	/// <summary>
	/// 이동거리에 따른 방향 변경 여부
	/// </summary>
	public bool useMoveRot;

	/// <summary>
	/// 이동시간에 따른 방향 변경 시간
	/// </summary>
	public float moveRotTime;

	/// <summary>
	/// 이동시간에 따른 방향 변경 각도
	/// </summary>
	public float moveRotAngle;

	/// <summary>
	/// 도루 이동 전 딜레이 시간
	/// </summary>
	public float fStealDelayTime;

	/// <summary>
	/// 도루 이동 전 딜레이 처리 시간
	/// </summary>
	private float fStealTick;

	/// <summary>
	/// 도루 이동 전 딜레이 처리중 판단
	/// </summary>
	public bool bStealDelay;

	// 수비 AI 턴 지정 종료 시간
	public float turnEndTimeForDefenseAI;

	/// <summary>
	/// 오버런 이동 경로 리스트
	/// </summary>
	List<S_Overrun> listOverRunMove = new List<S_Overrun>();

	/// <summary>
	/// 오버런 이동의 시작 위치
	/// </summary>
	private Vector3 overrunStartPos = Vector3.zero;

	/// <summary>
	/// 구간단위 이동 구간 별 거리
	/// </summary>
	private List<float> listSection = new List<float>();

	/// <summary>
	/// 주자의 더그아웃 이동 처리 변수
	/// </summary>
	public S_Overrun overrunDugout = new S_Overrun();

	/// <summary>
	/// Length of the current move in timer seconds. SetLinearMove and SetOverrunMove derive it from
	/// distance, and some enter handlers set it directly. SetActionStatus resets it to 0, and the
	/// update handlers treat m_Timer.Time reaching it as arrival.
	/// </summary>
	private float reachTime { get; set; }
	/// <summary>
	/// Multiplier that turns distance into reachTime as distance * speed / 100, so it acts as time
	/// per 100 distance units. SetActionStatus resets it to 1, after which it usually holds
	/// CalcRunnerSpeed output or a fixed value such as 13, 25 or 45.
	/// </summary>
	public float speed { get; set; }

	/// <summary>
	/// True while the runner heads back toward currentBase rather than currentBase + 1.
	/// OnEnterreturnbase and SetRunDirection set it and OnEnterwait clears it. SetTargetBase,
	/// OnEnterrun, SetTurn and IsUseCastMotion read it to pick the destination base and motion.
	/// </summary>
	public bool isBack { get; private set; }

	/// <summary>
	/// Lead distance as clamped by SetLeadPosition. OnEnterreturnbase compares it with 4 to choose
	/// between a standing return and a sliding return.
	/// </summary>
	public float leadEndPosition { get; private set; }

	/// <summary>
	/// Set once a terminal clip has been started so the update handlers stop moving the player.
	/// SetActionStatus clears it on every state change.
	/// </summary>
	public bool isEndMotion { get; set; }

	/// <summary>
	/// 출발 베이스
	/// </summary>
	public int startBase { get; private set; }

	/// <summary>
	/// 목표 베이스
	/// </summary>
	public int targetBase { get; private set; }

	/// <summary>
	/// 현재까지 진행한 베이스 번호
	/// </summary>
	public int currentBase { get; private set; }

	/// <summary>
	/// 보호 베이스
	/// </summary>
	public int safeBase { get; set; }

	/// <summary>
	/// 강제 진루 베이스
	/// </summary>
	public int mustBase { get; set; }

	/// <summary>
	/// 다음 진루 베이스
	/// </summary>
	public int nextBase { get; set; }

    /// <summary>
    /// True when either isForce or isMustReturnBase is set.
    /// </summary>
    public bool isBaseCatchOutState
	{
        get
		{
            return isForce || isMustReturnBase;
		}
	}

	/// <summary>
	/// 강제 진루 상황 판단
	/// </summary>
	public bool isForce { get; set; }

	/// <summary>
	/// 아웃 판단
	/// </summary>
	public bool isOut { get; private set; }

	/// <summary>
	/// 베이스 도착 판단
	/// </summary>
	public bool isBaseReach { get; set; }

	/// <summary>
	/// 득점 판단
	/// </summary>
	public bool isScore { get; set; }

	/// <summary>
	/// 중간 진루 상태 판단
	/// </summary>
	public bool isHalfWay { get; set; }

	/// <summary>
	/// 도루 판단
	/// </summary>
	public bool isSteal { get; set; }

	/// <summary>
	/// 귀루 판단
	/// </summary>
	public bool isHoldreturn { get; set; }

	/// <summary>
	/// 베이스 진루 판단 체크
	/// </summary>
	public bool isCheckRun { get; set; }

	/// <summary>
	/// 최종 도착 모션 체크
	/// </summary>
	public bool isReachMotionCheck { get; set; }

	/// <summary>
	/// 이닝 교대 판단
	/// </summary>
	public bool isChangeInning { get; set; }

	/// <summary>
	/// 태그업 판단
	/// </summary>
	public bool isTagUpReady { get; set; }

	/// <summary>
	/// 경합 판단
	/// </summary>
	public bool isCompete { get; set; }

	/// <summary>
	/// 경합 주자 판단
	/// </summary>
	public bool checkreachDist { get; set; }

	/// <summary>
	/// 타구판정 대기 판단
	/// </summary>
	public bool isJudgeResultWait { get; set; }

	/// <summary>
	/// 외야진루 강제 1베이스 귀루 판단
	/// </summary>
	public bool isMustReturnBase { get; set; }

	/// <summary>
	/// 주자 진루 판단
	/// </summary>
	public bool isEnableRun { get; set; }

	/// <summary>
	/// 주자 오버런 판단
	/// </summary>
	public bool isEnableOverRun { get; set; }

	/// <summary>
	/// 주자 잡듯(혹은 잡히듯 업는듯) 길가다 멈춘 상황의 귀루듯(라는) 판단
	/// </summary>
	public bool isCatchRunHold { get; set; }

	/// <summary>
	/// 주자 진행 제한 판단
	/// </summary>
	public bool isLimitRun { get; set; }

	/// <summary>
	/// 주자 AI 1회 업데이트
	/// </summary>
	private bool isOnceUpdate { get; set; }

	/// <summary>
	/// 주자 조작 여부
	/// </summary>
	public bool isControl
	{
		get
		{
			return Match.Instance.gameMgr.attackTeam.isControl;
		}
	}

	/// <summary>
	/// 주자 AI 판단
	/// </summary>
	public bool isAI
	{
		get
		{
			// Also true when the attacking team uses automatic base running. IsEnableRunCheck and
			// CheckRunBack2Throw therefore treat auto-run human teams the same as AI teams.
			return Match.Instance.gameMgr.attackTeam.isAI || Match.Instance.gameMgr.attackTeam.autoBaseRun;
		}
	}

	/// <summary>
	/// 오버런 횟수
	/// </summary>
	public int overrunCnt { get; set; }

	/// <summary>
	/// 머리 컨트롤러(공 주시용)
	/// </summary>
	public AIHeadLookAt HeadLookComponent { get; set; }

	/// <summary>
	/// 회전 처리 모듈
	/// </summary>
	public AIRotator Rotator { get; set; }

	/// <summary>
	/// 남은 시간
	/// </summary>
	public float RemainTime
	{
		get
		{
			// Seconds left until reachTime; this goes negative once the timer passes arrival.
			// IsCompete compares it with the defender's throw time.
			return reachTime - m_Timer.Time;
		}
	}

	/// <summary>
	/// 목표 베이스 지정
	/// </summary>
	/// <param name="nTargetBase">지정하고자 하는 베이스</param>
	/// <param name="bFix">목표 베이스 고정 여부</param>
	public void SetTargetBase(int nTargetBase, bool bFix = false)
    {
		// Clamps the request into [startBase, 4]. For example, with startBase 1 a request of 0
		// becomes 1 and a request of 6 becomes 4.
		targetBase = Mathf.Min(nTargetBase >= startBase ? nTargetBase : startBase, 4);

		// A target more than one base past the start counts the bases still to pass before the
		// last one, which is the number OnEnterreach decrements on each arrival. For example,
		// currentBase 1 and targetBase 3 give overrunCnt 1.
		if(startBase + 1 < targetBase && isEnableOverRun)
		{
			overrunCnt = targetBase - currentBase - 1;

			// With motionFadeDist forced to 0, the test below holds only when the player stands
			// exactly on the next base and no overrun move has started. In that case the curved
			// overrun path is skipped.
			motionFadeDist = 0.0f;
			float fDist = Vector3.Distance(m_Player.GetPosition(), Match.Utility.GetBasePos(currentBase + 1));
			if(motionFadeDist >= fDist && !isOverrunMove)
            {
				isIgnoreOverrunMove = true;
			}
		}
		// Advancing beyond the next base removes the force state, unless a hit judgement is still
		// pending.
		if (targetBase > startBase + 1 && !isJudgeResultWait)
		{
			isForce = false;
		}

		// Without bFix the requested base is parked in nextBase and targetBase is pulled back to
		// one base ahead, so each run state covers a single base and OnEnterreach chains on toward
		// nextBase. For example, currentBase 1 with a request of 3 gives nextBase 3 and targetBase
		// 2. When returning, nextBase becomes currentBase.
		if(!bFix)
        {
			if(!isBack)
            {
				SetNextBase(targetBase);
				targetBase = currentBase + 1;
            }
			else
            {
				SetNextBase(currentBase);
            }
        }
	}

	/// <summary>
	/// 목표 베이스 지정 : 다음 베이스
	/// </summary>
	/// <param name="nBase"></param>
	public void SetNextBase(int nBase)
    {
		nextBase = nBase;
    }

	/// <summary>
	/// 주자 좌표 지정
	/// </summary>
	/// <param name="vPos">지정하고자 하는 좌표</param>
	public void SetPlayerPosition(Vector3 vPos, bool force = false)
    {
        m_Player.SetPosition(vPos, force);
    }

	/// <summary>
	/// 주자 베이스 초기 진루 좌표
	/// </summary>
	public void SetDefaultPosition()
	{
		// Forces the player onto the exact position of currentBase.
		m_Player.SetPosition(Match.Utility.GetBasePos(currentBase), true);
	}

	/// <summary>
	/// 주자 아웃 판단
	/// </summary>
	/// <param name="bOut">아웃 여부</param>
	public void SetOut(bool bOut)
	{
		isOut = bOut;
		// Mirrors the out flag into the animator parameter bOut as 0 or 1.
		m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bOut.ToString(), (bOut == false) ? 0 : 1);

		// When game info already shows two outs and this forced runner is out, the manager checks
		// for scoring runners before the queued work runners are handled.
		if (isOut && Match.Instance.gameMgr.gameInfo.outCount == 2 && isForce)
		{
			m_Manager.CheckScoreRunner(m_Player.playerRole, isForce);
		}

		// A non-forced out releases every queued work runner through SetCompleteRunner. A forced
		// out releases them only if none of the checks below cancels bDouble; otherwise the queue
		// is cleared without any report.
		if (isOut)
		{
			isJudgeResultWait = false;
			if (!isForce)
			{
				SetCompleteRunner();
			}
			else
			{
				// bDouble starts true, and any one of three conditions cancels it: two outs
				// already on record, a detected double play with the runner manager's out count at
				// 1, or the manager finding a target runner for this player's index (any result
				// other than -1).
				bool bDouble = true;
				if (isOut && Match.Instance.gameMgr.gameInfo.outCount == 2)
				{
					bDouble = false;
				}

				if (isOut && Match.Instance.gameMgr.gameInfo.outCount == 2 && Match.Instance.gameMgr.playerMgr.runnerMgr.currOutCount == 1 && m_Manager.CheckDoublePlay())
				{
					bDouble = false;
				}

				if(m_Manager._FindTargetRunner(m_Manager.ConvertType2Index(m_Player.playerRole), false) != -1)
                {
					bDouble = false;
				}

				if (bDouble)
				{
					SetCompleteRunner();
				}
				else
				{
                    // Clearing the queue to ePP_NONE drops the pending base-reach reports for
                    // those runners.
                    for (int i = 0; i < m_Manager.workRunner.Count; i++)
                    {
                        m_Manager.workRunner[i] = E_PLAYER_POSITION.ePP_NONE;
                    }
                }
			}

			// Only the batter gets an out motion here. Strikeouts and bunt outs play none. Other
			// outs while the batter has not reached first (currentBase 0), except foul fly outs,
			// play the first-base out clip, unless the batter is within 7 units of first without
			// having reached it.
			if(m_Player.playerRole == E_PLAYER_POSITION.ePP_BATTER)
            {
				Match.HitResult hitResult = Match.Instance.gameMgr.gameInfo.hitResult;
				switch (hitResult)
				{
					case Match.HitResult.StrikeOut:
					case Match.HitResult.BuntOut:
						break;
					default:
						if (!(hitResult == Match.HitResult.FlyOut && Match.Instance.gameMgr.gameInfo.isFoul) && currentBase == 0)
						{
							float fDist = Vector3.Distance(m_Player.GetPosition(), Match.Utility.GetBasePos(1));
							if (!(fDist < 7.0f) || isBaseReach)
							{
								SetReachMotion(ReachType.finish_out);
							}
						}
						break;
				}

				// Clears the batter's move-complete animator flag after an out.
				m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), 0);
			}
		}

		// The manager is told the force outcome on every call, whether bOut is true or false.
		m_Manager.CheckForcePlayerInPlay(m_Player.playerRole, bOut);
	}

	/// <summary>
	/// Flushes the manager's queued work runners. Each runner's on-base state is swapped for the
	/// matching run-to state just long enough to send a base-reach report, and its entry is then
	/// cleared to ePP_NONE. For example, a runner in OnBase2B is reported as RunTo2B and then
	/// restored to OnBase2B. A runner on home is also marked as scored.
	/// </summary>
	public void SetCompleteRunner()
	{
		for (int i = 0; i < m_Manager.workRunner.Count; i++)
		{
			PlayerAIAttack playerAIAttack = m_Manager.GetRunner(m_Manager.workRunner[i]);
			if (playerAIAttack != null)
			{
				// The original state is kept so that only the report sees the run-to state; it is
				// restored right after the report.
				E_RUN_STATE backuprunState = playerAIAttack.m_Player.runState;
				E_RUN_STATE runState = backuprunState;
				switch (playerAIAttack.m_Player.runState)
				{
					case E_RUN_STATE.OnBase1B: runState = E_RUN_STATE.RunTo1B; break;
					case E_RUN_STATE.OnBase2B: runState = E_RUN_STATE.RunTo2B; break;
					case E_RUN_STATE.OnBase3B: runState = E_RUN_STATE.RunTo3B; break;
					case E_RUN_STATE.OnBaseH: runState = E_RUN_STATE.RunToH; playerAIAttack.isScore = true; break;
				}

				playerAIAttack.m_Player.runState = runState;
				m_Manager.workRunner[i] = E_PLAYER_POSITION.ePP_NONE;

				Match.Instance.gameMgr.OnJudgeReport(AI_REPORT.eAR_ATTACKER_BASE_REACH, playerAIAttack.m_Player);
				playerAIAttack.m_Player.runState = backuprunState;
			}
		}
	}

	public void SetPlayerRunState(E_RUN_STATE state)
    {
		if (m_Player != null)
			m_Player.runState = state;
	}

	public void SetPlayerLookAt(Vector3 lookPos)
    {
		if (m_Player != null)
			m_Player.LookAt(lookPos);
	}

	/// <summary>
	/// 주자 초기 정보 지정
	/// </summary>
	/// <param name="player"></param>
	public override void Init(Match.Player player)
	{
		// Adds an AIHeadLookAt to the player object if none is attached, creates the rotator once
		// and points it at this player's transform on every call, then enters wait.
		// SetActionStatus ignores a request for the status already held, so calling Init again on
		// an AI that is already waiting does not rerun the OnEnterwait reset.
		base.Init(player);

		if (player.playerObject != null)
		{
			if (HeadLookComponent == null)
			{
				HeadLookComponent = player.playerObject.GetComponent<AIHeadLookAt>();
				if (HeadLookComponent == null)
				{
					HeadLookComponent = player.playerObject.AddComponent<AIHeadLookAt>();
				}
			}

			if (Rotator == null)
			{
				Rotator = new AIRotator();
			}
			Rotator.SetTarget(m_Player.playerObject.transform);

			SetActionStatus(AttackStatus.wait);
		}

		if (listOverRunMove == null)
		{
			listOverRunMove = new List<S_Overrun>();
		}

		// Tool-mode players return here and keep any DefenseMoveController enabled.
		if (m_Player.bTool)
		{
			return;
		}

		if (player != null && player.playerObject != null)
		{
			// Disables a DefenseMoveController on the same object, which leaves the object's
			// position to this class's movement code.
			DefenseMoveController defenseMoveController = player.playerObject.GetComponent<DefenseMoveController>();
			if (defenseMoveController != null)
			{
				defenseMoveController.enabled = false;
			}
		}
	}

	/// <summary>
	/// Clamps the lead to the range [LEAD_DEFAULT_DISTANCE, LEAD_MAXIMUM_DISTANCE] and places the
	/// runner that far from startBase along the line toward the next base. For example, with a
	/// default of 3 and a maximum of 5, a request of 1 becomes 3 and a request of 7 becomes 5.
	/// </summary>
	public void SetLeadPosition(float position)
	{
		leadEndPosition = position;

		Vector3 StartPosition = Match.Utility.GetBasePos(startBase);
		Vector3 EndPosition = Match.Utility.GetBasePos(startBase + 1);
		Vector3 dir = EndPosition - StartPosition;
		dir.Normalize();

		if (leadEndPosition < AIRunnerConstTBL.GetData(AIRunnerConstType.LEAD_DEFAULT_DISTANCE))
		{
			leadEndPosition = AIRunnerConstTBL.GetData(AIRunnerConstType.LEAD_DEFAULT_DISTANCE);
		}
		if (leadEndPosition >= AIRunnerConstTBL.GetData(AIRunnerConstType.LEAD_MAXIMUM_DISTANCE))
		{
			leadEndPosition = AIRunnerConstTBL.GetData(AIRunnerConstType.LEAD_MAXIMUM_DISTANCE);
		}

		Vector3 pos = StartPosition + dir * leadEndPosition;
		// Writes both the player's logical position and the object transform.
		m_Player.SetPosition(pos, true);
		m_Player.playerObject.transform.position = pos;
	}

	/// <summary>
	/// Returns early without a player, object or animator. The timer advances only while it is
	/// active. The steal delay runs before the state update, so a delay that expires this frame
	/// switches to steal and the steal handler runs in the same frame.
	/// </summary>
	public override void Update()
	{
		if (m_Player == null)
		{
			return;
		}
		if (null == m_Player.playerObject || null == m_Player.animator)
		{
			return;
		}
		if (m_Timer.Active)
		{
			m_Timer.Time += Time.deltaTime;
		}

		if (null != HeadLookComponent && HeadLookComponent.enabled)
		{
			UpdateHeadLook();
		}

		if (Rotator != null)
		{
			Rotator.Update();
		}
		if (isSteal && bStealDelay)
		{
			UpdateStealDelay();
		}
		OnUpdateStatus();
	}

	/// <summary>
	/// 머리 컨트롤러(공 주시용) 업데이트
	/// </summary>
	private void UpdateHeadLook()
	{
		// While head look is enabled, the head follows the ball's current position every frame.
		Vector3 vBallPos = Match.Instance.gameMgr.ballMgr.GetBallPos();
		HeadLookComponent.TargetPos = vBallPos;
	}

	/// <summary>
	/// Adds frame time until it exceeds fStealDelayTime, then resets the tick, the delay and the
	/// flag. It enters steal only if isSteal is still set. For example, a delay of 0.4 s expires
	/// after about 25 frames at 60 frames per second.
	/// </summary>
	private void UpdateStealDelay()
	{
		fStealTick += Time.deltaTime;
		if (fStealTick > fStealDelayTime)
		{
			fStealTick = 0;
			fStealDelayTime = 0;
			bStealDelay = false;
			if (isSteal) SetActionStatus(AttackStatus.steal);
		}
	}

	public AttackStatus GetActionStatus()
	{
		return actionStatus;
	}

	/// <summary>
	/// A request for the current status is ignored unless bExcept is set. The order is: exit the
	/// old state (which stops the timer), reset the shared per-state fields, then enter the new
	/// state. Some enter handlers call this again, for example reach switching to run or returnbase
	/// switching to leadreturn, so state changes can nest.
	/// </summary>
	public void SetActionStatus(AttackStatus status, bool bExcept = false)
	{
		if (actionStatus == status && !bExcept)
		{
			return;
		}
		OnExitStatus();
		isEndMotion = false;
		isCheckRun = true;
		actionStatus = status;
		reachTime = 0.0f;
		speed = 1.0f;
		OnEnterStatus();
	}

	/// <summary>
	/// Statuses without a case here run no enter handler.
	/// </summary>
	protected void OnEnterStatus()
	{
		switch (actionStatus)
		{
			case AttackStatus.wait: OnEnterwait(); break;
			case AttackStatus.run: OnEnterrun(); break;
			case AttackStatus.reach: OnEnterreach(); break;
			case AttackStatus.turn: OnEnterturn(); break;
			case AttackStatus.steal: OnEntersteal(); break;
			case AttackStatus.returnbase: OnEnterreturnbase(); break;
			case AttackStatus.halfway: OnEnterhalfway(); break;
			case AttackStatus.moveStop: OnEntermoveStop(); break;
			case AttackStatus.leadreturn: OnEnterleadreturn(); break;
			case AttackStatus.moveDugout: OnEntermoveDugout(); break;
			case AttackStatus.homebaseEnoughReach: OnEnterhomebaseEnoughReach(); break;
			case AttackStatus.runSlowmovePos: OnEnterrunSlowmovePos(); break;
			case AttackStatus.walkTo1B: OnEnterwalkTo1B(); break;
			case AttackStatus.runStop: OnEnterrunStop(); break;
		}
	}

	protected void OnUpdateStatus()
	{
		switch (actionStatus)
		{
			case AttackStatus.wait: OnUpdatewait(); break;
			case AttackStatus.run: OnUpdaterun(); break;
			case AttackStatus.reach: OnUpdatereach(); break;
			case AttackStatus.turn: OnUpdateturn(); break;
			case AttackStatus.steal: OnUpdatesteal(); break;
			case AttackStatus.returnbase: OnUpdatereturnbase(); break;
			case AttackStatus.halfway: OnUpdatehalfway(); break;
			case AttackStatus.moveStop: OnUpdatemoveStop(); break;
			case AttackStatus.leadreturn: OnUpdateleadreturn(); break;
			case AttackStatus.moveDugout: OnUpdatemoveDugout(); break;
			case AttackStatus.homebaseEnoughReach: OnUpdatehomebaseEnoughReach(); break;
			case AttackStatus.runSlowmovePos: OnUpdaterunSlowmovePos(); break;
			case AttackStatus.walkTo1B: OnUpdatewalkTo1B(); break;
			case AttackStatus.runStop: OnUpdaterunStop(); break;
		}
	}

	protected void OnExitStatus()
	{
		// The timer is stopped before every exit handler. Enter handlers that start a timed move
		// set it active again.
		m_Timer.Active = false;
		switch (actionStatus)
		{
			case AttackStatus.wait: OnExitwait(); break;
			case AttackStatus.run: OnExitrun(); break;
			case AttackStatus.reach: OnExitreach(); break;
			case AttackStatus.turn: OnExitturn(); break;
			case AttackStatus.steal: OnExitsteal(); break;
			case AttackStatus.returnbase: OnExitreturnbase(); break;
			case AttackStatus.halfway: OnExithalfway(); break;
			case AttackStatus.moveStop: OnExitmoveStop(); break;
			case AttackStatus.leadreturn: OnExitleadreturn(); break;
			case AttackStatus.moveDugout: OnExitmoveDugout(); break;
			case AttackStatus.homebaseEnoughReach: OnExithomebaseEnoughReach(); break;
			case AttackStatus.runSlowmovePos: OnExitrunSlowmovePos(); break;
			case AttackStatus.walkTo1B: OnExitwalkTo1B(); break;
			case AttackStatus.runStop: OnExitrunStop(); break;
		}
	}

	#region OnEnter

	/// <summary>
	/// Resets all per-play state. SetDefaultPositionBase first sets the bases from the player's
	/// role, and the three base fields are then synced to startBase.
	/// </summary>
	private void OnEnterwait()
	{
		SetDefaultPositionBase();

		overrunCnt = 0;
		overrunDataIndex = 0;
		motionFadeDist = 0.0f;

		fStealDelayTime = 0f;
		fStealTick = 0f;

		currentBase = startBase;
		targetBase = startBase;
		nextBase = startBase;
		mustBase = -1;

		stOverrun = null;

		isEnableRun = true;
		isEnableOverRun = true;
		isCheckRun = true;
		isOut = false;
		isJudgeResultWait = false;
		isMustReturnBase = false;
		isBack = false;
		isSteal = false;
		isIgnoreOverrunMove = false;
		isOverrunMove = false;
		isHalfWay = false;
		bStealDelay = false;
		isHoldreturn = false;
		isLimitRun = false;
		isReachMotionCheck = false;
		isChangeInning = false;
		isOnceUpdate = false;
		isTagUpReady = false;
		isCompete = false;
		isMustReturnBase = false;
		checkreachDist = false;
		isCatchRunHold = false;

		useMoveRot = false;

		HeadLookComponent.enabled = false;
		m_Timer.Active = false;

		listOverRunMove.Clear();

		// isForce is read as it stands after the manager's force check. A forced runner must reach
		// the next base, so mustBase becomes startBase + 1.
		if (m_Manager != null)
		{
			m_Manager.CheckForcePlayer();

			if (isForce)
			{
				mustBase = startBase + 1;
			}
		}

		switch (m_Player.playerRole)
		{
			// Each base runner gets its on-base run state and faces a fixed base: third for the
			// first-base runner, home for the second-base runner and first for the third-base
			// runner. The batter matches no case and keeps its state.
			case E_PLAYER_POSITION.ePP_RUNNER_1B:
				SetPlayerRunState(E_RUN_STATE.OnBase1B);
				SetPlayerLookAt(Match.Utility.GetBasePos(Match.BaseType.Base_3));
				break;
			case E_PLAYER_POSITION.ePP_RUNNER_2B:
				SetPlayerRunState(E_RUN_STATE.OnBase2B);
				SetPlayerLookAt(Match.Utility.GetBasePos(Match.BaseType.Base_H));
				break;
			case E_PLAYER_POSITION.ePP_RUNNER_3B:
				SetPlayerRunState(E_RUN_STATE.OnBase3B);
				SetPlayerLookAt(Match.Utility.GetBasePos(Match.BaseType.Base_1));
				break;
		}

		// Clears the reach-type and move-complete animator parameters.
		m_Player.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nReachType.ToString(), 0);
		m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), 0);

		// The batter is excluded from the runner wait clip.
		if (!m_Player.isBatter)
		{
			m_Player.PlayAnimationState("ATTACKER.RUNNER.R_WAIT.WAIT");
		}
	}

	/// <summary>
	/// Start of a run leg, in this order: force and steal bookkeeping, head look, early exit for an
	/// out player, base registration, animation trigger, goal and speed, run state, arrival motion,
	/// path setup, then timer start and a report to the defense AI.
	/// </summary>
	private void OnEnterrun()
	{
		Debug.LogWarningFormat("!!주자출발!! 수비 진행시간 기준 주자:{0}, 출발시간 {1}", m_Player.playerRole, Match.Instance.gameMgr.defenseAIMgr.CurTime);

        #region 주자 강제 시점 체크
        // 강제 처리 판단
		m_Manager.CheckForcePlayerInPlay(m_Player.playerRole, false);
		// In a steal scene, a runner whose target is the base right after its own sets that
		// stealInfo flag. isBreakSteal is true only when the flag was not already set.
		// isBreakRunner marks a runner targeting a base beyond its steal base, such as the
		// first-base runner targeting 3. Any other runner becomes a stealer: force off, no
		// required base.
		bool isBreakSteal = false;
        if (!isBack && m_Manager.bStealScene)
        {
			bool isBreakRunner = false;
            switch (targetBase)
            {
				case 2:
                    if (m_Player.playerRole == E_PLAYER_POSITION.ePP_RUNNER_1B)
                    {
						if (!Match.Instance.gameMgr.gameInfo.stealInfo.steal1Bto2B)
						{
							isBreakSteal = true;
						}
						Match.Instance.gameMgr.gameInfo.stealInfo.steal1Bto2B = true;
                    }
                    break;
                case 3:
                    if (m_Player.playerRole == E_PLAYER_POSITION.ePP_RUNNER_2B)
                    {
						if (!Match.Instance.gameMgr.gameInfo.stealInfo.steal2Bto3B)
						{
							isBreakSteal = true;
						}
						Match.Instance.gameMgr.gameInfo.stealInfo.steal2Bto3B = true;
                    }
                    else if (m_Player.playerRole == E_PLAYER_POSITION.ePP_RUNNER_1B)
                    {
						isBreakRunner = true;
                    }
                    break;
                case 4:
                    if (m_Player.playerRole == E_PLAYER_POSITION.ePP_RUNNER_3B)
                    {
						if (!Match.Instance.gameMgr.gameInfo.stealInfo.steal3BtoHome)
						{
							isBreakSteal = true;
						}
						Match.Instance.gameMgr.gameInfo.stealInfo.steal3BtoHome = true;
                    }
                    else if (m_Player.playerRole == E_PLAYER_POSITION.ePP_RUNNER_1B || m_Player.playerRole == E_PLAYER_POSITION.ePP_RUNNER_2B)
                    {
						isBreakRunner = true;
                    }
                    break;
            }

			if(!isBreakRunner)
            {
				isForce = false;
				isSteal = true;
				mustBase = -1;
			}
		}

		// In a tag-up scene, runners heading anywhere but first lose the force state.
		if (!isBack && m_Manager.bTagupScene && targetBase != 1)
		{
			isForce = false;
		}
		#endregion

		HeadLookComponent.enabled = false;

        #region 주루 판단
        // Head look is enabled only outside steal and tag-up scenes.
        if (!m_Manager.bStealScene && !m_Manager.bTagupScene)
		{
			HeadLookComponent.enabled = true;
		}

		// An out player only clears move-complete and does not move.
		if (isOut)
        {
			m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), 0);
			return;
        }

		isBaseReach = false;

		m_Manager.SetOnBaseRunner(startBase, m_Player.playerRole, isJudgeResultWait);
		m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), 0);
		// Cast motion uses the tRunCastMove trigger and the ordinary run uses tMove. The same
		// choice later decides whether the linear move turns the player to face the goal.
		bool isUseCastMotion = IsUseCastMotion();
		if (isUseCastMotion)
		{
			m_Player.parameter.SetParameterTRIGGER(E_PARAMETER_ATTACKER.tRunCastMove.ToString(), true);
		} 
        else
        {
			m_Player.parameter.SetParameterTRIGGER(E_PARAMETER_ATTACKER.tMove.ToString(), true);
		}
		// The leg always covers one base: currentBase + 1 going forward, currentBase when
		// returning.
		int nToBase = isBack == false ? currentBase + 1 : currentBase;
		// A steal already recorded earlier skips the manager's change-to-base call. Non-steals and
		// first-recorded steals make it.
		if (!isSteal || isBreakSteal)
		{
			m_Manager.SetChangeToBase(m_Player.playerRole, !isBack, nToBase);
		}
		m_Player.SetGoalPosition(Match.Utility.GetBasePos(nToBase));
		m_Manager.SetAheadBase(m_Player.playerRole, nToBase);
		// Speed must be set before SetOverrunMove or SetLinearMove below, because both compute
		// reachTime from it.
		speed = CalcRunnerSpeed(true);

		// 주자 상태 변경 및 판단
		switch (m_Player.runState)
		{
			// A batter in the box starts toward first. An on-base runner switches to the run-to
			// state or the return state, depending on isBack.
			case E_RUN_STATE.OnBatterBox: m_Player.runState = E_RUN_STATE.RunTo1B; break;
			case E_RUN_STATE.OnBase1B: m_Player.runState = !isBack ? E_RUN_STATE.RunTo2B : E_RUN_STATE.Return1B; break;
			case E_RUN_STATE.OnBase2B: m_Player.runState = !isBack ? E_RUN_STATE.RunTo3B : E_RUN_STATE.Return2B; break;
			case E_RUN_STATE.OnBase3B: m_Player.runState = !isBack ? E_RUN_STATE.RunToH : E_RUN_STATE.Return3B; break;
		}

		// Steals never follow a curved overrun path.
		if (isSteal)
		{
			isOverrunMove = false;
		}
		if (!isBack)
		{
			// Forward arrival motion: steals slide (the home variant when the next base is home),
			// first base uses finish_safe or overrun_return2, home uses fullRun_HB, and other
			// bases use baseIn_normal or finish_safe_normal depending on overrun.
			if (isSteal)
			{
				SetReachMotion(startBase + 1 >= 4 ? ReachType.sld_bent_legHB_3B : ReachType.sld_bent_leg);
			}
			else
			{
				if (targetBase == 1)
				{
					SetReachMotion(!isOverrunMove ? ReachType.finish_safe : ReachType.overrun_return2);
				}
				else if (targetBase == 4)
				{
					SetReachMotion(ReachType.fullRun_HB);
				}
				else
				{
					SetReachMotion(!isOverrunMove ? ReachType.baseIn_normal : ReachType.finish_safe_normal);
				}
			}
		}
        else
        {
			// A returning runner picks its arrival motion from the ball's distance to the target
			// base.
			CheckBaseReachMotionDist();
		}

		// When SetOverrunMove finds no path entry, it clears isOverrunMove and makes a straight
		// move itself. The check below then builds the straight move again with the cast-motion
		// facing rule.
		if (isOverrunMove)
		{
			SetOverrunMove();
		}

		if (!isOverrunMove || stOverrun == null)
		{
			SetLinearMove(m_Player.GetPosition(), m_Player.GetGoalPosition(), isUseCastMotion);
		}

		m_Timer.Active = true;

		// The defense AI is told that this runner has started running.
		Singleton<GameGlobal>.Inst.defenseAIMgr.ReportRunnerRun(this);
        #endregion
    }

	private void OnEnterreach()
    {
		// 공이 인플레이 되지 않은 경우
		Match.HitResult hitResult = Match.Instance.gameMgr.gameInfo.hitResult;
		// On a walk or hit-by-pitch where the runner never left its base, it plays a standing
		// reach clip and returns. All arrival bookkeeping below is skipped.
		if (hitResult == Match.HitResult.Balls || hitResult == Match.HitResult.HitByPitch)
        {
			if (startBase == currentBase)
            {
				m_Player.PlayAnimationState("ATTACKER.RUNNER.R_REACH.STAND_REACH_2B3B_1_END");
				return;
			}
        }

		// An arrival clip is played only if the animator has not already flagged move complete
		// during the run: first base (short or long by overrun), home, or the generic clip.
		if (targetBase == currentBase + 1)
		{
			if (!m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString()))
			{
				if (targetBase == 1)
				{
					if (!isOverrunMove)
					{
						m_Player.PlayAnimationState("ATTACKER.RUNNER.R_REACH.1B_SAFE_SHORT");
					}
					else
					{
						m_Player.PlayAnimationState("ATTACKER.RUNNER.R_REACH.1B_SAFE_LONG");
					}
				}
				else if (targetBase == 4)
				{
					m_Player.PlayAnimationState("ATTACKER.RUNNER.R_REACH.STAND_REACH_HB");
				}
				else
				{
					m_Player.PlayAnimationState("ATTACKER.RUNNER.R_REACH.STAND_REACH_2B3B_1_END");
				}
			}
		}
		// Clears the steal, steal-ready and cast-move animator flags on every arrival.
		m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bSteal.ToString(), false);
		m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bStealReady.ToString(), false);
		m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveCast.ToString(), false);

		// A forward arrival with motionFadeDist still at 0 never armed an arrival motion, so a
		// standing reach clip is chosen here by the base being reached.
		if (!isBack && motionFadeDist == 0)
		{
            if (currentBase + 1 == 1)
            {
				m_Player.PlayAnimationState("ATTACKER.RUNNER.R_REACH.STAND_REACH_2B3B_2");
			}
            else if(currentBase + 1 == 4)
            {
				m_Player.PlayAnimationState("ATTACKER.RUNNER.R_REACH.STAND_REACH_HB");
			}
			else
			{
				m_Player.PlayAnimationState("ATTACKER.RUNNER.R_REACH.STAND_REACH_2B3B_1_END");
			}
		}

		motionFadeDist = 0;
		mustBase = -1;
		isBaseReach = true;
		isIgnoreOverrunMove = false;
		isReachMotionCheck = false;
		checkreachDist = false;
		isSteal = false;
		// isLimitRun, set by EndBaseRun, keeps further advancing disabled after arrival.
		if (!isLimitRun)
		{
			isEnableRun = true;
			isEnableOverRun = true;
		}

		// One fewer intermediate base remains. The value can drop below 0, and the checks 0 >=
		// overrunCnt accept that.
		overrunCnt--;

		// A forward arrival advances currentBase, capped at home (4). Both paths register the
		// runner on its base with the manager.
		if (isBack)
		{
			m_Manager.SetOnBaseRunner(currentBase, m_Player.playerRole, isJudgeResultWait, true);
		}
		else
		{
		    currentBase = Mathf.Min(currentBase + 1, 4);
			m_Manager.SetOnBaseRunner(currentBase, m_Player.playerRole, isJudgeResultWait, true);
        }

		if (4 <= currentBase)
		{
			m_Player.runState = E_RUN_STATE.OnBaseH;
		}

		// Sends the base-reach report, or defers it, according to the batter's state.
		CheckOnBaseReach();

		// nextBase beyond targetBase means SetTargetBase queued more bases, so the runner would
		// keep going.
		bool isTargetChange = nextBase > targetBase;
		if (isTargetChange)
		{
			isEnableOverRun = true;
			bool isCheckMachine = false;
			bool isMachine = false;
			// In a network game only a home-team player can count as machine-run, using
			// attackTeam.isAI in either half-inning. Offline, AI or auto base running both count.
			if (Match.Instance.gameMgr.isNetworkGame)
			{
				if (m_Player.isHomeTeam)
				{
					if (Match.Instance.gameMgr.gameInfo.inningType == Match.InningType.Bottom)
					{
						isMachine = Match.Instance.gameMgr.attackTeam.isAI ? true : false;
					}
					else if (Match.Instance.gameMgr.gameInfo.inningType == Match.InningType.Top)
					{
						isMachine = Match.Instance.gameMgr.attackTeam.isAI ? true : false;
					}
				}
			}
			else
			{
				isMachine = Match.Instance.gameMgr.attackTeam.isAI || Match.Instance.gameMgr.attackTeam.autoBaseRun ? true : false;
			}
			// A machine-run runner rechecks whether it would beat the throw to the next base; if
			// not, continuing is cancelled.
			if (isMachine)
			{
				isCheckMachine = !IsEnableRunBaseReachChecher();
			}

			PlayerAIAttack aheadRunner = null;
			// Continuing is also cancelled when the runner ahead at nextBase is heading back.
			PlayerAIAttack runner = m_Manager.GetRunner(m_Manager.GetRunnerAheadToBase(nextBase));
			aheadRunner = runner;
			if (runner != null && aheadRunner.isBack)
			{
				isCheckMachine = true;
			}

			if (isCheckMachine)
			{
				// Cancellation holds the runner at currentBase, sets the overrun_return2 motion,
				// marks move complete and turns the run effect off.
				isTargetChange = false;
				int baseToPosition = currentBase;
				targetBase = baseToPosition;
				nextBase = baseToPosition;

                m_Player.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nReachType.ToString(), (int)ReachType.overrun_return2);
                m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), 1);
				Match.Instance.gameMgr.playerMgr.runnerMgr.SetActiveRunEffect(m_Player.playerRole, false, false, Vector3.zero);
            }
		}

		#region 진행 처리
		if (isTargetChange)
		{
			// Continuing: the target becomes nextBase, the run state steps ahead, and force is
			// cleared unless a judgement is pending. overrunDataIndex moves to the next curve leg,
			// and the nested switch to run starts that leg at once.
			targetBase = nextBase;

			m_Player.runState = Match.Utility.GetNextRunState(m_Player.runState);
			if (!isJudgeResultWait) {
				isForce = false;
			}
			isOverrunMove = true;
			overrunDataIndex++;

			m_Manager.SetChangeToBase(m_Player.playerRole, true, targetBase);
			SetActionStatus(AttackStatus.run);
        }
		else
        {
			// Stopping clears the overrun data. A ground double pins the target at startBase + 2,
			// for example 3 for a runner starting at first; any other result pins it at
			// currentBase.
			isOverrunMove = false;
			overrunDataIndex = 0;
			listOverRunMove.Clear();

			// 되돌림 체크
			if (Match.Instance.gameMgr.gameInfo.hitResult == Match.HitResult.GroundDouble)
			{
				int baseToPosition = startBase + 2;
				targetBase = baseToPosition;
				nextBase = baseToPosition;
			}
			else
			{
				int baseToPosition = currentBase;
				targetBase = baseToPosition;
				nextBase = baseToPosition;
			}

			// 주자 상태 변경
			switch (targetBase)
			{
				// Sets the on-base state matching the final target. Reaching home also runs the
				// scoring check.
				case 1: m_Player.runState = E_RUN_STATE.OnBase1B; break;
				case 2: m_Player.runState = E_RUN_STATE.OnBase2B; break;
				case 3: m_Player.runState = E_RUN_STATE.OnBase3B; break;
				case 4: m_Player.runState = E_RUN_STATE.OnBaseH; IsSuccessScore(); break;
			}

			// Below home, the manager is told the runner stopped at this base.
			if (4 > currentBase)
			{
				m_Manager.CheckRunMoveStop(m_Player.playerRole, currentBase);
			}

			// At third or home, a move_stop reach type plays the standing home reach clip.
			if (3 <= currentBase)
			{
				if (m_Player.parameter.GetParameterINT(E_PARAMETER_ATTACKER.nReachType.ToString()) == (int)ReachType.move_stop)
					m_Player.PlayAnimationState("ATTACKER.RUNNER.R_REACH.STAND_REACH_HB");
			}

			Debug.LogWarningFormat("!!주자도착!! 수비 진행시간 기준 {0}베이스 주자:{1}, 도착시간 {2}, 투수 투구 시작시점 기준 : {3}", currentBase, m_Player.playerRole, Match.Instance.gameMgr.defenseAIMgr.CurTime, Match.Instance.gameMgr.defenseAIMgr.GlobalTime);
		}
		#endregion
	}

	private void OnEnterturn()
	{
		SetTurn();
	}

	/// <summary>
	/// Registers the steal toward the next base and sets the slide motion, using the home variant
	/// when that base is home. The movement itself starts when the status becomes run.
	/// </summary>
	private void OnEntersteal()
	{
		m_Manager.SetBaseRun(m_Player.playerRole, startBase + 1);
		SetReachMotion(startBase + 1 >= 4 ? ReachType.sld_bent_legHB_3B : ReachType.sld_bent_leg);
	}

	/// <summary>
	/// Three outcomes: a runner stopped halfway runs back, a holding runner makes a lead return,
	/// and any other runner is treated as already on the base and passed to leadreturn.
	/// </summary>
	private void OnEnterreturnbase()
	{
		isBack = true;
		int nState = currentBase;
		switch (nState)
		{
			case 1: m_Player.runState = E_RUN_STATE.Return1B; break;
			case 2: m_Player.runState = E_RUN_STATE.Return2B; break;
			case 3: m_Player.runState = E_RUN_STATE.Return3B; break;
		}
		m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bStealReady.ToString(), false);
		m_Manager.SetAheadBase(m_Player.playerRole, currentBase);
		// With isBack already true, this keeps targetBase at currentBase (no lower than startBase)
		// and sets nextBase to currentBase.
		SetTargetBase(currentBase);

		// From a halfway stop: a timed straight run back to currentBase, with the arrival motion
		// chosen by ball distance.
		if (isHalfWay)
		{
			isHalfWay = false;
			m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), 0);
			m_Player.parameter.SetParameterTRIGGER(E_PARAMETER_ATTACKER.tMove.ToString(), true);
			m_Player.SetGoalPosition(Match.Utility.GetBasePos(currentBase));
			speed = CalcRunnerSpeed(false);
			SetLinearMove(m_Player.GetPosition(), m_Player.GetGoalPosition());
			CheckBaseReachMotionDist();
			m_Timer.Active = true;
		}
		else if (isHoldreturn)
		{
			isForce = false;
			isEnableRun = false;
			isBaseReach = false;
			m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), 0);
			// A lead shorter than 4 counts as already back on the base: it plays the standing
			// return clip and sets isEndMotion so the update handler does nothing. A longer lead
			// slides back to startBase at speed 13. For example, 5 units at speed 13 takes 0.65 s.
			if (leadEndPosition < 4)
			{
				int nState2 = currentBase;
				switch (nState2)
				{
					case 1: m_Player.runState = E_RUN_STATE.OnBase1B; break;
					case 2: m_Player.runState = E_RUN_STATE.OnBase2B; break;
					case 3: m_Player.runState = E_RUN_STATE.OnBase3B; break;
				}
				isBaseReach = true;
				m_Player.PlayAnimationState("ATTACKER.RUNNER.R_REACH.LEAD_RETURN_STAND");
				isEndMotion = true;
			}
			else
			{
				speed = 13f;
				m_Player.SetGoalPosition(Match.Utility.GetBasePos(startBase));
				SetLinearMove(m_Player.GetPosition(), m_Player.GetGoalPosition(), true);
				m_Player.PlayAnimationState("ATTACKER.RUNNER.R_REACH.LEAD_RETURN_SLIDING");
				m_Timer.Active = true;
			}
		}
		else
		{
			isBaseReach = true;
			switch (currentBase)
			{
				case 1: m_Player.runState = E_RUN_STATE.OnBase1B; break;
				case 2: m_Player.runState = E_RUN_STATE.OnBase2B; break;
				case 3: m_Player.runState = E_RUN_STATE.OnBase3B; break;
			}
			// Nested switch; the runner's base flags are set before leadreturn starts.
			SetActionStatus(AttackStatus.leadreturn);
		}
	}

	/// <summary>
	/// Moves part of the way toward the next base. The fraction depends on how far the player is
	/// from the ball's impact point: below Halfway_FlyBall_Range_Min the near fraction applies,
	/// between Min and Max the normal fraction, and beyond Max the far fraction, but only when the
	/// Max constant is at least 80; otherwise the goal stays at the base itself. For example, 20
	/// units to the base with a fraction of 0.4 puts the goal 8 units along.
	/// </summary>
	private void OnEnterhalfway()
	{
		isHalfWay = true;
		isBaseReach = false;
		m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), 0);
		m_Player.parameter.SetParameterTRIGGER(E_PARAMETER_ATTACKER.tMove.ToString(), true);
		E_RUN_STATE nState = m_Player.runState;
		switch (nState)
		{
			case E_RUN_STATE.OnBase1B: m_Player.runState = E_RUN_STATE.RunTo2B; break;
			case E_RUN_STATE.OnBase2B: m_Player.runState = E_RUN_STATE.RunTo3B; break;
			case E_RUN_STATE.OnBase3B: m_Player.runState = E_RUN_STATE.RunToH; break;
		}
		m_Manager.SetAheadBase(m_Player.playerRole, currentBase + 1);
		SetTargetBase(currentBase + 1);
		Vector3 goalPos = Match.Utility.GetBasePos(targetBase);
		float fDist = Vector3.Distance(m_Player.GetPosition(), goalPos);
		Vector3 vDir = goalPos - m_Player.GetPosition();
		vDir.Normalize();
		float fNowDistance = Vector3.Distance(m_Player.GetPosition(), Match.Instance.gameMgr.ballMgr.ballPhysics.GetImpactPosition());
		if(fNowDistance < AIRunnerConstTBL.GetData(AIRunnerConstType.Halfway_FlyBall_Range_Min))
        {
			goalPos = m_Player.GetPosition() + vDir * (fDist * AIRunnerConstTBL.GetData(AIRunnerConstType.Halfway_Distance_near));
		}
		else if(AIRunnerConstTBL.GetData(AIRunnerConstType.Halfway_FlyBall_Range_Min) <= fNowDistance &&
			fNowDistance < AIRunnerConstTBL.GetData(AIRunnerConstType.Halfway_FlyBall_Range_Max))
        {
			goalPos = m_Player.GetPosition() + vDir * (fDist * AIRunnerConstTBL.GetData(AIRunnerConstType.Halfway_Distance_normal));
		}
        else if(80f <= AIRunnerConstTBL.GetData(AIRunnerConstType.Halfway_FlyBall_Range_Max))
        {
			goalPos = m_Player.GetPosition() + vDir * (fDist * AIRunnerConstTBL.GetData(AIRunnerConstType.Halfway_Distance_far));
        }
		m_Player.SetGoalPosition(goalPos);
		speed = CalcRunnerSpeed(false);
		SetLinearMove(m_Player.GetPosition(), m_Player.GetGoalPosition());
		m_Timer.Active = true;
	}

	private void OnEntermoveStop()
	{
		// A foul plays the stop-and-return clip. Otherwise the runner stops and watches the ball.
		if (Match.Instance.gameMgr.gameInfo.isFoul)
		{
			m_Player.PlayAnimationState("ATTACKER.RUNNER.R_RUN.RUN_STOP_RETURN");
		}
		else
		{
			HeadLookComponent.enabled = true;
			m_Player.PlayAnimationState("ATTACKER.RUNNER.R_RUN.RUN_STOP");
		}
	}

	/// <summary>
	/// A straight move back to startBase at speed 25 without turning to face it. The motion fade
	/// distance is 0.3, which the update handler uses to end the clip.
	/// </summary>
	private void OnEnterleadreturn()
	{
		isOnceUpdate = false;
		speed = 25f;
		SetLinearMove(m_Player.GetPosition(), Match.Utility.GetBasePos(startBase), true);
		m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), 0);
		motionFadeDist = 0.3f;
		m_Player.PlayAnimationState("ATTACKER.RUNNER.R_REACH.R_lead_return_ac");
		m_Timer.Active = true;
	}

	/// <summary>
	/// Walks the player to its team's dugout at speed 45.
	/// </summary>
	private void OnEntermoveDugout()
	{
		if (m_Player == null)
		{
			return;
		}

		Vector3 dugoutPos = Match.Utility.GetDugOutPos(m_Player.isHomeTeam);

		bool bRunner = false;
		// Loops over enum values from ePP_BATTER to ePP_RUNNER_3B by their numeric order, looking
		// for any other runner still present.
		for (E_PLAYER_POSITION i = E_PLAYER_POSITION.ePP_BATTER; i <= E_PLAYER_POSITION.ePP_RUNNER_3B; i++)
		{
			if (i != m_Player.playerRole)
			{
				if (Match.Instance.gameMgr.playerMgr.runnerMgr.GetRunner(i) != null)
				{
					bRunner = true;
					break;
				}
			}
		}

		// With fewer than 3 outs and another runner present, the side of the dugout and the target
		// base set isPassSide2. For targets 1 and 3, the destination then takes that base's x,
		// keeps the dugout y and sets z to 0. Target 2 sets the flag but keeps the dugout
		// destination.
		bool isPassSide2 = false;
		if (Match.Instance.gameMgr.gameInfo.outCount < 3)//인플레이 상황에 있을때 
		{
			if (m_Player.aiAttack.targetBase == 1)
			{
				if (dugoutPos.x < 0)
				{
					if (bRunner)
					{
						isPassSide2 = true;
					}
				}
			}
			else if (m_Player.aiAttack.targetBase == 3)
			{
				if (dugoutPos.x > 0)
				{
					if (bRunner)
					{
						isPassSide2 = true;
					}
				}
			}
			else if (m_Player.aiAttack.targetBase == 2)
			{
				if (bRunner)
				{
					isPassSide2 = true;
				}
			}
		}

		if (isPassSide2)
		{
			if (m_Player.aiAttack.targetBase == 1)
			{
				if (dugoutPos.x < 0)
				{
					if (bRunner)
					{
						Vector3 firstbaseCoord = Match.Utility.GetBasePos(1);
						dugoutPos = new Vector3(firstbaseCoord.x, dugoutPos.y,0);
					}
				}
			}
			else if (m_Player.aiAttack.targetBase == 3)
			{
				if (dugoutPos.x > 0)
				{
					if (bRunner)
					{
						Vector3 thirdBaseCoord = Match.Utility.GetBasePos(3);
						dugoutPos = new Vector3(thirdBaseCoord.x, dugoutPos.y,0);
					}
				}
			}
		}

		// The object's rotation is aligned with the animator's root rotation before the move
		// starts.
		m_Player.playerObject.transform.rotation = m_Player.animator.rootRotation;
		speed = 45f;
		SetLinearMove(m_Player.GetPosition(), dugoutPos);
		m_Timer.Active = true;
	}

	/// <summary>
	/// The destination is the dugout and the duration is a fixed 8 s, whatever the distance,
	/// because SetLinearMoveAny does not compute reachTime. The rotator turns toward the dugout
	/// over 0.5.
	/// </summary>
	private void OnEnterhomebaseEnoughReach()
	{
		SetLinearMoveAny(m_Player.GetPosition(), Match.Utility.GetDugOutPos(m_Player.isHomeTeam), true);
		Rotator.SetRotate(Match.Utility.GetDugOutPos(m_Player.isHomeTeam) - m_Player.GetPosition(), 0.5f);
		reachTime = 8.0f;
		speed = CalcRunnerSpeed(false) * 2;
		m_Timer.Active = true;
	}

	/// <summary>
	/// Uses the moveSrc, moveDst and moveTime fields, which the caller must fill before entering
	/// this status. The duration is moveTime.
	/// </summary>
	private void OnEnterrunSlowmovePos()
	{
		SetLinearMoveAny(moveSrc, moveDst, false);
		Rotator.SetRotate(moveDst - moveSrc, 0.8f);
		reachTime = moveTime;
		m_Timer.Active = true;
	}

	private void OnEnterwalkTo1B()
	{
		// Same as the slow move, except the rotator turns the player only when useMoveRot is set.
		SetLinearMoveAny(moveSrc, moveDst, true);
		if (useMoveRot)
		{
			Rotator.SetRotate(moveDst - moveSrc, 0.6f);
		}
		reachTime = moveTime;
		m_Timer.Active = true;
	}

	private void OnEnterrunStop()
	{
		m_Player.PlayAnimationState("ATTACKER.RUNNER.R_REACH.STAND_REACH_HB");
	}

	#endregion

	#region OnUpdate

	private void OnUpdatewait()
	{
	}

	/// <summary>
	/// While the timer is below reachTime, the runner follows the curve or the straight line. Near
	/// the next base it makes one advance decision per leg, and near the target it may switch to a
	/// slide. Move complete is flagged inside the fade distance once no intermediate bases remain.
	/// After reachTime the status becomes reach.
	/// </summary>
	private void OnUpdaterun()
	{
		if (m_Timer.Time < reachTime)
		{
			if (!isEndMotion)
			{
				if (isOverrunMove && !isIgnoreOverrunMove && stOverrun != null)
				{
					UpdateOverrunMove();
					float fDist = 0;
					if (!isBack)
					{
						fDist = Vector3.Distance(Match.Utility.GetBasePos(currentBase + 1), m_Player.GetPosition());
						if (IsEnableRunCheck(fDist))
						{
							// Clearing isCheckRun limits the advance decision to once per leg;
							// SetActionStatus sets it again on the next state.
							isCheckRun = false;
							// A runner with the bSteal animator flag keeps going only on short or
							// long outfield hits or infield ground hits, and only if the manager
							// allows the next base. The flag is cleared when it goes on.
							if (m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bSteal.ToString()))
							{
								if (Match.Instance.gameMgr.defenseAIMgr.HitBallCatchType == HITBALL_CATCH_TYPE.OutfieldHit_Short
									|| Match.Instance.gameMgr.defenseAIMgr.HitBallCatchType == HITBALL_CATCH_TYPE.InfieldGroundHit
									|| Match.Instance.gameMgr.defenseAIMgr.HitBallCatchType == HITBALL_CATCH_TYPE.OutfieldHit_Long
									)
								{
									if (m_Manager.IsEnableRun2TargetBase(m_Player.playerRole, targetBase + 1, true, true))
									{
										m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bSteal.ToString(), false);
										SetTargetBase(targetBase + 1);
										SetReachMotion(ReachType.none);
										isOverrunMove = true;
										motionFadeDist = 5.0f;
									}
								}
							}
							else if (IsEnableRun())
							{
								SetTargetBase(targetBase + 1);
								SetReachMotion(ReachType.none);
								motionFadeDist = 5.0f;
							}
						}
					}

					// Measured to targetBase, which the decision above may just have moved one
					// base further.
					fDist = Vector3.Distance(Match.Utility.GetBasePos(targetBase), m_Player.GetPosition());
                    // Within 7 units of a base other than first, a non-stealing forward runner
                    // gets one chance to switch to a slide based on the ball's position.
                    if (!isBack && targetBase != 1 && !checkreachDist && fDist <= 7.0f)
                    {
                        if (!m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bSteal.ToString()))
                        {
							checkreachDist = true;
							CheckReachMotionDist2Run();
                        }
					}

					// Move complete is flagged only when no intermediate bases remain.
					if (fDist <= motionFadeDist && 0 >= overrunCnt)
					{
						m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), true);
						Match.Instance.gameMgr.playerMgr.runnerMgr.SetActiveRunEffect(m_Player.playerRole, false, false, Vector3.zero);
					}
				}
				else
				{
					UpdateLinearMove();
					float fDist = 0;
					if (!isBack)
					{
						fDist = Vector3.Distance(Match.Utility.GetBasePos(currentBase + 1), m_Player.GetPosition());
						if (IsEnableRunCheck(fDist))
						{
							isCheckRun = false;
							if (!m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bSteal.ToString()))
							{
								if (IsEnableRun())
								{
									SetTargetBase(targetBase + 1);
									SetReachMotion(ReachType.none);
									isOverrunMove = true;
									motionFadeDist = 5.0f;
								}
							}
							else if(Match.Instance.gameMgr.defenseAIMgr.HitBallCatchType == HITBALL_CATCH_TYPE.OutfieldHit_Short
								|| Match.Instance.gameMgr.defenseAIMgr.HitBallCatchType == HITBALL_CATCH_TYPE.InfieldGroundHit
								|| Match.Instance.gameMgr.defenseAIMgr.HitBallCatchType == HITBALL_CATCH_TYPE.OutfieldHit_Long
								)
                            {
								if (m_Manager.IsEnableRun2TargetBase(m_Player.playerRole, targetBase + 1, true, true))
								{
									m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bSteal.ToString(), false);
									SetTargetBase(targetBase + 1);
									SetReachMotion(ReachType.none);
									isOverrunMove = true;
									motionFadeDist = 5.0f;
								}
							}
						}
					}
					fDist = Vector3.Distance(Match.Utility.GetBasePos(targetBase), m_Player.GetPosition());
                    if (!isBack && targetBase != 1 && !checkreachDist && fDist <= 7.0f)
                    {
                        if (!m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bSteal.ToString()))
                        {
							checkreachDist = true;
							CheckReachMotionDist2Run();
                        }
					}

					if (fDist <= motionFadeDist)
					{
						if (0 >= overrunCnt)
						{
							m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), true);
							Match.Instance.gameMgr.playerMgr.runnerMgr.SetActiveRunEffect(m_Player.playerRole, false, false, Vector3.zero);
						}
						else
						{
							// Inside the fade distance with bases still to pass, the runner only
							// flags isOverrunMove, which SetOverrunMove and IsUseCastMotion read
							// when run is next entered.
							isOverrunMove = true;
						}
					}
				}
			}

			// Within 6 units of a contested base, the compete direction is requested every frame,
			// except under the batter-link cameras.
			if (isCompete && Vector3.Distance(Match.Utility.GetBasePos(targetBase), m_Player.GetPosition()) < 6.0f
				&& Match.Instance.gameMgr.gameCamera.cameraType != CameraType.BatterLinkCamera_R
				&& Match.Instance.gameMgr.gameCamera.cameraType != CameraType.BatterLinkCamera_L)
			{
				SetComepeteCamera();
			}
        }
        else
        {
			// On timeout, move complete is flagged only when no intermediate bases remain. The
			// switch to reach then does the base bookkeeping.
			if (0 >= overrunCnt)
			{
                if (!m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString()))
                {
					m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), true);
					Match.Instance.gameMgr.playerMgr.runnerMgr.SetActiveRunEffect(m_Player.playerRole, false, false, Vector3.zero);
				}
			}

			m_Timer.Active = false;
			SetActionStatus(AttackStatus.reach);
        }
	}

	private void OnUpdatereach()
	{

	}

	private void OnUpdateturn()
	{

	}

	private void OnUpdatesteal()
	{

	}

	private void OnUpdatereturnbase()
	{
		// A standing lead return has already finished, so nothing moves.
		if (isEndMotion)
		{
			return;
		}

		if (m_Timer.Time < reachTime)
		{
			UpdateLinearMove();
			float fDist = Vector3.Distance(m_TargetPos, m_Player.GetPosition());

			// Inside the fade distance set by the arrival motion, move complete is flagged early
			// so the arrival clip can begin.
			if (fDist <= motionFadeDist)
			{
				m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), true);
				Match.Instance.gameMgr.playerMgr.runnerMgr.SetActiveRunEffect(m_Player.playerRole, false, false, Vector3.zero);
			}
		}
		else
		{
			if (!m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString()))
			{
				m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), true);
			}
			m_Timer.Active = false;
			SetActionStatus(AttackStatus.reach);
		}
	}

	private void OnUpdatehalfway()
	{
		if (m_Timer.Time < reachTime)
		{
			UpdateLinearMove();
		}
		else
		{
			// When the halfway move times out, the runner plays the stop clip and waits.
			SetActionStatus(AttackStatus.moveStop);
		}
	}

	private void OnUpdatemoveStop()
	{
	}

	private void OnUpdateleadreturn()
	{
		if (m_Timer.Time < reachTime)
		{
			if (!isEndMotion)
			{
				UpdateLinearMove();
				float fDist = Vector3.Distance(m_TargetPos, m_Player.GetPosition());

				// Reaching the fade distance ends the move. Tag-up runners face startBase and play
				// a stop clip for first/second or for third.
				if (fDist <= motionFadeDist)
				{
					isEndMotion = true;
					m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), true);

					if (isTagUpReady)
					{
						SetPlayerLookAt(Match.Utility.GetBasePos(startBase));
						if (startBase == 2 || startBase == 1)
						{
							m_Player.PlayAnimationState("ATTACKER.RUNNER.R_RUN.TAGUP_RUN_STOP_1B2B");
						}
						else if (startBase == 3)
						{
							m_Player.PlayAnimationState("ATTACKER.RUNNER.R_RUN.TAGUP_RUN_STOP_3B");
						}
					}
				}
			}
		}
		else
		{
			// After the timer expires, the block runs once: the runner is back on its base, its
			// state is set from targetBase and head look is enabled. A holding runner also flags
			// move complete and turns off the run effect.
			if (!isOnceUpdate)
			{
				isOnceUpdate = true;
				isEndMotion = false;
				isBaseReach = true;

				if (isHoldreturn)
				{
					m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), true);
					Match.Instance.gameMgr.playerMgr.runnerMgr.SetActiveRunEffect(m_Player.playerRole, false, false, Vector3.zero);
				}
				else
				{
					HeadLookComponent.enabled = true;
				}

				switch (targetBase)
				{
					case 1: m_Player.runState = E_RUN_STATE.OnBase1B; break;
					case 2: m_Player.runState = E_RUN_STATE.OnBase2B; break;
					case 3: m_Player.runState = E_RUN_STATE.OnBase3B; break;
				}
				HeadLookComponent.enabled = true;
			}
		}
	}

	private void OnUpdatemoveDugout()
	{
		if (m_Timer.Time < reachTime)
		{
			UpdateLinearMove();
		}
		else if (!isEndMotion)
		{
			// The wait clip is started once after arrival.
			isEndMotion = true;
			m_Player.PlayAnimationState("ATTACKER.RUNNER.R_WAIT.WAIT");
		}
	}

	private void OnUpdatehomebaseEnoughReach()
	{
		if (m_Timer.Time < reachTime)
		{
			UpdateLinearMove();
		}
		else
		{
			// After the fixed 8 s the player object is hidden.
			if (null != m_Player.playerObject)
			{
				m_Player.playerObject.SetActive(false);
			}
		}
	}

	private void OnUpdaterunSlowmovePos()
	{
		// This state has no end step; the player simply rests at moveDst.
		if (m_Timer.Time < reachTime)
		{
			UpdateLinearMove();
		}
	}

	private void OnUpdatewalkTo1B()
	{
		if (m_Timer.Time < reachTime)
		{
			UpdateLinearMove();
		}
		else if (!isEndMotion)
		{
			isEndMotion = true;
			m_Player.PlayAnimationState("ATTACKER.RUNNER.R_WAIT.WAIT");
		}
	}

	private void OnUpdaterunStop()
	{

	}

	#endregion

	#region OnExit

	private void OnExitwait()
	{
	}

	private void OnExitrun()
	{
	}

	private void OnExitreach()
	{
	}

	private void OnExitturn()
	{
	}

	private void OnExitsteal()
	{
	}

	private void OnExitreturnbase()
	{
	}

	private void OnExithalfway()
	{
	}

	private void OnExitmoveStop()
	{
	}

	private void OnExitleadreturn()
	{
	}

	private void OnExitmoveDugout()
	{
	}

	private void OnExithomebaseEnoughReach()
	{
	}

	private void OnExitrunSlowmovePos()
	{
	}

	private void OnExitwalkTo1B()
	{
	}

	private void OnExitrunStop()
	{

	}

	#endregion

	/// <summary>
	/// 주자 판단 참조 객체
	/// </summary>
	public void SetAttackerManager(AttackAIManager manager)
    {
		// Shared manager for force, double-play, work-runner and base bookkeeping. Several
		// handlers use it without a null check.
		m_Manager = manager;
    }

	/// <summary>
	/// 출발 베이스, 안전 베이스, 현재 베이스, 목표 베이스 세팅
	/// </summary>
	public void SetDefaultPositionBase()
	{
		// 주자별 처리
		switch (m_Player.playerRole)
		{
			// The batter starts at base 0. The runners start at 1, 2 or 3, and the safe, start and
			// current bases all take the same value.
			case E_PLAYER_POSITION.ePP_RUNNER_1B: safeBase = startBase = currentBase = 1; break;
			case E_PLAYER_POSITION.ePP_RUNNER_2B: safeBase = startBase = currentBase = 2; break;
			case E_PLAYER_POSITION.ePP_RUNNER_3B: safeBase = startBase = currentBase = 3; break;
			case E_PLAYER_POSITION.ePP_BATTER: safeBase = startBase = currentBase = 0; break;
		}
	}

	/// <summary>
	/// 뛰는쪽 귀루쪽 판단
	/// </summary>
	/// <param name="bBack"></param>
	public void SetRunDirection(bool bBack)
    {
		isBack = bBack == false;
    }

	/// <summary>
	/// 주자 기록 베이스 종료 처리
	/// </summary>
	/// <param name="nBase"></param>
	public void EndBaseRun(int nBase, bool bPrevRunner = false)
    {
		// 오버런 종료 처리
		if (bPrevRunner)
		{
			// For a trailing runner, the target is lowered to nBase only if it is at or beyond it,
			// and then advancing is disabled. Otherwise the target is fixed at nBase (kept as is
			// during a steal delay) and isLimitRun stops OnEnterreach from re-enabling running.
			if (targetBase >= nBase)
			{
				SetTargetBase(nBase);
				isEnableOverRun = false;
				isEnableRun = false;
			}
		}
		else
		{
			if(!bStealDelay)
				SetTargetBase(nBase, true);
			isEnableOverRun = false;
			isEnableRun = false;
			isLimitRun = true;
		}
	}

	/// <summary>
	/// 송구 진루 모션 처리
	/// </summary>
	public void SetThrowBaseReachMotion()
	{
		// Stealers and holding runners keep their motion, as does a batter running to first. Other
		// runners slide, or use finish_safe_normal at home.
		if (isSteal || isHoldreturn) return;
		if (m_Player.playerRole == E_PLAYER_POSITION.ePP_BATTER && targetBase == 1 && !isBack)
			return;
		SetReachMotion(targetBase != 4 ? ReachType.sld_bent_leg : ReachType.finish_safe_normal);
	}

	/// <summary>
	/// 최종 도착 모션 설정
	/// </summary>
	/// <param name="eType"></param>
	public void SetReachMotion(ReachType eType)
    {
		// With more than one base still ahead, only a fade distance of 9 is set and the animator's
		// reach type is left as it was.
		if(currentBase + 1 < targetBase)
        {
			motionFadeDist = 9.0f; return;
        }

		// 모션 판단
		switch (eType)
		{
			case ReachType.finish_safe: 
				motionFadeDist = 1.5f; break;
			case ReachType.overrun_return1: 
				motionFadeDist = 1.7f; break;
			case ReachType.overrun_return2:
				motionFadeDist = 4.0f; break;
			
			case ReachType.sld_head_first: 
				motionFadeDist = 5.0f; break;
			case ReachType.sld_bent_leg:	
				motionFadeDist = 3.5f; break;
			case ReachType.sld_base_touchHB: 
				motionFadeDist = 5.0f; break;

			case ReachType.sld_bent_legHB_3B:
			case ReachType.sld_bent_legHB_1B:
				// The home-plate slide side is recomputed from the stadium's home flag and the
				// player's team, replacing the variant passed in.
				if (Match.Instance.gameMgr.stadiumMgr.stadiumData.home == 0)
                {
					eType = m_Player.isHomeTeam ? ReachType.sld_bent_legHB_3B : ReachType.sld_bent_legHB_1B;
				}
                else
                {
					eType = m_Player.isHomeTeam ? ReachType.sld_bent_legHB_1B : ReachType.sld_bent_legHB_3B;
				}
				motionFadeDist = 3.5f; break;
			case ReachType.sld_head_firstHB: 
				motionFadeDist = 5.0f; break;
			
			case ReachType.lead_sliding: 
				motionFadeDist = 3.5f; break;
			case ReachType.lead_stand: 
				if (isTagUpReady)
				{
					motionFadeDist = 0.75f;
				}
				else
				{
					motionFadeDist = 5.0f;
				}
				break;
			
			case ReachType.move_stop: 
				motionFadeDist = 1.8f; break;
			
			case ReachType.breakRun: 
				motionFadeDist = 0.2f; break;
			
			case ReachType.baseIn_normal: 
				motionFadeDist = 5.5f; break;
			case ReachType.fullRun_HB:
				motionFadeDist = 0.1f; break; 
			case ReachType.finish_safe_normal: 
				motionFadeDist = 0.1f; break;
			
			case ReachType.return_short_base: 
				motionFadeDist = 5.0f; break;
			
			case ReachType.Base1B_Compete:
				motionFadeDist = 1.5f; break;
			
			// An out at first plays its clip directly, sets isEndMotion and does not write
			// nReachType.
			case ReachType.finish_out: 
				isEndMotion = true;
				m_Player.PlayAnimationState("ATTACKER.RUNNER.R_REACH.1B_OUT");
				return;
		}

		m_Player.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nReachType.ToString(), (int)eType);
	}

	/// <summary>
	/// The batter running to first keeps its motion. Otherwise the ball's ground-plane distance to
	/// the target base decides. If it is beyond HeadFirstSliding, the runner arrives standing: full
	/// run at home, baseIn_normal from 5 or more units, return_short_base when closer. If the ball
	/// is nearer, the runner slides.
	/// </summary>
	public void CheckBaseReachMotionDist()
	{
		if(!isBack && targetBase == 1)
        {
			return;
        }
		float fDist = GetDist(Match.Instance.gameMgr.ballMgr.GetBallPos(), Match.Utility.GetBasePos(targetBase));
		if (fDist > AIRunnerConstTBL.GetData(AIRunnerConstType.HeadFirstSliding))
		{
			if (targetBase == 4)
			{
				SetReachMotion(ReachType.fullRun_HB);
			}
			else
			{
				if (Vector3.Distance(m_Player.GetPosition(), Match.Utility.GetBasePos(targetBase)) >= 5)
				{
					SetReachMotion(ReachType.baseIn_normal);
				}
				else
				{
					SetReachMotion(ReachType.return_short_base);
				}
			}
		}
		else
		{
			if (targetBase == 4)
			{
				if (!isBack)
				{
					// A forward slide into home picks the 3B or 1B variant from the side of the
					// team's dugout.
					if (Match.Utility.GetDugOutPos(m_Player.isHomeTeam).x < 0.0f)
					{
						SetReachMotion(ReachType.sld_bent_legHB_3B);
					}
					else
					{
						SetReachMotion(ReachType.sld_bent_legHB_1B);
					}
				}
				else
				{
					SetReachMotion(ReachType.sld_base_touchHB);
				}
			}
			else
			{
				if (!isBack)
				{
					SetReachMotion(ReachType.sld_bent_leg);
				}
				else
				{
					// A returning runner 5 or more units out dives head first; a closer one uses
					// the short return.
					if (Vector3.Distance(m_Player.GetPosition(), Match.Utility.GetBasePos(targetBase)) >= 5)
					{
						SetReachMotion(ReachType.sld_head_first);
					}
					else
					{
						SetReachMotion(ReachType.return_short_base);
					}
				}
			}
		}
	}


	/// <summary>
	/// 오버런 가능 상황 판단
	/// </summary>
	/// <returns>true(가능)/false(불가능)</returns>
	public bool IsEnableOverRun()
    {
		// True when the runner is closer to the next base than Advance_Input_Length.
		return AIRunnerConstTBL.GetData(AIRunnerConstType.Advance_Input_Length) > Vector3.Distance(m_Player.GetPosition(), Match.Utility.GetBasePos(currentBase + 1));
    }

	public bool IsEnableReturnRun()
    {
		Debug.LogFormat($"귀루 판단 (베이스와의 거리) : {AIRunnerConstTBL.GetData(AIRunnerConstType.Return_Input_Length)} / {Vector3.Distance(m_Player.GetPosition(), Match.Utility.GetBasePos(currentBase + 1))}");
		// True when the runner is farther from the next base than Return_Input_Length.
		return AIRunnerConstTBL.GetData(AIRunnerConstType.Return_Input_Length) < Vector3.Distance(m_Player.GetPosition(), Match.Utility.GetBasePos(currentBase + 1));
    }

	/// <summary>
	/// 주자 베이스 경합 사전 판단
	/// </summary>
	/// <param name="fThrowTime">송구 시간</param>
	public void IsCompete(float fThrowTime)
	{
		// A race counts as close when throw time and remaining run time differ by 0.3 s or less.
		// For example, a 1.2 s throw against 1.0 s remaining gives 0.2, so the race is close. At
		// first base, the compete motion is then chosen with a 50% chance.
		isCompete = 0.3f >= Mathf.Abs(fThrowTime - RemainTime);
		if (isCompete)
		{
			if (Match.Instance.gameMgr.gameCamera.cameraType != CameraType.BatterLinkCamera_R
			&& Match.Instance.gameMgr.gameCamera.cameraType != CameraType.BatterLinkCamera_L)
			{
				switch (targetBase)
				{
					case 1: SetReachMotion(Match.Utility.CheckRandomPer100(50) ? ReachType.Base1B_Compete : ReachType.finish_safe); break;
				}
				SetComepeteCamera();
			}
		}
	}

	/// <summary>
	/// 각 상황에 맞는 경합 연출 처리
	/// </summary>
	public void SetComepeteCamera()
	{
		// Only first base and home have compete directions.
		switch (targetBase)
		{
			case 1: Match.Instance.gameMgr.PlayDirection(IngameDirectionType.Contend_base1); break;
			case 4:
				Match.Instance.gameMgr.PlayDirection(IngameDirectionType.Contend_home, out _, false, m_Player.playerRole);
				break;
		}
	}

	/// <summary>
	/// 주자 득점 판단
	/// </summary>
	public void IsSuccessScore()
    {
		// 홈 도착 판단
		if (4 > currentBase)
        {
			return;
        }

		// 득점 판단 처리
		if (3 > Match.Instance.gameMgr.gameInfo.outCount && !isOut)
		{
			if (Match.Instance.gameMgr.gameInfo.inning >= 9 && Match.Instance.gameMgr.gameInfo.inningType == Match.InningType.Bottom)
			{
				if(Match.Instance.gameMgr.gameInfo.homeScore > Match.Instance.gameMgr.gameInfo.awayScore)
                {
					return;
                }
			}
			isScore = true;
		}
    }

	/// <summary>
	/// 캐스트 모션 적용 여부
	/// 무브 / 런캐스트 무브 비교
	/// </summary>
	/// <returns></returns>
	public bool IsUseCastMotion()
	{
		// Cast motion applies only on a single-base forward leg that is neither an overrun nor a
		// tag-up, and only to a stealer or a runner still in an on-base state.
		if(targetBase > startBase + 1)
        {
			return false;
        }
		if(isBack)
        {
			return false;
        }
		if(!isOverrunMove && !m_Manager.bTagupScene)
        {
			if(isSteal || m_Player.runState == E_RUN_STATE.OnBase1B || m_Player.runState == E_RUN_STATE.OnBase2B || m_Player.runState == E_RUN_STATE.OnBase3B)
            {
				return true;
            }
		}
		return false;
	}

	/// <summary>
	/// 송구시 귀루 상황 판단
	/// </summary>
	/// <param name="vDefPosition"></param>
	/// <returns></returns>
	public bool CheckRunBack2Throw(Vector3 vDefPosition, E_PLAYER_POSITION eDefFirst = E_PLAYER_POSITION.ePP_NONE, bool btargetBasecheck = false)
    {
		// The manager's catch flag is set before any check, so even a call that is rejected leaves
		// it set.
		m_Manager.isCatch = true;
		// 귀루 판단 예외처리
		if (m_Player.runState == E_RUN_STATE.RunTo1B || targetBase == 1 ||
			isForce || isBaseReach || !isAI || isSteal
			|| m_Manager.bTagupScene || Match.Instance.gameMgr.playerMgr.runnerMgr.currOutCount == 2)
		{
			Debug.LogWarningFormat("[송구귀루판단] {0}. 귀루 불가 (기본적인 상황) ", m_Player.playerRole);
			return false;
		}

		// 주력 상황 판단
		BaseRunnerState baseRunner = Match.Instance.gameMgr.playerMgr.runnerMgr.GetBaseRunnerState();

		// With one out and runners on first and third, the third-base runner never returns.
		if (m_Player.playerRole == E_PLAYER_POSITION.ePP_RUNNER_3B && baseRunner == BaseRunnerState.Base1B3B && Match.Instance.gameMgr.playerMgr.runnerMgr.currOutCount == 1)
		{
			Debug.LogWarningFormat("[송구귀루판단] {0}. 귀루 불가 (1사 1,3루 3루 주자는 무조건 뛴다!)", m_Player.playerRole);
			return false;
		}

		// 이동중 거리/사활 판단
		float fRunPath = Vector3.Distance(Match.Utility.GetBasePos(currentBase), Match.Utility.GetBasePos(currentBase + 1));
		float fRunDist = Vector3.Distance(m_Player.GetPosition(), Match.Utility.GetBasePos(currentBase + 1));

		// 베이스 거리 60% 이상이면 무조건 진루
		if (fRunPath * 0.40f > fRunDist)
        {
			Debug.LogWarningFormat("[송구귀루판단] {0}. 귀루 불가 (베이스 간 거리의 60프로 이상 왔음! - 거리 {1} / 남은거리 {2})", m_Player.playerRole, fRunPath * 0.40f, fRunDist);
			return false;
        }

		if (Match.Instance.gameMgr.gameInfo.outCount == 2 && targetBase == startBase + 1)
        {
			Debug.LogWarningFormat("[송구귀루판단] {0}. 귀루 불가 (2 아웃일때 기본 1베이스 진루)", m_Player.playerRole);
			return false;
		}

		float fThrowTime = 0;
		int baseNo = currentBase + 1;

		// The expected throw time uses one of two formulas, selected by THROW_EXPECT_NEW_VERSION.
		if (DefenseConst_No_TBL.THROW_EXPECT_NEW_VERSION)
		{
			fThrowTime = DefenseAIUtility.CalcExpectedThrowTime(baseNo, true) + DefenseConst_No_TBL.Default_Tag_Timing;
		}
		else
		{
			fThrowTime = Match.Instance.gameMgr.defenseAIMgr.GetExpectedThrowTime(baseNo, true)
				   - Match.Instance.gameMgr.defenseAIMgr.CatchTargetTime
				   + DefenseConst_No_TBL.Throw_Motion_Time_Infielder;
		}
		float fRunTime = Match.Instance.gameMgr.playerMgr.runnerMgr.GetExpectedRunTime(this, m_Player.GetPosition(), Match.Utility.GetBasePos(baseNo));

		// If the throw is expected before the runner, the target drops back to currentBase and the
		// manager is told. The method returns true whenever it gets this far, whichever way the
		// runner goes.
		if (fThrowTime < fRunTime)
		{
			SetTargetBase(currentBase);
			m_Manager.SetChangeToBase(m_Player.playerRole, true, currentBase);
			m_Manager.CheckRunMoveStop(m_Player.playerRole, currentBase);
		}

		Debug.LogWarningFormat("[송구귀루판단] {0}. 귀루 판단 : 구간 {1}-{2} / 수비시간 {3} / 진루시간 {4} / 결과 {5}", m_Player.playerRole, currentBase, currentBase + 1, fThrowTime, fRunTime, fThrowTime < fRunTime ? "귀루" : "진루");
		return true;
    }

	/// <summary>
	/// 주자 진루 판단
	/// </summary>
	/// <returns></returns>
	public bool IsEnableRun(bool bNextRunnerChecker = false)
    {
		// No base exists beyond home.
		if(targetBase + 1 > 4)
        {
			return false;
        }

		// 다음 베이스 이동 가능 상황 판단
		bool isTargetRun = m_Manager.IsEnableRun2TargetBase(m_Player.playerRole, targetBase + 1, true, true);

		// The manager must allow the base after the target, and the batted-ball type must allow an
		// overrun.
		isTargetRun &= CheckHitBallType2Overrun();

		// 그라운드 판단
		if (isTargetRun && isEnableOverRun)
		{
			// 수비 예상 송구 시간
			float fThrowTime;
			if (DefenseConst_No_TBL.THROW_EXPECT_NEW_VERSION)
			{
				fThrowTime = DefenseAIUtility.CalcExpectedThrowTime(targetBase + 1, true) + DefenseConst_No_TBL.Default_Tag_Timing;
			}
			else
			{
				fThrowTime = DefenseConst_No_TBL.Throw_Motion_Time_Infielder;

				// 2공통 처리 적용
				if (Match.Instance.gameMgr.defenseAIMgr.CatchType == BALL_CATCH_TYPE.Hitball && Match.Instance.gameMgr.defenseAIMgr.BallCatchDone == false)
				{
					fThrowTime += Match.Instance.gameMgr.defenseAIMgr.GetExpectedThrowTime(targetBase + 1, false) - Match.Instance.gameMgr.defenseAIMgr.CurTime;
				}
				else
				{
					fThrowTime += Match.Instance.gameMgr.defenseAIMgr.GetExpectedThrowTime(targetBase + 1, true) - Match.Instance.gameMgr.defenseAIMgr.CatchTargetTime;
				}
			}

			// An allowance from ADVANCE_Run_Max and ADVANCE_Run_Min, scaled by the C_Speed status,
			// is subtracted from the runner's total time.
			float fRunAdvanceTime = Match.Utility.CalcStatus(AIRunnerConstTBL.GetData(AIRunnerConstType.ADVANCE_Run_Max),
															 AIRunnerConstTBL.GetData(AIRunnerConstType.ADVANCE_Run_Min),
															 m_Player.playerStatus.GetStatus(Match.PlayerStatusType.C_Speed));

			// 주자의 예상 진루 시간
			float fRunTime = Match.Instance.gameMgr.playerMgr.runnerMgr.GetExpectedRunTime(this, m_Player.GetPosition(), Match.Utility.GetBasePos(currentBase + 1), false, false);
			float fRunTime2 = Match.Instance.gameMgr.playerMgr.runnerMgr.GetExpectedRunTime(this, Match.Utility.GetBasePos(currentBase + 1), Match.Utility.GetBasePos(targetBase + 1), true, false);
			// Total time is the player's position to the next base, plus the next base to the one
			// after, minus the allowance. For example, 1.5 + 3.0 - 0.5 = 4.0, so a 4.2 s throw
			// means the runner goes.
			float f = fRunTime + fRunTime2 - fRunAdvanceTime;
			Debug.LogWarningFormat("주자 {0} 진루 판단. 현재진행 중 베이스 {1} 걸리는 시간 : {2}, 가고싶은 베이스 {3}, 걸리는 시간 {4}. 총 걸리는 시간 {5}", m_Player.playerRole, currentBase + 1, fRunTime, targetBase + 1, fRunTime2, fRunTime + fRunTime2);
			Debug.LogWarningFormat("주자 {0} 진루 판단. 주루능력치 {1} ADVANCE_RUN 계산값 {2}", m_Player.playerRole, m_Player.playerStatus.GetStatus(Match.PlayerStatusType.C_Speed), fRunAdvanceTime);
			Debug.LogWarningFormat("[진루판단] 주자 {0} 진루 판단. 최종 진루 판단 시간 계산값 {1}, 수비 송구+태그  예상 시간 {2}, 달릴까? {3}. 살까? {4}", m_Player.playerRole, f, fThrowTime, fThrowTime > f, fThrowTime > fRunTime + fRunTime2);
			Debug.LogWarningFormat("[진루판단] 수비 진행시간 기준 진루 예상 시간 계산값 {0} ({1}-{2})", fRunTime + fRunTime2 + Match.Instance.gameMgr.defenseAIMgr.CurTime, startBase, targetBase + 1);
			return fThrowTime > f;
		}
		else
		{
			// When the advance is not allowed, the manager is told the runner stops at targetBase.
			m_Manager.CheckRunMoveStop(m_Player.playerRole, targetBase);
		}

		return false;
    }

	/// <summary>
	/// 베이스에 설 수 있는지 여부 체크기
	/// </summary>
	/// <returns></returns>
	public bool IsEnableRunBaseReachChecher()
    {
		// Same race as IsEnableRun, but for the single leg from currentBase to currentBase + 1,
		// timed between the two base positions instead of from the player's position.
		float fThrowTime;
		if (DefenseConst_No_TBL.THROW_EXPECT_NEW_VERSION)
		{
			fThrowTime = DefenseAIUtility.CalcExpectedThrowTime(currentBase + 1, true) + DefenseConst_No_TBL.Default_Tag_Timing;
		}
		else
		{
			fThrowTime = DefenseConst_No_TBL.Throw_Motion_Time_Infielder;

			// 2공통 처리 적용
			if (Match.Instance.gameMgr.defenseAIMgr.CatchType == BALL_CATCH_TYPE.Hitball && Match.Instance.gameMgr.defenseAIMgr.BallCatchDone == false)
			{
				fThrowTime += Match.Instance.gameMgr.defenseAIMgr.GetExpectedThrowTime(currentBase + 1, false) - Match.Instance.gameMgr.defenseAIMgr.CurTime;
			}
			else
			{
				fThrowTime += Match.Instance.gameMgr.defenseAIMgr.GetExpectedThrowTime(currentBase + 1, true) - Match.Instance.gameMgr.defenseAIMgr.CatchTargetTime;
			}
		}

		float fRunAdvanceTime = Match.Utility.CalcStatus(AIRunnerConstTBL.GetData(AIRunnerConstType.ADVANCE_Run_Max),
														 AIRunnerConstTBL.GetData(AIRunnerConstType.ADVANCE_Run_Min),
														 m_Player.playerStatus.GetStatus(Match.PlayerStatusType.C_Speed));

		// 주자의 예상 진루 시간
		float fRunTime = Match.Instance.gameMgr.playerMgr.runnerMgr.GetExpectedRunTime(this, Match.Utility.GetBasePos(currentBase), Match.Utility.GetBasePos(currentBase + 1), true, true);
		float f = fRunTime - fRunAdvanceTime;
		Debug.LogWarningFormat("[도착진루판단] 주자 {0} 진루 판단. 최종 진루 판단 시간 계산값 {1}, 수비 송구+태그  예상 시간 {2}, 달릴까? {3}. 살까? {4}", m_Player.playerRole, f, fThrowTime, fThrowTime > f, fThrowTime > fRunTime);
		Debug.LogWarningFormat("[도착진루판단] 수비 진행시간 기준 진루 예상 시간 계산값 {0} ({1}-{2})", fRunTime + Match.Instance.gameMgr.defenseAIMgr.CurTime, startBase, targetBase + 1);
		return fThrowTime > f;
	}

	/// <summary>
	/// 주자 회전 및 진루 정리
	/// </summary>
	public void SetTurn()
	{
		// 경로 인덱스 초기화
		overrunDataIndex = 0;
		// Clears all curve and arrival state for a change of direction. isBack is read here, not
		// changed, and decides whether the new target is one base ahead or currentBase.
		overrunCnt = 0;
		motionFadeDist = 0.0f;
		reachTime = 0.0f;
		stOverrun = null;
		isOverrunMove = false;
		isBaseReach = false;
		isEndMotion = false;

		listOverRunMove.Clear();

		if (stOverrun != null)
		{
			isIgnoreOverrunMove = true;
		}

		// 목표 베이스 변경
		SetTargetBase(isBack == false ? currentBase + 1 : currentBase);

		// 다음 이동 방향에 따른 주자 상태 변화
		switch (m_Player.runState)
		{
			// Each run-to state swaps with the return state of the same leg. For example, RunTo2B
			// becomes Return1B and Return1B becomes RunTo2B.
			case E_RUN_STATE.RunTo2B: m_Player.runState = E_RUN_STATE.Return1B; break;
			case E_RUN_STATE.RunTo3B: m_Player.runState = E_RUN_STATE.Return2B; break;
			case E_RUN_STATE.RunToH: m_Player.runState = E_RUN_STATE.Return3B; break;
			case E_RUN_STATE.Return1B: m_Player.runState = E_RUN_STATE.RunTo2B; break;
			case E_RUN_STATE.Return2B: m_Player.runState = E_RUN_STATE.RunTo3B; break;
			case E_RUN_STATE.Return3B: m_Player.runState = E_RUN_STATE.RunToH; break;
		}

		m_Player.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nReachType.ToString(), 0);
		// Resets the reach type and fires the animator turn trigger.
		m_Player.parameter.SetParameterTRIGGER(E_PARAMETER_ATTACKER.tTurn.ToString(), true);
	}

	/// <summary>
	/// 직선 주루 경로 설정
	/// </summary>
	/// <param name="vStartPos">시작 위치</param>
	/// <param name="vTargetPos">도착 위치</param>
	public void SetLinearMove(Vector3 vStartPos, Vector3 vTargetPos, bool bIgnoreLookat = false)
	{
		// Stores the endpoints read by UpdateLinearMove and derives reachTime from distance and
		// speed. For example, 27.43 units at speed 13 gives about 3.57 s. speed must already be
		// set.
		m_vOrigPos = vStartPos;
		m_TargetPos = vTargetPos;

		float fDist = Vector3.Distance(m_vOrigPos, m_TargetPos);
		reachTime = (fDist * speed) / 100.0f;

		if(!bIgnoreLookat)
        {
			SetPlayerLookAt(vTargetPos);
        }
	}

	/// <summary>
	/// Sets only the endpoints. The caller supplies reachTime, as the homebaseEnoughReach,
	/// runSlowmovePos and walkTo1B enter handlers do.
	/// </summary>
	public void SetLinearMoveAny(Vector3 vStartPos, Vector3 vTargetPos, bool bIgnoreLookat = false)
	{
		m_vOrigPos = vStartPos;
		m_TargetPos = vTargetPos;

		if (!bIgnoreLookat)
		{
			SetPlayerLookAt(vTargetPos);
		}
	}

	/// <summary>
	/// 좌표 계산 곡선 주루 경로 설정
	/// </summary>
	public void SetOverrunMove()
    {
		// 오버런 리스트가 없는 경우 생성 처리
		if (listOverRunMove.Count == 0)
		{
			// The path list is built only when empty. A positive index is reset to 0 and the list
			// is built from currentBase; in the other branch a negative index builds from
			// startBase and zero builds from currentBase.
			if (0 < overrunDataIndex)
            {
				overrunDataIndex = 0;

				SetOverrunPathData(true, currentBase);
            }
            else
            {
				SetOverrunPathData(true, overrunDataIndex != 0 ? startBase : currentBase);
            }
		}

		isOverrunMove = true;

		// An index outside the list means no curve, so the code falls back to a straight move
		// toward the goal.
		if (listOverRunMove.Count <= overrunDataIndex || overrunDataIndex < 0)
		{
			stOverrun = null;
		}
		else
		{
			stOverrun = listOverRunMove[overrunDataIndex];
		}

		fTotalDist = 0.0f;
		listSection.Clear();

		if (stOverrun == null)
		{
			isOverrunMove = false;
			SetLinearMove(m_Player.GetPosition(), m_Player.GetGoalPosition());
			return;
		}

		// A runner starts the curve from its current position and the batter from the path source.
		// For non-batters, reachTime takes 3 units off the table length. For example, fTotal 30 at
		// speed 13 gives 27 * 13 / 100 = 3.51 s.
		m_vOrigPos = startBase != 0 ? m_Player.GetPosition() : stOverrun.vSrc;
		m_TargetPos = stOverrun.vDst;
		overrunStartPos = m_vOrigPos;
		overrunTime = 0.0f;
		reachTime = ((stOverrun.fTotal - (startBase != 0 ? 3.0f : 0.0f)) * speed) / 100.0f;

		// 구간단위의 목표에 대한 속도변화타임 계산용 더미변수
		Vector3 vTempPos = startBase != 0 ? m_Player.GetPosition() : stOverrun.vSrc;

		// 구간 거리 연산 처리
		for (float f = 1; f <= 20; f++)
        {
			// Samples the quadratic Bezier B(t) = (1-t)^2 P0 + 2t(1-t) Mid + t^2 P2 at t = 0.05
			// steps up to 1. Each chord length goes into listSection and the sum into fTotalDist.
			// UpdateOverrunMove uses this 20-entry table to move at an even pace along the curve.
			float fTime = f / 20f;
			Vector3 p0 = overrunStartPos * (1f - fTime) * (1f - fTime);
			Vector3 p1 = stOverrun.vMid  *			 2f * fTime * (1f - fTime);
			Vector3 p2 = m_TargetPos *		    		 fTime * fTime;
			Vector3 p3 = p0 + p1 + p2;

			float dist = Vector3.Distance(vTempPos, p3);
			vTempPos = p3;
			listSection.Add(dist);

			fTotalDist += dist;
        }
    }

	/// <summary>
	/// 오버런 진행 데이터 지정
	/// </summary>
	/// <param name="bActive">진행 체크용 판단</param>
	/// <param name="nStartBase">예외 시작 베이스</param>
	public void SetOverrunPathData(bool bActive, int nStartBase)
    {
		// Adds one entry per leg from nStartBase to home for which the table has data keyed by
		// (nStartBase, i + 1). For example, nStartBase 1 gives legs 1-2, 2-3 and 3-4. A missing
		// entry is skipped, so later legs take lower indices.
		listOverRunMove.Clear();

		if (bActive)
		{
			for (int i = nStartBase; i < 4; i++)
			{
				OverrunPathData data = OverrunPathTBL.GetData(nStartBase, i + 1);
				if (data != null)
				{
					S_Overrun overrun = new S_Overrun();

					overrun.vSrc = Match.Utility.GetBasePos(i);
					overrun.vDst = Match.Utility.GetBasePos(i + 1);
					overrun.fBZAngle = data.fMidAngle;
					overrun.fDist = data.fStartDist;
					overrun.fBZDist = data.fMidDist;
					overrun.vMid = data.vMidPos;
					overrun.fTotal = data.fTotalDist;

					// 사전 처리
					if (nStartBase == 0 && i == 0)
					{
						// The batter's first leg starts at the batter's actual position instead of
						// home plate.
						overrun.vSrc = m_Player.GetPosition();
					}
					listOverRunMove.Add(overrun);
				}
			}
		}
	}

	/// <summary>
	/// 주루 경로 업데이트 처리
	/// </summary>
	public void UpdateLinearMove()
	{
		// 도착처리
		if (m_Timer.Time > reachTime)
		{
			m_Player.SetPosition(m_TargetPos, true);
		}
		// 포지션 리턴처리
		else if (m_Timer.Time <= 0.0f)
		{
			m_Player.SetPosition(m_vOrigPos, true);
		}
		// 중간 구간
		else
		{
			Vector3 vecPos = m_vOrigPos + (m_TargetPos - m_vOrigPos) * (m_Timer.Time / reachTime);
			m_Player.SetPosition(vecPos, true);
		}
	}

	/// <summary>
	/// 오버런 경로 업데이트 처리
	/// </summary>
	public void UpdateOverrunMove()
    {
		// 도착처리
		if (m_Timer.Time > reachTime)
		{
			m_Player.SetPosition(m_TargetPos, true);
		}
		// 포지션 리턴처리
		else if (m_Timer.Time <= 0.0f)
		{
			m_Player.SetPosition(m_vOrigPos, true);
		}
		else
		{
			// 목표지점 거리 체크
			float fDist = Vector3.Distance(m_TargetPos, m_Player.GetPosition());

			// 이동중에 거리를 넘어서는 경우
			if (stOverrun.fDist != 0 && stOverrun.fDist < fDist)
            {
				overrunTime = m_Timer.Time;
				Vector3 vecPos = stOverrun.vSrc + (stOverrun.vDst - stOverrun.vSrc) * (m_Timer.Time / reachTime);
				overrunStartPos = vecPos;

				SetPlayerLookAt(vecPos);
				m_Player.SetPosition(vecPos, true);
            }
            else
            {
				// 구간 속도 변화
				float fTime = (m_Timer.Time - overrunTime) / (reachTime - overrunTime);

				float fRatioDist = fTotalDist * fTime;

				// If the distance is never reached, t stays 1 and the player sits at the curve's
				// end.
				float fRatioTime = 1f;
				bool bSuccess = false;

				float fCurAxisDist = 0f;
				float fPrevAxisDist = 0f;

				for (int i = 0; i < 20; i++)
                {
					if (bSuccess == false)
                    {
                        fCurAxisDist += listSection[i];

                        if (fRatioDist <= fCurAxisDist)
                        {
                            fRatioTime = (i / 20f) + ((fRatioDist - fPrevAxisDist) / listSection[i]) / 20f;
                            bSuccess = true;
                        }
                        fPrevAxisDist += listSection[i];
					}
				}

				Vector3 p0 = overrunStartPos * (1f - fRatioTime) * (1f - fRatioTime);
				Vector3 p1 = stOverrun.vMid  *				  2f * fRatioTime * (1f - fRatioTime);
				Vector3 p2 = stOverrun.vDst  *						   fRatioTime * fRatioTime;

				SetPlayerLookAt(p0 + p1 + p2);
				// Unlike the straight phase, curve positions are set without force.
				m_Player.SetPosition(p0 + p1 + p2, false);
			}
		}
	}
	

	/// <summary>
	/// 더그아웃 이동 처리
	/// </summary>
	public void UpdateDugOutMove()
	{
		// Places the player on the dugout Bezier by the raw timer fraction, without the even-pace
		// table that UpdateOverrunMove uses.
		float fRatioTime = (m_Timer.Time / reachTime);

		// 구간 속도 변화
		Vector3 p0 = overrunDugout.vSrc *     (1f - fRatioTime) * (1f - fRatioTime);
		Vector3 p1 = overrunDugout.vMid * 2f * fRatioTime * (1f - fRatioTime);
		Vector3 p2 = overrunDugout.vDst *		   fRatioTime * fRatioTime;

		SetPlayerLookAt(p0 + p1 + p2);
		m_Player.SetPosition(p0 + p1 + p2, false);
	}

	/// <summary>
	/// 종류 체크 1안 : 오버런 가능 판단
	/// </summary>
	/// <returns></returns>
	public bool CheckHitBallType2Overrun()
    {
		// Infield grounders and outfield hits always allow an overrun. Hard flies and hard
		// grounders allow one before the manager's catch flag is set or once the ball has landed,
		// and hard outfield flies always allow one with two outs. Easy outfield flies allow one
		// only with two outs. Any other type returns false.
		switch(m_Manager.hitBallType)
        {
			case HITBALL_CATCH_TYPE.InfieldGroundHit: return true;
			case HITBALL_CATCH_TYPE.HardInfieldFly:
            case HITBALL_CATCH_TYPE.HardInfieldGround: return (m_Manager.isCatch == false || Match.Instance.gameMgr.ballMgr.ballPhysics.IsImpacted());
			case HITBALL_CATCH_TYPE.HardOutfieldFly: return Match.Instance.gameMgr.gameInfo.outCount == 2 ? true : (m_Manager.isCatch == false || Match.Instance.gameMgr.ballMgr.ballPhysics.IsImpacted());
			case HITBALL_CATCH_TYPE.OutfieldHit_Short: return true;
            case HITBALL_CATCH_TYPE.EasyOutfieldFly_Short: return Match.Instance.gameMgr.gameInfo.outCount == 2 ? true : false;
            case HITBALL_CATCH_TYPE.OutfieldHit_Long: return true;
            case HITBALL_CATCH_TYPE.EasyOutfieldFly_Long: return Match.Instance.gameMgr.gameInfo.outCount == 2 ? true : false;
        }
		return false;
    }

	/// <summary>
	/// Draws the linear path in black. For each overrun leg it draws the straight start segment in
	/// blue (shortened by fDist), the control polygon in red, and the curve in yellow, then draws
	/// the dugout curve the same way.
	/// </summary>
	public void OnDrawGizmos()
	{
		Gizmos.color = Color.black;
		Gizmos.DrawLine(m_vOrigPos, m_TargetPos);

		for (int i = 0; i < listOverRunMove.Count; i++)
		{
			if (listOverRunMove[i] == null)
			{
				continue;
			}
			int nextElement = i + 1;
			if (nextElement >= 4)
			{
				nextElement = 0;
			}

			Vector3 p0 = listOverRunMove[i].vSrc;
			Vector3 p1 = listOverRunMove[i].vDst;
			Vector3 p2 = listOverRunMove[i].vMid;

			Vector3 lastPos = p0;
			float fStartD = listOverRunMove[i].fDist;
			// The curve is drawn in 0.01 steps over a range one tenth of the leg length. For
			// example, a 27-unit leg gives 2.7, about 270 segments.
			float fNumSteps = Vector3.Distance(p0, p1) * 10 / 100;

			Gizmos.color = Color.blue;
			Vector3 destination = p0;
			if (fStartD != 0)
			{
				destination = (p1 - p0);
				destination.Normalize();
				destination *= Vector3.Distance(p1, p0) - fStartD;
				destination += p0;
				Gizmos.DrawLine(p0, destination);
			}
			else
			{
				Gizmos.DrawLine(p0, p1);
			}
			Gizmos.color = Color.red;
			Gizmos.DrawLine(destination, p2);
			Gizmos.DrawLine(p2, p1);

			Gizmos.color = Color.yellow;
			Vector3 firstHalfwayPos = p0;
			Vector3 prevPos = Vector3.zero;
			float fStart = 0;
			float fEnd = fNumSteps;
			float mu2 = 0;
			for (float v = fStart; v < fEnd; v = v + 0.01f)
			{
				float val = Vector3.Distance(p1, firstHalfwayPos);
				// Mirrors UpdateOverrunMove: straight drawing until within fStartD of the end,
				// then the curve from the last straight point.
				if (fStartD != 0 && fStartD < val)
				{
					mu2 = v;
					prevPos = p0 + (p1 - p0) * (v / fNumSteps);
					firstHalfwayPos = prevPos;
				}
				else
				{
					float ratio = (v - mu2) / (fNumSteps - mu2);
					Vector3 p02 = firstHalfwayPos * (1f - ratio) * (1f - ratio);
					Vector3 p12 = p2 * 2f * ratio * (1f - ratio);
					Vector3 p22 = p1 * ratio * ratio;
					prevPos = p02 + p12 + p22;
				}
				Gizmos.DrawLine(lastPos, prevPos);
				lastPos = prevPos;
			}
		}

		Vector3 p0_2 = overrunDugout.vSrc;
		Vector3 p1_2 = overrunDugout.vDst;
		Vector3 p2_2 = overrunDugout.vMid;

		Vector3 lastPos_2 = p0_2;
		float fNumSteps_2 = Vector3.Distance(p0_2, p1_2) * 10 / 100;

		Gizmos.color = Color.red;
		Gizmos.DrawLine(p0_2, p2_2);
		Gizmos.DrawLine(p2_2, p1_2);

		Gizmos.color = Color.yellow;
		Vector3 prevPos_2 = Vector3.zero;
		float fStart_2 = 0;
		float fEnd_2 = fNumSteps_2;
		for (float v = fStart_2; v < fEnd_2; v = v + 0.01f)
		{
			float ratio = (v - fStart_2) / (fNumSteps_2 - fStart_2);
			Vector3 p02 = p0_2 * (1f - ratio) * (1f - ratio);
			Vector3 p12 = p2_2 * 2f * ratio * (1f - ratio);
			Vector3 p22 = p1_2 * ratio * ratio;
			prevPos_2 = p02 + p12 + p22;

			Gizmos.DrawLine(lastPos_2, prevPos_2);
			lastPos_2 = prevPos_2;
		}
	}

	/// <summary>
	/// 주자 실제 주루 시간 계산
	/// </summary>
	/// <param name="bRun">걷기 / 달리기 판단</param>
	/// <param name="expectedIndex">강제 진행 판단 변수 : 기본은 안들어감</param>
	/// <returns></returns>
	public float CalcRunnerSpeed(bool bRun, int expectedIndex = -1)
	{
		float fPlayerSpeed;

		// The status value read here is replaced below by the computed time.
		fPlayerSpeed = m_Player.playerStatus.GetStatus(Match.PlayerStatusType.R_SpeedTime);
		
		// By default the leg index is overrunDataIndex, so each later overrun leg reads a later
		// table constant. Passing any expectedIndex other than -1 uses index 0.
		int index = expectedIndex == -1 ? overrunDataIndex : 0;
		float fStatus = m_Player.playerStatus.GetStatus(Match.PlayerStatusType.C_Speed);
		if (bRun)
		{
			// Running legs scale the C_Speed status by a per-leg constant, at enum offset 10 for
			// runners and 6 for the batter. Other moves use RunnerSpeedRevision1, or its batter
			// variant.
			fStatus *= (!m_Player.isBatter ? AIRunnerConstTBL.GetData((AIRunnerConstType)(10 + index)) : AIRunnerConstTBL.GetData((AIRunnerConstType)(6 + index)));
		}
		else
		{
			fStatus *= (!m_Player.isBatter ? AIRunnerConstTBL.GetData(AIRunnerConstType.RunnerSpeedRevision1) : AIRunnerConstTBL.GetData(AIRunnerConstType.RunnerSpeedRevision1_B));
		}
		// The scaled status is placed between the global min and max status limits and then
		// lerped, with Mathf.Lerp clamping to [0,1], from the worst to the best 100-meter time. A
		// higher status gives a smaller value and a shorter reachTime. For example, a ratio of 0.5
		// between 16 and 12 gives 14.
		float fRatio = Match.Utility.Ratio(Singleton<GameGlobal>.Inst.minStatusLimit, Singleton<GameGlobal>.Inst.maxStatusLimit, fStatus);
		fPlayerSpeed = Mathf.Lerp(AIRunnerConstTBL.GetData(AIRunnerConstType.WorstBaseRun100MeterTime),
															   AIRunnerConstTBL.GetData(AIRunnerConstType.BestBaseRun100MeterTime),
															   fRatio);

		return fPlayerSpeed;
	}

	/// <summary>
	/// 주자 베이스 도착 시 상황 판단 처리
	/// </summary>
	public void CheckOnBaseReach()
    {
		Match.HitResult hitResult = Match.Instance.gameMgr.gameInfo.hitResult;
		// No report is made for an out runner, a homerun, a ground double or a hit-by-pitch, nor
		// for a forced runner on a walk. Strike, strikeout and ball results report at once.
		if (!isOut && hitResult != Match.HitResult.Homerun && hitResult != Match.HitResult.GroundDouble && hitResult != Match.HitResult.HitByPitch)
		{
            if (hitResult == Match.HitResult.Balls && isForce)
            {
                return;
            }
			if (hitResult == Match.HitResult.StrikeOut || hitResult == Match.HitResult.Strike || hitResult == Match.HitResult.Ball)
            {
				Match.Instance.gameMgr.OnJudgeReport(AI_REPORT.eAR_ATTACKER_BASE_REACH, m_Player);
				return;
            }

			int nOutCount = Match.Instance.gameMgr.gameInfo.outCount;
			if (3 > nOutCount)
			{
				// A runner reaching a base while the batter is still running and not out is
				// reported at once, except at home, where its score is held back and it is queued
				// as a work runner. Otherwise it reports when the batter is out, or when the
				// batter has reached with no judgement pending.
				if (m_Player.playerRole != E_PLAYER_POSITION.ePP_BATTER)
				{
					PlayerAIAttack batterPlayer = m_Manager.GetRunner(E_PLAYER_POSITION.ePP_BATTER);
					if (batterPlayer != null)
					{
						if (!batterPlayer.isOut && !batterPlayer.isBaseReach)
						{
							if (m_Player.aiAttack.currentBase >= 4)
							{
								m_Player.aiAttack.isScore = false;
								m_Manager.SetWorkRunner(m_Player.playerRole);
							}
							else
							{
								Match.Instance.gameMgr.OnJudgeReport(AI_REPORT.eAR_ATTACKER_BASE_REACH, m_Player);
							}
						}
						else if (batterPlayer.isOut)
						{
							Match.Instance.gameMgr.OnJudgeReport(AI_REPORT.eAR_ATTACKER_BASE_REACH, m_Player);
						}
						else if (!batterPlayer.isOut && batterPlayer.isBaseReach && !batterPlayer.isJudgeResultWait)
						{
							Match.Instance.gameMgr.OnJudgeReport(AI_REPORT.eAR_ATTACKER_BASE_REACH, m_Player);
						}
					}
				}
				else if (!isJudgeResultWait && isBaseReach)
				{
					Match.Instance.gameMgr.OnJudgeReport(AI_REPORT.eAR_ATTACKER_BASE_REACH, m_Player);

					for (int i = 0; i < m_Manager.workRunner.Count; i++)
					{
						PlayerAIAttack runner = m_Manager.GetRunner(m_Manager.workRunner[i]);
						if (runner != null)
						{
							E_RUN_STATE backuprunState = runner.m_Player.runState;
							switch (runner.m_Player.runState)
							{
								case E_RUN_STATE.OnBase1B: runner.m_Player.runState = runner.isBack == false ? E_RUN_STATE.RunTo1B : E_RUN_STATE.Return1B; break;
								case E_RUN_STATE.OnBase2B: runner.m_Player.runState = runner.isBack == false ? E_RUN_STATE.RunTo2B : E_RUN_STATE.Return2B; break;
								case E_RUN_STATE.OnBase3B: runner.m_Player.runState = runner.isBack == false ? E_RUN_STATE.RunTo3B : E_RUN_STATE.Return3B; break;
								case E_RUN_STATE.OnBaseH: runner.m_Player.runState = E_RUN_STATE.RunToH; runner.isScore = true; break;
							}
							m_Manager.workRunner[i] = E_PLAYER_POSITION.ePP_NONE;

							Match.Instance.gameMgr.OnJudgeReport(AI_REPORT.eAR_ATTACKER_BASE_REACH, runner.m_Player);
							runner.m_Player.runState = backuprunState;
						}
					}
				}
			}
		}
	}

	public void SetTurnEndTime_ForDefenseAI(float fTime)
    {
		// Stores an absolute end time on the defense AI's clock: the given offset plus that
		// clock's current time.
		turnEndTimeForDefenseAI = fTime + Singleton<GameGlobal>.Inst.defenseAIMgr.CurTime;
    }

	/// <summary>
	/// 주자 베이스 다음 진루 판단 체크 판단
	/// </summary>
	/// <param name="fDist"></param>
	/// <returns></returns>
	public bool IsEnableRunCheck(float fDist)
    {
		// The advance check happens only for AI or auto-run runners that have not yet checked this
		// leg, are moving forward outside a tag-up scene, and are within NextBaseRunJudgment of
		// the next base.
		if(isAI && isCheckRun && !isBack && !Match.Instance.gameMgr.playerMgr.runnerMgr.bTagupScene && fDist < AIRunnerConstTBL.GetData(AIRunnerConstType.NextBaseRunJudgment))
        {
			return true;
        }
		return false;
    }

	public void CheckReachMotionDist2Run()
    {
		ReachType nTypeDelay = (ReachType)m_Player.parameter.GetParameterINT(E_PARAMETER_ATTACKER.nReachType.ToString());

		// A bent-leg slide already chosen is kept.
		if (nTypeDelay == ReachType.sld_bent_leg)
		{
			return;
		}
		{
            // A ball within 20 ground-plane units of the target base switches to a head-first
            // slide, or to a base-touch slide at home.
            float fDist = GetDist(Match.Instance.gameMgr.ballMgr.GetBallPos(), Match.Utility.GetBasePos(targetBase));
			if (fDist < 20.0f)
			{
				if (targetBase == 4)
				{
					SetReachMotion(ReachType.sld_base_touchHB);
				}
				else
				{
					SetReachMotion(ReachType.sld_head_first);
				}
			}
		}
	}
	public float GetDist(Vector3 src, Vector3 dst)
	{
		// Height is dropped so the distance is measured on the ground plane only.
		src.y = 0f;
		dst.y = 0f;
		return Vector3.Distance(src, dst);
	}

}
