/*
 * Registers the run-turn animation state's path hash and runs only the base per-frame update; its
 * enter, exit and update hooks add no behaviour of their own.
 */
using UnityEngine;

public class PlayerDefenderStateRunTurn : PlayerStateMachineBase
{
	public PlayerDefenderStateRunTurn()
	{
		m_szHashPath = "DEFENDER.DEFENCER.RUN_TURN";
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
        if (m_Player != null)
        {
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
    /// Toggles Active off and then on so the timer restarts even if it is already active.
    /// </summary>
    public void ResetTimer()
    {
        m_Timer.Active = false;
        m_Timer.Active = true;
    }
}
