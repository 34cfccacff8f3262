/*
 * Runs the player inventory screen of team management, where the player views cards in roster A,
 * roster B or the non-roster list, sorts them, builds a selection of card UIDs and sends lock,
 * release or re-contract requests for that selection. Enter wires the UI callbacks, and each list
 * or sort change goes through Apply_PlayerList, which fetches the list for sceneState, sorts it by
 * sortState and clears the selection. The selection lives in lstSelectPlayer and every action
 * handler reads it. Buying roster B and extending the inventory each run through a chain of
 * message-box callbacks before a request is sent through sceneProtocol.
 */
using System.Collections.Generic;
using Manage;

public class PlayerInvenScene : TeamManageSubScene
{
    /// <summary>
    /// RosterA starts at 1 so that casting RosterA or RosterB to int gives the roster number (1 or
    /// 2) passed to GetRosterPlayers.
    /// </summary>
    public enum ListState
    {
        RosterA = 1,
        RosterB,
        NonRoster,
    }

	public enum SortState
	{
		None,
		Team,
		Year,
		Name,
		Overall,
		Enchant,
		Position,
		Level,
        Contract,
        Price
	}
	/// <summary>
	/// Which list is shown; the handlers use it to choose the list and to skip reloading when the
	/// same tab is clicked again.
	/// </summary>
	ListState	sceneState	= ListState.RosterA;
    /// <summary>
    /// Holds the last sort button pressed; it starts as None, which keeps the order the card
    /// manager returns.
    /// </summary>
    SortState   sortState;

    // view 선수들 UID list
    List<int>   lstSelectPlayer = new List<int>(64);

    // 선택한 선수들 중 해당되는 UID list
    List<int>   lstEnablePlayer = new List<int>(32);


    // 로스터 추가 구매 비용
    long    tempMoneyCost = 0;
    /// <summary>
    /// Both costs are kept here so the later confirm callbacks can reuse them; a cost of 0 in the
    /// table is stored as -1.
    /// </summary>
    long    tempCashCost = 0;


	public PlayerInvenScene(TeamManageScene root, bool bRootScene, bool bBackScene) : base(root, TeamManageSubScene.Type.PlayerInven, bRootScene, bBackScene)
	{}

    public PlayerInvenSceneUI uiInvenScene { get; private set; }
    public CardManager cardManager	{ get { return Singleton< CardManager >.Inst; } }
	
	public override void Enter()
	{
		base.Enter();
		
		// Initialize always returns true and does nothing else, so its result is not checked here.
		Initialize();

        // 선수 인벤 UI 활성화
        uiInvenScene = sceneUI.ActivePlayerInventoryUI();
        // The callbacks are only wired when the UI came back non-null, and only then is the first
        // refresh run.
        if (null != uiInvenScene)
        {
            // callback
            uiInvenScene.onBackScene        = new PlayerInvenSceneUI.dgOnIsEvent(OnBack);
            uiInvenScene.onClickPlus        = new PlayerInvenSceneUI.dgOnClick(OnClickPlus);
            uiInvenScene.onClickRosterA     = new PlayerInvenSceneUI.dgOnClick(OnClickRosterA);
            uiInvenScene.onClickRosterB     = new PlayerInvenSceneUI.dgOnClick(OnClickRosterB);
            uiInvenScene.onClickNonRoster   = new PlayerInvenSceneUI.dgOnClick(OnClickNonRoster);
            uiInvenScene.onClickRecharter   = new PlayerInvenSceneUI.dgOnClick(OnClickRecharter);
            uiInvenScene.onClickRelease     = new PlayerInvenSceneUI.dgOnClick(OnClickRelease);
            uiInvenScene.onClickUnLock      = new PlayerInvenSceneUI.dgOnClick(OnClickUnLock);
            uiInvenScene.onClickLock        = new PlayerInvenSceneUI.dgOnClick(OnClickLock); 
            uiInvenScene.onClickPlayer      = new CardUI.dgOnClickCard(OnClickPlayer);
            uiInvenScene.onClickAllSelectPlayer = new dgOnUIEventArg3(OnClickAllSelectPlayer);
			uiInvenScene.onClickTeamSort	= new PlayerInvenSceneUI.dgOnClick( OnClickTeamSort	);
			uiInvenScene.onClickYearSort	= new PlayerInvenSceneUI.dgOnClick( OnClickYearSort	);
			uiInvenScene.onClickNameSort	= new PlayerInvenSceneUI.dgOnClick( OnClickNameSort	);
			uiInvenScene.onClickOverallSort	= new PlayerInvenSceneUI.dgOnClick( OnClickOverallSort	);
			uiInvenScene.onClickEnchantSort	= new PlayerInvenSceneUI.dgOnClick( OnClickEnchantSort	);
			uiInvenScene.onClickPositionSort= new PlayerInvenSceneUI.dgOnClick( OnClickPositionSort	);
			uiInvenScene.onClickLevelSort   = new PlayerInvenSceneUI.dgOnClick( OnClickLevelSort	);
            uiInvenScene.onClickContractSort = new PlayerInvenSceneUI.dgOnClick(OnClickContractSort);
            uiInvenScene.onClickPriceSort   = new PlayerInvenSceneUI.dgOnClick(OnClickPriceSort); 
            uiInvenScene.onClickPlayerDetail = new dgOnUIEventArg1(OnClickPlayerDetail);
            Apply();
            Apply_PlayerList(sceneState);
        }

        
	}

