/*
 * Shared base for cheat modules: Initialize stores the owning CheatManager, and the properties
 * reach the game through Instance.gameMgr.
 */
using UnityEngine;
using Match;

public class cheatBase : MonoBehaviour
{
	protected CheatManager wf;

	public GameManager gameMgr { get { return Instance.gameMgr; } }
	public GameInfo gameInfo { get { return gameMgr.gameInfo; } }

	public virtual void Initialize( CheatManager _mgr )
	{
		wf = _mgr;
	}
}
