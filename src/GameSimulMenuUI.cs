/*
 * Simulation menu with a lineup toggle and a speed toggle. Init syncs both toggles with the
 * current settings. OnLineup flips the shared lineup setting that the lineup panel reads and then
 * calls any registered onLinup callback; OnSimulSpeed hands the speed change to the game
 * interface. Unlike the lineup and score board panels, the menu also stays shown in Pause.
 */
using System;
using UnityEngine;

public class GameSimulMenuUI : UIBase, Match.IGameStateUI
{    
    [SerializeField]
    private UIToggle toggle_Lineup;
    [SerializeField]
    private UIToggle toggle_SimulSpeed;

    public Action onLinup
    {
        get;
        set;
    }

    private Match.GameManager gameMgr
    {
        get { return Match.Instance.gameMgr; }
    }

    private Match.GameInfo gameInfo
    {
        get { return gameMgr.gameInfo; }
    }

    private Match.GameInterface gameInterface
    {
        get { return gameMgr.gameInterface; }
    }

    public override void Init()
    {
        base.Init();
        if (toggle_Lineup != null) toggle_Lineup.value = GameUISetting.isSimulLineup;
        // The speed toggle is on when simulaionSpeed is 0.
        if (toggle_SimulSpeed != null) toggle_SimulSpeed.value = (gameInfo.simulaionSpeed == 0) ? true : false;
    }

    public void OnLineup()
    {
        // XOR with true flips the flag, so true becomes false and false becomes true.
        GameUISetting.isSimulLineup ^= true;
        // The callback runs after the flip, so listeners see the new value.
        if (onLinup != null) onLinup();
    }

	public void OnSimulSpeed()
	{
		gameInterface.OnSimulationSpeed();
	}

    #region Match.IGameState
    public void OnEnter(Match.StateType state)
    {
        SetActive(state);
        if (isActive == false)
            return;

        // The speed toggle is shown only in local games.
        if (toggle_SimulSpeed != null)
            UIUtil.SetActive(toggle_SimulSpeed, gameMgr.isLocalGame);
    }

    public void OnUpdate(Match.StateType state)
    {

    }

    public void OnExit(Match.StateType state)
    {

    }
    #endregion

    #region Match.IGameStateUI
    public void SetActive(Match.StateType state)
    {
        bool bActive = false;
        switch(state)
        {
            case Match.StateType.PitcherAdmission:
            case Match.StateType.BatterAdmission:
            case Match.StateType.PlayerStatusView:
            case Match.StateType.PitchAndSteal:
            case Match.StateType.ThrowWait:
            case Match.StateType.ThrowStart:
            case Match.StateType.Throw:
            case Match.StateType.Hit:
            case Match.StateType.ThrowEnd:
            case Match.StateType.Hold:
            case Match.StateType.Control:
            case Match.StateType.ControlEnd:
            case Match.StateType.TurnEnd:
            case Match.StateType.HomeRun:
            case Match.StateType.Score:
            case Match.StateType.Pause:
                bActive = true;
                break;
        }
        SetActive(bActive);
    }
    #endregion
}
