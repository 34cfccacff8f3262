/*
 * Registers the hash path for the step-around sub-state machine. Each OnStateMove passes the
 * animator's root position to the player's SetPosition with flags true and false, or writes it to
 * the transform directly when no player is bound. Its other callbacks only forward to the base or
 * return on a null player.
 */
using UnityEngine;

public class PlayerDefenderStateStepAround : PlayerStateMachineBase
{
    private float time;

    public PlayerDefenderStateStepAround()
    {
        m_szHashPath = "DEFENDER.DEFENCER.STEP_AROUND";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null)
            return;
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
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

    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null)
        {
            animator.gameObject.transform.position = animator.rootPosition;
        }
        else
        {
            // Root motion here goes through SetPosition rather than Move_PlayerPos_Check_Outside,
            // which the other defender states use.
            m_Player.SetPosition(animator.rootPosition, true, false);
        }
    }
}
