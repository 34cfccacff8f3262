/*
 * On entering the runner wait sub-machine, turns the player to face a base chosen from its current
 * run state.
 */
using UnityEngine;


public class PlayerRunnerStateWait : PlayerStateMachineBase
{
    int mWait;
    int mStealReady;

    public PlayerRunnerStateWait()
    {
        m_szHashPath = "ATTACKER.RUNNER.R_WAIT";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

        mWait       = Animator.StringToHash(GetHashPath("WAIT"));
        mStealReady = Animator.StringToHash(GetHashPath("READY"));
    }

    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
        if (m_Player == null) { return; }

        // Only entry into this machine's own path, R_WAIT, triggers the turn; any other path hash
        // passed in is ignored.
        if (m_nStateMachineHash == stateMachinePathHash)
        {
			// Running toward a base and returning to the base before it share a facing; for
			// example, RunTo2B and Return1B both look at home. Run states not listed leave the
			// facing unchanged.
			switch (m_Player.runState) 
			{
	        case E_RUN_STATE.RunTo2B:
				case E_RUN_STATE.Return1B:
				m_Player.LookAt(Match.Utility.GetBasePos(Match.BaseType.Base_H));
				break;
			case E_RUN_STATE.RunTo3B:
				case E_RUN_STATE.Return2B:
				m_Player.LookAt(Match.Utility.GetBasePos(Match.BaseType.Base_1));
				break;
			case E_RUN_STATE.RunToH:
				case E_RUN_STATE.Return3B:
				m_Player.LookAt(Match.Utility.GetBasePos(Match.BaseType.Base_2));
				break;

			case E_RUN_STATE.OnBase1B:
				m_Player.LookAt(Match.Utility.GetBasePos(Match.BaseType.Base_3));
				break;
			case E_RUN_STATE.OnBase2B:
				m_Player.LookAt(Match.Utility.GetBasePos(Match.BaseType.Base_H));
				break;
			case E_RUN_STATE.OnBase3B:
				m_Player.LookAt(Match.Utility.GetBasePos(Match.BaseType.Base_1));
				break;
	        }
        }

    }
}
