/*
 * Binds the ATTACKER.BATTER.B_WAIT sub-state machine. It registers no motion hashes, and its entry
 * callback only checks for a player.
 */
using Match;


public class PlayerBatterStateWait : PlayerStateMachineBase
{
	public PlayerBatterStateWait() :
		base()
	{
		this.m_szHashPath = "ATTACKER.BATTER.B_WAIT";
		this.m_nStateMachineHash = UnityEngine.Animator.StringToHash(this.m_szHashPath);
	}

	public override void OnStateMachineEnter(UnityEngine.Animator animator, int stateMachinePathHash)
	{
		if ( null == this.m_Player )
			return;

	}
}