	public override void Exit()
	{
        // The reference is dropped before the UI is deactivated; Adjust, Apply and the selection
        // methods dereference uiInvenScene without a null check, so they may only run between
        // Enter and Exit.
        uiInvenScene = null;

        // 선수 인벤 UI 비활성화
        sceneUI.InactivePlayerInventoryUI();

		base.Exit();
	}

	public override bool OnBack()
	{
        return false;
    }

    /// <summary>
    /// Rebuilds and re-sorts the current list like Apply_PlayerList, but leaves lstSelectPlayer
    /// untouched.
    /// </summary>
    public override void Adjust()
    {
        List<PlayerBase> lstPlayer;
        GetPlayerList(sceneState, out lstPlayer);
        SortPlayerList(ref lstPlayer);
        uiInvenScene.Adjust(lstPlayer);
    }

    public bool Initialize()
    {
        return true;
    }

    public void Apply()
    {
        // Sends the header counts in this order: total cards, roster players, non-roster players,
        // inventory size, roster 1 players and roster 2 players.
        uiInvenScene.Apply(cardManager.cardCount, cardManager.GetRosterPlayers().Count, 
                           cardManager.GetNonRosterPlayers().Count, cardManager.invenCount,
                           cardManager.GetRosterPlayers(1).Count,
                           cardManager.GetRosterPlayers(2).Count);
        // Refreshing the list also clears the selection.
        Apply_PlayerList(sceneState);
    }

    /// <summary>
    /// Changes the shown list and refreshes counts and list together.
    /// </summary>
    public void Apply(ListState state)
    {
        sceneState = state;
        Apply();
    }

    void Clear_SelectPlayerList()
    {
        lstSelectPlayer.Clear();
        uiInvenScene.Apply_SelectPlayerCount(lstSelectPlayer.Count);
    }

    /// <summary>
    /// Every list change and every sort change ends here, so each one empties the selection; for
    /// example, picking 3 players and then pressing Name sort shows a selection count of 0.
    /// </summary>
    void Apply_PlayerList(ListState state)
    {
        Clear_SelectPlayerList();

        List<PlayerBase> lstPlayer;
        GetPlayerList(state, out lstPlayer);
        SortPlayerList(ref lstPlayer);
        uiInvenScene.Apply_PlayerList(lstPlayer);
    }

    /// <summary>
    /// Returns false when a list was found and true when the state matched no case, leaving lst
    /// null; callers test for false to mean success.
    /// </summary>
    bool GetPlayerList(ListState state, out List<PlayerBase> lst)
    {
        lst = null;
        switch (state)
        {
            case ListState.RosterA:
                lst = cardManager.GetRosterPlayers((int)state);
                return false;

            case ListState.RosterB:
                lst = cardManager.GetRosterPlayers((int)state);
                return false;

            case ListState.NonRoster:
                lst = cardManager.GetNonRosterPlayers();
                return false;
        }

        return true;
    }

