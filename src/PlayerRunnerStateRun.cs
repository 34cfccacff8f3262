/*
 * Handles the runner's run sub-machine: state hashes are cached in the constructor, and entering
 * RUN_FAST turns on the run effect and faces the target base. OnStateMove decides per state
 * whether the animator's root motion moves or turns the player. WALK and RUN_FAST get no root
 * position or rotation from this script.
 */
using UnityEngine;

public class PlayerRunnerStateRun : PlayerStateMachineBase
{
    private int RUN_CAST;
    private int RUN_FAST;
    private int RUN_SLOW;
    private int WALK;
    private int R_run_stop_ready;
    private int RUN_STOP;
    private int RUN_STOP_RETURN;

    public PlayerRunnerStateRun()
    {
        m_szHashPath = "ATTACKER.RUNNER.R_RUN";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

        RUN_CAST = AddHash("RUN_CAST", false);
        RUN_FAST = AddHash("RUN_FAST", true);
        RUN_SLOW = AddHash("RUN_SLOW", true);
        WALK     = AddHash("WALK", true);
        R_run_stop_ready = AddHash("R_run_stop_ready", false);
        RUN_STOP = AddHash("RUN_STOP", false);
        RUN_STOP_RETURN = AddHash("RUN_STOP_RETURN", false);

        AddHash("TAGUP_READY_1B2B", true);
        AddHash("TAGUP_CANCEL_1B2B", true);
        AddHash("TAGUP_READY_3B", true);
        AddHash("TAGUP_CANCEL_3B", true);
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null) { return; }
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null) { return; }

        ShadowUpdateChecker(stateInfo.fullPathHash);

        if (stateInfo.fullPathHash == RUN_FAST)
        {
            Match.Instance.gameMgr.playerMgr.runnerMgr.SetActiveRunEffect(m_Player.playerRole, true);

            m_Player.LookAt(Match.Utility.GetBasePos(m_Player.aiAttack.targetBase));

        }

    }

    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Without a bound player, the animator's own object takes the root position, so the model
        // still moves.
        if (m_Player == null)
        {
            animator.gameObject.transform.position = animator.rootPosition;
            return;
        }

        // The three stop states follow root position, so the deceleration in the clips places the
        // runner.
        if (stateInfo.fullPathHash == R_run_stop_ready || stateInfo.fullPathHash == RUN_STOP ||
            stateInfo.fullPathHash == RUN_STOP_RETURN)
        {
            m_Player.SetPosition(animator.rootPosition);
            return;
        }

        if (stateInfo.fullPathHash == RUN_SLOW)
        {
            m_Player.SetPosition(animator.rootPosition);
            return;
       
        }

        // The cast state takes only root rotation; its position is not copied.
        if (stateInfo.fullPathHash == RUN_CAST)
        {
            m_Player.playerObject.transform.rotation = animator.rootRotation;
            return;
        }
        if (stateInfo.fullPathHash == WALK)
        {
            return;
        }
        if (stateInfo.fullPathHash == RUN_FAST)
        {
            // This is checked on every move frame, so runStop is requested repeatedly for as long
            // as bChangeInning stays true during the fast run.
            if (m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bChangeInning.ToString()))
            {
                m_Player.aiAttack.SetActionStatus(AttackStatus.runStop);
            }

            return;

        }

    }
}
