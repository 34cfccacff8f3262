/*
 * Holds a player's Animator, state-machine behaviours and override controller as settable
 * properties.
 */
using Match;
using UnityEngine;

public class PlayerAnimator
{
	public PlayerAnimator()
	{
	}

	public Match.Player player { get; set; }

	public Animator animator { get; set; }

	public PlayerStateMachineBase[] stateMachine { get; set; }

	public AnimatorOverrideController myOverrideController { get; set; }
}
