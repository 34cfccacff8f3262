/*
 * Handles the near-base sub-state machine of a defender, whose hashes for the BASE_CLEAR and
 * BASE_REACH clips are built from GetHashPath. Only OnStateMove acts: it copies root position to
 * the transform directly when no player is bound. With a player bound, it applies root motion only
 * for BASE_CLEAR.
 */
using UnityEngine;

public class PlayerDefenderStateNearBase : PlayerStateMachineBase
{
    private int BASE_CLEAR;
    private int BASE_REACH;

    public PlayerDefenderStateNearBase()
    {
        m_szHashPath = "DEFENDER.DEFENCER.NEAR_BASE";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

        BASE_CLEAR = Animator.StringToHash(GetHashPath("BASE_CLEAR"));
        // BASE_REACH is stored but only BASE_CLEAR is compared in OnStateMove.
        BASE_REACH = Animator.StringToHash(GetHashPath("BASE_REACH"));
    }

    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash) {}

    public override void OnStateMachineExit(Animator animator, int stateMachinePathHash) {}

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateUpdate(animator, stateInfo, layerIndex);
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {}
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {}

    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null)
        {
            animator.gameObject.transform.position = animator.rootPosition;
        }
        else
        {
            // Any clip other than BASE_CLEAR leaves a bound player's position unchanged in this
            // callback.
            if (BASE_CLEAR == stateInfo.fullPathHash)
            {
                Match.Utility.Move_PlayerPos_Check_Outside(animator.rootPosition, m_Player);
            }
            
        }
    }
}
