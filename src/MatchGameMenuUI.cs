/*
 * Drives the in-match menu buttons: reserving a switch to simulation, view or manual play,
 * changing the camera, changing a player, time, and two bench-clearing test buttons. Init builds a
 * state manager whose states depend on the play module type. OnEnter first decides from the game
 * state whether the menu is visible; only then does it enter the state chosen by GetState. Each
 * state's Enter shows its own buttons, and its Exit hides them all. The three reservation handlers
 * exclude one another: each clears the other two markers, toggles its own, and tells the game
 * interface.
 */
using UnityEngine;

public class MatchGameMenuUI : UIBase, Match.IGameStateUI
{
  /// <summary>
  /// Groups a button with its description label and reservation marker. Each static helper returns
  /// quietly on a null item and skips null parts.
  /// </summary>
  [System.Serializable]
  public class ButtonItem
  {
    public UIButton button_Object;
    public UILabel label_Desc;
    public GameObject object_Reservation;

    #region Variables
    /// <summary>
    /// Reservation state is nothing but the marker's active flag, so showing or hiding the marker
    /// is the same as setting or clearing the reservation.
    /// </summary>
    public bool IsReservation
    {
      get { return object_Reservation.activeSelf; }
    }
    #endregion //Variables

    #region Custom Codes
    /// <summary>
    /// Sets the button's visibility and the marker's visibility together; callers pass false for
    /// bReserve to clear a reservation.
    /// </summary>
    public static void Refresh(MatchGameMenuUI.ButtonItem item, bool bActive, bool bReserve)
    {
      if(null == item)
        return;

      if(null != item.button_Object)
        UIUtil.SetActive(item.button_Object, bActive);
      if(null != item.object_Reservation)
        UIUtil.SetActive(item.object_Reservation, bReserve);
    }

    public static void SetDesc(MatchGameMenuUI.ButtonItem item, int descNO)
    {
      SetDesc(item, Manage.Utility.GetString(descNO));
    }

    /// <summary>
    /// A null or empty message hides the label; the label text is still set afterwards.
    /// </summary>
    public static void SetDesc(MatchGameMenuUI.ButtonItem item, string descMsg)
    {
      if(null == item)
        return;

      if(null != item.label_Desc)
      {
        UIUtil.SetActive(item.label_Desc, !string.IsNullOrEmpty(descMsg));
        UIUtil.SetLabel(item.label_Desc, descMsg);
      }
    }

    public static void SetActive(MatchGameMenuUI.ButtonItem item, bool bActive)
    {
      if(null == item)
        return;

      if(null != item.button_Object)
        UIUtil.SetActive(item.button_Object, bActive);
    }

    /// <summary>
    /// Greys out or re-enables the button without changing whether it is shown.
    /// </summary>
    public static void SetEnable(MatchGameMenuUI.ButtonItem item, bool bEnable)
    {
      if(null == item)
        return;

      if(null != item.button_Object)
        item.button_Object.isEnabled = bEnable;
    }

    public void OnReserve(bool bReserve)
    {
      if(null != object_Reservation)
        UIUtil.SetActive(object_Reservation, bReserve);
    }
    #endregion //Custom Codes
  }

  #region UI Binding Variables
  [SerializeField] private UIGrid grid_Root;
  [SerializeField] private ButtonItem item_ReserveSimul;
  [SerializeField] private ButtonItem item_ReserveView;
  [SerializeField] private ButtonItem item_ReserveManual;
  [SerializeField] private ButtonItem item_ChangeCamera;
  [SerializeField] private ButtonItem item_ChangePlayer;
  [SerializeField] private ButtonItem item_Time;
  [SerializeField] private ButtonItem item_DEV_BC_S;
  [SerializeField] private ButtonItem item_DEV_BC_E;
  #endregion //UI Binding Variables

