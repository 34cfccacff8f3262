/*
 * Registers the animator hash path for the defense-wait sub-state machine. Otherwise it only
 * forwards per-frame updates to the base class, and its null checks have no code after them.
 */
using UnityEngine;

public class PlayerDefenderStateDefenseWait : PlayerStateMachineBase
{
    public PlayerDefenderStateDefenseWait()
    {
        m_szHashPath = "DEFENDER.DEFENCER.DEFENSE_WAIT";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null)
            return;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateUpdate(animator, stateInfo, layerIndex);
        if (m_Player == null)
            return;
    }
}
