/*
 * Plays a defender's end-of-situation motions: a two-part field throw and three inning-end base
 * catches. Entering an "_AC" throw clip turns the thrower toward aiDefense.TargetPosition.
 * Entering an "_END" clip spawns a thrown ball from the throwing hand along the body's forward, so
 * the turn must land before release. Every state entry also sets the ball manager's destroy time.
 * OnStateMove applies root position for all clips, plus root rotation for the inning-end catches.
 * OnStateExit turns those catches toward the target.
 */
using UnityEngine;

public class PlayerDefenderStateSituationEndMove : PlayerStateMachineBase
{
    private int FB_THROW_1_AC;
    private int FB_THROW_1_END;
    private int FB_THROW_2_AC;
    private int FB_THROW_2_END;
    private int BASE_CATCH_INNING_END1;
    private int BASE_CATCH_INNING_END2;
    private int BASE_CATCH_INNING_END3;

    public PlayerDefenderStateSituationEndMove()
    {
        m_szHashPath = "DEFENDER.DEFENCER.SITUATION_END_MOVE";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

        // Hashes for the throw wind-up ("_AC") and release ("_END") clips of the two throw
        // variants.
        FB_THROW_1_AC = Animator.StringToHash(GetHashPath("FB_THROW.FB_THROW_1_AC"));
        FB_THROW_1_END = Animator.StringToHash(GetHashPath("FB_THROW.FB_THROW_1_END"));
        FB_THROW_2_AC = Animator.StringToHash(GetHashPath("FB_THROW.FB_THROW_2_AC"));
        FB_THROW_2_END = Animator.StringToHash(GetHashPath("FB_THROW.FB_THROW_2_END"));

        // Hashes for the three inning-end catch clips, which are checked in both OnStateMove and
        // OnStateExit.
        BASE_CATCH_INNING_END1 = Animator.StringToHash(GetHashPath("BASE_CATCH_INNING_END.BASE_CATCH_INNING_END1"));
        BASE_CATCH_INNING_END2 = Animator.StringToHash(GetHashPath("BASE_CATCH_INNING_END.BASE_CATCH_INNING_END2"));
        BASE_CATCH_INNING_END3 = Animator.StringToHash(GetHashPath("BASE_CATCH_INNING_END.BASE_CATCH_INNING_END3"));
    }

    public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {
        if (m_Player == null)
            return;

    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null || m_Player.aiDefense == null)
            return;

        // 캐치 엔드일때 타겟 포지션 바라보고 종료
        if (stateInfo.fullPathHash == BASE_CATCH_INNING_END1 || stateInfo.fullPathHash == BASE_CATCH_INNING_END2 || stateInfo.fullPathHash == BASE_CATCH_INNING_END3)
        {
            // The direction is taken from the footstep position with y zeroed, so the turn stays
            // horizontal.
            m_Player.aiDefense.Rotator.SetRotate(m_Player.aiDefense.TargetPosition - m_Player.GetFootStepPos_YZero(), 2, -1);
        }
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null || m_Player.aiDefense == null)
            return;

        // 던지기 모션 첫 진입일때
        if (stateInfo.fullPathHash == FB_THROW_1_AC)
        {
            // Both throw variants start the same throw rotation over 1, passing the handedness
            // flag.
            m_Player.aiDefense.Rotator.SetRotateThrow(m_Player.aiDefense.TargetPosition - m_Player.GetFootStepPos_YZero(), 1, m_Player.isLeftHand);
        }
        else if (stateInfo.fullPathHash == FB_THROW_2_AC)
        {
            m_Player.aiDefense.Rotator.SetRotateThrow(m_Player.aiDefense.TargetPosition - m_Player.GetFootStepPos_YZero(), 1, m_Player.isLeftHand);
        }

        // 던지기 모션 릴리즈 일때
        if (stateInfo.fullPathHash == FB_THROW_1_END)
        {
            // The ball starts at the throwing hand and travels along the body's current forward,
            // so facing at this moment sets the throw's direction.
            m_Player.aiDefense.ballMgr.MakeThrowBall(m_Player.playerThrowHand.transform.position, 
                    m_Player.playerObject.transform.forward, 14f, 2.465f, false);
        }
        else if (stateInfo.fullPathHash == FB_THROW_2_END)
        {
            // Variant 2 calls BodyRotation_TargetPos before reading forward for the throw.
            m_Player.aiDefense.BodyRotation_TargetPos();
            m_Player.aiDefense.ballMgr.MakeThrowBall(m_Player.playerThrowHand.transform.position, 
                    m_Player.playerObject.transform.forward, 14f, 2.465f, false);
        }
        // Runs on every state entry here, not only on throw release.
        m_Player.aiDefense.ballMgr.SetDestroyTime(1.5f);
    }

    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null)
            animator.gameObject.transform.position = animator.rootPosition;
        else
        {
            Match.Utility.Move_PlayerPos_Check_Outside(animator.rootPosition, m_Player);

            // 캐치 엔드일때 타겟 포지션 바라볼 수 있게용
            if (stateInfo.fullPathHash == BASE_CATCH_INNING_END1 || stateInfo.fullPathHash == BASE_CATCH_INNING_END2 || stateInfo.fullPathHash == BASE_CATCH_INNING_END3)
            {
                // Root rotation is copied only for the inning-end catches, and root position for
                // every clip.
                m_Player.playerObject.transform.rotation = animator.rootRotation;
            }
        }
    }
}
