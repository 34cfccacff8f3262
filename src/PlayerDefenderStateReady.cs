/*
 * Registers the hash path for the ready sub-state machine. On entry it calls RepositionFootStep on
 * the bound player and then runs the base per-frame update once.
 */
using UnityEngine;

public class PlayerDefenderStateReady : PlayerStateMachineBase
{
    public PlayerDefenderStateReady()
    {
        m_szHashPath = "DEFENDER.DEFENCER.READY";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null)
            return;
        
        m_Player.RepositionFootStep();

        // Calls the base update rather than a base enter, after the footstep reposition.
        base.OnStateUpdate(animator, stateInfo, layerIndex);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateUpdate(animator, stateInfo, layerIndex);
        if (m_Player == null)
            return;
    }
}
