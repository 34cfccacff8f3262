/*
 * Handles the pitcher's return state machine: while it plays, root position and rotation are
 * applied, and leaving the P_RETURN machine clears the bPitcherThrow parameter.
 */
using UnityEngine;

public class PlayerPitcherStateReturn : PlayerStateMachineBase
{
	public PlayerPitcherStateReturn()
	{
		m_szHashPath = "DEFENDER.PITCHER.P_RETURN";
		m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
	}

    public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {
        if (m_Player == null)
        {
			return;
		}

        // Only the exit of this behaviour's own machine, matched by hash, resets bPitcherThrow.
        if (m_nStateMachineHash == stateMachinePathHash)
        {
            m_Player.parameter.SetParameterBOOL(
                E_PARAMETER_DEFENDER.bPitcherThrow.ToString(), 0);
        }
    }

    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        if (m_Player == null)
        {
            animator.gameObject.transform.position = animator.rootPosition;
        }
        else
        {
            // Position goes to the animator's game object directly, while rotation goes to
            // playerObject.
            animator.gameObject.transform.position = animator.rootPosition;

            m_Player.playerObject.transform.rotation = animator.rootRotation;
        }
    }
}
