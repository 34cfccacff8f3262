/*
 * Runs the scout sub-scene: it opens the scout panel, wires its button callbacks to handlers here,
 * and drives countdowns from the shared ScoutManager singleton. Enter records one start time per
 * scout kind the first time it runs, then either requests scout info from the server or redraws
 * from data already loaded. Execute ticks the scouter and free-event timers against those start
 * times. When a countdown reaches zero it sends a release request. The click handlers check point
 * and cash balances before sending dispatch or recruit requests, and they open shop popups when
 * funds fall short. ScoutManager holds the selected scouter, the selected player and the scene
 * state that these handlers share.
 */
using System;
using Debug = UnityEngine.Debug;

public class PlayerRecruitScoutScene : PlayerRecruitSubScene
{
    /// <summary>
    /// Every read goes to the same singleton, so its state survives Exit and later re-entry into
    /// the scene.
    /// </summary>
    private ScoutManager scoutMgr { get { return Singleton<ScoutManager>.Inst; } }
    private PlayerRecruitScoutSceneUI scoutSceneUI = null;
    
    public PlayerRecruitScoutScene(PlayerRecruitScene root, bool bRootScene, bool bBackScene)
        : base(root, Type.Scout, bRootScene, bBackScene) { }

    public override void Enter()
    {
        base.Enter();

        // Start times are created only while the array is null. Because the array lives on the
        // singleton, later entries keep the first entry's times. Slot i belongs to scout kind i +
        // 1.
        if (null == scoutMgr.m_EnterSceneTime)
        {
            scoutMgr.m_EnterSceneTime = new DateTime[4];
            for (int i = 0; i < scoutMgr.m_EnterSceneTime.Length; ++i)
            {
                scoutMgr.m_EnterSceneTime[i] = DateTime.Now;
            }
        }

        // Handlers are attached only when the panel loaded. If it did not, the timer updates in
        // Execute still call into scoutSceneUI.
        scoutSceneUI = sceneUI.ActivePlayerRecruitScoutUI();
        if (null != scoutSceneUI)
        {
            scoutSceneUI.onClickBack = OnBack;
            scoutSceneUI.onClickScout = OnClickScout;
            scoutSceneUI.onClickRecruit = OnClickRecruit;
            scoutSceneUI.onClickRefreshReport = OnClickScoutRefreshReport;
        }

        // The first visit sets the SEND state, initializes the manager and sends R_SCOUT_INFO.
        // Later visits redraw from cached data without a new request.
        if (false == scoutMgr.isLoaded_ScoutPacket)
        {
            scoutMgr.OnStatus(SCOUT_STATE.eSTS_SCOUT_SEND);
            scoutMgr.Initialize();
            sceneProtocol.OnSend_R_SCOUT_INFO();
        }
        else
        {
            RefreshScouterInfo();
        }

        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(933095));
    }

    public override void Exit()
    {
        // The reference is dropped before the panel is removed. After that, RefreshScouterInfo and
        // RefreshScoutPlayerInfo return early instead of touching a destroyed UI.
        scoutSceneUI = null;
        sceneUI.InactivePlayerRecruitScoutUI();
        scoutMgr.lstLobbyScouter.Clear();
        base.Exit();
    }

    /// <summary>
    /// Returning true means the back press was handled here. In REPORT the scene returns to the
    /// send view, because RefreshScouterInfo switches the state to SEND. In SEND, and in any other
    /// state, it returns false so the caller handles the press.
    /// </summary>
    public override bool OnBack()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        switch (scoutMgr.sceneState)
        {
            case SCOUT_STATE.eSTS_SCOUT_SEND:
                return false;

            case SCOUT_STATE.eSTS_SCOUT_REPORT:
                scoutMgr.OnStatus(SCOUT_STATE.eSTS_SCOUT_REPORT);
                RefreshScouterInfo();
                return true;
        }

        return false;
    }

    public override void Execute()
    {
        base.Execute();

        UpdateScouterTime();
        UpdateFreeScoutTime();
    }

    /// <summary>
    /// In SEND every non-empty scouter gets a countdown. In any other state only the selected
    /// scouter is timed. For example, with nExpireSecond 300 and 120 seconds since the recorded
    /// start, nTimer is 180.
    /// </summary>
    private void UpdateScouterTime()
    {
        switch (scoutMgr.sceneState)
        {
            case SCOUT_STATE.eSTS_SCOUT_SEND:
                {
                    foreach (var scouter in scoutMgr.lstScouter)
                    {
                        if (null == scouter) continue;
                        // Skipping empty scouters means a release is sent once: the first tick at
                        // or below zero sets IsEmpty, and later ticks skip that scouter.
                        if (1 == scouter.IsEmpty) continue;

                        // btScoutKind starts at 1, so subtracting 1 gives its slot in the
                        // four-entry start-time array.
                        var dt = DateTime.Now - scoutMgr.m_EnterSceneTime[scouter.btScoutKind - 1];
                        var nTimer = scouter.nExpireSecond - (int)dt.TotalSeconds;
                        if (0 >= nTimer)
                        {
                            scouter.IsEmpty = 1;
                            sceneProtocol.OnSend_R_SCOUT_RELEASE(scouter.btScoutKind);
                        }

                        // The countdown is passed even when it is zero or negative. The UI ignores
                        // values that are not positive.
                        scoutSceneUI.SetScouterTimeInfo(scouter.btScoutKind, nTimer);
                    }
                }
                break;

            default:
                {
                    Scouter selectedScouter = null;
                    foreach (var scouter in scoutMgr.lstScouter)
                    {
                        if (null == scouter) continue;
                        if (scouter.btScoutKind == scoutMgr.selectedScouterIndex)
                        {
                            selectedScouter = scouter;
                            break;
                        }
                    }

                    // Nothing happens if no scouter matches selectedScouterIndex or the match is
                    // already empty.
                    if (null == selectedScouter) return;
                    if (1 == selectedScouter.IsEmpty) return;

                    var dt = DateTime.Now - scoutMgr.m_EnterSceneTime[selectedScouter.btScoutKind - 1];
                    var nTimer = selectedScouter.nExpireSecond - (int)dt.TotalSeconds;
                    if (0 >= nTimer)
                    {
                        selectedScouter.IsEmpty = 1;
                        sceneProtocol.OnSend_R_SCOUT_RELEASE(selectedScouter.btScoutKind);
                    }

                    scoutSceneUI.SetScouterTime_Player(nTimer);
                }
                break;
        }
    }

    private void UpdateFreeScoutTime()
    {
        switch (scoutMgr.sceneState)
        {
            case SCOUT_STATE.eSTS_SCOUT_SEND:
                // Loop index i maps to scout kind i + 1 for the free-event lookup and to
                // start-time slot i. Events that are missing or not free are skipped.
                for (int i = 0; i < scoutMgr.scoutEventInfo.lstFreeEvent.Length; i++)
                {
                    var scoutFreeEvent = scoutMgr.GetScoutFreeEvent((byte)(i + 1));
                    if (null == scoutFreeEvent) continue;
                    if (false == scoutFreeEvent.isFreeEvent) continue;

                    var dt = DateTime.Now - scoutMgr.m_EnterSceneTime[i];
                    // Unlike the scouter timer, a non-positive result is still passed on. The send
                    // box then clamps it to zero and records the event as over.
                    var nTimer = scoutFreeEvent.eventRemainTime - (int)dt.TotalSeconds;

                    scoutSceneUI.RefreshFreeTimeInfo((byte)(i + 1), nTimer);
                }
                break;
        }
    }

    /// <summary>
    /// Returns to the send view and rebuilds the list from the table defaults, then overlays live
    /// scouter data. Refresh must follow InitScouterDefaultInfo, because the list items it updates
    /// are created there.
    /// </summary>
    public void RefreshScouterInfo()
    {
        if (null == scoutSceneUI) return;
        scoutSceneUI.ChangeScoutSceneState(SCOUT_STATE.eSTS_SCOUT_SEND);
        scoutSceneUI.InitScouterDefaultInfo();
        scoutSceneUI.uiScoutSendBox.Refresh();
    }

    public void RefreshScoutPlayerInfo(Scouter scouter)
    {
        if (null == scoutSceneUI) return;
        scoutSceneUI.ChangeScoutSceneState(SCOUT_STATE.eSTS_SCOUT_REPORT);
        scoutSceneUI.uiScoutPlayerBox.Apply(scouter);
    }

    /// <summary>
    /// Marks the matching player item complete in the report list. Unlike the other refresh methods
    /// here, it does not check scoutSceneUI for null.
    /// </summary>
    public void CompleteScouterPlayerInfo(int playerIndex)
    {
        scoutSceneUI.uiScoutPlayerBox.RefreshScouterPlayer(playerIndex);
    }

    //////////////////////////////////////////////////////////////////////////
    /// Event
    private void OnClickScout(byte scoutKind)
    {
        // If the selected scouter is already enabled for scouting, its report is shown. Otherwise
        // the send popup opens. The report data is requested from the server only when no players
        // are cached.
        scoutMgr.SetSelectScouter(scoutKind);

        if (scoutMgr.IsEnableScoutBySelectedScouter())
        {
            var selectedScouter = scoutMgr.selectedScouter;
            if (selectedScouter != null)
            {
                var count = selectedScouter.lstPlayerData.Count;
                if (0 == count)
                {
                    sceneProtocol.OnSend_R_SCOUT_DETAIL_INFO((byte)scoutMgr.selectedScouterIndex);
                }
                else
                {
                    RefreshScoutPlayerInfo(selectedScouter);
                }
            }
            else
            {
                Debug.LogError("Selected Scouter is Null...!!!");
            }
        }
        else
        {
            scoutMgr.ResetSelectedScouterOptionState();
            ScouterSendPopupUI.Open(OnSendScoutOK);
        }
    }
    
    /// <summary>
    /// Only an Ok answer with a selected scouter (index above 0) goes on. Option costs are gathered
    /// first, and the base dispatch cost is added on top unless a free event is active for this
    /// scouter.
    /// </summary>
    private void OnSendScoutOK(MsgID id)
    {
        if (MsgID.Ok == id)
        {
            var selectedScouterIndex = scoutMgr.selectedScouterIndex;

            if (0 < selectedScouterIndex)
            {
                int nNeedPoint = 0;
                int nNeedCash = 0;

                scoutMgr.CheckSelectedScouterOptionCostAll(ref nNeedPoint, ref nNeedCash);

                if (false == scoutMgr.IsActiveSelectedScoutFreeEvent())
                {
                    int nCostsKind = 0;
                    int nCostsValue = 0;
                    ManageScoutSendData manageScoutSendData = ManageScoutSendTBL.GetData(scoutMgr.selectedScouterIndex);
                    if (manageScoutSendData != null)
                    {
                        nCostsKind = manageScoutSendData.nCostsKind;
                        nCostsValue = manageScoutSendData.nSendCosts;

                        // The sale is a percentage taken off the base cost. For example, a cost of
                        // 1000 at 20 percent becomes 1000 - (int)(1000 * 0.2) = 800.
                        var nSaleRate = scoutMgr.GetSelectedScoutDispatchSale();
                        if (0 < nSaleRate)
                        {
                            nCostsValue -= (int)(nCostsValue * ((float)nSaleRate / 100f));
                        }
                    }
                    if (1 == nCostsKind) // point
                    {
                        nNeedPoint += nCostsValue;
                    }
                    else if (2 == nCostsKind) //cash
                    {    
                        nNeedCash += nCostsValue;
                    }
                }
                
                // Points are checked before cash, so a player short on both is offered only the
                // point shop. The dispatch is sent only when both balances cover the cost.
                if (nNeedPoint > userBase.GetMoney(E_GAME_MONEY.eGM_POINT))
                {
                    MessageBoxUI.Open(MsgType.OkCancel, OnChangeGoldShopScene, NotiType.Question, 0, 900306);
                }
                else if (nNeedCash > userBase.GetMoney(E_GAME_MONEY.eGM_CASH))
                {
                    MessageBoxUI.Open(MsgType.OkCancel, OnChangeCashShopScene, NotiType.Question, 0, 900305);
                }
                else
                {
                    var requestOptionStateArray = scoutMgr.GetSelectedScouterOptionState();
                    sceneProtocol.OnSend_R_SCOUT_DISPATCH((byte)selectedScouterIndex, requestOptionStateArray);
                }
            }
        }
    }

    private void OnChangeGoldShopScene(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            ShopPopUp.Open(6, 1);
        }
    }

    private void OnChangeCashShopScene(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            ShopPopUp.Open(6, 0);
        }
    }

    private void OnClickRecruit(byte playerIndex)
    {
        // The index is stored first because GetSelectedScoutPlayer reads it. If the player cannot
        // afford the cost, it is reset to 0 so that OnSendRecruitOK's guard blocks any later send.
        scoutMgr.selectedPlayerIndex = playerIndex;

        var selectedScoutPlayer = scoutMgr.GetSelectedScoutPlayer();
        if (selectedScoutPlayer == null)
            return;

        if (selectedScoutPlayer.nScoutCost > userBase.GetMoney(E_GAME_MONEY.eGM_POINT))
        {
            MessageUI.Active(931022, -1);
            scoutMgr.selectedPlayerIndex = 0;
            return;
        }

        PlayerRecruitCommonPopupUI.Open(PlayerRecruitCommonPopupUI.Type.Scout_Confirm, OnSendRecruitOK);
    }

    private void OnSendRecruitOK(MsgID id)
    {
        if (MsgID.Ok == id)
        {
            var selectedScouterIndex = scoutMgr.selectedScouterIndex;
            var selectedPlayerIndex = scoutMgr.selectedPlayerIndex;
            // Both indices start at 1, so 0 in either one means nothing is selected and no request
            // is sent.
            if (0 < selectedScouterIndex && 0 < selectedPlayerIndex)
            {
                sceneProtocol.OnSend_R_SCOUT_RECRUIT((byte)selectedScouterIndex, (byte)selectedPlayerIndex);                
            }
        }
    }

    public void OnClickScoutRefreshReport()
    {
        MessageBoxUI.Open(MsgType.OkCancel, OnClickScoutRefreshReportOk, NotiType.Question, 900088, 931024);
    }

    /// <summary>
    /// Confirming a report refresh follows the same path as a fresh send: options are reset, then
    /// the send popup opens with OnSendScoutOK as its callback.
    /// </summary>
    public void OnClickScoutRefreshReportOk(MsgID id)
    {
        if(id != MsgID.Ok)
        {
            return;
        }

        scoutMgr.ResetSelectedScouterOptionState();

        ScouterSendPopupUI.Open(OnSendScoutOK);
    }
}
