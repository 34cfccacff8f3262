/*
 * Plays the batter's BB_1 motion and then sends him walking toward first base. While BB_1 plays,
 * OnStateMove copies the animator's root position onto the player every frame. When BB_1 exits,
 * the bats are hidden and the AI attack component gets a move from the current position to base 1,
 * along with the walkTo1B status. Leaving the sub-state machine resets the attack situation to 0.
 */
using Match;


public class PlayerBatterStateBB : PlayerStateMachineBase
{
	private int BB_1;

	public PlayerBatterStateBB() :
		base()
	{
		this.m_szHashPath = "ATTACKER.SITUATION.B_BB";
		this.m_nStateMachineHash = UnityEngine.Animator.StringToHash(this.m_szHashPath);

		this.BB_1			= this.AddHash("BB_1", true);
	}

	public override void OnStateMachineExit(UnityEngine.Animator animator, int stateMachinePathHash)
	{		
		if( null == this.m_Player )
			return;
		GameGlobal.Inst.playerMgr.SetAtkSituation(this.m_Player.playerRole , 0);
	}

	public override void OnStateExit(UnityEngine.Animator animator, UnityEngine.AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (null == this.m_Player)
			return;

		if ( this.BB_1 == stateInfo.fullPathHash )
		{
			this.m_Player.parts.ActiveParts(PartsType.Atk, PlayerEquipParts.batL, false);
			this.m_Player.parts.ActiveParts(PartsType.Atk, PlayerEquipParts.batR, false);

			// The final root position is synced first, so moveSrc below starts where the animation
			// ended rather than at an older position.
			this.m_Player.SetPosition(animator.rootPosition, true);
			
			this.m_Player.aiAttack.moveSrc = this.m_Player.GetPosition();
			this.m_Player.aiAttack.moveDst = Utility.GetBasePos(1);
			this.m_Player.LookAt(this.m_Player.aiAttack.moveDst);
			this.m_Player.aiAttack.moveTime = 8.0f;
			// The walk speed is four times the runner speed from CalcRunnerSpeed(false), and the
			// move lasts 8.0.
			this.m_Player.aiAttack.moveSpeed = this.m_Player.aiAttack.CalcRunnerSpeed(false) * 4.0f;
			this.m_Player.aiAttack.SetActionStatus(AttackStatus.walkTo1B);
		}
	}

	public override void OnStateMove(UnityEngine.Animator animator, UnityEngine.AnimatorStateInfo stateInfo, int layerIndex)
	{
		if ( null == this.m_Player )
		{
			animator.gameObject.transform.position = animator.rootPosition;
		}
		else
		{
			if ( this.BB_1 == stateInfo.fullPathHash )
			{
				this.m_Player.SetPosition(animator.rootPosition, true);
			}
		}
	}
}
