/*
 * Declares empty virtual enter, update and exit hooks for action states, plus a player AI base
 * that stores its player on Init and holds a timer and three positions.
 */
using UnityEngine;

public class ActionStatus
{
	protected virtual void OnEnter() {}
	protected virtual void OnUpdate() {}
	protected virtual void OnExit() {}
}

public class PlayerAI {
	public Match.Player m_Player { get; private set; }

	protected CustomTimer m_Timer = new CustomTimer();	

	protected Vector3 m_vDefaultPos = Vector3.zero;
	protected Vector3 m_vOrigPos = Vector3.zero;
	protected Vector3 m_TargetPos = Vector3.zero;

	public virtual void Init(Match.Player player) 
	{
		m_Player = player;
	}

	public virtual void Update() {}
}