  /// <summary>
  /// Assigned by the owner of this menu; OnTime and OnPlayerChange invoke their actions only when
  /// set.
  /// </summary>
  public System.Action onReserve_Simul;
  public System.Action onReserve_View;
  public System.Action onReserve_Manual;
  public System.Action onTime;
  public System.Action onCameraChange;
  public System.Action onPlayerChange;

  #region Variables
  /// <summary>
  /// Created in Init; while null, OnEnter and OnUpdate skip it.
  /// </summary>
  private TStateManager<ButtonState> stateMgr { get; set; }
  private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
  private Match.GameInterface gameInterface { get { return gameMgr.gameInterface; } }
  private Match.PlayModuleType currModuleType { get { return gameMgr.curModuleType; } }
  private string camNO { get { return GetCameraNO(); } }

  private int pauseCount
  {
    // Reads the local side's count: the away team's count when the away team is the player's team,
    // otherwise the home team's.
    get { return !gameMgr.awayTeam.isMyTeam ? gameMgr.homeTeam.pauseCount : gameMgr.awayTeam.pauseCount; }
  }

  private int maxPauseCount
  {
    get { return GameCommonTBL.GetData(GameCommonData.PVPSubstitueLimitCount); }
  }
  #endregion //Variables

  public enum ButtonState
  {
    None = 0,

    Manual,     //직접조종
    View,       //관전
    Simulation, //ai vs ai
  }

  #region UI Codes
  public override void Init()
  {
    base.Init();

    // All three reservation buttons share the same description string id.
    ButtonItem.SetDesc(item_ReserveSimul, 910043);
    ButtonItem.SetDesc(item_ReserveView, 910043);
    ButtonItem.SetDesc(item_ReserveManual, 910043);

    // After a switch to simulation, the manual reservation marker is cleared (see
    // OnChangeSimulModule).
    gameInterface.AddDelegate("OnChangeSimulation", OnChangeSimulModule);

    // Hides every button so nothing shows before the first state's Enter.
    SetInactiveAll();

    stateMgr = new TStateManager<ButtonState>();
    // Each module registers only the states it can reach through GetState. A module not listed
    // here, such as NetworkAI, registers no state at all.
    switch (currModuleType)
    {
    case Match.PlayModuleType.Single:
    case Match.PlayModuleType.SingleView:
    case Match.PlayModuleType.ClubOccupy:
    case Match.PlayModuleType.ClubOccupyView:
      {
        stateMgr.Add(ButtonState.Manual, new SingleManual(this));
        stateMgr.Add(ButtonState.View, new SingleView(this));
      }
      break;

    case Match.PlayModuleType.SingleAI:
    case Match.PlayModuleType.ClubOccupyAI:
      {
        stateMgr.Add(ButtonState.Simulation, new SingleAI(this));
      }
      break;

    case Match.PlayModuleType.Network:
    case Match.PlayModuleType.NetworkView:
      {
        stateMgr.Add(ButtonState.Manual, new VersusManual(this));
        stateMgr.Add(ButtonState.View, new VersusView(this));
      }
      break;

    case Match.PlayModuleType.TurnVersus:
    case Match.PlayModuleType.Tutorial:
      {
        stateMgr.Add(ButtonState.Manual, new Tutorial(this));
      }
      break;

    case Match.PlayModuleType.HomerunDerby:
    case Match.PlayModuleType.HomerunMode:
      {
        stateMgr.Add(ButtonState.Manual, new HRMode(this));
      }
      break;
    }
  }

  /// <summary>
  /// Forces the grid to lay out again after buttons are shown or hidden.
  /// </summary>
  private void Reposition()
  {
    if (grid_Root != null)
    {
      grid_Root.repositionNow = true;
      grid_Root.Reposition();
    }
  }

  /// <summary>
  /// Maps the current module to a button state. Modules not named here fall to Manual, which is not
  /// registered for some modules in Init.
  /// </summary>
  private ButtonState GetState()
  {
    switch (currModuleType)
    {
    case Match.PlayModuleType.SingleAI:
    case Match.PlayModuleType.ClubOccupyAI:
      {
        return ButtonState.Simulation;
      }

    case Match.PlayModuleType.SingleView:
    case Match.PlayModuleType.NetworkView:
    case Match.PlayModuleType.ClubOccupyView:
      {
        return ButtonState.View;
      }

    default:
      {
        return ButtonState.Manual;
      }
    }
  }

