/*
 * Sub-scene state for the Action or Simulation versus mode. The constructor picks the sub-scene
 * type and builds a SetInfo for the mode. Enter binds the mode UI's callbacks to this scene and
 * requests versus info on the first entry only, and later entries just redraw from setInfo.
 * Execute runs every frame to update the season date and count ticket refills in
 * versusMgr.vsDescInfo. Starting a match goes through penalty, ticket and contract checks, then an
 * optional recontract popup, then a waiting box that sends the join or cancel packet. Exit
 * releases the UI and the shop-close refresh that Enter registered.
 */
using System;
using System.Collections.Generic;

public class VersusModeScene : VersusSubScene
{
    // property
    public VersusModeSceneUI versusModeUI
    { get; private set; }
    public VersusMode.SetInfo setInfo
    { get; private set; }
    public IVersusMode iVsMode
    { get; private set; }

    // member
    private bool isSendPacket = false;

    // constructor
    public VersusModeScene(VersusScene root, Versus.eModeType type)
        : base(root, (type == Versus.eModeType.Action) ? Type.VersusAction : Type.VersusSimul)
    {
        // The base type is VersusAction for Action, and any other mode type, not only Simulation,
        // maps to VersusSimul.
        setInfo = new VersusMode.SetInfo(type);

        if (null != versusModeUI)
        {
            versusModeUI.Init();
        }
    }

    // method
    public override void Enter()
    {
        base.Enter();

        // The UI is fetched and its callbacks rebound on every Enter, because Exit sets
        // versusModeUI to null and deactivates it.
        versusModeUI = sceneUI.ActiveVersusModeUI();
        if (null != versusModeUI)
        {
            versusModeUI.onClickMode = OnClickTab;
            versusModeUI.onInningRule = OnClickInningRule;
            versusModeUI.onInGameStart = OnMatchJoin;
            versusModeUI.onRosterChange = OnClickRosterChange;
            versusModeUI.onHistory = OnClickRecordHistory;
            versusModeUI.onRankHistory = OnClickRankHistory;
        }

        // isSendPacket is set by the first info request, and no code in this class sets it back to
        // false. Every Enter after that only calls Refresh.
        if (!isSendPacket)
        {
            isSendPacket = true;

            sceneProtocol.OnSend_R_VERSUS_INFO(setInfo.modeType);
        }
        else
        {
            Refresh();
        }

        // Registered under the key VersusTicket so Exit can remove it. Closing the shop calls
        // OnRefreshVersusTicket, which re-requests versus info for this mode.
        RefreshUI.Register("VersusTicket", RefreshType.Shop_Close, OnRefreshVersusTicket);
    }

    public override void Execute()
    {
        base.Execute();

        // The else branch of UpdateDateInfo and the end of UpdateTicketInfo use
        // versusModeUI.uiTopBarBox without a null check, so they rely on Enter having obtained the
        // UI.
        UpdateDateInfo();
        UpdateTicketInfo();
    }

    public override void Exit()
    {
        // After versusModeUI is set to null, Refresh does nothing until the next Enter assigns the
        // UI again.
        EffectVersusGrade.Close();

        versusModeUI = null;
        sceneUI.InactiveVersusModeUI();

        RefreshUI.Remove("VersusTicket");

        base.Exit();
    }

    public override bool OnBack()
    {
        return false;
    }

    public override void Refresh()
    {
        if (null != versusModeUI)
        {
            versusModeUI.Apply(setInfo);
        }
    }

    private void UpdateDateInfo()
    {
        // A season timer that is not expired, together with no request sent yet, triggers one info
        // request. Otherwise the top bar shows the season date info.
        bool isSeasonTime = versusMgr.vsDescInfo.seasonExpireTime.isExpire;
        if (isSeasonTime == false && isSendPacket == false)
        {
            // 시간이 달라지면 변경요청. 오케이.
            isSendPacket = true;

            sceneProtocol.OnSend_R_VERSUS_INFO(setInfo.modeType);
        }
        else
        {
            versusModeUI.uiTopBarBox.ApplyDateInfo(versusMgr.vsDescInfo);
        }
    }

