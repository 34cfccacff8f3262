/*
 * Handles the run-catch-throw state machine. The constructor hashes name_AC and name_DE for each
 * E_DEF_RUN_CATCH_THROW_TYPE member. Entering a _DE state, and leaving either an _AC or a _DE
 * state, sets OnCatchMotion, sets HitCatchDelayTime relative to the manager's CurTime, and calls
 * CatchBall(true) if the catch is not done. OnStateUpdate does the same once CurTime reaches
 * CatchTargetTime. All of this is skipped in simulation time base mode, while root motion is
 * applied to the player in every state.
 */
using UnityEngine;

public class PlayerDefenderStateRunCatchThrow : PlayerStateMachineBase
{
    int[] CatchActionMotion;
    int[] CatchDelayMotion;
    E_DEF_RUN_CATCH_THROW_TYPE[] MotionEnum;

    public PlayerDefenderStateRunCatchThrow()
    {
        m_szHashPath = "DEFENDER.DEFENCER.RUN_CATCH_THROW";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

        string[] enumName = System.Enum.GetNames(typeof(E_DEF_RUN_CATCH_THROW_TYPE));
        MotionEnum = (E_DEF_RUN_CATCH_THROW_TYPE[])System.Enum.GetValues(typeof(E_DEF_RUN_CATCH_THROW_TYPE));

        CatchActionMotion = new int[enumName.Length];
        CatchDelayMotion = new int[enumName.Length];

        for (int i = 0; i < enumName.Length; i++)
        {
            string path = GetHashPath(enumName[i]);
            // The suffixes are appended after GetHashPath, so each full path ends in _AC or _DE.
            CatchActionMotion[i] = Animator.StringToHash(path + "_AC");
            CatchDelayMotion[i] = Animator.StringToHash(path + "_DE");
        }
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null || m_Player.aiDefense == null || m_Player.aiDefense.m_Manager == null) return;

        int type = System.Array.IndexOf(CatchDelayMotion, stateInfo.fullPathHash);
        if (type != -1)
        {
            if (m_Player.aiDefense.m_Manager.SIMULATION_TIME_BASE == false)
            {
                m_Player.aiDefense.AddValueDelegate(DefenseValueType.OnCatchMotion, true);
                // Delay window on entering: for example, CurTime 3.0 gives HitCatchDelayTime 3.7,
                // and an error-ball action resets it to 3.0 with no delay.
                m_Player.aiDefense.HitCatchDelayTime = m_Player.aiDefense.m_Manager.CurTime + 0.7f;

                if (m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_MOVE_CATCH_THROW_ERROR_BALL)
                {
                    m_Player.aiDefense.HitCatchDelayTime = m_Player.aiDefense.m_Manager.CurTime;
                }

                if (m_Player.aiDefense.m_Manager.BallCatchDone == false)
                {
                    m_Player.aiDefense.m_Manager.CatchBall(true);
                }
            }
        }
        
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player != null && m_Player.aiDefense != null)
        {
            int type = System.Array.IndexOf(CatchDelayMotion, stateInfo.fullPathHash);
            if (type != -1)
            {

                if (m_Player.aiDefense.m_Manager.SIMULATION_TIME_BASE == false)
                {
                    // Leaving a delay state before the catch is done forces it now with no delay.
                    if (m_Player.aiDefense.m_Manager.BallCatchDone == false)
                    {
                        m_Player.aiDefense.AddValueDelegate(DefenseValueType.OnCatchMotion, true);
	                    m_Player.aiDefense.HitCatchDelayTime = m_Player.aiDefense.m_Manager.CurTime; 
                        m_Player.aiDefense.m_Manager.CatchBall(true);
                    }

                    // OnCatchMotion ends with false on leaving a delay state, whether or not the
                    // catch was forced just above.
                    m_Player.aiDefense.AddValueDelegate(DefenseValueType.OnCatchMotion, false);
                }
            }

            // Leaving an action state opens a shorter window: CurTime 3.0 gives 3.1, or 3.0 for an
            // error-ball action.
            type = System.Array.IndexOf(CatchActionMotion, stateInfo.fullPathHash);
            if (type != -1)
            {
                if (m_Player.aiDefense.m_Manager.SIMULATION_TIME_BASE == false)
                {
                    m_Player.aiDefense.AddValueDelegate(DefenseValueType.OnCatchMotion, true);
                    m_Player.aiDefense.HitCatchDelayTime = m_Player.aiDefense.m_Manager.CurTime + 0.1f;

                    if (m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_MOVE_CATCH_THROW_ERROR_BALL)
                    {
                        m_Player.aiDefense.HitCatchDelayTime = m_Player.aiDefense.m_Manager.CurTime;
                    }

                    if (m_Player.aiDefense.m_Manager.BallCatchDone == false)
                    {
                        m_Player.aiDefense.m_Manager.CatchBall(true);
                    }
                }
            }
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null || m_Player.aiDefense == null || m_Player.aiDefense.m_Manager == null) return;

        base.OnStateUpdate(animator, stateInfo, layerIndex);

        // Fallback when the target time passes without a catch; the base update has already run
        // above.
        if (m_Player.aiDefense.m_Manager.BallCatchDone == false 
            && m_Player.aiDefense.m_Manager.CurTime >= m_Player.aiDefense.m_Manager.CatchTargetTime)
        {
            if (m_Player.aiDefense.m_Manager.SIMULATION_TIME_BASE == false)
            {
                m_Player.aiDefense.AddValueDelegate(DefenseValueType.OnCatchMotion, true);
                m_Player.aiDefense.HitCatchDelayTime = m_Player.aiDefense.m_Manager.CurTime;
                m_Player.aiDefense.m_Manager.CatchBall(true);
            }
        }
    }
    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null) animator.gameObject.transform.position = animator.rootPosition;
        else
        {
            // Root motion is applied with no floor or outside check in this state machine.
            m_Player.SetPosition(animator.rootPosition);
        }
    }

}
