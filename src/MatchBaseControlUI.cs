/*
 * Shows one item per base runner during the pitch-and-steal state of a manual game and turns a tap
 * on an item into a steal or hold command. On entering a state, SetActive decides visibility, and
 * Apply then binds each item to a runner and picks the click handler by which team the local side
 * controls: attacking taps request a steal, defending taps request a hold.
 */
using System;
using UnityEngine;

public class MatchBaseControlUI : UIBase, Match.IGameStateUI
{
	public MatchBasePlayerItem[] item_basePlayers;

	private Match.GameManager gameMgr
	{
		get
		{
			return Match.Instance.gameMgr;
		}
	}

	private Match.GameInterface gameInterface
	{
		get
		{
			return this.gameMgr.gameInterface;
		}
	}

	private PlayerManager playerMgr
	{
		get
		{
			return this.gameMgr.playerMgr;
		}
	}

	public override void Clear()
	{
		this.item_basePlayers = null;
		base.Clear();
	}

	public void Apply()
	{
		if (this.item_basePlayers == null)
		{
			return;
		}
		for (int i = 0; i < this.item_basePlayers.Length; i++)
		{
			if (this.item_basePlayers[i] != null)
			{
				// Item index i maps to position ePP_RUNNER_1B + i, so the item order must follow
				// the runner positions; OnStealBase and OnHoldBase undo this by subtracting
				// ePP_RUNNER_1B.
				this.item_basePlayers[i].Apply(this.playerMgr.GetPlayer((E_PLAYER_POSITION)((int)E_PLAYER_POSITION.ePP_RUNNER_1B + i)));
				if (this.gameMgr.attackTeam.isControl)
				{
					this.item_basePlayers[i].onClickItem = new Action<E_PLAYER_POSITION>(this.OnStealBase);
				}
				else if (this.gameMgr.defenseTeam.isControl)
				{
					this.item_basePlayers[i].onClickItem = new Action<E_PLAYER_POSITION>(this.OnHoldBase);
				}
			}
		}
	}

	public void OnStealBase(E_PLAYER_POSITION playerPos)
	{
		if (this.item_basePlayers == null)
		{
			return;
		}
		int num = (int)playerPos - (int)E_PLAYER_POSITION.ePP_RUNNER_1B;
		if (this.item_basePlayers[num] != null)
		{
			this.gameInterface.OnSteal(playerPos, this.item_basePlayers[num].isToggle);
		}
	}

	public void OnHoldBase(E_PLAYER_POSITION playerPos)
	{
		// In network games the tap is dropped when game info reports that no hold is available.
		if (this.gameMgr.isNetworkGame && !this.gameMgr.gameInfo.CheckAvailableHold())
		{
			return;
		}
		int type = (int)playerPos - (int)E_PLAYER_POSITION.ePP_RUNNER_1B;
		this.gameInterface.OnHold((Match.BaseType)type);
	}

	public void OnEnter(Match.StateType state)
	{
		this.SetActive(state);
		if (!base.isActive)
		{
			return;
		}
		this.Apply();
	}

	public void OnUpdate(Match.StateType state)
	{
	}

	public void OnExit(Match.StateType state)
	{
	}

	public void SetActive(Match.StateType state)
	{
		bool flag = false;
		switch (state)
		{
		case Match.StateType.PitchAndSteal:
			if (this.gameMgr.isManualGame)
			{
				flag = true;
			}
			break;
		}
		base.SetActive(flag);
	}
}