    public void UpdateTicketInfo()
    {
        // While the count is below full and the refill timer has expired, one ticket is added and
        // the timer restarts for ticketRefilleTime, so at most one ticket is added per frame. For
        // example, with 3 tickets and an expired timer the count becomes 4. The second argument to
        // ApplyTicketInfo is true only while the count is still below full.
        bool isFullTicket = Versus.Utility.IsFullTicket(versusMgr.vsDescInfo.ticketCount);
        if (isFullTicket == false)
        {
            if (versusMgr.vsDescInfo.ticketRefillTime.isExpire)
            {
                // 티켓 충전 필요.
                versusMgr.vsDescInfo.ticketCount++;

                versusMgr.vsDescInfo.ticketRefillTime.Active(Versus.Utility.ticketRefilleTime);

                // refresh
                isFullTicket = Versus.Utility.IsFullTicket(versusMgr.vsDescInfo.ticketCount);

                // The server gets the new count only once vsDescInfo reports it has been
                // initialised.
                if (versusMgr.vsDescInfo.isInitialize)
                {
                    sceneProtocol.OnSene_R_VERSUS_TICKET(versusMgr.vsDescInfo.ticketCount);
                }
            }
        }
        versusModeUI.uiTopBarBox.ApplyTicketInfo(versusMgr.vsDescInfo, (isFullTicket == false));
    }

    private void OnRefreshVersusTicket()
    {
        sceneProtocol.OnSend_R_VERSUS_INFO(setInfo.modeType);
    }

    /// <summary>
    /// Opens the weekly reward box only when the previous result is valid, then refreshes the
    /// reward goals for this mode.
    /// </summary>
    private void OnPrevWeeklyReward()
    {
        if (setInfo.vsInfo.isPrevResultValid)
        {
            VersusWeeklyRewardBoxUI.Open(setInfo.vsInfo);

            OnLog_VersusEndLog(setInfo.modeType);
        }
    }

    private void OnLog_VersusEndLog(Versus.eModeType eMode)
    {
        VersusInfo vsInfo = versusMgr.GetVersusInfo(eMode);
        // Entries with a null result, goal info or goal data are skipped. The rest refresh against
        // the VersusInfo that versusMgr holds for the mode, not against setInfo.vsInfo.
        foreach (Versus.RewardInfo.GoalResult rwd in vsInfo.rewardInfo.goldResults)
        {
            if (rwd != null &&
                rwd.goalInfo != null &&
                rwd.goalInfo.goalData != null)
            {
                rwd.goalInfo.Refresh(vsInfo);
            }
        }

        Singleton<UserBase>.Inst.InitPrevExchange();
    }

    // tab button
    private void OnClickTab(VersusMode.ModeMoveType type)
    {
        // Action and Simul switch sub-scenes within this scene manager. Friendly and HallofFame
        // load other app scenes, and HallofFame opens the mission scene on its HallofFame
        // sub-scene. Any other value does nothing.
        switch (type)
        {
            case VersusMode.ModeMoveType.Action:     sceneMgr.ChangeState(VersusSubScene.Type.VersusAction); break;
            case VersusMode.ModeMoveType.Simul:      sceneMgr.ChangeState(VersusSubScene.Type.VersusSimul); break;
            case VersusMode.ModeMoveType.Friendly:   AppScene.Load(SceneType.FriendScene); break;
            case VersusMode.ModeMoveType.HallofFame: AppScene.Load(SceneType.MissionScene, (int)MissionSubScene.Type.HallofFame); break;
        }
    }

    // show detail interactive
    private void OnClickInningRule(Match.GameRule rule, Versus.eInningType inning)
    {
        // Both the rule and the inning are written into setInfo before the UI toggles are redrawn
        // from it.
        setInfo.vsInfo.setInfo.SetGameRule(rule);
        setInfo.vsInfo.setInfo.SetPlayInning(inning);

        versusModeUI.SetInningRule(setInfo);
    }

    private void OnMatchJoin()
    {
        // Checks run in order. An active penalty shows a message and stops, and a count of zero or
        // fewer tickets offers the item shop. Only after both pass is the mode type stored in
        // versusMgr and the contract check started.
        if (setInfo.vsInfo.isPenalty)
        {
            MessageUI.Active(913068, 1.5f, true, false, null, true);
            return;
        }

        if (versusMgr.vsDescInfo.ticketCount <= 0)
        {
            MessageBoxUI.Open(MsgType.OkCancel, OnMsgItemShop, NotiType.Question, 912011, 912042);
            return;
        }

        versusMgr.SetModeType(setInfo.modeType);
        ApplyMatchJoin();
    }

    private void OnClickRosterChange(IVersusMode uiVsMode)
    {
        // Without a loaded vsInfo and its setInfo, no confirmation is shown and iVsMode is left
        // unchanged.
        if (setInfo.vsInfo == null || setInfo.vsInfo.setInfo == null)
        {
            return;
        }

        // The requesting mode UI is kept so OnApplyPlayRoster can update it once the user
        // confirms.
        iVsMode = uiVsMode;

        MessageBoxUI.Open(MsgType.OkCancel, OnApplyPlayRoster, NotiType.Question, 911150, 911151);
    }

