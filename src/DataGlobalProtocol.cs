/*
 * Receives game-server packets, hands each one by protocol type to a handler, and reacts to the
 * result by updating the user's money, notice marks, popups and scenes. GProtocol does most of the
 * parsing. Most outgoing requests are thin wrappers over GProtocol. A few build the packet here:
 * they take Packet.Lock on the request type and show WaitingUI, and the matching reply handler
 * unlocks that request type and hides the waiter before it reads. Club traffic runs on a second
 * connection. A join-finish event requests a club connect; a successful connect reply opens the
 * club server link; the connect callback then sends the club user-join request, and
 * OnRecvMessageCx dispatches that link's messages. State shared between calls is the release uid
 * list, kept from the confirmation popup to its callback, and the invite target, kept from invite
 * send to its reply.
 */
using UnityEngine;
using Net;
using Garlania.IAP;

using System.Collections.Generic;

/// <summary>
/// Accessed as Singleton&lt;DataGlobalProtocol&gt;.Inst. The recharter and skill-regrant handlers
/// call their public overloads back through that instance.
/// </summary>
public class DataGlobalProtocol : Singleton<DataGlobalProtocol>
{
	#region Local Variable

    /// <summary>
    /// Reads the UserBase singleton on every access instead of caching a reference, so handlers
    /// always see the current instance.
    /// </summary>
    protected UserBase userBase
    {
        get
        { return Singleton<UserBase>.Inst; }
    }

    /// <summary>
    /// Static uid list kept from OnSend_R_TEAMCARD_RELEASE until OnMsgPlayerRelease sends it. It is
    /// assigned at the start of every release call, so it holds the most recent list passed in, and
    /// it is set to null only after an Ok-confirmed send.
    /// </summary>
    static List<int> tempRelUIDs;

    /// <summary>
    /// Invite target recorded by OnSend_R_EXERCISE_INVITE_SEND. OnRecv_A_EXERCISE_INVITE_SEND
    /// resets it to 0 and empty on both success and failure.
    /// </summary>
    int vsUserIndex;
    /// <summary>
    /// The name shown by FriendMatchInviteBoxUI when the invite reply succeeds; it must be set
    /// before the reply arrives.
    /// </summary>
    string vsUserName = string.Empty;

	#endregion	// Local Variable

	#region Message Handler

    /// <summary>
    /// Main dispatcher for the game-server connection. Any type not listed here goes to
    /// OnRecv_UnknownProtocol, which has a second switch for team-name, IAP and achievement
    /// replies. A type listed in both switches would only ever reach this one.
    /// </summary>
    public void OnRecvMessage( PROTOCOL_TYPE type, PacketRead reader )
    {
        // Every received type is logged at warning level before dispatch, including types that are
        // then ignored.
        Debug.LogWarning("##Network : " + type.ToString());

        switch ( type )
        {
        case PROTOCOL_TYPE.E_PACKAGE_OPEN:				OnRecv_E_PACKAGE_OPEN(reader);				break;
        case PROTOCOL_TYPE.E_CARD_OPEN:					OnRecv_E_CARD_OPEN(reader);					break;

			// BEGIN cat -------------------------------------
        case PROTOCOL_TYPE.A_SHOP_LIST: 				OnRecv_A_SHOP_LIST(reader);					break;
        case PROTOCOL_TYPE.A_SHOP_BUY: 					OnRecv_A_SHOP_BUY(reader);					break;
		case PROTOCOL_TYPE.A_SHOP_MONTHLY_LIST:			OnRecv_A_SHOP_MONTHLY_LIST(reader);			break;
		case PROTOCOL_TYPE.A_SHOP_SPACIAL_LIST:			OnRecv_A_SHOP_SPACIAL_LIST(reader);			break;
		case PROTOCOL_TYPE.E_SHOP_CHAIN_LIST:			OnRecv_E_SHOP_CHAIN_LIST(reader);			break;

		case PROTOCOL_TYPE.A_EXERCISE_INVITE_SEND:		OnRecv_A_EXERCISE_INVITE_SEND(reader);		break;
		case PROTOCOL_TYPE.A_EXERCISE_INVITE_SEND_CANCEL:OnRecv_A_EXERCISE_INVITE_SEND_CANCEL(reader);break;
		case PROTOCOL_TYPE.E_EXERCISE_INVITE:			OnRecv_E_EXERCISE_INVITE(reader);			break;
		case PROTOCOL_TYPE.A_EXERCISE_INVITE_JOIN:		OnRecv_A_EXERCISE_INVITE_JOIN(reader);		break;
		case PROTOCOL_TYPE.E_EXERCISE_INVITE_DENY:		OnRecv_E_EXERCISE_INVITE_DENY(reader);		break;
		case PROTOCOL_TYPE.E_EXERCISE_INFO:				OnRecv_E_EXERCISE_INFO(reader);				break;
			// END cat -------------------------------------

			case PROTOCOL_TYPE.E_USER_LOGOUT:				OnRecv_E_USER_LOGOUT(reader);				break;
			// These request and verify types are accepted and dropped on purpose, so they do not
			// fall through to the unknown-protocol error log.
			case PROTOCOL_TYPE.R_USER_LINEUP:				break;
			case PROTOCOL_TYPE.A_USER_LINEUP:				OnRecv_A_USER_LINEUP(reader);				break;

			case PROTOCOL_TYPE.N_VERIFY_RM:					break;
			case PROTOCOL_TYPE.E_VERIFY_RM:					break;
			case PROTOCOL_TYPE.E_BROADCAST_MESSAGE:			OnRecv_E_BROADCAST_MESSAGE(reader);			break;
			case PROTOCOL_TYPE.E_NOTICE:					OnRecv_E_NOTICE(reader);					break;
			case PROTOCOL_TYPE.N_DAILY_UPDATE: break;
			case PROTOCOL_TYPE.E_DAILY_UPDATE:				OnRecv_E_DAILY_UPDATE(reader);				break;
			case PROTOCOL_TYPE.E_SPACIAL_EVENT:				OnRecv_E_SPACIAL_EVENT(reader);				break;

            // BEGIN Load ------------------------
            case PROTOCOL_TYPE.E_LOAD_GAMEINFO:				OnRecv_E_LOAD_GAMEINFO(reader);				break;
            case PROTOCOL_TYPE.E_LOAD_CARDINFO:				OnRecv_E_LOAD_CARDINFO(reader);				break;
            case PROTOCOL_TYPE.E_LOAD_ITEMINFO:				OnRecv_E_LOAD_ITEMINFO(reader);				break;
			case PROTOCOL_TYPE.A_TEAMCARD_UPDATE_STAT:		OnRecv_A_TEAMCARD_UPDATE_STAT(reader);		break;
			case PROTOCOL_TYPE.A_TEAMCARD_RESET_STAT:		OnRecv_A_TEAMCARD_RESET_STAT(reader);		break;
			case PROTOCOL_TYPE.A_TEAMCARD_USE_EXPITEM:		OnRecv_A_TEAMCARD_USE_EXPITEM(reader);		break;
			case PROTOCOL_TYPE.A_TEAMCARD_RECORD:			OnRecv_A_TEAMCARD_RECORD(reader);			break;
			case PROTOCOL_TYPE.A_CARD_PRICE:				OnRecv_A_CARD_PRICE(reader);				break;

			// END

			case PROTOCOL_TYPE.E_ACHIEVEMENT_CHECK:			OnRecv_E_ACHIEVEMENT_CHECK(reader);			break;
			case PROTOCOL_TYPE.A_ROSTER_PURCHASE:			OnRecv_A_ROSTER_PURCHASE(reader);			break;

			case PROTOCOL_TYPE.E_FRIEND_REQUEST:			OnRecv_E_FRIEND_REQUEST(reader);			break;
			case PROTOCOL_TYPE.E_AUCTION_ITEM_SOLD :		OnRecv_E_AUCTION_ITEM_SOLD(reader);			break;

			// BEGIN Club
			case PROTOCOL_TYPE.E_LOAD_CLUBINFO:				OnRecv_E_LOAD_CLUBINFO(reader);				break;

			case PROTOCOL_TYPE.A_TEAMCARD_SKILL_REGRANT:	OnRecv_A_TEAMCARD_SKILL_REGRANT(reader);	break;

            case PROTOCOL_TYPE.E_MONEYPACK_OPEN:				OnRecv_E_MONEYPACK_OPEN(reader);			break;

			case PROTOCOL_TYPE.E_CONTENTS_NOTI:				OnRecv_E_CONTENTS_NOTI(reader);				break;
			case PROTOCOL_TYPE.E_CONTENTS_NOTI_EX:			OnRecv_E_CONTENTS_NOTI_EX(reader);			break;

			case PROTOCOL_TYPE.A_TUTORIAL_COMPLETE:			OnRecv_A_TUTORIAL_COMPLETE(reader);			break;
			case PROTOCOL_TYPE.A_TUTORIAL_USER_INFO:		OnRecv_A_TUTORIAL_USER_INFO(reader);		break;
			case PROTOCOL_TYPE.A_EVENT_POPUP_INFO:			OnRecv_A_EVENT_POPUP_INFO(reader);			break;

			case PROTOCOL_TYPE.A_SHOP_MISSION_LIST:			OnRecv_A_SHOP_MISSION_LIST(reader);			break;
			case PROTOCOL_TYPE.A_MISSION_PRODUCT_RECV:		OnRecv_A_MISSION_PRODUCT_RECV(reader);		break;
			case PROTOCOL_TYPE.E_CLUB_EXPELLED:				OnRecv_E_CLUB_EXPELLED(reader);				break;

			case PROTOCOL_TYPE.E_CLUB_MISSION_CHECK:			OnRecv_E_CLUB_MISSION_CHECK(reader);		break;
			
			case PROTOCOL_TYPE.A_TEAMCARD_RECHARTER:			OnRecv_A_TEAMCARD_RECHARTER(reader);		break;

			case PROTOCOL_TYPE.A_SHOP_COMEBACK_LIST:			OnRecv_A_SHOP_COMEBACK_LIST(reader);		break;
			case PROTOCOL_TYPE.E_COMEBACK_MISSION_CHECK:		OnRecv_E_COMEBACK_MISSION_CHECK(reader);	break;

			case PROTOCOL_TYPE.A_FRIEND_REQUEST:				OnRecv_A_FRIEND_REQUEST(reader);			break;

			case PROTOCOL_TYPE.E_DAILY_MISSION_CHECK:			OnRecv_E_DAILY_MISSION_CHECK(reader);		break;

			// BEGIN Auction afterwards	->	OnRecv_Auction
			case PROTOCOL_TYPE.A_AUCTION_WEEKLY_PRICE:			OnRecv_A_AUCTION_WEEKLY_GRAPH(reader);		break;	
			case PROTOCOL_TYPE.A_AUCTION_BASEPRICE_EX:			OnRecv_A_AUCTION_BASEPRICE_EX(reader);		break;
			// END Auction afterwards //

			case PROTOCOL_TYPE.E_CLUB_JOIN_FINISH:				OnRecv_E_CLUB_JOIN_FINISH(reader);			break;
			case PROTOCOL_TYPE.A_CLUB_CONNECT:					OnRecv_A_CLUB_CONNECT(reader);				break;
			// END Club

			case PROTOCOL_TYPE.A_CLUB_BUFF_INFO:					OnRecv_A_CLUB_BUFF_INFO(reader);					break;

        // Not an error yet: OnRecv_UnknownProtocol tries its own switch and logs an error only if
        // that one also misses.
        default: OnRecv_UnknownProtocol(type, reader); break;
        }
    }

