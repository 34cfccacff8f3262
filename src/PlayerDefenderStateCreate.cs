/*
 * Player behaviour for the DEFENDER.CREATE sub-state machine: the constructor stores its path and
 * hash, and entering it does nothing past the null-player check.
 */
using UnityEngine;

public class PlayerDefenderStateCreate : PlayerStateMachineBase
{

    #region 초기화

    public PlayerDefenderStateCreate()
    {
        m_szHashPath = "DEFENDER.CREATE";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
    }

    #endregion

    #region 애니메이션 이벤트

    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
        // 오브젝트 없을경우
        if (m_Player == null) { return; }
    }

    #endregion
}
