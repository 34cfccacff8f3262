/*
 * Acts as an IState panel that shows itself and raises onEnterEvent on Enter and hides on Exit;
 * Init and Clear only defer to UIBase.
 */
using System;
using UnityEngine;

public class ClubOccupyMyHistoryInfoUI : UIBase, IState
{
    #region Event Handler
    public dgOnUIEvent onEnterEvent;
    #endregion

    #region Action
    public void Enter()
    {
        SetActive(true);

        // The callback runs after SetActive(true), so the panel is already visible when it fires.
        if (null != onEnterEvent)
            onEnterEvent();
    }

    public void Execute()
    {
    }

    public void Exit()
    {
        SetActive(false);
    }

    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply()
    {
    }
    #endregion
}
