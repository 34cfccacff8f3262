/*
 * Registers the HBP_1 motion hash without keeping it. When the sub-state machine is left, the
 * player's attack situation is reset to 0; a null player is ignored.
 */
using Match;


public class PlayerBatterStateHBP : PlayerStateMachineBase
{
	public PlayerBatterStateHBP() :
		base()
	{
		this.m_szHashPath = "ATTACKER.SITUATION.B_HBP";
		this.m_nStateMachineHash = UnityEngine.Animator.StringToHash(this.m_szHashPath);

		this.AddHash("HBP_1", true);
	}

	public override void OnStateMachineExit(UnityEngine.Animator animator, int stateMachinePathHash)
	{		
		if( null == this.m_Player )
			return;
		GameGlobal.Inst.playerMgr.SetAtkSituation(this.m_Player.playerRole , 0);
	}
}
