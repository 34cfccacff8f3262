/*
 * Encodes client requests and decodes server replies for the home-run mode, item use and deletion,
 * card, package, money-pack and piece-box opening, uniform change, item exchange and mail, and
 * applies the results to the shared managers (homerunMgr, itemMgr, cardMgr, userBase and others).
 * Each R_ sender takes a per-protocol lock with Packet.Lock, shows the waiting UI, writes fields
 * in a fixed order and sends. The matching A_ handler releases that lock, hides the UI and reads
 * the reply in exactly the order the server writes it. The N_ sender skips lock and UI, and E_
 * handlers take no lock. Because the reader is sequential, every field must be read even when its
 * value is unused, or all later fields shift.
 */
using System;
using System.Collections.Generic;
using Homerun;
using Manage;
using UnityEngine;

namespace Net
{
    public static partial class GProtocol
    {
        #region 타가트모드
        /// <summary>
        /// 타가트 모드 입장권 정보 요청
        /// </summary>
        public static Result OnSend_R_HOMERUNMODE_TICKET()
        {
            // When Packet.Lock returns false for this protocol type the method returns
            // Result.Locked at once, before the waiting UI is shown or a packet is built;
            // OnRecv_A_HOMERUNMODE_TICKET releases the same type with Packet.Unlock.
            if (!Packet.Lock(PROTOCOL_TYPE.R_HOMERUNMODE_TICKET))
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_HOMERUNMODE_TICKET);
            // SendPacketEx's boolean is the only failure signal: false maps to Result.Failed and
            // true to Result.OK, the same mapping that ends every sender in this class.
            bool send = pw.SendPacketEx(false);
            return (send == false) ? Result.Failed : Result.OK;
        }

        /// <summary>
        /// 타가트 모드 입장권 정보 응답
        /// </summary>
        public static Result OnRecv_A_HOMERUNMODE_TICKET(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_HOMERUNMODE_TICKET);
            WaitingUI.Active(false);

