/*
 * Handles the idle sub-machine a runner plays after reaching a base. On entry it writes the base
 * the runner waits on into the Value_1 parameter, and while one of the three idle states plays it
 * moves the player with the animator's root position.
 */
using System;
using UnityEngine;


public class PlayerRunnerStateReachIdle : PlayerStateMachineBase
{
    int[] idle;

    public PlayerRunnerStateReachIdle()
    {
        m_szHashPath    = "ATTACKER.RUNNER.R_REACH.IDLE";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

        idle = new int[3];
        idle[0] = Animator.StringToHash(GetHashPath("ATTACKER.RUNNER.R_REACH.IDLE_1"));
        idle[1] = Animator.StringToHash(GetHashPath("ATTACKER.RUNNER.R_REACH.IDLE_2"));
        idle[2] = Animator.StringToHash(GetHashPath("ATTACKER.RUNNER.R_REACH.IDLE_3"));
    }

    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
        if (m_Player == null) { return; }

        int itype; //어느base대기하고 있는지
        // Maps currentBase 1 to 1 and 2 to 2; every other value, such as 3, 0 or 4, becomes 3.
        if (m_Player.aiAttack.currentBase == 1) 
        {
            itype = 1;
        }
        else if (m_Player.aiAttack.currentBase == 2)
        {
            itype = 2;
        }
        else
        {
            itype = 3;
        }
        m_Player.parameter.SetParameterINT(E_PARAMETER_ATTACKER.Value_1.ToString(), itype);
    }

    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null)
        {
            animator.gameObject.transform.position = animator.rootPosition;
            return;
        }

        if (Array.IndexOf(idle, stateInfo.fullPathHash) != -1)
        {
            m_Player.SetPosition(animator.rootPosition);
            return;
        }
    }
}
