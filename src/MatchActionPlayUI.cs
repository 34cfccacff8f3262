/*
 * Builds the match play screen from a set of sub-UIs, each loaded into a slot indexed by MatchUI,
 * and gathers every loaded part that also implements IGameStateUI into stateUIs so game state
 * changes fan out to them. Game-menu and pause-popup buttons are wired in Init to handlers that
 * call gameInterface or switch the gameMgr state, and the "OnGamePause" delegate opens the same
 * pause path as the menu's time button. Init must create stateUIs before any LoadUI call, since
 * LoadUI registers parts only when stateUIs exists. The screen, and so every registered part, is
 * only entered while the game is in manual or view mode.
 */
using UnityEngine;
using UnitEnum;
using Match;


public class MatchActionPlayUI : UIManager, IGameStateUI
{
	/// <summary>
	/// Each value is the slot index passed to Active for one sub-UI; Max is the slot count given to
	/// NewBases, so new entries must come before it.
	/// </summary>
	private enum MatchUI : int
	{
		GameMenu,
		ScoreBoard,
		ChangePlayer,
		GameOption,
		PausePopup,
		HitResult,
		PitcherAdmission,
		BatterAdmission,
		PlayerInfo,
		GetScore,
		VersusTimer,
		InningChange,
		PlayerChangeView,
		Error,
		DetailView,
		Message,

		Max,
	}

	/// <summary>
	/// Set only by Init; the handlers test these for null because LoadUI can return null.
	/// </summary>
	[HideInInspector] public MatchGameMenuUI gameMenuUI { get; private set; }
    [HideInInspector] public MatchActionScoreBoardUI scoreBoardUI { get; private set; }
    [HideInInspector] public MatchPausePopupUI pausePopupUI { get; private set; }
    [HideInInspector] public MatchHitResultUI hitResultUI { get; private set; }
    [HideInInspector] public MatchPlayerChangeUI changePlayerUI { get; private set; }
	[HideInInspector] public GamePlayerInfoUI playerInfoUI { get; private set; }
	[HideInInspector] public GameGetScoreUI getScoreUI { get; private set; }
	[HideInInspector] public GamePitcherAdmissionUI pitcherAdmissionUI { get; private set; }
	[HideInInspector] public GameBatterAdmissionUI batterAdmissionUI { get; private set; }
	[HideInInspector] public GameActionInningChangeUI inningChangeUI { get; private set; }
    [HideInInspector] public GameOptionUI optionUI { get; private set; }
	[HideInInspector] public GamePlayerChangeViewUI changeViewUI { get; private set; }
	[HideInInspector] public GameErrorUI errorUI { get; private set; }
	[HideInInspector] public MatchDetailViewUI detailViewUI { get; private set; }
	[HideInInspector] public MatchMessageUI messageUI { get; private set; }

    /// <summary>
    /// Holds the parts loaded through LoadUI that carry an IGameStateUI component; it is null
    /// before Init and after Clear, which the state methods check.
    /// </summary>
    private GameStateUI stateUIs { get; set; }

    // Local
    private DataManager dataMgr { get { return Match.Instance.dataMgr; } }
    private GameManager gameMgr { get { return Match.Instance.gameMgr; } }

    private GameInfo gameInfo { get { return gameMgr.gameInfo; } }
    private GameInterface gameInterface { get { return gameMgr.gameInterface; } }
	private PlayModuleType playModule { get { return gameMgr.curModuleType; } }


    public override void Init()
    {
        // Created first so the LoadUI calls below can register state-aware parts.
        stateUIs = new GameStateUI();

        // Sizes the slot table to MatchUI.Max before the base class initialises and before any
        // slot is filled.
        NewBases((int)MatchUI.Max);
        base.Init();

		gameMenuUI = LoadUI<MatchGameMenuUI>(MatchUI.GameMenu, "GameMenuUI");
        scoreBoardUI = LoadUI<MatchActionScoreBoardUI>(MatchUI.ScoreBoard, "ScoreBoardUI");
        pausePopupUI = LoadUI<MatchPausePopupUI>(MatchUI.PausePopup, "PausePopupUI");
        hitResultUI = LoadUI<MatchHitResultUI>(MatchUI.HitResult, "HitResultUI");
        changePlayerUI = LoadUI<MatchPlayerChangeUI>(MatchUI.ChangePlayer, "PlayerChangeUI");
        playerInfoUI = LoadUI<GamePlayerInfoUI>(MatchUI.PlayerInfo, "PlayerInfoUI");
		getScoreUI = LoadUI<GameGetScoreUI>(MatchUI.GetScore, "GetScoreUI");
		pitcherAdmissionUI = LoadUI<GamePitcherAdmissionUI>(MatchUI.PitcherAdmission, "PitcherAdmissionUI");
		batterAdmissionUI = LoadUI<GameBatterAdmissionUI>(MatchUI.BatterAdmission, "BatterAdmissionUI");
		inningChangeUI = LoadUI<GameActionInningChangeUI>(MatchUI.InningChange, "InningChangeUI");
		optionUI = LoadUI<GameOptionUI>(MatchUI.GameOption, "OptionUI");
		changeViewUI = LoadUI<GamePlayerChangeViewUI>(MatchUI.PlayerChangeView, "ChangeViewUI");
		errorUI = LoadUI<GameErrorUI>(MatchUI.Error, "ErrorUI");
		detailViewUI = LoadUI<MatchDetailViewUI>(MatchUI.DetailView, "DetailViewUI");
		messageUI = LoadUI<MatchMessageUI>(MatchUI.Message, "MessageUI");

		if (gameMenuUI != null)
		{
			gameMenuUI.onReserve_Manual = OnChangeManual;
			gameMenuUI.onReserve_View = OnChangeView;
			gameMenuUI.onReserve_Simul = OnChangeSimulation;
			gameMenuUI.onTime = OnTime;
			gameMenuUI.onCameraChange = OnChangeCamera;
			gameMenuUI.onPlayerChange = OnSendPlayerChange; 
		}

        if (pausePopupUI!= null)
        {
            pausePopupUI.onClickConfig = OnOpenConfig;
            pausePopupUI.onClickChange = OnOpenPlayerChange;
            // The pause event from gameInterface reaches the object[] overload of OnTime, which
            // runs the same tutorial check and popup as the menu button.
            gameMgr.gameInterface.AttachDelegate("OnGamePause", OnTime);
        }

        if (changePlayerUI != null)
        {
            changePlayerUI.onClose = OnClosePlayerChange;
        }
    }

