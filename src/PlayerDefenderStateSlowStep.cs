/*
 * Slow-step state machine for a fielder. Entering STEP_BACK or CATCH_STAND_WAIT turns the player
 * over 0.2 to face the origin from its flattened foot position, unless the current action is the
 * slow move near base. Root motion goes through the outside-check helper except while catching or
 * muffing a fly ball. The two back-step hand variants also take the animator's root rotation.
 */
using UnityEngine;

public class PlayerDefenderStateSlowStep : PlayerStateMachineBase
{
    int StepFront;
    int StepForeHand;
    int StepBackHand;
    int StepBack;
    int StepBack_BackHand;
    int StepBack_ForeHand;
    int CatchStandWait;

    public PlayerDefenderStateSlowStep()
    {
        m_szHashPath = "DEFENDER.DEFENCER.SLOW_STEP";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

        StepFront = Animator.StringToHash(GetHashPath("STEP_FRONT"));
        StepForeHand = Animator.StringToHash(GetHashPath("STEP_FOREHAND"));
        StepBackHand = Animator.StringToHash(GetHashPath("STEP_BACKHAND"));
        StepBack = Animator.StringToHash(GetHashPath("STEP_BACK"));
        StepBack_BackHand = Animator.StringToHash(GetHashPath("STEP_BACK_BACKHAND"));
        StepBack_ForeHand = Animator.StringToHash(GetHashPath("STEP_BACK_FOREHAND"));
        CatchStandWait = Animator.StringToHash(GetHashPath("CATCH_STAND_WAIT"));
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null || m_Player.playerObject == null || m_Player.aiDefense == null) return;

        // During a slow move near base, no state entered here sets a rotation, so the player keeps
        // its current facing.
        if (m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE)
        {
            return;
        }

        if (stateInfo.fullPathHash == StepBack)
        {
            m_Player.aiDefense.Rotator.SetRotate(Vector3.zero - m_Player.GetFootStepPos_YZero(), 0.2f, -1);
        }
        if (stateInfo.fullPathHash == CatchStandWait)
        {
            m_Player.aiDefense.Rotator.SetRotate(Vector3.zero - m_Player.GetFootStepPos_YZero(), 0.2f, -1);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateUpdate(animator, stateInfo, layerIndex);
    }

    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null || m_Player.playerObject == null || m_Player.aiDefense == null) return;
        // During fly-ball catch or muff actions, position is not driven by root motion here.
        if (m_Player.aiDefense.CurAction != DEFENSE_ACTION.eDR_CATCH_FLY_BALL && m_Player.aiDefense.CurAction != DEFENSE_ACTION.eDR_MUF_FLY_BALL)
        {
            if (m_Player == null) animator.gameObject.transform.position = animator.rootPosition;
            else Match.Utility.Move_PlayerPos_Check_Outside(animator.rootPosition, m_Player);
        }

        // Rotation is copied for these two states even when the position update above was skipped.
        if (stateInfo.fullPathHash == StepBack_BackHand || stateInfo.fullPathHash == StepBack_ForeHand)
        {
            m_Player.playerObject.transform.rotation = animator.rootRotation;
        }
    }

}