	private void OnRecv_E_FRIEND_REQUEST( PacketRead reader )
	{
		GProtocol.OnRecv_E_FRIEND_REQUEST( reader );
	}

	/// <summary>
	/// Maps result.server to a message. Code 0 formats a success string with the friend's name;
	/// codes 1 to 9 each show their own string, id 961014 plus the code (code 3 shows 961017). Any
	/// other code is only logged. friendData is read only in the success branch.
	/// </summary>
	private void OnRecv_A_FRIEND_REQUEST( PacketRead reader )
	{
		FriendData friendData = null;
		Result result = GProtocol.OnRecv_A_FRIEND_REQUEST( reader, out friendData );
		switch ( result.server )
		{
		case 0:
			MessageBoxUI.Open( MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetStringFormat(912091, new object[]{friendData.friendName}), null, null);
			// Called after a successful request, as in the other handlers here that grant or
			// change user data.
			userBase.InitPrevExchange();
			break;
		case 1:
			MessageBoxUI.Open( MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(961015),null,null);
			break;
		case 2:
			MessageBoxUI.Open( MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(961016),null,null);
			break;
		case 3:
			MessageBoxUI.Open( MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(961017),null,null);
			break;
		case 4:
			MessageBoxUI.Open( MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(961018),null,null);
			break;
		case 5:
			MessageBoxUI.Open( MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(961019),null,null);
			break;
		case 6:
			MessageBoxUI.Open( MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(961020),null,null);
			break;
		case 7:
			MessageBoxUI.Open( MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(961021),null,null);
			break;
		case 8:
			MessageBoxUI.Open( MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(961022),null,null);
			break;
		case 9:
			MessageBoxUI.Open( MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(961023),null,null);
			break;
		default:
			Debug.LogErrorFormat("OnRecv_A_FRIEND_REQUEST Error : {0}", result.ToString());
			break;
		} 
	}

	/// <summary>
	/// The parsed output is discarded; the handler only parses the packet and then calls
	/// InitPrevExchange.
	/// </summary>
	private void OnRecv_E_ACHIEVEMENT_CHECK( PacketRead reader )
	{
		GProtocol.OnRecv_E_ACHIEVEMENT_CHECK( reader, out _ );

		userBase.InitPrevExchange();
	}

	/// <summary>
	/// 패키지 아이템 OPEN
	/// </summary>
    private bool OnRecv_E_PACKAGE_OPEN( PacketRead reader )
    {
        // Returns true only when parsing is OK and OnOpen_RandomItemOpenInfo succeeds. That helper
        // always returns true, so the result equals result.isOK. The dispatcher ignores the return
        // value.
        ItemOpenInfo openInfo = null;
		Result result = GProtocol.OnRecv_E_PACKAGE_OPEN( reader, out openInfo );
        if ( result.isOK )
        {
            if ( OnOpen_RandomItemOpenInfo(openInfo) == true )
                return true;
        }
        return false;
    }

	/// <summary>
	/// 돈 KEY 확인하여 OPEN
	/// </summary>
    private bool OnRecv_E_MONEYPACK_OPEN( PacketRead reader )
    {
        // Same path as the package open, but parsed by the money-pack reader; a failed parse skips
        // every UI and balance update.
        ItemOpenInfo openInfo = null;
		Result result = GProtocol.OnRecv_E_MONEYPACK_OPEN( reader, out openInfo );
        if (result.isOK )
            if ( OnOpen_RandomItemOpenInfo(openInfo) == true )
                return true;

        return false;
    }

	/// <summary>
	/// On a failed parse, logs and returns before any state changes. On success the order is:
	/// InitPrevExchange, then the card-draft effect with the obtained cards, then the enchant
	/// notice mark.
	/// </summary>
	public void OnRecv_E_CARD_OPEN( PacketRead reader )
    {
		CardOpenInfo openInfo = null;
		Result result = GProtocol.OnRecv_E_CARD_OPEN( reader, out openInfo );
		if ( result.isOK == false )
		{
			Debug.LogErrorFormat("OnRecv_E_CARD_OPEN({0},{1}) is failed", openInfo.openItemID, openInfo.obtainCards.Count);
			return;
		}

		userBase.InitPrevExchange();
		EffectCardDraft.Open( openInfo.obtainCards );

		//	Turn On Noti
		Manage.Utility.CheckNoticeMark_Enchant();
    }

	
	/// <summary>
	/// Shared by the package and money-pack opens. It decides whether the inventory needs a notice,
	/// applies leftover balances, refreshes the mileage and money UI, refreshes the inventory or
	/// sets its notice mark, and finally plays the open effect. Always returns true.
	/// </summary>
	private bool OnOpen_RandomItemOpenInfo( ItemOpenInfo openInfo )
    {
		bool inven_notice = false;

		// Iterates up to obtainItems.count, not the array length. Invalid slots are skipped, and
		// the flag turns on if any valid item is not excluded by IsCancelInvenNotice. Example:
		// [invalid, excluded, normal] gives true because of the third item.
		for ( int i=0, iEnd=openInfo.obtainItems.count; i<iEnd; ++i )
		{
			ItemUnitEx item = openInfo.obtainItems.items[i];
			if ( false == item.isValid )
				continue;

			if ( false == GProtocol.IsCancelInvenNotice(item.itemData) )
				inven_notice = true;
		}

		userBase.InitPrevExchange();

		//	Packege Remain Exchange
        if ( 0 < openInfo.remainPoint )   userBase.Point_Change(openInfo.remainPoint);
		// Zero means no value here: a remain of 0 leaves the cached balance as it was.
		// RefreshMoney differs and uses -1 as its skip marker.
		if ( 0 < openInfo.remainCash )    userBase.Cash_Change(openInfo.remainCash);
		if ( 0 < openInfo.remainMileage ) userBase.Mileage_Change(openInfo.remainMileage);
        ShopPopUp.Refresh_Mileage();

        	//	Remain Money Open
		MainTopUI.RefreshMyMoney();	

		//	Turn On Noti
        if ( inven_notice )
        {
            // When the mailbox scene is open, its inventory sub-scene is refreshed directly; in
            // any other scene only the inventory notice mark is set. The cast assumes Find returns
            // an InventoryGroupScene.
            if ( AppScene.sceneType == SceneType.MailBoxScene )
            {
                MailBoxScene scene = AppScene.scene as MailBoxScene;
                (scene.sceneMgr.Find(MailBoxSubScene.Type.Inventory) as InventoryGroupScene).RefreshInven();
            }
            else
            {
                Manage.Utility.CheckNoticeMark_Inventory(true);
            }
        }


        // The effect is started last, after balances and notices are up to date.
        EffectItemOpen.Open( openInfo.openItemID, openInfo.obtainItems );

        return true;
    }

	#endregion // Message Handler

	#region Account

	/// <summary>
	/// The load handlers for game, card and club info forward the reader to GProtocol unchanged.
	/// </summary>
	private void OnRecv_E_LOAD_GAMEINFO(PacketRead reader)
	{
		GProtocol.OnRecv_E_LOAD_GAMEINFO( reader );
	}

	private void OnRecv_E_LOAD_CARDINFO(PacketRead reader)
	{
		GProtocol.OnRecv_E_LOAD_CARDINFO( reader );
	}

	private void OnRecv_E_LOAD_ITEMINFO(PacketRead reader)
	{
		// GProtocol fills addItems through ref.
		List<ItemTBLData> addItems = null;
		GProtocol.OnRecv_E_LOAD_ITEMINFO( reader, ref addItems );
		// InitPrevExchange runs once per added item; the item itself is not read. Three added
		// items give three calls.
		foreach ( ItemTBLData itemData in addItems )
		{
			userBase.InitPrevExchange();
		}
	}

	private void OnRecv_E_LOAD_CLUBINFO(PacketRead reader)
	{
		GProtocol.OnRecv_E_LOAD_CLUBINFO( reader );
	}

	/// <summary>
	/// Forced logout. Server codes 0 to 4 pick their own message, and any other code reuses code
	/// 2's message. The OK button calls AppMaster.OnForceQuit, but BreakScene is loaded at once,
	/// without waiting for the button.
	/// </summary>
	private void OnRecv_E_USER_LOGOUT( PacketRead reader )
	{
		Result result = GProtocol.OnRecv_E_USER_LOGOUT( reader );

		string msg = "-";
		switch ( result.server )
		{
		case 0: msg = Manage.Utility.GetString(900924); break;	// 관리서버의 명령에 의해 강제로 로그아웃 됩니다.
		case 1: msg = Manage.Utility.GetString(900925); break;	// 서버 점검 및 긴급 서비스 중단으로 인하여 강제 로그아웃 처리됩니다.
		case 2: msg = Manage.Utility.GetString(900926); break;	// 회원탈퇴로 인하여 강제 로그아웃 처리됩니다.
		case 3:
			msg = Manage.Utility.GetString(900927);				// 관리자에 의하여 로그아웃 되었습니다.이유: 치팅으로 인한 로그아웃입니다.
            // There are no braces, so the condition covers only the log line; the message for code
            // 3 is set either way.
            if ( Config.isSecurity )
			Debug.LogError("[SECURITY] Hack Detect!");
			break;
		case 4:
			msg = Manage.Utility.GetString(900928); break;	// 로그인 사용자가 너무 많습니다.
		default:
			msg = Manage.Utility.GetString(900926); break;
		}

		MessageBoxUI.Open(MsgType.Ok, AppMaster.OnForceQuit, NotiType.Alert, null, msg, null, null);
		AppScene.Load(SceneType.BreakScene, true);
	}

