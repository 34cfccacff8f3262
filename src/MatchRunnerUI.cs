/*
 * Container screen for the attacking side. It loads the steal control, run control and minimap
 * into three slots, registers those that implement IGameStateUI, and forwards state events to
 * them. It is visible only during the listed play states when the attacking team is the player's.
 * A hidden container does not forward OnEnter, but it still forwards OnUpdate and OnExit.
 */
using Match;
using UnityEngine;

public class MatchRunnerUI : UIManager, IGameStateUI
{
    enum MatchUI
    {
        StealControl,
        RunControl,
        Minimap,

        Max
    }

    [HideInInspector]
    public MatchBaseControlUI stealCtrlUI { get; private set; }
    [HideInInspector]
    public MatchRunControlUI runCtrlUI { get; private set; }
    [HideInInspector]
    public MatchMinimapUI minimapUI { get; private set; }

    private GameStateUI stateUIs { get; set; }
    private GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    private GameInfo gameInfo { get { return gameMgr.gameInfo; } }
    private GameInterface gameInterface { get { return gameMgr.gameInterface; } }
    
    public override void Init()
    {
        stateUIs = new GameStateUI();
        // The slot count comes from Max, so any entry added before Max gets a slot.
        NewBases( (int)MatchUI.Max );                
        base.Init();

        stealCtrlUI = LoadUI<MatchBaseControlUI>(MatchUI.StealControl, "StealControlUI");
        runCtrlUI = LoadUI<MatchRunControlUI>(MatchUI.RunControl, "RunControlUI");
        minimapUI = LoadUI<MatchMinimapUI>(MatchUI.Minimap, "MinimapUI");
    }

    public override void Clear()
    {          
        stateUIs.Clear();        
        stateUIs = null;

        stealCtrlUI = null;
        runCtrlUI = null;
        minimapUI = null;
        
        base.Clear();
    }

    /// <summary>
    /// Creates the UI in its slot and, if the object carries an IGameStateUI component, registers
    /// it so that it receives state events.
    /// </summary>
    private T LoadUI<T>(MatchUI type, string path) where T : UIBase
    {
        var result = Active<T>((int)type, new UIResc(path));
        if (stateUIs != null)
        {
            var stateUI = result != null ? result.GetComponent<IGameStateUI>() : null;
            if (stateUI != null)
            {
                stateUIs.Add(stateUI);
            }
        }
        return result;
    }

    #region IGameStateUI Members
    
    /// <summary>
    /// Children receive OnEnter only when SetActive has left the container visible.
    /// </summary>
    public void OnEnter(StateType state)
    {
        SetActive(state);
        if (!isActive)
        {
            return;
        }

        if(stateUIs != null)
            stateUIs.OnEnter(state);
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

    /// <summary>
    /// Every listed state shows the container for the player's attacking team. Any other state, or
    /// a defending player, hides it.
    /// </summary>
    public void SetActive(StateType state)
    {        
        bool show = false;
        switch (state)
        {            
            case StateType.PitchAndSteal: //투구/도루
            case StateType.ThrowWait: // 투구대기
            case StateType.ThrowStart: //던지기 시작
            case StateType.Throw: // 던지기
            case StateType.Hit: // 타격
            case StateType.ThrowEnd: // 던지기 끝
            case StateType.Control: // 플레이어 조작.
            case StateType.ControlEnd: // 플레이어 조작 종료.
            case StateType.TurnEnd: // 턴 종료.
                {
                    show = gameMgr.attackTeam.isMyTeam;
                    break;
                }
        }
        SetActive(show);
    }

    #endregion
}
