/*
 * Countdown overlay for networked manual games, refreshed on entry and on every OnUpdate. Refresh
 * shows the player-status time during PlayerStatusView and the pitch-and-steal time otherwise,
 * clamped at zero.
 */
using Manage;
using UnityEngine;
using Match;

public class GameVersusTimerUI : UIBase, IGameStateUI {
	[SerializeField] private ControlTimerUI item_TimerUI;

	private GameManager gameMgr {
		get { return Match.Instance.gameMgr; }
	}

	public void Refresh() {
		var time = 0f;
		if (gameMgr.GetGameState() == StateType.PlayerStatusView) {
			time = Mathf.Max(0, gameMgr.gameInfo.playerStatusTime);
		} else {
			time = Mathf.Max(0, gameMgr.gameInfo.pitchAndStealTime);
		}
		item_TimerUI.Apply(time);
		
		// Once a pitch starts, an active timer hides itself. Refresh does not show it again while
		// isActive is false.
		if (isActive == true) {
			SetActive(!gameMgr.gameInfo.isPitchStart);
		}
	}

	#region Game State UI
	public void OnEnter(StateType state) {
		SetActive(state);

		if (isActive == false) {
			return;
		}
		Refresh();
	}


	public void OnUpdate(StateType state) {
		Refresh();
	}


	public void OnExit(StateType state) {
	}

	public void SetActive(StateType state) {
		var isActive = false;
		switch (state) {
			case StateType.PlayerStatusView:
			case StateType.PitchAndSteal:
				isActive = (gameMgr.isNetworkGame && gameMgr.isManualGame) ? true : false;
				break;
		}
		SetActive(isActive);
	}
	#endregion
}
