/*
 * Drives the defender's running animation state. On entry it re-anchors the foot step, turns the
 * body toward the defense target unless a base-run action, a fence catch or a sidestep clip is
 * playing, and raises the Run flag. While a backward-watching run blend plays, each update decides
 * whether to set ChangeRunToFront. Root motion is applied only for the walk-look state, and only
 * when no defense AI is attached.
 */
using UnityEngine;

public class PlayerDefenderStateRun : PlayerStateMachineBase
{
	/// <summary>
	/// Full-path hashes of sub-states, compared against stateInfo.fullPathHash in the callbacks
	/// below.
	/// </summary>
	int BACK_WATCH_FOREHAND;
	int BACK_WATCH_BACKHAND;
	int MOVE_WALK_LOOK;
	int SIDESTEP_FOREHAND;
	int SIDESTEP_BACKHAND;

	public PlayerDefenderStateRun()
	{
		m_szHashPath = "DEFENDER.DEFENCER.RUN";
		m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

		BACK_WATCH_FOREHAND = Animator.StringToHash(GetHashPath("RUN_WATCH_FOREHAND_BLEND"));
        BACK_WATCH_BACKHAND = Animator.StringToHash(GetHashPath("RUN_WATCH_BACKHAND_BLEND"));
        MOVE_WALK_LOOK = Animator.StringToHash(GetHashPath("MOVE_WALK_LOOK"));
        SIDESTEP_FOREHAND = Animator.StringToHash(GetHashPath("SIDESTEP_FOREHAND"));
        SIDESTEP_BACKHAND = Animator.StringToHash(GetHashPath("SIDESTEP_BACKHAND"));
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player != null && m_Player.aiDefense != null)
        {
            m_Player.RepositionFootStep();

            // Sidestep clips and these two actions keep their current facing; every other run
            // entry snaps the body toward the target position.
            if (m_Player.aiDefense.CurAction != DEFENSE_ACTION.eDR_BASE_RUN_AND_STEP &&
                m_Player.aiDefense.CurAction != DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH_REACH_BEFORE_BALL &&
                stateInfo.fullPathHash != SIDESTEP_FOREHAND && stateInfo.fullPathHash != SIDESTEP_BACKHAND)
            {
                m_Player.aiDefense.BodyRotation_TargetPos();
            }

            m_Player.aiDefense.AddValueDelegate(DefenseValueType.Run, true);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player != null)
        {
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateUpdate(animator, stateInfo, layerIndex);

        if (m_Player != null && m_Player.aiDefense != null)
        {
            if (stateInfo.fullPathHash == BACK_WATCH_FOREHAND || stateInfo.fullPathHash == BACK_WATCH_BACKHAND)
            {
                bool canvert = false;

                // 낙구 캐치타입 - 공이 착탄하고 발 쪽으로 온 경우
                if (m_Player.aiDefense.CatchType == 801)
                {
                    canvert = true;
                }

                // 포수 파울릿  - 공잡으면 뛰던거 멈추고 앞으로 전환
                if (m_Player.aiDefense.GetValueDelegate(DefenseValueType.Catch))
                {
                    canvert = true;
                }

                // 이미 멈춤  - 공잡으면 뛰던거 멈추고 앞으로 전환
                if (m_Player.aiDefense.GetValueDelegate(DefenseValueType.Stop))
                {
                    canvert = true;
                }

                // Any of the three checks above stops the switch from being made here. Otherwise
                // ChangeRunToFront is set once the ball has landed, or once the ball lies farther
                // from the origin than the player's feet, with height removed from both. Feet 60
                // units out and ball 70 units out sets it; feet 75 units out does not.
                if (!canvert)
                {                    
                    Vector3 ballPos = m_Player.aiDefense.m_Manager.ballMgr.GetBallPos();
                    ballPos.y = 0;

                    if (m_Player.aiDefense.m_Manager.ballMgr.ballPhysics.IsImpacted() ||
                        Vector3.Distance(Vector3.zero, m_Player.GetFootStepPos_YZero()) < Vector3.Distance(Vector3.zero, ballPos))
                    {
                        m_Player.parameter.SetParameterBOOL(
                            E_DEF_ANIMATOR_PARAM.ChangeRunToFront.ToString(), 1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets Active to false before true so the timer passes through an off-to-on change even if it
    /// was already running.
    /// </summary>
    public void ResetTimer()
    {
        m_Timer.Active = false;
        m_Timer.Active = true;
    }

    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Root position is copied only for this state and only when no player or defense AI is
        // attached; otherwise this behaviour leaves the transform alone.
        if (stateInfo.fullPathHash == MOVE_WALK_LOOK)
        {
            if (m_Player == null || m_Player.aiDefense == null)
            {
                animator.gameObject.transform.position = animator.rootPosition;
            }
        }
    }
}
