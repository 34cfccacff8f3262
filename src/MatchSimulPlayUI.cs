/*
 * Hosts the child panels of a simulated match: eleven panels loaded into slots indexed by MatchUI,
 * with game state callbacks relayed to those that implement IGameStateUI. Init creates stateUIs,
 * loads every panel through LoadUI, then wires the menu and popup callbacks. The manual button
 * turns manual mode off, and both the time button and the OnGamePause event open the pause popup.
 * The lineup button swaps between the lineup and situation panels, and the popup's config button
 * opens the options panel. OnEnter shows this UI only in an AI game and forwards the state only
 * while visible.
 */
using UnityEngine;
using Manage;
using Unit;
using Match;

// 모의경기 & 성장경기
public class MatchSimulPlayUI : UIManager, IGameStateUI {
	/// <summary>
	/// These values are the slot indices passed to Active, and Max is passed to NewBases as the
	/// slot count, so a new panel needs an entry placed before Max.
	/// </summary>
	private enum MatchUI {
		GameMenu = 0,
		ScoreBoard,
		HitResult,
		Situation,
		GetScore,
		InningChange,
		ChangeView,
		Lineup,
		SimulMenu,
		GameOption,
		PausePopup,
		Max
	}
	//----------------------------------------------------------------------------
	[HideInInspector]
	public MatchGameMenuUI gameMenuUI { get; private set; }
	[HideInInspector]
	public GameSimulScoreBoardUI scoreBoardUI { get; private set; }
	[HideInInspector]
	public MatchHitResultUI hitResultUI { get; private set; }
	[HideInInspector]
	public MatchSimulSituationUI situationUI { get; private set; }
	[HideInInspector]
	public GameGetScoreUI getScoreUI { get; private set; }
	[HideInInspector]
	public GameSimulInningChangeUI inningChangeUI { get; private set; }
	[HideInInspector]
	public GameSimulChangeViewUI changeViewUI { get; private set; }

	[HideInInspector]
	public GameSimulLineupUI lineupUI { get; private set; }
	[HideInInspector]
	public GameSimulMenuUI simulMenuUI { get; private set; }
	[HideInInspector]
	public MatchPausePopupUI pausePopupUI { get; private set; }

	[HideInInspector]
	public GameOptionUI optionUI { get; private set; }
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
		// Created first, since LoadUI registers panels only while stateUIs exists.
		stateUIs = new GameStateUI();

		NewBases((int)MatchSimulPlayUI.MatchUI.Max);
		base.Init();
		
		gameMenuUI = LoadUI<MatchGameMenuUI>(MatchSimulPlayUI.MatchUI.GameMenu, "GameMenuUI");
		scoreBoardUI = LoadUI<GameSimulScoreBoardUI>(MatchSimulPlayUI.MatchUI.ScoreBoard, "ScoreBoardUI");
		hitResultUI = LoadUI<MatchHitResultUI>(MatchSimulPlayUI.MatchUI.HitResult, "HitResultUI");
		situationUI = LoadUI<MatchSimulSituationUI>(MatchSimulPlayUI.MatchUI.Situation, "SituationUI");
		getScoreUI = LoadUI<GameGetScoreUI>(MatchSimulPlayUI.MatchUI.GetScore, "GetScoreUI");
		inningChangeUI = LoadUI<GameSimulInningChangeUI>(MatchSimulPlayUI.MatchUI.InningChange, "InningChangeUI");
		changeViewUI = LoadUI<GameSimulChangeViewUI>(MatchSimulPlayUI.MatchUI.ChangeView, "ChangeViewUI");

		lineupUI = LoadUI<GameSimulLineupUI>(MatchSimulPlayUI.MatchUI.Lineup, "LineupUI");
		simulMenuUI = LoadUI<GameSimulMenuUI>(MatchSimulPlayUI.MatchUI.SimulMenu, "SimulMenuUI");

		// Slots are chosen by enum value, so loading PausePopup before GameOption doesn't matter
		// for slots. The stateUIs registration still follows this load order.
		pausePopupUI = LoadUI<MatchPausePopupUI>(MatchSimulPlayUI.MatchUI.PausePopup, "PausePopupUI");
		optionUI = LoadUI<GameOptionUI>(MatchSimulPlayUI.MatchUI.GameOption, "OptionUI");

		if (gameMenuUI != null) {
			gameMenuUI.onReserve_Manual = OnChangeManual;
			gameMenuUI.onTime = OnTime;
		}
		if (simulMenuUI != null) {
			simulMenuUI.onLinup = OnLineup;
		}
		if (pausePopupUI != null) {
			pausePopupUI.onClickConfig = OnOpenConfig;
			// The event handler takes an object[] argument list, so this resolves to the
			// OnTime(object[]) overload. The hook is attached only when the pause popup loaded.
			gameMgr.gameInterface.AttachDelegate("OnGamePause", OnTime);
		}
	}
	public override void Clear() {
		gameMenuUI = null;
		scoreBoardUI = null;
		hitResultUI = null;
		situationUI = null;
		getScoreUI = null;
		inningChangeUI = null;
		changeViewUI = null;
		
		lineupUI = null;
		simulMenuUI = null;
		pausePopupUI = null;

		optionUI = null;

		// Requires a prior Init, because stateUIs is used here without a null check.
		stateUIs.Clear();
		stateUIs = null;

		base.Clear();
	}

	//----------------------------------------------------------------------------
	private T LoadUI<T>(MatchSimulPlayUI.MatchUI type, string path) where T : UIBase {
		T ui = Active<T>((int)type, new UIResc(path));
		if (stateUIs != null) {
			IGameStateUI stateUI = ui != null ? ui.GetComponent<IGameStateUI>() : null;
			if (stateUI != null) {
				stateUIs.Add(stateUI);
			}
		}
		return ui;
	}

	//----------------------------------------------------------------------------
	private void OnChangeManual() {
		gameInterface.OnManualMode(false);
	}

	/// <summary>
	/// Without a loaded pause popup a time request does nothing, and the gameInterface call is
	/// skipped too.
	/// </summary>
	private void OnTime() {
		if (pausePopupUI != null) {
			pausePopupUI.SetActive(true);
			gameInterface.OnTime(true, true);
		}
	}
	private void OnTime(object[] args) {
		OnTime();
	}

	private void OnLineup() {
		if (lineupUI != null) {
			// GameUISetting.isSimulLineup shows exactly one of the two panels. When true, the
			// lineup shows and is refreshed while the situation panel hides, and when false the
			// reverse.
			lineupUI.SetActive(GameUISetting.isSimulLineup);
			lineupUI.Refresh();
		}
		if (situationUI != null) {
			situationUI.SetActive(!GameUISetting.isSimulLineup);
		}
	}

	private void OnOpenConfig() {
		if (optionUI != null) {
			optionUI.OnOpen();
		}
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

	/// <summary>
	/// The cue sounds above go through AppSound, but the time call plays through the match's own
	/// gameSound.
	/// </summary>
	public void OnTimeSound() {
		gameMgr.gameSound.PlaySound(EffectSoundType.CallTime);
	}

	//----------------------------------------------------------------------------
	#region IGameStateUI Methods
	//----------------------------------------------------------------------------
	public void OnEnter(StateType state) {
		SetActive(state);
		// Returns early when SetActive just hid this UI, so the child panels miss OnEnter for that
		// state. OnUpdate and OnExit below still forward regardless.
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
			// Every listed state follows gameMgr.isAIGame, and unlisted states always hide this
			// UI.
			isActive = gameMgr.isAIGame;
			break;
		default:
			break;
		}
		SetActive(isActive);
	}
	#endregion
}
