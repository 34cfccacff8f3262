/*
 * Times the left and right runner turn states: entry reports a shortened turn length to the attack
 * AI, and leaving either turn sets the AttackStatus back to run.
 */
using UnityEngine;

public class PlayerRunnerStateTurn : PlayerStateMachineBase
{
    private int TURN_RIGHT;
    private int TURN_LEFT;

    public PlayerRunnerStateTurn()
    {
        m_szHashPath = "ATTACKER.RUNNER.R_TURN";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

        TURN_LEFT = AddHash("TURN_LEFT", true);
        TURN_RIGHT = AddHash("TURN_RIGHT", true);
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null) { return; }

        ShadowUpdateChecker(stateInfo.fullPathHash);

        if(TURN_LEFT == stateInfo.fullPathHash || TURN_RIGHT == stateInfo.fullPathHash)
        {
            // stateInfo.length is the state's duration in seconds; dividing by 1.25 reports 80
            // percent of it, so a 2.5 s turn gives 2.0 s.
            m_Player.aiAttack.SetTurnEndTime_ForDefenseAI(stateInfo.length / 1.25f);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null) { return; }

        if (TURN_LEFT == stateInfo.fullPathHash || TURN_RIGHT == stateInfo.fullPathHash)
        {
            m_Player.aiAttack.SetActionStatus(AttackStatus.run);
        }
    }

}
