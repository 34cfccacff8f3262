/*
 * Handles the home-run situation sub-machine of the attacker animator; entering one of three
 * home-base states snaps the player onto home base with zero rotation.
 */
using System;
using UnityEngine;

public class PlayerRunnerStateHR : PlayerStateMachineBase
{
    int[] runnerHome;

    public PlayerRunnerStateHR()
    {
        m_szHashPath    = "ATTACKER.SITUATION.R_HR";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

        runnerHome = new int[3];
        runnerHome[0] = AddHash("HB_NEXT_BATTER", true);
        runnerHome[1] = AddHash("HB_RUNNER_1", true);
        runnerHome[2] = AddHash("HB_RUNNER_2", true);
    }

    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
        if (m_Player == null) { return; }

    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null) { return; }

        ShadowUpdateChecker(stateInfo.fullPathHash);

        // runnerHome holds the next-batter state and two runner home-base states; entering any of
        // them resets position and heading, so the pose starts at GetBasePos(0) however the
        // previous motion ended.
        if (Array.IndexOf(runnerHome, stateInfo.fullPathHash) != -1)
        {
            // 홈베이스에 있는걸로 강제 보정
            m_Player.SetPosition(Match.Utility.GetBasePos(0), false, false);
            m_Player.playerObject.transform.rotation = Quaternion.Euler(Vector3.zero);
        }
    }
}