	#endregion	// Account

	#region Enchant
	/// <summary>
	/// On success the record page of the detail box gets the parsed info; on failure an alert shows
	/// the result text.
	/// </summary>
	private void OnRecv_A_TEAMCARD_RECORD( PacketRead reader )
	{
		PlayerRecordInfo info = null;
		Result result = GProtocol.OnRecv_A_TEAMCARD_RECORD( reader, ref info );
		if ( result.isOK )
		{
			//	Card Information RecordPage Refresh
			PlayerDetailBoxUI.Refresh(PlayerDetailBoxUI.eRefreshType.record, info);
		}
		else
		{
			MessageBoxUI.Open( MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(900088), Manage.Utility.GetStringFormat(924051, result.ToString()), null, null);
		}
	}

	/// <summary>
	/// Builds the request here instead of in GProtocol. Packet.Lock returns false while an
	/// R_CARD_PRICE is still outstanding, giving Result.Locked. OnRecv_A_CARD_PRICE releases the
	/// lock and the waiter.
	/// </summary>
	public static Result OnSend_R_CARD_PRICE(int nPlayerUID, byte btEncahnt)
	{
		if (Packet.Lock(PROTOCOL_TYPE.R_CARD_PRICE) == false)
			return Result.Locked;

		WaitingUI.Active(true);

		// Payload order is an int32 uid then a byte enchant. The reply echoes both back in the
		// same order.
		PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CARD_PRICE, PACKET_ENCRYPT_TYPE.pET_NONE);
		writer.Serialize(nPlayerUID);
		writer.Serialize(btEncahnt);
		if (writer.SendPacketEx(isRetry: false) == false)
			return Result.Failed;