            // The reply has no result byte; its only field is the free ticket count, written
            // straight into the BaseInfo object owned by homerunMgr.
            BaseInfo info = homerunMgr.GetBaseInfo();
            info.freeTicketCount = reader.ReadInt32();
            return Result.OK;
        }

        /// <summary>
        /// 타가트 모드 게임 시작 요청 패킷
        /// </summary>
        public static Result OnSend_R_HOMERUNMODE_START(GameSetInfo info)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_HOMERUNMODE_START))
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_HOMERUNMODE_START);
            // Four flag bytes, 1 for a selected buff and 0 otherwise, go out in the order Power,
            // Combo_Add, Combo_Shield, Time; OnRecv_A_HOMERUNMODE_START reads four bytes back and
            // casts their index 0 to 3 to BuffItemEffectType, so the two orders are tied by the
            // enum's values.
            pw.Serialize(	info.selectBuffItemInfo.GetBuffItemState(BuffItemEffectType.Buff_Power)			? (byte)1 : (byte)0);
            pw.Serialize(	info.selectBuffItemInfo.GetBuffItemState(BuffItemEffectType.Buff_Combo_Add)		? (byte)1 : (byte)0);
            pw.Serialize(	info.selectBuffItemInfo.GetBuffItemState(BuffItemEffectType.Buff_Combo_Shield)	? (byte)1 : (byte)0);
            pw.Serialize(	info.selectBuffItemInfo.GetBuffItemState(BuffItemEffectType.Buff_Time)			? (byte)1 : (byte)0);
            // The special ball group comes from homerunMgr rather than from the info argument, and
            // is followed by the buff costs in points and then in cash.
            pw.Serialize(	homerunMgr.GetSpecialBallInfo().specialBallGroupID);  

            pw.Serialize(homerunMgr.GetBuffItemCost(E_GAME_MONEY.eGM_POINT));
            pw.Serialize(homerunMgr.GetBuffItemCost(E_GAME_MONEY.eGM_CASH));
            bool send = pw.SendPacketEx(false);
            return (send == false) ? Result.Failed : Result.OK;
        }

        /// <summary>
        /// 타가트 모드 게임 시작 응답 패킷
        /// </summary>
        public static Result OnRecv_A_HOMERUNMODE_START(PacketRead reader)
        {
            // The lock here is released under R_HOMERUNMODE_START, the same type the send side
            // takes it under; every other pair in this file locks and unlocks with the same
            // R_ type.
            Packet.Unlock(PROTOCOL_TYPE.R_HOMERUNMODE_START);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();
            // Only a result of 0 carries buff states and balances; any other value is handed back
            // in the Result with nothing more read.
            if (result == 0)
            {
                GameSetInfo setInfo = homerunMgr.GetGameSetInfo();
                if (setInfo == null)
                {
                    // A missing GameSetInfo logs, pauses the editor through Debug.Break and
                    // returns a Result built from 0 and 2001, leaving the buff and balance fields
                    // unread.
                    Debug.LogError("!!!--ERROR--!!!");
                    Debug.Break();
                    return new Result(0, 2001);
                }

                for (int i = 0; i < 4; i++)
                {
                    byte state = reader.ReadByte();
                    // A byte equal to 1 turns the buff at index i on; any other value turns it
                    // off.
                    setInfo.ActiveBuffItem((BuffItemEffectType)i, (state == 1) ? true : false);
                }

                // InitPrevExchange runs before the balance changes, the order every money-updating
                // handler in this class keeps.
                userBase.InitPrevExchange();
                long remainPoint = reader.ReadInt64();
                long remainCash = reader.ReadInt64();
                // Balances are applied only when strictly positive, so 0 leaves the local value
                // unchanged; e.g. remainPoint 1500 with remainCash 0 updates points only.
                if (0 < remainPoint)
                    userBase.Point_Change(remainPoint);
                if (0 < remainCash)
                    userBase.Cash_Change(remainCash);
            }
            return new Result(result);
        }

        /// <summary>
        /// 타도과정 데이터 패킷
        /// </summary>
        public static Result OnSend_R_HOMERUNMODE_END(int recordPoint, int recordHomrun, int recordCombo, int recordDistance, int playerInvenUID, int[] specialBallList)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_HOMERUNMODE_END))
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_HOMERUNMODE_END);
            // Five ints in the order point, homerun, combo, distance and player inventory UID
            // precede the ball list.
            pw.Serialize(recordPoint);
            pw.Serialize(recordHomrun);
            pw.Serialize(recordCombo);
            pw.Serialize(recordDistance);
            pw.Serialize(playerInvenUID);
            // The element count is written as one byte ahead of the ints; the cast keeps the low 8
            // bits of the array length, and the loop then writes every element of specialBallList.
            int count = specialBallList.Length;
            pw.Serialize((byte)count);

            for (int i = 0; i < count; i++)
            {
                pw.Serialize(specialBallList[i]);
            }
            bool send = pw.SendPacketEx(false);
            return (send == false) ? Result.Failed : Result.OK;
        }

        /// <summary>
        /// 타도과정 데이터 패킷
        /// </summary>
        public static Result OnRecv_A_HOMERUNMODE_END(PacketRead reader, ref ResultInfo resultInfo, ref RewardInfo rewardInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_HOMERUNMODE_END);
            WaitingUI.Active(false);
            byte result = reader.ReadByte();

            if (result == 0)
            {
                // resultInfo and rewardInfo are replaced by objects homerunMgr owns, so the caller
                // receives those shared instances and edits through them reach the manager's data.
                resultInfo = homerunMgr.GetResult();
                if (resultInfo == null)
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    Debug.Break();
                    return new Result(0, 2001);
                }

                // The server's confirmed totals arrive in the same point, homerun, combo, distance
                // order the request used.
                int point   = reader.ReadInt32();
                int homerun = reader.ReadInt32();
                int combo   = reader.ReadInt32();
                int distance= reader.ReadInt32();

                if (resultInfo != null)
                    resultInfo.Refresh(point, homerun, combo, distance);

                rewardInfo = homerunMgr.GetRewardInfo();
                if (rewardInfo == null)
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    Debug.Break();
                    // A missing reward container returns a Result built from 0 and 2002, after
                    // resultInfo has already been refreshed.
                    return new Result(0, 2002);
                }

                // rewardInfo is cleared before filling so rewards from an earlier round do not
                // stay in the list.
                rewardInfo.Clear();
                userBase.InitPrevExchange();

                // Money and cash rewards become reward items through the item table entry for the
                // GameMoney or Cash category; a zero or negative amount, a missing entry or an
                // invalid unit adds nothing.
                int rewardMoney = reader.ReadInt32();
                int rewardCash  = reader.ReadInt32();
                if (0 < rewardMoney)
                {
                    ItemTBLData data = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.GameMoney);
                    if (data != null)
                    {
                        ItemUnitEx unitEx = new ItemUnitEx(data.uID, rewardMoney);
                        if (unitEx.isValid)
                            rewardInfo.AddRewardItem(unitEx);
                    }
                }

                if (0 < rewardCash)
                {
                    ItemTBLData data = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.Cash);
                    if (data != null)
                    {
                        ItemUnitEx unitEx = new ItemUnitEx(data.uID, rewardCash);
                        if (unitEx.isValid)
                            rewardInfo.AddRewardItem(unitEx);
                    }
                }

                // The remaining balances follow the reward amounts and are read whatever those
                // amounts were, keeping the stream aligned for the item list after them.
                long remianPoint = reader.ReadInt64();
                long remianCash = reader.ReadInt64();
                if (0 < remianPoint)
                    userBase.Point_Change(remianPoint);
                if (0 < remianCash)
                    userBase.Cash_Change(remianCash);

                // Up to 255 extra rewards follow, each an item id and amount pair; pairs whose
                // ItemUnitEx reports invalid are read and dropped.
                byte itemCount = reader.ReadByte();
                for (byte i = 0; i < itemCount; i++)
                {
                    int itemUID   = reader.ReadInt32();
                    int itemAmount = reader.ReadInt32();
                    ItemUnitEx unitEx = new ItemUnitEx(itemUID, itemAmount);
                    if (unitEx.isValid)
                        rewardInfo.AddRewardItem(unitEx);
                }
            }
            return new Result(result);
        }

        /// <summary>
        /// 타도과정 주간 랭킹
        /// </summary>
        public static Result OnRecv_E_HOMERUNMODE_REWARD(PacketRead reader)
        {
            // This handler takes no lock and leaves the waiting UI alone, unlike the A_ handlers;
            // it fills the WeeklyRewardInfo owned by homerunMgr after clearing it.
            WeeklyRewardInfo info = homerunMgr.GetWeeklyRewardInfo();
            if (info == null)
            {
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();
                return new Result(0, 2001);
            }

            info.Clear();

            int weeklyIndex  = reader.ReadInt32();          //< 주간 랭킹 보상 인덱스
            info.SetRewardWeeklyIndex(weeklyIndex);
            int rank         = reader.ReadInt32();          //< 순위
            int homerun      = reader.ReadInt32();          //< 타도수
            // The score and the following byte are read only to advance the reader; the stored
            // record holds just the homerun count and rank.
            reader.ReadInt32();          //< 점수

            reader.ReadByte(); // dataExist
            RankRecordInfo info1 = new RankRecordInfo(homerun, rank);
            info.AddMyRecord(info1);

            int rewardMoney = reader.ReadInt32();
            info.SetRewardMoney(rewardMoney);
            // The remaining point field is present only when rewardMoney is positive: for
            // rewardMoney 0 no Int64 is read and the next byte is already the item count, so this
            // branch shapes the packet layout, not just the update.
            if (0 < rewardMoney)
            {
                userBase.InitPrevExchange();
                long remianPoint = reader.ReadInt64();
                if (0 < remianPoint)
                    userBase.Point_Change(remianPoint);
            }

            byte itemCount = reader.ReadByte();
            for (byte i = 0; i < itemCount; i++)
            {
                int itemUID   = reader.ReadInt32();
                int itemAmount = reader.ReadInt32();
                ItemUnitEx unitEx = new ItemUnitEx(itemUID, itemAmount);
                if (unitEx.isValid)
                    info.AddRewardItemInfo(unitEx);
            }
            return Result.OK;
        }

        /// <summary>
        /// 타도과정 실시간 데이터 패킷
        /// </summary>
        public static Result OnSend_N_HOMERUNMODE_DATA(int point, bool isHomerun, int combo, int distance)
        {
            // Sent without a lock or waiting UI, so repeated calls during play are never refused
            // with Result.Locked.
            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.N_HOMERUNMODE_DATA);
            pw.Serialize(point);
            // The homerun flag goes out as the int 0 or 1 produced by the conditional, not as a
            // byte.
            pw.Serialize(isHomerun == false ? 0 : 1);
            pw.Serialize(combo);
            pw.Serialize(distance);
            bool send = pw.SendPacketEx(false);
            return (send == false) ? Result.Failed : Result.OK;
        }
        #endregion

        #region ITEM
        /// <summary>
        /// Requests use of nUseCount units of the inventory item nItemUniqueID; OnRecv_A_ITEM_USE
        /// releases the R_ITEM_USE lock and applies the reply.
        /// </summary>
        public static Result OnSend_R_ITEM_USE(int nItemUniqueID, int nUseCount)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_ITEM_USE))
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_ITEM_USE);
            pw.Serialize(nItemUniqueID);
            pw.Serialize(nUseCount);
            bool send = pw.SendPacketEx(false);
            return (send == false) ? Result.Failed : Result.OK;
        }

        public static Result OnRecv_A_ITEM_USE(PacketRead reader, ref ItemUseInfo useInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_ITEM_USE);
            WaitingUI.Active(false);

            // Result, unique id, remaining count and the nextPacket flag are all read before
            // branching, so the layout is fixed whatever the result; useInfo is set only for
            // results 0 and 3.
            byte result = reader.ReadByte();
            int nItemUniqueID = reader.ReadInt32();
            int nRemainCount = reader.ReadInt32();
            byte nextPacket = reader.ReadByte();

            // When nextPacket is 1 the waiting UI hidden a few lines above is shown again, keeping
            // the overlay up while a further packet is expected.
            if (nextPacket == 1)
                WaitingUI.Active(true);

            switch (result)
            {
            case 0:
            case 3:
            // 성공, 성공 자동 사용 -> 남아 있는 수량이 0이면, uids의 갯수는 0이다.
                {
                    ItemData data = null;
                    // A unique id the item manager cannot find logs and returns a Result built
                    // from the server's result and 1001, leaving useInfo and the stack unchanged.
                    if (!itemMgr.GetItemByUniqueID(nItemUniqueID, out data))
                    {
                        Debug.LogErrorFormat("Item unique id({0}) find failed!", nItemUniqueID);
                        return new Result(result, 1001);
                    }

                    useInfo = new ItemUseInfo();
                    useInfo.useItemID = data.nItemID;
                    // useCount is taken from the stack held in data before ChangeItemCount is
                    // called with the remainder; e.g. nStackCount 5 and nRemainCount 3 give
                    // useCount 2.
                    useInfo.useCount = data.nStackCount - nRemainCount;
                    useInfo.remainCount = nRemainCount;
                    itemMgr.ChangeItemCount(nItemUniqueID, nRemainCount);
                }
                break;
            }
            return new Result(result);
        }
        
        public static Result OnSend_R_ITEM_DELETE(int nItemUniqueID, int nDeleteCount)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_ITEM_DELETE))
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_ITEM_DELETE);
            pw.Serialize(nItemUniqueID);
            pw.Serialize(nDeleteCount);
            bool send = pw.SendPacketEx(false);
            return (send == false) ? Result.Failed : Result.OK;
        }

        /// <summary>
        /// Unlike item use, the delete reply takes the deleted count from the packet instead of
        /// deriving it, and its fields are read only when result is 0.
        /// </summary>
        public static Result OnRecv_A_ITEM_DELETE(PacketRead reader, ref ItemUseInfo useInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_ITEM_DELETE);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();
            if (result == 0)
            {
                int itemUID = reader.ReadInt32();
                int deleteCount = reader.ReadInt32();
                int remainCount = reader.ReadInt32();

                ItemData data = null;
                if (!itemMgr.GetItemByUniqueID(itemUID, out data))
                {
                    Debug.LogErrorFormat("Item unique id({0}) find failed!", itemUID);
                    return new Result(0, 1001);
                }

                useInfo = new ItemUseInfo();
                useInfo.useItemID = data.nItemID;
                useInfo.useCount = deleteCount;
                useInfo.remainCount = remainCount;
                itemMgr.ChangeItemCount(itemUID, remainCount);
            }
            return new Result(result);
        }
        
        public static Result OnRecv_E_CARD_OPEN(PacketRead reader, out CardOpenInfo openInfo)
        {
            WaitingUI.Active(false);
            // openInfo is created before anything is read so the out parameter is always assigned;
            // each card record is read in full even when BuildCard returns null, so later cards
            // stay aligned.
            openInfo = new CardOpenInfo(10);

            openInfo.openItemID = reader.ReadInt32();

            int cardCount = reader.ReadByte();
            for (int i = 0; i < cardCount; i++)
            {
                int uid = reader.ReadInt32();
                int kind = reader.ReadInt32();
                int level = reader.ReadByte();
                int remainRecharger = reader.ReadByte();
                int skillUID = reader.ReadInt32();
                long price = reader.ReadInt64();
                byte rentalState = reader.ReadByte();
                PlayerBase player = cardMgr.BuildCard(uid, kind, level);
                if (player != null)
                {
                    // Built cards start unlocked with zero training EXP and points, take recharge,
                    // rental, skill and price from the packet, and are passed to
                    // collectionMgr.CheckingCard after being listed.
                    player.trainingEXP = 0;
                    player.trainingPoint = 0;
                    player.remainRecharter = remainRecharger;
                    player.SetRentalState(rentalState);
                    player.isLock = false;
                    player.skillUID = skillUID;
                    player.price = price;
                    openInfo.obtainCards.Add(player);
                    collectionMgr.CheckingCard(player);
                }
            }
            // A result that isValid rejects returns a Result built from 0 and 1001, while openInfo
            // is still handed back to the caller.
            if (!openInfo.isValid)
                return new Result(0, 1001);

            return Result.OK;
        }

        public static Result OnRecv_E_PACKAGE_OPEN(PacketRead reader, out ItemOpenInfo openInfo)
        {
            WaitingUI.Active(false);
            openInfo = new ItemOpenInfo(8);
            
            // The package reply holds three lists (display items, inventory items with UIDs, and
            // equipment) followed by balances and the opened item id.
            byte packageType = reader.ReadByte();
            byte itemCount = reader.ReadByte();
            for (int i = 0; i < itemCount; i++)
            {
                // First list: id and count pairs shown to the user; they go into obtainItems only
                // and not into the inventory.
                int itemID = reader.ReadInt32();
                int itemCount_ = reader.ReadInt32();

                ItemUnitEx unitEx = new ItemUnitEx(itemID, itemCount_);
                if (unitEx.isValid)
                    openInfo.obtainItems.Add(unitEx);
            }

            itemCount = reader.ReadByte();
            for (int i = 0; i < itemCount; i++)
            {
                int itemUID = reader.ReadInt32();
                int itemID = reader.ReadInt32();
                int itemCount_ = reader.ReadInt32();
                // Second list: items with inventory UIDs; the ItemUnitEx is built only to test
                // isValid, and valid entries go to itemMgr.AddItem, not to obtainItems.
                ItemUnitEx unitEx = new ItemUnitEx(itemID, itemCount_);
                if (unitEx.isValid)
                    itemMgr.AddItem(itemUID, itemID, itemCount_);
            }

            byte equipCount = reader.ReadByte();
            for (int i = 0; i < equipCount; i++)
            {
                int equipUID = reader.ReadInt32();
                int equipKind = reader.ReadInt32();
                int charUID = reader.ReadInt32();
                byte enchantLevel = reader.ReadByte();
                // Equipment goes straight to the EquipManager singleton and is not recorded in
                // openInfo.
                EquipBase equip = new EquipBase(equipUID, equipKind, charUID, enchantLevel);
                if (equip != null)
                {
                    Singleton<EquipManager>.Inst.AddEquip(equip);
                }
            }

            // Three Int32 fields are skipped to advance the reader; the balances kept on openInfo
            // are the Int64 fields after them.
            reader.ReadInt32(); // distributeLevel
            reader.ReadInt32(); // remainPoint
            reader.ReadInt32(); // remainCash
            openInfo.remainPoint = reader.ReadInt64();
            openInfo.remainCash = reader.ReadInt64();
            openInfo.remainMileage = reader.ReadInt64();
            
            // The opened item id sits at the end of this packet, unlike the card and piece-box
            // replies where it comes first.
            openInfo.openItemID = reader.ReadInt32();
            openInfo.packageType = packageType;

            if (!openInfo.isValid)
                return new Result(0, 1001);

            return Result.OK;
        }

        public static Result OnRecv_E_MONEYPACK_OPEN(PacketRead reader, out ItemOpenInfo openInfo)
        {
            WaitingUI.Active(false);
            openInfo = new ItemOpenInfo(1);

            // Layout is gained money, remaining point, then opened item id; a positive gain
            // becomes one GameMoney item entry when the table entry exists.
            int gainMoney = reader.ReadInt32();
            openInfo.remainPoint = reader.ReadInt64();
            openInfo.openItemID = reader.ReadInt32();

            if (0 < gainMoney)
            {
                ItemTBLData data = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.GameMoney);
                if (data != null)
                    openInfo.obtainItems.Add(new ItemUnitEx(data.uID, gainMoney));
            }

            if (!openInfo.isValid)
                return new Result(0, 1001);
            return Result.OK;
        }

        public static Result OnRecv_E_PIECEBOX_OPEN(PacketRead reader, out ItemOpenInfo openInfo)
        {
            WaitingUI.Active(false);
            openInfo = new ItemOpenInfo(8);
            openInfo.openItemID = reader.ReadInt32();

            // Each player record adds pieceCount entries, one ItemUnitEx per piece built from
            // pieceItemID and playerKind; e.g. pieceCount 3 yields three entries. Records whose
            // kind is not in PlayerTBL, or whose piece item id is not positive, add nothing but
            // are still read.
            byte playerCount = reader.ReadByte();
            for (byte i = 0; i < playerCount; i++)
            {
                int playerKind = reader.ReadInt32();
                UInt16 pieceCount = reader.ReadUInt16();
                PlayerData playerData = PlayerTBL.GetData(playerKind);
                if (playerData != null)
                {
                    int pieceItemID = PlayerDefineKindTBL.GetPieceItemID(playerData.kind);
                    if (0 < pieceItemID)
                    {
                        for (int j = 0; j < pieceCount; j++)
                        {
                            ItemUnitEx unitEx = new ItemUnitEx(pieceItemID, playerKind);
                            if (unitEx.isValid)
                                openInfo.obtainItems.Add(unitEx);
                        }
                    }
                }
            }

            // The money gain and remaining point follow the player list; a positive gain is added
            // as one GameMoney entry.
            int gainMoneyCount = reader.ReadInt32();
            openInfo.remainPoint = reader.ReadInt64();

            if (0 < gainMoneyCount)
            {
                ItemTBLData data = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.GameMoney);
                if (data != null)
                    openInfo.obtainItems.Add(new ItemUnitEx(data.uID, gainMoneyCount));
            }
            if (!openInfo.isValid)
                return new Result(0, 1001);
            return Result.OK;
        }

        /// <summary>
        /// 클럽복 착용 요청 패킷
        /// </summary>
        public static Result OnSend_R_TEAM_CHANGE(byte SelectTeamNo, int itemInvenUID)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_TEAM_CHANGE))
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_TEAM_CHANGE);
            pw.Serialize(SelectTeamNo);
            pw.Serialize(itemInvenUID);
            bool send = pw.SendPacketEx(false);
            return (send == false) ? Result.Failed : Result.OK;
        }

        /// <summary>
        /// 클럽복 착용 응답 패킷
        /// </summary>
        public static Result OnRecv_A_TEAM_CHANGE(PacketRead reader, out int OldTeam)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAM_CHANGE);
            WaitingUI.Active(false);

            // OldTeam is set to 0 first so the out parameter has a value on failure; on success it
            // receives the team number held before the update.
            OldTeam = 0;
            byte result = reader.ReadByte();
            if (result == 0)
            {
                byte nTeamNo = reader.ReadByte();
                int itemInvenUID = reader.ReadInt32();
                int uniformEffectValue = reader.ReadInt32();
                OldTeam = userBase.TeamNo;
                userBase.TeamNo = nTeamNo;
                userBase.InitPrevExchange();
                // The inventory entry named by itemInvenUID is set to uniformEffectValue through
                // ChangeItemCount.
                itemMgr.ChangeItemCount(itemInvenUID, uniformEffectValue);
            }
            return new Result(result);
        }

        /// <summary>
        /// 아이템 교환 정보 요청
        /// </summary>
        public static Result OnSend_R_ITEM_EXCHANGE_INFO()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_ITEM_EXCHANGE_INFO))
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_ITEM_EXCHANGE_INFO);
            bool send = pw.SendPacketEx(false);
            return (send == false) ? Result.Failed : Result.OK;
        }

        /// <summary>
        /// 아이템 교환 정보 응답
        /// </summary>
        public static Result OnRecv_A_ITEM_EXCHANGE_INFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_ITEM_EXCHANGE_INFO);
            WaitingUI.Active(false);

            // A fresh ExchangeInfo is built from the reply and handed to ItemExchangeManager.Apply
            // only after both lists are parsed.
            ExchangeInfo info = new ExchangeInfo();

            // 아이템 교환UID, 갯수
            byte nCount = reader.ReadByte();
            for (int i = 0; i < nCount; ++i)
            {
                ExchangeItemInfo item = new ExchangeItemInfo();
                item.nExchangeUID = reader.ReadInt32();
                item.nCount = reader.ReadInt16();
                info.Itemlist.Add(item);
            }

            // 이벤트 아이템 정보
            nCount = reader.ReadByte();
            for (int j = 0; j < nCount; ++j)
            {
                ExchangeEventItemInfo item = new ExchangeEventItemInfo();
                item.nSeq = reader.ReadInt32();
                item.nRemainSecond = reader.ReadInt32();
                item.nRewardItem = reader.ReadInt32();
                item.nMaxCount = reader.ReadInt16();
                item.nCost = reader.ReadInt32();
                item.nCount = reader.ReadInt16();

                // Every event entry carries exactly four material slots, each an item UID and
                // count, read into index k of the two arrays.
                for (int k = 0; k < 4; ++k)
                {
                    item.nMatItemUID[k] = reader.ReadInt32();
                    item.nMatItemCount[k] = reader.ReadInt32();
                }
                info.eventItemlist.Add(item);
            }
            Singleton<ItemExchangeManager>.Inst.Apply(info);
            return Result.OK;
        }

        /// <summary>
        /// 아이템 교환 요청
        /// </summary>
        public static Result OnSend_R_ITEM_EXCHANGE(byte isevnnt, int exchangeUID, int count, int[] invenid)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_ITEM_EXCHANGE))
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_ITEM_EXCHANGE);
            pw.Serialize(isevnnt);
            pw.Serialize(exchangeUID);
            // The count is written as a 16-bit short, matching the Int16 exchange count the reply
            // reads back.
            pw.Serialize((short)count);

            // Zero entries in invenid are skipped; they are counted first because the count byte
            // must precede the ids, e.g. {12, 0, 7} writes count 2 and then 12 and 7.
            int invenCount = 0;
            for (int i = 0; i < invenid.Length; ++i)
            {
                if (invenid[i] != 0)
                    ++invenCount;
            }
            pw.Serialize((byte)invenCount);

            for (int i = 0; i < invenid.Length; ++i)
            {
                if (invenid[i] != 0)
                    pw.Serialize(invenid[i]);
            }
            
            bool send = pw.SendPacketEx(false);
            return (send == false) ? Result.Failed : Result.OK;
        }
        
        /// <summary>
        /// 아이템 교환 응답
        /// </summary>
        public static Result OnRecv_A_ITEM_EXCHANGE(PacketRead reader, out ExchangeResultInfo exchangeinfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_ITEM_EXCHANGE);
            WaitingUI.Active(false);
            // exchangeinfo is created up front so the out parameter is always assigned, staying
            // empty when result is not 0.
            exchangeinfo = new ExchangeResultInfo();

            // 0 교환 성공, 1 내돈 부족, 2 해당 아이템 갯수 부족, 3 교환 정보 불일치)
            byte result = reader.ReadByte();
            if (result == 0)
            {
                exchangeinfo.nExchangeUID = reader.ReadInt32();
                exchangeinfo.nExchangeCount = reader.ReadInt16();
                exchangeinfo.nRewardItemUID = reader.ReadInt32();
                exchangeinfo.nRemainGold = reader.ReadInt64();

                // The material count byte sizes both loops: the first reads UID, count and
                // inventory id per material into index i, and the second consumes each material
                // from the inventory after the balance update.
                var count = reader.ReadByte();
                for (int i = 0; i < count; ++i)
                {
                    exchangeinfo.nMatItemUID[i] = reader.ReadInt32();
                    exchangeinfo.nMatItemCount[i] = reader.ReadInt32();
                    exchangeinfo.nMatItemInvenID[i] = reader.ReadInt32();
                }

                userBase.InitPrevExchange();
                // The remaining gold is applied whatever its value, unlike the homerun handlers,
                // which skip non-positive balances.
                userBase.Point_Change(exchangeinfo.nRemainGold);

                for (int i = 0; i < count; ++i)
                {
                    itemMgr.UseItem(exchangeinfo.nMatItemInvenID[i], exchangeinfo.nMatItemCount[i]);
                }

                Singleton<ItemExchangeManager>.Inst.Refresh(exchangeinfo);
            }
            return new Result(result);
        }

        
        public static Result OnSend_R_MAIL_LIST(int page)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_MAIL_LIST))
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_MAIL_LIST);
            // The page number goes out as a single byte.
            pw.Serialize((byte)page);
            bool send = pw.SendPacketEx(false);
            return (send == false) ? Result.Failed : Result.OK;
        }

        public static Result OnRecv_A_MAIL_LIST(PacketRead reader, out MailRecvInfo recvInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_MAIL_LIST);
            WaitingUI.Active(false);

            // The result byte is read and ignored; the mail list is parsed and Result.OK returned
            // whatever it holds.
            reader.ReadByte(); // result
            int     nMaxCount   = reader.ReadInt32();
            byte    nCurrentCount = reader.ReadByte();

            recvInfo = new MailRecvInfo(nMaxCount, nCurrentCount);

            // Each mail record is mail UID, type, item UID, item count, condition byte and
            // remaining hours as Int16.
            for (byte i = 0; i < nCurrentCount; ++i)
            {
                MailData data = new MailData();
                data.nMailUID       = reader.ReadInt32();
                data.nMailType      = reader.ReadInt32();
                data.nItemUID       = reader.ReadInt32();
                data.nItemCount     = reader.ReadInt32();
                data.btConditionValue = reader.ReadByte();
                data.wRemainHour    = reader.ReadInt16();
                recvInfo.Add(data);
            }

            //이벤트 용벌 체크
            int playerPieceEventRemainTime = reader.ReadInt32();

            // A positive remaining time replaces any existing PlayerPiece event, which is removed
            // first so only one entry of that type is kept; 0 or less leaves any current event as
            // it is.
            if(playerPieceEventRemainTime > 0)
            {
                SpecialEvent eventData = new SpecialEvent(DynamicEvent.Type.PlayerPiece, playerPieceEventRemainTime);
                if(dyncEventMgr.GetEventData(DynamicEvent.Type.PlayerPiece) != null)
                    dyncEventMgr.RemoveEventData(DynamicEvent.Type.PlayerPiece);
                dyncEventMgr.AddEvent(eventData.type, eventData);
            }

            return Result.OK;
        }

        public static Result OnSend_R_MAIL_DELETE(int mailUID)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_MAIL_DELETE))
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_MAIL_DELETE);
            pw.Serialize(mailUID);
            bool send = pw.SendPacketEx(false);
            return (send == false) ? Result.Failed : Result.OK;
        }

        /// <summary>
        /// mailUID is overwritten only on success, so on failure the caller keeps the value it
        /// passed in.
        /// </summary>
        public static Result OnRecv_A_MAIL_DELETE(PacketRead reader, ref int mailUID)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_MAIL_DELETE); 
            WaitingUI.Active(false);

            byte result = reader.ReadByte();
            if (result == 0)
            {
                mailUID = reader.ReadInt32();
            }
            return new Result(result);
        }

        public static Result OnSend_R_MAIL_RECV(List<MailData> lstMail)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_MAIL_RECV))
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_MAIL_RECV);
            // The mail count is one byte; each mail is written as type, item UID, item count, mail
            // UID and condition byte, an order that differs from the one A_MAIL_LIST reads.
            pw.Serialize((byte)lstMail.Count);
            for (int i = 0; i < lstMail.Count; ++i)
            {
                MailData data = lstMail[i];
                pw.Serialize(data.nMailType);
                pw.Serialize(data.nItemUID);
                pw.Serialize(data.nItemCount);
                pw.Serialize(data.nMailUID);
                pw.Serialize(data.btConditionValue);
            }
            bool send = pw.SendPacketEx(false);
            return (send == false) ? Result.Failed : Result.OK;
        }

        public static Result OnRecv_A_MAIL_RECV(PacketRead reader, ref MailOpenInfo openInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_MAIL_RECV);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();
            if (result == 0)
            {
                // On success a new MailOpenInfo replaces the caller's, and the five section
                // readers must run in this order because each consumes its own stretch of the
                // packet.
                openInfo = new MailOpenInfo();
                OnRead_A_MAIL_RECV_MONEY(reader, openInfo);
                OnRead_A_MAIL_RECV_UIDs(reader, openInfo);
                OnRead_A_MAIL_RECV_ITEMs(reader, openInfo);
                OnRead_A_MAIL_RECV_PLAYERs(reader, openInfo);
                OnRead_A_MAIL_RECV_EQUIPs(reader, openInfo);
            }
            return new Result(result);
        }

        static void OnRead_A_MAIL_RECV_MONEY(PacketRead reader, MailOpenInfo openInfo)
        {
            // Obtained amounts are Int32 and remaining balances Int64; the balances are applied
            // after InitPrevExchange without any check, zeros included.
            int obtainPoint = reader.ReadInt32();
            int obtainCash  = reader.ReadInt32();
            int obtainMileage = reader.ReadInt32();

            long remainPoint = reader.ReadInt64();
            long remainCash  = reader.ReadInt64();
            long remainMileage = reader.ReadInt64();
          
            userBase.InitPrevExchange();
            userBase.Point_Change(remainPoint);
            userBase.Cash_Change(remainCash);
            userBase.Mileage_Change(remainMileage);
            
            openInfo.SetObtainMoney(obtainPoint, obtainCash, obtainMileage);
            openInfo.SetRamainMoney(remainPoint, remainCash, remainMileage);

            // Positive obtained amounts also appear as item entries found by category (GameMoney,
            // Cash, Mileage), alongside the raw totals set just above.
            if (0 < obtainPoint)
            {
                ItemTBLData data = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.GameMoney);
                if (data != null)
                    openInfo.AddObtainItem(data.uID, obtainPoint);
            }

            if (0 < obtainCash)
            {
                ItemTBLData data = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.Cash);
                if (data != null)
                    openInfo.AddObtainItem(data.uID, obtainCash);
            }

            if (0 < obtainMileage)
            {
                ItemTBLData data = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.Mileage);
                if (data != null)
                    openInfo.AddObtainItem(data.uID, obtainMileage);
            }
        }

        static void OnRead_A_MAIL_RECV_UIDs(PacketRead reader, MailOpenInfo openInfo)
        {
            // Each record is the opened mail UID, an item id, a count and an enchant level byte;
            // the UID is recorded before the item is examined, so it is kept even when the item id
            // is unknown.
            byte countMailUID = reader.ReadByte();
            for (int i = 0; i < countMailUID; ++i)
            {
                openInfo.AddOpenMailUID(reader.ReadInt32());
                int nItemID = reader.ReadInt32();
                int nItemCount = reader.ReadInt32();
                byte enchantLevel = reader.ReadByte();

                // 선수체크
                ItemTBLData item = Manage.Utility.GetItemData(nItemID);
                if( item != null )
                {
                    // For UserPack items the count field holds a player kind: it is checked in
                    // PlayerTBL and passed to BuildNewCard with the enchant level, and the new
                    // card is shown unlocked with zero training values.
                    if( item.effectCategory == ITEM_EFFECT_CATEGORY.UserPack )
                    {
                        PlayerData player = PlayerTBL.GetData(nItemCount);
                        if( player != null )
                        {
                            PlayerBase new_Player = PlayerFactory.BuildNewCard(nItemCount, enchantLevel, 0);
                            if (new_Player != null)
                            {
                                new_Player.trainingEXP = 0;
                                new_Player.trainingPoint = 0;
                                new_Player.isLock = false;
                                openInfo.ShowobtainPlayers.Add(new_Player);
                            }
                        }
                    }
                    else
                    {
                        // Any other known item is listed for display only, while the inventory
                        // changes come from the item section read next.
                        openInfo.ShowobtainItems.Add( new ItemUnitEx(nItemID, nItemCount ));
                    }
                }                
            }
        }
        
        static void OnRead_A_MAIL_RECV_ITEMs(PacketRead reader, MailOpenInfo openInfo)
        {
            int invenItemCount = 0;
            int invenItemNameShowCount = 0;
            bool isUniform = false;
            byte countItem = reader.ReadByte();
            for (int i = 0; i < countItem; ++i)
            {
                int nItemUID = reader.ReadInt32();
                int nItemID = reader.ReadInt32();
                int nItemCount = reader.ReadInt32();

                byte nextType = reader.ReadByte();

                // Basic items need a table entry and a positive UID to be added to the inventory;
                // uniforms are added too but do not count toward invenItemCount.
                if(nextType == (byte)ITEM_NEXT_TYPE.eITEM_BASIC)
                {
                    ItemTBLData data = Manage.Utility.GetItemData(nItemID);
                    if (data != null && 0 < nItemUID)
                    {
                        if (data.effectCategory != ITEM_EFFECT_CATEGORY.Uniform)
                        {
                            ++invenItemCount;
                        }
                        else
                        {
                            isUniform = true;
                        }

                        itemMgr.AddItem(nItemUID, nItemID, nItemCount);

                        if(IsCancelInvenNotice(data) == false)
                        {
                            ++invenItemNameShowCount;
                        }
                            
                    }
                }
                else
                {
                    // Non-basic items treat nItemCount as days: e.g. 7 sets the end seven days
                    // after DateTime.Now, stored as the whole-day part of its OLE Automation date,
                    // and one unit is added to the inventory.
                    TimeSpan addTime = new TimeSpan(nItemCount, 0, 0, 0);
                    DateTime endTime = DateTime.Now + addTime;

                    itemMgr.AddItem(nItemUID, nItemID, 1, false, (int)endTime.ToOADate());

                    ItemTBLData data = Manage.Utility.GetItemData(nItemID);
                    // A missing table entry fails this test and takes the else branch, setting
                    // isUniform as a real uniform does.
                    if (data != null && data.effectCategory != ITEM_EFFECT_CATEGORY.Uniform)
                    {
                        ++invenItemCount;
                    }
                    else                          
                    {   // 유니폼은 인벤에 있는게 아니고,
                        isUniform = true;
                    }

                    if (IsCancelInvenNotice(data) == false)
                    {
                        ++invenItemNameShowCount;
                    }
                }



                // Every received item is added to openInfo at its full count, whichever branch
                // handled it.
                openInfo.AddObtainItem(nItemID, nItemCount);
            }

            openInfo.SetInvenItemCount(invenItemCount);

            // The inventory notice mark is raised only when at least one item got false from
            // IsCancelInvenNotice.
            if (0 < invenItemNameShowCount)
                Manage.Utility.CheckNoticeMark_Inventory(true);
        }

        static void OnRead_A_MAIL_RECV_PLAYERs(PacketRead reader, MailOpenInfo openInfo)
        {
            // Card records share the layout read in OnRecv_E_CARD_OPEN and get the same setup
            // before being added to openInfo and checked against the collection.
            byte countCard = reader.ReadByte();
            for (int i = 0; i < countCard; ++i)
            {
                int uid = reader.ReadInt32();
                int kind = reader.ReadInt32();
                int level = reader.ReadByte();
                int remainRecharger = reader.ReadByte();
                int skillUID = reader.ReadInt32();
                long price = reader.ReadInt64();
                byte rentalState = reader.ReadByte();
                PlayerBase player = cardMgr.BuildCard(uid, kind, level);
                if (player != null)
                {
                    player.trainingEXP = 0;
                    player.trainingPoint = 0;
                    player.remainRecharter = remainRecharger;
                    player.SetRentalState(rentalState);
                    player.isLock = false;
                    player.skillUID = skillUID;
                    player.price = price;

                    openInfo.AddObtainPlayer(player);

                    collectionMgr.CheckingCard(player);
                }
            }

            // The enchant notice check runs whenever the count byte was non-zero, even if no card
            // could be built.
            if (0 < countCard)
                Manage.Utility.CheckNoticeMark_Enchant();
        }

        static void OnRead_A_MAIL_RECV_EQUIPs(PacketRead reader, MailOpenInfo openInfo)
        {
            var countEquips = reader.ReadByte();
            for (int i = 0; i < countEquips; ++i)
            {
                int equipUID = reader.ReadInt32();
                int equipKind = reader.ReadInt32();
                int charUID = reader.ReadInt32();
                byte enchantLevel = reader.ReadByte();
                // Each equipment record goes both to the EquipManager singleton and to openInfo
                // for display.
                EquipBase equip = new EquipBase(equipUID, equipKind, charUID, enchantLevel);
                if (equip != null)
                {
                    Singleton<EquipManager>.Inst.AddEquip(equip);
                    openInfo.AddObtainEquip(equip);
                }
            }
        }
        #endregion


        /// <summary>
        /// 타가트 모드 정보 요청
        /// </summary>
        public static Result OnSend_R_HOMERUNMODE_INFO()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_HOMERUNMODE_INFO))
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_HOMERUNMODE_INFO);
            bool send = pw.SendPacketEx(false);
            return (send == false) ? Result.Failed : Result.OK;
        }

        /// <summary>
        /// 타가트 모드 정보 응답: the week, tickets, ranking time, the user's records and the
        /// special ball group
        /// </summary>
        public static Result OnRecv_A_HOMERUNMODE_INFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_HOMERUNMODE_INFO);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();
            if (result == 0)
            {
                BaseInfo info = homerunMgr.GetBaseInfo();
                info.weeklyIndex = reader.ReadInt32();
                info.freeTicketCount = reader.ReadInt32();
                // rankRemainTime is started with the Int32 the server sends.
                info.rankRemainTime.Active(reader.ReadInt32());

                // Records are reset before the list is read so a repeated info reply replaces them
                // instead of appending; each entry is built as RankRecordInfo(rank, value).
                homerunMgr.ResetRecordInfo();
                byte count = reader.ReadByte();
                for (int i = 0; i < count; ++i)
                {
                    int rank = reader.ReadInt32();
                    int value = reader.ReadInt32();
                    homerunMgr.AddRecordInfo(new RankRecordInfo(rank, value));
                }

                // The special ball group read last is the value OnSend_R_HOMERUNMODE_START later
                // sends back to the server.
                homerunMgr.SetSpecialBallGroupID(reader.ReadInt32());
            }
            return new Result(result);
        }
    }
}
