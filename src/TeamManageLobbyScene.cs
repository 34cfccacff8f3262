/*
 * Runs the team-manage lobby sub-scene. On entry it shows the lobby UI, wires its scene-click
 * callback, fills it and requests lobby info from the server. Tile clicks come back to
 * OnChangeScene, which either changes the sub-scene or, for a locked second roster, opens a
 * purchase prompt. The prompt's answer runs OnMsgRosterAdd, which checks funds against the costs
 * stored in lnCashCost and lnGoldCost and then sends a roster purchase request.
 */
using UnityEngine;

using App;
using Net;
using Manage;

public class TeamManageLobbyScene : TeamManageSubScene
{
    public TeamManageLobbySceneUI uiLobbyScene { get; private set; }

    public TeamManageLobbyScene(TeamManageScene root, bool bRootScene, bool bBackScene) :
        base(root, TeamManageSubScene.Type.Lobby, bRootScene, bBackScene) { }

    /// <summary>
    /// Order matters here: the lobby UI must be active and its callback wired before Refresh
    /// applies data, and the info request is sent last.
    /// </summary>
    public override void Enter()
    {
        base.Enter();

        sceneMgr.SetActiveRobby(true);

        MainBottomUI.Active(
            MainBottomUI.Type.Default,
            TeamManage.Utility.GetCurrSceneName(sceneType)
        );

        uiLobbyScene = sceneUI.ActiveLobbySceneUI();
        if (null != uiLobbyScene)
        {
            uiLobbyScene.onClickScene = OnChangeScene;
        }

        Initialize();
        Refresh();

        sceneProtocol.OnSend_R_MANAGE_LOBBY_INFO();
    }

    /// <summary>
    /// Drops the UI reference before deactivating the UI, so a later Refresh finds nothing to
    /// apply.
    /// </summary>
    public override void Exit()
    {
        uiLobbyScene = null;

        if (null != sceneUI)
        {
            sceneUI.InactiveLobbySceneUI();
        }

        base.Exit();
    }

    public override bool OnBack()
    {
        return false;
    }

    public override void Adjust()
    {
        base.Adjust();
    }

    private bool Initialize()
    {
        return true;
    }

    /// <summary>
    /// Costs saved by OnChangeScene for the prompt's answer; a zero table cost is stored as -1.
    /// </summary>
    long lnGoldCost = 0;
    long lnCashCost = 0;
    /// <summary>
    /// Example: with roster 2 not valid and the table row holding cash 0 and money 5000, lnCashCost
    /// becomes -1 and lnGoldCost becomes 5000 before the prompt opens. Every other case goes
    /// straight to sceneMgr.Change.
    /// </summary>
    private void OnChangeScene(TeamManageSubScene.Type type , bool forced = false)
    {
        if ( type == Type.Roster_B && rosterMgr.IsValidRoster(2) == false )
        {
            var wageData = ManageRosterAddTBL.GetData(2);
            if (null == wageData)
            {
                return;
            }

            lnCashCost = (wageData.rosterAddCash != 0) ? wageData.rosterAddCash : -1;
            lnGoldCost = (wageData.rosterAddMoney != 0) ? wageData.rosterAddMoney : -1;
            MessageBoxUI.Open(
                MsgType.OkCancel, OnMsgRosterAdd, NotiType.Notification,
                925001,
                925237,
                0,
                0,
                lnCashCost,
                lnGoldCost);
        }
        else
        {
            sceneMgr.Change(type, forced);
        }
        
        
    }
    
    private void OnMsgRosterPurchase(MsgID id)
    {
        if (MsgID.Ok == id)
        {
            var wageData = ManageRosterAddTBL.GetData(2);
            if ( null == wageData )
            {
                return;
            }

            lnCashCost = (wageData.rosterAddCash != 0) ? wageData.rosterAddCash : -1;
            lnGoldCost = (wageData.rosterAddMoney != 0) ? wageData.rosterAddMoney : -1;
            MessageBoxUI.Open(
                MsgType.OkCancel, OnMsgRosterAdd, NotiType.Question,
                925001,
                925249,
                0,
                0,
                lnCashCost,
                lnGoldCost);
        }
    }

    /// <summary>
    /// On Ok, the point check runs before the cash check, and if either fails the flow ends without
    /// a request. Cancel does nothing.
    /// </summary>
    private void OnMsgRosterAdd(MsgID id)
    {
        switch (id)
        {
            case MsgID.Ok:
                {
                    if ( false == Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_POINT, lnGoldCost) )
                    {
                        return;
                    }
                    if ( false == Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_CASH, lnCashCost) )
                    {
                        return;
                    }
                    OnClickRosterAdd();
                }
                break;
            case MsgID.Cancel:
                break;
        }
    }

    /// <summary>
    /// Requests the next roster number, so a rosterCount of 1 asks for roster 2. If
    /// Roster.IsAddable refuses, an alert opens instead.
    /// </summary>
    private void OnClickRosterAdd()
    {
        if ( false == Roster.IsAddable() )
        {
            MessageBoxUI.Open(
                MsgType.Ok, null, NotiType.Alert, 0,
                921170, 0, 0);
            return;
        }
        sceneProtocol.OnSend_R_ROSTER_PURCHASE(rosterMgr.rosterCount + (ushort)1);
    }

    /// <summary>
    /// Does nothing when the lobby UI is not active.
    /// </summary>
    public void Refresh()
    {
        if (uiLobbyScene != null) { uiLobbyScene.Apply(); }
    }
}
