/*
 * Binds the ATTACKER.BATTER.B_READY sub-state machine and registers its READY hash; no animator
 * callbacks are overridden.
 */
using Match;

public class PlayerBatterStateReady : PlayerStateMachineBase
{
	private int READY;

	public PlayerBatterStateReady() :
		base()
	{
		this.m_szHashPath = "ATTACKER.BATTER.B_READY";
		this.m_nStateMachineHash = UnityEngine.Animator.StringToHash(this.m_szHashPath);

		this.READY = this.AddHash("READY", true);
	}
}
