/*
 * Handles the run-start animation state. When it exits, the defender may be turned toward the
 * defense target, depending on the current defense action and flags. While it plays, only the root
 * rotation is copied onto the player object, so the clip turns the body but this behaviour does
 * not move it.
 */
using UnityEngine;

public class PlayerDefenderStateRunStart : PlayerStateMachineBase
{
	public PlayerDefenderStateRunStart()
	{
		m_szHashPath = "DEFENDER.DEFENCER.RUN_START";
		m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
	}

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        if (m_Player != null)
        {
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Base run-and-step and on-base actions are left out of all the rotation logic below.
        if (m_Player != null && m_Player.aiDefense != null &&
            m_Player.aiDefense.CurAction != DEFENSE_ACTION.eDR_BASE_RUN_AND_STEP &&
            m_Player.aiDefense.CurAction != DEFENSE_ACTION.eDR_ON_BASE)
        {
            // When either of the first two branches matches, no rotation happens. One case is a
            // catch-type action that already holds Catch or Ready; the other is a cover, relay,
            // cut or start action that already holds Stop. In both cases the facing stays as the
            // animation ended it.
            if ((m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_CATCH_GROUND_BALL_REACH_BEFORE_BALL
                || m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_FUMBLE_TUNNEL
                || m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_JUMP_CATCH 
                || m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_JUMP_CATCH_MISS 
                || m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH 
                || m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH_REACH_BEFORE_BALL)
                && (m_Player.aiDefense.GetValueDelegate(DefenseValueType.Catch)
                || m_Player.aiDefense.GetValueDelegate(DefenseValueType.Ready)))
            {
            }
            else if ((m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_BASE_FAST_COVER
                || m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_RELAY
                || m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_HOME_CUT_MAN
                || m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_START_TOWARD_BALL 
                ) && m_Player.aiDefense.GetValueDelegate(DefenseValueType.Stop))
            {
            }
            else if (m_Player.aiDefense.CatchType != 1001) // 1001 - 히든볼은 뛰는중에 멈추지 않는다
            {
                // Without a catch the body always faces the target. With a catch it turns only
                // when the target is more than 0.5 units from the foot step position: 0.3 away
                // keeps the facing, and 0.8 away turns.
                if (false == m_Player.aiDefense.GetValueDelegate(DefenseValueType.Catch))
                {
                    m_Player.aiDefense.BodyRotation_TargetPos();
                }
				else if(Vector3.Distance(m_Player.aiDefense.TargetPosition, m_Player.GetFootStepPos_YZero()) > 0.5f)
				{
					m_Player.aiDefense.BodyRotation_TargetPos();
				}
            }
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateUpdate(animator, stateInfo, layerIndex);

        if (m_Player != null)
        {
        }
    }

    /// <summary>
    /// Same off-then-on toggle of Active as the other defender states, forcing a restart
    /// transition.
    /// </summary>
    public void ResetTimer()
    {
        m_Timer.Active = false;
        m_Timer.Active = true;
    }

    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null || m_Player.aiDefense == null)
        {
        }
        else
        {
            m_Player.playerObject.transform.rotation = animator.rootRotation;
        }
    }
}
