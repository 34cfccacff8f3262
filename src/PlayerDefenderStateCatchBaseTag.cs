/*
 * Base-tag catch state: on entering any of its states, StepCatch is cleared and the ball is
 * attached to the glove rather than the throwing hand. The update and exit overrides only return.
 */
using UnityEngine;

public class PlayerDefenderStateCatchBaseTag : PlayerStateMachineBase
{
    public PlayerDefenderStateCatchBaseTag()
    {
        m_szHashPath = "DEFENDER.DEFENCER.CATCH.BASE_TAG";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null) return;

        m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.StepCatch.ToString(), 0);
        m_Player.aiDefense.ballMgr.CatchTheBall(m_Player.playerGlove);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null) return;
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null) return;
    }

}