    /// <summary>
    /// Sorts in place with the matching Utility comparer; None leaves the order unchanged.
    /// </summary>
    void SortPlayerList(ref List<PlayerBase> lst)
    {
        switch (sortState)
        {
            case SortState.None:
                break;

            case SortState.Team:
                lst.Sort(Utility.CompareByTeam);
                break;

            case SortState.Year:
                lst.Sort(Utility.CompareByYear);
                break;

            case SortState.Name:
            	lst.Sort(Utility.CompareByName);
                break;

            case SortState.Overall:
            	lst.Sort(Utility.CompareByOverRall);
                break;

            case SortState.Enchant:
            	lst.Sort(Utility.CompareByEnchant);
                break;

            case SortState.Position:
            	lst.Sort(Utility.CompareByPosition);
                break;

            case SortState.Level:
                lst.Sort(Utility.CompareByLevel);
                break;

            case SortState.Contract:
                lst.Sort(Utility.CompareByRecharter);
                break;

            case SortState.Price:
                lst.Sort(Utility.CompareByPrice);
                break;
        }
    }

    /// <summary>
    /// Returns true as soon as any selected player is in training, and false for an empty
    /// selection.
    /// </summary>
    public bool CheckBtnState()
    {
        for (int i = 0; i < lstSelectPlayer.Count; i++)
        {
            PlayerBase playerBase = cardManager.FindCard(lstSelectPlayer[i]);
            if (playerBase.isTraining)
            {
                return true;
            }
        }

        return false;
    }

    bool CheckContainsSelectUID(int UID)
    {
        for (int i = 0; i < lstSelectPlayer.Count; i++)
        {
            if (UID == lstSelectPlayer[i])
                return true;
        }

        return false;
    }

