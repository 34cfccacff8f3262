/*
 * Hosts two child panels, a start panel and a result panel, and relays game state callbacks to
 * them. Init creates the stateUIs collection first, then loads each panel through LoadUI, which
 * registers any panel that also implements IGameStateUI. OnEnter first sets visibility from the
 * state and gameMgr.isTurnVersus, and forwards the state only while visible. OnUpdate and OnExit
 * forward regardless of visibility. Clear drops the panel references and empties stateUIs before
 * the base cleanup.
 */
using UnityEngine;
using Manage;
using Unit;
using Match;

public class GameTurnVersusPlayUI : UIManager, IGameStateUI {
	private enum MatchUI {
		Start = 0,
		Result,
		Max
	}
	//----------------------------------------------------------------------------
	[HideInInspector]
	public GameTurnVersusStartUI startUI { get; private set; }
	[HideInInspector]
	public GameTurnVersusResultUI resultUI { get; private set; }
	
	//----------------------------------------------------------------------------
	private GameStateUI stateUIs { get; set; }
	//----------------------------------------------------------------------------
	private DataManager dataMgr { get { return Match.Instance.dataMgr; } }
	private GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	private GameInfo gameInfo { get { return gameMgr.gameInfo; } }
	private GameInterface gameInterface { get { return gameMgr.gameInterface; } }
	private PlayModuleType playModule { get { return gameMgr.curModuleType; } }

	//----------------------------------------------------------------------------
	public override void Init() {
		// Must exist before the LoadUI calls below, because LoadUI registers panels only while
		// stateUIs is non-null.
		stateUIs = new GameStateUI();

		NewBases((int)GameTurnVersusPlayUI.MatchUI.Max);
		base.Init();

		startUI = LoadUI<GameTurnVersusStartUI>(GameTurnVersusPlayUI.MatchUI.Start, "StartUI");
		resultUI = LoadUI<GameTurnVersusResultUI>(GameTurnVersusPlayUI.MatchUI.Result, "ResultUI");
	}
	public override void Clear() {
		startUI = null;
		resultUI = null;
		// Clear expects Init to have run, since stateUIs is dereferenced here without a null
		// check.
		stateUIs.Clear();
		stateUIs = null;

		base.Clear();
	}

	//----------------------------------------------------------------------------
	private T LoadUI<T>(GameTurnVersusPlayUI.MatchUI type, string path) where T : UIBase {
		// A panel that doesn't implement IGameStateUI is still returned but gets no state
		// callbacks. Panels are registered in the order they are loaded.
		T ui = Active<T>((int)type, new UIResc(path));
		if (stateUIs != null) {
			IGameStateUI stateUI = ui != null ? ui.GetComponent<IGameStateUI>() : null;
			if (stateUI != null) {
				stateUIs.Add(stateUI);
			}
		}
		return ui;
	}

	public void OnClickOKSound() {
		AppSound.PlayUISound(UIEffectSound.Ok);
	}

	public void OnClickCancelSound() {
		AppSound.PlayUISound(UIEffectSound.Cancel);
	}

	public void OnSelectSound() {
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
	}

	public void OnTimeSound() {
		gameMgr.gameSound.PlaySound(EffectSoundType.CallTime);
	}

	//----------------------------------------------------------------------------
	#region IGameStateUI Methods
	//----------------------------------------------------------------------------
	public void OnEnter(StateType state) {
		SetActive(state);
		// isActive is the value SetActive just applied, so a hidden UI passes no OnEnter to its
		// panels for this state.
		if (isActive == false) {
			return;
		}

		if (stateUIs != null) {
			stateUIs.OnEnter(state);
		}
	}
	public void OnUpdate(StateType state) {
		if (stateUIs != null) {
			stateUIs.OnUpdate(state);
		}
	}
	public void OnExit(StateType state) {
		if (stateUIs != null) {
			stateUIs.OnExit(state);
		}
	}
	public void SetActive(StateType state) {
		bool isActive = false;
		switch (state) {
		case StateType.None:
		case StateType.StartWait:
		case StateType.Wait:
		case StateType.MatchInfo:
		case StateType.AttackLineupInfo:
		case StateType.DefenseLineupInfo:
		case StateType.PitcherAdmission:
		case StateType.BatterAdmission:
		case StateType.PitchAndSteal:
		case StateType.ThrowWait:
		case StateType.ThrowStart:
		case StateType.Throw:
		case StateType.Hit:
		case StateType.ThrowEnd:
		case StateType.Hold:
		case StateType.Control:
		case StateType.ControlEnd:
		case StateType.TurnEnd:
		case StateType.HomeRun:
		case StateType.Score:
		case StateType.ChangeInning:
		case StateType.ChangeInningEnd:
		case StateType.ChangePlayer:
		case StateType.Pause:
		case StateType.GameEnd:
		case StateType.GameExit:
			// Each listed state shows this UI only when gameMgr.isTurnVersus is set, and any other
			// state hides it.
			isActive = gameMgr.isTurnVersus;
			break;
		default:
			break;
		}
		SetActive(isActive);
	}
	#endregion
}
