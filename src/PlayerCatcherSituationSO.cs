/*
 * Binds to the catcher SO situation sub-machine path; its entry callback only checks for a bound
 * player and changes nothing.
 */
using UnityEngine;
public class PlayerCatcherSituationSO : PlayerStateMachineBase
{
    public PlayerCatcherSituationSO()
    {
        m_szHashPath    = "DEFENDER.CATCHER.C_SITUATION.C_SO";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
    }

    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
        if (m_Player == null) { return; }
    }
}
