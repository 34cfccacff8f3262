/*
 * Handles the catch-end state machine. Entering a state puts the ball in the throwing hand and
 * makes the camera follow the player; then, except in STEP_CATCH_END, the player turns toward the
 * throw target or the origin. OnCatchMotion is set to false on entering THROW_READY or on leaving
 * STEP_CATCH_END. Root motion goes through an outside-check helper, and leaving the machine pulls
 * an off-floor player back inside.
 */
using UnityEngine;

public class PlayerDefenderStateCatchEnd : PlayerStateMachineBase
{
    int ThrowReady;
    int StepCatchEnd;

    public PlayerDefenderStateCatchEnd()
    {
        m_szHashPath = "DEFENDER.DEFENCER.CATCH_END";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

        ThrowReady = Animator.StringToHash(GetHashPath("THROW_READY"));
        StepCatchEnd = Animator.StringToHash(GetHashPath("STEP_CATCH_END"));
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null || m_Player.playerObject == null || m_Player.aiDefense == null) return;

        m_Player.aiDefense.ballMgr.CatchTheBall(m_Player.playerThrowHand);

        Match.Instance.gameMgr.gameCamera.SetTarget(m_Player.playerObject);
        
        if(stateInfo.fullPathHash != StepCatchEnd)
        {
            // When a throw is planned, the player faces ThrowTargetPos over 0.5. Otherwise,
            // non-catchers that are not throwing face the origin over 0.3, and catchers keep their
            // facing.
            if (m_Player.aiDefense.ThrowAction == DEFENSE_ACTION.eDR_THROW_BALL)
            {
                if(stateInfo.fullPathHash != StepCatchEnd)
                    m_Player.aiDefense.Rotator.SetRotate(m_Player.aiDefense.ThrowTargetPos - m_Player.GetPosition(), 0.5f, -1);
            }
            else if (m_Player.playerRole != E_PLAYER_POSITION.ePP_C && m_Player.aiDefense.CurAction != DEFENSE_ACTION.eDR_THROW_BALL)
            {
                m_Player.aiDefense.Rotator.SetRotate(Vector3.zero - m_Player.GetPosition(), 0.3f, -1);
            }
        }

        // THROW_READY ends the catch-motion flag when it is entered; STEP_CATCH_END ends it when
        // it is exited, in OnStateExit.
        if (stateInfo.fullPathHash == ThrowReady)
            m_Player.aiDefense.AddValueDelegate(DefenseValueType.OnCatchMotion, false);
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(m_Player != null && stateInfo.fullPathHash == StepCatchEnd)
        {
            m_Player.aiDefense.AddValueDelegate(DefenseValueType.OnCatchMotion, false);
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null) return;
        
        base.OnStateUpdate(animator, stateInfo, layerIndex);
    }

    /// <summary>
    /// When the player ends up off the floor, it is pulled back along the line to the origin to a
    /// point 0.5 inside the floor's edge. For example, a flat point 10 units away moves to 9.5
    /// units away. Nothing happens when m_Player is null.
    /// </summary>
    public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {
        if (m_Player == null) return;
        Vector3 falsePos;
        if(Match.Utility.IsFloor_NotCheckFromSky(m_Player.GetPosition(), out falsePos) == false)
        {
            // The distance is measured flat: y is zeroed first, so an out point of (6, 2, 8)
            // becomes (6, 0, 8), which is 10 away, and moves to (5.7, 0, 7.6).
            falsePos.y = 0.0f;
            Vector3 pos = (Vector3.Distance(Vector3.zero, falsePos) - 0.5f) * Vector3.Normalize(falsePos);
            m_Player.SetPosition(pos);
        }
    }

    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Root motion goes through Move_PlayerPos_Check_Outside rather than straight to
        // SetPosition.
        if (m_Player == null) animator.gameObject.transform.position = animator.rootPosition;
        else Match.Utility.Move_PlayerPos_Check_Outside(animator.rootPosition, m_Player);
    }
}
