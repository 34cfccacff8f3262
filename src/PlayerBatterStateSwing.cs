/*
 * Tracks the batter's swing motions by full-path hash and reacts when each one starts, moves and
 * ends. The constructor registers five hit swings, two swing-outs, nine swings in mHutSwing and
 * two home-run-derby swings. OnStateEnter switches head-look on or off by motion group.
 * OnStateMove follows root motion only for the two homerun swings. OnStateExit always turns
 * head-look off, then turns the batter into a runner, hides the bats, or clears the batting flags,
 * depending on which group the exiting hash belongs to.
 */
using System;
using Match;


public class PlayerBatterStateSwing : PlayerStateMachineBase
{
	private int m_nMotionHitSwing;
	private int m_nMotionHitPowerSwing;
	private int m_nMotionHitFoulSwing;
	private int m_nMotionHitHomerunSwing;
	private int m_nMotionHitHomerunSwing2;
	private int[] m_nMotionHRDerbySwing;
	/// <summary>
	/// Matched as a group with Array.IndexOf. Entries 3 and 4 come from the HRDERBY_SWING path and
	/// pass false to AddHash, yet they are handled with this group, not with m_nMotionHRDerbySwing.
	/// </summary>
	private int[] mHutSwing;
	/// <summary>
	/// OnStateEnter checks these hashes, but OnStateExit does not, so ending a swing-out leaves the
	/// batting flags as they are.
	/// </summary>
	private int[] mHutSwingOut;

	public PlayerBatterStateSwing() :
		base()
	{
		this.m_szHashPath = "ATTACKER.BATTER.B_SWING";
		this.m_nStateMachineHash = UnityEngine.Animator.StringToHash(this.m_szHashPath);

		this.m_nMotionHitSwing			= this.AddHash("HIT_SWING.NORMAL_SWING", true);
		this.m_nMotionHitPowerSwing		= this.AddHash("HIT_SWING.POWER_SWING", true);
		this.m_nMotionHitFoulSwing		= this.AddHash("HIT_SWING.FOUL_SWING", true);
		this.m_nMotionHitHomerunSwing	= this.AddHash("HIT_SWING.HOMERUN_SWING", true);
		this.m_nMotionHitHomerunSwing2	= this.AddHash("HIT_SWING.HOMERUN_SWING_2", true);
		this.mHutSwingOut = new int[2];
		this.mHutSwingOut[0]			= this.AddHash("HUT_SWING.SWING_OUT_1", true);
		this.mHutSwingOut[1]			= this.AddHash("HUT_SWING.SWING_OUT_2", true);
		this.mHutSwing = new int[9];
		this.mHutSwing[0]				= this.AddHash("HUT_SWING.HUT_SWING_CENTER.HUT_SWING_CENTER_1", true);
		this.mHutSwing[1]				= this.AddHash("HUT_SWING.HUT_SWING_CENTER.HUT_SWING_CENTER_2", true);
		this.mHutSwing[2]				= this.AddHash("HUT_SWING.HUT_SWING_CENTER.HUT_SWING_CENTER_3", true);
		this.mHutSwing[3]				= this.AddHash("HRDERBY_SWING.HUT_SWING_1", false);
		this.mHutSwing[4]				= this.AddHash("HRDERBY_SWING.HUT_SWING_2", false);
		this.mHutSwing[5]				= this.AddHash("HUT_SWING.HUTSWING_TOP", true);
		this.mHutSwing[6]				= this.AddHash("HUT_SWING.HUT_SWING_LEFT", true);
		this.mHutSwing[7]				= this.AddHash("HUT_SWING.HUT_SWING_RIGHT", true);
		this.mHutSwing[8]				= this.AddHash("HUT_SWING.HUT_SWING_DOWN", true);
		this.m_nMotionHRDerbySwing		= new int[2];
		this.m_nMotionHRDerbySwing[0]	= this.AddHash("HRDERBY_SWING.NORMAL_SWING", false);
		this.m_nMotionHRDerbySwing[1]	= this.AddHash("HRDERBY_SWING.HOMERUN_SWING", false);
	}