    private void OnApplyPlayRoster(MsgID id)
    {
        if (id == MsgID.Ok)
        {            
            // When GetChangeRoster returns the current roster, nothing is stored or pushed to the
            // UI.
            int value = Manage.Utility.GetChangeRoster(setInfo.vsInfo.setInfo.playRoster);

            if (value != setInfo.vsInfo.setInfo.playRoster)
            {
                setInfo.vsInfo.setInfo.SetPlayRoster(value);

                if (iVsMode != null)
                {
                    iVsMode.SetRoster(value);
                }
            }
        }
    }

    private void ApplyMatchJoin()
    {
        int dayToContract;
        List<PlayerBase> unmatchList;
        
        // Checks the play roster, with 5 as the second argument, and returns dayToContract and the
        // players needing recontract through out parameters.
        Manage.Utility.GetRecharterPlayerList(
            setInfo.vsInfo.playRoster, 
            5, 
            out unmatchList, 
            out dayToContract
        );
        
        // A positive dayToContract shows a message and stops. Otherwise a non-empty unmatchList
        // opens the recontract box, and only an empty list starts the match directly.
        if (0 < dayToContract) // 잔여 계약일 예외처리
        {
            MessageUI.Active(912032, 3f, true, true, null, true);
        }
        else if (0 < unmatchList.Count) // 재계약 팝업 처리
        {
            PlayerRecharterBoxUI recharter = PlayerRecharterBoxUI.Open(unmatchList);
            if (null != recharter)
            {
                // Confirming the recontract goes to the root scene's handler, and cancelling goes
                // to OnStopPlayerRecharter.
                recharter.onRecharterOK = scene.OnSendPlayerRecharter;
                recharter.onRecharterCancel = OnStopPlayerRecharter;
            }
        }
        else
        {
            OnStartMatch();
        }
    }

    private void OnStopPlayerRecharter()
    {
        // After a cancel, if no contract-ended player remains in the roster the user is asked
        // whether to start anyway. Otherwise an alert is shown and the match does not start.
        if( setInfo.vsInfo != null && 
            !Manage.Utility.IsExistsContractEndPlayer(setInfo.vsInfo.playRoster) )
        {
            MessageBoxUI.Open( MsgType.OkCancel, OnMsgMatchStart, NotiType.Question, 911094, 911095 );
        }
        else
        {
            MessageBoxUI.Open( MsgType.Ok, null, NotiType.Alert, 911096, 911097 );
        }
    }
    
    private void OnStartMatch()
    {
        // The waiting box calls OnSendVersusJoinPacket to send the join with the current setInfo,
        // and its cancel event sends R_VERSUS_CANCEL.
        VersusMatchWaitingBoxUI uiMatchWaiting = VersusMatchWaitingBoxUI.Open(OnSendVersusJoinPacket);
        if( uiMatchWaiting != null)
        {
            uiMatchWaiting.onCancelEvent = OnSendVersusCancel;
        }
    }

    private void OnSendVersusCancel()
    {
        sceneProtocol.OnSend_R_VERSUS_CANCEL();
    }

    private void OnSendVersusJoinPacket()
    {        
        sceneProtocol.OnSend_R_VERSUS_JOIN(setInfo.vsInfo.setInfo);
    }

    private void OnMsgMatchStart(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            OnStartMatch();
        }
    }

    public void OnMsgItemShop(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            // This is the same shop page that VersusModeSceneUI.OnClickVerusTicket opens.
            ShopPopUp.Open(3, 0);
        }
    }

    private void OnClickRecordHistory()
    {
        // Both history buttons request the RankPoint ranking for this play type and the player
        // record. They differ only in the last argument, 1 for the record history and 0 for the
        // rank history.
        sceneProtocol.OnSene_R_VERSUS_RANKING_USER(setInfo.vsInfo.playType, Versus.eRankType.RankPoint, 1);
        sceneProtocol.OnSend_R_VERSUS_PLAYER_RECORD();
    }

    private void OnClickRankHistory()
    {
        sceneProtocol.OnSene_R_VERSUS_RANKING_USER(setInfo.vsInfo.playType, Versus.eRankType.RankPoint, 0);
        sceneProtocol.OnSend_R_VERSUS_PLAYER_RECORD();
    }
}
