/*
 * Top-level UI manager for home run mode. Init loads each child panel into a slot indexed by
 * MatchUI. Every panel that implements IGameStateUI is also added to stateUIs, so the game's state
 * callbacks reach it through this manager. OnEnter shows or hides the whole manager from the state
 * and the mode flag, and forwards the state to the children only when the manager ends up shown.
 * OnUpdate and OnExit are forwarded without that check. The game menu's time button and the
 * "OnGamePause" interface event both open the pause popup, whose config button opens the option
 * panel.
 */
using UnityEngine;

using Match;

public class GameHRModePlayUI : UIManager, IGameStateUI
{
    // UIManager
    enum MatchUI
    {
        #region Match
        Start,
        GameMenu,

        Timer,
        Record,
        BuffItem,
        HitResult,
        HRHitResult,
        SpecialBall,
        BullsEye,
        Burning,

        // through match
        BatterAdmission,

        Option,
        Pause,
        Ending,
        /// <summary>
        /// Max is the slot count, not a panel: Init passes it to NewBases, so any new panel needs
        /// its entry above Max.
        /// </summary>
        Max,
        #endregion
    }

    #region ########## variables ##########
    [HideInInspector]
    public GameHRModeStartUI startUI { get; private set; }
    [HideInInspector]
    public MatchGameMenuUI gameMenuUI { get; private set; }
    [HideInInspector]
    public GameHRTimerUI timerUI { get; private set; }
    [HideInInspector]
    public GameHRModeRecordUI recordUI { get; private set; }
    [HideInInspector]
    public GameHRModeBuffUI buffUI { get; private set; }
    [HideInInspector]
    public MatchHitResultUI hitResultUI { get; private set; }
    [HideInInspector]
    public GameHRModeHitResultUI hrHitResultUI { get; private set; }
    [HideInInspector]
    public GameHRModeSpecialBallUI specialBallUI { get; private set; }
    [HideInInspector]
    public GameHRModeBullsEyeUI bullsEyeUI { get; private set; }
    [HideInInspector]
    public GameHRModeBurningUI burningUI { get; private set; }
    [HideInInspector]
    public GameBatterAdmissionUI batterAdmissionUI { get; private set; }
    [HideInInspector]
    public MatchPausePopupUI pausePopupUI { get; private set; }
    [HideInInspector]
    public GameOptionUI optionUI { get; private set; }
    [HideInInspector]
    public GameHRModeEndingUI endingUI { get; private set; }

    #region ##### State ###########################################################################################################################
    /// <summary>
    /// Collects the child panels that implement IGameStateUI. It must exist before the LoadUI calls
    /// in Init, or those panels are never registered.
    /// </summary>
    GameStateUI stateUIs { get; set; }
    #endregion ##########################################################################################################################

    #region ##### GameMgr ##########################################################################################################################
    /// <summary>
    /// Each access goes through the Match singleton, so these resolve to the current game manager
    /// at call time instead of one cached at Init.
    /// </summary>
    GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    GameInfo gameInfo { get { return gameMgr.gameInfo; } }
    GameInterface gameInterface { get { return gameMgr.gameInterface; } }
    #endregion ##########################################################################################################################

    #endregion ##########################################################################################################################

    #region ########## event ##########
    /// <summary>
    /// Opens the pause popup and tells the game interface to call time; when no pause popup was
    /// loaded, nothing happens.
    /// </summary>
    void OnTime()
    {
        if (pausePopupUI != null)
        {
            pausePopupUI.SetActive(true);
            gameInterface.OnTime(true, true);
        }
    }

    /// <summary>
    /// This object-array overload lets OnTime be attached as the "OnGamePause" interface delegate.
    /// </summary>
    void OnTime(object[] args)
    {
        OnTime();
    }

    void OnOpenConfig()
    {
        if (optionUI != null)
        {
            optionUI.OnOpen();
        }
    }
    #endregion ##########################################################################################################################

