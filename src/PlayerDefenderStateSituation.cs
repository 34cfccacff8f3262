/*
 * Player behaviour for DEFENDER.SITUATION; it records the path and hash, and its exit callback
 * only returns early when no player is set.
 */
using UnityEngine;
using Match;

public class PlayerDefenderStateSituation : PlayerStateMachineBase
{

    public PlayerDefenderStateSituation()
    {
        m_szHashPath = "DEFENDER.SITUATION";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
    }

    public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {
        // 오브젝트 없을경우
        if (m_Player == null) { return; }


    }
}