    /// <summary>
    /// Returns false when the UID was found and removed, true when it was not in the selection;
    /// only the first match is removed.
    /// </summary>
    bool RemoveSelectUID(int UID)
    {
        for (int i = 0; i < lstSelectPlayer.Count; i++)
        {
            if (UID == lstSelectPlayer[i])
            {
                lstSelectPlayer.Remove(lstSelectPlayer[i]);
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Both overloads only refresh the selection count; the UID and select arguments do not change
    /// what is shown.
    /// </summary>
    void Apply_SelectPlayerList(int UID, bool select)
    {
        uiInvenScene.Apply_SelectPlayerCount(lstSelectPlayer.Count);
    }

    void Apply_SelectPlayerList(bool select)
    {
        uiInvenScene.Apply_SelectPlayerCount(lstSelectPlayer.Count);
    }

    /// <summary>
    /// Roster B counts as owned when the roster manager reports roster 2 as valid.
    /// </summary>
    bool Check_RosterB()
    {
        return Singleton<RosterManager>.Inst.IsValidRoster(2);
    }

    #region Sort Event handler

	/// <summary>
	/// Each sort handler stores its sort key and reloads the current list, which also clears the
	/// selection.
	/// </summary>
	public void OnClickTeamSort	()
	{
		sortState	= SortState.Team;
		Apply_PlayerList(sceneState);
	}

	public void OnClickYearSort	()
	{
		sortState	= SortState.Year;
		Apply_PlayerList(sceneState);
	}

	public void OnClickNameSort	()
	{
		sortState	= SortState.Name;
		Apply_PlayerList(sceneState);
	}

	public void OnClickOverallSort	()
	{
		sortState	= SortState.Overall;
		Apply_PlayerList(sceneState);
	}

	public void OnClickEnchantSort	()
	{
		sortState	= SortState.Enchant;
		Apply_PlayerList(sceneState);
	}

	public void OnClickPositionSort	()
	{
		sortState	= SortState.Position;
		Apply_PlayerList(sceneState);
	}

	public void OnClickLevelSort	()
	{
		sortState	= SortState.Level;
		Apply_PlayerList(sceneState);
	}

    public void OnClickContractSort()
    {
        sortState = SortState.Contract;
        Apply_PlayerList(sceneState);
    }

    public void OnClickPriceSort()
    {
        sortState = SortState.Price;
        Apply_PlayerList(sceneState);
    }

	#endregion
	
	public void OnClickRosterA()
    {
        // Clicking the tab that is already shown does nothing, so the selection survives.
        if (ListState.RosterA == sceneState) return;
        sceneState = ListState.RosterA;
        Apply_PlayerList(sceneState);
    }

    public void OnClickRosterB()
    {
        // When roster B is not owned yet, the click opens a purchase offer instead of switching
        // lists.
        if (!Check_RosterB())
        {
            ManageRosterAddData rosterAddData = ManageRosterAddTBL.GetData(2);
            if (null == rosterAddData) return;

            // A zero cost in the table becomes -1; for example, rosterAddCash 0 and rosterAddMoney
            // 5000 give tempCashCost -1 and tempMoneyCost 5000.
            tempCashCost = (0 != rosterAddData.rosterAddCash) ? rosterAddData.rosterAddCash : -1;
            tempMoneyCost = (0 != rosterAddData.rosterAddMoney) ? rosterAddData.rosterAddMoney : -1;
            MessageBoxUI.Open(MsgType.OkCancel, OnMsgRosterPurchase, NotiType.Notification, 925001, 925237, 0, 0, tempCashCost, tempMoneyCost, -1);
            // The toggle is set back to the current list, because the view stays on it until
            // roster B is bought.
            uiInvenScene.SetToggle((int)sceneState);
            return;
        }
        
        if (ListState.RosterB == sceneState) return;
        sceneState = ListState.RosterB;
        Apply_PlayerList(sceneState);
        
    }

    /// <summary>
    /// First step of the purchase chain: on Ok it reloads the costs from row 2 and asks a
    /// confirming question, whose answer goes to OnMsgRosterAdd.
    /// </summary>
    void OnMsgRosterPurchase(MsgID id)
    {
        switch (id)
        {
            case MsgID.Ok:
                ManageRosterAddData rosterAddData = ManageRosterAddTBL.GetData(2);
                if (null == rosterAddData) return;

                tempCashCost = (0 != rosterAddData.rosterAddCash) ? rosterAddData.rosterAddCash : -1;
                tempMoneyCost = (0 != rosterAddData.rosterAddMoney) ? rosterAddData.rosterAddMoney : -1;
                MessageBoxUI.Open(MsgType.OkCancel, OnMsgRosterAdd, NotiType.Question, 925001, 925249, 0, 0, tempCashCost, tempMoneyCost, -1);
                break;

            default: break;
        }
    }

    /// <summary>
    /// Second step: on Ok the request goes on only when both currency checks pass for the stored
    /// costs.
    /// </summary>
    void OnMsgRosterAdd(MsgID id)
    {
        switch (id)
        {
            case MsgID.Ok:
                if (!Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_POINT, tempMoneyCost)) return;
                if (!Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_CASH, tempCashCost)) return;
                OnClickRosterAdd();
                break;

            default: break;
        }
    }

    void OnClickRosterAdd()
    {
        // If no more rosters can be added, an alert is shown and nothing is sent.
        if (!Roster.IsAddable()) 
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 921170, 0, 0, -1, -1, -1); // 더 이상 로스터를 추가할 수 없습니다.
            return;
        }

