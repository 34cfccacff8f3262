/*
 * Keeps the in-match UI panels in slots indexed by the UI enum and creates each panel on request
 * through the inherited Active call. Each panel that Active returns is added to a GameStateUI, and
 * the state-machine callbacks OnEnter, OnUpdate and OnExit are passed on to that GameStateUI. Init
 * must run first: it sizes the slot table to UI.Max before the base init, then creates the
 * GameStateUI that the Active* methods add to. Some panels are also attached to named
 * GameInterface delegates, so camera-resize, pitch or stadium home run events reach them. Clear
 * releases the GameStateUI before the base clear, and CreateModuleUI maps a play module type to a
 * module UI object bound to this manager.
 */
using UnityEngine;
using Match;

public class GamePlaySceneUI : UIManager, IGameStateUI
{
    /// <summary>
    /// Slot indices into the base panel table; Max is the count passed to NewBases in Init, so any
    /// new panel value must sit before Max.
    /// </summary>
    public enum UI : int
    {
        GamePlay, ActionPlay, SimulPlay, VersusPlay
      , BatterControl, RunnerControl, PitcherControl, DefenderControl
      , TurnVersusPlay, HRModePlay, HRDerbyPlay
      , StadiumDisplay, StadiumTime, StadiumHR
      , Max,
    }

    /// <summary>
    /// Created in Init and set to null in Clear; the Active* and DeActive* methods that register
    /// panels dereference it without a check, so they must run between those two calls.
    /// </summary>
    public GameStateUI gameStateUI { get; private set; }

    /// <summary>
    /// These shortcuts are evaluated on every access and cache nothing here, so they always read
    /// the managers' current values.
    /// </summary>
    public GameManager gameMgr { get { return Instance.gameMgr; } }
    public DataManager dataMgr { get { return Instance.dataMgr; } }
    public GameInterface gameInterface { get { return gameMgr.gameInterface; } }
    public Team defenseTeam { get { return gameMgr.defenseTeam; } }
    public Team attackTeam { get { return gameMgr.attackTeam; } }
    /// <summary>
    /// Uses the current AppScene when its type is GamePlayScene; otherwise it falls back to a
    /// FindObjectOfType search, which returns null when no such object exists.
    /// </summary>
    public GamePlayScene gamePlayScene
    {
        get
        {
            if (AppScene.sceneType == SceneType.GamePlayScene)
                return AppScene.scene as GamePlayScene;

            return GameObject.FindObjectOfType<GamePlayScene>();
        }
    }

    /// <summary>
    /// Null whenever no GamePlayScene is found, so callers must check the result before using it.
    /// </summary>
    public GamePlaySceneProtocol sceneProtocol
    {
        get
        {
            if (this.gamePlayScene != null)
                return this.gamePlayScene.sceneProtocol;

            return null;
        }
    }

    /// <summary>
    /// Typed accessors over the slot table through At, keyed by the same UI indices that the
    /// Active* methods fill.
    /// </summary>
    public MatchGamePlayUI uiGamePlay { get { return this.At<MatchGamePlayUI>((int)UI.GamePlay); } }
    public MatchActionPlayUI uiActionPlay { get { return this.At<MatchActionPlayUI>((int)UI.ActionPlay); } }
    public MatchPitcherUI uiPitcherCtrl { get { return this.At<MatchPitcherUI>((int)UI.PitcherControl); } }
    public MatchBatterUI uiBatterCtrl { get { return this.At<MatchBatterUI>((int)UI.BatterControl); } }
    public MatchDefenderUI uiDefenderCtrl { get { return this.At<MatchDefenderUI>((int)UI.DefenderControl); } }
    public MatchRunnerUI uiRunnerCtrl { get { return this.At<MatchRunnerUI>((int)UI.RunnerControl); } }
    public GameTurnVersusPlayUI uiTurnVersus { get { return this.At<GameTurnVersusPlayUI>((int)UI.TurnVersusPlay); } }
    public GameHRModePlayUI uiHRMode { get { return this.At<GameHRModePlayUI>((int)UI.HRModePlay); } }
    public GameHRDerbyPlayUI uiHRDerby { get { return this.At<GameHRDerbyPlayUI>((int)UI.HRDerbyPlay); } }

    //---------------------------------------------
    // Methods

    public override void Init()
    {
        // Sizes the slot table to UI.Max before base.Init; every index used by the accessors and
        // the Active* methods must be below this count.
        this.NewBases((int)UI.Max);

        base.Init();

        // Created after base.Init so that panels activated later have a GameStateUI to register
        // with.
        this.gameStateUI = new GameStateUI();

        // Resets the static GameUISetting flags on each Init, because static fields keep their
        // values from the previous match.
        GameUISetting.Initialize();
    }