  private void SetInactiveAll()
  {
    ButtonItem.SetActive(item_ReserveSimul, false);
    ButtonItem.SetActive(item_ReserveView, false);
    ButtonItem.SetActive(item_ReserveManual, false);
    ButtonItem.SetActive(item_ChangeCamera, false);
    ButtonItem.SetActive(item_ChangePlayer, false);
    ButtonItem.SetActive(item_Time, false);
    ButtonItem.SetActive(item_DEV_BC_S, false);
    ButtonItem.SetActive(item_DEV_BC_E, false);

    Reposition();
  }

  /// <summary>
  /// curCameraNO is shown one-based. For example, camera index 2 displays "3"; index 10 or higher
  /// gives 11 or more, which shows string 910082 instead of a number.
  /// </summary>
  private string GetCameraNO()
  {
    int cameraNO = gameMgr.gameCamera.curCameraNO + 1;
    return cameraNO >= 11 ? Manage.Utility.GetString(910082) : cameraNO.ToString();
  }
  #endregion //UI Codes

  #region Custom Codes
  public void OnTime()
  {
    if (onTime != null)
      onTime();
  }

  /// <summary>
  /// Clears the other two markers first. A press while reserved cancels the module change.
  /// Otherwise the simulation request is always sent, but the marker only appears outside
  /// PitchAndSteal and BenchClearing_Test.
  /// </summary>
  public void OnReserve_Simul()
  {
    item_ReserveManual.OnReserve(false);
    item_ReserveView.OnReserve(false);

    if (item_ReserveSimul.IsReservation)
    {
      item_ReserveSimul.OnReserve(false);
      gameInterface.OnCancleModuleChange();
    }
    else
    {
      item_ReserveSimul.OnReserve(gameMgr.GetGameState() != Match.StateType.PitchAndSteal && gameMgr.GetGameState() != Match.StateType.BenchClearing_Test);
      gameInterface.OnSimulataionMode(true);
    }
  }

  public void OnReserve_View()
  {
    item_ReserveManual.OnReserve(false);
    item_ReserveSimul.OnReserve(false);

    if (item_ReserveView.IsReservation)
    {
      item_ReserveView.OnReserve(false);
      gameInterface.OnCancleModuleChange();
    }
    else
    {
      // In a non-local game the marker always appears. In a local game it follows the same state
      // rule as OnReserve_Simul.
      bool canReservation = true;
      if(gameMgr.isLocalGame)
        canReservation = (gameMgr.GetGameState() != Match.StateType.PitchAndSteal && gameMgr.GetGameState() != Match.StateType.BenchClearing_Test);

      item_ReserveView.OnReserve(canReservation);
      gameInterface.OnViewMode(true);
    }
  }

  public void OnReserve_Manual()
  {
    item_ReserveView.OnReserve(false);
    item_ReserveSimul.OnReserve(false);

    if (item_ReserveManual.IsReservation)
    {
      item_ReserveManual.OnReserve(false);
      gameInterface.OnCancleModuleChange();
    }
    else
    {
      // The same rule as OnReserve_View, applied to the manual reservation.
      bool canReservation = true;
      if(gameMgr.isLocalGame)
        canReservation = (gameMgr.GetGameState() != Match.StateType.PitchAndSteal && gameMgr.GetGameState() != Match.StateType.BenchClearing_Test);

      item_ReserveManual.OnReserve(canReservation);
      gameInterface.OnManualMode(true);
    }
  }

  public void OnCameraChagne()
  {
    gameInterface.OnViewCamChange();
    // The game interface changes the camera first, so camNO reads the new camera number for the
    // label.
    ButtonItem.SetDesc(item_ChangeCamera, camNO);
  }