	public override void OnStateExit(UnityEngine.Animator animator, UnityEngine.AnimatorStateInfo stateInfo, int layerIndex)
	{
		if ( null == this.m_Player )
			return;

		// This runs for every exiting state before any hash is checked, so homerun swings that
		// turned head-look on in OnStateEnter end with it off.
		this.m_Player.aiAttack.HeadLookComponent.enabled = false;

		// Only a ball put in play turns the batter into a runner; a foul swing, like a miss, leaves
		// him at the plate with the batting flags cleared.
		if ( m_nMotionHitSwing == stateInfo.fullPathHash || m_nMotionHitPowerSwing == stateInfo.fullPathHash )
		{
			this.m_Player.RepositionFootStep(false);
			this.m_Player.LookAt(Utility.GetBasePos(BaseType.Base_1));

			// bRunner is set true while the four batting flags are cleared together, and the bats
			// are hidden afterwards.
			this.m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bRunner.ToString(), true);
			this.m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bReady.ToString(), false);
			this.m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bSwing.ToString(), false);
			this.m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bHit.ToString(), false);
			this.m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bBunt.ToString(), false);
			this.m_Player.parts.ActiveParts(PartsType.Atk, PlayerEquipParts.batL, false);
			this.m_Player.parts.ActiveParts(PartsType.Atk, PlayerEquipParts.batR, false);

			// isOut picks the path: otherwise the run status is set, and when it is true the
			// 1B_OUT reach animation is played directly.
			if ( false == this.m_Player.aiAttack.isOut )
				this.m_Player.aiAttack.SetActionStatus(AttackStatus.run);
			else
				this.m_Player.PlayAnimationState("ATTACKER.RUNNER.R_REACH.1B_OUT");
		}
		else if ( m_nMotionHitHomerunSwing == stateInfo.fullPathHash )
		{
			// Both homerun swings only hide the bats and leave bRunner and the batting flags
			// untouched.
			this.m_Player.parts.ActiveParts(PartsType.Atk, PlayerEquipParts.batL, false);
			this.m_Player.parts.ActiveParts(PartsType.Atk, PlayerEquipParts.batR, false);
		}
		else if ( m_nMotionHitHomerunSwing2 == stateInfo.fullPathHash )
		{
			this.m_Player.parts.ActiveParts(PartsType.Atk, PlayerEquipParts.batL, false);
			this.m_Player.parts.ActiveParts(PartsType.Atk, PlayerEquipParts.batR, false);
		}
		else if ( m_nMotionHitFoulSwing == stateInfo.fullPathHash || -1 != System.Array.IndexOf(this.mHutSwing, stateInfo.fullPathHash) || -1 != System.Array.IndexOf(m_nMotionHRDerbySwing, stateInfo.fullPathHash) )
		{
			// Array.IndexOf returns -1 for an absent hash, so any mHutSwing or derby hash lands in
			// this branch. The bats stay active here.
			this.m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bReady.ToString(), false);
			this.m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bSwing.ToString(), false);
			this.m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bHit.ToString(), false);
			this.m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bBunt.ToString(), false);
		}
	}

    public override void OnStateEnter(UnityEngine.Animator animator, UnityEngine.AnimatorStateInfo stateInfo, int layerIndex)
    {
		if ( null == this.m_Player )
			return;

		ShadowUpdateChecker(stateInfo.fullPathHash);

		// Swing-outs and mHutSwing turn head-look off, and derby and homerun swings turn it on.
		// Normal, power, foul and unregistered states leave it unchanged.
		if ( -1 != System.Array.IndexOf(this.mHutSwingOut, stateInfo.fullPathHash) || -1 != System.Array.IndexOf(this.mHutSwing, stateInfo.fullPathHash) )
			this.m_Player.aiAttack.HeadLookComponent.enabled = false;
		else if ( -1 != System.Array.IndexOf(this.m_nMotionHRDerbySwing, stateInfo.fullPathHash) ||
			stateInfo.fullPathHash == this.m_nMotionHitHomerunSwing || this.m_nMotionHitHomerunSwing2 == stateInfo.fullPathHash )
			this.m_Player.aiAttack.HeadLookComponent.enabled = true;
    }

	public override void OnStateMove(UnityEngine.Animator animator, UnityEngine.AnimatorStateInfo stateInfo, int layerIndex)
	{
		if ( null == this.m_Player )
		{
            animator.gameObject.transform.position = animator.rootPosition;
		}
		else
		{
			// Only the two homerun swings push root motion onto the player. Without a player, the
			// animator moves its own transform instead.
			if ( stateInfo.fullPathHash == this.m_nMotionHitHomerunSwing || this.m_nMotionHitHomerunSwing2 == stateInfo.fullPathHash )
			{
				this.m_Player.SetPosition(animator.rootPosition, true);
			}
		}
	}
}
