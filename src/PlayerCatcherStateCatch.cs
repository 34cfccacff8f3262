/*
 * Precomputes Animator hashes for seventeen catcher catch motions under the C_CATCH sub-machine
 * and tests each entered state's full path hash against that table. The hashes are built once in
 * the constructor, so the entry callback only does an array lookup.
 */
using System;
using UnityEngine;

public class PlayerCatcherStateCatch : PlayerStateMachineBase
{
    int[] m_nMotionCatch_DE;

	public PlayerCatcherStateCatch()
	{
		m_szHashPath    = "DEFENDER.CATCHER.C_CATCH";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

        // Seventeen slots: the first nine pair CATCH_TYPE 1 to 9 with catch1 to catch9, and the
        // last eight reuse CATCH_TYPE groups for catch10 to catch17. Index order carries no
        // meaning, because only Array.IndexOf != -1 is tested.
        m_nMotionCatch_DE = new int[17];

        m_nMotionCatch_DE[0] = Animator.StringToHash(GetHashPath("CATCH_TYPE 1.HD_catch1_de"));
        m_nMotionCatch_DE[1] = Animator.StringToHash(GetHashPath("CATCH_TYPE 2.HD_catch2_de"));
        m_nMotionCatch_DE[2] = Animator.StringToHash(GetHashPath("CATCH_TYPE 3.HD_catch3_de"));
        m_nMotionCatch_DE[3] = Animator.StringToHash(GetHashPath("CATCH_TYPE 4.HD_catch4_de"));
        m_nMotionCatch_DE[4] = Animator.StringToHash(GetHashPath("CATCH_TYPE 5.HD_catch5_de"));
        m_nMotionCatch_DE[5] = Animator.StringToHash(GetHashPath("CATCH_TYPE 6.HD_catch6_de"));
        m_nMotionCatch_DE[6] = Animator.StringToHash(GetHashPath("CATCH_TYPE 7.HD_catch7_de"));
        m_nMotionCatch_DE[7] = Animator.StringToHash(GetHashPath("CATCH_TYPE 8.HD_catch8_de"));
        m_nMotionCatch_DE[8] = Animator.StringToHash(GetHashPath("CATCH_TYPE 9.HD_catch9_de"));

        m_nMotionCatch_DE[9] = Animator.StringToHash(GetHashPath("CATCH_TYPE 1.HD_catch10_de"));
        m_nMotionCatch_DE[10] = Animator.StringToHash(GetHashPath("CATCH_TYPE 2.HD_catch11_de"));
        m_nMotionCatch_DE[11] = Animator.StringToHash(GetHashPath("CATCH_TYPE 3.HD_catch12_de"));
        m_nMotionCatch_DE[12] = Animator.StringToHash(GetHashPath("CATCH_TYPE 4.HD_catch13_de"));
        m_nMotionCatch_DE[13] = Animator.StringToHash(GetHashPath("CATCH_TYPE 6.HD_catch14_de"));
        m_nMotionCatch_DE[14] = Animator.StringToHash(GetHashPath("CATCH_TYPE 7.HD_catch15_de"));
        m_nMotionCatch_DE[15] = Animator.StringToHash(GetHashPath("CATCH_TYPE 8.HD_catch16_de"));
        m_nMotionCatch_DE[16] = Animator.StringToHash(GetHashPath("CATCH_TYPE 9.HD_catch17_de"));
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null) { return; }
    }

	//공 받아서 던지는 직전
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        // Both a player and its defence AI are required; if either is missing, entering the state
        // does nothing.
        if (m_Player == null || m_Player.aiDefense == null) { return; }

        // Array.IndexOf returns -1 when the entered state is not one of the seventeen catch
        // motions.
        if (Array.IndexOf(m_nMotionCatch_DE, stateInfo.fullPathHash) != -1)
        {
        }
    }
}