  public void OnPlayerChange()
  {
    if (onPlayerChange != null)
      onPlayerChange();
  }

  /// <summary>
  /// The delegate arguments are ignored; only the manual reservation marker is cleared.
  /// </summary>
  private void OnChangeSimulModule(params object[] args)
  {
    item_ReserveManual.OnReserve(false);
  }

  /// <summary>
  /// Bench clearing can start only from PitchAndSteal, and OnBCEnd returns to PitchAndSteal only
  /// from BenchClearing_Test, so the two buttons cannot jump between other states.
  /// </summary>
  public void OnBCStart()
  {
    if (gameMgr.GetGameState() == Match.StateType.PitchAndSteal)
      gameMgr.SetGameState(Match.StateType.BenchClearing_Test, true);
  }

  public void OnBCEnd()
  {
    if (gameMgr.GetGameState() == Match.StateType.BenchClearing_Test)
      gameMgr.SetGameState(Match.StateType.PitchAndSteal);
  }
  #endregion //Custom Codes

  #region IGameStateUI Implement
  public void OnEnter(Match.StateType state)
  {
    // Visibility is set before anything else. A hidden menu returns here, so no button state is
    // entered for it.
    SetActive(state);

    if (!isActive)
      return;

    if (stateMgr != null)
      stateMgr.ChangeState(GetState(), true);
  }

  public void OnUpdate(Match.StateType state)
  {
    // Runs on every update whether or not the menu is visible; every state's Execute shown here is
    // empty.
    if (stateMgr != null)
      stateMgr.Update();
  }

  public void OnExit(Match.StateType state)
  {
  }

  public void SetActive(Match.StateType state)
  {
    // States not listed keep the menu hidden. Pitching states show it except in NetworkAI; Hit
    // through ControlEnd show it only in non-network games; bench clearing always shows it.
    bool bActive = false;

    switch (state)
    {
    case Match.StateType.PitchAndSteal:
    case Match.StateType.ThrowWait:
    case Match.StateType.ThrowStart:
    case Match.StateType.Throw:
      {
        bActive = currModuleType != Match.PlayModuleType.NetworkAI;
      }
      break;

    case Match.StateType.Hit:
    case Match.StateType.Hold:
    case Match.StateType.Control:
    case Match.StateType.ControlEnd:
      {
        bActive = !gameMgr.isNetworkGame;
      }
      break;

    case Match.StateType.BenchClearing_Test:
      bActive = true;
      break;
    }

    SetActive(bActive);
  }

  /// <summary>
  /// Button set for manual play in single and club-occupy modules: simulation and view
  /// reservations, camera, time and the bench-clearing test buttons.
  /// </summary>
  public class SingleManual : IState
  {
    public MatchGameMenuUI parents;

    public SingleManual(MatchGameMenuUI _parents)
    {
      parents = _parents;
    }

    public void Enter()
    {
      if (parents == null)
        return;

      Match.StateType stateType = parents.gameMgr.GetGameState();

      // A marker survives re-entry except in PitchAndSteal, where it is cleared. For example, a
      // simulation reservation stays marked on entering Throw but is dropped on entering
      // PitchAndSteal.
      ButtonItem.Refresh(parents.item_ReserveSimul, true, stateType != Match.StateType.PitchAndSteal ? parents.item_ReserveSimul.IsReservation : false);
      ButtonItem.Refresh(parents.item_ReserveView, true, stateType != Match.StateType.PitchAndSteal ? parents.item_ReserveView.IsReservation : false);
      ButtonItem.Refresh(parents.item_ChangeCamera, true, false);
      ButtonItem.Refresh(parents.item_Time, true, false);

      ButtonItem.Refresh(parents.item_DEV_BC_S, true, false);
      ButtonItem.Refresh(parents.item_DEV_BC_E, true, false);

      ButtonItem.SetDesc(parents.item_ChangeCamera, parents.camNO);
      // Overrides the Refresh above. The camera button shows only when the state's enum value lies
      // between PitchAndSteal and Throw inclusive, so this depends on the order of StateType.
      ButtonItem.SetActive(parents.item_ChangeCamera, (int)Match.StateType.PitchAndSteal <= ((int)stateType) && ((int)stateType <= (int)Match.StateType.Throw));

      parents.Reposition();
    }