		return Result.OK;
	}

	/// <summary>
	/// Unlocks the request type R_CARD_PRICE, not the reply type, and hides the waiter before
	/// reading. It reads an int32 uid, a byte enchant and an int64 price, stores the price via
	/// RefreshPlayerPrice, and pushes it into the detail box if that is open. It always returns
	/// Result(0).
	/// </summary>
	public static Result OnRecv_A_CARD_PRICE(PacketRead reader)
	{
		Packet.Unlock(PROTOCOL_TYPE.R_CARD_PRICE);
		WaitingUI.Active(false);

		int uid = reader.ReadInt32();
		byte enchant = reader.ReadByte();
		long price = reader.ReadInt64();

		Manage.Utility.RefreshPlayerPrice(uid, enchant, price);

		if (MainUI.IsActiveUI(UI.PlayerDetailBoxUI))
		{
			// The open box's main player is overwritten before the Price refresh, so the refresh
			// shows the new value.
			MainUI.GetUI<PlayerDetailBoxUI>(UI.PlayerDetailBoxUI).setInfo.mainPlayer.price = price;
			PlayerDetailBoxUI.Refresh(PlayerDetailBoxUI.eRefreshType.Price, null);
		}

		return new Result(0);
	}
	
	/// <summary>
	/// On success it refreshes the Ability view and fires Player_Growth, returning true. On failure
	/// server codes 1 and 2 get fixed strings, and 4 or any other code gets a generic string with
	/// the result text.
	/// </summary>
	public bool OnRecv_A_TEAMCARD_UPDATE_STAT( PacketRead reader )
	{
		PlayerStatResultInfo statInfo = null;
		Result result = GProtocol.OnRecv_A_TEAMCARD_UPDATE_STAT( reader, ref statInfo );
		if ( result.isOK )
		{
			//	Card Information Page Refresh
			PlayerDetailBoxUI.Refresh(PlayerDetailBoxUI.eRefreshType.Ability, statInfo.player);
			RefreshUI.Action( RefreshType.Player_Growth );
			return true;
		}
		else
		{
			switch ( result.server )
			{
			case 1: MessageBoxUI.Open( MsgType.Ok, null, NotiType.Alert, 924012, 924013 ); break;
			case 2: MessageBoxUI.Open( MsgType.Ok, null, NotiType.Alert, 924012, 924014 ); break;
			// The case 4 label and default share one branch.
			case 4: default: MessageBoxUI.Open( MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(924012), Manage.Utility.GetStringFormat(924015, result.ToString())); break;
			}
			return false;
		}
	}

	/// <summary>
	/// Failure codes map the same way as the stat update. On success it refreshes the money display
	/// before the Ability view and fires no refresh action.
	/// </summary>
	public bool OnRecv_A_TEAMCARD_RESET_STAT( PacketRead reader )
	{
		PlayerStatResultInfo statInfo = null;
		Result result = GProtocol.OnRecv_A_TEAMCARD_RESET_STAT( reader, ref statInfo );
		if ( result.isOK )
		{
			//	Money Refresh
			MainTopUI.RefreshMyMoney();
			//	Card Information Page Refresh
			PlayerDetailBoxUI.Refresh(PlayerDetailBoxUI.eRefreshType.Ability, statInfo.player);
			return true;
		}
		else
		{
			switch ( result.server )
			{
			case 1: MessageBoxUI.Open( MsgType.Ok, null, NotiType.Alert, 924012, 924013 ); break;
			case 2: MessageBoxUI.Open( MsgType.Ok, null, NotiType.Alert, 924012, 924014 ); break;
			case 4: default: MessageBoxUI.Open( MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(924012), Manage.Utility.GetStringFormat(924015, result.ToString())); break;
			}
			return false;
		}
	}

	/// <summary>
	/// On success InitPrevExchange runs once per used item, then the Exp view refreshes and
	/// Player_Exp fires. Failure codes 1 and 2 are shown as notifications; any other code is shown
	/// as an alert with the result text.
	/// </summary>
	public bool OnRecv_A_TEAMCARD_USE_EXPITEM( PacketRead reader )
	{
		PlayerExpResultInfo expInfo = null;
		Result result = GProtocol.OnRecv_A_TEAMCARD_USE_EXPITEM( reader, ref expInfo );
		if ( result.isOK )
		{
			//	Exchange limit packge
			for ( int i=0; i<expInfo.useItems.Count; ++i )
			{
				userBase.InitPrevExchange();
			}
			//	Card Information Page Refresh
			PlayerDetailBoxUI.Refresh(PlayerDetailBoxUI.eRefreshType.Exp, expInfo.player);

			RefreshUI.Action( RefreshType.Player_Exp );

			return true;
		}
		else
		{
			switch ( result.server )
			{
			case 1: MessageBoxUI.Open( MsgType.Ok, null, NotiType.Notification, 924012, 924018 ); break;
			case 2: MessageBoxUI.Open( MsgType.Ok, null, NotiType.Notification, 924012, 924019 ); break;
			default: MessageBoxUI.Open( MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(924012), Manage.Utility.GetStringFormat(924020, result.ToString())); break;
			}
			return false;
		}
	}

	/// <summary>
	/// First step of the card release. It checks each uid, adds up releaseReturn over the
	/// non-rental cards and asks for confirmation; the send happens in OnMsgPlayerRelease. A
	/// missing card or a missing table row stops it with a message and no popup. Example: uIDs [10,
	/// 11, 12] with 11 a rental: the total is the return for 10 plus the return for 12, and the
	/// message names card 10 plus 2 others.
	/// </summary>
	public void OnSend_R_TEAMCARD_RELEASE(List<int> uIDs)
	{
		tempRelUIDs = uIDs;

		if (uIDs != null && 0 < uIDs.Count)
		{
			long returnYGG = 0;

			foreach (int uid in uIDs)
			{
				PlayerBase data = Singleton<CardManager>.Inst.FindCard(uid);
				if (data == null)
				{
					MessageUI.Active(Manage.Utility.GetStringFormat(929226, uid));
					return;
				}

				if(data.isRentalCard)
					continue;

				// The release table row is keyed by card kind, enchant and overall together.
				ManageReleaseData rel = ManageReleaseTBL.GetData(data.cardKind, data.playerEnchant, data.overall);
				if (rel == null)
				{
					MessageUI.Active(Manage.Utility.GetStringFormat(929227, data.cardKind, data.playerEnchant, data.overall));
					return;
				}

				returnYGG += rel.releaseReturn;
			}

			// The first uid names the message even when it is a rental card that added nothing to
			// the total.
			PlayerBase mainPlayer = Singleton<CardManager>.Inst.FindCard(uIDs[0]);
			string msg = string.Empty;
			if (1 < uIDs.Count)
			{
				msg = string.Format(Manage.Utility.GetString(929225), Card.Utility.GetYearText(mainPlayer.playerData), mainPlayer.name, uIDs.Count - 1);
			}
			else
			{
				msg = string.Format(Manage.Utility.GetString(929224), Card.Utility.GetYearText(mainPlayer.playerData), mainPlayer.name);
			}
			// The summed return is passed to the box as the last argument, next to the -1 in the
			// position before it.
			MessageBoxUI.Open(MsgType.OkCancel, OnMsgPlayerRelease, NotiType.Notification, string.Empty, msg, string.Empty, string.Empty, -1, returnYGG);
		}
		else
		{
			// A null or empty list shows the not-found message with "--" in place of a uid.
			MessageUI.Active(Manage.Utility.GetStringFormat(929226, "--"));
		}
	}

	/// <summary>
	/// OnRecvMessage does not route here. Callers pass the reader and get the released cards back
	/// through players. Success is checked with isClientOK. The money display refreshes on every
	/// result.
	/// </summary>
	public Result OnRecv_A_TEAMCARD_RELEASE(PacketRead reader, ref List<PlayerBase> players)
	{
		Result result = GProtocol.OnRecv_A_TEAMCARD_RELEASE(reader, ref players);
		if (result.isClientOK)
		{
			if (players != null && 0 < players.Count)
			{
				PlayerBase mainPlayer = players[0];
				string msg = string.Empty;
				// With several cards the message names the first and counts the rest: 4 released
				// cards read as the first card plus 3.
				if (1 < players.Count)
				{
					msg = Manage.Utility.GetStringFormat(929228, Card.Utility.GetYearText(mainPlayer.playerData), mainPlayer.name, players.Count - 1);
				}
				else
				{
					msg = Manage.Utility.GetStringFormat(929229, Card.Utility.GetYearText(mainPlayer.playerData), mainPlayer.name);
				}
				MessageUI.Active(msg);
			}

			//	Turn On Noti
			Manage.Utility.CheckNoticeMark_Enchant();
		}

		MainTopUI.RefreshMyMoney();

		return result;
	}

	/// <summary>
	/// Callback for the confirmation box. Only Ok sends the stored list, which is then cleared; any
	/// other button leaves tempRelUIDs unchanged.
	/// </summary>
	private void OnMsgPlayerRelease(MsgID id)
	{
		if (id == MsgID.Ok)
		{
			GProtocol.OnSend_R_TEAMCARD_RELEASE(tempRelUIDs);
			tempRelUIDs = null;
		}
	}

	public static void OnSend_R_TEAMCARD_RECHARTER(List<int> uIDs)
	{
		GProtocol.OnSend_R_TEAMCARD_RECHARTER(uIDs);
	}

	private void OnRecv_A_TEAMCARD_RECHARTER(PacketRead reader)
	{
		RecharterResultInfo resultInfo = null;
		// Goes through the public overload of the same name, which parses and fires
		// Player_Recharter; this handler adds the money refresh and the message.
		Result result = Singleton<DataGlobalProtocol>.Inst.OnRecv_A_TEAMCARD_RECHARTER(reader, ref resultInfo);
		if (result.isOK)
		{
			MainTopUI.RefreshMyMoney();
			MessageUI.Active(912054, 1.5f, true, false);
		}
		else
		{
			MessageUI.Active(string.Format(Manage.Utility.GetString(925253), result.ToString()), 1.5f, true, false);
		}
	}

	public Result OnRecv_A_TEAMCARD_RECHARTER( PacketRead reader, ref RecharterResultInfo resultInfo)
	{
		Result result = GProtocol.OnRecv_A_TEAMCARD_RECHARTER( reader, ref resultInfo);
		if ( result.isOK)
		{
			RefreshUI.Action( RefreshType.Player_Recharter);
		}
		return result;
	}
	private void OnRecv_A_TEAMCARD_SKILL_REGRANT(PacketRead reader)
	{
		PlayerSkillResultInfo resultInfo = null;
		// Same split as recharter: the public overload shows the success message and adjusts an
		// open detail box, and this handler shows the failure text.
		Result result = Singleton<DataGlobalProtocol>.Inst.OnRecv_A_TEAMCARD_SKILL_REGRANT(reader, ref resultInfo);
		if ( result.isOK == false )
		{
			MessageUI.Active(string.Format(Manage.Utility.GetString(925252), result.ToString()), 1.5f, true, false);
		}
	}
	public Result OnRecv_A_TEAMCARD_SKILL_REGRANT( PacketRead reader, ref PlayerSkillResultInfo resultInfo)
	{
		Result result = GProtocol.OnRecv_A_TEAMCARD_SKILL_REGRANT( reader, ref resultInfo);
		if ( result.isOK )
		{
			MessageUI.Active(925251, 1.5f, true, false);

			if (MainUI.IsActiveUI(UI.PlayerDetailBoxUI))
				PlayerDetailBoxUI.Adjust();
		}
		// Runs on every result, success or failure.
		MainTopUI.RefreshMyMoney();
		return result;
	}

	#endregion

	#region Auction
	/// <summary>
	/// Public name says graph; it sends the weekly-price request, whose reply comes back into
	/// OnRecv_A_AUCTION_WEEKLY_GRAPH.
	/// </summary>
	public void OnSend_R_AUCTION_WEEKLY_GRAPH(int nPlayerUID, byte btEnchant)
	{
		GProtocol.OnSend_R_AUCTION_WEEKLY_PRICE(nPlayerUID, btEnchant);
	}

	/// <summary>
	/// Only server code 0 acts, pushing the weekly prices into whichever of the detail box and the
	/// lineup view is open. Codes 1, 2 and any others do nothing. Always returns true.
	/// </summary>
	private bool OnRecv_A_AUCTION_WEEKLY_GRAPH(PacketRead reader)
	{
		Auction.WeeklyPrice resultInfo = null;
		Result result = GProtocol.OnRecv_A_AUCTION_WEEKLY_PRICE( reader, out resultInfo);
		switch (result.server)
		{
		case 0:
			if (MainUI.IsActiveUI(UI.PlayerDetailBoxUI))
				PlayerDetailBoxUI.Refresh(PlayerDetailBoxUI.eRefreshType.Auction, resultInfo);

			if(MainUI.IsActiveUI(UI.AuctionLineupViewBox))
				AuctionLineupViewBoxUI.RefreshWeeklyAuctionPrice(resultInfo);
			break;
		case 1:
			break;
		case 2:
			break;
		}

		return true;
	}

	/// <summary>
	/// Checking may edit lstReq through ref. When it returns true no packet is sent, and the reply
	/// handler is called with a null reader, so Auction_Price still fires for the waiting UI.
	/// Otherwise the request is sent with the list as Checking left it.
	/// </summary>
	public void OnSend_R_AUCTION_BASEPRICE_EX(List<PriceKey> lstReq)
	{
		if (false == Singleton<PlayerPriceManager>.Inst.Checking(ref lstReq))
			GProtocol.OnSend_R_AUCTION_BASEPRICE_EX(lstReq);
		else
			OnRecv_A_AUCTION_BASEPRICE_EX(null);
	}

	public bool OnRecv_A_AUCTION_BASEPRICE_EX(PacketRead reader)
	{
		// A null reader is the local path from OnSend_R_AUCTION_BASEPRICE_EX; there is nothing to
		// parse, only the refresh.
		if (reader != null)
			GProtocol.OnRecv_A_AUCTION_BASEPRICE_EX(reader);

		RefreshUI.Action(RefreshType.Auction_Price);
		return true;
	}
	#endregion // Auction

	#region Notice
	/// <summary>
	/// Payload is two bytes, a notice type code then its value.
	/// </summary>
	public void OnRecv_E_CONTENTS_NOTI(PacketRead reader)
	{
		byte enumCode = reader.ReadByte();
		byte value = reader.ReadByte();

		Manage.Utility.SetNoticeMarkData((NoticeType)enumCode, value);
	}

	/// <summary>
	/// A byte count, then that many pairs of byte code and int16 value. A byte loop counter is
	/// enough because the count is at most 255. A count of 2 reads 1 + 2 × 3 = 7 bytes.
	/// </summary>
	public void OnRecv_E_CONTENTS_NOTI_EX(PacketRead reader)
	{
		byte length = reader.ReadByte();
		for (byte i = 0; i < length; ++i)
		{
			byte enumCode = reader.ReadByte();
			int value = reader.ReadInt16();

			Manage.Utility.SetNoticeMarkData((NoticeType)enumCode, value);
		}
	}

	/// <summary>
	/// A successful parse raises the auction notice mark with 1; a failure only logs a warning.
	/// </summary>
	public void OnRecv_E_AUCTION_ITEM_SOLD(PacketRead reader)
	{
		Result result = GProtocol.OnRecv_E_AUCTION_ITEM_SOLD(reader, out _);
		if (result.isOK)
		{
			Manage.Utility.CheckNoticeMark_Auction(1);
		}
		else {
			Debug.LogWarning("DataGlobal : OnRecv_E_AUCTION_ITEM_SOLD is not found !!");
		}
	}

	/// <summary>
	/// On success it adds one to the cached clear count, then looks up the mission row by term,
	/// userCase and mission_Current, in that argument order, and announces its name if the row
	/// exists.
	/// </summary>
	private void OnRecv_E_COMEBACK_MISSION_CHECK(PacketRead reader)
	{
		Result result = GProtocol.OnRecv_E_COMEBACK_MISSION_CHECK(reader);
		if (result.isOK)
		{
			userBase.newDailyData.mission_ClearCount += 1;

			int term = userBase.newDailyData.term;
			int current = userBase.newDailyData.mission_Current;
			int userCase = userBase.newDailyData.userCase;

			NewDailyMissionTBLData data = Singleton<NewDailyMissionTBL>.Inst.GetData(term, userCase, current);
			if (data != null)
			{
				Singleton<MissionNoticeManager>.Inst.Add(Manage.Utility.GetString(data.szMission_Name));
			}
		}
	}

	private void OnRecv_E_BROADCAST_MESSAGE(PacketRead reader)
	{
		GProtocol.OnRecv_E_BROADCAST_MESSAGE(reader);
	}

	private void OnRecv_E_NOTICE(PacketRead reader)
	{
		GProtocol.OnRecv_E_NOTICE(reader);
	}

	/// <summary>
	/// GProtocol writes missionUID through ref. InitPrevExchange and the notice both run only when
	/// the daily mission table has that uid.
	/// </summary>
	private void OnRecv_E_DAILY_MISSION_CHECK(PacketRead reader)
	{
		int missionUID = 0;
		Result result = GProtocol.OnRecv_E_DAILY_MISSION_CHECK(reader, ref missionUID);
		if (result.isOK)
		{
			MissionDailyTBLData data = MissionDailyTBL.GetData(missionUID);
			if (data != null)
			{
				userBase.InitPrevExchange();
				Singleton<MissionNoticeManager>.Inst.Add(Manage.Utility.GetString(data.szMission_Name));
			}
		}
	}

	/// <summary>
	/// The data is always parsed, but UI follow-up happens only in the main menu scene: the
	/// new-user UI is adjusted, then the daily popup opens if CheckNewDailyPopup asks for it.
	/// </summary>
	private void OnRecv_E_DAILY_UPDATE(PacketRead reader)
	{
		GProtocol.OnRecv_E_DAILY_UPDATE(reader);
		if (AppScene.sceneType == SceneType.MainMenuScene)
		{
			MainMenuScene scene = AppScene.scene as MainMenuScene;
			if (scene != null)
				scene.Adjust_NewUserUI();

			if (Singleton<UserBase>.Inst.newDailyData.CheckNewDailyPopup())
				DailyCheckBox.Open(DailyCheckBoxTapType.NewDailyCheck);
		}
	}

	/// <summary>
	/// Parsed in every scene; the banner is applied to the top UI only in the main menu.
	/// </summary>
	private void OnRecv_E_SPACIAL_EVENT(PacketRead reader)
	{
		GProtocol.OnRecv_E_SPACIAL_EVENT(reader);
		if (AppScene.sceneType == SceneType.MainMenuScene)
		{
			BannerSpacialData bannerData = null;
			Singleton<BannerManager>.Inst.GetSpacialBannerData(out bannerData);
			MainTopUI.ApplySpacialShop(bannerData);
		}
	}

	#endregion	// Notice

	#region User
	/// <summary>
	/// Returns true only when GProtocol reports the send OK; the lineup arrives later in
	/// OnRecv_A_USER_LINEUP.
	/// </summary>
	public bool OnSend_R_USER_LINEUP(int userIndex, byte userDivision)
	{
		Result result = GProtocol.OnSend_R_USER_LINEUP(userIndex, userDivision);
		if (result.isOK)
			return true;

		return false;
	}

	public bool OnRecv_A_USER_LINEUP(PacketRead reader)
	{
		UserTeamInfo teamInfo = null;
		Result result = GProtocol.OnRecv_A_USER_LINEUP(reader, ref teamInfo);
		if (result.isOK)
		{
			// Open may return null, in which case the lineup is parsed but not shown; the method
			// still returns true.
			UserLineupViewBoxUI ui = UserLineupViewBoxUI.Open();
			if (ui != null)
			{
				ui.ApplyLineup(1, teamInfo.rosterInfo, teamInfo.vsRankInfo);
				ui.SetActiveByFriendButton();
			}
			return true;
		}
		return false;
	}

	private void OnRecv_A_TUTORIAL_USER_INFO(PacketRead reader)
	{
		GProtocol.OnRecv_A_TUTORIAL_USER_INFO(reader);
	}

	/// <summary>
	/// Unlocks R_EVENT_POPUP_INFO and hides the waiter. It then reads an upcoming byte and a byte
	/// count, and each BuildEventPopup call consumes one entry from the reader, so the count must
	/// match the payload.
	/// </summary>
	private void OnRecv_A_EVENT_POPUP_INFO(PacketRead reader)
	{
		Packet.Unlock(PROTOCOL_TYPE.R_EVENT_POPUP_INFO);
		WaitingUI.Active(false);

		EventPopupList popupList = new EventPopupList();
		popupList.isupcomming = reader.ReadByte();
		int count = reader.ReadByte();
		for (int i = 0; i < count; ++i)
		{
			popupList.BuildEventPopup(reader);
		}
		EventPopupUI.Open(popupList);
	}
	#endregion	// User

	#region Club
	/// <summary>
	/// Callback given to ConnectToServerEx in OnRecv_A_CLUB_CONNECT. A failed connect shows a
	/// message and loads the main menu. A successful one sends the club user-join request with the
	/// PID, version name, market byte and club key.
	/// </summary>
	public void OnCServerConnectResult(NetworkResult result)
	{
		if (false == result.bResult)
		{
			Debug.LogError("##Network connect failed!!");
			MessageUI.Active(912104);
			AppScene.Load(SceneType.MainMenuScene, true);
			return;
		}

		GProtocol.OnSend_R_CLUB_USERJOIN(Singleton<ServiceModule>.Inst.GetPID(), BuildConfig.VersionName, (byte)BuildConfig.buildMarket, Singleton<ClubManager>.Inst.clubBase.clubKey);
	}

	public void OnRecv_E_CLUB_JOIN_FINISH(PacketRead reader)
	{
		Result result = GProtocol.OnRecv_E_CLUB_JOIN_FINISH(reader, out _);
		// Server codes 0 and 10 are both treated as a finished join. Each leads to a club connect
		// request, whose reply opens the club server connection.
		if (result.server == 0 || result.server == 10)
		{
			MainTopUI.RefreshClubInfo();
			GProtocol.OnSend_R_CLUB_CONNECT();
		}
	}

	public void OnRecv_E_CLUB_EXPELLED(PacketRead reader)
	{
		Result result = GProtocol.OnRecv_E_CLUB_EXPELLED(reader);
		if (result.isOK)
			MainTopUI.RefreshClubInfo();
	}

	/// <summary>
	/// Looks up missionUID in the daily club table first and in the weekly table only if that
	/// misses; a uid in neither is silently ignored. Any non-zero server code shows a fixed message
	/// with the uid.
	/// </summary>
	public void OnRecv_E_CLUB_MISSION_CHECK(PacketRead reader)
	{
		int missionUID = 0;
		Result result = GProtocol.OnRecv_E_CLUB_MISSION_CHECK(reader, ref missionUID);
		if (result.server == 0)
		{
			MissionClubData dailyData = MissionClubDailyTBL.GetData(missionUID);
			if (dailyData != null)
			{
				Singleton<MissionNoticeManager>.Inst.Add(Manage.Utility.GetString(dailyData.name));
			}
			else
			{
				MissionClubWeeklyData weeklyData = MissionClubWeeklyTBL.GetData(missionUID);
				if (weeklyData != null)
					Singleton<MissionNoticeManager>.Inst.Add(Manage.Utility.GetString(weeklyData.defaultData.name));
			}
		}
		else
		{
			MessageUI.Active(string.Format("알 수 없는 문제가 발생했습니다\nErrorUID: {0}", missionUID));
		}
	}

	public void OnSend_R_CLUB_BUFF_INFO()
	{
		GProtocol.OnSend_R_CLUB_BUFF_INFO();
	}

	/// <summary>
	/// Code 0 refreshes the buff box. Code 1 closes it with a fixed message. Any other code closes
	/// it and passes the server code into the message call.
	/// </summary>
	private void OnRecv_A_CLUB_BUFF_INFO(PacketRead reader)
	{
		Result result = GProtocol.OnRecv_A_CLUB_BUFF_INFO(reader);
		switch (result.server)
		{
		case 0:
			ClubBuffBoxUI.Refresh();
			break;
		case 1:
			ClubBuffBoxUI.Close();
			MessageUI.Active(970070);
			break;
		default:
			ClubBuffBoxUI.Close();
			MessageUI.Active(970093, result.server, true, false);
			break;
		}
	}

	private void OnRecv_A_CLUB_CONNECT(PacketRead reader)
	{
		Result result = GProtocol.OnRecv_A_CLUB_CONNECT(reader);
		if (result.isOK)
		{
			// The connection result comes back through OnCServerConnectResult. The receive
			// callback for that link is registered right after the connect call, and the notice is
			// queued at once.
			Singleton<NetworkManager>.Inst.ConnectToServerEx(OnCServerConnectResult, SERVER_TYPE.CSERVER);
			Singleton<NetworkManager>.Inst.CallBackRecvCx(GlobalProtocol.OnRecvMessageCX);
			Singleton<ClubNoticeManager>.Inst.Add(Manage.Utility.GetString(971028));
		}
	}

	/// <summary>
	/// Every AX message is treated as unknown: a warning, then an error log from
	/// OnRecv_UnknownProtocolAx.
	/// </summary>
	public void OnRecvMessageAx(PROTOCOL_TYPE_AX type, PacketRead reader)
	{
		Debug.LogWarning("##Network : " + type.ToString());
		OnRecv_UnknownProtocolAx(type);
	}

	private void OnRecv_UnknownProtocolAx(PROTOCOL_TYPE_AX type)
	{
		Debug.LogErrorFormat("Unknown protocol ax receive!!! : {0}", type.ToString());
	}

	/// <summary>
	/// Dispatcher for the club server link. The two buff-confirm types are accepted and ignored,
	/// and anything unlisted is logged as an error.
	/// </summary>
	public void OnRecvMessageCx(PROTOCOL_TYPE_CX type, PacketRead reader)
	{
		Debug.LogWarning("##Network : " + type.ToString());

		switch (type)
		{
		case PROTOCOL_TYPE_CX.E_CLUB_REDBEAN_UPDATE:		OnRecv_E_CLUB_REDBEAN_UPDATE(reader);	break;
		case PROTOCOL_TYPE_CX.R_CLUB_BUFF_CHANGE_CONFIRM:	break;
		case PROTOCOL_TYPE_CX.A_CLUB_BUFF_CHANGE_CONFIRM:	break;
		case PROTOCOL_TYPE_CX.E_CLUB_BUFF_CHANGE:			OnRecv_E_CLUB_BUFF_CHANGE(reader);		break;
		case PROTOCOL_TYPE_CX.A_CLUB_USERJOIN:				OnRecv_A_CLUB_USERJOIN(reader);			break;
		case PROTOCOL_TYPE_CX.E_CLUB_NEWSFEED:				OnRecv_E_CLUB_NEWSFEED(reader);			break;
		case PROTOCOL_TYPE_CX.E_CLUB_LEVEL_UP:				OnRecv_E_CLUB_LEVEL_UP(reader);			break;
		default: OnRecv_UnknownProtocolCx(type); break;
		}
	}

	private void OnRecv_UnknownProtocolCx(PROTOCOL_TYPE_CX type)
	{
		Debug.LogErrorFormat("Unknown protocol cx receive!!! : {0}", type.ToString());
	}

	private void OnRecv_A_CLUB_USERJOIN(PacketRead reader)
	{
		GProtocol.OnRecv_A_CLUB_USERJOIN(reader);
	}

	private void OnRecv_E_CLUB_NEWSFEED(PacketRead reader)
	{
		Club.NewsFeeds.Feed feed = null;
		GProtocol.OnRecv_E_CLUB_NEWSFEED(reader, out feed);
		// The feed comes back through out and is posted as its colored string.
		Singleton<ClubNoticeManager>.Inst.Add(feed.GetColorString());
	}

	private void OnRecv_E_CLUB_LEVEL_UP(PacketRead reader)
	{
		GProtocol.OnRecv_E_CLUB_LEVEL_UP(reader);
	}

	private void OnRecv_E_CLUB_REDBEAN_UPDATE(PacketRead reader)
	{
		// Same layout as one entry of E_CONTENTS_NOTI_EX, a byte code and an int16 value, but the
		// code is cast to ClubNoticeType.
		byte enumCode = reader.ReadByte();
		int value = reader.ReadInt16();

		Manage.Utility.SetNoticeMarkData((ClubNoticeType)enumCode, value);
	}

	private void OnRecv_E_CLUB_BUFF_CHANGE(PacketRead reader)
	{
		GProtocol.OnRecv_E_CLUB_BUFF_CHANGE(reader);
		ClubInterface.RefreshMainScene();
	}
	#endregion	// Club

	#region Shop
	public void OnSend_R_SHOP_LIST(GoodsCategory category)
	{
		GProtocol.OnSend_R_SHOP_LIST(category);
	}

	/// <summary>
	/// Shop_ReqeustList fires only while a shop is open for the current scene type;
	/// Club_ShopRefresh fires after every list reply.
	/// </summary>
	private void OnRecv_A_SHOP_LIST(PacketRead reader)
	{
		GProtocol.OnRecv_A_SHOP_LIST(reader);
		if (ShopPopUp.IsOpenShopBySceneType())
			RefreshUI.Action(RefreshType.Shop_ReqeustList);

		RefreshUI.Action(RefreshType.Club_ShopRefresh);
	}

	public void OnSend_R_SHOP_MONTHLY_LIST()
	{
		GProtocol.OnSend_R_SHOP_MONTHLY_LIST();
	}

	/// <summary>
	/// After a successful reply, a count of 1 or more opens the pass box and 0 shows the empty-shop
	/// message; a failed reply shows nothing.
	/// </summary>
	public void OnRecv_A_SHOP_MONTHLY_LIST(PacketRead reader)
	{
		byte count = 0;
		Result result = GProtocol.OnRecv_A_SHOP_MONTHLY_LIST(reader, ref count);
		if (result.isOK)
		{
			if (1 <= count)
				MonthlyPassBoxUI.Open();
			else
				MessageUI.Active(936390);
		}
	}

	public void OnSend_R_SHOP_SPACIAL_LIST()
	{
		GProtocol.OnSend_R_SHOP_SPACIAL_LIST();
	}

	/// <summary>
	/// Same count rule as the monthly list, opening the special product UI instead.
	/// </summary>
	public void OnRecv_A_SHOP_SPACIAL_LIST(PacketRead reader)
	{
		byte count = 0;
		Result result = GProtocol.OnRecv_A_SHOP_SPACIAL_LIST(reader, ref count);
		if (result.isOK)
		{
			if (1 <= count)
				SpacialProductUI.Open();
			else
				MessageUI.Active(936390);
		}
	}

	public void OnSend_R_SHOP_COMEBACK_LIST()
	{
		GProtocol.OnSend_R_SHOP_COMEBACK_LIST();
	}

	/// <summary>
	/// On code 0 the box depends on the cached userCase: 1 opens the new-user package and 2 the
	/// returning-user package, and other values open nothing. Code 1 shows a message; other codes
	/// are silent.
	/// </summary>
	public void OnRecv_A_SHOP_COMEBACK_LIST(PacketRead reader)
	{
		Result result = GProtocol.OnRecv_A_SHOP_COMEBACK_LIST(reader);
		switch (result.server)
		{
		case 0:
			if (userBase.newDailyData.userCase == 1)
				NewUserPakageBoxUI.Open();
			else if (userBase.newDailyData.userCase == 2)
				ReturnUserPakageBoxUI.Open();
			break;
		case 1:
			MessageUI.Active(936379);
			break;
		}
	}

	public void OnSend_R_SHOP_BUY(int goodsID, int slotIndex, byte[] option = null)
	{
		// The final argument is always 0 on this path.
		GProtocol.OnSend_R_SHOP_BUY(goodsID, slotIndex, option, 0);
	}

	/// <summary>
	/// buyData is an out value, so it is assigned even on failure codes; codes 3 and 4 use its
	/// remaining balances. Code 3 refreshes money and shows its message after a 2-second delay
	/// through NetworkManager.SendMessage. Code 10 asks whether to extend the player inventory,
	/// with OnExtendPlayerInven as the callback.
	/// </summary>
	private void OnRecv_A_SHOP_BUY(PacketRead reader)
	{
		GoodsBuyData buyData;
		Result result = GProtocol.OnRecv_A_SHOP_BUY(reader, out buyData);
		switch (result.server)
		{
		case 0:
			// A bought mission package is found by its item uid. It closes the purchase box and,
			// when the SHOPDIRECT_ON_OFF setting equals 1, asks for the mission list again.
			if (Singleton<MissionPackageManager>.Inst.GetMissionPackageDataByUID(buyData.itemUID) != null)
			{
				MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 0, 936412);
				MissionPackagePurchaseBoxUI.Close();
				if (1 == GameCommonTBL.GetData(GameCommonData.SHOPDIRECT_ON_OFF))
					OnSend_R_SHOP_MISSION_LIST();
			}
			else
			{
				ItemTBLData itemData = ItemTBL.GetData(buyData.itemUID);
				// An item uid missing from ItemTBL returns here, which also skips the money
				// refresh and the shop checks after the branch.
				if (itemData == null)
					return;

				// IsMessageDisplay covers tickets and items that landed in the inventory; the next
				// check covers currency items, whether or not they have an inventory uid.
				if (IsMessageDisplay(buyData.itemUID, buyData.itemInvenUID))
					MessageUI.Active(string.Format(Manage.Utility.GetString(936332), Manage.Utility.GetString(itemData.itemName)), 1.5f, true, false);

				if (itemData.effectCategory == ITEM_EFFECT_CATEGORY.GameMoney || itemData.effectCategory == ITEM_EFFECT_CATEGORY.Cash || itemData.effectCategory == ITEM_EFFECT_CATEGORY.Mileage)
					MessageUI.Active(string.Format(Manage.Utility.GetString(936332), Manage.Utility.GetString(itemData.itemName)), 1.5f, true, false);

				ShopOptionProductBoxUI.Close();
			}
			RefreshMoney(buyData.remainCash, buyData.remainPoint, buyData.remainMileage);
			ShopPopUp.Refresh_Mileage();
			ShopPopUp.Check_EventGoods(buyData.goodsID);
			ShopPopUp.Check_ChainGoods(buyData.goodsID);
			break;
		case 1:
			MessageUI.Active(936344, 1.5f, false, false);
			break;
		case 2:
			MessageUI.Active(936345, 1.5f, false, false);
			break;
		case 3:
			RefreshMoney(buyData.remainCash, buyData.remainPoint, buyData.remainMileage);
			ShopPopUp.Refresh_Mileage();
			Singleton<NetworkManager>.Inst.SendMessage(new dgMessage(MessageDelay), 2f);
			break;
		case 4:
			RefreshMoney(buyData.remainCash, buyData.remainPoint, buyData.remainMileage);
			ShopPopUp.Refresh_Mileage();
			ShopPopUp.Check_EventGoods(buyData.goodsID);
			MessageUI.Active(936346, 1.5f, false, false);
			break;
		case 5:
			MessageUI.Active(936347, 2f, true, false);
			break;
		case 6:
			MessageUI.Active(936348, 2f, true, false);
			break;
		case 7:
			MessageUI.Active(970055);
			break;
		case 8:
			MessageUI.Active(970208);
			break;
		case 10:
			MessageBoxUI.Open(MsgType.OkCancel, Manage.App.CallBackMsg.OnExtendPlayerInven, NotiType.Question, null, Manage.Utility.GetString(981025), null, null);
			break;
		case 13:
			MessageUI.Active(936457);
			break;
		default:
			Debug.LogError("OnRecv_A_SHOP_BUY Error : " + result);
			break;
		}
	}

	private void MessageDelay()
	{
		MessageUI.Active(936349, 1.5f, false, false);
	}

	/// <summary>
	/// Ticket categories always return true. Any other known item returns true only for a non-zero
	/// inventory uid, and an unknown item uid returns false. Example: a known non-ticket item with
	/// inventory uid 0 gives false.
	/// </summary>
	private bool IsMessageDisplay(int nItemUID, int nItemInvenUID)
	{
		ItemTBLData itemData = ItemTBL.GetData(nItemUID);
		if (itemData != null)
		{
			if (itemData.effectCategory == ITEM_EFFECT_CATEGORY.HomerunTicket || itemData.effectCategory == ITEM_EFFECT_CATEGORY.VersusTicket)
				return true;

			if (nItemInvenUID == 0)
				return false;

			return true;
		}
		return false;
	}

	/// <summary>
	/// -1 is the skip marker and 0 is applied. RefreshMoney(500) sets cash to 500 and leaves point
	/// and mileage alone. InitPrevExchange runs before the balances change.
	/// </summary>
	private void RefreshMoney(long nRemainCash = -1, long nRemainPoint = -1, long nRemainMileage = -1)
	{
		userBase.InitPrevExchange();
		if (nRemainCash != -1)
			userBase.Cash_Change(nRemainCash);
		if (nRemainPoint != -1)
			userBase.Point_Change(nRemainPoint);
		if (nRemainMileage != -1)
			userBase.Mileage_Change(nRemainMileage);

		MainTopUI.RefreshMyMoney();
	}

	public void OnSend_N_SHOP_CHAIN_LIST()
	{
		GProtocol.OnSend_N_SHOP_CHAIN_LIST();
	}

	/// <summary>
	/// Server 0 is split by result.client: 0 opens the box, 1001 is the empty case and 1002 the
	/// all-purchased case, and any other client code does nothing. Server 1 is the empty case too;
	/// other server codes are ignored.
	/// </summary>
	private void OnRecv_E_SHOP_CHAIN_LIST(PacketRead reader)
	{
		Result result = GProtocol.OnRecv_E_SHOP_CHAIN_LIST(reader);
		switch (result.server)
		{
		case 0:
			switch (result.client)
			{
			case 0:		ChainGoodsBoxUI.Open();		break;
			case 1001:	ChainGoodsListEmpty();		break;
			case 1002:	ChainGoodsAllPuchased();	break;
			}
			break;
		case 1:
			ChainGoodsListEmpty();
			break;
		}
	}

	/// <summary>
	/// The empty-list message is suppressed while the box's today-disable flag is set.
	/// </summary>
	private void ChainGoodsListEmpty()
	{
		if (false == ChainGoodsBoxUI.isCheckTodayDisable)
			MessageUI.Active(Manage.Utility.GetString(936359));
	}

	/// <summary>
	/// When every chain good is bought, a today-disabled box removes the chain category from
	/// GoodsManager; otherwise the box is opened anyway.
	/// </summary>
	private void ChainGoodsAllPuchased()
	{
		if (ChainGoodsBoxUI.isCheckTodayDisable)
			Singleton<GoodsManager>.Inst.RemoveGoods(GoodsCategory.Chain);
		else
			ChainGoodsBoxUI.Open();
	}

	/// <summary>
	/// A server code other than 0 shows nothing; rosterCount is filled by GProtocol but not read
	/// here.
	/// </summary>
	private void OnRecv_A_ROSTER_PURCHASE(PacketRead reader)
	{
		byte rosterCount = 0;
		Result result = GProtocol.OnRecv_A_ROSTER_PURCHASE(reader, ref rosterCount);
		if (result.server == 0)
		{
			MainTopUI.RefreshMyMoney();
			MessageUI.Active(Manage.Utility.GetString(925250), 1.5f, true, false);
		}
	}
	#endregion	// Shop

	#region Tutotial
	public static void OnSend_R_TUTORIAL_COMPLETE( int index )
	{
		// The int is cast to byte without a check, so values above 255 wrap: 256 is sent as 0.
		GProtocol.OnSend_R_TUTORIAL_COMPLETE((byte)index);
	}

	/// <summary>
	/// TutorialUI is told the request finished even when it failed, after the failure message.
	/// </summary>
	public static void OnRecv_A_TUTORIAL_COMPLETE( PacketRead reader )
	{
		Result result = GProtocol.OnRecv_A_TUTORIAL_COMPLETE(reader);
		if ( result.isOK == false )
		{
			MessageUI.Active(992003);	// 요청 실패했다.
		}

		TutorialUI ui = MainUI.GetUI<TutorialUI>(UI.TutorialUI);
		if ( null != ui )
			ui.OnReceiveComplete();
	}
	#endregion

	#region Login Pack
	/// <summary>
	/// Same lock and waiter pattern as R_CARD_PRICE. The reply reaches OnRecv_A_GET_TEAMNAME_BY_PID
	/// through the unknown-protocol switch, which unlocks it.
	/// </summary>
	public bool OnSend_R_GET_TEAMNAME_BY_PID( string pid )
	{
		if ( false == Packet.Lock( PROTOCOL_TYPE.R_GET_TEAMNAME_BY_PID) )
			return false;

		WaitingUI.Active( true);

		PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx( PROTOCOL_TYPE.R_GET_TEAMNAME_BY_PID, PACKET_ENCRYPT_TYPE.pET_NONE);
		writer.Serialize( pid);

		return writer.SendPacketEx( isRetry : false);
	}
	#endregion

	#region Mission Package
	public void OnSend_R_SHOP_MISSION_LIST()
	{
		GProtocol.OnSend_R_SHOP_MISSION_LIST();
	}

	private void OnRecv_A_SHOP_MISSION_LIST(PacketRead reader)
	{
		Result result = GProtocol.OnRecv_A_SHOP_MISSION_LIST(reader);
		if (result.isOK)
			MissionPackageBoxUI.Open();
	}

	public void OnSend_R_MISSION_PRODUCT_RECV(int missionProductUID, byte recvIndex)
	{
		GProtocol.OnSend_R_MISSION_PRODUCT_RECV(missionProductUID, recvIndex);
	}

	/// <summary>
	/// On code 0 it shows the reward row matching the product uid and the current receive count. If
	/// every reward is taken it refreshes the whole mission list; otherwise it updates only that
	/// package's progress. A missing reward row or package returns early and skips
	/// InitPrevExchange.
	/// </summary>
	private void OnRecv_A_MISSION_PRODUCT_RECV(PacketRead reader)
	{
		PackagePurchaseData packagePurchaseData = new PackagePurchaseData();
		Result result = GProtocol.OnRecv_A_MISSION_PRODUCT_RECV(reader, ref packagePurchaseData);
		switch (result.server)
		{
		case 0:
			// 리워드 받은 횟수에 따른 보상 정보 받아옴.
			ShopDirectListData data = Singleton<ShopDirectListTBL>.Inst.GetMissionListData(packagePurchaseData.nMissionProductUID, packagePurchaseData.btCurrentRecvCount);
			if(data == null)
				return;

			// 받은 보상 정보 UI 띄움.
			MessageItemBoxExUI.OpenDialog(MessageItemBoxExUI.TYPE.Item, data.missionRewardItemID, data.missionRewardItemCount, MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(936413));
			
			// 구매한 미션팩의 물건 리스트를 가져옴.
			MissionPackageData missionPackageData = Singleton<MissionPackageManager>.Inst.GetMissionPackageDataByUID(packagePurchaseData.nMissionProductUID);
			if (missionPackageData == null)
				return ;

			// 보상을 모두 받았으면, 미션팩 정보 리프레시.
			if (missionPackageData.isCompletedMission)
				OnSend_R_SHOP_MISSION_LIST();
			// 보상을 아직 다 받지 않았으면, 진행도와 보상을 받았단 표시를 하고 다시 보상 받기를 누를 수 있도록 한다.
			else
				MissionPackageBoxUI.RefreshUI(packagePurchaseData.nMissionProductUID, packagePurchaseData.btCurrentRecvCount);

			userBase.InitPrevExchange();
			break;
		case 1:
			// Codes 1 to 3 have their own formatted alerts; any other code shows a generic alert
			// and is also logged as an error.
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(936403), Manage.Utility.GetStringFormat(936399, result), null, null);
			break;
		case 2:
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(936403), Manage.Utility.GetStringFormat(936400, result), null, null);
			break;
		case 3:
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(936403), Manage.Utility.GetStringFormat(936401, result), null, null);
			break;
		default:
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(936403), Manage.Utility.GetStringFormat(936402, result), null, null);
			Debug.LogError("OnRecv_A_MISSION_PRODUCT_RECV Error : " + result);
			break;
		}
	}

	#endregion

	#region IAP
	/// <summary>
	/// Second-level dispatch for types the main switch does not list; only a miss here is logged as
	/// an error.
	/// </summary>
	private void OnRecv_UnknownProtocol(PROTOCOL_TYPE type, PacketRead reader)
	{
		switch (type)
		{
		case PROTOCOL_TYPE.A_GET_TEAMNAME_BY_PID:			OnRecv_A_GET_TEAMNAME_BY_PID(reader);	break;
		case PROTOCOL_TYPE.A_IAP_INIT :					OnRecv_A_Init(reader);					break;
		case PROTOCOL_TYPE.A_IAP_VERIFY :				OnRecv_A_Verify(reader);				break;
		case PROTOCOL_TYPE.E_IAP_PROMOTION:				OnRecv_E_IAP_Promotion(reader);			break;
		case PROTOCOL_TYPE.E_GOOGLE_ACHIEVEMENT:			OnRecv_E_GOOGLE_ACHIEVEMENT(reader);	break;
		default:
			Debug.LogError(string.Format("Unknown protocol receive!!! : {0}", type.ToString()));
			break;
		}
	}

	public void OnSend_N_GAMEACCOUNT_VERIFY( string strCert )
	{
		GProtocol.OnSend_N_GAMEACCOUNT_VERIFY( strCert );
	}

    /// <summary>
    /// Sent as a single byte by OnSend_N_VERIFY_RM, so the declaration order sets the wire values
    /// 0, 1 and 2.
    /// </summary>
    public enum NMRewardRequest
    {
        Remain_Check,
        Coupon_Reward,
        Promotion_Reward,
    }
	/// <summary>
	/// Takes no Packet.Lock, so every call sends another packet and turns the waiter on again.
	/// </summary>
	public bool OnSend_N_VERIFY_RM(NMRewardRequest request)
	{
		WaitingUI.Active( true);

        PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.N_VERIFY_RM, PACKET_ENCRYPT_TYPE.pET_NONE);
        writer.Serialize((byte)request);

        return writer.SendPacketEx( isRetry : false);
    }

	private void OnRecv_A_GET_TEAMNAME_BY_PID( PacketRead reader)
	{
		// Releases the lock taken by OnSend_R_GET_TEAMNAME_BY_PID and hides its waiter before
		// reading.
		Packet.Unlock(PROTOCOL_TYPE.R_GET_TEAMNAME_BY_PID);
		WaitingUI.Active( false);

		reader.ReadString(); // strTeamName
	}

	/// <summary>
	/// Fields are written with SerializeA in the order player ID, product ID, item ID, phone
	/// number. Returns false without sending while an earlier R_IAP_INIT is still locked.
	/// </summary>
	public bool OnSend_R_Init(string playerID, string productID, string itemID, string phoneNumber = "")
	{
		if (Packet.Lock(PROTOCOL_TYPE.R_IAP_INIT) == false )
			return false;

		WaitingUI.Active(true);

		PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_IAP_INIT, PACKET_ENCRYPT_TYPE.pET_NONE);
		
		writer.SerializeA( playerID);
		writer.SerializeA( productID);
		writer.SerializeA( itemID);
		writer.SerializeA( phoneNumber );
		
		return writer.SendPacketEx( isRetry : false);
	}

	/// <summary>
	/// Unlocks R_IAP_INIT, then branches on a result byte. Code 0 reads three more fields, a
	/// product id and two strings. Named IAPErrorCode values show their own message box; any other
	/// code shows a string formatted with the code. Returns true only for 0.
	/// </summary>
	public bool OnRecv_A_Init( PacketRead reader )
	{
		Packet.Unlock(PROTOCOL_TYPE.R_IAP_INIT);
		WaitingUI.Active(false);

		
		byte ret = reader.ReadByte();

		Debug.LogWarning( "OnRecv_A_Init : " + ret );
		switch ( ret )
		{
		case 0:
		{
			int shopProductID = reader.ReadInt32();
			string density = reader.ReadStringA();
			string orgMoney = reader.ReadStringA();
		}
		break;
		case (byte)IAPErrorCode.UnablePurchase:
		{
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 0, 936386 );
		}
		break;
		case (byte)IAPErrorCode.PurchaseOverflow:
		{
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 0, 936387 );
		}
		break;
		case (byte)IAPErrorCode.FenretoIAP_Maintance:
		{
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 0, 936388 );
		}
		break;
		default:
		{
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, string.Empty,string.Format(Manage.Utility.GetString(936389), ret) );
		}
		break;
		}

		if (ret == 0)
			return true;

		return false;
	}

	public bool OnSend_R_Verify(string playerID, string purchases, bool isRemain, string phoneNumber = "" )
	{
		if (Packet.Lock(PROTOCOL_TYPE.R_IAP_VERIFY) == false)
			return false;

		WaitingUI.Active(true);

		PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_IAP_VERIFY, PACKET_ENCRYPT_TYPE.pET_NONE);
		// isRemain goes over the wire as a byte, 1 for true and 0 for false, after the three
		// strings.
		byte uByte = 0;
		if(isRemain)
			uByte = 1;
		writer.SerializeA(playerID);
		writer.SerializeA(purchases);
		writer.SerializeA(phoneNumber);
		writer.Serialize(uByte);
		return writer.SendPacketEx(isRetry: false);
	}

	public void OnRecv_E_IAP_Promotion( PacketRead reader)
	{
		// Hides the waiter before reading the count.
		WaitingUI.Active(false);

		int badCount = reader.ReadInt32();
		Debug.LogError("#Promotion E_IAP_Promotion");
	}

	/// <summary>
	/// The whole reply layout is read before branching, so the reader is consumed the same way for
	/// every result. Code 0 applies the cash and monthly data and refreshes money, then acts on the
	/// charge type of the product identifier. Code 1 shows a receipt message, and other codes show
	/// nothing. Returns true only for code 0.
	/// </summary>
	public bool OnRecv_A_Verify(PacketRead reader)
	{
		Packet.Unlock(PROTOCOL_TYPE.R_IAP_VERIFY);
		WaitingUI.Active(false);

		byte ret = reader.ReadByte();
		int shopProductUID = reader.ReadInt32();
		int itemID = reader.ReadInt32();
		
		Debug.LogWarningFormat("OnRecv_A_Verify ret:{0} shop:{1} item:{2} ", ret, shopProductUID, itemID);

		byte unknown = reader.ReadByte();
		int generatePackageUID = reader.ReadInt32();
		int generateItemID = reader.ReadInt32();
		int generateItemValue = reader.ReadInt32();
		int remainMonthlyDaysCount = reader.ReadInt32();
		int remainMonthlyTodayRewards = reader.ReadInt32();
		long remainCashValue = reader.ReadInt64();
		byte isFirstPurchase = reader.ReadByte();
		string asProductIdentifier = reader.ReadStringA();
		string gServerPurchExtraInfo = reader.ReadStringA();
		
		Debug.LogFormat("[IAP] GServer Purchase Response : {0}", gServerPurchExtraInfo);

		if (0 == ret)	// 성공
		{
			userBase.InitPrevExchange();
			userBase.Cash_Change(remainCashValue);
			userBase.SetMonthlyData(remainMonthlyDaysCount, remainMonthlyTodayRewards);
			MainTopUI.RefreshMyMoney();

			// A product identifier with no ChargeTBL row still gets the cash and monthly update
			// above but no message or goods handling.
			NewChargeData cData = ChargeTBL.GetData(asProductIdentifier);
            if (null != cData)
            {
                // Charge types 1 to 4 each get their own handling; other values get none.
                if (cData.chargeType == 1) // gem
                {
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 0, 936382);
                }
                else if (cData.chargeType == 2) // yggdrasil
                {
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 0, 936383 );
                    ShopPopUp.Adjust_MonthlyPass();
                }
                else if (cData.chargeType == 3) // event_product
                {
                    ItemTBLData itemData = ItemTBL.GetData(itemID);
                    if (null != itemData)
                        MessageUI.Active(string.Format("{0}\n{1}", itemData.GetItemName(), Manage.Utility.GetString(936384)), 1.5f, true, false);

					ShopProductUI optionProductUI = MainUI.GetUI<ShopProductUI>(UI.ShopProductUI);
                    if (null != optionProductUI)
                        optionProductUI.SetActive(false);

                    //	Check Goods State
                    Singleton<GoodsManager>.Inst.Adjust_EventGoodsState(shopProductUID, null);

					// After the event goods state is adjusted, a chain-category product also
					// advances GoodsManager to the next chain good, before the shop's own event
					// and chain checks.
					GoodsData goodsData = Singleton<GoodsManager>.Inst.GetGoodsData(shopProductUID);
					if ( null != goodsData && goodsData.category == GoodsCategory.Chain )
						Singleton<GoodsManager>.Inst.NextChainGoods();

					ShopPopUp.Check_EventGoods(shopProductUID);
					ShopPopUp.Check_ChainGoods(shopProductUID);	
                }
				else if (cData.chargeType == 4)
				{
					// Same follow-up as a mission package bought with in-game currency in
					// OnRecv_A_SHOP_BUY.
					MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 0, 936412);
					MissionPackagePurchaseBoxUI.Close();
					if (1 == GameCommonTBL.GetData(GameCommonData.SHOPDIRECT_ON_OFF))
						OnSend_R_SHOP_MISSION_LIST();
				}

                string transactionID = string.Empty;
                LitJson.JsonReader jsonReader = new LitJson.JsonReader(gServerPurchExtraInfo);
                // Walks the JSON tokens of the extra info. When a token passes both checks, it
                // reads the next token; an object start continues the scan, and any other value is
                // taken as the transaction id and ends the loop.
                while (jsonReader.Read())
                {
                    LitJson.JsonToken jsonType = jsonReader.Token;
                    if (jsonType.ToString() == "transactionId" && jsonReader.Value.ToString() == "transactionId")
                    {
                        jsonReader.Read();
                        LitJson.JsonToken jType = jsonReader.Token;
                        if (jType.ToString() == "ObjectStart")
                            continue;

                        transactionID = jsonReader.Value.ToString();
                        break;
                    }
                }

				// BEGIN Production Test
				Product product = Singleton<GoodsManager>.Inst.ProductInfo(asProductIdentifier);
				// Commas are stripped before parsing, so "1,200" becomes "1200". A price that
				// still fails to parse as a double is written to the log file.
				if (product != null)
				{
					string price = product.price.Replace(",", string.Empty);

					double productPrice = 0f;
					if (false == double.TryParse(price, out productPrice))
					{
						Singleton<GameGlobal>.Inst.LogFile("MeasureEvent : money=>" + price);
					}
				}
				// END Production Test //
			}
		}
		else if(1 == ret)	// "이미 구매완료된 영수증" 이라는 메세지를 띄우고 실패 처리.
		{
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 0, 936385 );
		}
		//	Purchase Proess Complete
		return ret == 0;
	}

	private void OnRecv_E_GOOGLE_ACHIEVEMENT( PacketRead reader )
	{
		GProtocol.OnRecv_E_GOOGLE_ACHIEVEMENT( reader, out _ );
	}
	#endregion

	#region Pvp

	/// <summary>
	/// The target is stored before sending because the reply handler needs the name for the invite
	/// box.
	/// </summary>
	public void OnSend_R_EXERCISE_INVITE_SEND(int userIndex, string userName)
	{
		vsUserIndex = userIndex;
		vsUserName = userName;
		GProtocol.OnSend_R_EXERCISE_INVITE_SEND(userIndex);
	}

	/// <summary>
	/// On success it opens the invite box, with OnSend_R_EXERCISE_INVITE_SEND_CANCEL as its cancel
	/// action. The stored target is cleared on every path, so a second reply has no name to show.
	/// </summary>
	private void OnRecv_A_EXERCISE_INVITE_SEND(PacketRead reader)
	{
		Result result = GProtocol.OnRecv_A_EXERCISE_INVITE_SEND(reader);
		if (result.isOK)
		{
			FriendMatchInviteBoxUI.Open(vsUserName, OnSend_R_EXERCISE_INVITE_SEND_CANCEL);
			vsUserIndex = 0;
			vsUserName = string.Empty;
		}
		else
		{
			vsUserIndex = 0;
			vsUserName = string.Empty;
			switch (result.server)
			{
			case 1: MessageUI.Active(912113, 1.5f, true, false); break;	// 로스터에 선수가 없다.
			case 2: MessageUI.Active(912041, 1.5f, true, false); break;	// 경기중인 선수
			case 6: MessageUI.Active(912211, 1.5f, true, false); break;	// 네트워크 연결이 끊어짐
			default: MessageUI.Active(912208, 1.5f, true, false); break;
			}
		}
	}

	public void OnSend_R_EXERCISE_INVITE_SEND_CANCEL()
	{
		GProtocol.OnSend_R_EXERCISE_INVITE_SEND_CANCEL();
	}

	private void OnRecv_A_EXERCISE_INVITE_SEND_CANCEL(PacketRead reader)
	{
		Result result = GProtocol.OnRecv_A_EXERCISE_INVITE_SEND_CANCEL(reader);
		if (result.isOK == false)
		{
			MessageUI.Active(912208, 1.5f, true, false);	// 상대방 선수가 없다.
		}
	}

	/// <summary>
	/// Only server code 0 turns the friend button on; other codes are ignored.
	/// </summary>
	private void OnRecv_E_EXERCISE_INVITE(PacketRead reader)
	{
		Result result = GProtocol.OnRecv_E_EXERCISE_INVITE(reader);
		if (result.server == 0)
		{
			MainBottomUI.OnActiveFriendButton(true);
		}
	}

	public void OnSend_R_EXERCISE_INVITE_JOIN(int playRosterNo)
	{
		GProtocol.OnSend_R_EXERCISE_INVITE_JOIN(playRosterNo);
	}

	/// <summary>
	/// Code 0 shows nothing, code 1 shows its own message, and codes 2, 3 and any others share one
	/// message.
	/// </summary>
	private void OnRecv_A_EXERCISE_INVITE_JOIN(PacketRead reader)
	{
		Result result = GProtocol.OnRecv_A_EXERCISE_INVITE_JOIN(reader);
		switch (result.server)
		{
		case 0:
			break;
		case 1: MessageUI.Active(Manage.Utility.GetString(912211), 1.5f, true, false); break;	// 경기 거부 (게임이 종료되었다)
		case 2:
		case 3: MessageUI.Active(Manage.Utility.GetString(912210), 1.5f, true, false); break;	// 이미 경기를 수락 (다른사람이 수락한 경우도 포함)
		default: MessageUI.Active(Manage.Utility.GetString(912210), 1.5f, true, false); break;
		}
	}

	public void OnSend_N_EXERCISE_INVITE_DENY()
	{
		GProtocol.OnSend_N_EXERCISE_INVITE_DENY();
	}

	private void OnRecv_E_EXERCISE_INVITE_DENY(PacketRead reader)
	{
		// Only a successful parse closes the invite box and shows the denial message.
		Result result = GProtocol.OnRecv_E_EXERCISE_INVITE_DENY(reader);
		if (result.isOK)
		{
			FriendMatchInviteBoxUI.Close();
			MessageUI.Active(Manage.Utility.GetStringFormat(912230), 1.5f, true, false);
		}
	}

	/// <summary>
	/// On an OK result it closes the invite box and sets the versus status to FriendlyWait. If
	/// VersusScene is already active, a main-menu load is issued first. It then loads VersusScene
	/// with the friendship sub-scene.
	/// </summary>
	private void OnRecv_E_EXERCISE_INFO(PacketRead reader)
	{
		Result result = GProtocol.OnRecv_E_EXERCISE_INFO(reader);
		if ( false == result.isOK )
			return;

		FriendMatchInviteBoxUI.Close();

		Singleton<VersusManager>.Inst.OnStatus(Versus.eStatus.FriendlyWait);
		if (AppScene.sceneType == SceneType.VersusScene)
			AppScene.Load(SceneType.MainMenuScene, true);
		AppScene.Load(SceneType.VersusScene, (int)VersusSubScene.Type.FriendShipMain, false);
	}

	#endregion	// PvP
}
