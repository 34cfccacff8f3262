/*
 * Runs the batter's admission sub-state machine. The constructor registers fifteen motion hashes,
 * STRETCH_1 to STRETCH_15. Entering any state calls SetActiveRunEffect for the player's role with
 * false, once for each value of the last argument. Leaving the sub-state machine resets the attack
 * situation to 0.
 */
using Match;


public class PlayerBatterStateAdmission : PlayerStateMachineBase
{
	private int[] m_nMotionStretch;

	public PlayerBatterStateAdmission() :
		base()
	{
		this.m_szHashPath = "ATTACKER.SITUATION.B_ADMISSION";
		this.m_nStateMachineHash = UnityEngine.Animator.StringToHash(this.m_szHashPath);

		// Index i holds the hash for STRETCH_{i+1}, so element 0 is STRETCH_1 and element 14 is
		// STRETCH_15.
		this.m_nMotionStretch = new int[15];
		for ( int i = 0 ; i < this.m_nMotionStretch.Length ; ++i )
			this.m_nMotionStretch[i] = this.AddHash(string.Format("STRETCH_{0}", i+1), true);
	}

	public override void OnStateEnter(UnityEngine.Animator animator, UnityEngine.AnimatorStateInfo stateInfo, int layerIndex)
	{
		if ( null == this.m_Player )
			return;

		ShadowUpdateChecker(stateInfo.fullPathHash);

		Match.Instance.gameMgr.playerMgr.runnerMgr.SetActiveRunEffect(this.m_Player.playerRole, false, true);
		Match.Instance.gameMgr.playerMgr.runnerMgr.SetActiveRunEffect(this.m_Player.playerRole, false, false);
	}

	public override void OnStateMachineExit(UnityEngine.Animator animator, int stateMachinePathHash)
	{		
		if( null == this.m_Player )
			return;
		GameGlobal.Inst.playerMgr.SetAtkSituation(this.m_Player.playerRole , 0);
	}
}