    public override void Clear()
    {
        // The null check skips this step on a repeated Clear, or on a Clear that runs before Init.
        if (this.gameStateUI != null)
        {
            this.gameStateUI.Clear();
            this.gameStateUI = null;
        }

        base.Clear();
    }

    /// <summary>
    /// Returns a new module UI bound to this manager for the given play mode; any PlayModuleType
    /// not listed falls through to null, so callers must handle null.
    /// </summary>
    public ModuleUI CreateModuleUI(PlayModuleType type)
    {
        switch (type)
        {
            case PlayModuleType.Single:         return new SinglePlayModuleUI(this);
            case PlayModuleType.SingleView:     return new SingleViewPlayModuleUI(this);
            case PlayModuleType.SingleAI:       return new SingleAIPlayModuleUI(this);
            case PlayModuleType.Network:        return new NetPlayModuleUI(this);
            case PlayModuleType.NetworkView:    return new NetViewPlayModuleUI(this);
            case PlayModuleType.NetworkAI:      return new NetAIPlayModuleUI(this);
            case PlayModuleType.TurnVersus:     return new TurnVersusPlayModuleUI(this);
            case PlayModuleType.HomerunMode:    return new HomerunModeModuleUI(this);
            case PlayModuleType.HomerunDerby:   return new HomerunDerbyModuleUI(this);
            case PlayModuleType.Tutorial:       return new TutorialModeulUI(this);
            case PlayModuleType.ClubOccupy:     return new ClubOccupyPlayModuleUI(this);
            case PlayModuleType.ClubOccupyView: return new ClubOccupyViewModuleUI(this);
            case PlayModuleType.ClubOccupyAI:   return new ClubOccupyAIModuleUI(this);
        }

        return null;
    }

    //---------------------------------------------
    //-- Game Play UI
    //---------------------------------------------

    public void ActiveGamePlayUI()
    {
        // The same pattern repeats in each Active* method below: request the slot with a resource
        // path, then register the result with gameStateUI only when Active returns a panel.
        var ui = this.Active<MatchGamePlayUI>((int)UI.GamePlay
            , new UIResc("GamePlay/GamePlayUI"), null, false, true);

        if (ui != null)
        {
            gameStateUI.Add(ui);
        }
    }

    public void ActiveActionPlayUI()
    {
        var ui = this.Active<MatchActionPlayUI>((int)UI.ActionPlay
            , new UIResc("GamePlay/ActionPlayUI"), null, false, true);

        if (ui != null)
        {
            gameStateUI.Add(ui);
        }
    }

    public void ActiveSimulPlayUI()
    {
        var ui = this.Active<MatchSimulPlayUI>((int)UI.SimulPlay
            , new UIResc("GamePlay/SimulPlayUI"), null, false, true);

        if (ui != null)
        {
            gameStateUI.Add(ui);
        }
    }

    public void ActiveVersusPlayUI()
    {
        var ui = this.Active<GameVersusPlayUI>((int)UI.VersusPlay
            , new UIResc("GamePlay/VersusPlayUI"), null, false, true);

        if (ui != null)
        {
            gameStateUI.Add(ui);
        }
    }

    //---------------------------------------------
    //-- Game Control UI
    //---------------------------------------------

    public void ActiveBatterControl()
    {
        var ui = this.Active<MatchBatterUI>((int)UI.BatterControl
            , new UIResc("GamePlay/BatterUI"), null, false, true);

        if (ui != null)
        {
            gameStateUI.Add(ui);

            // The batter panel uses AttachDelegate for the strike-zone resize event; the pitcher
            // panel attaches its own handler to the same event name.
            this.gameInterface.AttachDelegate("OnResizeStrikeZone", ui.OnCamChange);
        }
    }

    public void ActiveRunnerControl()
    {
        var ui = this.Active<MatchRunnerUI>((int)UI.RunnerControl
            , new UIResc("GamePlay/RunnerUI"), null, false, true);

        if (ui != null)
        {
            gameStateUI.Add(ui);
        }
    }

    public void ActivePitcherControl()
    {
        var ui = this.Active<MatchPitcherUI>((int)UI.PitcherControl
            , new UIResc("GamePlay/PitcherUI"), null, false, true);

        if (ui != null)
        {
            gameStateUI.Add(ui);

            // The pitcher panel receives OnPitch through AddDelegate and strike-zone resizing
            // through AttachDelegate, the same resize event the batter panel uses.
            this.gameInterface.AddDelegate("OnPitch", ui.OnPitch);
            this.gameInterface.AttachDelegate("OnResizeStrikeZone", ui.OnCamChange);
        }
    }

