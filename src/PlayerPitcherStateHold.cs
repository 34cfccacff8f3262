/*
 * Handles the pitcher's hold animations: two sets of three sub-state hashes are built from
 * P_hold_Nb and P_L_hold_Nb for N from 1 to 3. Leaving any of them throws the ball and turns the
 * player to face the defense target, and while in the machine root motion drives the player's
 * position.
 */
using UnityEngine;

public class PlayerPitcherStateHold : PlayerStateMachineBase
{
    int[] m_nMotionHold;
    int[] m_nMotionHold_L;

    public PlayerPitcherStateHold() : base()
    {
        m_szHashPath = "DEFENDER.PITCHER.P_HOLD";
		m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

		// Both arrays hold three hashes; the loops derive names from i + 1, so index 0 is
		// P_hold_1b and index 2 is P_hold_3b.
		m_nMotionHold = new int[3];
        m_nMotionHold_L = new int[3];
        for (int i = 0; i < m_nMotionHold.Length; i++)
        {
            m_nMotionHold[i] = Animator.StringToHash(GetHashPath(string.Format("P_hold_{0}b", i + 1)));
        }

        for (int i = 0; i < m_nMotionHold_L.Length; i++)
        {
            m_nMotionHold_L[i] = Animator.StringToHash(GetHashPath(string.Format("P_L_hold_{0}b", i + 1)));
        }
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null)
        {
			return;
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
            m_Player.SetPosition(animator.rootPosition, true);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null)
        {
			return;
		}

        // The throw happens on exit rather than entry, so the ball leaves only once the hold clip
        // finishes or is interrupted.
        int nMotionHoldIdx = System.Array.IndexOf(m_nMotionHold, stateInfo.fullPathHash);
        if (nMotionHoldIdx != -1)
        {
            m_Player.aiDefense.ThrowBall(0);

            m_Player.LookAt(m_Player.aiDefense.TargetPosition);
        }

        nMotionHoldIdx = System.Array.IndexOf(m_nMotionHold_L, stateInfo.fullPathHash);
        if (nMotionHoldIdx != -1)
        {
            m_Player.aiDefense.ThrowBall(0);

            m_Player.LookAt(m_Player.aiDefense.TargetPosition);
        }
    }
}
