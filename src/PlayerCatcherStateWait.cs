/*
 * Resets the catcher's player when the animator enters the catcher wait state machine, comparing
 * the entered path hash with this machine's own hash.
 */
using UnityEngine;


public class PlayerCatcherStateWait : PlayerStateMachineBase
{
    public PlayerCatcherStateWait()
    {
        m_szHashPath = "DEFENDER.CATCHER.C_WAIT";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
    }

    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
        if (m_Player == null) return;

        if (stateMachinePathHash == m_nStateMachineHash)
        {
            m_Player.Reset();
        }
    }
}