    #region ########## public ##########
    #region ##### UIManager ##########################################################################################################################
    public override void Init()
    {
        // state ui list
        stateUIs = new GameStateUI();

        // The slots are sized before base.Init and before any LoadUI, because LoadUI places each
        // panel by its MatchUI index.
        NewBases((int)MatchUI.Max);

        base.Init();

        //------------------------------------------
        startUI = LoadUI<GameHRModeStartUI>(MatchUI.Start, "StartTimerUI");
        gameMenuUI = LoadUI<MatchGameMenuUI>(MatchUI.GameMenu, "GameMenuUI");
        timerUI = LoadUI<GameHRTimerUI>(MatchUI.Timer, "TimerUI");
        recordUI = LoadUI<GameHRModeRecordUI>(MatchUI.Record, "RecordUI");
        buffUI = LoadUI<GameHRModeBuffUI>(MatchUI.BuffItem, "BuffItemUI");
        hrHitResultUI = LoadUI<GameHRModeHitResultUI>(MatchUI.HRHitResult, "HRHitResultUI");
        specialBallUI = LoadUI<GameHRModeSpecialBallUI>(MatchUI.SpecialBall, "SpecialBallUI");
        bullsEyeUI = LoadUI<GameHRModeBullsEyeUI>(MatchUI.BullsEye, "BullsEyeUI");
        burningUI = LoadUI<GameHRModeBurningUI>(MatchUI.Burning, "BurningUI");
        batterAdmissionUI = LoadUI<GameBatterAdmissionUI>(MatchUI.BatterAdmission, "BatterAdmissionUI");
        pausePopupUI = LoadUI<MatchPausePopupUI>(MatchUI.Pause, "PausePopupUI");
        hitResultUI = LoadUI<MatchHitResultUI>(MatchUI.HitResult, "HitResultUI");
        optionUI = LoadUI<GameOptionUI>(MatchUI.Option, "OptionUI");
        endingUI = LoadUI<GameHRModeEndingUI>(MatchUI.Ending, "EndingUI");

        // Every loaded panel starts hidden; panels are shown later by their own state callbacks or
        // events.
        SetActiveAll(false);

        #region Game Menu
        if (gameMenuUI != null)
        {
            // The menu's time button and the pause event share the same OnTime path.
            gameMenuUI.onTime = OnTime;
        }
        #endregion

        #region Pause
        if (pausePopupUI != null)
        {
            pausePopupUI.onClickConfig = OnOpenConfig;

            // A game pause opens the popup the same way the menu's time button does.
            gameMgr.gameInterface.AttachDelegate("OnGamePause", OnTime);
        }
        #endregion
    }

    public override void Clear()
    {
        // After Clear, stateUIs is null, and the null checks in OnEnter, OnUpdate and OnExit then
        // skip forwarding.
        stateUIs.Clear();
        stateUIs = null;

        startUI = null;
        gameMenuUI = null;
        timerUI = null;
        recordUI = null;
        buffUI = null;
        hrHitResultUI = null;
        specialBallUI = null;
        burningUI = null;
        pausePopupUI = null;
        hitResultUI = null;
        optionUI = null;

        base.Clear();
    }

    public void Update()
    {
    }
    #endregion ##########################################################################################################################
    #endregion ##########################################################################################################################

    #region ########## private ##########
    /// <summary>
    /// Activates the panel in the slot for type from the resource path, and registers it in
    /// stateUIs when its object has an IGameStateUI component. A null panel is returned as is and
    /// is not registered.
    /// </summary>
    T LoadUI<T>(MatchUI type, string path) where T : UIBase
    {
        var ui = Active<T>((int)type, new UIResc(path));

        if (stateUIs != null)
        {
            var stateUI = ui != null ? ui.GetComponent<IGameStateUI>() : null;
            if (stateUI != null)
            {
                stateUIs.Add(stateUI);
            }
        }

        return ui;
    }

    #region ##### Setting #######################################################################################
    /// <summary>
    /// These play UI click sounds through AppSound; OnTimeSound instead plays the call-time effect
    /// through the game's sound manager.
    /// </summary>
    public void OnClickOKSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true);
    }

    public void OnClickCancelSound()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel, true);
    }

    public void OnSelectSound()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect, true);
    }

    public void OnTimeSound()
    {
        gameMgr.gameSound.PlaySound(EffectSoundType.CallTime);
    }
    #endregion
    #endregion ##########################################################################################################################

    #region ##### IGameStateUI ##########################################################################################################################
    public void OnEnter(StateType state)
    {
        SetActive(state);
        // When the manager ends up hidden, the children get no OnEnter for this state.
        if (isActive == false) { return; }

        // detail
        if (stateUIs != null) { stateUIs.OnEnter(state); }

    }

    public void OnUpdate(StateType state)
    {
        // Unlike OnEnter, updates are forwarded even while the manager is hidden.
        if (stateUIs != null) { stateUIs.OnUpdate(state); }
    }
    public void OnExit(StateType state)
    {
        // Exits are also forwarded whether or not the manager is shown.
        if (stateUIs != null) { stateUIs.OnExit(state); }
    }

    public void SetActive(StateType state)
    {
        bool bActive = false;

        // Each listed state shows the manager only when gameMgr.isHomerunMode is true. Any state
        // not listed hides it regardless of mode.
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

                bActive = gameMgr.isHomerunMode;
                break;
        }

        SetActive(bActive);
    }
    #endregion ##########################################################################################################################
}
