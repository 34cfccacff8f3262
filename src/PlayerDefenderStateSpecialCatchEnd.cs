/*
 * Ends a special catch. On entering an end clip, the ball is attached to the throwing hand or the
 * glove, the camera follows the catcher and the catch-motion flag is lowered. For clips other than
 * back-step and line drives, the body turns toward the world origin. On the third out with a hit
 * type at or below HardOutfieldFly, a move to the dugout is reserved. OnStateMove applies root
 * position and rotation, and leaving the sub-machine pulls a player standing off the floor back
 * inside.
 */
using UnityEngine;

public class PlayerDefenderStateSpecialCatchEnd: PlayerStateMachineBase
{
    /// <summary>
    /// Each field holds the hash of one "_END" clip, built from the path prefix that GetHashPath
    /// adds.
    /// </summary>
    private int BackStep;
    private int LineDrive1;
    private int LineDrive2;
    private int LineDrive3;
    private int LineDrive4;
    private int LineDrive5;
    private int LineDrive6;
    private int DoubleStep1;
    private int DoubleStep5;
    private int Sliding1;

    public PlayerDefenderStateSpecialCatchEnd()
    {
        m_szHashPath         = "DEFENDER.DEFENCER.SPECIAL_CATCH_END";
        m_nStateMachineHash  = Animator.StringToHash(m_szHashPath);

        BackStep = Animator.StringToHash(GetHashPath("CATCH_BACKSTEP1_END"));
        LineDrive1 = Animator.StringToHash(GetHashPath("CATCH_LINEDRIVE1_END"));
        LineDrive2 = Animator.StringToHash(GetHashPath("CATCH_LINEDRIVE2_END"));
        LineDrive3 = Animator.StringToHash(GetHashPath("CATCH_LINEDRIVE3_END"));
        LineDrive4 = Animator.StringToHash(GetHashPath("CATCH_LINEDRIVE4_END"));
        LineDrive5 = Animator.StringToHash(GetHashPath("CATCH_LINEDRIVE5_END"));
        LineDrive6 = Animator.StringToHash(GetHashPath("CATCH_LINEDRIVE6_END"));
        DoubleStep1 = Animator.StringToHash(GetHashPath("CATCH_DOUBLESTEP1_END"));
        DoubleStep5 = Animator.StringToHash(GetHashPath("CATCH_DOUBLESTEP5_END"));
        Sliding1 = Animator.StringToHash(GetHashPath("CATCH_SLIDING1_END"));
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player != null && m_Player.playerObject != null && m_Player.aiDefense != null)
        {
            // LineDrive4, DoubleStep1, DoubleStep5 and Sliding1 end with the ball in the throwing
            // hand, and every other end clip puts it in the glove.
            if (stateInfo.fullPathHash == LineDrive4
                || stateInfo.fullPathHash == DoubleStep1
                || stateInfo.fullPathHash == DoubleStep5
                || stateInfo.fullPathHash == Sliding1)
            {
                m_Player.aiDefense.ballMgr.CatchTheBall(m_Player.playerThrowHand);
            }
            else
            {
                m_Player.aiDefense.ballMgr.CatchTheBall(m_Player.playerGlove);
            }
            // The camera target is read through Match.Instance here, while the out check below
            // goes through Singleton<GameGlobal>.
            Match.Instance.gameMgr.gameCamera.SetTarget(m_Player.playerObject);

            m_Player.aiDefense.AddValueDelegate(DefenseValueType.OnCatchMotion, false);

            // Back-step and line-drive end clips keep their facing; every other clip turns from
            // its current forward toward the origin over 0.3.
            if(stateInfo.fullPathHash == BackStep
                || stateInfo.fullPathHash == LineDrive1
                || stateInfo.fullPathHash == LineDrive2
                || stateInfo.fullPathHash == LineDrive3
                || stateInfo.fullPathHash == LineDrive4
                || stateInfo.fullPathHash == LineDrive5
                || stateInfo.fullPathHash == LineDrive6)
            {
               
            }
            else
                m_Player.aiDefense.Rotator.SetRotate(Quaternion.LookRotation(m_Player.playerObject.transform.forward), 
                    Quaternion.LookRotation(Vector3.zero - m_Player.GetPosition()), 0.3f, -1);

            // Uses the enum's ordering: any catch type ordered at or before HardOutfieldFly
            // qualifies. With outCount at 3 or more, eDR_GO_DUGOUT is reserved after a random
            // delay.
            if (Singleton<GameGlobal>.Inst.gameMgr.defenseAIMgr.HitBallCatchType <= HITBALL_CATCH_TYPE.HardOutfieldFly
                && Singleton<GameGlobal>.Inst.gameMgr.gameInfo.outCount >= 3)
            {
                m_Player.aiDefense.ReserveAction_AfterRandomTime(DEFENSE_ACTION.eDR_GO_DUGOUT, true);
            }
        }
    }

    public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {
        Vector3 pos;
        // 경기장 안으로 옮김.
        if (m_Player != null && !Match.Utility.IsFloor_NotCheckFromSky(m_Player.GetPosition(), out pos))
        {
            pos.y = 0;
            Vector3 setPos = (Vector3.Distance(Vector3.zero, pos) - 0.5f) * Vector3.Normalize(pos);
            m_Player.SetPosition(setPos);
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null)
            return;

        base.OnStateUpdate(animator, stateInfo, layerIndex);
    }

    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // With no player or no defense AI, root position is written straight to the animator's
        // transform.
        if (m_Player == null || m_Player.aiDefense == null)
        {
            animator.gameObject.transform.position = animator.rootPosition;
        }
        else
        {
            Match.Utility.Move_PlayerPos_Check_Outside(animator.rootPosition, m_Player);
            // Unlike the other special states, every end clip here also takes root rotation.
            m_Player.playerObject.transform.rotation = animator.rootRotation;
        }
    }
}
