/*
 * Acts as the home run derby's match UI manager. Init loads each sub-panel into its slot and
 * registers the panels that implement IGameStateUI in a shared GameStateUI collection. It then
 * wires the pause and option callbacks and hides everything. The game's state machine drives this
 * object through OnEnter, OnUpdate and OnExit, which it passes on to that collection. The manager
 * as a whole is shown only while the game manager reports a home run derby.
 */
using UnityEngine;
using Match;

public class GameHRDerbyPlayUI : UIManager, IGameStateUI
{
	enum MatchUI
	{
		Start,
		Record,
		Reward,
		Timer,
		Concentrate,
		Result,
		GameMenu,
		Option,
		Pause,
		HitResult,
		Max,
	}

	[HideInInspector] public HRDerbyStartUI uiStart { get; private set; }
	[HideInInspector] public MatchGameMenuUI gameMenuUI { get; private set; }
	[HideInInspector] public HRDerbyRewardUI uiReward { get; private set; }
	[HideInInspector] public GameHRTimerUI uiTimer { get; private set; }  
	[HideInInspector] public HRDerbyRecordUI uiRecord { get; private set; }
	[HideInInspector] public HRDerbyConcentrateUI uiConcentrate { get; private set; }
	[HideInInspector] public HRDerbyResultUI uiResult { get; private set; }
	[HideInInspector] public MatchHitResultUI uiHitResult { get; private set; }
	[HideInInspector] public GameOptionUI uiOption { get; private set; } 
	[HideInInspector] public MatchPausePopupUI uiPause { get; private set; }

	private GameStateUI stateUIs { get; set; }

	private GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	private GameInfo gameInfo { get { return gameMgr.gameInfo; } }
	private GameInterface gameInterface { get { return gameMgr.gameInterface; } }


	public override void Init()
	{
		// stateUIs has to exist before any LoadUI call, because LoadUI skips registration while it
		// is null; NewBases sizes the slot table to MatchUI.Max so every enum value has a slot.
		stateUIs = new GameStateUI();
		NewBases((int)MatchUI.Max);

		base.Init();

		uiStart			= LoadUI<HRDerbyStartUI>(MatchUI.Start, "StartUI");
		uiReward		= LoadUI<HRDerbyRewardUI>(MatchUI.Reward, "RewardUI");
		uiTimer			= LoadUI<GameHRTimerUI>(MatchUI.Timer, "TimerUI");
		uiRecord		= LoadUI<HRDerbyRecordUI>(MatchUI.Record, "RecordUI");
		uiConcentrate	= LoadUI<HRDerbyConcentrateUI>(MatchUI.Concentrate, "ConcentrateUI");
		uiResult		= LoadUI<HRDerbyResultUI>(MatchUI.Result, "ResultUI");
		uiPause			= LoadUI<MatchPausePopupUI>(MatchUI.Pause, "PausePopupUI");

		uiHitResult = LoadUI<MatchHitResultUI>(MatchUI.HitResult, "HitResultUI");
		uiOption = LoadUI<GameOptionUI>(MatchUI.Option, "OptionUI");

		gameMenuUI = LoadUI<MatchGameMenuUI>(MatchUI.GameMenu, "GameMenuUI");
		if(gameMenuUI != null)
		{
			gameMenuUI.onTime = OnTime;
		}

		// Pause 팝업
		if(uiPause != null)
		{
			uiPause.onClickConfig = OnOpenConfig;
			// The game interface's "OnGamePause" event reaches the object[] overload of OnTime,
			// the same path the game menu's time callback takes, so both open the pause popup.
			gameMgr.gameInterface.AttachDelegate("OnGamePause", OnTime);
		}

		// 전체 UI 비활성화
		SetActiveAll(false);
	}

	public override void Clear()
	{
		base.Clear();

		// After Clear, stateUIs is null, so OnEnter, OnUpdate and OnExit stop passing states on to
		// the panels until Init runs again.
		stateUIs.Clear();
		stateUIs = null;
		// UI 정보 비우기
		uiStart		= null;
		uiReward	= null;
		uiRecord	= null;
		uiConcentrate = null;
		uiResult	= null;
	}

	public void Update()
	{
	}

	T LoadUI<T>(MatchUI type, string path) where T : UIBase
	{
		// A panel is registered for state events only when the loaded object carries an
		// IGameStateUI component; a null result is returned without being registered.
		var ui = Active<T>((int)type, new UIResc(path), null, true, false);
		if(stateUIs != null)
		{
			var istate = (ui != null) ? ui.GetComponent<IGameStateUI>() : null;
			if(istate != null)
			{
				stateUIs.Add(istate);
			}
		}

		return ui;
	}

	void OnTime()
	{
		// Without a pause popup the call does nothing, including the gameInterface.OnTime request.
		if(uiPause != null)
		{
			uiPause.SetActive(true);
			gameInterface.OnTime(true, true);
		}
	}

	void OnTime(object[] args)
	{
		OnTime();
	}

	void OnOpenConfig()
	{
		if(uiOption != null)
		{
			uiOption.OnOpen();
		}
	}

	public void OnClickOKSound()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
	}

	public void OnClickCancelSound()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
	}

	public void OnSelectSound()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
	}

	public void OnTimeSound()
	{
		gameMgr.gameSound.PlaySound(EffectSoundType.CallTime);
	}

#region UI 상태 관리
	
	public void OnEnter(StateType state)
	{
		SetActive(state);
		// Panels receive OnEnter only while this manager is visible, whereas OnUpdate and OnExit
		// below are passed on whatever the visibility.
		if(isActive == false)
			return;
		// UI별 상태 처리
		if(stateUIs != null)
		{
			stateUIs.OnEnter(state);
		}
	}

	public void OnUpdate(StateType state)
	{
		if(stateUIs != null)
		{
			stateUIs.OnUpdate(state);
		}
	}

	public void OnExit(StateType state)
	{
		if(stateUIs != null)
		{
			stateUIs.OnExit(state);
		}
	}

	public void SetActive(StateType state)
	{
		var active = false;
		switch(state)
		{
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
			// Every listed state shows the manager exactly when the game is a home run derby; any
			// state outside the list hides it.
			active = gameMgr.isHomerunDerby;
			break;
		}
		this.SetActive(active);
	}

#endregion
}
