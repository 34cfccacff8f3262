/*
 * Failed-catch motion: the constructor sets no path, and the enter and exit overrides do nothing.
 * OnStateMove applies the animator's root position and rotation, but keeps the current position
 * when IsFloor rejects ExtendVector(current position, root position, 0.5).
 */
using UnityEngine;
using Match;

public class PlayerDefenderStateCatchFail : PlayerStateMachineBase
{

    public PlayerDefenderStateCatchFail()
    {
    }

    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
    }

    public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {
    }

    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null) animator.gameObject.transform.position = animator.rootPosition;
        else
        {
            Vector3 pos = animator.rootPosition;
            if (Match.Utility.IsFloor(Match.Utility.ExtendVector(m_Player.GetPosition(), pos, 0.5f), out _) == false)
                pos = m_Player.GetPosition();

            m_Player.SetPosition(pos);
            m_Player.playerObject.transform.rotation = animator.rootRotation;
        }
    }
}
