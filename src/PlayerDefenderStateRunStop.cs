/*
 * Handles the run-stop animation state. Root motion is applied only while the defender's action is
 * one of a listed set of stopping, relay, follow and wait actions, with the position routed
 * through Move_PlayerPos_Check_Outside. On exit after a slow-down stop, give-up or catch backup,
 * the defense AI is switched to just looking at the ball.
 */
using UnityEngine;

public class PlayerDefenderStateRunStop : PlayerStateMachineBase
{
	public PlayerDefenderStateRunStop()
	{
		m_szHashPath = "DEFENDER.DEFENCER.RUN_STOP";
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
        // Every later access goes through these three references, so a missing one ends the exit
        // handling.
        if (m_Player == null || m_Player.playerObject == null || m_Player.aiDefense == null)
        {
            return;
        }

        if(m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_SLOW_DOWN_STOP
			|| m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_GIVEUP
            || m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_CATCH_BACKUP
            )
        {
            // Hands control back to the AI in a passive look-at-ball action; actions outside this
            // list keep whatever the AI already set.
            m_Player.aiDefense.SetAction(
                DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL,
                Vector3.zero,
                -1,
                DEFENSE_ACTION.eDR_NONE
            );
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
    /// Restarts the timer by toggling Active off and on.
    /// </summary>
    public void ResetTimer()
    {
        m_Timer.Active = false;
        m_Timer.Active = true;
    }

    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null || m_Player.playerObject == null || m_Player.aiDefense == null)
        {
            return;
        }

        // For any other action the animator's root position is not applied by this behaviour, so
        // the defender stays where the AI puts it.
        if (m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_SLOW_DOWN_STOP
			|| m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_GIVEUP
            || m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_RELAY
            || m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_HOME_CUT_MAN
            || m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_OUTFIELDER_HOMERUN_FOLLOW
            || m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_OUTFIELDER_HOMERUN_FOLLOW
            || m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_BASE_RUN_AND_TAG
            || m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT
            || m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_CATCH_BACKUP
            || m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_START_TOWARD_BALL
            )
        {
            if (m_Player == null)
            {
                animator.gameObject.transform.position = animator.rootPosition;
            }
            else
            {
                Match.Utility.Move_PlayerPos_Check_Outside(animator.rootPosition, m_Player);
            }
        }
    }
}