    public void Execute() { }
    /// <summary>
    /// Hides every button, so the next state's Enter starts from an empty grid.
    /// </summary>
    public void Exit()
    {
      if (parents != null)
      {
        parents.SetInactiveAll();
        parents.Reposition();
      }
    }
  }

  /// <summary>
  /// Mirror of SingleManual for watching: the manual reservation replaces the view reservation.
  /// </summary>
  public class SingleView : IState
  {
    public MatchGameMenuUI parents;

    public SingleView(MatchGameMenuUI _parents)
    {
      parents = _parents;
    }

    public void Enter()
    {
      if (parents == null)
        return;

      Match.StateType stateType = parents.gameMgr.GetGameState();

      ButtonItem.Refresh(parents.item_ReserveSimul, true, stateType != Match.StateType.PitchAndSteal ? parents.item_ReserveSimul.IsReservation : false);
      ButtonItem.Refresh(parents.item_ReserveManual, true, stateType != Match.StateType.PitchAndSteal ? parents.item_ReserveManual.IsReservation : false);
      ButtonItem.Refresh(parents.item_ChangeCamera, true, false);
      ButtonItem.Refresh(parents.item_Time, true, false);

      ButtonItem.Refresh(parents.item_DEV_BC_S, true, false);
      ButtonItem.Refresh(parents.item_DEV_BC_E, true, false);

      ButtonItem.SetDesc(parents.item_ChangeCamera, parents.camNO);
      ButtonItem.SetActive(parents.item_ChangeCamera, (int)Match.StateType.PitchAndSteal <= ((int)stateType) && ((int)stateType <= (int)Match.StateType.Throw));

      parents.Reposition();
    }

    public void Execute() { }
    public void Exit()
    {
      if (parents != null)
      {
        parents.SetInactiveAll();
        parents.Reposition();
      }
    }
  }

  /// <summary>
  /// Simulation play shows only the manual reservation, time and the bench-clearing buttons; there
  /// is no camera button.
  /// </summary>
  public class SingleAI : IState
  {
    public MatchGameMenuUI parents;

    public SingleAI(MatchGameMenuUI _parents)
    {
      parents = _parents;
    }

    public void Enter()
    {
      if (parents == null)
        return;

      Match.StateType stateType = parents.gameMgr.GetGameState();

      ButtonItem.Refresh(parents.item_ReserveManual, true, stateType != Match.StateType.PitchAndSteal ? parents.item_ReserveManual.IsReservation : false);
      ButtonItem.Refresh(parents.item_Time, true, false);

      ButtonItem.Refresh(parents.item_DEV_BC_S, true, false);
      ButtonItem.Refresh(parents.item_DEV_BC_E, true, false);

      parents.Reposition();
    }

    public void Execute() { }
    public void Exit()
    {
      if (parents != null)
      {
        parents.SetInactiveAll();
        parents.Reposition();
      }
    }
  }

  /// <summary>
  /// Network manual play: view reservation, camera and player change. There is no time button and
  /// no bench-clearing button.
  /// </summary>
  public class VersusManual : IState
  {
    public MatchGameMenuUI parents;

    public VersusManual(MatchGameMenuUI _parents)
    {
      parents = _parents;
    }

