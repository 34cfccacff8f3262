/*
 * Handles a fielder's base-catch state machine. The constructor builds three parallel hash tables
 * from every E_DEF_BASE_CATCH_TYPE_NEW name (the plain name, name_DE and name_END), plus the
 * throw-cancel and normal-end states. Entering and leaving the machine toggles the OnCatchMotion
 * value on the defense AI. Entering a _DE state triggers the manager's catch or its base-catch
 * scenario, throw-cancel states put the ball in the throwing hand, and _END states turn the player
 * toward a fixed point. Outside simulation time base mode, OnStateUpdate also forces the catch
 * once CurTime reaches CatchTargetTime.
 */
using System;
using UnityEngine;


public class PlayerDefenderStateCatchBase : PlayerStateMachineBase
{
    int[] CatchMotion;
    int[] CatchDelayMotion;
    int[] CatchEndMotion;

    int throwCancel1;
    int throwCancel2;
    int throwCancel3;
    int endNormal;
    /// <summary>
    /// Enum values come back in the same order as the names, so index i in the hash tables maps
    /// back to MotionName[i].
    /// </summary>
    E_DEF_BASE_CATCH_TYPE_NEW[] MotionName;

    public PlayerDefenderStateCatchBase()
    {
        m_szHashPath = "DEFENDER.DEFENCER.BASE_CATCH";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

        string[] enumName = System.Enum.GetNames(typeof(E_DEF_BASE_CATCH_TYPE_NEW));
        MotionName = (E_DEF_BASE_CATCH_TYPE_NEW[])System.Enum.GetValues(typeof(E_DEF_BASE_CATCH_TYPE_NEW));

        CatchMotion = new int[enumName.Length];
        CatchDelayMotion = new int[enumName.Length];
        CatchEndMotion = new int[enumName.Length];

        for (int i = 0; i < enumName.Length; i++)
        {
            CatchMotion[i] = Animator.StringToHash(GetHashPath(enumName[i]));
            // Index i in all three tables refers to the same enum member.
            CatchDelayMotion[i] = Animator.StringToHash(GetHashPath(enumName[i] + "_DE"));
            CatchEndMotion[i] = Animator.StringToHash(GetHashPath(enumName[i] + "_END"));
        }

        throwCancel1 = Animator.StringToHash(GetHashPath("D_throw_cancel1"));
        throwCancel2 = Animator.StringToHash(GetHashPath("D_throw_cancel2"));
        throwCancel3 = Animator.StringToHash(GetHashPath("D_throw_cancel3"));
        endNormal = Animator.StringToHash(GetHashPath("CATCH_END_NORMAL"));
    }

    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
        // Paired with OnStateMachineExit, which sets the same value back to false.
        if (m_Player != null && m_Player.aiDefense != null)
            m_Player.aiDefense.AddValueDelegate(DefenseValueType.OnCatchMotion, true);
    }

    public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {
        if (m_Player != null && m_Player.aiDefense != null)
            m_Player.aiDefense.AddValueDelegate(DefenseValueType.OnCatchMotion, false);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null || m_Player.aiDefense == null || m_Player.aiDefense.m_Manager == null) return;

        if (m_Player.aiDefense.m_Manager.SIMULATION_TIME_BASE == false)
        {
            // Fallback: if the catch has not happened by the target time, it is forced with
            // CatchBall(false, false).
            if (m_Player.aiDefense.m_Manager.BallCatchDone == false && m_Player.aiDefense.m_Manager.CurTime >= m_Player.aiDefense.m_Manager.CatchTargetTime)
            {
                m_Player.aiDefense.m_Manager.CatchBall(false, false);
            }
        }

        base.OnStateUpdate(animator, stateInfo, layerIndex);
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null || m_Player.aiDefense == null || m_Player.aiDefense.m_Manager == null) return;

        // StepCatch is cleared on every state entered in this machine.
        m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.StepCatch.ToString(), 0);

        // 수비 Catch모션 - 진행형
        int type = System.Array.IndexOf(CatchDelayMotion, stateInfo.fullPathHash);
        if (type != -1)
        {
            // Only the first enum member's delay motion flips the player to face the opposite way.
            if (type == 0)
            {
                m_Player.playerObject.transform.rotation = Quaternion.LookRotation(-m_Player.playerObject.transform.forward);
            }

            if (m_Player.aiDefense.m_Manager.SIMULATION_TIME_BASE == false)
            {
                // If the catch has not happened yet, entering a delay state triggers it; if it
                // has, the base-catch scenario runs instead. In both cases TryNextAction follows.
                if (m_Player.aiDefense.m_Manager.BallCatchDone == false)
                    m_Player.aiDefense.m_Manager.CatchBall(true);
                else
    	            m_Player.aiDefense.m_Manager.OnBaseCatchTrySenario();
                m_Player.aiDefense.TryNextAction();
            }
        }

        // Any of the three throw-cancel states puts the ball back in the throwing hand and points
        // the game camera at this player.
        if (stateInfo.fullPathHash == throwCancel1 || stateInfo.fullPathHash == throwCancel2 || stateInfo.fullPathHash == throwCancel3)
        {
            m_Player.aiDefense.ballMgr.CatchTheBall(m_Player.playerThrowHand);

            Match.Instance.gameMgr.gameCamera.SetTarget(m_Player.playerObject);
        }

        type = System.Array.IndexOf(CatchEndMotion, stateInfo.fullPathHash);
        if (type != -1)
        {            
            // 잡고 나서는 우리(타자)쪽을 보야한다
            m_Player.aiDefense.Rotator.SetRotate(new Vector3(0f, 0.23f, 18.5f) - m_Player.GetFootStepPos_YZero(), 0.5f, -1);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null) return;
    }

    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        int type = System.Array.IndexOf(CatchMotion, stateInfo.fullPathHash);
        int type2 = System.Array.IndexOf(CatchDelayMotion, stateInfo.fullPathHash);
        int type3 = System.Array.IndexOf(CatchEndMotion, stateInfo.fullPathHash);

        // Root motion is applied during delay, end, throw-cancel and normal-end states; plain
        // catch motions are excluded, except BASECATCH_13, which is handled below.
        if (type2 != -1 || type3 != -1 || stateInfo.fullPathHash == throwCancel1 || stateInfo.fullPathHash == throwCancel2 || stateInfo.fullPathHash == throwCancel3 || stateInfo.fullPathHash == endNormal)
        {
            if (m_Player == null) animator.gameObject.transform.position = animator.rootPosition;
            else m_Player.SetPosition(animator.rootPosition);
        }

        if(type != -1)
        {
            // BASECATCH_13 is the only plain catch motion that moves the player by root motion.
            if(MotionName[type] == E_DEF_BASE_CATCH_TYPE_NEW.BASECATCH_13)
            {
	            if (m_Player == null) animator.gameObject.transform.position = animator.rootPosition;
	            else m_Player.SetPosition(animator.rootPosition);
            }
        }
    }
}