	public override void Clear()
	{
        gameMenuUI = null;
        scoreBoardUI = null;
        pausePopupUI = null;
        hitResultUI = null;
        changePlayerUI = null;
		playerInfoUI = null;
		getScoreUI = null;
		pitcherAdmissionUI = null;
		batterAdmissionUI = null;
		inningChangeUI = null;
		optionUI = null;
		changeViewUI = null;
		detailViewUI = null;

        stateUIs.Clear();
        stateUIs = null;

        base.Clear();
	}


	/// <summary>
	/// Activates the UI in the slot for type from resource path and, when it has an IGameStateUI
	/// component, adds it to stateUIs; a null result is returned as is and not registered.
	/// </summary>
	private T LoadUI<T>(MatchUI type, string path) where T : UIBase
	{
        T result = Active<T>((int)type, new UIResc(path));
        if (stateUIs != null)
        {
            IGameStateUI gameStateUI = result != null ? result.GetComponent<IGameStateUI>() : null;
            if (gameStateUI != null)
            {
                stateUIs.Add(gameStateUI);
            }
        }

        return result;
    }

    #region Callback - GameMenu
    void OnChangeManual()
    {
        gameInterface.OnManualMode(false);
    }

    void OnChangeView()
    {

        gameInterface.OnViewMode(false);  
    }

    void OnChangeSimulation()
    {
        gameInterface.OnSimulataionMode(false);
    }


    void OnTime()
    {
		// Any running tutorial blocks both the pause popup and the time call.
		if (Singleton<TutorialManager>.Inst.CurrentTutorial != TutorialInfoTBL.TYPE.NONE) {
			return;
		}

        if (pausePopupUI != null)
        {
            pausePopupUI.SetActive(true);
            // The game is told to pause only when the popup exists, so without it the time request
            // is dropped.
            gameInterface.OnTime(true, true);
        }
    }

    void OnTime(object[] args)
    {
        OnTime();
    }

    void OnChangeCamera()
    {
    }

    #endregion Callback - GameMenu

    #region Callback - Pause
    void OnOpenConfig()
    {
        if (optionUI != null)
        {
            optionUI.OnOpen();
        }
    }

    /// <summary>
    /// Closes the pause popup, then, only if the player-change UI was loaded, marks the pause as
    /// this side's and moves the game into the Pause state.
    /// </summary>
    void OnOpenPlayerChange()
    {
        if (pausePopupUI != null)
        {
            pausePopupUI.Close();
        }

        if (changePlayerUI != null)
        {
            gameInfo.isMyPause = true;
            gameMgr.SetGameState(StateType.Pause);
        }
    }

    /// <summary>
    /// Cancels the pending change; in a local game it also reopens the pause popup through OnTime
    /// and sets the state back to PitchAndSteal.
    /// </summary>
    void OnClosePlayerChange()
    {
        gameInterface.OnChangePlayerCancel();
        if (gameMgr.isLocalGame)
        {
            OnTime();
            gameMgr.SetGameState(StateType.PitchAndSteal);
        }
    }

    void OnSendPlayerChange()
    {
        gameInterface.OnChangePlayer();
    }
    #endregion Callback - Pause

    #region PlaySound
    public void OnClickOKSound()
	{
		AppSound.PlayUISound( UIEffectSound.Ok);
	}



    public void OnClickCancelSound()
	{
		AppSound.PlayUISound( UIEffectSound.Cancel);
	}



    public void OnSelectSound()
	{
		AppSound.PlayUISound( UIEffectSound.MenuSelect);
	}


	public void OnTimeSound()
	{
		// 게임 사운드 재생
		gameMgr.gameSound.PlaySound(EffectSoundType.CallTime);
	}
    #endregion PlaySound

    public void OnEnter(StateType state)
    {
        SetActive(state);
        // When the screen is inactive for this state the parts get no OnEnter call, although
        // OnUpdate and OnExit below are still forwarded.
        if (isActive == false)
        {
            return;
        }

        if (stateUIs != null)
        {
            stateUIs.OnEnter(state);
        }
    }

    public void OnUpdate(StateType state)
    {
        if (stateUIs != null)
        {
            stateUIs.OnUpdate(state);
        }
    }

    public void OnExit(StateType state)
    {
        if (stateUIs != null)
        {
            stateUIs.OnExit(state);
        }
    }

    public void SetActive(StateType state)
    {
        // Every listed state gives the same result, true only in manual or view games; any state
        // not listed leaves the screen hidden.
        bool active = false;
        switch (state)
        {
        case StateType.None:
        case StateType.StartWait:
        case StateType.Wait:
        case StateType.MatchInfo:
        case StateType.AttackLineupInfo:
        case StateType.DefenseLineupInfo:
        case StateType.PitcherAdmission:
        case StateType.BatterAdmission:
        case StateType.PlayerStatusView:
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
        case StateType.BenchClearing_Test:
            active = gameMgr.isManualGame || gameMgr.isViewGame;
            break;
        }

        SetActive(active);
    }
}
