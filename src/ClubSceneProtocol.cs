/*
 * Routes the club scene's traffic between its views and GProtocol. Public OnSend_ methods forward
 * requests, and a few of them also show the waiting UI, store the page asked for or send a second
 * request. The two receive switches pass each reply to a handler that reads it through GProtocol
 * and then refreshes the matching box, the sub-scene or the scene. Most handlers end in a shared
 * check-then-refresh helper, and every failed result ends in OnError's message. The connection
 * runs as a chain: the club connect reply, the club-server link, the user-join request, the
 * user-join reply, then ClubInterface.OnConnectComplete.
 */
using System.Collections.Generic;
using UnityEngine;

#region internal
using Net;
using Match;
#endregion

/// <summary>
/// The club scene's requests and replies: each reply goes through its GProtocol reader and then
/// to the scene. Takes over both receive callbacks (game and club server) while the club scene
/// is open; Destroy hands them back to the global handler.
/// </summary>
public class ClubSceneProtocol : IProtocol
{
    /// <summary>
    /// Set only by Initialize and cleared by Destroy. FindSubScene checks it for null, but the
    /// handlers that call scene.RefreshUI use it directly.
    /// </summary>
    ClubScene scene { get; set; }
    ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }
    NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }

    /// <summary>
    /// The page asked for last; the top rank reply does not carry it.
    /// </summary>
    int topRankPageNO;

    /// <summary>
    /// For an object that is not a ClubScene it returns false before registering anything, so the
    /// handlers already registered stay in place.
    /// </summary>
    public bool Initialize(IScene obj)
    {
        scene = obj as ClubScene;
        if (null == scene)
        {
            Debug.LogError("[PROTOCOL] ClubScene scene object failed!");
            return false;
        }
        // Both receive callbacks point here while the scene is open. The club-server connection
        // made in OnRecv_A_CLUB_CONNECT is given OnRecvMessageCx as well.
        netMgr.CallBackRecv(OnRecvMessage);
        netMgr.CallBackRecvCx(OnRecvMessageCx);
        return true;
    }

    public void Destroy()
    {
        scene = null;
        // From here on the global handlers get every message, so no reply reaches the handlers
        // here once scene is null.
        netMgr.CallBackRecv(GlobalProtocol.OnRecvMessage);
        netMgr.CallBackRecvCx(GlobalProtocol.OnRecvMessageCX);
    }

    public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
    {
        switch (pType)
        {
        case PROTOCOL_TYPE.A_CLUB_CONNECT: OnRecv_A_CLUB_CONNECT(reader); break;
        case PROTOCOL_TYPE.A_CLUB_MYCLUB_INFO: OnRecv_A_CLUB_MYCLUB_INFO(reader); break;
        case PROTOCOL_TYPE.A_CLUB_MEMBER_LIST: OnRecv_A_CLUB_MEMBER_LIST(reader); break;
        case PROTOCOL_TYPE.A_CLUB_BUFF_INFO: OnRecv_A_CLUB_BUFF_INFO(reader); break;
        case PROTOCOL_TYPE.A_CLUB_CREATE: OnRecv_A_CLUB_CREATE(reader); break;
        case PROTOCOL_TYPE.A_CLUB_SEARCH: OnRecv_A_CLUB_SEARCH(reader); break;
        case PROTOCOL_TYPE.A_CLUB_JOIN_SEND_CANCEL: OnRecv_A_CLUB_JOIN_SEND_CANCEL(reader); break;
        case PROTOCOL_TYPE.A_CLUB_JOIN_SEND_INFO: OnRecv_A_CLUB_JOIN_SEND_INFO(reader); break;
        case PROTOCOL_TYPE.A_CLUB_INVITE_RECV_INFO: OnRecv_A_CLUB_INVITE_RECV_INFO(reader); break;
        case PROTOCOL_TYPE.A_CLUB_JOIN_RECV_INFO: OnRecv_A_CLUB_JOIN_RECV_INFO(reader); break;
        case PROTOCOL_TYPE.A_CLUB_JOIN_RECV_CONFIRM: OnRecv_A_CLUB_JOIN_RECV_CONFIRM(reader); break;
        case PROTOCOL_TYPE.A_CLUB_JOIN_RECV_DENY: OnRecv_A_CLUB_JOIN_RECV_DENY(reader); break;
        case PROTOCOL_TYPE.A_CLUB_QUIT: OnRecv_A_CLUB_QUIT(reader); break;
        case PROTOCOL_TYPE.A_CLUB_MEMBER_EXPEL: OnRecv_A_CLUB_MEMBER_EXPEL(reader); break;
        case PROTOCOL_TYPE.A_CLUB_MEMBER_LEVEL_CHANGE: OnRecv_A_CLUB_MEMBER_LEVEL_CHANGE(reader); break;
        case PROTOCOL_TYPE.A_CLUB_MEMBER_INFO: OnRecv_A_CLUB_MEMBER_INFO(reader); break;
        case PROTOCOL_TYPE.A_CLUB_ATTENDANCE_INFO: OnRecv_A_CLUB_ATTENDANCE_INFO(reader); break;
        case PROTOCOL_TYPE.A_CLUB_ATTENDANCE_RECV: OnRecv_A_CLUB_ATTENDANCE_RECV(reader); break;
        case PROTOCOL_TYPE.A_CLUB_INFO_CHANGE: OnRecv_A_CLUB_INFO_CHANGE(reader); break;
        case PROTOCOL_TYPE.A_CLUB_TOP_RANK: OnRecv_A_CLUB_TOP_RANK(reader); break;
        case PROTOCOL_TYPE.A_CLUB_MONEY_DONATION_INFO: OnRecv_A_CLUB_MONEY_DONATE_INFO(reader); break;
        case PROTOCOL_TYPE.A_CLUB_MONEY_DONATION: OnRecv_A_CLUB_MONEY_DONATE(reader); break;
        case PROTOCOL_TYPE.A_SHOP_CLUB_LIST: OnRecv_A_SHOP_CLUB_LIST(reader); break;
        case PROTOCOL_TYPE.A_CLUB_OCCUPY_INTO: OnRecv_A_CLUB_OCCUPY_INFO(reader); break;
        case PROTOCOL_TYPE.A_CLUB_OCCUPY_DETAIL: OnRecv_A_CLUB_OCCUPY_DETAIL(reader); break;
        case PROTOCOL_TYPE.A_CLUB_OCCUPY_REGIST: OnRecv_A_CLUB_OCCUPY_REGIST(reader); break;
        case PROTOCOL_TYPE.A_CLUB_OCCUPY_MATCH_START: OnRecv_A_CLUB_OCCUPY_MATCH_START(reader); break;
        case PROTOCOL_TYPE.A_CLUB_OCCUPY_MATCH_END: OnRecv_A_CLUB_OCCUPY_MATCH_END(reader); break;
        // The blind-off reply comes on the game-server switch, while the other party-match replies
        // come on the club-server one; both end in OnRecv_Field.
        case PROTOCOL_TYPE.A_CLUB_OCCUPY_PARTYMATCH_BLIND_OFF: OnRecv_A_CLUB_OCCUPY_PARTYMATCH_BLIND_OFF(reader); break;
        // Anything else goes to the global handler, as if this screen were absent.
        default: GlobalProtocol.OnRecvMessage(pType, reader); break;
        }
    }

    public void OnRecvMessageCx(PROTOCOL_TYPE_CX pType, PacketRead reader)
    {
        switch (pType)
        {
        case PROTOCOL_TYPE_CX.A_CLUB_USERJOIN: OnRecv_A_CLUB_USERJOIN(reader); break;
        case PROTOCOL_TYPE_CX.A_CLUB_COMMUNITY_INFO: OnRecv_A_CLUB_COMMUNITY_INFO(reader); break;
        // Notice, chat and newsfeed replies share OnRecv_Talk, which only asks ClubInterface to
        // update the live talk.
        case PROTOCOL_TYPE_CX.A_CLUB_REGIST_NOTICE: OnRecv_Talk(GProtocol.OnRecv_A_CLUB_REGIST_NOTICE(reader)); break;
        case PROTOCOL_TYPE_CX.A_CLUB_CHAT: OnRecv_Talk(GProtocol.OnRecv_A_CLUB_CHAT(reader)); break;
        case PROTOCOL_TYPE_CX.A_CLUB_NEWSFEED_INFO: OnRecv_Talk(GProtocol.OnRecv_A_CLUB_NEWSFEED_INFO(reader)); break;
        // The buff change, shop info and shop buy replies share OnRecv_Buff, which refreshes an
        // open buff box and the main scene.
        case PROTOCOL_TYPE_CX.A_CLUB_BUFF_CHANGE_CONFIRM: OnRecv_Buff(GProtocol.OnRecv_A_CLUB_BUFF_CHANGE_CONFIRM(reader)); break;
        case PROTOCOL_TYPE_CX.A_CLUB_BUFF_SHOP_INFO: OnRecv_Buff(GProtocol.OnRecv_A_CLUB_BUFF_SHOP_INFO(reader)); break;
        case PROTOCOL_TYPE_CX.A_CLUB_BUFF_SHOP_BUY: OnRecv_Buff(GProtocol.OnRecv_A_CLUB_BUFF_SHOP_BUY(reader)); break;
        // The party list and party detail replies need the data they read, so each has a handler
        // of its own.
        case PROTOCOL_TYPE_CX.A_CLUB_OCCUPY_PARTY_LIST: OnRecv_A_CLUB_OCCUPY_PARTY_LIST(reader); break;
        case PROTOCOL_TYPE_CX.A_CLUB_OCCUPY_PARTY_DETAIL: OnRecv_A_CLUB_OCCUPY_PARTY_DETAIL(reader); break;
        // The party register and change replies drop their out values and only refresh the scene
        // or show the error.
        case PROTOCOL_TYPE_CX.A_CLUB_OCCUPY_PARTY_REGIST: OnRecv_Occupy(GProtocol.OnRecv_A_CLUB_OCCUPY_PARTY_REGIST(reader, out _, out _)); break;
        case PROTOCOL_TYPE_CX.A_CLUB_OCCUPY_PARTY_REGIST_CANCLE: OnRecv_Occupy(GProtocol.OnRecv_A_CLUB_OCCUPY_PARTY_REGIST_CANCLE(reader, out _, out _)); break;
        case PROTOCOL_TYPE_CX.A_CLUB_OCCUPY_PARTY_CHANGE_SEND: OnRecv_Occupy(GProtocol.OnRecv_A_CLUB_OCCUPY_CHANGE_SEND(reader, out _, out _, out _, out _)); break;
        case PROTOCOL_TYPE_CX.A_CLUB_OCCUPY_PARTY_CHANGE_CANCLE: OnRecv_Occupy(GProtocol.OnRecv_A_CLUB_OCCUPY_PARTY_CHANGE_CANCEL(reader, out _, out _, out _)); break;
        case PROTOCOL_TYPE_CX.A_CLUB_OCCUPY_PARTY_CHANGE_CONFIRM: OnRecv_Occupy(GProtocol.OnRecv_A_CLUB_OCCUPY_PARTY_CHANGE_CONFIRM(reader, out _, out _, out _)); break;
        case PROTOCOL_TYPE_CX.A_CLUB_OCCUPY_PARTY_CHANGE_DENY: OnRecv_Occupy(GProtocol.OnRecv_A_CLUB_OCCUPY_PARTY_CHANGE_DENY(reader, out _, out _, out _)); break;
        // The party-match info and new-match replies refresh the top bar's club info and the field
        // sub-scene through OnRecv_Field.
        case PROTOCOL_TYPE_CX.A_CLUB_OCCUPY_PARTYMATCH_INFO: OnRecv_Field(GProtocol.OnRecv_A_CLUB_OCCUPY_PARTYMATCH_INFO(reader, out _, out _)); break;
        case PROTOCOL_TYPE_CX.A_CLUB_OCCUPY_PARTYMATCH_NEW_MATCH: OnRecv_Field(GProtocol.OnRecv_A_CLUB_OCCUPY_PARTYMATCH_NEW_MATCH(reader)); break;
        case PROTOCOL_TYPE_CX.A_CLUB_OCCUPY_RECORD_CLUB: OnRecv_A_CLUB_OCCUPY_RECORD_CLUB(reader); break;
        // As in OnRecvMessage, any other club-server type goes to the global CX handler.
        default: GlobalProtocol.OnRecvMessageCX(pType, reader); break;
        }
    }

    // Connection ///////////////////////////////////////////////

    public void OnSend_R_CLUB_CONNECT()
    {
        // The waiting UI covers only the game-server reply. OnRecv_A_CLUB_CONNECT hides it on
        // either outcome, before the club-server link starts.
        WaitingUI.Active(true);
        GProtocol.OnSend_R_CLUB_CONNECT();
    }

    void OnRecv_A_CLUB_CONNECT(PacketRead reader)
    {
        Result result = GProtocol.OnRecv_A_CLUB_CONNECT(reader);
        WaitingUI.Active(false);
        if (result.isOK)
            clubMgr.ConnectCServer(OnCServerConnectResult, OnRecvMessageCx);
        else
            OnError(result);
    }

    void OnCServerConnectResult(NetworkResult result)
    {
        if (false == result.bResult)
        {
            // A failed link shows the fixed message 912104 and ends the chain, so no user-join
            // request goes out.
            MessageUI.Active(912104);
            return;
        }
        // The club key comes from clubMgr.clubBase, so the user's club must already be known when
        // the link comes up. The market is narrowed to a byte.
        GProtocol.OnSend_R_CLUB_USERJOIN(Singleton<ServiceModule>.Inst.GetPID(), BuildConfig.VersionName, (byte)BuildConfig.buildMarket, clubMgr.clubBase.clubKey);
    }

    /// <summary>
    /// Last link of the connection chain: only a successful user-join reaches OnConnectComplete,
    /// and a failure shows the error.
    /// </summary>
    void OnRecv_A_CLUB_USERJOIN(PacketRead reader)
    {
        Result result = GProtocol.OnRecv_A_CLUB_USERJOIN(reader);
        if (result.isOK)
            ClubInterface.OnConnectComplete();
        else
            OnError(result);
    }

    // Main loading /////////////////////////////////////////////

    public void OnSend_R_CLUB_MYCLUB_INFO() { GProtocol.OnSend_R_CLUB_MYCLUB_INFO(); }
    public void OnSend_R_CLUB_MEMBER_LIST(int clubKey) { GProtocol.OnSend_R_CLUB_MEMBER_LIST(clubKey); }
    public void OnSend_R_CLUB_COMMUNITY_INFO(int clubKey) { GProtocol.OnSend_R_CLUB_COMMUNITY_INFO(clubKey); }
    public void OnSend_R_CLUB_BUFF_INFO() { GProtocol.OnSend_R_CLUB_BUFF_INFO(); }

    void OnRecv_A_CLUB_MYCLUB_INFO(PacketRead reader)
    {
        Result result = GProtocol.OnRecv_A_CLUB_MYCLUB_INFO(reader);
        if (!result.isOK)
        {
            OnError(result);
            return;
        }
        // The buff slots are the fourth data set the main view waits for.
        GProtocol.OnSend_R_CLUB_BUFF_INFO();
        OnLoadData();
    }

    void OnRecv_A_CLUB_MEMBER_LIST(PacketRead reader)
    {
        GProtocol.MemberListInfo listInfo;
        Result result = GProtocol.OnRecv_A_CLUB_MEMBER_LIST(reader, out listInfo);
        if (!result.isOK)
        {
            OnError(result);
            return;
        }
        // The own club's list fills the main view; another club's list opens the member box.
        if (clubMgr.isJoin && clubMgr.clubBase.clubKey == listInfo.clubKey)
        {
            OnLoadData();
            return;
        }
        var setInfo = new ClubMemberBoxUI.SetInfo();
        setInfo.clubUsers = listInfo.users;
        // The box's club base comes from the last search or request list. It is set to null when
        // the club is not in that list, and it is left as SetInfo has it when no list was read.
        if (clubMgr.searchInfo.lstResult != null)
        {
            Club.ClubSearch search = clubMgr.searchInfo.lstResult.Find(x => x.clubKey == listInfo.clubKey);
            setInfo.clubBase = (search != null) ? search.clubBase : null;
        }
        ClubMemberBoxUI.Open(setInfo);
    }

    void OnRecv_A_CLUB_COMMUNITY_INFO(PacketRead reader)
    {
        Result result = GProtocol.OnRecv_A_CLUB_COMMUNITY_INFO(reader);
        if (result.isOK)
            OnLoadData();
        else
            OnError(result);
    }

    void OnRecv_A_CLUB_BUFF_INFO(PacketRead reader)
    {
        Result result = GProtocol.OnRecv_A_CLUB_BUFF_INFO(reader);
        // OnRecv_Buff runs on both outcomes: it shows the error on failure, and on success it also
        // refreshes an open buff box and the main scene.
        if (result.isOK)
            OnLoadData();
        OnRecv_Buff(result);
    }

    /// <summary>
    /// Counts one loaded data set for the main view, which shows itself once all are in.
    /// </summary>
    void OnLoadData()
    {
        ClubMainScene mainScene = FindSubScene<ClubMainScene>(ClubSubScene.Type.Main);
        if (mainScene == null)
            return;
        mainScene.loadDataCount += 1;
        mainScene.Refresh();
    }

    // Create, search and join //////////////////////////////////

    public void OnSend_R_CLUB_CREATE(string clubName, string clubDesc, int emblemKey, byte joinType, byte accessType, int overall, byte nationNO)
    {
        GProtocol.OnSend_R_CLUB_CREATE(clubName, clubDesc, emblemKey, joinType, accessType, overall, nationNO);
    }

    /// <summary>
    /// On failure the create box keeps its current state and the error shows.
    /// </summary>
    void OnRecv_A_CLUB_CREATE(PacketRead reader)
    {
        Result result = GProtocol.OnRecv_A_CLUB_CREATE(reader);
        if (result.isOK)
        {
            // The founding's cost: the reply gives the gold left.
            MainTopUI.RefreshMyMoney();
            MainTopUI.RefreshClubInfo();
            // The create box moves to its result state only after the top bar shows the new gold
            // and club.
            ClubCreateBoxUI.Change(ClubCreateBoxUI.State.Result);
        }
        else
            OnError(result);
    }

    public void OnSend_R_CLUB_SEARCH(string clubName, byte level, byte filterType, byte sortType, byte pageNO)
    {
        GProtocol.OnSend_R_CLUB_SEARCH(clubName, level, filterType, sortType, pageNO);
    }

    void OnRecv_A_CLUB_SEARCH(PacketRead reader)
    {
        Result result = GProtocol.OnRecv_A_CLUB_SEARCH(reader);
        if (result.isOK)
        {
            // Normal marks the list as search results, in place of the sent-request or invite
            // lists that OnRecv_SearchList sets.
            clubMgr.searchInfo.searchState = Club.SearchInfo.SearchState.Normal;
            scene.RefreshUI();
        }
        else
            OnError(result);
    }

    /// <summary>
    /// On a failed send the box stays open and no error message shows.
    /// </summary>
    public void OnSend_N_CLUB_JOIN_SEND(int clubKey, string userDesc, byte overall)
    {
        // A notice has no reply: the enter box closes once it is sent.
        if (GProtocol.OnSend_N_CLUB_JOIN_SEND(clubKey, userDesc, overall).isOK)
            ClubEnterBoxUI.Close();
    }

    public void OnSend_R_CLUB_JOIN_SEND_CANCEL(int clubKey) { GProtocol.OnSend_R_CLUB_JOIN_SEND_CANCEL(clubKey); }

    void OnRecv_A_CLUB_JOIN_SEND_CANCEL(PacketRead reader)
    {
        int clubKey;
        // The reader of this reply is written under the OnSend_ name.
        Result result = GProtocol.OnSend_A_CLUB_JOIN_SEND_CANCEL(reader, out clubKey);
        if (!result.isOK)
        {
            OnError(result);
            return;
        }
        // Clearing isWait on the matching row shows the request as withdrawn. A club not in the
        // current list only gets the refresh.
        if (clubMgr.searchInfo.lstResult != null)
        {
            Club.ClubSearch search = clubMgr.searchInfo.lstResult.Find(x => x.clubKey == clubKey);
            if (search != null)
                search.isWait = false;
        }
        scene.RefreshUI();
    }

    public void OnSend_R_CLUB_JOIN_SEND_INFO() { GProtocol.OnSend_R_CLUB_JOIN_SEND_INFO(); }

    void OnRecv_A_CLUB_JOIN_SEND_INFO(PacketRead reader)
    {
        GProtocol.SearchResultInfo resultInfo;
        // Both request lists come back through OnRecv_SearchList, and the state JoinSend or Invite
        // tells the view which list it shows.
        OnRecv_SearchList(GProtocol.OnRecv_A_CLUB_JOIN_SEND_INFO(reader, out resultInfo), resultInfo, Club.SearchInfo.SearchState.JoinSend);
    }

    public void OnSend_R_CLUB_INVITE_RECV_INFO() { GProtocol.OnSend_R_CLUB_INVITE_RECV_INFO(); }

    void OnRecv_A_CLUB_INVITE_RECV_INFO(PacketRead reader)
    {
        GProtocol.SearchResultInfo resultInfo;
        OnRecv_SearchList(GProtocol.OnRecv_A_CLUB_INVITE_RECV_INFO(reader, out resultInfo), resultInfo, Club.SearchInfo.SearchState.Invite);
    }

    /// <summary>
    /// The sent-request and invite lists show in the search view in place of the search results.
    /// </summary>
    void OnRecv_SearchList(Result result, GProtocol.SearchResultInfo resultInfo, Club.SearchInfo.SearchState state)
    {
        if (!result.isOK)
        {
            OnError(result);
            return;
        }
        Club.SearchInfo searchInfo = clubMgr.searchInfo;
        searchInfo.searchState = state;
        // This list replaces the search results, so later lookups by club key (the member box, a
        // request cancel) search these clubs instead.
        searchInfo.lstResult = resultInfo.lstSearch;
        searchInfo.joinSendCount = resultInfo.joinSendCount;
        searchInfo.inviteCount = resultInfo.inviteColunt;
        scene.RefreshUI();
    }

    // Members //////////////////////////////////////////////////

    public void OnSend_R_CLUB_JOIN_RECV_INFO(ClubMemberLevel authLevel, int pageNO)
    {
        // Both values are cast to byte, so the level and the page must fit 0 to 255.
        GProtocol.OnSend_R_CLUB_JOIN_RECV_INFO((byte)authLevel, (byte)pageNO);
    }

    void OnRecv_A_CLUB_JOIN_RECV_INFO(PacketRead reader)
    {
        byte pageNO;
        Result result = GProtocol.OnRecv_A_CLUB_JOIN_RECV_INFO(reader, out pageNO);
        // Result code 4 opens the box just as 0 does; every other code shows the error.
        if (result.server == 0 || result.server == 4)
        {
            // The page read opens the box (or shows it again); its Refresh asks for the page anew.
            var setInfo = new ClubJoinRecvBoxUI.SetInfo();
            // The box gets the waiting users and the count held by clubMgr, with the page taken
            // from the reply.
            setInfo.waitingUsers = clubMgr.waitingUsers;
            setInfo.pageNO = pageNO;
            setInfo.waitingCount = clubMgr.joinRecvCount;
            ClubJoinRecvBoxUI.Open(setInfo);
        }
        else
            OnError(result);
    }

    public void OnSend_R_CLUB_JOIN_RECV_CONFIRM(int userKey, ClubMemberLevel authLevel)
    {
        GProtocol.OnSend_R_CLUB_JOIN_RECV_CONFIRM(userKey, (byte)authLevel);
    }

    void OnRecv_A_CLUB_JOIN_RECV_CONFIRM(PacketRead reader)
    {
        // Confirm, deny, expel and level change all end in OnRecv_Members, which refreshes the
        // request box first and then the scene.
        OnRecv_Members(GProtocol.OnRecv_A_CLUB_JOIN_RECV_CONFIRM(reader, out _));
    }

    /// <summary>
    /// Several users can be denied in one request, and the reply is handled the same way as a
    /// single confirm.
    /// </summary>
    public void OnSend_R_CLUB_JOIN_RECV_DENY(List<int> userKeys, ClubMemberLevel authLevel)
    {
        GProtocol.OnSend_R_CLUB_JOIN_RECV_DENY(userKeys, (byte)authLevel);
    }

    void OnRecv_A_CLUB_JOIN_RECV_DENY(PacketRead reader)
    {
        OnRecv_Members(GProtocol.OnRecv_A_CLUB_JOIN_RECV_DENY(reader));
    }

    public void OnSend_R_CLUB_QUIT() { GProtocol.OnSend_R_CLUB_QUIT(); }

    void OnRecv_A_CLUB_QUIT(PacketRead reader)
    {
        Result result = GProtocol.OnRecv_A_CLUB_QUIT(reader, out _);
        if (!result.isOK)
        {
            OnError(result);
            return;
        }
        // After quitting, the top bar's club info is refreshed and the scene moves to the search
        // sub-scene.
        MainTopUI.RefreshClubInfo();
        ClubInterface.OnMoveSubScene(ClubSceneState.Search);
    }

    public void OnSned_R_CLUB_MEMBER_EXPEL(int userKey, ClubMemberLevel myAuthLevel)
    {
        GProtocol.OnSned_R_CLUB_MEMBER_EXPEL(userKey, (byte)myAuthLevel);
    }

    void OnRecv_A_CLUB_MEMBER_EXPEL(PacketRead reader)
    {
        OnRecv_Members(GProtocol.OnRecv_A_CLUB_MEMBER_EXPEL(reader, out _, out _));
    }

    public void OnSend_R_CLUB_MEMBER_LEVEL_CHANGE(int userKey, ClubMemberLevel myAuthLevel, ClubMemberLevel authLevel)
    {
        // The argument order differs from this method's: the own level goes first, then the user
        // key, then the new level.
        GProtocol.OnSend_R_CLUB_MEMBER_LEVEL_CHANGE((byte)myAuthLevel, userKey, (byte)authLevel);
    }

    void OnRecv_A_CLUB_MEMBER_LEVEL_CHANGE(PacketRead reader)
    {
        OnRecv_Members(GProtocol.OnRecv_A_CLUB_MEMBER_LEVEL_CHANGE(reader));
    }

    void OnRecv_Members(Result result)
    {
        if (!result.isOK)
        {
            OnError(result);
            return;
        }
        ClubJoinRecvBoxUI.Refresh();
        scene.RefreshUI();
    }

    public void OnSend_R_CLUB_MEMBER_INFO(int userKey) { GProtocol.OnSend_R_CLUB_MEMBER_INFO(userKey); }

    void OnRecv_A_CLUB_MEMBER_INFO(PacketRead reader)
    {
        GProtocol.MemberWeeklyInfos infos;
        Result result = GProtocol.OnRecv_A_CLUB_MEMBER_INFO(reader, out infos);
        // The detail box opens only on success, with the member's weekly infos as read.
        if (result.isOK)
            ClubDetailMemberInfoBoxUI.Open(infos);
        else
            OnError(result);
    }

    // Club info and community //////////////////////////////////

    public void OnSend_R_CLUB_INFO_CHANGE(int memberLevel, string clubName, string clubDesc, int emblemKey, int joinType, int accessType, byte nationNO)
    {
        GProtocol.OnSend_R_CLUB_INFO_CHANGE(memberLevel, clubName, clubDesc, emblemKey, joinType, accessType, nationNO);
    }

    void OnRecv_A_CLUB_INFO_CHANGE(PacketRead reader)
    {
        int useCash = 0, useMoney = 0;
        Result result = GProtocol.OnRecv_A_CLUB_INFO_CHANGE(reader, ref useCash, ref useMoney);
        if (!result.isOK)
        {
            OnError(result);
            return;
        }
        // Success closes ClubCreateBoxUI before refreshing the top bar's club info and the scene.
        ClubCreateBoxUI.Close();
        MainTopUI.RefreshClubInfo();
        scene.RefreshUI();
    }

    /// <summary>
    /// The level goes out as a byte. The reply comes on the club-server switch and ends in
    /// OnRecv_Talk.
    /// </summary>
    public void OnSend_R_CLUB_REGIST_NOTICE(int clubKey, ClubMemberLevel authLevel, string desc, byte slotIndex)
    {
        GProtocol.OnSend_R_CLUB_REGIST_NOTICE(clubKey, (byte)authLevel, desc, slotIndex);
    }

    public void OnSend_R_CLUB_CHAT(int clubKey, ClubMemberLevel authLevel, string desc)
    {
        GProtocol.OnSend_R_CLUB_CHAT(clubKey, (byte)authLevel, desc);
    }

    /// <summary>
    /// The day is sent as a byte, so it must fit 0 to 255.
    /// </summary>
    public void OnSend_R_CLUB_NEWSFEED_INFO(int clubKey, int day)
    {
        GProtocol.OnSend_R_CLUB_NEWSFEED_INFO(clubKey, (byte)day);
    }

    void OnRecv_Talk(Result result)
    {
        // Only the live talk is updated; the scene is not refreshed for these replies.
        if (result.isOK)
            ClubInterface.OnUpdateLiveTalk();
        else
            OnError(result);
    }

    public void OnSend_R_CLUB_ATTENDANCE_INFO() { GProtocol.OnSend_R_CLUB_ATTENDANCE_INFO(); }

    void OnRecv_A_CLUB_ATTENDANCE_INFO(PacketRead reader)
    {
        List<int> teamList;
        Result result = GProtocol.OnRecv_A_CLUB_ATTENDANCE_INFO(reader, out teamList);
        if (result.isOK)
            ClubDailyCheckBoxUI.Open(teamList);
        else
            OnError(result);
    }

    public void OnSend_R_CLUB_ATTENDANCE_RECV() { GProtocol.OnSend_R_CLUB_ATTENDANCE_RECV(); }

    void OnRecv_A_CLUB_ATTENDANCE_RECV(PacketRead reader)
    {
        // The attendance reward and the donation share OnRecv_ClubPoint, which refreshes the top
        // bar's club info and the club point display.
        OnRecv_ClubPoint(GProtocol.OnRecv_A_CLUB_ATTENDANCE_RECV(reader, out _, out _));
    }

    public void OnSend_R_CLUB_TOP_RANK(int pageNO)
    {
        // The page goes out as a byte, so it must fit 0 to 255; the stored int is what the box
        // later shows.
        topRankPageNO = pageNO;
        GProtocol.OnSend_R_CLUB_TOP_RANK((byte)pageNO);
    }

    void OnRecv_A_CLUB_TOP_RANK(PacketRead reader)
    {
        GProtocol.Top100Info top100info;
        Result result = GProtocol.OnRecv_A_CLUB_TOP_RANK(reader, out top100info);
        if (!result.isOK)
        {
            OnError(result);
            return;
        }
        var setInfo = new ClubTopRankBoxUI.SetInfo();
        setInfo.lstRanker = top100info.lstRank;
        setInfo.myClubRank = top100info.myClubRanking;
        // With two requests in flight, both replies are shown with the later page.
        setInfo.pageNO = topRankPageNO;
        ClubTopRankBoxUI.RefreshBox(setInfo);
    }

    public void OnSend_R_CLUB_MONEY_DONATE_INFO() { GProtocol.OnSend_R_CLUB_MONEY_DONATE_INFO(); }

    /// <summary>
    /// The donate box is refreshed with the member list and the donation info read from the reply;
    /// a failure leaves the box as it was.
    /// </summary>
    void OnRecv_A_CLUB_MONEY_DONATE_INFO(PacketRead reader)
    {
        GProtocol.ClubDonateInfo info;
        List<Club.User> users;
        Result result = GProtocol.OnRecv_A_CLUB_MONEY_DONATE_INFO(reader, out info, out users);
        if (result.isOK)
            ClubDonateBoxUI.Refresh(users, info);
        else
            OnError(result);
    }

    public void OnSend_R_CLUB_MONEY_DONATE(int gold, int cash, int cp, int exp)
    {
        GProtocol.OnSend_R_CLUB_MONEY_DONATE(gold, cash, cp, exp);
    }

    void OnRecv_A_CLUB_MONEY_DONATE(PacketRead reader)
    {
        OnRecv_ClubPoint(GProtocol.OnRecv_A_CLUB_MONEY_DONATE(reader, out _));
    }

    void OnRecv_ClubPoint(Result result)
    {
        if (!result.isOK)
        {
            OnError(result);
            return;
        }
        MainTopUI.RefreshClubInfo();
        ClubInterface.RefreshClubPoint();
    }

    public void OnSend_R_SHOP_CLUB_LIST(GoodsCategory category) { GProtocol.OnSend_R_SHOP_CLUB_LIST((byte)category); }

    void OnRecv_A_SHOP_CLUB_LIST(PacketRead reader)
    {
        Result result = GProtocol.OnRecv_A_SHOP_CLUB_LIST(reader);
        if (!result.isOK)
        {
            OnError(result);
            return;
        }
        // The open shop popup lists the goods again (it registered its Apply for this refresh),
        // and so does the buff box's shop tab.
        RefreshUI.Action(RefreshType.Club_ShopRefresh);
        RefreshBuffBox();
    }

    // Buffs ////////////////////////////////////////////////////

    public void OnSend_R_CLUB_BUFF_CHANGE_CONFIRM(byte clubLevel, byte memAuth, byte slotIdx, int buffID, byte useCount)
    {
        // The club level is not sent: the server holds it.
        GProtocol.OnSend_R_CLUB_BUFF_CHANGE_CONFIRM(memAuth, slotIdx, buffID, useCount);
    }

    /// <summary>
    /// The buff box's shop tab lists the club shop's goods, asked for with the buffs on sale.
    /// </summary>
    public void OnSend_R_CLUB_BUFF_SHOP_INFO()
    {
        // Each of the two replies refreshes an open buff box on its own (the buff shop reply
        // through OnRecv_Buff), so the box refreshes once per reply, in whatever order they
        // arrive.
        OnSend_R_SHOP_CLUB_LIST(GoodsCategory.Club);
        GProtocol.OnSend_R_CLUB_BUFF_SHOP_INFO();
    }

    public void OnSend_R_CLUB_BUFF_SHOP_BUY(GoodsData goods, ClubMemberLevel memberAuthLevel)
    {
        GProtocol.OnSend_R_CLUB_BUFF_SHOP_BUY(goods.goodsID, (byte)memberAuthLevel);
    }

    void OnRecv_Buff(Result result)
    {
        if (!result.isOK)
        {
            OnError(result);
            return;
        }
        RefreshBuffBox();
        ClubInterface.RefreshMainScene();
    }

    /// <summary>
    /// A reply refreshes the buff box only where the user has it open; it never opens it.
    /// </summary>
    static void RefreshBuffBox()
    {
        if (MainUI.IsActiveUI(UI.ClubBuffBoxUI))
            ClubBuffBoxUI.Refresh();
    }

    // Occupation ///////////////////////////////////////////////

    public void OnSend_R_CLUB_OCCUPY_INFO() { GProtocol.OnSend_R_CLUB_OCCUPY_INFO(); }

    void OnRecv_A_CLUB_OCCUPY_INFO(PacketRead reader)
    {
        Result result = GProtocol.OnRecv_A_CLUB_OCCUPY_INFO(reader);
        if (result.isOK)
        {
            // Without a registered stadium the club may register; with one, the war at that
            // stadium is on (enter the field) or the registration stands until it starts.
            Club.OccupyManager occupyMgr = clubMgr.occupyMgr;
            occupyMgr.SetState(!occupyMgr.IsSubmit() ? Club.OccupyState.Receive : occupyMgr.IsIng() ? Club.OccupyState.Ing : Club.OccupyState.ReceiveOk);
        }
        // Runs on both outcomes, so a failed reply shows the error and leaves the state unchanged.
        OnRecv_Occupy(result);
    }

    public void OnSend_R_CLUB_OCCUPY_DETAIL(int stadiumID) { GProtocol.OnSend_R_CLUB_OCCUPY_DETAIL(stadiumID); }

    void OnRecv_A_CLUB_OCCUPY_DETAIL(PacketRead reader)
    {
        Club.Occupy occupy;
        Result result = GProtocol.OnRecv_A_CLUB_OCCUPY_DETAIL(reader, out occupy);
        if (!result.isOK)
        {
            OnError(result);
            return;
        }
        // A detail reply that arrives after the occupation main sub-scene is left is dropped.
        ClubOccupyMainScene occupyScene = FindSubScene<ClubOccupyMainScene>(ClubSubScene.Type.OccupyMain);
        if (occupyScene != null)
            occupyScene.Refresh_Stadium(occupy);
    }

    /// <summary>
    /// The level arrives as an int and goes out as a byte.
    /// </summary>
    public void OnSend_R_CLUB_OCCUPY_REGIST(int stadiumID, int authLevel)
    {
        GProtocol.OnSend_R_CLUB_OCCUPY_REGIST(stadiumID, (byte)authLevel);
    }

    void OnRecv_A_CLUB_OCCUPY_REGIST(PacketRead reader)
    {
        Result result = GProtocol.OnRecv_A_CLUB_OCCUPY_REGIST(reader, out _);
        // The scene is refreshed first. On success the occupation info is asked for again, so its
        // reply recomputes the state after registering.
        OnRecv_Occupy(result);
        if (result.isOK)
            GProtocol.OnSend_R_CLUB_OCCUPY_INFO();
    }

    public void OnSend_R_CLUB_OCCUPY_PARTY_LIST() { GProtocol.OnSend_R_CLUB_OCCUPY_PARTY_LIST(); }

    void OnRecv_A_CLUB_OCCUPY_PARTY_LIST(PacketRead reader)
    {
        Result result = GProtocol.OnRecv_A_CLUB_OCCUPY_PARTY_LIST(reader);
        if (!result.isOK)
        {
            OnError(result);
            return;
        }
        ClubOccupyMainScene occupyScene = FindSubScene<ClubOccupyMainScene>(ClubSubScene.Type.OccupyMain);
        // The situation opens only while the occupation main sub-scene is current; otherwise the
        // list is read and nothing is shown.
        if (occupyScene != null)
            occupyScene.OnOpenSituation();
    }

    public void OnSend_R_CLUB_OCCUPY_PARTY_DETAIL(int fieldIdx) { GProtocol.OnSend_R_CLUB_OCCUPY_PARTY_DETAIL(fieldIdx); }

    void OnRecv_A_CLUB_OCCUPY_PARTY_DETAIL(PacketRead reader)
    {
        int fieldIdx;
        Club.OccupyParty party;
        Result result = GProtocol.OnRecv_A_CLUB_OCCUPY_PARTY_DETAIL(reader, out fieldIdx, out party);
        if (!result.isOK)
        {
            OnError(result);
            return;
        }
        // The box is refreshed for the field index the reply names, not the one asked for.
        ClubOccupySituationBoxUI.Refresh(party.users, fieldIdx);
    }

    public void OnSend_R_CLUB_OCCUPY_PARTY_REGIST(int fieldIdx, int slotIdx) { GProtocol.OnSend_R_CLUB_OCCUPY_PARTY_REGIST(fieldIdx, slotIdx); }
    public void OnSend_R_CLUB_OCCUPY_PARTY_REGIST_CANCLE() { GProtocol.OnSend_R_CLUB_OCCUPY_PARTY_REGIST_CANCLE(); }
    public void OnSend_R_CLUB_OCCUPY_CHANGE_SEND(int fieldIdx, int slotIdx) { GProtocol.OnSend_R_CLUB_OCCUPY_CHANGE_SEND(fieldIdx, slotIdx); }
    public void OnSend_R_CLUB_OCCUPY_PARTY_CHANGE_CANCEL() { GProtocol.OnSend_R_CLUB_OCCUPY_PARTY_CHANGE_CANCEL(); }
    public void OnSend_R_CLUB_OCCUPY_PARTY_CHANGE_CONFIRM() { GProtocol.OnSend_R_CLUB_OCCUPY_PARTY_CHANGE_CONFIRM(); }
    public void OnSend_R_CLUB_OCCUPY_PARTY_CHANGE_DENY() { GProtocol.OnSend_R_CLUB_OCCUPY_PARTY_CHANGE_DENY(); }

    public void OnSend_R_CLUB_OCCUPY_RECORD_CLUB(int prevRecord) { GProtocol.OnSend_R_CLUB_OCCUPY_RECORD_CLUB(prevRecord); }

    void OnRecv_A_CLUB_OCCUPY_RECORD_CLUB(PacketRead reader)
    {
        List<Club.OccupyUser> users;
        Result result = GProtocol.OnRecv_A_CLUB_OCCUPY_RECORD_CLUB(reader, out users);
        if (result.isOK)
            ClubOccupySituationBoxUI.Open(users);
        else
            OnError(result);
    }

    /// <summary>
    /// Shared by the occupation info, registration, party register and party change replies.
    /// </summary>
    void OnRecv_Occupy(Result result)
    {
        if (result.isOK)
            scene.RefreshUI();
        else
            OnError(result);
    }

    public void OnSend_R_CLUB_OCCUPY_PARTYMATCH_INFO(int stadiumID) { GProtocol.OnSend_R_CLUB_OCCUPY_PARTYMATCH_INFO(stadiumID); }
    public void OnSend_R_CLUB_OCCUPY_PARTYMATCH_NEW_MATCH(int stadiumID, int fieldIdx) { GProtocol.OnSend_R_CLUB_OCCUPY_PARTYMATCH_NEW_MATCH(stadiumID, fieldIdx); }
    public void OnSend_R_CLUB_OCCUPY_PARTYMATCH_BLIND_OFF(int stadiumID, int fieldIdx, int slotIdx) { GProtocol.OnSend_R_CLUB_OCCUPY_PARTYMATCH_BLIND_OFF(stadiumID, fieldIdx, slotIdx); }

    void OnRecv_A_CLUB_OCCUPY_PARTYMATCH_BLIND_OFF(PacketRead reader)
    {
        OnRecv_Field(GProtocol.OnRecv_A_CLUB_OCCUPY_PARTYMATCH_BLIND_OFF(reader, out _, out _, out _));
    }

    void OnRecv_Field(Result result)
    {
        if (!result.isOK)
        {
            OnError(result);
            return;
        }
        // The top bar's club info refreshes on every successful field reply, even when the field
        // sub-scene is not current.
        MainTopUI.RefreshClubInfo();
        ClubOccupyFieldScene fieldScene = FindSubScene<ClubOccupyFieldScene>(ClubSubScene.Type.OccupyField);
        if (fieldScene != null)
            fieldScene.Refresh();
    }

    /// <summary>
    /// All enemy details go out with the start request as given; none of them are checked here.
    /// </summary>
    public void OnSend_R_CLUB_OCCUPY_MATCH_START(int stadiumID, int enemySlotIdx, int enemyKey, int enemyDivision, int enemyClubKey, int enemyClubDivision, string enemyName, string enemyClubName)
    {
        GProtocol.OnSend_R_CLUB_OCCUPY_MATCH_START(stadiumID, enemySlotIdx, enemyKey, enemyDivision, enemyClubKey, enemyClubDivision, enemyName, enemyClubName);
    }

    void OnRecv_A_CLUB_OCCUPY_MATCH_START(PacketRead reader)
    {
        OnRecv_Match(GProtocol.OnRecv_A_CLUB_OCCUPY_MATCH_START(reader), ClubSceneState.OccupyMatchStart);
    }

    public bool OnSend_N_CLUB_OCCUPY_MATCH_TURNEND()
    {
        // A notice: the return value says only whether the send succeeded, and no reply to it is
        // handled here.
        return GProtocol.OnSend_N_CLUB_OCCUPY_MATCH_TURNEND(Instance.gameMgr.gameKeeper).isOK;
    }

    public void OnSend_R_CLUB_OCCUPY_MATCH_END(int stadiumID, int matchID, int homeScore, int awayScore)
    {
        GProtocol.OnSend_R_CLUB_OCCUPY_MATCH_END(stadiumID, matchID, homeScore, awayScore);
    }

    void OnRecv_A_CLUB_OCCUPY_MATCH_END(PacketRead reader)
    {
        Result result = GProtocol.OnRecv_A_CLUB_OCCUPY_MATCH_END(reader);
        // The gold the reply gives shows on the top bar.
        MainTopUI.RefreshMyMoney();
        OnRecv_Match(result, ClubSceneState.OccupyMatchResult);
    }

    /// <summary>
    /// Shared by match start and match end. Success moves to the given sub-scene state, and failure
    /// shows the error and stays.
    /// </summary>
    void OnRecv_Match(Result result, ClubSceneState state)
    {
        if (result.isOK)
            ClubInterface.OnMoveSubScene(state);
        else
            OnError(result);
    }

    // Helpers //////////////////////////////////////////////////

    T FindSubScene<T>(ClubSubScene.Type type) where T : ClubSubScene
    {
        if (scene == null || scene.sceneMgr == null || scene.sceneMgr.currentScene != type)
            return null;
        return scene.sceneMgr.currentObject as T;
    }

    void OnError(Result result)
    {
        // Every failure shows the fixed message 970093 with the server's result code, and the
        // reply's handler stops there.
        MessageUI.Active(970093, result.server, true, false);
    }
}
