/*
 * Hosts the fielding-side child panels for the local defending team: hold control, throw control,
 * minimap, steal-throw and hold message. Init loads each into a fixed slot and registers those
 * that implement Match.IGameStateUI in a GameStateUI collection. State enter, update and exit are
 * forwarded to that collection, and enter is passed on only when this panel is active.
 */
using UnityEngine;

public class MatchDefenderUI : UIManager, Match.IGameStateUI
{
	[HideInInspector]
	public MatchBaseControlUI stealCtrlUI
	{
		get;
		private set;
	}

	[HideInInspector]
	public MatchThrowControlUI throwCtrlUI
	{
		get;
		private set;
	}

	[HideInInspector]
	public MatchMinimapUI minimapUI
	{
		get;
		private set;
	}

	[HideInInspector]
	public GameStealThrowUI stealThrowUI
	{
		get;
		private set;
	}

	[HideInInspector]
	public GameHoldMessageUI holdMsgUI
	{
		get;
		private set;
	}

	private Match.GameStateUI stateUIs { get; set; }

	private Match.GameManager gameMgr
	{
		get
		{
			return Match.Instance.gameMgr;
		}
	}

	private Match.GameInfo gameInfo
	{
		get
		{
			return this.gameMgr.gameInfo;
		}
	}

	private Match.GameInterface gameInterface
	{
		get
		{
			return this.gameMgr.gameInterface;
		}
	}

	public override void Init()
	{
		// The collection is created before LoadUI so each loaded panel can register; NewBases is
		// given 5, the number of MatchUI entries before Max.
		this.stateUIs = new Match.GameStateUI();
		this.NewBases(5);
		base.Init();
		// stealCtrlUI holds the hold-control panel, a MatchBaseControlUI that issues a steal or
		// hold command depending on which team the local side controls.
		this.stealCtrlUI = this.LoadUI<MatchBaseControlUI>(MatchDefenderUI.MatchUI.HoldControl, "HoldControlUI");
		this.throwCtrlUI = this.LoadUI<MatchThrowControlUI>(MatchDefenderUI.MatchUI.ThrowControl, "ThrowControlUI");
		this.minimapUI = this.LoadUI<MatchMinimapUI>(MatchDefenderUI.MatchUI.Minimap, "MinimapUI");
		this.stealThrowUI = this.LoadUI<GameStealThrowUI>(MatchDefenderUI.MatchUI.StealThrow, "StealThrowUI");
		this.holdMsgUI = this.LoadUI<GameHoldMessageUI>(MatchDefenderUI.MatchUI.HoldMessage, "HoldMessageUI");
	}

	public override void Clear()
	{
		// Expects Init to have created stateUIs.
		this.stateUIs.Clear();
		this.stateUIs = null;
		this.stealCtrlUI = null;
		this.throwCtrlUI = null;
		this.minimapUI = null;
		this.stealThrowUI = null;
		this.holdMsgUI = null;
		base.Clear();
	}

	private T LoadUI<T>(MatchDefenderUI.MatchUI type, string path) where T : UIBase
	{
		// Panels without Match.IGameStateUI are still placed in their slot but receive no state
		// events.
		T t = base.Active<T>((int)type, new UIResc(path), null, true, false);
		if (this.stateUIs != null)
		{
			Match.IGameStateUI igameStateUI;
			if (t != null)
			{
				igameStateUI = t.GetComponent<Match.IGameStateUI>();
			}
			else
			{
				igameStateUI = null;
			}
			Match.IGameStateUI igameStateUI2 = igameStateUI;
			if (igameStateUI2 != null)
			{
				this.stateUIs.Add(igameStateUI2);
			}
		}
		return t;
	}

	public void OnEnter(Match.StateType state)
	{
		this.SetActive(state);
		if (!base.isActive)
		{
			return;
		}
		if (this.stateUIs != null)
		{
			this.stateUIs.OnEnter(state);
		}
	}

	public void OnUpdate(Match.StateType state)
	{
		if (this.stateUIs != null)
		{
			this.stateUIs.OnUpdate(state);
		}
	}

	public void OnExit(Match.StateType state)
	{
		if (this.stateUIs != null)
		{
			this.stateUIs.OnExit(state);
		}
	}

	public void SetActive(Match.StateType state)
	{
		bool flag = false;
		switch (state)
		{
		case Match.StateType.PitchAndSteal:
		case Match.StateType.ThrowWait:
		case Match.StateType.ThrowStart:
		case Match.StateType.Throw:
		case Match.StateType.Hit:
		case Match.StateType.ThrowEnd:
		case Match.StateType.Hold:
		case Match.StateType.Control:
		case Match.StateType.ControlEnd:
		case Match.StateType.TurnEnd:
			// Shown across the whole play cycle, from pitch through control to turn end, only when
			// the defending team is the local player's; all other states hide it.
			flag = this.gameMgr.defenseTeam.isMyTeam;
			break;
		}
		base.SetActive(flag);
	}

	private enum MatchUI
	{
		HoldControl,
		ThrowControl,
		Minimap,
		StealThrow,
		HoldMessage,
		Max
	}
}