        // The request asks for the roster number one above the current roster count.
        sceneProtocol.OnSend_R_ROSTER_PURCHASE(rosterMgr.rosterCount + 1);
    }

    public void OnClickNonRoster()
    {
        if (ListState.NonRoster == sceneState) return;
        sceneState = ListState.NonRoster;
        Apply_PlayerList(sceneState);
    }

    public void OnClickPlus()
    {
        // The inventory size is capped at 200; at or above it, only a timed message is shown.
        if (200 <= cardManager.invenCount)
        {
            MessageUI.Active(925827, 2f, true);
            return;
        }

        // The extension cost is looked up by the current inventory size; if there is no row for
        // that size, nothing is shown.
        ManageInventoryTBLData inventoryData = ManageInventoryTBL.GetCost(cardManager.invenCount);
        if (null != inventoryData)
        {
            MessageBoxUI.Open(MsgType.OkCancel, Check_InventoryExtend, NotiType.Notification, null,
                              Utility.GetString(925824), null, null, inventoryData.Cost);
        }
    }

    /// <summary>
    /// On Ok the cost is read again and compared with the player's cash; a missing row and too
    /// little cash both show the same timed message.
    /// </summary>
    void Check_InventoryExtend(MsgID msg)
    {
        if (msg == MsgID.Ok)
        {
            ManageInventoryTBLData inventoryData = ManageInventoryTBL.GetCost(cardManager.invenCount);
            if(null != inventoryData && inventoryData.Cost <= userBase.GetMoney(E_GAME_MONEY.eGM_CASH))
            {
                OnSend_R_PLAYER_INVENTORY_EXTEND();
            }
            else
            {
                MessageUI.Active(925825, 2f, true);
            }
        }
    }

    void OnSend_R_PLAYER_INVENTORY_EXTEND()
    {
        // The inventory size is sent as a byte, which holds values 0 to 255.
        sceneProtocol.OnSend_R_PLAYER_INVENTORY_EXTEND((byte)cardManager.invenCount);
    }

    public void OnClickRecharter()
    {
        // Selected UIDs that no longer match a card are skipped, so the re-contract box can get
        // fewer players than were selected.
        List< PlayerBase > players = new List< PlayerBase >();
        
        foreach(int cardID in lstSelectPlayer)
        {
            PlayerBase card = cardManager.FindCard( cardID );
            if( null == card ) continue;
			
            players.Add( card );
        }

        {
			PlayerRecharterBoxUI inst = PlayerRecharterBoxUI.Open( players );
			if( null != inst )
			{
				// The box's OK callback goes to OnSendPlayerRecharter, which checks the UIDs
				// before anything is sent.
				inst.onRecharterOK		= OnSendPlayerRecharter;
				inst.onRecharterCancel	= null;
			}
        }
    }

    public void OnClickRelease()
    {
        // The release request goes out only when CheckReleaseList finds nothing to block it.
        if (CheckReleaseList(lstSelectPlayer)) return;
        sceneProtocol.OnSend_R_TEAMCARD_RELEASE(lstSelectPlayer);
    }

    /// <summary>
    /// Returns true to block the release when the list is null or any found player is in training;
    /// UIDs with no card are skipped.
    /// </summary>
    bool CheckReleaseList(List<int> selectList)
    {
        if (null == selectList) return true;

        foreach (int id in selectList)
        {
            PlayerBase playerBase = Singleton<CardManager>.Inst.FindCard(id);
            if (null == playerBase) continue;
            if (playerBase.isTraining)
            {
                MessageUI.Active(925828, -1f, true);
                return true;
            }
        }
        return false;
    }

    public void OnClickUnLock()
    {
        OnSendPlayerLock(false);
    }

    public void OnClickLock()
    {
        OnSendPlayerLock(true);
    }

    /// <summary>
    /// Builds lstEnablePlayer from the selected players whose lock state differs from the one
    /// requested; for example, with 3 selected and 2 already locked, Lock sends only the remaining
    /// 1.
    /// </summary>
    void OnSendPlayerLock(bool isLock)
    {
        lstEnablePlayer.Clear();

        // 선택된 선수들 중 check
        for (int i = 0; i < lstSelectPlayer.Count; i++)
        {
            PlayerBase player = cardMgr.FindCard(lstSelectPlayer[i]);
            if (null == player) continue;

            if (isLock != player.isLock) // 체크를 하지 않고 send를 할 경우 exception
            {
                // 누를 수 있는 list
                lstEnablePlayer.Add(player.uniqueID);
            }
        }

        // The request expects at least one player whose state actually changes.
        App.Utility.Assert(0 < lstEnablePlayer.Count);

        sceneProtocol.OnSend_R_TEAMCARD_LOCK(lstEnablePlayer, isLock);
    }

    /// <summary>
    /// A click toggles the UID: it is removed if it is already selected, otherwise added, and then
    /// the count on screen is refreshed.
    /// </summary>
    public void OnClickPlayer(int UID)
    {
        if (CheckContainsSelectUID(UID))
        {
            RemoveSelectUID(UID);
            Apply_SelectPlayerList(UID, false);
        }
        else
        {
            lstSelectPlayer.Add(UID);
            Apply_SelectPlayerList(UID, true);
        }

        uiInvenScene.Apply_SelectPlayerCount(lstSelectPlayer.Count);
    }

    /// <summary>
    /// 전체 선택 체크했을 때, cardUI의 toggle은 OnClickPlayer에서 변경되므로 
    /// 여기서는 toggle Member에 일일히 접근하지 않는다.
    /// </summary>
    public void OnClickAllSelectPlayer(bool active)
    {
        List<PlayerBase> lstPlayer;
        // Selecting all adds each UID of the current list that is not already selected, so nothing
        // is added twice; clearing all removes only that list's UIDs.
        if (!GetPlayerList(sceneState, out lstPlayer))
        {
            foreach (PlayerBase player in lstPlayer)
            {
                if (active)
                {
                    if (!CheckContainsSelectUID(player.uniqueID))
                    {
                        lstSelectPlayer.Add(player.uniqueID);
                    }
                }
                else
                {
                    RemoveSelectUID(player.uniqueID);
                }
            }
        }

        uiInvenScene.Apply_SelectPlayerCount(lstSelectPlayer.Count);
    }

    void OnClickPlayerDetail(int uID)
    {
        PlayerBase detailPlayer = cardMgr.FindCard(uID);
        if (null != detailPlayer)
        {
            PlayerDetailBoxUI inst = PlayerDetailBoxUI.Open(detailPlayer, null, PlayerDetailBoxUI.Type.Defalut, 63, 0);
            if (null != inst)
            {
            }
        }
    }

    /// <summary>
    /// The checks run in order: empty list, then rental cards, then players at the contract
    /// maximum; the first one that fails shows an alert and stops the request.
    /// </summary>
    public void OnSendPlayerRecharter(List<int> uIDs)
    {
        if (0 >= uIDs.Count)
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 925001, 925247, 0, 0, -1, -1, -1); // 재계약 할 선수를 선택해 주십시오.
            return;
        }

        // Rental cards block the whole batch.
        if (!CheckRecharterAble(uIDs)) return;

        foreach (int uID in uIDs)
        {
            PlayerBase playerBase = Utility.FindPlayerCard(uID);
            // One player at the contract maximum is enough to stop the whole request.
            if (null != playerBase && playerBase.isMaxRecharter)
            {
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 925001, 925248, 0, 0, -1, -1, -1); // 계약 가능일수이 300 일 이상인 선수들은 재계약할 수 없습니다.
                return;
            }
        }
        sceneProtocol.OnSend_R_TEAMCARD_RECHARTER(uIDs);
    }

    /// <summary>
    /// Returns false at the first rental card; the message depends on the batch size, with one
    /// wording for two or more players and another for a single player.
    /// </summary>
    bool CheckRecharterAble(List<int> uIDs)
    {
        foreach (int uID in uIDs)
        {
            PlayerBase playerBase = Utility.FindPlayerCard(uID);
            if (null != playerBase && playerBase.isRentalCard)
            {
                if (1 < uIDs.Count)
                {
                    MessageBoxUI.Open(MsgType.Ok, 925244, null, NotiType.Notification); // 계약이 완료되지 않은 선수가 포함되어 있어 계약 연장을 진행 할 수 없습니다.
                }
                else
                {
                    MessageBoxUI.Open(MsgType.Ok, 925245, null, NotiType.Notification); // 계약이 완료되지 않은 선수는 계약 연장을 진행 할 수 없습니다.
                }
                return false;
            }
        }

        return true;
    }
}
