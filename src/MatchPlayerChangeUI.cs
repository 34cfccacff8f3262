/*
 * Runs the player-change popup shown while the game is paused, as a state machine with Notifying,
 * Waiting and Changing states. OnEnter shows it only in Pause. In a manual game, OnOpen chooses
 * Changing if this side paused, Notifying if the other side paused, and Waiting otherwise; a game
 * that is not manual goes straight to Waiting. The changing child's cancel closes the popup, and
 * its completion passes the change list to the game interface. OnUpdate ticks the state machine
 * every frame.
 */
using System;
using Match;
using System.Collections.Generic;
using UnityEngine;

public class MatchPlayerChangeUI : UIBase, IGameStateUI
{
    public enum PopupState
    {
        None,
        Notifying,
        Waiting,
        Changing,
    }

    [SerializeField]
    public MatchPlayerChange.Notifying notifyUI = null;
    [SerializeField]
    public MatchPlayerChange.Waiting waitingUI = null;
    [SerializeField]
    public MatchPlayerChange.MatchChangePlayerChangingUI changeUI = null;

    public Action onClose
    {
        get;
        set;
    }

    public Action<List<ChangeData>> onChangeCompelte
    {
        get;
        set;
    }

    private TStateManager<PopupState> stateMgr { get; set; }
    private GameManager gameMgr { get { return Match.Instance.gameMgr; } }

    public override void Init ()
    {
        base.Init ();

        // The notify and waiting states are created here with a reference back to this popup. The
        // changing state is the serialized child.
        stateMgr = new TStateManager<PopupState>();     
        notifyUI = new MatchPlayerChange.Notifying(this);
        waitingUI = new MatchPlayerChange.Waiting(this);
        
        stateMgr.Initialize();
        stateMgr.Add(PopupState.Notifying, notifyUI);
        stateMgr.Add(PopupState.Waiting, waitingUI);
        stateMgr.Add(PopupState.Changing, changeUI);

        if(changeUI != null)
        {
            changeUI.onChangeCancel = OnClose;
            changeUI.onChangeCompelte = OnChangeComplete;
        }
    }
   

    /// <summary>
    /// A close request is handled only in Changing, where it acts like cancel. Otherwise it returns
    /// false so the request is not consumed.
    /// </summary>
    public override bool Shuts()
    {
        if (stateMgr != null && stateMgr.currentState == PopupState.Changing)
        {
            OnClose();
            return true;
        }
        return false;
    }

    public void ChangeState(PopupState state)
    {
        if(stateMgr == null)
            return;

        // The changing child is shown only in Changing, and it is toggled before the state switch.
        changeUI.SetActive(state == PopupState.Changing);
        stateMgr.ChangeState(state);
    }

    public void OnOpen()
    {
        SetActive(true);
        if(gameMgr.gameInfo.isMyPause)
        {
            ChangeState(PopupState.Changing);
        }
        else if(gameMgr.gameInfo.isOtherPause)
        {
            ChangeState(PopupState.Notifying);
        }
        else
        {
            ChangeState(PopupState.Waiting);
        }
    }

    /// <summary>
    /// If the other side is still paused, closing falls back to Waiting and the popup stays
    /// visible. Otherwise the state resets to None and the popup hides. onClose fires in both
    /// cases.
    /// </summary>
    public void OnClose()
    {
        if (gameMgr.gameInfo.isOtherPause)
        {
            stateMgr.ChangeState(PopupState.Waiting);
        }
        else
        {
            if(stateMgr != null)
                stateMgr.ChangeState(PopupState.None);
            SetActive(false);
        }

        if(onClose != null)
        {
            onClose();
        }
    }

    public void OnChangeComplete(List<ChangeData> lstDatas)
    {
        gameMgr.gameInterface.OnPlayerChange(lstDatas);
    }

    #region IGameStateUI Members

    public void OnEnter(StateType state)
    {
        SetActive(state);
        if (!isActive)
        {
            return;
        }

        if(gameMgr.isManualGame)
        {
            OnOpen();
        }
        else
        {
            ChangeState(PopupState.Waiting);
        }
    }

    public void OnUpdate(StateType state)
    {
        if (stateMgr != null)
        {
            stateMgr.Update();
        }
    }

    /// <summary>
    /// Leaving Pause closes any open message box and interrupts MessageUI.
    /// </summary>
    public void OnExit(StateType state)
    {
        switch (state)
        {
        case StateType.Pause:
            {
                MessageBoxUI.Close();
                MessageUI.Break();
                break;
            }
        }
    }

    public void SetActive(StateType state)
    {        
        bool show = false;
        switch (state)
        {
            case StateType.Pause:
                {
                    show = true;
                    break;
                }
        }
        SetActive(show);
    }

    #endregion
}
