/*
 * Player behaviour for the pitcher's wait sub-state machine. It precomputes full-path hashes for
 * the two wait states and returns early from both enter callbacks without further work.
 */
using UnityEngine;

public class PlayerPitcherStateWait : PlayerStateMachineBase
{

    int[] m_nMotionWait;

    #region 초기화

    public PlayerPitcherStateWait()
    {
        m_szHashPath = "DEFENDER.PITCHER.P_WAIT";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
        // Built after m_szHashPath is assigned, since GetHashPath prefixes it to each state name.
        m_nMotionWait = new int[] { Animator.StringToHash(GetHashPath("P_wait_1")), Animator.StringToHash(GetHashPath("P_wait_2")) };
    }

    #endregion

    #region 애니메이션 이벤트

    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
        // 오브젝트 없을경우
        if (m_Player == null) { return; }

        if (m_nStateMachineHash != stateMachinePathHash)
        {
            return;
        }

    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // 오브젝트 없을경우
        if (m_Player == null) { return; }
    }

    #endregion
}
