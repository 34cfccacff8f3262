/*
 * On entering the steal situation sub-machine, picks a random variation for nSituationDetailType.
 * Runners on second or third are also placed on that base, facing home or first.
 */
using System;
using UnityEngine;

public class PlayerRunnerStateSteal : PlayerStateMachineBase
{
    int[] stealCeremony;

    public PlayerRunnerStateSteal()
    {
        m_szHashPath    = "ATTACKER.SITUATION.R_STEAL";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

        stealCeremony = new int[3];
        stealCeremony[0] = Animator.StringToHash(GetHashPath("STEAL_1"));
        stealCeremony[1] = Animator.StringToHash(GetHashPath("STEAL_2"));
        stealCeremony[2] = Animator.StringToHash(GetHashPath("STEAL_3"));
    }

    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
        if (m_Player == null) { return; }

        int nIndex = 1; //VARIATION.1
        // Range(0, 100) yields 0 to 99: values 0–33 give 2, 34–66 give 3 and 67–99 keep 1, for 34,
        // 33 and 33 chances in 100.
        int var = UnityEngine.Random.Range(0, 100);
        if (var < 34)
        {
            nIndex = 2;
        }
        else if (var < 67)
        {
            nIndex = 3;
        }

        // Other run states keep their position and facing.
        switch (m_Player.runState)
        {
            case E_RUN_STATE.OnBase2B:
                m_Player.LookAt(Match.Utility.GetBasePos(Match.BaseType.Base_H));
                m_Player.SetPosition(Match.Utility.GetBasePos(2), false, false);
                break;
            case E_RUN_STATE.OnBase3B:
                m_Player.LookAt(Match.Utility.GetBasePos(Match.BaseType.Base_1));
                m_Player.SetPosition(Match.Utility.GetBasePos(3), false, false);
                break;
        }

        m_Player.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nSituationDetailType.ToString(), nIndex);
    }
}
