/*
 * Watches the runner's lead motions. The LEAD_ADD and LEAD_BACK hashes are built directly with
 * GetHashPath and StringToHash rather than AddHash. When either state exits, the player's
 * footsteps are repositioned. Without a player, OnStateMove applies root motion to the animator's
 * own transform.
 */
using System;
using Match;


public class PlayerRunnerStateLead : PlayerStateMachineBase
{
	private int[] mLead;

	public PlayerRunnerStateLead() :
		base()
	{
		this.m_szHashPath = "ATTACKER.RUNNER.R_LEAD";
		this.m_nStateMachineHash = UnityEngine.Animator.StringToHash(this.m_szHashPath);

		this.mLead = new int[2];

		this.mLead[0] = UnityEngine.Animator.StringToHash(GetHashPath("LEAD_ADD"));
		this.mLead[1] = UnityEngine.Animator.StringToHash(GetHashPath("LEAD_BACK"));
	}

	public override void OnStateExit(UnityEngine.Animator animator, UnityEngine.AnimatorStateInfo stateInfo, int layerIndex)
	{
		if ( null == this.m_Player )
			return;

		if ( -1 != System.Array.IndexOf(this.mLead, stateInfo.fullPathHash) )
		{
			this.m_Player.RepositionFootStep(false);
			return;
		}
	}

	public override void OnStateMove(UnityEngine.Animator animator, UnityEngine.AnimatorStateInfo stateInfo, int layerIndex)
	{
        if (null == this.m_Player)
        {
            animator.gameObject.transform.position = animator.rootPosition;
        }
	}
}
