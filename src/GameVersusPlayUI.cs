/*
 * Container for the versus-play overlays. Init sizes the slots from MatchUI.Max, loads the timer
 * and emoticon UIs, and registers any that implement IGameStateUI in stateUIs. State callbacks are
 * fanned out to those children. OnEnter is forwarded only while this container is active, but
 * OnUpdate and OnExit are forwarded regardless. Sound handlers for UI events are also exposed.
 */
using Manage;
using UnityEngine;
using Match;

public class GameVersusPlayUI : UIManager, IGameStateUI {
	/// <summary>
	/// Slot indices for loaded children. Max is the slot count, so a new overlay needs a member
	/// placed before Max.
	/// </summary>
	private enum MatchUI {
		Timer,
		Emoticon,
		Max,
	}

    #region Public Data member
    [HideInInspector] public GameVersusTimerUI versusTimerUI { get; private set; }
	[HideInInspector] public GameEmoticonUI emoticonUI { get; private set; }
	#endregion

	#region Private Data member
	private GameStateUI stateUIs { get; set; }
	private GameManager gameMgr {
		get { return Match.Instance.gameMgr; }
	}
	private GameInfo gameInfo {
		get { return gameMgr.gameInfo; }
	}

	private GameInterface gameInterface {
		get { return gameMgr.gameInterface; }
	}
	#endregion

	#region Public
	public override void Init() {
		// stateUIs must exist before LoadUI runs, since LoadUI registers children only when it is
		// non-null.
		stateUIs = new GameStateUI();

		// Slots are allocated before LoadUI fills them by index.
		NewBases((int)MatchUI.Max);
		base.Init();
		versusTimerUI = LoadUI<GameVersusTimerUI>(MatchUI.Timer, "VersusTimerUI");
		emoticonUI = LoadUI<GameEmoticonUI>(MatchUI.Emoticon, "EmoticonUI");
	}

	public override void Clear() {
		versusTimerUI = null;
		emoticonUI = null;

		// Clear expects Init to have run, as stateUIs is used here without a null check.
		stateUIs.Clear();
		stateUIs = null;

		base.Clear();
	}

	private T LoadUI<T>(MatchUI type, string path) where T : UIBase {
		// A loaded child is registered for state callbacks only if its GameObject has an
		// IGameStateUI component.
		var ui = Active<T>((int)type, new UIResc(path));

		if (stateUIs != null) {
			var gameStateUI = ui != null ? ui.GetComponent<IGameStateUI>() : null;
			if (gameStateUI != null) {
				stateUIs.Add(gameStateUI);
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
	#endregion

	#region Private
	#endregion

	#region Game State UI
	public void OnEnter(StateType state) {
		SetActive(state);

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

	/// <summary>
	/// Active in every listed state. A state not listed, such as PlayerStatusView, hides the
	/// container and keeps OnEnter from reaching the children.
	/// </summary>
	public void SetActive(StateType state) {
		var isActive = false;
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
				isActive = true;
				break;
		}
		SetActive(isActive);
	}
	#endregion
}
