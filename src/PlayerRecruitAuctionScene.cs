/*
 * Runs the auction part of player recruitment. Enter takes the auction UI, wires its click
 * callbacks to handlers here and opens the Main page. Most handlers turn clicks into server
 * requests through sceneProtocol and record choices in auctionMgr. The public Apply, Refresh and
 * AdjustRegistCount methods push data into whichever page currStat names, so every branch of
 * ChangeState sets currStat before it sends a request or refreshes. Registration and sale-record
 * actions chain confirmation popups, and each popup's OK callback sends the follow-up request.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PlayerRecruit;
using TeamManage.App;
using Manage;


public class PlayerRecruitAuctionScene : PlayerRecruitSubScene
{
	/// <summary>
	/// Assigned in Enter and set to null in Exit; the methods that use it do not check it for null,
	/// so they only work between those two calls.
	/// </summary>
	private PlayerRecruitAuctionSceneUI auctionSceneUI;

    public PlayerRecruitAuctionScene(PlayerRecruitScene root, bool bRootScene, bool bBackScene) : base( root, PlayerRecruitSubScene.Type.Auction, bRootScene, bBackScene)
	{
	}

    /// <summary>
    /// Names the visible page and decides which page ApplyGoodsAndPlayerInfo, ApplyPlayerInfo and
    /// Refresh update; only this class can set it.
    /// </summary>
    public AuctionState currStat
    {
        get;
        private set;
    }
	
	public override void Enter()
	{
        base.Enter();

        auctionSceneUI = sceneUI.ActivePlayerRecruitAuctionUI();

        if (null != auctionSceneUI)
        {
            // Each page click from the UI is routed to one handler in this class.
            auctionSceneUI.onClickFavorite = OnClickFavorite;
            auctionSceneUI.onClickPageChange = ChangeState;

            auctionSceneUI.onClickRecruitValueListItem = OnClickValueListItem;
            auctionSceneUI.onClickRecruitPriceListItem = OnClickGoodsListItem;
            auctionSceneUI.onClickRegistItem = OnClickRegistListItem;
            auctionSceneUI.onClickRegistRecord = OnClickRegistRecord;
            auctionSceneUI.onClickRegist = OnClickRegist;
            auctionSceneUI.onClickRegistDetail = OnClickRegistDetailBox;
            auctionSceneUI.onClickRecruitRecord = OnClickRecruitRecord;
            auctionSceneUI.onClickRecruit = OnClickRecruit;
            auctionSceneUI.onClickRecruitDetail = OnClickRecruitDetailBox;
            auctionSceneUI.onClickSearchClear = OnClickSearchClear;
            auctionSceneUI.onClickSearchName = OnClickSearchName;
            auctionSceneUI.onClickSearchDetail = OnClickSearchDetail;
        }
        
        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(933094));
		
		// The state is set to Main before Apply because Apply opens the Main page, which calls
		// ChangeState(Main) through onClickPageChange and so sends the first list request.
		currStat = AuctionState.Main;

        auctionSceneUI.Apply();

        // MacroBlocker stays on while this scene is active and is turned off again in Exit and in
        // OnBack.
        MacroBlocker.OnActive(true);
    }
	
	public override void Execute()
	{
        base.Execute();

        // The check runs only while the recruit or favorite page is current, not on the regist
        // page.
        if( AuctionState.Main == currStat || AuctionState.Favorite == currStat )
            MacroBlocker.OnCheck();
	}
	
	public override void Exit()
	{
        base.Exit();

        auctionSceneUI = null;
        // The Auction_Favorite refresh entry is removed together with the UI, so it does not
        // outlive the scene.
        sceneUI.InactivePlayerRecruitAuctionUI();
		RefreshUI.Remove("Auction_Favorite");
        MacroBlocker.OnActive(false);
    }

    public override bool OnBack()
    {
        MacroBlocker.OnActive(false);

        return false;
    }

    public void ApplyValueList()
    {
        // Fills the recruit page's value list from auctionMgr.recruitInfo whatever currStat is.
        auctionSceneUI.recuitUI.Apply(auctionMgr.recruitInfo);
    }

    void OnClickValueListItem(int playerID)
    {
        // Requests the goods graph for this player; every request made in this class passes 1 as
        // the second argument.
        sceneProtocol.OnSend_R_AUCTION_GOODS_GRAPH(playerID, 1);
    }

    public void ApplyGoodsAndPlayerInfo(List<Auction.DefaultInfo> lstInfo, Auction.WeeklyPrice graph)
    {
        // The goods list goes to the page named by currStat; in the Regist state no page receives
        // it.
        switch (currStat)
        {
            case AuctionState.Main:
                auctionSceneUI.recuitUI.ApplyGoodsList(lstInfo);
                break;
            case AuctionState.Favorite:
                auctionSceneUI.favoriteUI.ApplyGoodsList(lstInfo);
                break;
        }

        // A null list, an empty list or a null first entry stops here, after the page list was
        // updated; otherwise the first entry's details are shown with the graph.
        if (null == lstInfo || 0 == lstInfo.Count || null == lstInfo[0]) { return; }

        var info = new Auction.DefaultInfo();
        // A new object filled by Copy is passed on, not the list entry itself.
        info.Copy(lstInfo[0]);

        ApplyPlayerInfo(info, graph);
    }

    void OnClickGoodsListItem(Auction.DefaultInfo info)
    {
        // A fresh copy replaces the old selection, so the list entry object itself is never
        // altered.
        auctionMgr.recruitInfo.selectInfo = new Auction.DefaultInfo();
        auctionMgr.recruitInfo.selectInfo.Copy(info);

        sceneProtocol.OnSend_R_AUCTION_WEEKLY_PRICE(info.playerID, info.enchant);
    }

    public void ApplyPlayerInfo(Auction.DefaultInfo info, Auction.WeeklyPrice data)
    {
        // Both pages get the player's favorite flag from auctionMgr along with the info and price
        // data; in the Regist state the call does nothing.
        switch (currStat)
        {
            case AuctionState.Main:
                {
                    var detail = auctionMgr.IsFavorite(info.playerID);
                    auctionSceneUI.recuitUI.ApplyPlayerInfo(detail, info, data);
                    break;
                }
            case AuctionState.Favorite:
                {
                    var detail = auctionMgr.IsFavorite(info.playerID);
                    auctionSceneUI.favoriteUI.ApplyPlayerInfo(detail, info, data);
                    break;
                }
        }
    }

    public void ApplyRegistPlayerInfo(int uID, Auction.WeeklyPrice weeklyPrice)
    {
        // The uID is a card unique ID and is looked up among owned cards; an unknown ID leaves the
        // regist page unchanged.
        PlayerBase player = cardMgr.FindCard(uID);

        if (null == player) 
        { 
            return; 
        }

        auctionSceneUI.registUI.ApplyPlayerInfo(player, weeklyPrice);
    }

    void OnClickRegistListItem(Auction.DefaultRegistInfo info)
    {
        // registUID is stored before the scene-change check, so it changes even when no price
        // request is sent; OnClickRegistBoxOpen and UnlockAndRegist read it later.
        auctionMgr.registUID = info.uID;

        if (TeamManage.App.Utility.IsChangeOtherScene()) 
        { 
            return; 
        }

        sceneProtocol.OnSend_R_AUCTION_WEEKLY_PRICE(info.defInfo.playerID, info.defInfo.enchant);
    }

    public void AdjustRegistCount(int currCount, int maxCount)
    {
        auctionSceneUI.AdjustRegistCount(currCount, maxCount);
    }

    void OnClickFavorite(int playerID, bool isFavorite)
    {
        // isFavorite true means add the player, false means remove the player.
        if (isFavorite)
        {
            // At the favorite limit an add shows message 933081 and sends nothing; removal has no
            // such check.
            if (auctionMgr.IsFavoriteCountMax())
            {
                MessageUI.Active(933081, -1, true, false, null);
                return;
            }

            sceneProtocol.OnSend_N_AUCTION_FAVORITE_ADD(playerID);

            // The confirmation toast appears right after the request is sent, not on a reply, and
            // is skipped when the player is missing from PlayerTBL.
            PlayerData pd = PlayerTBL.GetData(playerID);

            if (null != pd)
            {
                MessageUI.Active(Manage.Utility.GetStringFormat(933131, pd.name), 1, true, false, null);
            }
        }
        else
        {
            sceneProtocol.OnSend_N_AUCTION_FAVORITE_REMOVE(playerID);

            PlayerData pd = PlayerTBL.GetData(playerID);

            if (null != pd)
            {
                MessageUI.Active(Manage.Utility.GetStringFormat(933132, pd.name), 1, true, false, null);
            }
        }
    }

    public void Refresh()
    {
        // Main refreshes from recruitInfo, Regist reloads the non-roster cards and both register
        // counts, and Favorite applies the whole favorite info again.
        switch (currStat)
        {
            case AuctionState.Main:
                {
                    auctionSceneUI.recuitUI.Refresh(auctionMgr.recruitInfo);
                    break;
                }
            case AuctionState.Regist:
                {
                    auctionSceneUI.registUI.Refresh(cardMgr.GetNonRosterPlayers(), auctionMgr.registCount, auctionMgr.registCountMax);
                    break;
                }
            case AuctionState.Favorite:
                {
                    auctionSceneUI.favoriteUI.Apply(auctionMgr.favoriteInfo);
                    break;
                }
        }
    }

    public void RefreshGoodsList(int playerID)
    {
        // Requests the goods graph through the same path as a click on a value-list item.
        OnClickValueListItem(playerID);
    }

    public void ChangeState(AuctionState stat)
    {
        switch (stat)
        {
            case AuctionState.Main:
                currStat = stat;

                // While a search is active, the Main page requests base prices for the stored
                // search results instead of the initial list.
                if (false == auctionMgr.recruitInfo.isSearchPlayerID)
                {
                    sceneProtocol.OnSend_R_AUCTION_INITIAL_LIST();
                }
                else
                {
                    sceneProtocol.OnSend_R_AUCTION_BASEPRICE(auctionMgr.recruitInfo.lstPlayerID);
                }
                break;
            case AuctionState.Regist:
                currStat = stat;
                // The regist page is filled from local cards right away; only the register count
                // is requested from the server.
                auctionSceneUI.registUI.Apply(cardMgr.GetNonRosterPlayers());
                sceneProtocol.OnSend_R_AUCTION_REGIST_COUNT();
                break;
            case AuctionState.Favorite:
                currStat = stat;
                // With no favorites there is nothing to price, so the page is refreshed from local
                // data at once.
                if (0 < auctionMgr.favoriteInfo.lstPlayerID.Count)
                {
                    sceneProtocol.OnSend_R_AUCTION_BASEPRICE(auctionMgr.favoriteInfo.lstPlayerID);
                }
                else
                {
                    Refresh();
                }
                break;
        }
    }
    
    void OnClickSearchClear()
    {
        // Resets the name field and requests the unfiltered initial list.
        auctionSceneUI.recuitUI.RefreshSearchName();
        sceneProtocol.OnSend_R_AUCTION_INITIAL_LIST();
    }

    void OnClickSearchName(string name)
    {
        // A name search is a SearchInfo with only the name set, so both kinds of search go through
        // SetSearchResult.
        Auction.SearchInfo info = new Auction.SearchInfo();
        info.name = name;

        SetSearchResult(info);
    }

    void OnClickSearchDetail(Auction.SearchInfo info)
    {
        SetSearchResult(info);
    }
    
    void SetSearchResult(Auction.SearchInfo info)
    {
        // Old results are cleared before the search runs, so a failed search leaves the ID list
        // empty.
        auctionMgr.recruitInfo.ClearListPlayerID();

        IEnumerable<int> list = null;
        // If PlayerSearch.Action returns false, the code shows message 933083, turns the search
        // button back on and sends no request.
        if (false == PlayerSearch.Action(info.GetFilter(), out list))
        {
            MessageUI.Active(933083, 3, true, false, null);
            auctionSceneUI.recuitUI.SetActiveSearchButton(true);
            return;
        }

        auctionSceneUI.recuitUI.SetSearchName(info.name);
        
        auctionMgr.recruitInfo.ClearListPlayerID();

        foreach (var id in list)
        {
            auctionMgr.recruitInfo.lstPlayerID.Add(id);
            // The list holds at most 255 IDs: the loop adds the 255th ID and then stops, so a
            // search that matches 300 players sends only the first 255.
            if (255 <= auctionMgr.recruitInfo.lstPlayerID.Count) { break; }
        }

        sceneProtocol.OnSend_R_AUCTION_BASEPRICE(auctionMgr.recruitInfo.lstPlayerID);
    }

    void OnClickRecruit(Auction.DefaultInfo info)
    {
        // The entry itself is stored, not a copy as in OnClickGoodsListItem, and
        // OnClickRecruitCheck later reads its price.
        auctionMgr.recruitInfo.selectInfo = info;

        PlayerData pd = PlayerTBL.GetData(info.playerID);
        // An unknown player stops here before any confirm box opens, but selectInfo has already
        // been replaced.
        if (null == pd) { return; }

        // String 933088 is filled with the player's year text, name and enchant; the price is
        // passed to the box as a separate argument.
        string desc = string.Format(Manage.Utility.GetString(933088), Manage.Utility.GetPlayerSubYear(pd.year), pd.name, info.enchant);

        MessageBoxUI.Open(MsgType.OkCancel, OnClickRecruitCheck, NotiType.Question, Manage.Utility.GetString(933087),
                          desc, null, null, -1, info.price, -1);
    }

    void OnClickRecruitCheck(MsgID id)
    {
        if (id != MsgID.Ok) { return; }

        // The point balance is compared locally with the selected price; if it is too low, message
        // 933089 appears and no buy request is sent.
        if (userBase.GetMoney(E_GAME_MONEY.eGM_POINT) < auctionMgr.recruitInfo.selectInfo.price)
        {
            MessageUI.Active(933089, 3, true, false, null);
            return;
        }

        sceneProtocol.OnSend_R_AUCTION_BUY(auctionMgr.recruitInfo.selectInfo);
    }
    
    void OnClickRecruitRecord()
    {
        // The popup opens before its history request is sent.
        AuctionRecruitRegistPopupUI.OpenRecruit();

        sceneProtocol.OnSend_R_AUCTION_BUY_HISTORY();
    }

    void OnClickRecruitDetailBox(int playerID, int enchant)
    {
        // Builds a new card from the player ID and enchant, with 0 as the third argument, and
        // shows it in a default-only detail box.
        var player = PlayerFactory.BuildNewCard(playerID, enchant, 0);

        PlayerDetailBoxUI.Open(player, null, PlayerDetailBoxUI.Type.DefaltOnly);
    }

    void OnClickRegistBoxOpen(bool isReregist)
    {
        // Reregistering uses the trade number of the selected registration; a new registration
        // uses registUID and must first pass IsRegistrable.
        if (isReregist)
        {
            sceneProtocol.OnSend_R_AUCTION_REREGIST_INFO(auctionMgr.registInfo.selectInfo.defInfo.tradeNo);
        }
        else
        {
            if (false == IsRegistrable(auctionMgr.registUID)) { return; }

            sceneProtocol.OnSend_R_AUCTION_REGIST_INFO(auctionMgr.registUID);
        }
    }

    void OnClickRegist(int uID)
    {
        // Runs the same checks as the list path, but with the ID that the UI hands in.
        if (false == IsRegistrable(uID)) { return; }

        sceneProtocol.OnSend_R_AUCTION_REGIST_INFO(uID);
    }

    /// <summary>
    /// Checks run in the order lock, rental, training; the first one that applies shows its message
    /// and returns false. A locked card gets an OK/Cancel box whose OK sends the register request
    /// through UnlockAndRegist.
    /// </summary>
    bool IsRegistrable(int uID)
    {
        PlayerBase player = cardMgr.FindCard(uID);
        if (null == player) { return false; }

        if ( player.isLock )
        {
            MessageBoxUI.Open(MsgType.OkCancel, UnlockAndRegist, NotiType.Question, 933117, 933115, 0, 0, -1, -1, -1);
            return false;
        }
        if ( player.isRentalCard)
        {
            MessageUI.Active(933116, -1, true, false, null);
            return false;
        }
        if ( player.isTraining)
        {
            MessageUI.Active(933121, -1, true, false, null);
            return false;
        }

        return true;
    }

    void UnlockAndRegist(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            // Sends the request for registUID, the card last chosen in the regist list.
            sceneProtocol.OnSend_R_AUCTION_REGIST_INFO(auctionMgr.registUID);
        }
    }

    void OnClickRegistRecord()
    {
        // The five callbacks receive all sold items, receive one sold item, receive a failed one,
        // reregister and event-sell, in that order.
        AuctionRecruitRegistPopupUI.Open(OnClickConfirmReceiveTop, 
                                            OnClickSuccess,
                                            OnClickFail, 
                                            OnClickReregist,
                                            OnClickEventSell);

        sceneProtocol.OnSend_R_AUCTION_REGIST_HISTORY();
    }

    void OnClickConfirmReceiveTop(MsgID id)
    {
        // Receive-all needs two confirmations: this OK opens a second popup, and its OK runs
        // OnClickReceiveTop.
        if (id == MsgID.Ok)
        {
            PlayerRecruitCommonPopupUI.Open(PlayerRecruitCommonPopupUI.Type.Auction_RecvAll, 
                                            OnClickReceiveTop);
        }
    }

    void OnClickReceiveTop(MsgID id)
    {
        if(id == MsgID.Ok)
        {
            if (null == auctionMgr.registRecord || null == auctionMgr.registRecord.lstRecordInfo) { return; }

            // Collects SaleOk trade numbers in list order up to the Auction_RecvMaxCount limit and
            // skips null entries and other states. With a limit of 10 and 15 sold entries, only
            // the first 10 are sent; with none, an empty list is still sent.
            int maxCount = GameCommonTBL.GetData(GameCommonData.Auction_RecvMaxCount);

            List<long> lst = new List<long>();

            foreach (var info in auctionMgr.registRecord.lstRecordInfo)
            {
                if (null == info) { continue; }
                if (Auction.AuctionRegistState.SaleOk == info.stat)
                {
                    lst.Add(info.defInfo.tradeNo);
                }
                if (maxCount <= lst.Count){ break; }
            }

            sceneProtocol.OnSend_R_AUCTION_SOLD_RECV(lst);
        }
    }

    void OnClickSuccess()
    {
        // Acts on the registration selected in auctionMgr and sends its one trade number as a
        // one-item list.
        Auction.DefaultRegistInfo info = auctionMgr.registInfo.selectInfo;
        if (null == info) { return; }

        List<long> lst = new List<long>();
        lst.Add(info.defInfo.tradeNo);

        sceneProtocol.OnSend_R_AUCTION_SOLD_RECV(lst);
    }

    void OnClickFail()
    {
        Auction.DefaultRegistInfo info = auctionMgr.registInfo.selectInfo;
        if (null == info) { return; }

        // Failed sales are received by a single trade number, not a list.
        sceneProtocol.OnSend_R_AUCTION_SOLD_FAILED_RECV(info.defInfo.tradeNo);
    }

    void OnClickReregist()
    {
        OnClickRegistBoxOpen(true);
    }

    void OnClickEventSell()
    {
        Auction.DefaultRegistInfo info = auctionMgr.registInfo.selectInfo;
        if (null == info) { return; }

        // The popup opens before its info request is sent, and the popup's OK callback sends the
        // actual sell request.
        PlayerRecruitCommonPopupUI.Open(PlayerRecruitCommonPopupUI.Type.Auction_EventSell, OnMsgEventSell);
        sceneProtocol.OnSend_R_AUCTION_EVENT_SELL_INFO(info.defInfo.tradeNo);
    }

    void OnMsgEventSell(MsgID id)
    {
        if (id != MsgID.Ok) { return; }

        // The selection is read again when OK is pressed, not kept from the moment the popup
        // opened.
        Auction.DefaultRegistInfo info = auctionMgr.registInfo.selectInfo;

        sceneProtocol.OnSend_R_AUCTION_EVENT_SELL(info.defInfo.tradeNo);
    }

    void OnClickRegistDetailBox(int uniqueID)
    {
        // Shows the owned card found by unique ID, unlike the recruit detail, which builds a new
        // card; an unknown ID does nothing.
        PlayerBase pb = cardMgr.FindCard(uniqueID);

        if (null == pb) { return; }

        PlayerDetailBoxUI.Open(pb, null, PlayerDetailBoxUI.Type.Defalut, 63, 0);
    }
}
