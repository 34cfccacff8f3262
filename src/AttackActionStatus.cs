/*
 * Overrides the three action-state hooks, each with an empty body.
 */
using UnityEngine;

public class AttackActionStatus : ActionStatus
{
	protected override void OnEnter() {}
	
	protected override void OnUpdate() {}

	protected override void OnExit() {}
}
