/*
 * Shows the base-running buttons for the attacking player. Each handler sends a single request to
 * the game interface. It names a target base, with true to advance and false to go back, or it
 * moves every runner at once. The panel is visible only in Control state, in a manual game, when
 * the attacking team is the player's and auto running is off. Init fills six of the seven static
 * labels.
 */
using UnityEngine;
using Match;

public class MatchRunControlUI : UIBase, IGameStateUI
{
    [SerializeField]
    private UIButton button_GoBase_FB = null;
    [SerializeField]
    private UIButton button_GoBase_SB = null;
    [SerializeField]
    private UIButton button_GoBase_TB = null;
    [SerializeField]
    private UIButton button_GoBase_HB = null;
    [SerializeField]
    private UIButton button_BackBase_FB = null;
    [SerializeField]
    private UIButton button_BackBase_SB = null;
    [SerializeField]
    private UIButton button_BackBase_TB = null;
    [SerializeField]
    private UIButton button_GoBase_All = null;
    [SerializeField]
    private UIButton button_BackBase_All = null;    

    /// <summary>
    /// Seven label slots, of which SetStrings fills indices 0 to 5.
    /// </summary>
    [SerializeField]
    private Unit.StringUIs unit_StaticString = new Unit.StringUIs(7);    

    private GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    private GameInterface gameInterface { get { return gameMgr.gameInterface; } }
    private PlayerManager playerMgr { get { return gameMgr.playerMgr; } }

    public override void Init ()
    {
        base.Init ();

        SetStrings();
    }

    public override void Clear()
    {        
        button_GoBase_FB = null;
        button_GoBase_SB = null;
        button_GoBase_TB = null;
        button_BackBase_FB = null;
        button_BackBase_SB = null;
        button_BackBase_TB = null;
        button_GoBase_All = null;
        button_BackBase_All = null;

        base.Clear ();
    }

    private void SetStrings()
    {
        Unit.StringUIs.SetLabel(unit_StaticString, 0, 910033);
        Unit.StringUIs.SetLabel(unit_StaticString, 1, 910034);
        Unit.StringUIs.SetLabel(unit_StaticString, 2, 910035);
        Unit.StringUIs.SetLabel(unit_StaticString, 3, 910036);
        Unit.StringUIs.SetLabel(unit_StaticString, 4, 910031);
        Unit.StringUIs.SetLabel(unit_StaticString, 5, 910032);
    }

    /// <summary>
    /// The Go handlers pass true and the Back handlers pass false, each with the base it targets.
    /// </summary>
    public void OnGoBase_SB()
    {
        gameInterface.OnRun(BaseType.Base_2, true);
    }

    public void OnGoBase_TB()
    {
        gameInterface.OnRun(BaseType.Base_3, true);
    }

    public void OnGoBase_HB()
    {
        gameInterface.OnRun(BaseType.Base_H, true);
    }   

    public void OnBackBase_FB()
    {
        gameInterface.OnRun(BaseType.Base_1, false);
    }

    public void OnBackBase_SB()
    {
        gameInterface.OnRun(BaseType.Base_2, false);
    }

    public void OnBackBase_TB()
    {
        gameInterface.OnRun(BaseType.Base_3, false);
    }   

    /// <summary>
    /// Applies to every runner at once; true advances and false returns.
    /// </summary>
    public void OnGoBase_All()
    {
        gameInterface.OnRunAll(true);
    }

    public void OnBackBase_All()
    {
        gameInterface.OnRunAll(false);
    }

    #region IGameStateUI Members

    /// <summary>
    /// Entering a state only updates visibility; there is no setup for individual states. OnUpdate
    /// and OnExit do nothing.
    /// </summary>
    public void OnEnter(StateType state)
    {
        SetActive(state);
        if (!isActive)
        {
            return;
        }
    }

    public void OnUpdate(StateType state)
    {
    }

    public void OnExit(StateType state)
    {                
    }

    /// <summary>
    /// All three conditions must hold; any other state hides the panel.
    /// </summary>
    public void SetActive(StateType state)
    {        
        bool show = false;
        switch (state)
        {
            case StateType.Control:
                {
                    show = gameMgr.isManualGame && gameMgr.attackTeam.isMyTeam && !gameMgr.isAutoRunning;
                    break;
                }
        }
        SetActive(show);
    }

    #endregion
}
