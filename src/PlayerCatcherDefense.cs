/*
 * Animator callback for the catcher defence sub-machine: on entering it, sets the defender
 * nCommonType parameter to 1, and does nothing when no player is bound.
 */
using UnityEngine;

public class PlayerCatcherDefense : PlayerStateMachineBase
{

    public PlayerCatcherDefense()
    {
        m_szHashPath    = "DEFENDER.CATCHER.C_DEFENCE";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
    }

    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
        if (m_Player == null) { return; }

        //C_DEFENCE.VARIATION_
        m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonType.ToString(), 1);
    }
}
