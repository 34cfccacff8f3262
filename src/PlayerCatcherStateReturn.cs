/*
 * Drives ball handling for the catcher's return state. The constructor hashes the full paths of
 * the throw, return and strikeout motions, and OnStateEnter matches the entered state's
 * fullPathHash against each table to decide whether the ball goes into the hand or a new thrown
 * ball is created. Throw motions also set the common-type parameter to 2 on every defender. Return
 * motions throw along +Z, and strikeout end motions throw toward base 1, 2 or 3 depending on their
 * index. OnStateMove gives root motion to the player only during strikeout motions.
 */
using UnityEngine;
using System.Collections.Generic;
using Match;

public class PlayerCatcherStateReturn : PlayerStateMachineBase
{
    // 던지는 모션 -> 반환
    int[] m_nMotionThrow;
    // 반환 모션 -> 던지는 모션
    int[] m_nMotionThrow_Return;

    // 삼진잡기 모션
    int[] m_nSO_ac;
    /// <summary>
    /// The index into this table picks the target base in OnStateEnter: 0, 1 and 2 map to bases 1,
    /// 2 and 3, so the order of entries matters.
    /// </summary>
    int[] m_nSO_end;

    
    public PlayerCatcherStateReturn()
    {
        m_szHashPath = "DEFENDER.CATCHER.C_RETURN";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

        // 던지는 모션
        m_nMotionThrow = new int[7];
        m_nMotionThrow[0] = Animator.StringToHash(GetHashPath("HD_throw_1"));
        m_nMotionThrow[1] = Animator.StringToHash(GetHashPath("HD_throw_10"));
        m_nMotionThrow[2] = Animator.StringToHash(GetHashPath("HD_throw_11"));
        m_nMotionThrow[3] = Animator.StringToHash(GetHashPath("HD_throw_12"));
        m_nMotionThrow[4] = Animator.StringToHash(GetHashPath("HD_throw_15"));
        m_nMotionThrow[5] = Animator.StringToHash(GetHashPath("HD_throw_16"));
        m_nMotionThrow[6] = Animator.StringToHash(GetHashPath("HD_throw_17"));

        m_nMotionThrow_Return = new int[4];
        m_nMotionThrow_Return[0] = Animator.StringToHash(GetHashPath("HD_return_1"));
        m_nMotionThrow_Return[1] = Animator.StringToHash(GetHashPath("HD_return_15"));
        m_nMotionThrow_Return[2] = Animator.StringToHash(GetHashPath("HD_return_16"));
        m_nMotionThrow_Return[3] = Animator.StringToHash(GetHashPath("HD_return_17"));


        // 삼진잡기 - 액션
        m_nSO_ac = new int[3];
        m_nSO_ac[0] = Animator.StringToHash(GetHashPath("HD_STRIKEOUT_THROW_1_AC"));
        m_nSO_ac[1] = Animator.StringToHash(GetHashPath("HD_STRIKEOUT_THROW_2_AC"));
        m_nSO_ac[2] = Animator.StringToHash(GetHashPath("HD_STRIKEOUT_THROW_3_AC"));

        m_nSO_end = new int[3];
        m_nSO_end[0] = Animator.StringToHash(GetHashPath("HD_STRIKEOUT_THROW_1_END"));
        m_nSO_end[1] = Animator.StringToHash(GetHashPath("HD_STRIKEOUT_THROW_2_END"));
        m_nSO_end[2] = Animator.StringToHash(GetHashPath("HD_STRIKEOUT_THROW_3_END"));
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null || m_Player.aiDefense == null) return;

        GameObject hand = m_Player.playerThrowHand;
        // A left-handed player uses the glove object as the ball hand, both for catching and as
        // the throw origin.
        if (m_Player.isLeftHand) hand = m_Player.playerGlove;

        // 던지는 모션
        int type = System.Array.IndexOf(m_nMotionThrow, stateInfo.fullPathHash);
        // The four lookups are independent, and each returns -1 when the entered state is not in
        // its table.
        if (type != -1)
        {
            Player[] tdPlayer = Singleton<GameGlobal>.Inst.playerMgr.GetDefenderPlayerList();
            for (int i = 0; i < tdPlayer.Length; i++)
            {
                // Every defender, not just this catcher, gets nCommonType set to 2 when a throw
                // motion starts.
                tdPlayer[i].parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonType.ToString(), 2);
            }

            m_Player.aiDefense.ballMgr.CatchTheBall(hand);
        }

        type = System.Array.IndexOf(m_nMotionThrow_Return, stateInfo.fullPathHash);
        if (type != -1)
        {
            // Return motions spawn a ball at the hand with the fixed direction (0, 0, 1); no base
            // target is involved.
            m_Player.aiDefense.ballMgr.MakeThrowBall(hand.transform.position, new Vector3(0f, 0f, 1f), 20f, 1.74f, true);
        }

        // 삼진 잡기
        type = System.Array.IndexOf(m_nSO_ac, stateInfo.fullPathHash);
        if (type != -1)
        {
            m_Player.aiDefense.ballMgr.CatchTheBall(hand);
        }

        type = System.Array.IndexOf(m_nSO_end, stateInfo.fullPathHash);
        // Example: entering HD_STRIKEOUT_THROW_2_END gives type 1, so the ball is aimed at
        // GetBasePos(2) minus the player's foot position flattened to y = 0.
        if (type == 0)
        {
            m_Player.aiDefense.ballMgr.MakeThrowBall(hand.transform.position, Match.Utility.GetBasePos(1) - m_Player.GetFootStepPos_YZero(), 12f, 2.61f, true);
        }
        else if (type == 1)
        {
            m_Player.aiDefense.ballMgr.MakeThrowBall(hand.transform.position, Match.Utility.GetBasePos(2) - m_Player.GetFootStepPos_YZero(), 12f, 2.61f, true);
        }
        else if (type == 2)
        {
            m_Player.aiDefense.ballMgr.MakeThrowBall(hand.transform.position, Match.Utility.GetBasePos(3) - m_Player.GetFootStepPos_YZero(), 12f, 2.61f, true);
        }

        // Runs on every state entered here, whether or not any table matched.
        m_Player.aiDefense.ballMgr.SetDestroyTime(1.5f);
    }

    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        int type = System.Array.IndexOf(m_nSO_ac, stateInfo.fullPathHash);
        int type2 = System.Array.IndexOf(m_nSO_end, stateInfo.fullPathHash);

        // Root motion is copied only during strikeout action and end motions; other states here
        // leave position alone in this method.
        if (type != -1 || type2 != -1)
        {
            if (m_Player == null) animator.gameObject.transform.position = animator.rootPosition;
            else m_Player.SetPosition(animator.rootPosition);
        }
    }


}
