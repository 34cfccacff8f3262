/*
 * Client-side handlers for the notice, piece, scout, roulette and season features of the shared
 * static protocol class. Each feature pairs an OnSend method, which serializes a request, with an
 * OnRecv method, which reads the server's reply from a PacketRead in fixed field order and pushes
 * the values into shared managers and the user's balances. Most send methods take a per-protocol
 * Packet.Lock and show WaitingUI, and the matching receive releases both, so a repeated request of
 * the same type gets Result.Locked until its reply is handled. Most replies start with an error
 * byte: later fields are read only when it is zero, and the byte becomes the returned Result.
 * Every read must match the server's layout exactly, because a skipped or extra read shifts all
 * later fields.
 */
using Net;
using Season;
using System;
using Manage;
using UnityEngine;


namespace Net {
	public static partial class GProtocol
	{
        /// <summary>
        /// 아이템 지급 취소 사유 체크
        /// </summary>
        public static bool IsCancelInvenNotice(ItemTBLData data)
        {
            // A null table entry counts as no cancel notice.
            if (data == null)
            {
                return false;
            }
            // Only effectCategory decides the result: the eight categories listed return true, and
            // any other value falls through to false.
            switch (data.effectCategory)
            {
                case ITEM_EFFECT_CATEGORY.GameMoney:
                case ITEM_EFFECT_CATEGORY.Cash:
                case ITEM_EFFECT_CATEGORY.Mileage:
                case ITEM_EFFECT_CATEGORY.UserPack:
                case ITEM_EFFECT_CATEGORY.Uniform:
                case ITEM_EFFECT_CATEGORY.PlayerEquip:
                case ITEM_EFFECT_CATEGORY.VersusTicket:
                case ITEM_EFFECT_CATEGORY.HomerunTicket:
                    return true;
            }
            return false;
        }

        #region BroadCast
        /// <summary>
        /// The whole payload is one string. It goes to the broadcast manager as-is with the flag
        /// true, while formatted broadcasts below pass false.
        /// </summary>
        public static Result OnRecv_E_NOTICE(PacketRead reader)
        {
            string msg = reader.ReadString();
            broadCastMgr.AddBroadCast(msg, true);
            return Result.OK;
        }

        /// <summary>
        /// The five fields are read in wire order (type, nickname, player id, byte parameter, money
        /// value) before any validation, so the packet is fully consumed even when the method bails
        /// out.
        /// </summary>
        public static Result OnRecv_E_BROADCAST_MESSAGE(PacketRead reader)
        {
            byte broadCastType = reader.ReadByte();
            string nickName = reader.ReadString();
            int nPlayerID = reader.ReadInt32();
            byte btParam = reader.ReadByte();
            long llValue = reader.ReadInt64();

            // The broadcast type selects a format template. A missing or empty template returns
            // Result(0, 1001) before the player lookup, and nothing is shown.
            string msg = CommonBroadCastTBL.GetMsgFormat(broadCastType);

            if (string.IsNullOrEmpty(msg))
            {
                return new Result(0, 1001);
            }
            // The player id must exist in the static player table. An unknown id returns the
            // separate Result(0, 1002), so a message is shown only when both template and player
            // resolve.
            PlayerData playerData = PlayerTBL.GetData(nPlayerID);
            if (playerData == null)
            {
                return new Result(0, 1002);
            }
            else
            {
                // Placeholder order in the template: {0} nickname, {1} kind name, {2} sub-year
                // text, {3} player name, {4} the raw byte parameter, {5} the money value as
                // formatted by GetMoneyText.
                msg = string.Format(msg, nickName, Manage.Utility.GetKindNameKor(playerData.kind), Manage.Utility.GetPlayerSubYear(playerData.year), playerData.name,
                     btParam, Manage.Utility.GetMoneyText(llValue));
            }
            broadCastMgr.AddBroadCast(msg, false);

            return Result.OK;
        }
        #endregion