    public void ActiveDefenderControl()
    {
        var ui = this.Active<MatchDefenderUI>((int)UI.DefenderControl
            , new UIResc("GamePlay/DefenderUI"), null, false, true);

        if (ui != null)
        {
            gameStateUI.Add(ui);
        }
    }

    //---------------------------------------------
    //-- TurnVersus UI
    //---------------------------------------------

    public void ActiveTurnVersusPlayUI()
    {
        var ui = this.Active<GameTurnVersusPlayUI>((int)UI.TurnVersusPlay
            , new UIResc("GamePlay/TurnVersusPlayUI"), null, false, true);

        if (ui != null)
        {
            gameStateUI.Add(ui);
        }
    }

    //---------------------------------------------
    //-- Home Run UI
    //---------------------------------------------
    public void ActiveHRModePlayUI()
    {
        var ui = this.Active<GameHRModePlayUI>((int)UI.HRModePlay
            , new UIResc("GamePlay/HRModePlayUI"), null, false, true);

        if (ui != null)
        {
            gameStateUI.Add(ui);
        }
    }

    public void ActiveHRDerbyPlayUI()
    {
        var ui = this.Active<GameHRDerbyPlayUI>((int)UI.HRDerbyPlay
            , new UIResc("GamePlay/HRDerbyPlayUI"), null, false, true);

        if (ui != null)
        {
            gameStateUI.Add(ui);
        }
    }

    //---------------------------------------------
    //-- Stadium UI
    //---------------------------------------------

    public void ActiveStadiumDisplayUI()
    {
    }

    public void ActiveStadiumTimeUI()
    {
    }

    public void ActiveStadiumHRUI()
    {
        // Loads the panel from the current stadium data's displayPath, passes the stadium object
        // as the extra Active argument, and then routes OnStadiumHR events to the panel's Set
        // handler.
        var ui = this.Active<StadiumHRUI> ((int)UI.StadiumHR,
                                           new UIResc (this.gameMgr.stadiumMgr.stadiumData.displayPath),
                                           Instance.gameMgr.stadiumMgr.stadium, false, true);

        if (ui != null)
        {
            gameStateUI.Add(ui);

            this.gameInterface.AddDelegate ("OnStadiumHR", ui.Set);
        }
    }

    public void DeActiveStadiumDisplayUI()
    {
        // A displayPath equal to "0" makes the method return without touching the StadiumDisplay
        // slot.
        if (this.gameMgr.stadiumMgr.stadiumData.displayPath.Equals ("0"))
            return;

        // Here Active is called with the flags true/false and a resource built with false, to
        // obtain the slot's panel; the panel's GameObject is then destroyed immediately and the
        // panel removed from gameStateUI.
        var ui = this.Active<StadiumDisplayUI> ((int)UI.StadiumDisplay
                                                , new UIResc (this.gameMgr.stadiumMgr.stadiumData.displayPath, false)
                                                , Instance.gameMgr.stadiumMgr.stadium, true, false);
        if (ui != null) 
        {
            GameObject.DestroyImmediate (ui.gameObject);
            gameStateUI.Del(ui);
        }
    }

    public void DeActiveStadiumTimeUI()
    {
        // Same teardown as DeActiveStadiumDisplayUI, keyed on timePath and the StadiumTime slot.
        if (this.gameMgr.stadiumMgr.stadiumData.timePath.Equals ("0"))
            return;

        var ui = this.Active<StadiumTimeUI> ((int)UI.StadiumTime
                                             , new UIResc (this.gameMgr.stadiumMgr.stadiumData.timePath, false)
                                             , Instance.gameMgr.stadiumMgr.stadium, true, false);
        if (ui != null) 
        {
            GameObject.DestroyImmediate (ui.gameObject);
            gameStateUI.Del (ui);
        }
    }

    //---------------------------------------------
    //---------------------------------------------

    public void OnEnter(StateType state)
    {
        // These three forwarders do nothing before Init or after Clear, because gameStateUI is
        // null then.
        if (this.gameStateUI != null)
            this.gameStateUI.OnEnter(state);
    }

    public void OnUpdate(StateType state)
    {
        if (this.gameStateUI != null)
            this.gameStateUI.OnUpdate(state);
    }

    public void OnExit(StateType state)
    {
        if (this.gameStateUI != null)
            this.gameStateUI.OnExit(state);
    }

    public void OnModuleChange(PlayModuleType module)
    {
    }
}
