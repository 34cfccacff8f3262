/*
 * Registers the WORKOFF_1 motion hash. When a player-bound animator leaves the sub-state machine,
 * that player's attack situation is reset to 0.
 */
using Match;


public class PlayerBatterStateWorkOff : PlayerStateMachineBase
{
	public PlayerBatterStateWorkOff() :
		base()
	{
		this.m_szHashPath = "ATTACKER.SITUATION.B_WORKOFF";
		this.m_nStateMachineHash = UnityEngine.Animator.StringToHash(this.m_szHashPath);
		
		this.AddHash("WORKOFF_1", true);
	}
	
	public override void OnStateMachineExit(UnityEngine.Animator animator, int stateMachinePathHash)
	{		
		if( null == this.m_Player )
			return;

		GameGlobal.Inst.playerMgr.SetAtkSituation(this.m_Player.playerRole , 0);
	}
}