        #region Piece
        /// <summary>
        /// Send pattern used across this file: take the protocol lock, show the waiting overlay,
        /// build an empty or parameterized packet and send it. If the lock is already held it
        /// returns Result.Locked before touching the UI.
        /// </summary>
        public static Result OnSend_R_PIECE_INFO()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_PIECE_INFO))
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);
            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_PIECE_INFO);
            // When the send reports false the method returns Result.Failed; the lock and WaitingUI
            // set just above are left as they are here.
            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }
        public static Result OnRecv_A_PIECE_INFO(PacketRead reader)
        {
            // The lock and overlay are released before the error byte is read, so they clear on
            // both success and error replies.
            Packet.Unlock(PROTOCOL_TYPE.R_PIECE_INFO);
            WaitingUI.Active(false);
            byte btError = reader.ReadByte();
            if (btError == 0)
            {
                // Daily exchange totals come first; they seed the PlayerPieceData that the
                // per-player entries below are added to.
                int maxChangeCount = reader.ReadInt32();
                string strLastExchangeTime = reader.ReadString();
                ushort todayMaxPiece = reader.ReadUInt16();
                ushort todayUsedPiece = reader.ReadUInt16();
                ushort todayRemainPiece = reader.ReadUInt16();
                PlayerPiece.PlayerPieceData pieceData = new PlayerPiece.PlayerPieceData(maxChangeCount, strLastExchangeTime, 
                    todayMaxPiece, todayUsedPiece, todayRemainPiece);
                // The count byte allows up to 255 entries. Each entry is exactly eight fields, and
                // all eight must be read even if one is unused, to keep the reader aligned.
                byte piecePlayerCount = reader.ReadByte();
                if (piecePlayerCount > 0)
                {
                    for (int i = 0; i < piecePlayerCount; i++)
                    {
                        byte slotNo = reader.ReadByte();
                        int playerUID = reader.ReadInt32();
                        byte btEnchant = reader.ReadByte();
                        long llRemainGold = reader.ReadInt64();
                        ushort usAcquirable = reader.ReadUInt16();
                        int usedGold = reader.ReadInt32();
                        ushort usedPiece = reader.ReadUInt16();
                        byte remainChangeCount = reader.ReadByte();
                        // Each entry is split into player info and exchange info, which are linked
                        // with SetExchangeInfo before the pair is added to pieceData.
                        PlayerPiece.PiecePlayerInfo playerInfo = new PlayerPiece.PiecePlayerInfo(slotNo, playerUID, btEnchant, llRemainGold);
                        PlayerPiece.PieceExchangeInfo exchangeInfo = new PlayerPiece.PieceExchangeInfo(usAcquirable, usedGold, usedPiece, remainChangeCount);
                        playerInfo.SetExchangeInfo(exchangeInfo);
                        pieceData.AddPiecePlayer(playerInfo);
                    }
                }
                // A complete new data object is handed to the manager. On a non-zero error the
                // manager is not touched at all.
                playerPieceMgr.SetPlayerPieceData(pieceData);
            }
            Result result = new Result(btError);
            return result;
        }
        public static Result OnSend_R_PIECE_EXCHANGE(byte slotNo)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_PIECE_EXCHANGE))
            {
                return Result.Locked;
            }
            WaitingUI.Active(true);
            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_PIECE_EXCHANGE);
            // The request carries only the slot number as a single byte.
            writer.Serialize(slotNo);
            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// The caller's info is filled only on success; on error it keeps whatever values the
        /// caller passed in.
        /// </summary>
        public static Result OnRecv_A_PIECE_EXCHANGE(PacketRead reader, ref PieceExchangeResultInfo info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_PIECE_EXCHANGE);
            WaitingUI.Active(false);
            byte btError = reader.ReadByte();
            if (btError == 0)
            {
                info.slotNo = reader.ReadByte();
                info.useGold = reader.ReadInt32();
                info.remainGold = reader.ReadInt64();
                info.playerUID = reader.ReadInt32();
                info.btEnchant = reader.ReadByte();
                info.playerPrice = reader.ReadInt64();
                info.usePiece = reader.ReadUInt16();
                // Every balance update in this file is preceded by InitPrevExchange, the same
                // order as the other handlers here.
                userBase.InitPrevExchange();
                // remainGold is the balance reported after the exchange, and it is applied as the
                // new point value.
                userBase.Point_Change(info.remainGold);
            }
            Result result = new Result(btError);
            return result;
        }
        public static Result OnSend_R_PIECE_DAILYCOUNT_EXTEND()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_PIECE_DAILYCOUNT_EXTEND))
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);
            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_PIECE_DAILYCOUNT_EXTEND);
            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }
        public static Result OnRecv_A_PIECE_DAILYCOUNT_EXTEND(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_PIECE_DAILYCOUNT_EXTEND);
            WaitingUI.Active(false);
            byte btError = reader.ReadByte();
            if (btError == 0)
            {
                ushort todayMaxPiece = reader.ReadUInt16();
                long llRemainCash = reader.ReadInt64();
                // This dereferences playerPieceData without a null check, so it needs piece data
                // already set by an earlier OnRecv_A_PIECE_INFO.
                playerPieceMgr.playerPieceData.UpdateTodayMaxPiece(todayMaxPiece);
                userBase.InitPrevExchange();
                // The reply's remaining cash is applied as the new cash balance after the purchase
                // of the extra daily count.
                userBase.Cash_Change(llRemainCash);
            }
            Result result = new Result(btError);
            return result;
        }
        #endregion

        #region Scout
        public static Result OnSend_R_RECRUIT_LOBBY_INFO()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_RECRUIT_LOBBY_INFO))
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);
            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_RECRUIT_LOBBY_INFO);
            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// This reply has no error byte and the method always returns Result.OK, so every section
        /// below is read unconditionally.
        /// </summary>
        public static Result OnRecv_A_RECRUIT_LOBBY_INFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_RECRUIT_LOBBY_INFO);
            WaitingUI.Active(false);
            // Auction lobby counters are read first and copied into the auction manager's lobby
            // info.
            Auction.LobbyInfo lInfo = new Auction.LobbyInfo();
            lInfo.btSell = reader.ReadByte();
            lInfo.btSellMax = reader.ReadByte();
            lInfo.usSold = reader.ReadUInt16();
            lInfo.btEventPer = reader.ReadByte();
            lInfo.btEventSell = reader.ReadByte();
            auctionMgr.lobbyInfo.SetData(lInfo);
            // Exactly SCOUTER_OPTION_TYPE.MAX option bytes follow, one per option type, with no
            // count prefix. Changing that enum's MAX changes how many bytes are consumed here.
            for (int i = 0; i < (int)SCOUTER_OPTION_TYPE.MAX; i++)
            {
                byte btOption = reader.ReadByte();
                scoutMgr.AddScoutOptionEventInfo((SCOUTER_OPTION_TYPE)i, btOption);
            }
            byte btScouterCount = reader.ReadByte();
            for (byte i = 0; i < btScouterCount; i++)
            {
                Scouter info = new Scouter();
                byte btScoutKind = reader.ReadByte();
                int nScoutEndRemainTime = reader.ReadInt32();
                info.btScoutKind = btScoutKind;
                info.nExpireSecond = nScoutEndRemainTime;
                // The array is created lazily with four slots, one per scout kind.
                if (scoutMgr.m_EnterLobbySceneTime == null)
                {
                    scoutMgr.m_EnterLobbySceneTime = new DateTime[4];
                }
                // Kinds 1 to 4 map to indices 0 to 3; for example kind 3 stamps index 2 with the
                // current time. Any other kind is only logged, and the scouter is still refreshed
                // below.
                if (btScoutKind >= 1 && btScoutKind <= scoutMgr.m_EnterLobbySceneTime.Length)
                {
                    scoutMgr.m_EnterLobbySceneTime[btScoutKind - 1] = DateTime.Now;
                }
                else
                {
                    Debug.LogError("Out of Range Scout Kind = " + btScoutKind);
                }
                Debug.LogWarning("Scout : ScoutKind = " + btScoutKind);
                scoutMgr.RefreshLobbyScouterInfo(info);
            }
            // Event entries are keyed by the slot index read from the packet, not by the loop
            // counter.
            byte btEventCount = reader.ReadByte();
            for (byte i = 0; i < btEventCount; i++)
            {
                byte btSlotIndex = reader.ReadByte();
                byte btSelected = reader.ReadByte();
                byte btEventCheck = reader.ReadByte();
                byte btDetectFree = reader.ReadByte();
                byte btRecruitDiscount = reader.ReadByte();
                ScouterEvent scouterEventInfo = new ScouterEvent(btSelected, btEventCheck, btDetectFree, btRecruitDiscount);
                scoutMgr.SetScouterEventInfo(btSlotIndex, scouterEventInfo);
            }
            // The piece lobby values are the last three fields of the reply and are stored as a
            // single PieceLobbyInfo.
            byte btIsPossible = reader.ReadByte();
            int nTemRank = reader.ReadInt32();
            ushort usToday = reader.ReadUInt16();
            PlayerPiece.PieceLobbyInfo pieceInfo = new PlayerPiece.PieceLobbyInfo(btIsPossible, nTemRank, usToday);
            playerPieceMgr.SetPieceLobbyInfo(pieceInfo);
            return Result.OK;
        }

        public static Result OnSend_R_ROULETTE_INFO()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_ROULETTE_INFO))
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);
            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_ROULETTE_INFO);
            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }
        public static Result OnRecv_A_ROULETTE_INFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_ROULETTE_INFO);
            WaitingUI.Active(false);
            byte btError = reader.ReadByte();
            if (btError == 0)
            {
                // Header fields are read in wire order before the manager is touched, and the
                // manager is then cleaned up so no stale slot or event value survives.
                int rouletteIndex = reader.ReadInt32();
                byte btType = reader.ReadByte();
                float fGoldRandomValue = reader.ReadFloat();
                float fCashRandomValue = reader.ReadFloat();
                byte btFreeRouletteCount = reader.ReadByte();
                int freeRemainTime = reader.ReadInt32();
                rouletteMgr.Cleanup();
                rouletteMgr.SetRouletteIndex(rouletteIndex);
                rouletteMgr.SetRouletteEventInfo(Roulette.eType.GOLD, fGoldRandomValue);
                rouletteMgr.SetRouletteEventInfo(Roulette.eType.CASH, fCashRandomValue);
                rouletteMgr.SetFreeRouletteCount(btFreeRouletteCount);
                rouletteMgr.SetFreeRemainTime(freeRemainTime);
                rouletteMgr.SetRouletteEventValue(btType);
                Roulette.RouletteData data = null;
                // Item slots follow. data is reused across consecutive entries of the same type,
                // so GetRouletteData runs only when the type changes; a run such as 1,1,2,2 does
                // two lookups.
                byte itemSlotCount = reader.ReadByte();
                for (byte i = 0; i < itemSlotCount; i++)
                {
                    byte type = reader.ReadByte();
                    byte slotIndex = reader.ReadByte();
                    // Slot indices are 1-based on the wire. Slot 1 becomes array index 0, while
                    // slot 0 wraps to byte 255, which fails the length check below unless the
                    // items array holds more than 255 entries.
                    byte arrayIndex = (byte)(slotIndex - 1);
                    int itemID = reader.ReadInt32();
                    int itemCount = reader.ReadInt32();
                    if (data == null || (int)data.type != type)
                    {
                        data = rouletteMgr.GetRouletteData((Roulette.eType)type);
                    }
                    // An entry whose type has no roulette data, or whose index is beyond the items
                    // array, is dropped. Its four fields have already been read, so later entries
                    // stay aligned.
                    if (data != null && arrayIndex < data.items.Length)
                    {
                        data.items[arrayIndex] = new ItemUnitEx(itemID, itemCount);
                    }
                }
            }
            Result result = new Result(btError);
            return result;
        }
        public static Result OnSend_R_ROULETTE_RECV(int rouletteIndex, byte btRouletteType, bool isFreeRoulette, int nItemUID)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_ROULETTE_RECV))
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);
            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_ROULETTE_RECV);
            // Fields are written in this order: roulette index, type byte, free-spin flag, item
            // unique id.
            writer.Serialize(rouletteIndex);
            writer.Serialize(btRouletteType);
            writer.Serialize(isFreeRoulette);
            writer.Serialize(nItemUID);
            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }
        public static Result OnRecv_A_ROULETTE_RECV(PacketRead reader, ref RouletteResultInfo resultInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_ROULETTE_RECV);
            WaitingUI.Active(false);
            byte btError = reader.ReadByte();
            if (btError == 0)
            {
                int nUsedItemID = 0;
                int nItemUID = reader.ReadInt32();
                byte btType = reader.ReadByte();
                // The second type byte is the 1-based winning slot, stored 0-based; for example 3
                // becomes slot 2.
                byte btType_ = reader.ReadByte();
                byte btFreeRouletteCount = reader.ReadByte();
                byte bySlotNo = (byte)(btType_ - 1);
                // A non-zero unique id means an inventory item paid for the spin. One unit of it
                // is consumed, and its item id is reported back to the caller.
                if (nItemUID != 0)
                {
                    ItemData itemData = null;
                    if (!itemMgr.GetItemByUniqueID(nItemUID, out itemData))
                    {
                        Debug.LogErrorFormat("Find Error UniqueID : {0}", nItemUID);
                        // If the item is missing locally, the method returns an error Result
                        // before resultInfo is built and before the three balances are read or
                        // applied.
                        return new Result(0, 1001);
                    }
                    nUsedItemID = itemData.nItemID;
                    itemMgr.UseItem(nItemUID, 1);
                }
                else
                {
                    nUsedItemID = 0;
                    // A free spin uses no item, so only the free count from the reply is updated.
                    rouletteMgr.SetFreeRouletteCount(btFreeRouletteCount);
                }
                // resultInfo is replaced with a new object. Its roulette index comes from the
                // manager, as set by OnRecv_A_ROULETTE_INFO, not from this packet.
                resultInfo = new RouletteResultInfo();
                resultInfo.usedItemID = nUsedItemID;
                resultInfo.rouletteIndex = rouletteMgr.rouletteIndex;
                resultInfo.rouletteType = btType;
                resultInfo.rouletteSlotIndex = bySlotNo;
                resultInfo.freeRouletteCount = btFreeRouletteCount;
                // Gold, cash and mileage are the balances reported after the spin, and each is
                // applied as the new value.
                long llReMainMoney = reader.ReadInt64();
                long llRemainCash = reader.ReadInt64();
                long llMileage = reader.ReadInt64();
                userBase.InitPrevExchange();
                userBase.Point_Change(llReMainMoney);
                userBase.Cash_Change(llRemainCash);
                userBase.Mileage_Change(llMileage);
            }
            Result result = new Result(btError);
            return result;
        }
        public static Result OnSend_R_SCOUT_INFO()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_SCOUT_INFO))
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);
            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SCOUT_INFO);
            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }
        public static Result OnRecv_A_SCOUT_INFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SCOUT_INFO);
            WaitingUI.Active(false);
            byte btError = reader.ReadByte();
            if (btError == 0)
            {
                // Each scouter entry is four fields. The value read into the local m_MaxScoutIndex
                // is stored as the scouter's nScoutIndex.
                byte btScouterCount = reader.ReadByte();
                for (byte i = 0; i < btScouterCount; i++)
                {
                    Scouter info = new Scouter();
                    byte btScoutKind = reader.ReadByte();
                    int m_MaxScoutIndex = reader.ReadInt32();
                    byte btScoutCount = reader.ReadByte();
                    int nScoutEndRemainTime = reader.ReadInt32();
                    info.btScoutKind = btScoutKind;
                    info.nScoutIndex = m_MaxScoutIndex;
                    info.btScoutCount = btScoutCount;
                    info.nExpireSecond = nScoutEndRemainTime;
                    info.IsEmpty = 0;
                    // This uses a separate four-slot time array from the lobby handler, with the
                    // same 1-to-4 kind mapping. An out-of-range kind is logged but the scouter is
                    // still added.
                    if (scoutMgr.m_EnterSceneTime == null)
                    {
                        scoutMgr.m_EnterSceneTime = new DateTime[4];
                    }
                    if (btScoutKind >= 1 && btScoutKind <= scoutMgr.m_EnterSceneTime.Length)
                    {
                        scoutMgr.m_EnterSceneTime[btScoutKind - 1] = DateTime.Now;
                    }
                    else
                    {
                        Debug.LogError("Out of Range Scout Kind = " + btScoutKind);
                    }
                    scoutMgr.AddScouterInfo(info);
                }
                // Each free event is stored under the slot read from the packet and always
                // constructed with a count of 1; only the remaining start time comes from the
                // server.
                byte btFreeEventCount = reader.ReadByte();
                for (int i = 0; i < btFreeEventCount; i++)
                {
                    byte btSlot = reader.ReadByte();
                    int nFreeStartRemainTime = reader.ReadInt32();
                    ScoutFreeEvent freeEvent = new ScoutFreeEvent(1, nFreeStartRemainTime);
                    scoutMgr.SetScoutFreeEvent(btSlot, freeEvent);
                }
            }
            Result result = new Result(btError);
            return result;
        }
        public static Result OnSend_R_SCOUT_DETAIL_INFO(byte btScoutKind)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_SCOUT_DETAIL_INFO))
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);
            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SCOUT_DETAIL_INFO);
            writer.Serialize(btScoutKind);
            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }
        public static Result OnRecv_A_SCOUT_DETAIL_INFO(PacketRead reader, ref Scouter scouter)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SCOUT_DETAIL_INFO);
            WaitingUI.Active(false);
            byte btError = reader.ReadByte();
            // The scout kind is read before the error check, so it is consumed on both success and
            // error replies.
            byte btScoutKind = reader.ReadByte();
            if (btError == 0)
            {
                byte btPlayerCount = reader.ReadByte();
                // The ref scouter is replaced by the manager's entry for this kind and may become
                // null. Player entries are still read in full so the reader stays aligned.
                scouter = scoutMgr.GetScouterByKind(btScoutKind);
                byte scoutCount = 0;
                for (byte i = 0; i < btPlayerCount; i++)
                {
                    ScouterPlayer data = new ScouterPlayer();
                    int nScoutIndex = reader.ReadInt32();
                    byte btPlayerIndex = reader.ReadByte();
                    int nPlayerID = reader.ReadInt32();
                    byte btEnchantValue = reader.ReadByte();
                    int nScoutCost = reader.ReadInt32();
                    byte IsScoutComplete = reader.ReadByte();
                    data.nScoutIndex = nScoutIndex;
                    data.btPlayerIndex = btPlayerIndex;
                    data.nPlayerID = nPlayerID;
                    data.btEnchantValue = btEnchantValue;
                    data.nScoutCost = nScoutCost;
                    data.IsScoutComplete = IsScoutComplete;
                    if (data.IsScoutComplete == 1)
                    {
                        scoutCount++;
                    }
                    if (scouter != null)
                    {
                        // Entries are appended to the scouter's existing list; nothing in this
                        // method clears it first.
                        scouter.lstPlayerData.Add(data);
                    }
                }
                // btScoutCount becomes a 0/1 flag showing whether any player is complete, not a
                // count. It is set only when the lookup above found a scouter.
                if (scouter != null)
                {
                    scouter.btScoutCount = scoutCount <= 0 ? (byte)0 : (byte)1;
                }
                // The selected scouter is set to this kind even when the lookup returned null.
                scoutMgr.SetSelectScouter(btScoutKind);
            }
            Result result = new Result(btError);
            return result;
        }
        public static Result OnSend_R_SCOUT_DISPATCH(byte btScoutKind, int[] optionData)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_SCOUT_DISPATCH))
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);
            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SCOUT_DISPATCH);
            writer.Serialize(btScoutKind);
            // Option values are written as ints with no length prefix, so the server must expect
            // exactly optionData.Length values after the kind byte.
            for (int i = 0; i < optionData.Length; i++)
            {
                writer.Serialize(optionData[i]);
            }
            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }
        public static Result OnRecv_A_SCOUT_DISPATCH(PacketRead reader, ref Scouter scouter)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SCOUT_DISPATCH);
            WaitingUI.Active(false);
            byte btError = reader.ReadByte();
            if (btError == 0)
            {
                byte btScoutKind = reader.ReadByte();
                long llChangePoint = reader.ReadInt64();
                long llChangeCash = reader.ReadInt64();
                byte btFreeEventCount = reader.ReadByte();
                int nFreeStartRemainTime = reader.ReadInt32();
                byte dataCount = reader.ReadByte();
                // scouter is dereferenced without a null check, so the caller must pass an
                // instance. nScoutIndex receives the kind value, and the expiry is a fixed value
                // set here rather than read from the packet.
                scouter.btScoutKind = btScoutKind;
                scouter.nScoutIndex = btScoutKind;
                scouter.btScoutCount = 0;
                scouter.nExpireSecond = 3600;
                scouter.IsEmpty = 0;
                // This indexes the time array with kind minus 1 without a range check, so it needs
                // the array already allocated (for example by OnRecv_A_SCOUT_INFO) and a kind of 1
                // to 4.
                scoutMgr.m_EnterSceneTime[btScoutKind - 1] = DateTime.Now;

                userBase.InitPrevExchange();
                userBase.Point_Change(llChangePoint);
                userBase.Cash_Change(llChangeCash);

                // The free-event state from the reply is stored under the scout kind, replacing
                // the earlier slot-based entry for that key.
                ScoutFreeEvent freeEvent = new ScoutFreeEvent(btFreeEventCount, nFreeStartRemainTime);
                scoutMgr.SetScoutFreeEvent(btScoutKind, freeEvent);
                // Dispatch entries carry five fields. Unlike the detail reply there is no
                // per-player scout index, so nScoutIndex stays at its default.
                for (byte i = 0; i < dataCount; i++)
                {
                    ScouterPlayer data = new ScouterPlayer();
                    byte btPlayerIndex = reader.ReadByte();
                    int nPlayerID = reader.ReadInt32();
                    byte btEnchantValue = reader.ReadByte();
                    int nScoutCost = reader.ReadInt32();
                    byte IsScoutComplete = reader.ReadByte();
                    data.btPlayerIndex = btPlayerIndex;
                    data.nPlayerID = nPlayerID;
                    data.btEnchantValue = btEnchantValue;
                    data.nScoutCost = nScoutCost;
                    data.IsScoutComplete = IsScoutComplete;
                    scouter.lstPlayerData.Add(data);
                }
                // The scouter is registered first, then selected, and only then is its option
                // state reset; the order keeps selection pointing at the scouter just added.
                scoutMgr.AddScouterInfo(scouter);
                scoutMgr.SetSelectScouter(btScoutKind);
                scoutMgr.ResetSelectedScouterOptionState();
            }
            Result result = new Result(btError);
            return result;
        }
        public static Result OnSend_R_SCOUT_RECRUIT(byte btScoutKind, byte btPlayerIndex)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_SCOUT_RECRUIT))
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);
            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SCOUT_RECRUIT);
            writer.Serialize(btScoutKind);
            writer.Serialize(btPlayerIndex);
            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }
        public static Result OnRecv_A_SCOUT_RECRUIT(PacketRead reader, ref ScoutPlayerInfo info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SCOUT_RECRUIT);
            WaitingUI.Active(false);
            byte btError = reader.ReadByte();
            // Kind, player index, remaining points and the full-inventory flag come before the
            // error check, so the caller's info holds them even on failure. The points are applied
            // only on success.
            info.btScoutKind = reader.ReadByte();
            info.btPlayerIndex = reader.ReadByte();
            info.nRemainPoint = reader.ReadInt64();
            info.IsFullInven = reader.ReadByte();
            if (btError == 0)
            {
                info.nUniqueID = reader.ReadInt32();
                info.nPlayerUID = reader.ReadInt32();
                info.btEnchant = reader.ReadByte();
                info.btRecharter = reader.ReadByte();
                info.nSkillUID = reader.ReadInt32();
                info.nPlayerPrice = reader.ReadInt64();
                info.btRecharterAble = reader.ReadByte();
                userBase.InitPrevExchange();
                userBase.Point_Change(info.nRemainPoint);
                // The player is marked as recruited first, and then the scout list for that kind
                // is broken.
                scoutMgr.CompleteScoutPlayer(info.btScoutKind, info.btPlayerIndex);
                scoutMgr.SetScoutListBreak(info.btScoutKind);
            }
            Result result = new Result(btError);
            return result;
        }
        public static Result OnSend_R_SCOUT_RELEASE(byte btScoutKind)
        {
            // Unlike the other send methods here, this one takes no Packet.Lock, so it never
            // returns Result.Locked, and its reply handler releases none.
            WaitingUI.Active(true);
            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SCOUT_RELEASE);
            writer.Serialize(btScoutKind);
            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }
        public static Result OnRecv_A_SCOUT_RELEASE(PacketRead reader, out byte releaseKind)
        {
            WaitingUI.Active(false);
            byte btError = reader.ReadByte();
            byte btReleaseKind = reader.ReadByte();
            // The out parameter is assigned before the error check, so the caller always learns
            // which kind the reply refers to.
            releaseKind = btReleaseKind;
            if (btError == 0)
            {
                scoutMgr.SetScoutListBreak(btReleaseKind);
                userBase.InitPrevExchange();
            }
            Result result = new Result(btError);
            return result;
        }
        #endregion

        #region Season
        public static Result OnSend_R_SEASON_INFO()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_INFO))
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);
            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_INFO);
            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }
        public static Result OnRecv_A_SEASON_INFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_INFO);
            WaitingUI.Active(false);

            byte btError = reader.ReadByte();

            // Error value 1 is a separate path: the season goes to the Create status and the
            // method returns Result(1, 1001) with nothing else read.
            if (btError == 1)
            {
                seasonMgr.OnStatus(SeasonStatus.Create);

                Result result = new Result(1, 1001);
                return result;
            }
            else if (btError == 0)
            {
                // The entire header is read before any branch, so the 7 and 8 series exits below
                // still consume it.
                int teamID = reader.ReadInt32();

                int currentYear = reader.ReadUInt16();
                int series = reader.ReadByte();
                int seasonLevel = reader.ReadByte();
                int aroundStatus = reader.ReadByte();
                int matchStatus = reader.ReadByte();
                int derbyPlayerPoint = reader.ReadByte();
                int allStarSelectCount = reader.ReadByte();
                int allStarStep = reader.ReadByte();
                int monthlyMissionStep = reader.ReadByte();

                int winLine = reader.ReadByte();
                int missionStep = reader.ReadInt32();

                int missionType = reader.ReadByte();
                int missionDominantInningCount = reader.ReadInt32();

                int missionHittingCount = reader.ReadInt32();
                int missionKillCount = reader.ReadInt32();

                int missionBatting = reader.ReadByte();
                int actionPoint = reader.ReadInt32();

                // Series value 8 moves to the Create status and value 7 moves to Ending. Each
                // returns its own Result code before the season is validated or applied.
                if (series == 8)
                {
                    seasonMgr.OnStatus(SeasonStatus.Create);

                    Result result = new Result(0, 1001);
                    return result;
                }
                else if (series == 7)
                {
                    seasonMgr.OnStatus(SeasonStatus.Ending);

                    Result result = new Result(0, 1002);
                    return result;
                }
                else
                {
                    // When validation fails, the error is logged and the rest is skipped. The
                    // team, player and resume sections stay unread, and the result is still built
                    // from an error byte of 0.
                    if (!Season.Utility.IsVaildSeason(seasonLevel, teamID))
                    {
                        Debug.LogErrorFormat("[SEASON] season(year.{0}, team.{1}) data error!", currentYear, teamID);
                    }
                    else
                    {
                        // Seaosn 클래스 데이터 설정
                        seasonMgr.Start(currentYear, seasonLevel, teamID, false);
                        // Start must come first, since Reset, Result and the setters below act on
                        // the season Start just set up.
                        seasonMgr.Reset((SeasonSeries)series, aroundStatus, (SeasonMatchStatus)matchStatus);
                        // winLine is reduced to a flag; any value of 1 or more passes true.
                        seasonMgr.Result(monthlyMissionStep, allStarStep, winLine >= 1);
                        seasonMgr.SetHRDerby(derbyPlayerPoint);
                        seasonMgr.SetAllStar(allStarSelectCount);
                        seasonMgr.SetActionPoint(actionPoint);

                        // Mission values are passed in a different order from how they were read:
                        // step, type, hitting, kill, dominant inning count, batting.
                        seasonMgr.matchMission.ApplyMission(missionStep, missionType, missionHittingCount, missionKillCount, missionDominantInningCount, missionBatting);

                        //팀 레코드, 결과
                        int resultTeamCount = reader.ReadByte();

                        for (int tempIndex = 0; tempIndex < resultTeamCount; tempIndex++)
                        {
                            int tempTeamID = reader.ReadInt32();

                            byte recordWin = reader.ReadByte();
                            byte recordLose = reader.ReadByte();
                            byte recordDraw = reader.ReadByte();
                            short recordPoint = reader.ReadInt16();

                            byte otherWin = reader.ReadByte();
                            byte otherLose = reader.ReadByte();
                            byte otherDraw = reader.ReadByte();

                            // Server team ids are converted to the client's id before the lookup.
                            // An unknown team is skipped, but its eight fields have already been
                            // read.
                            tempTeamID = seasonMgr.ConvertToUserTeamID(tempTeamID);

                            Team resultTeam = seasonMgr.teamMgr.FindTeam(tempTeamID);

                            if (resultTeam != null)
                            {
                                resultTeam.rankInfo.ApplyTeamRecord(recordWin, recordLose, recordDraw, recordPoint);
                                resultTeam.recordInfo.ApplyOtherRecord(otherWin, otherLose, otherDraw);
                                resultTeam.SetGameCountFromRankInfo();
                            }
                        }

                        // Ranking is recomputed only when at least one team record arrived.
                        if (0 < resultTeamCount)
                        {
                            seasonMgr.teamRanking.ApplyRanking();
                        }

                        //플레이어 상태, 체력
                        int resultPlayerCount = reader.ReadByte();

                        for (int tempIndex = 0; tempIndex < resultPlayerCount; tempIndex++)
                        {
                            // Per player: id, a condition byte cast to ConditionState, and a
                            // 16-bit stamina value. Players without a local card are skipped after
                            // their fields are read.
                            int tempID = reader.ReadInt32();
                            int tempCondition = reader.ReadByte();
                            int tempStamina = reader.ReadInt16();

                            PlayerBase resultPlayer = Manage.Utility.FindPlayerCard(tempID);

                            if (resultPlayer != null)
                            {
                                resultPlayer.condition = (ConditionState)tempCondition;
                                resultPlayer.staminaScaling = tempStamina;
                            }
                        }

                        // The record-loaded status is raised after team and player data are
                        // applied and before the optional resume block is read.
                        seasonMgr.OnStatus(SeasonStatus.Load_MyRecord);

                        // The inning and score block is present only when the match status is 1.
                        // It sets the resume info with both scores.
                        if (matchStatus == 1)
                        {
                            int soloInning = reader.ReadByte();
                            int soloStatus = reader.ReadByte();

                            int scoreMe = reader.ReadInt32();
                            int scoreOpp = reader.ReadInt32();

                            seasonMgr.resumeInfo.SetInning(soloInning, (Match.InningType)soloStatus);
                            seasonMgr.resumeInfo.SetScore(scoreMe, scoreOpp);
                        }
                    }
                }
            }

            Result definelResult = new Result(btError);
            return definelResult;
        }

        public static Result OnSend_R_SEASON_LIST()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_LIST))
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);
            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_LIST);
            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// This reply has no error byte and always returns Result.OK.
        /// </summary>
        public static Result OnRecv_A_SEASON_LIST(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_LIST);
            WaitingUI.Active(false);

            byte newSeasonOpen = 0;
            byte newSeasonLV = 0;
            byte recordLineCount = reader.ReadByte();
            // Each line is added to createInfo; nothing here clears earlier entries first.
            for (int recordLineIndex = 0; recordLineIndex < recordLineCount; recordLineIndex++)
            {
                byte seasonLevel = reader.ReadByte();
                byte canCreate = reader.ReadByte();
                int seasonStartTime = reader.ReadInt32();
                int seasonEndTime = reader.ReadInt32();
                byte bNewSeason = reader.ReadByte();
                // The open flag is set by any line with a non-zero new-season byte, and the level
                // kept is that of the last such line. Flags 0,1,1 on levels 1,2,3 give open = true
                // and level 3.
                if (bNewSeason > 0)
                {
                    newSeasonOpen = 1;
                    newSeasonLV = seasonLevel;
                }

                Season.CreateBaseInfo createInfo = new Season.CreateBaseInfo(seasonLevel, canCreate, seasonStartTime, seasonEndTime);
                seasonMgr.createInfo.AddCreateInfo(createInfo);
            }
            seasonMgr.createInfo.SetNewSeasonOpenState(newSeasonOpen == 1 ? true : false, newSeasonLV);
            return Result.OK;
        }
        public static Result OnSend_R_SEASON_START(SeasonSetInfo setInfo)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_START))
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);
            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_START);
            // Year is written as 16 bits and level as 8 bits, so larger values are truncated by
            // the casts.
            writer.Serialize((ushort)setInfo.seasonYear);
            writer.Serialize((byte)setInfo.seasonLevel);
            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_SEASON_START(PacketRead reader)    // 시작, 재시작
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_START);
            WaitingUI.Active(false);

            byte btError = reader.ReadByte();

            if (btError == 0)
            {
                int teamID = reader.ReadInt32();

                // The header here is shorter than in the season info reply: team, year, level and
                // mission values only.
                int currentYear = reader.ReadUInt16();
                int seasonLevel = reader.ReadByte();

                int missionStep = reader.ReadInt32();
                int missionType = reader.ReadByte();

                int missionHittingCount = reader.ReadInt32();
                int missionKillCount = reader.ReadInt32();

                TeamTotalRecord totalRecord = new TeamTotalRecord(seasonMgr.userTeamID, seasonMgr.userTeamID);
                // BatterRecord.Count ints are read, but only indices below BatterRecord.Type.COUNT
                // are stored. Any extra value is still consumed so the pitcher block starts at the
                // right offset.
                for (int i = 0; i < BatterRecord.Count; i++)
                {
                    int data = reader.ReadInt32();
                    if (i < (int)BatterRecord.Type.COUNT)
                    {
                        totalRecord.batterRecords.SetRecord((BatterRecord.Type)i, data);
                    }
                }

                // All 18 pitcher values are applied: Type.COUNT equals Count, so the test inside this
                // loop is always true.
                for (int i = 0; i < PitcherRecord.Count; i++)
                {
                    int data = reader.ReadInt32();
                    if (i < (int)PitcherRecord.Type.COUNT)
                    {
                        totalRecord.pitcherRecords.SetRecord((PitcherRecord.Type)i, data);
                    }
                }

                // Win, lose and draw totals follow the two record blocks as three ints.
                OtherRecord other = new OtherRecord();
                other.winCount = reader.ReadInt32();
                other.loseCount = reader.ReadInt32();
                other.drawCount = reader.ReadInt32();

                // On invalid data Unity's Debug.Break pauses the editor, nothing is applied, and
                // the Result is still built from an error byte of 0.
                if (!Season.Utility.IsVaildSeason(seasonLevel, teamID))
                {
                    Debug.LogErrorFormat("[SEASON] season(level.{0}, team.{1}) data error!", seasonLevel, teamID);
                    Debug.Break();
                }
                else
                {
                    // Stamina is filled before the season starts, so the new season begins with
                    // rested players.
                    Season.Utility.ApplyFillFullStamina();

                    seasonMgr.Start(currentYear, seasonLevel, teamID, true);
                    // A fresh start always resets to the pennant race with round 0 and a waiting
                    // match. The mission gets zero for the dominant inning and batting values,
                    // which this reply does not carry.
                    seasonMgr.Reset(SeasonSeries.PennantRace, 0, SeasonMatchStatus.Waiting);
                    seasonMgr.matchMission.ApplyMission(missionStep, missionType,
                                  missionHittingCount, missionKillCount, 0, 0);
                    // The user team is looked up after Start, so it uses the team id Start just
                    // applied.
                    Team teamTemp = seasonMgr.teamMgr.FindTeam(seasonMgr.userTeamID);
                    if (teamTemp == null)
                    {
                        Debug.LogErrorFormat("[SEASON] user team({0}) find is failed!", seasonMgr.userTeamID);
                        Debug.Break();
                    }
                    else
                    {
                        teamTemp.SetTotalSeasonRecord(totalRecord);
                        teamTemp.SetTotalSeasonResult(other);
                    }

                    // The status becomes Playing only if the first round can be applied; otherwise
                    // an error is logged and the editor is paused.
                    if (seasonMgr.ApplyNextRound())
                    {
                        seasonMgr.OnStatus(SeasonStatus.Playing);
                    }
                    else
                    {
                        Debug.LogError("!!!--ERROR--!!!");
                        Debug.Break();
                    }
                }
            }

            Result definelResult = new Result(btError);
            return definelResult;
        }

        /// <summary>
        /// Sends an empty round request under its own lock with the waiting overlay shown. The
        /// reply handling is not part of this class section.
        /// </summary>
        public static Result OnSend_R_SEASON_ROUND()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_ROUND))
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);
            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_ROUND);
            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }
        #endregion
    }
}
