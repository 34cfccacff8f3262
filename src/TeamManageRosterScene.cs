/*
 * Runs the roster-editing screen for one of two rosters. A SetInfo object holds the shared view
 * and selection state: roster number, pitcher or batter lineup, DH mode, filter, sort, current
 * step, and the selected source and destination cards. Enter wires the UI callbacks, builds a
 * Wait/Select/Change state machine over the UI's step panels, and pushes the lineup and inventory
 * lists to the UI. Clicks on lineup and inventory cards move the selection between the steps.
 * Swap, position-change, team-deck and auto-lineup actions check the selection locally, may ask
 * for confirmation in a message box, and then send a request through sceneProtocol.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Manage;

/// <summary>
/// Each instance serves one roster type. It relies on inherited members such as rosterMgr, cardMgr,
/// sceneUI, sceneMgr, sceneProtocol and userBase for data, navigation and requests.
/// </summary>
public class TeamManageRosterScene : TeamManageSubScene
{
    /// <summary>
    /// Together with tempOptiList, this stashes an auto-lineup request while its confirmation box
    /// is open. OnMsgAutoLineup sends the stashed values when the user answers Ok.
    /// </summary>
    private int tempRosterNo = 0;
    private List<OptimizerData> tempOptiList = null;

    /// <summary>
    /// Created only in Initialize, which Enter calls. Execute calls Update on it every frame, so
    /// Enter must have run before Execute.
    /// </summary>
    public TStateManager<TeamManage.Roster.StepType> stateMgr
    { get; private set; }

    /// <summary>
    /// Set in Enter and cleared in Exit. The handlers below dereference it directly, so they are
    /// meant to run only between those two calls.
    /// </summary>
    public TeamManageRosterSceneUI rosterUI
    { get; private set; }

    /// <summary>
    /// Shared state read by every UI Apply/Adjust call and passed whole to most protocol sends. Its
    /// contents at the moment of sending decide what the request carries.
    /// </summary>
    public TeamManage.SetInfo setInfo
    { get; private set; }

    public TeamManageRosterScene(TeamManageScene root, Type type, bool bRootScene, bool bBackScene) : base(root, type, bRootScene, bBackScene)
    {
        // Roster_A maps to roster 1, and every other type maps to roster 2.
        int rosterNo = type != Type.Roster_A ? 2 : 1;
        // The screen always opens on the pitcher lineup with position highlighting on. The filter
        // and sort set below match that pitcher view.
        setInfo = new TeamManage.SetInfo(TeamManage.ContentsType.TeamManageScene,
                                        rosterNo: rosterNo,
                                        lineupType: TeamManage.Roster.LineupType.Pitcher,
                                        isPositionHighlight: true);
        setInfo.SetFilterType(TeamManage.Roster.PositionFilterType.PosPitcher);
        setInfo.SetSortType(TeamManage.Roster.PlayerSortType.OldPlayer);

        // DH mode follows the user's team group data. If no data is found, SetInfo keeps whatever
        // DH value its constructor gave it.
        var teamData = Utility.GetTeamGroupData(userBase.TeamNo);
        if (teamData != null)
        {
            setInfo.SetDHType(teamData.teamIsWithDH);
        }
    }

    public override void Enter()
    {
        base.Enter();

		// If the roster number is not valid, the scene switches back to the lobby, shows a toast
		// and returns early. In that case none of the callbacks, stateMgr or the lists below are
		// set up.
		if(!rosterMgr.IsValidRoster(setInfo.rosterNo))
		{
			sceneMgr.Change(TeamManageSubScene.Type.Lobby, true);
			MessageUI.Active(929069, 1.5f, true, false, null, true);
			return;
		};

        AppScene.Change((int)sceneType);

        // All wiring below is skipped when the panel comes back null. Press events from the lineup
        // group, the inventory group and the select and change steps all go to
        // OnClickPlayerDetail.
        rosterUI = sceneUI.ActiveRosterLineupUI();
        if (rosterUI != null)
        {
            rosterUI.onBackScene = OnBack;
            rosterUI.onChangeDH = OnChange_DH;
            rosterUI.onChangeLineupType = OnChangeLineupType;

            rosterUI.onPreview = OnClickPreview;
            rosterUI.onAutoLineup = OnClickAutoLineup;

            rosterUI.onClickSort = OnClickSort;
            rosterUI.onClickFilter = OnClickFilter;

            // The lineup and inventory groups share the swap and position-change handlers. They
            // differ only in the click handler, which decides whether the clicked card becomes the
            // destination or the source.
            rosterUI.uiLineupGroup.onClickCard = OnClickLineupCard;
            rosterUI.uiLineupGroup.onPressCard = OnClickPlayerDetail;
            rosterUI.uiLineupGroup.onPlayerChangeEvent = OnClickPlayerChange;
            rosterUI.uiLineupGroup.onPositionChangeEvent = OnClickPositionChange;

            rosterUI.uiInvenGroup.onClickCard = OnClickInvenCard;
            rosterUI.uiInvenGroup.onPressCard = OnClickPlayerDetail;
            rosterUI.uiInvenGroup.onPlayerChangeEvent = OnClickPlayerChange;
            rosterUI.uiInvenGroup.onPositionChangeEvent = OnClickPositionChange;
            rosterUI.uiInvenGroup.onMoveAuction = OnClickMovePlayerAuction;
            rosterUI.uiInvenGroup.onMoveShop = OnClickMoveShop;

            rosterUI.uiPosFilterBox.onClickFilter = OnFilterByInven;
            rosterUI.uiSortBox.onClickSort = OnSortByInven;

            // Each step panel's enter event re-applies that step's UI and inventory filter. The
            // panels are registered as states of stateMgr in Initialize.
            rosterUI.uiWaitStep.onEnterEvent = ApplyWaitStep;
            rosterUI.uiWaitStep.onTeamEquipEvent = OnClickTeamEquip;
            rosterUI.uiWaitStep.onTeamDeckEvent = OnClickTeamDeck;
            rosterUI.uiWaitStep.onTeamPriceEvent = OnClickTeamPrice;

            rosterUI.uiSelectStep.onEnterEvent = ApplySelectStep;
            rosterUI.uiSelectStep.onSelectCancel = OnClickCardCancel;
            rosterUI.uiSelectStep.onPlayerDetail = OnClickPlayerDetail;
            rosterUI.uiSelectStep.onRecharterEvent = OnClickPlayerRecharter;

            rosterUI.uiChangeStep.onEnterEvent = ApplyChangeStep;
            rosterUI.uiChangeStep.onSelectCancel = OnClickCardCancel;
            rosterUI.uiChangeStep.onPlayerDetail = OnClickPlayerDetail;
        }

        // 초기화
        Initialize();

        // 적용
        Apply();

        // Only roster A sends the management-enter notice, and only when the user's daily data has
        // a non-zero userCase.
        if (sceneType == Type.Roster_A && userBase.newDailyData.userCase != 0)
        {
            sceneProtocol.OnSend_N_MANAGEMENT_ENTER();
        }

        // 튜토리얼
        if (Singleton<TutorialManager>.Inst.CurrentTutorial == TutorialInfoTBL.TYPE.Roaster)
        {
            TutorialUI.Open(this, true);
        }
    }

    /// <summary>
    /// Drives the step state machine once per frame after the base update.
    /// </summary>
    public override void Execute()
    {
        base.Execute();
        stateMgr.Update();
    }

    public override void Exit()
    {
        // The reference is dropped before the panel is deactivated and the base exit runs.
        // Handlers must not be called after this point.
        rosterUI = null;

        if (null != sceneUI)
        {
            sceneUI.InactiveRosterLineupUI();
        }

        base.Exit();
    }

    /// <summary>
    /// Always returns false. The same method is also assigned to the UI's onBackScene callback.
    /// </summary>
    public override bool OnBack()
    {
        return false;
    }

    /// <summary>
    /// Refreshes the UI with fresh lineup and inventory lists while keeping the current selection
    /// and step. Apply, by contrast, clears the selection and returns to Wait. The card-click
    /// handlers call this method after every selection change.
    /// </summary>
    public override void Adjust()
    {
        base.Adjust();

        // GetBatterLineupList itself chooses the DH or non-DH lineup from setInfo.isDH, so the
        // list already matches the mode in each batter branch.
        switch (setInfo.lineupType)
        {
            case TeamManage.Roster.LineupType.Pitcher:
                rosterUI.Adjust(setInfo, GetPitcherLineupList(), GetInventoryList(setInfo.rosterNo));
                break;
            case TeamManage.Roster.LineupType.Batter:
                if (setInfo.isDH)
                {
                    rosterUI.Adjust(setInfo, GetBatterLineupList(), GetInventoryList(setInfo.rosterNo));
                }
                else
                {
                    rosterUI.Adjust(setInfo, GetBatterLineupList(), GetInventoryList(setInfo.rosterNo));
                }
                break;
        }

        // Re-runs the apply method of the current step so the step panel and inventory filter
        // match the new selection.
        AdjustStepUI();
    }

    /// <summary>
    /// 초기화(제일 첨에 시작시에만)
    /// </summary>
    /// <returns></returns>
    bool Initialize()
    {
        // Maps each StepType to its step panel in the UI. Every panel is then hidden and the
        // machine starts in Wait.
        stateMgr = new TStateManager<TeamManage.Roster.StepType>();

        if (stateMgr != null)
        {
            stateMgr.Initialize();
            stateMgr.Add(TeamManage.Roster.StepType.Wait, rosterUI.uiWaitStep);
            stateMgr.Add(TeamManage.Roster.StepType.Select, rosterUI.uiSelectStep);
            stateMgr.Add(TeamManage.Roster.StepType.Change, rosterUI.uiChangeStep);

            rosterUI.SetActiveAll(false);
            ChangeStepState(TeamManage.Roster.StepType.Wait);
        }
        return true;
    }

    /// <summary>
    /// 적용
    /// </summary>
    public void Apply()
    {
        // Clears the selected source and destination cards. Any change of lineup type or DH mode
        // therefore drops a half-made selection.
        setInfo.ResetCardUID();

        // 공통초기화
        rosterUI.CloseSortBox();
        // Closes any open sort or filter popup so it cannot show options from the previous view.
        rosterUI.CloseFilterBox();

        switch (setInfo.lineupType)
        {
            case TeamManage.Roster.LineupType.Pitcher:
                rosterUI.Apply(setInfo, GetPitcherLineupList(), GetInventoryList(setInfo.rosterNo));
                break;
            case TeamManage.Roster.LineupType.Batter:
                if (setInfo.isDH)
                {
                    rosterUI.Apply(setInfo, GetBatterLineupList(), GetInventoryList(setInfo.rosterNo));
                }
                else
                {
                    rosterUI.Apply(setInfo, GetBatterLineupList(), GetInventoryList(setInfo.rosterNo));
                }
                break;
        }

        // Returns to Wait so the step matches the cleared selection.
        ChangeStepState(TeamManage.Roster.StepType.Wait);
    }

    public void ApplyWaitStep()
    {
        // Gives the wait panel the lineup for the current type; the pitcher and batter lists
        // differ, as in Apply.
        switch (setInfo.lineupType)
        {
            case TeamManage.Roster.LineupType.Pitcher:
                rosterUI.uiWaitStep.Apply(setInfo, GetPitcherLineupList());
                break;
            case TeamManage.Roster.LineupType.Batter:
                rosterUI.uiWaitStep.Apply(setInfo, GetBatterLineupList());
                break;
        }

        // 포지션 필터 조절
        SetFilterTypeByStepType();

        // SetFilterTypeByStepType must run before this refresh so the inventory is filtered with
        // the filter for the new step.
        rosterUI.uiInvenGroup.RefreshFilter(setInfo);
        rosterUI.CloseFilterBox();
    }

    public void ApplySelectStep()
    {
        // Unlike the wait step, the select panel reads everything it needs from setInfo alone.
        rosterUI.uiSelectStep.Apply(setInfo);

        // 포지션 필터 조절
        SetFilterTypeByStepType();

        rosterUI.uiInvenGroup.RefreshFilter(setInfo);
        rosterUI.CloseFilterBox();
    }

    public void ApplyChangeStep()
    {
        // Same order as the other step appliers: apply the panel, set the step's filter, refilter
        // the inventory, close the filter popup.
        rosterUI.uiChangeStep.Apply(setInfo);

        // 포지션 필터 조절
        SetFilterTypeByStepType();

        rosterUI.uiInvenGroup.RefreshFilter(setInfo);
        rosterUI.CloseFilterBox();
    }

    /// <summary>
    /// 화면 갱신
    /// </summary>
    void AdjustStepUI()
    {
        // The dispatch reads setInfo.stepType, which ChangeStepState keeps equal to the state
        // given to stateMgr.
        switch (setInfo.stepType)
        {
            case TeamManage.Roster.StepType.Wait:
                ApplyWaitStep();
                break;
            case TeamManage.Roster.StepType.Select:
                ApplySelectStep();
                break;
            case TeamManage.Roster.StepType.Change:
                ApplyChangeStep();
                break;
        }
    }

    void OnChangeLineupType(TeamManage.Roster.LineupType type, bool forced)
    {
        // The forced flag lets the UI re-apply the same lineup type. Without it, choosing the
        // current type does nothing. Apply then clears the selection.
        if (!forced && setInfo.lineupType == type)
            return;

        setInfo.SetLineupType(type);
        Apply();
    }

    void OnChange_DH(bool bDHo, bool forced)
    {
        // Same rule as the lineup-type change: the same DH value is ignored unless forced, and a
        // real change resets the selection through Apply.
        if (!forced && setInfo.isDH == bDHo)
            return;

        setInfo.SetDHType(bDHo);
        Apply();
    }

    public void ChangeStepState(TeamManage.Roster.StepType selStepType)
    {
        // The step is recorded in setInfo before stateMgr switches. AdjustStepUI,
        // SetFilterTypeByStepType and SetTopGroupUI all read the step from setInfo.
        setInfo.SetStepType(selStepType);
        stateMgr.ChangeState(selStepType, true);
        rosterUI.SetTopGroupUI(setInfo);
    }
    #region StepAction
    /// <summary>
    /// 인벤토리 선택 UI
    /// </summary>
    /// <param name="pb"></param>
    public void OnClickInvenCard(PlayerBase pb)
    {
        // An inventory card can only ever become the source. With no source selected, it becomes
        // the source and the step goes to Change if a destination exists, or to Select otherwise.
        // Clicking the current source again deselects it, giving Select if a destination remains
        // or Wait if not. Clicking a different inventory card replaces the source.
        if (pb == null)
        {
            Debug.LogError("[TeamManage] RosterScene InvenCard player is null");
            return;
        }

        var stepType = TeamManage.Roster.StepType.Wait;

        if (!setInfo.isSrcCard)
        {
			setInfo.SetSrcInfo(pb, TeamManage.Roster.SelectCardType.Inven);

            if (setInfo.isDestCard)
            {
                stepType = TeamManage.Roster.StepType.Change;
            }
            else
            {
                stepType = TeamManage.Roster.StepType.Select;
            }
        }
        else
        {
            if (setInfo.srcUID == pb.uniqueID)
            {
                setInfo.ResetSrcInfo();

                if (setInfo.isDestCard)
                {
                    stepType = TeamManage.Roster.StepType.Select;
                }
                else
                {
                    stepType = TeamManage.Roster.StepType.Wait;
                }
            }
            else
            {
                setInfo.SetSrcInfo(pb, TeamManage.Roster.SelectCardType.Inven);

                if (setInfo.isDestCard)
                {
                    stepType = TeamManage.Roster.StepType.Change;
                }
                else
                {
                    stepType = TeamManage.Roster.StepType.Select;
                }
            }
        }

        // Adjust is used rather than Apply, because Apply would clear the selection that was just
        // made.
        ChangeStepState(stepType);
        Adjust();
    }

    /// <summary>
    /// 선발 카드 선택 UI
    /// </summary>
    /// <param name="pb"></param>
    public void OnClickLineupCard(PlayerBase pb)
    {
        // The first lineup card clicked becomes the destination. For example: tap lineup A and A
        // becomes the destination (Select). Tap lineup B and B becomes the source (Change). Tap A
        // again and B is promoted to destination with no source (Select).
        if (pb == null)
        {
            Debug.LogError("[TeamManage] RosterScene LineupCard player is null");
            return;
        }

        var stepType = TeamManage.Roster.StepType.Wait;

        if (!setInfo.isDestCard)
        {
			setInfo.SetDestInfo(pb, TeamManage.Roster.SelectCardType.Lineup);

            if (setInfo.isSrcCard)
            {
                stepType = TeamManage.Roster.StepType.Change;
            }
            else
            {
                stepType = TeamManage.Roster.StepType.Select;
            }
        }
        else
        {
            if (setInfo.destUID == pb.uniqueID)// same click
            {
                // The current destination was clicked again while a source exists. A lineup source
                // is promoted to destination. With an inventory source, the destination is cleared
                // and the inventory source stays. Both paths end in Select.
                if (setInfo.isSrcCard) // 소스카드가 활성화 되었으면 교체 비교 상태
                {
                    if (setInfo.srcSelType == TeamManage.Roster.SelectCardType.Lineup)
                    {
                        setInfo.SetDestInfo(setInfo.srcPlayer, TeamManage.Roster.SelectCardType.Lineup);
                        setInfo.ResetSrcInfo();
                    }
                    else
                    {
                        setInfo.ResetDestInfo();
                    }

                    stepType = TeamManage.Roster.StepType.Select;
                }
                else   // 활성화 된게 없으면 대기상태로 변경
                {
                    setInfo.ResetDestInfo();
                    stepType = TeamManage.Roster.StepType.Wait;
                }
            }
            else// diffrent click
            {
                // A different lineup card was clicked while a destination exists. If it is the
                // current source, it is deselected (Select). Otherwise it becomes the new source
                // (Change).
                if (setInfo.isSrcCard)
                {
                    if (setInfo.srcUID == pb.uniqueID)
                    {
                        setInfo.ResetSrcInfo();
                        stepType = TeamManage.Roster.StepType.Select;
                    }
                    else
                    {
                        setInfo.SetSrcInfo(pb, TeamManage.Roster.SelectCardType.Lineup);
                        stepType = TeamManage.Roster.StepType.Change;
                    }
                }
                else
                {
                    setInfo.SetSrcInfo(pb, TeamManage.Roster.SelectCardType.Lineup);
                    stepType = TeamManage.Roster.StepType.Change;
                }
            }
        }

        ChangeStepState(stepType);
        Adjust();
    }

    private void OnClickLineupCard(int uID)
    {
        // Resolves a UID back to the lineup player so cancel can reuse the click logic. In batter
        // mode, the card's own isPitcher flag picks the lookup. If the card is not found, pb stays
        // null and the overload logs an error.
        PlayerBase pb = null;

        if (setInfo.isPitcherType)
        {
            pb = rosterMgr.GetLineupPitcher(setInfo.rosterNo, uID);
        }
        else
        {
            var findCard = cardMgr.FindCard(uID);
            if (findCard != null)
            {
                if (findCard.isPitcher)
                {
                    pb = rosterMgr.GetLineupPitcher(setInfo.rosterNo, uID);
                }
                else
                {
                    pb = rosterMgr.GetLineupBatter(setInfo.rosterNo, uID);
                }
            }
        }

        OnClickLineupCard(pb);
    }

    private void OnClickInvenCard(int uID)
    {
        // The inventory card is looked up directly in cardMgr, with no roster lookup.
        var pb = cardMgr.FindCard(uID);
        OnClickInvenCard(pb);
    }

    private void OnClickCardCancel(int uID)
    {
        // Cancel works by replaying a click on the card's own panel, which toggles it off through
        // the logic above. The destination is checked first. A UID matching neither card does
        // nothing. For example, cancelling inventory source 42 calls OnClickInvenCard(42), which
        // sees the same source and resets it.
        if (setInfo.destUID == uID)
        {
            switch (setInfo.destSelType)
            {
                case TeamManage.Roster.SelectCardType.Lineup:
                    OnClickLineupCard(uID);
                    break;
                case TeamManage.Roster.SelectCardType.Inven:
                    OnClickInvenCard(uID);
                    break;
            }
        }
        else if (setInfo.srcUID == uID)
        {
            switch (setInfo.srcSelType)
            {
                case TeamManage.Roster.SelectCardType.Lineup:
                    OnClickLineupCard(uID);
                    break;
                case TeamManage.Roster.SelectCardType.Inven:
                    OnClickInvenCard(uID);
                    break;
            }
        }
    }

    private void OnClickPlayerChange()
    {
        // A swap needs both a destination and a source selected. It is reached from the lineup and
        // inventory groups and from the detail box.
        if (setInfo.destPlayer == null || setInfo.srcPlayer == null)
        {
            Debug.LogError("[TEAMMANAGE] setInfo Player is Null");
            return;
        }

        if (setInfo.destPlayer != null)
        {
            // source 가 inven or lineup 인지 체크
            if (setInfo.srcSelType == TeamManage.Roster.SelectCardType.Lineup)
            {
                // swap lineup
                if (setInfo.isPitcherType)
                {
                    // A lineup-to-lineup pitcher swap is sent with no further local checks.
                    sceneProtocol.OnSend_R_TEAMCARD_SWAPLINEUP(setInfo);
                }
                else
                {
                    // 지명타자제 교체
                    if (setInfo.isDH)
                    {
                        // Batter swaps inside the lineup take a DH-specific path; the non-DH path
                        // adds a pitcher check before the shared penalty check.
                        ChangeLineupBatterByDHo();
                    }
                    // 지명타자제 미적용 교체
                    else
                    {
                        ChangeLineupBatterByDHx();
                    }
                }
            }
            else if (setInfo.srcSelType == TeamManage.Roster.SelectCardType.Inven)
            {
                // 동일인물 체크
                if (!IsSatisfyByPlayerNo())
                {
                    // IsSatisfyByPlayerNo stops bringing in a card whose player already appears in
                    // the lineup.
                    MessageBoxUI.Open(MsgType.Ok, 925235);
                    return;
                }

                // swap inven
                if (!setInfo.isPitcherType)
                {
                    // 투수 포지션 체크
                    if (setInfo.destPlayer.isPitcher || setInfo.srcPlayer.isPitcher)
                    {
                        // In the batter view, neither side of an inventory swap may be a pitcher.
                        MessageBoxUI.Open(MsgType.Ok, Utility.GetString(925222));
                        return;
                    }

                    // 패널티 포지션 체크
                    if (IsPanaltyPosition(setInfo))
                    {
                        // A penalty position asks for confirmation. On confirm,
                        // OnMsg_PANALTY_SWAP_INVEN repeats the team-deck check, so the user can
                        // face two prompts in a row.
                        MessageBoxUI.Open(MsgType.OkCancel, OnMsg_PANALTY_SWAP_INVEN, NotiType.Alert, 0, 925267);
                        return;
                    }
                }

                // 팀덱 적용 유무
                if (!IsTeamDeckValided(setInfo))
                {
                    // A team-deck mismatch only warns the user. Answering Ok sends the swap
                    // anyway.
                    MessageBoxUI.Open(MsgType.OkCancel, OnMsg_SWAP_INVEN, NotiType.Alert, 0, 921166);
                    return;
                }

                sceneProtocol.OnSend_R_TEAMCARD_SWAPINVEN(setInfo);
            }
        }
    }

    private bool IsPanaltyPosition(TeamManage.SetInfo _setInfo)
    {
        // For a lineup swap, both players move, so each is checked against the other's batting
        // position. For an inventory source, only the incoming player takes over the destination's
        // position. Any other source type returns false.
        if (_setInfo.srcSelType == TeamManage.Roster.SelectCardType.Lineup)
        {
            if (_setInfo.destPlayer.IsPanaltyPositionEx(_setInfo.srcPlayer.batterPosition) || _setInfo.srcPlayer.IsPanaltyPositionEx(_setInfo.destPlayer.batterPosition))
            {
                return true;
            }
        }
        else if (_setInfo.srcSelType == TeamManage.Roster.SelectCardType.Inven)
        {
            if (_setInfo.srcPlayer.IsPanaltyPositionEx(_setInfo.destPlayer.batterPosition))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 포지션 변경
    /// </summary>
    private void OnClickPositionChange()
    {
        // Does nothing, without a message, when the selection is incomplete.
        if (setInfo.destPlayer == null || setInfo.srcPlayer == null)
            return;

        // Position changes are allowed only between two lineup cards. An inventory source gets a
        // toast instead.
        if (setInfo.srcSelType != TeamManage.Roster.SelectCardType.Lineup)
        {
            MessageUI.Active(925259, 1.5f, true);
            return;
        }

        // In the pitcher view this method ends without action once the checks above pass.
        if (!setInfo.isPitcherType)
        {
            // Max serves as the no-batting-position value here. Both players need a real position
            // before positions can be exchanged.
            if (setInfo.destPlayer.batterPosition == PlayerPosition.Max || setInfo.srcPlayer.batterPosition == PlayerPosition.Max)
            {
                MessageBoxUI.Open(MsgType.Ok, 925211);
                return;
            }

            // 포지션 만족도
            if (IsSatisfyByBatterPosition(setInfo.srcPlayer, setInfo.destPlayer))
            {
                sceneProtocol.OnSend_R_TEAMCARD_SWAPLINEUP_POSITION(setInfo);
            }
            else
            {
                MessageBoxUI.Open(MsgType.OkCancel, OnMsgPositionChange, NotiType.Question, 925001, 925218);
            }
        }
    }

    private void OnMsgPositionChange(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            sceneProtocol.OnSend_R_TEAMCARD_SWAPLINEUP_POSITION(setInfo);
        }
    }

    /// <summary>
    /// 팀덱 선수맞교체 가능여부 판단
    /// </summary>
    /// <param name="_setInfo"></param>
    /// <returns></returns>
    private bool IsTeamDeckValided(TeamManage.SetInfo _setInfo)
    {
        // The rules apply only when the roster's team deck IDs are valid; otherwise every swap
        // passes. Destination and source must share teamNo and year, and the destination's enchant
        // must not exceed the source's. For example, destination enchant 5 against source enchant
        // 3 returns false.
        var targetRoster = rosterMgr.FindRoster(setInfo.rosterNo);
        if (targetRoster != null && targetRoster.teamDeckIDs.isValid)
        {
            if (_setInfo.destPlayer.teamNo != setInfo.srcPlayer.teamNo)
            {
                return false;
            }

            if (_setInfo.destPlayer.playerEnchant > setInfo.srcPlayer.playerEnchant)
            {
                return false;
            }

            if (_setInfo.destPlayer.year != setInfo.srcPlayer.year)
            {
                return false;
            }
        }
        return true;
    }

    private void OnMsg_SWAP_INVEN(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            sceneProtocol.OnSend_R_TEAMCARD_SWAPINVEN(setInfo);
        }
    }

    private void OnMsg_PANALTY_SWAP_INVEN(MsgID id)
    {
        // Only an explicit Cancel stops here. Any other answer continues to the team-deck check.
        if (id == MsgID.Cancel)
        {
            return;
        }

        if (!IsTeamDeckValided(setInfo))
        {
            MessageBoxUI.Open(MsgType.OkCancel, OnMsg_SWAP_INVEN, NotiType.Alert, 0, 921166);
            return;
        }

        sceneProtocol.OnSend_R_TEAMCARD_SWAPINVEN(setInfo);
    }

    private PlayerBase GetLineupPlayerBySetInfo(bool bDest)
    {
        // Looks up the destination or source UID in the lineup list matching the current pitcher
        // or batter view. The result is null when the UID is not in that lineup.
        PlayerBase pb = null;
        if (setInfo.isPitcherType)
        {
            pb = rosterMgr.GetLineupPitcher(setInfo.rosterNo, bDest ? setInfo.destUID : setInfo.srcUID);
        }
        else
        {
            pb = rosterMgr.GetLineupBatter(setInfo.rosterNo, bDest ? setInfo.destUID : setInfo.srcUID);
        }
        return pb;
    }

    /// <summary>
    /// 지명타자 제를 원칙으로 교체
    /// </summary>
    private void ChangeLineupBatterByDHo()
    {
        // 둘 중 하나라도 포지션이 없을 경우
        if (setInfo.destPlayer.batterPosition == PlayerPosition.Max || setInfo.srcPlayer.batterPosition == PlayerPosition.Max)
        {
            // The penalty prompt appears only when at least one side has no batting position. When
            // both have positions, the swap is sent directly. Confirming the prompt sends the same
            // request through OnMsgSwapLineup.
            if (IsPanaltyPosition(setInfo))
            {
                MessageBoxUI.Open(MsgType.OkCancel, OnMsgSwapLineup, NotiType.Question, 925207, 925267);
                return;
            }
        }
        sceneProtocol.OnSend_R_TEAMCARD_SWAPLINEUP(setInfo);
    }
    /// <summary>
    /// 지명타자 제를 원칙으로 않고 교체
    /// </summary>
    private void ChangeLineupBatterByDHx()
    {
        // 소스데스트 중에 포지션이 (없을 경우)가면서 투수일 경우
        if (setInfo.destPlayer.batterPosition == PlayerPosition.Max && setInfo.srcPlayer.isPitcher)
        {
            // Without DH, a pitcher may not take a slot that has no batting position, checked in
            // both directions. The second branch mirrors the first with the roles of source and
            // destination exchanged.
            MessageBoxUI.Open(MsgType.Ok, 925236);
            return;
        }
        else if (setInfo.srcPlayer.batterPosition == PlayerPosition.Max && setInfo.destPlayer.isPitcher)
        {
            MessageBoxUI.Open(MsgType.Ok, 925236);
            return;
        }

        // 둘 중 하나라도 포지션이 없을 경우
        if (setInfo.destPlayer.batterPosition == PlayerPosition.Max || setInfo.srcPlayer.batterPosition == PlayerPosition.Max)
        {
            // From here on, the rule is the same as in the DH path.
            if (IsPanaltyPosition(setInfo))
            {
                MessageBoxUI.Open(MsgType.OkCancel, OnMsgSwapLineup, NotiType.Question, 925207, 925267);
                return;
            }
        }

        sceneProtocol.OnSend_R_TEAMCARD_SWAPLINEUP(setInfo);
    }

    private void OnMsgSwapLineup(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            sceneProtocol.OnSend_R_TEAMCARD_SWAPLINEUP(setInfo);
        }
    }

    /// <summary>
    /// 포지션 만족 여부
    /// </summary>
    /// <param name="mainPlayer"></param>
    /// <param name="swapPlayer"></param>
    /// <returns></returns>
    private bool IsSatisfyByBatterPosition(PlayerBase mainPlayer, PlayerBase swapPlayer)
    {
        // Fails only when the swap player's stat at the main player's batting position is zero or
        // below and both players have a non-default main position. For example, a stat of 0 with
        // either main position at its default still returns true.
        if (swapPlayer.GetPositionStat(mainPlayer.batterPosition) <= 0)
        {
            if (mainPlayer.mainPosition != default(PlayerPosition) && swapPlayer.mainPosition != default(PlayerPosition))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// 엔트리 가져오기
    /// </summary>
    /// <returns></returns>
    private List<PlayerBase> GetPlayerLineupList()
    {
        // Whole lineup, pitchers and batters together, used by the duplicate-player check. Returns
        // null when the roster is not found.
        Roster roster = rosterMgr.FindRoster(setInfo.rosterNo);
        if (roster == null)
        {
            return null;
        }

        return roster.GetLineupPlayers();
    }

    /// <summary>
    /// 투수 로스터 가져오기
    /// </summary>
    /// <returns></returns>
    private List<PlayerBase> GetPitcherLineupList()
    {
        Roster roster = rosterMgr.FindRoster(setInfo.rosterNo);
        if (roster == null)
        {
            return null;
        }

        return roster.GetLineupPitchers();
    }

    /// <summary>
    /// 타자 로스터 가져오기
    /// </summary>
    /// <returns></returns>
    private List<PlayerBase> GetBatterLineupList()
    {
        Roster roster = rosterMgr.FindRoster(setInfo.rosterNo);
        if (roster == null)
        {
            return null;
        }

        // The DH lineup uses the parameterless call. The non-DH lineup passes 0, the same argument
        // IsSatisfyByOptimizeLineup uses for its non-DH lookup.
        if (setInfo.isDH)
        {
            return roster.GetLineupBatters();
        }
        return roster.GetLineupBatters(0);
    }

    /// <summary>
    /// 인벤토리 리스트 가져오기
    /// </summary>
    /// <returns></returns>
    private List<PlayerBase> GetInventoryList(int rosterNo)
    {
        // The inventory is every pitcher or batter card not in the given roster, picked by the
        // current lineup type.
        if (setInfo.lineupType == TeamManage.Roster.LineupType.Pitcher)
        {
            return cardMgr.GetNonRosterPitchers(rosterNo);
        }
        return cardMgr.GetNonRosterBatters(rosterNo);
    }

    /// <summary>
    /// 동일인물 체크
    /// </summary>
    /// <returns></returns>
    private bool IsSatisfyByPlayerNo()
    {
        // Two different cards of the same player (same playerNO) pass at once, so a card can
        // replace another card of that player. Otherwise the check fails if anyone in the lineup
        // shares the source's playerNO. For example, source playerNO 7 against a lineup holding a
        // different 7 gives false. A missing roster or an empty lineup gives true.
        if ((setInfo.destPlayer.uniqueID != setInfo.srcPlayer.uniqueID) && (setInfo.destPlayer.playerNO == setInfo.srcPlayer.playerNO))
        {
            return true;
        }

        var nowList = GetPlayerLineupList();

        if (nowList != null)
        {
            foreach (var pb in nowList)
            {
                if (pb.playerNO == setInfo.srcPlayer.playerNO)
                {
                    return false;
                }
            }
        }

        return true;
    }
    #endregion

    /// <summary>
    /// 정렬 버튼 클릭
    /// </summary>
    private void OnClickSort()
    {
        // Opens the sort box on the current sort type. The chosen type comes back through
        // OnSortByInven.
        rosterUI.uiSortBox.Apply(setInfo.sortType);
    }

    /// <summary>
    /// 포지션 필터 버튼 클릭
    /// </summary>
    private void OnClickFilter()
    {
        // The filter box's contents depend on the view: pitcher options, usable options when a
        // destination card is selected in the batter view, and batter options otherwise.
        if (setInfo.isPitcherType)
        {
            rosterUI.uiPosFilterBox.Apply(setInfo, TeamManage.Roster.FilterContents.Pitcher);
        }
        else
        {
            if (setInfo.isDestCard)
            {
                rosterUI.uiPosFilterBox.Apply(setInfo, TeamManage.Roster.FilterContents.Usable);
            }
            else
            {
                rosterUI.uiPosFilterBox.Apply(setInfo, TeamManage.Roster.FilterContents.Batter);
            }
        }
    }

    private void OnSortByInven(TeamManage.Roster.PlayerSortType type, bool forced)
    {
        // Stores the new sort, re-sorts the inventory and closes the popup. The selection and the
        // lineup are left untouched.
        setInfo.SetSortType(type);
        rosterUI.uiInvenGroup.RefreshFilter(setInfo);
        rosterUI.uiSortBox.CloseSortUI();
    }

    private void OnFilterByInven(TeamManage.Roster.PositionFilterType type, bool forced)
    {
        // Same pattern as sorting: store the filter, refresh the inventory, then close the popup.
        setInfo.SetFilterType(type);
        rosterUI.uiInvenGroup.RefreshFilter(setInfo);
        rosterUI.uiPosFilterBox.CloseFiterUI();
    }

    /// <summary>
    /// 스텝 타입에 의한 포지션 필터 타입 적용
    /// </summary>
    private void SetFilterTypeByStepType()
    {
        // Wait resets the filter to the plain pitcher or batter filter. Select narrows it: a
        // pitcher view with a lineup destination filters on that player's role, and a batter view
        // with any destination shows usable players. Change leaves the filter unchanged, so the
        // inventory keeps the filter chosen in Select.
        switch (setInfo.stepType)
        {
            case TeamManage.Roster.StepType.Wait:
                setInfo.SetFilterType(setInfo.isPitcherType ? TeamManage.Roster.PositionFilterType.PosPitcher : TeamManage.Roster.PositionFilterType.PosBatter);
                break;
            case TeamManage.Roster.StepType.Select:
                if (setInfo.isPitcherType)
                {
                    if (setInfo.isDestCard)
                    {
                        if (setInfo.destSelType == TeamManage.Roster.SelectCardType.Lineup)
                        {
                            var type = ConvertPositionFilterTypeByMainPosition(setInfo.destPlayer);
                            setInfo.SetFilterType(type);
                        }
                        else
                        {
                            // isPitcherType is true in this branch, so this sets PosPitcher for an
                            // inventory destination.
                            setInfo.SetFilterType(setInfo.isPitcherType ? TeamManage.Roster.PositionFilterType.PosPitcher : TeamManage.Roster.PositionFilterType.PosBatter);
                        }
                    }
                    else
                    {
                        setInfo.SetFilterType(setInfo.isPitcherType ? TeamManage.Roster.PositionFilterType.PosPitcher : TeamManage.Roster.PositionFilterType.PosBatter);
                    }
                }
                else
                {
                    if (setInfo.isDestCard)
                    {
                        setInfo.SetFilterType(TeamManage.Roster.PositionFilterType.Usable);
                    }
                    else
                    {
                        setInfo.SetFilterType(setInfo.isPitcherType ? TeamManage.Roster.PositionFilterType.PosPitcher : TeamManage.Roster.PositionFilterType.PosBatter);
                    }
                }
                break;
            case TeamManage.Roster.StepType.Change:

                break;
        }
    }

    /// <summary>
    /// 메인 포지션을 기준으로 전환
    /// </summary>
    /// <param name="player"></param>
    /// <returns></returns>
    private TeamManage.Roster.PositionFilterType ConvertPositionFilterTypeByMainPosition(PlayerBase player)
    {
        // Each batting position maps to its own filter. The three pitcher roles defer to the
        // pitcherIndex rule. Any other value falls through to Usable.
        switch (player.mainPosition)
        {
            case PlayerPosition.DH: return TeamManage.Roster.PositionFilterType.PosDH;
            case PlayerPosition.C: return TeamManage.Roster.PositionFilterType.PosC;
            case PlayerPosition.FB: return TeamManage.Roster.PositionFilterType.Pos1B;
            case PlayerPosition.SB: return TeamManage.Roster.PositionFilterType.Pos2B;
            case PlayerPosition.TB: return TeamManage.Roster.PositionFilterType.Pos3B;
            case PlayerPosition.SS: return TeamManage.Roster.PositionFilterType.PosSS;
            case PlayerPosition.LF: return TeamManage.Roster.PositionFilterType.PosLF;
            case PlayerPosition.CF: return TeamManage.Roster.PositionFilterType.PosCF;
            case PlayerPosition.RF: return TeamManage.Roster.PositionFilterType.PosRF;
            case PlayerPosition.SP:
            case PlayerPosition.RP:
            case PlayerPosition.CP:
                return GetPitcherFilterType(player);

        }
        return TeamManage.Roster.PositionFilterType.Usable;
    }

    /// <summary>
    /// 투수의 경우만 따로 검출
    /// </summary>
    /// <param name="player"></param>
    /// <returns></returns>
    private TeamManage.Roster.PositionFilterType GetPitcherFilterType(PlayerBase player)
    {
        if (player != null)
        {
            // Index 0–4 gives SP, 5–9 gives RP, and 10 or more gives CP. For example, 7 gives
            // PosRP and 12 gives PosCP. A null player gives Usable.
            if (player.pitcherIndex < 5)
            {
                return TeamManage.Roster.PositionFilterType.PosSP;
            }
            else if (player.pitcherIndex < 10)
            {
                return TeamManage.Roster.PositionFilterType.PosRP;
            }
            else
            {
                return TeamManage.Roster.PositionFilterType.PosCP;
            }
        }
        return TeamManage.Roster.PositionFilterType.Usable;
    }

    /// <summary>
    /// 카드 프레스 이벤트
    /// </summary>
    /// <param name="uID"></param>
    private void OnClickPlayerDetail(int uID)
    {
        // Pressing the selected destination while a source exists, or the source while a
        // destination exists, opens a comparison. In both cases the destination is passed first
        // and the source second. Any other press opens the plain detail. If the partner card
        // cannot be found, no box opens.
        PlayerDetailBoxUI ui = null;
        var select = cardMgr.FindCard(uID);
        if (select != null)
        {
            PlayerBase normal = null;
            if (setInfo.destUID == uID && setInfo.isSrcCard)
            {
                normal = cardMgr.FindCard(setInfo.srcUID);

                if (normal != null)
                {
                    ui = PlayerDetailBoxUI.OpenCompare(setInfo.rosterNo, select, normal);
                }
            }
            else if (setInfo.srcUID == uID && setInfo.isDestCard)
            {
                normal = cardMgr.FindCard(setInfo.destUID);

                if (normal != null)
                {
                    ui = PlayerDetailBoxUI.OpenCompare(setInfo.rosterNo, normal, select);
                }
            }
            else
            {
                ui = PlayerDetailBoxUI.OpenDetail(select);
            }

            if (null != ui)
            {
                // Lets the user start a swap or a position change from inside the detail box,
                // using the current selection.
                ui.onChangePlayer = OnClickPlayerChange;
                ui.onChangePosition = OnClickPositionChange;
            }
        }
    }

    private void OnClickTeamEquip()
    {
        // Switches to the team uniform sub-scene.
        sceneMgr.Change(TeamManageSubScene.Type.TeamUniform, true);
    }

    public void OnClickTeamDeck()
    {
        // Opens the team deck popup for this roster. Apply and init choices come back through the
        // two callbacks below.
        var tdsUI = TeamDeckSynergyBoxUI.Open(setInfo.rosterNo, TeamDeckSynergyBoxUI.eType.TeamDeckUI);
        if (null != tdsUI)
        {
            tdsUI.onTeamDeckApply = OnTeamDeckApply;
            tdsUI.onTeamDeckInit = OnTeamDeckInit;
        }
    }

    private void OnTeamDeckApply(TeamDeckData data)
    {
        // Takes the roster's current deck IDs, sets the chosen deck on them and registers them.
        // The roster number is sent as a byte, which holds the values 1 and 2 used here.
        var roster = rosterMgr.FindRoster(setInfo.rosterNo);
        if (roster != null)
        {
            var ids = roster.teamDeckIDs;
            ids.SetDeckID(data);
            sceneProtocol.OnSend_R_TEAMDECK_REGIST(ids, (byte)setInfo.rosterNo);
        }
    }

    private void OnTeamDeckInit()
    {
        var roster = rosterMgr.FindRoster(setInfo.rosterNo);
        if (roster != null)
        {
            // Registers an IDs value built from four zero arguments, without reading the roster's
            // current IDs.
            TeamDeck.IDs ids = new TeamDeck.IDs(0, 0, 0, 0);
            sceneProtocol.OnSend_R_TEAMDECK_REGIST(ids, (byte)setInfo.rosterNo);
        }
    }

    private void OnClickTeamPrice()
    {
        // Loads the recruit scene opened on its Auction sub-scene.
        AppScene.Load(SceneType.PlayerRecruitScene, (int)PlayerRecruitSubScene.Type.Auction);
    }

    private void OnClickPlayerRecharter(int uID)
    {
        // Forwards the single-card recharter request unchanged.
        Manage.App.Recharter.OnRecharterPlayer(uID);
    }

    private void OnClickPlayerRecharter(List<int> uIDs)
    {
        Manage.App.Recharter.OnRecharterPlayer(uIDs);
    }

    private void OnClickMovePlayerAuction()
    {
        // Loads the recruit scene opened on its Lobby sub-scene.
        AppScene.Load(SceneType.PlayerRecruitScene, (int)PlayerRecruitSubScene.Type.Lobby);
    }

    private void OnClickMoveShop()
    {
        // Opens the shop popup on the Charge goods category.
        ShopPopUp.Open((int)GoodsCategory.Charge);
    }

    private void OnClickPreview()
    {
        // The preview gets the roster plus the current view and DH flags. Pressing a card in it
        // opens the same detail or comparison as in the main panels.
        var roster = rosterMgr.FindRoster(setInfo.rosterNo);
        if (roster != null)
        {
            var previewUI = TeamManagePreviewBoxUI.Open(roster, setInfo.isPitcherType, setInfo.isDH);
            if (null != previewUI)
            {
                previewUI.onPressCard = OnClickPlayerDetail;
            }
        }
    }

    private void OnClickAutoLineup()
    {
        var type = setInfo.lineupType;
        switch (type)
        {
            case TeamManage.Roster.LineupType.Pitcher:
                {
                    // Needs at least 11 optimizer entries. For example, 10 entries only shows a
                    // toast. A null result is treated the same way.
                    var optlist = LineupOptimizer.PitcherOptimize(cardMgr.GetUsableAutoOptimazerPitchers(setInfo.rosterNo));

                    if (optlist == null || optlist.Count < 11)
                    {
                        MessageUI.Active(925225, 1.5f, true);
                        return;
                    }

                    var roster = rosterMgr.FindRoster(setInfo.rosterNo);
                    if (roster == null)
                        return;

                    // If the roster already matches the optimizer's result exactly, the user is
                    // told and nothing is sent.
                    if(IsSatisfyByOptimizeLineup(roster, optlist))
                    {
                        MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 925225);
                    }
                    else if (roster.isTeamDeckValid)
                    {
                        // With a valid team deck, the request is stashed and sent only after
                        // confirmation.
                        tempRosterNo = setInfo.rosterNo;
                        tempOptiList = optlist;
                        MessageBoxUI.Open(MsgType.OkCancel, OnMsgAutoLineup, NotiType.Question, 0, 921165);
                    }
                    else
                    {
                        // Without a team deck, each entry is flagged isDH and the request is sent
                        // at once.
                        var newOptiList = new List<OptimizerData>();
                        foreach(var opti in optlist)
                        {
                            opti.isDH = true;
                            newOptiList.Add(opti);
                        }
                        sceneProtocol.OnSend_R_LINEUP_OPTIMIZE(setInfo.rosterNo, setInfo.lineupType, newOptiList);
                    }
                }
                break;
            case TeamManage.Roster.LineupType.Batter:
                {
                    // Optimizes twice from separate calls to the usable-batter source, once with
                    // DH and once without. It needs at least 14 DH entries and 15 non-DH entries;
                    // for example, 14 and 14 stops with a toast.
                    var optlistDHo = LineupOptimizer.BatterOptimize(cardMgr.GetUsableAutoOptimazerBatters(setInfo.rosterNo), true);
                    var optlistDHx = LineupOptimizer.BatterOptimize(cardMgr.GetUsableAutoOptimazerBatters(setInfo.rosterNo), false);
                    if (optlistDHo == null || optlistDHx == null || optlistDHo.Count < 14 || optlistDHx.Count < 15)
                    {
                        MessageUI.Active(925258, 1.5f, true);
                        return;
                    }

                    var roster = rosterMgr.FindRoster(setInfo.rosterNo);
                    if (roster == null)
                        return;

                    // The "already optimal" test uses the list for the current DH mode, and each
                    // mode has its own message.
                    if (setInfo.isDH) // 투수를 제외한 선수 포함
                    {
                        if (IsSatisfyByOptimizeLineup(roster, optlistDHo))
                        {
                            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 925258);
                            return;
                        }
                    }
                    else
                    {
                        if (IsSatisfyByOptimizeLineup(roster, optlistDHx))
                        {
                            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 925226);
                            return;
                        }
                    }

                    // 동일 여부
                    if (IsEqaulsByBatterLineup(optlistDHo, optlistDHx))
                    {
                        var newOptiList = new List<OptimizerData>();
                        foreach (var opti in optlistDHo)
                        {
                            opti.isDH = true;
                            newOptiList.Add(opti);
                        }

                        // When Config.isWithoutDH is set, the non-DH entries, flagged false, are
                        // appended after the DH entries, so one request carries both layouts. For
                        // example, 14 plus 15 gives 29 entries.
                        if (Config.isWithoutDH)
                        {
                            foreach (var opti in optlistDHx)
                            {
                                opti.isDH = false;
                                newOptiList.Add(opti);
                            }
                        }

                        if (roster.isTeamDeckValid)
                        {
                            tempRosterNo = setInfo.rosterNo;
                            tempOptiList = newOptiList;
                            MessageBoxUI.Open(MsgType.OkCancel, OnMsgAutoLineup, NotiType.Question, 0, 921164);
                        }
                        else
                        {
                            sceneProtocol.OnSend_R_LINEUP_OPTIMIZE(setInfo.rosterNo, setInfo.lineupType, newOptiList);
                        }
                    }
                    else
                    {
                        // When the lists differ, confirmation sends tempOptiList and tempRosterNo,
                        // which this branch sets from the current optimization.
                        var newOptiList = new List<OptimizerData>();
                        foreach (var opti in optlistDHo)
                        {
                            opti.isDH = true;
                            newOptiList.Add(opti);
                        }

                        if (Config.isWithoutDH)
                        {
                            foreach (var opti in optlistDHx)
                            {
                                opti.isDH = false;
                                newOptiList.Add(opti);
                            }
                        }

                        tempRosterNo = setInfo.rosterNo;
                        tempOptiList = newOptiList;
                        // This prompt opens whatever the team-deck state is.
                        MessageBoxUI.Open(MsgType.OkCancel, OnMsgAutoLineup, NotiType.Question, 0, 925228);
                    }
                }
                break;
        }
    }

    private void OnMsgAutoLineup(MsgID id)
    {
        // The roster and the list come from the stash, while the lineup type is read from the
        // current setInfo when the user answers.
        if (id == MsgID.Ok)
        {
            sceneProtocol.OnSend_R_LINEUP_OPTIMIZE(tempRosterNo, setInfo.lineupType, tempOptiList);
        }
    }

    /// <summary>
    /// 자동라인업 동일여부 판단하기
    /// </summary>
    /// <param name="listDHo"></param>
    /// <param name="listDHx"></param>
    /// <returns></returns>
    private bool IsEqaulsByBatterLineup(List<OptimizerData> listDHo, List<OptimizerData> listDHx)
    {
        // For each DH entry, exactly one non-DH entry must share its uniqueID; none or two or more
        // returns false. The check runs in one direction only. With 14 DH and 15 non-DH entries,
        // the extra non-DH entry is never checked. Non-DH entries with a null playerBase are
        // skipped.
        foreach (var data in listDHo)
        {
            bool bExist = false;
            foreach (var data2 in listDHx)
            {
                if (data2.playerBase == null)
                    continue;

                if (data.playerBase.uniqueID == data2.playerBase.uniqueID)
                {
                    if (bExist)
                    {
                        return false;
                    }
                    else
                    {
                        bExist = true;
                    }
                }
            }

            if (!bExist) return false;
        }
        return true;
    }

    /// <summary>
    /// 자동라인업 만족 판별
    /// </summary>
    /// <param name="roster"></param>
    /// <param name="list"></param>
    /// <returns></returns>
    private bool IsSatisfyByOptimizeLineup(Roster roster, List<OptimizerData> list)
    {
        // A null roster returns false, and an empty list returns true.
        if (roster == null)
        {
            return false;
        }

        bool isSatisfy = true;
        foreach (var data in list)
        {
            PlayerBase pb = null;
            if (setInfo.lineupType == TeamManage.Roster.LineupType.Pitcher)
            {
                pb = roster.GetLineupPitcher(data.uniqueId);
                if (pb != null)
                {
                    // Every pitcher entry must already be in the lineup at the same index and
                    // position. The first miss or mismatch ends the loop with false.
                    if (pb.pitcherIndex != data.lineupIndex || pb.pitcherPosition != data.position)
                    {
                        isSatisfy = false;
                        break;
                    }
                }
                else
                {
                    isSatisfy = false;
                    break;
                }
            }
            else
            {
                // Batter entries with uniqueId 0 are skipped. The lookup uses the same DH and
                // non-DH overloads as GetBatterLineupList.
                if (data.uniqueId == 0)
                    continue;

                if (setInfo.isDH)
                {
                    pb = roster.GetLineupBatter(data.uniqueId);
                }
                else
                {
                    pb = roster.GetLineupBatter(data.uniqueId, 0);
                }

                if (pb != null)
                {
                    // A batter entry matches only when both its lineup index and its batting
                    // position equal the optimizer's.
                    if (pb.batterIndex != data.lineupIndex || pb.batterPosition != data.position)
                    {
                        isSatisfy = false;
                        break;
                    }
                }
                else
                {
                    isSatisfy = false;
                    break;
                }
            }
        }

        return isSatisfy;
    }
}
