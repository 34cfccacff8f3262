/*
 * Opens the club buff selection window through MainUI.ActiveUI and returns it, possibly null;
 * Close looks it up through MainUI.GetUI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ClubBuffSelectBoxUI : UIBase
{
    #region System
    public static ClubBuffSelectBoxUI Open(System.Action<List<int>> onAdjust)
    {
        ClubBuffSelectBoxUI ui = MainUI.ActiveUI<ClubBuffSelectBoxUI>(UI.ClubBuffSelectBoxUI, new UIResc("Club/BoxUI/ClubBuffSelectBoxUI"), true);
        if (null != ui)
        {
        }
        return ui;
    }

    public static void Close()
    {
        ClubBuffSelectBoxUI ui = MainUI.GetUI<ClubBuffSelectBoxUI>(UI.ClubBuffSelectBoxUI);
        if (null != ui)
        {
        }
    }
    #endregion
}