    public void Enter()
    {
      if (parents == null)
        return;

      Match.StateType stateType = parents.gameMgr.GetGameState();

      ButtonItem.Refresh(parents.item_ReserveView, true, stateType != Match.StateType.PitchAndSteal ? parents.item_ReserveView.IsReservation : false);
      ButtonItem.Refresh(parents.item_ChangeCamera, true, false);
      ButtonItem.Refresh(parents.item_ChangePlayer, true, false);

      ButtonItem.SetDesc(parents.item_ChangeCamera, parents.camNO);
      // Shown as pauseCount over the table limit; for example, a pauseCount of 2 and a limit of 3
      // read "2/3".
      ButtonItem.SetDesc(parents.item_ChangePlayer, string.Format("{0}/{1}", parents.pauseCount, parents.maxPauseCount));
      // Player change is offered only in PitchAndSteal, and only while pauseCount is above zero.
      ButtonItem.SetActive(parents.item_ChangePlayer, 0 < parents.pauseCount && stateType == Match.StateType.PitchAndSteal);
      ButtonItem.SetActive(parents.item_ChangeCamera, (int)Match.StateType.PitchAndSteal <= ((int)stateType) && ((int)stateType <= (int)Match.StateType.Throw));

      parents.Reposition();
    }

    public void Execute() { }
    public void Exit()
    {
      if (parents != null)
      {
        parents.SetInactiveAll();
        parents.Reposition();
      }
    }
  }

  /// <summary>
  /// Network viewing: manual reservation and camera. The player-change button is refreshed visible
  /// and then hidden right away.
  /// </summary>
  public class VersusView : IState
  {
    public MatchGameMenuUI parents;

    public VersusView(MatchGameMenuUI _parents)
    {
      parents = _parents;
    }

    public void Enter()
    {
      if (parents == null)
        return;

      Match.StateType stateType = parents.gameMgr.GetGameState();

      ButtonItem.Refresh(parents.item_ReserveManual, true, stateType != Match.StateType.PitchAndSteal ? parents.item_ReserveManual.IsReservation : false);
      ButtonItem.Refresh(parents.item_ChangeCamera, true, false);
      ButtonItem.Refresh(parents.item_ChangePlayer, true, false);

      ButtonItem.SetDesc(parents.item_ChangeCamera, parents.camNO);
      ButtonItem.SetActive(parents.item_ChangeCamera, (int)Match.StateType.PitchAndSteal <= ((int)stateType) && ((int)stateType <= (int)Match.StateType.Throw));
      ButtonItem.SetActive(parents.item_ChangePlayer, false);

      parents.Reposition();
    }

    public void Execute() { }
    public void Exit()
    {
      if (parents != null)
      {
        parents.SetInactiveAll();
        parents.Reposition();
      }
    }
  }

  /// <summary>
  /// Home-run modes show only the time button.
  /// </summary>
  public class HRMode : IState
  {
    public MatchGameMenuUI parents;

    public HRMode(MatchGameMenuUI _parents)
    {
      parents = _parents;
    }

    public void Enter()
    {
      if (parents == null)
        return;

      ButtonItem.Refresh(parents.item_Time, true, false);

      parents.Reposition();
    }

    public void Execute() { }
    public void Exit()
    {
      if (parents != null)
      {
        parents.SetInactiveAll();
        parents.Reposition();
      }
    }
  }

  /// <summary>
  /// Registered for both TurnVersus and Tutorial; shows the camera, limited to pitching states, and
  /// time.
  /// </summary>
  public class Tutorial : IState
  {
    public MatchGameMenuUI parents;

    public Tutorial(MatchGameMenuUI _parents)
    {
      parents = _parents;
    }

    public void Enter()
    {
      if (parents == null)
        return;

      Match.StateType stateType = parents.gameMgr.GetGameState();

      ButtonItem.Refresh(parents.item_ChangeCamera, true, false);
      ButtonItem.Refresh(parents.item_Time, true, false);

      ButtonItem.SetDesc(parents.item_ChangeCamera, parents.camNO);
      ButtonItem.SetActive(parents.item_ChangeCamera, (int)Match.StateType.PitchAndSteal <= ((int)stateType) && ((int)stateType <= (int)Match.StateType.Throw));

      parents.Reposition();
    }

    public void Execute() { }
    public void Exit()
    {
      if (parents != null)
      {
        parents.SetInactiveAll();
        parents.Reposition();
      }
    }
  }
  #endregion //IGameStateUI Implement
}
