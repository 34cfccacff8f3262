/*
 * Reads and writes the client's network messages for achievements, the transfer market, and
 * player-card actions: contract renewal, release, records, stats, exp items, skills, locking,
 * enchanting and trading. Most sends follow one pattern: take Packet.Lock on the request type,
 * show WaitingUI, build the body with netMgr or NetworkManager PacketEx, and return Failed when
 * SendPacketEx reports false. The matching reply unlocks the same request type, hides WaitingUI,
 * reads an error code, and reads the rest only on success. The rest of the reply updates shared
 * state in auctionMgr, cardMgr, itemMgr, collectionMgr and userBase. PacketRead is sequential, so
 * every field must be read in the server's order and width, even when its value is thrown away.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Auction;
using Manage;

namespace Net
{
    public static partial class GProtocol
    {
        // 업적 리스트
        public static Result OnRecv_A_ACHIEVEMENT_REWARD(PacketRead reader, ref List<AchievementData> datalist)
        {
            // The reply releases the lock its send took on the R_ request type and hides the
            // waiting indicator, so another request of this type can go out.
            Packet.Unlock(PROTOCOL_TYPE.R_ACHIEVEMENT_REWARD);
            WaitingUI.Active(false);

            // datalist is replaced before the error check, so on a failed reply the caller gets an
            // empty list rather than null or earlier contents.
            datalist = new List<AchievementData>();

            // This reply's error code is one byte, while most auction replies below read a
            // four-byte Int32; each width has to match what the server writes.
            byte	errCode = reader.ReadByte();
            if (errCode == 0)
            {
                byte count = reader.ReadByte();
                for (int i = 0; i < count; i++)
                {
                    int uId = reader.ReadInt32();
                    byte isHave = reader.ReadByte();

                    // An unknown achievement id stops the read at once with an IGNORE result.
                    // Entries applied before it stay applied and in datalist, and the remaining
                    // fields are left unread.
                    AchievementData ach = achievementMgr.GetAchievementData(uId);
                    if (ach == null)
                        return new Result(ERROR_LEVEL.IGNORE, ERROR_STEP.ACHIEVEMENT_LIST);

                    // The byte becomes a clear level offset by one, so isHave 0 gives nClearLevel
                    // 1 and isHave 1 gives 2.
                    ach.nClearLevel = isHave + 1;
                    achievementMgr.ApplyAchievementData(ach);
                    datalist.Add(ach);
                }

                // This second list is read only to move the reader past it: each entry is an int
                // id and an int progress value, 8 bytes each, and both are discarded so that the
                // balances after it line up.
                count = reader.ReadByte();
                for (int i = 0; i < count; i++)
                {
                    reader.ReadInt32(); // uId
                    reader.ReadInt32(); // progress
                }

                // Runs only after every achievement in the first list has been applied through
                // ApplyAchievementData.
                achievementMgr.CheckCompleteCount();

                // Three balances follow in fixed order. gold goes to Point_Change, prim goes to
                // Cash_Change, and mile goes to Mileage_Change.
                long gold	    = reader.ReadInt64();
                long prim		= reader.ReadInt64();
                long mile       = reader.ReadInt64();

                // InitPrevExchange is called before the balance changes, as every balance update
                // in this file does.
                userBase.InitPrevExchange();
                userBase.Point_Change(gold);
                userBase.Cash_Change(prim);
                userBase.Mileage_Change(mile);
            }

            return new Result(errCode);
        }

        // 업적
        public static Result OnRecv_E_ACHIEVEMENT_CHECK(PacketRead reader, out AchievementCheckInfo checkInfo)
        {
            // This server-pushed event has no lock, waiting UI or error code. The payload is an
            // int id, an int count and a byte level, read directly.
            checkInfo           = new AchievementCheckInfo();
            checkInfo.uID       = reader.ReadInt32();
            checkInfo.count     = reader.ReadInt32();
            checkInfo.level     = reader.ReadByte();

            return Result.OK;
        }

        public static Result OnRecv_E_GOOGLE_ACHIEVEMENT(PacketRead reader, out AchievementCheckInfo checkInfo)
        {
            checkInfo           = new AchievementCheckInfo();
            checkInfo.uID       = reader.ReadInt32();
            checkInfo.count     = reader.ReadInt32();
            // This event carries no level byte, so level is fixed at 0 and only the id and count
            // are read.
            checkInfo.level     = 0;

            return Result.OK;
        }

        #region __________Auction__________

        /// <summary>
        /// 이적시장 초기세팅. 
        /// 영입목록.
        /// </summary>
        public static Result OnSend_R_AUCTION_INITIAL_LIST()
        {
            // When the lock is refused, nothing is shown or sent and the caller gets Locked.
            if (Packet.Lock(PROTOCOL_TYPE.R_AUCTION_INITIAL_LIST) == false)
                return Result.Locked;

            WaitingUI.Active();

            // The request has no body beyond its protocol type.
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_INITIAL_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);

            return writer.SendPacketEx() == false ? Result.Failed : Result.OK;
        }

        public static Result OnRecv_A_AUCTION_INITIAL_LIST(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_INITIAL_LIST);
            WaitingUI.Active(false);

            // The list is cleared before refilling, so it holds only this reply's ids. The count
            // is one byte, so at most 255 ids arrive.
            auctionMgr.recruitInfo.lstPlayerID.Clear();

            byte arrayCount = reader.ReadByte();
            for (int i = 0; i < arrayCount; ++i)
                auctionMgr.recruitInfo.lstPlayerID.Add(reader.ReadInt32());            

            return Result.OK;
        }
        #endregion __________Auction__________

        #region 이적시장2
        /// <summary>
        /// 선수 10개의 베이스 가격요청
        /// </summary>
        public static Result OnSend_R_AUCTION_BASEPRICE(List<int> lstPlayerID)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_AUCTION_BASEPRICE) == false)
                return Result.Locked;

            WaitingUI.Active();

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_BASEPRICE, PACKET_ENCRYPT_TYPE.pET_NONE);
            // The count is written as a single byte ahead of the ids, so the list is expected to
            // hold no more than 255 entries.
            writer.Serialize((byte)lstPlayerID.Count);
            for (int i = 0; i < lstPlayerID.Count; ++i)
                writer.Serialize(lstPlayerID[i]);

            return writer.SendPacketEx() == false ? Result.Failed : Result.OK;
        }

        public static Result OnRecv_A_AUCTION_BASEPRICE(PacketRead reader, out List<DefaultInfo> lstInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_BASEPRICE);
            WaitingUI.Active(false);

            // This reply has no error code. It starts directly with the entry count, and each
            // entry is an int player id followed by a long price.
            byte arrayCount = reader.ReadByte();
            // The list is sized to the count read just before. A count of 0 yields an empty list
            // and Result.OK.
            lstInfo = new List<DefaultInfo>(arrayCount);
            for (int i = 0; i < arrayCount; ++i)
            {
                DefaultInfo info = new DefaultInfo();
                info.playerID = reader.ReadInt32();
                info.price = reader.ReadInt64();
                lstInfo.Add(info);
            }

            return Result.OK;
        }

        /// <summary>
        /// 일주일간의 주간시세
        /// 연전까지만 조회가능
        /// </summary>
        public static Result OnSend_R_AUCTION_WEEKLY_PRICE(int playerID, int enchant)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_AUCTION_WEEKLY_PRICE) == false)
                return Result.Locked;

            WaitingUI.Active();

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_WEEKLY_PRICE, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(playerID);
            writer.Serialize((byte)enchant);

            return writer.SendPacketEx() == false ? Result.Failed : Result.OK;
        }

        public static Result OnRecv_A_AUCTION_WEEKLY_PRICE(PacketRead reader, out WeeklyPrice info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_WEEKLY_PRICE);
            WaitingUI.Active(false);

            // info is created before the check, so the out value is never null. On a non-zero code
            // it is left empty and the error is returned.
            int errCode = reader.ReadInt32();
            info = new WeeklyPrice();
            if (errCode == 0)
            {
                info.playerID = reader.ReadInt32();
                info.enchant = reader.ReadByte();

                // Today's price is read before today's count on the wire, but SetToday takes the
                // count first; keep both orders as they are.
                long todayPrice = reader.ReadInt64();
                int todayCount = reader.ReadInt32();
                info.SetToday(todayCount, todayPrice);

                byte arrayCount = reader.ReadByte();
                // Each past-day entry is an int trade count followed by a long price, 12 bytes
                // each. Three days take 36 bytes after the count byte.
                for (int i = 0; i < arrayCount; ++i)
                {
                    int tickCount = reader.ReadInt32();
                    long tickPrice = reader.ReadInt64();

                    WeeklyPrice.DayInfo pastInfo = new WeeklyPrice.DayInfo(tickCount, tickPrice);
                    info.AddAuctionInfo(pastInfo);
                }

                // Sorting happens once, after all days are added. The cached player price is then
                // refreshed with today's price for this player and enchant.
                info.Sort();
                Utility.RefreshPlayerPrice(info.playerID, info.enchant, info.todayPrice);
            }

            return new Result(errCode);
        }

        /// <summary>
        /// 내가 낙찰받은 리스트.
        /// 이적시장 외부로그용
        /// </summary>
        public static Result OnSend_R_AUCTION_BUY_HISTORY()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_AUCTION_BUY_HISTORY) == false)
                return Result.Locked;

            WaitingUI.Active();

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_BUY_HISTORY, PACKET_ENCRYPT_TYPE.pET_NONE);

            return writer.SendPacketEx() == false ? Result.Failed : Result.OK;
        }

        public static Result OnRecv_A_AUCTION_BUY_HISTORY(PacketRead reader, out List<Auction.DefaultInfo> lstInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_BUY_HISTORY);
            WaitingUI.Active(false);

            int errCode = reader.ReadInt32();
            // The list exists even on failure, so callers can iterate it without a null check.
            lstInfo = new List<Auction.DefaultInfo>();
            if (errCode == 0)
            {
                byte arrayCount = reader.ReadByte();
                for (int i = 0; i < arrayCount; ++i)
                {
                    Auction.DefaultInfo info = new Auction.DefaultInfo();
                    // Each entry is a long trade number, int player id, byte enchant and long
                    // price, 21 bytes in all. A count of 3 consumes 63 bytes.
                    info.tradeNo = reader.ReadInt64();
                    info.playerID = reader.ReadInt32();
                    info.enchant = reader.ReadByte();
                    info.price = reader.ReadInt64();
                    lstInfo.Add(info);
                }
            }

            return new Result(errCode);
        }

        /// <summary>
        /// 지금 바로 사기
        /// </summary>
        public static Result OnSend_R_AUCTION_BUY(int playerID, int enchant, long price)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_AUCTION_BUY) == false)
                return Result.Locked;

            WaitingUI.Active();

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_BUY, PACKET_ENCRYPT_TYPE.pET_NONE);
            // The player id and price go out at full width, while enchant is narrowed to one byte
            // and must lie in 0 to 255.
            writer.Serialize(playerID);
            writer.Serialize((byte)enchant);
            writer.Serialize(price);

            return writer.SendPacketEx() == false ? Result.Failed : Result.OK;
        }

        public static Result OnRecv_A_AUCTION_BUY(PacketRead reader, out Auction.DefaultInfo info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_BUY);
            WaitingUI.Active(false);

            int errCode = reader.ReadInt32();
            info = new Auction.DefaultInfo();
            if (errCode == 0)
            {
                info.tradeNo = reader.ReadInt64();
                info.playerID = reader.ReadInt32();
                info.enchant = reader.ReadByte();
                info.price = reader.ReadInt64();
                // The trailing balance value goes to Point_Change after InitPrevExchange, the same
                // handling the other auction replies here use for rewardPrim.
                long rewardPrim = reader.ReadInt64();

                userBase.InitPrevExchange();
                userBase.Point_Change(rewardPrim);
            }

            return new Result(errCode);
        }

        /// <summary>
        /// 이적시장 거래등록 횟수 요청
        /// </summary>
        public static Result OnSend_R_AUCTION_REGIST_COUNT()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_AUCTION_REGIST_COUNT) == false)
                return Result.Locked;

            WaitingUI.Active();

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_REGIST_COUNT, PACKET_ENCRYPT_TYPE.pET_NONE);

            return writer.SendPacketEx() == false ? Result.Failed : Result.OK;
        }

        public static Result OnRecv_A_AUCTION_REGIST_COUNT(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_REGIST_COUNT);
            WaitingUI.Active(false);
            // The maximum comes before the current count, and both are single bytes stored
            // straight onto auctionMgr.
            auctionMgr.registCountMax = reader.ReadByte();
            auctionMgr.registCount = reader.ReadByte();

            return Result.OK;
        }

        /// <summary>
        /// 거래등록 정보를 가져온다
        /// </summary>
        /// <param name="uniqueID">등록대상 선수의 고유번호</param>
        public static Result OnSend_R_AUCTION_REGIST_INFO(int uniqueID, int playerID, int enchant)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_AUCTION_REGIST_INFO) == false)
                return Result.Locked;

            WaitingUI.Active();

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_REGIST_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(uniqueID);
            writer.Serialize(playerID);
            writer.Serialize((byte)enchant);

            return writer.SendPacketEx() == false ? Result.Failed : Result.OK;
        }

        public static Result OnRecv_A_AUCTION_REGIST_INFO(PacketRead reader, out Auction.DefaultRegistInfo info, out List<Auction.DefaultInfo> lstInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_REGIST_INFO);
            WaitingUI.Active(false);

            int errCode = reader.ReadInt32();
            info = new Auction.DefaultRegistInfo();
            lstInfo = new List<Auction.DefaultInfo>();
            if (errCode == 0)
            {
                info.uID = reader.ReadInt32();
                // The unique id is also stored on auctionMgr, so it outlives this reply's info
                // object.
                auctionMgr.registUID = info.uID;
                info.defInfo.playerID = reader.ReadInt32();
                info.defInfo.enchant = reader.ReadByte();
                info.minPrice = reader.ReadInt64();
                info.maxPrice = reader.ReadInt64();
                info.avgPrice = reader.ReadInt64();

                byte arrayCount = reader.ReadByte();
                for (int i = 0; i < arrayCount; ++i)
                {
                    Auction.DefaultInfo element = new Auction.DefaultInfo();
                    // Price rows carry only enchant, price and count, so each row copies the
                    // player id from the header read above.
                    element.playerID = info.defInfo.playerID;
                    element.enchant = reader.ReadByte();
                    element.price = reader.ReadInt64();
                    element.count = reader.ReadInt32();
                    lstInfo.Add(element);
                }
                // Rows are sorted with auctionMgr's enchant-and-price comparer before returning.
                // The reregister-info reply below keeps server order instead.
                lstInfo.Sort(auctionMgr.MultyCompareByEnchantPrice);
            }

            return new Result(errCode);
        }

        /// <summary>
        /// 이적시장 거래등록
        /// </summary>
        /// <param name="uniqueID">등록대상 선수의 고유번호</param>
        public static Result OnSend_R_AUCTION_REGIST(int uniqueID, long price, byte isLock)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_AUCTION_REGIST) == false)
                return Result.Locked;

            WaitingUI.Active();

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_REGIST, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(uniqueID);
            writer.Serialize(price);
            // isLock is sent as the raw byte the caller passes. It is not converted from a bool as
            // in the team card lock request.
            writer.Serialize(isLock);

            return writer.SendPacketEx() == false ? Result.Failed : Result.OK;
        }

        public static Result OnRecv_A_AUCTION_REGIST(PacketRead reader, out Auction.DefaultRegistInfo info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_REGIST);
            WaitingUI.Active(false);

            int errCode = reader.ReadInt32();
            info = new Auction.DefaultRegistInfo();
            if (errCode == 0)
            {
                // The field order here is player id, enchant, unique id, trade number, then the
                // register count. This differs from the register-info reply, where the unique id
                // comes first.
                info.defInfo.playerID = reader.ReadInt32();
                info.defInfo.enchant = reader.ReadByte();
                info.uID = reader.ReadInt32();
                info.defInfo.tradeNo = reader.ReadInt64();
				// The server's updated register count overwrites auctionMgr.registCount before the
				// balance is read.
				auctionMgr.registCount = reader.ReadByte();
                long rewardPrim = reader.ReadInt64();
                userBase.InitPrevExchange();
                userBase.Point_Change(rewardPrim);
            }

            return new Result(errCode);
        }

        /// <summary>
        /// 재등록 정보를 가져온다
        /// </summary>
        public static Result OnSend_R_AUCTION_REREGIST_INFO(long tradeNo)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_AUCTION_REREGIST_INFO) == false)
                return Result.Locked;

            WaitingUI.Active();

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_REREGIST_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(tradeNo);

            return writer.SendPacketEx() == false ? Result.Failed : Result.OK;
        }

        public static Result OnRecv_A_AUCTION_REREGIST_INFO(PacketRead reader, out DefaultRegistInfo info, out List<DefaultInfo> lstInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_REREGIST_INFO);
            WaitingUI.Active(false);

            info = new DefaultRegistInfo();
            lstInfo = new List<DefaultInfo>();

            int errCode = reader.ReadInt32();

            if (errCode == 0)
            {
                info.defInfo.playerID = reader.ReadInt32();
                info.defInfo.enchant = reader.ReadByte();
                info.defInfo.tradeNo = reader.ReadInt64();
                // The old and current trade numbers start equal here. The reregister reply later
                // reads them as two separate fields.
                info.oldTradeNo = info.defInfo.tradeNo;
                info.prevPrice = reader.ReadInt64();
                info.minPrice = reader.ReadInt64();
                info.maxPrice = reader.ReadInt64();
                info.avgPrice = reader.ReadInt64();
                // The state byte is cast straight to AuctionRegistState with no range check.
                info.stat = (AuctionRegistState)reader.ReadByte();
                // Rows follow the same 13-byte layout as the register-info reply: byte enchant,
                // long price, int count. The player id again comes from the header.
                byte arrayCount = reader.ReadByte();
                for (int i = 0; i < arrayCount; ++i)
                {
                    Auction.DefaultInfo element = new Auction.DefaultInfo();
                    element.playerID = info.defInfo.playerID;
                    element.enchant = reader.ReadByte();
                    element.price = reader.ReadInt64();
                    element.count = reader.ReadInt32();
                    lstInfo.Add(element);
                }
            }

            return new Result(errCode);
        }

        /// <summary>
        /// 선수 재등록
        /// </summary>
        public static Result OnSend_R_AUCTION_REREGIST(long tradeNo, byte stat, int playerID, int enchant, long rePrice)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_AUCTION_REREGIST) == false)
                return Result.Locked;

            WaitingUI.Active();

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_REREGIST, PACKET_ENCRYPT_TYPE.pET_NONE);
            // The state goes out as a raw byte and enchant is narrowed to one byte. The new price
            // is a long.
            writer.Serialize(tradeNo);
            writer.Serialize(stat);
            writer.Serialize(playerID);
            writer.Serialize((byte)enchant);
            writer.Serialize(rePrice);

            return writer.SendPacketEx() == false ? Result.Failed : Result.OK;
        }

        public static Result OnRecv_A_AUCTION_REREGIST(PacketRead reader, out DefaultRegistInfo info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_REREGIST);
            WaitingUI.Active(false);

            int errCode = reader.ReadInt32();
            info = new DefaultRegistInfo();
            if (errCode == 0)
            {
                // The reply gives both the previous trade number and the new one, followed by an
                // int expiry time.
                info.oldTradeNo = reader.ReadInt64();
                info.defInfo.tradeNo = reader.ReadInt64();
                info.expireTime = reader.ReadInt32();
                info.defInfo.playerID = reader.ReadInt32();
                info.defInfo.enchant = reader.ReadByte();
                info.defInfo.price = reader.ReadInt64();
                // The state is not read from the reply. A successful reregister always marks the
                // entry as Sale.
                info.stat = AuctionRegistState.Sale;
                // The register count and the balance come last, after the player fields.
                auctionMgr.registCount = reader.ReadByte();
                long rewardPrim = reader.ReadInt64();
                userBase.InitPrevExchange();
                userBase.Point_Change(rewardPrim);
            }
            return new Result(errCode);
        }

        /// <summary>
        /// 등록목록 요청
        /// </summary>
        public static Result OnSend_R_AUCTION_REGIST_HISTORY()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_AUCTION_REGIST_HISTORY) == false)
                return Result.Locked;

            WaitingUI.Active();

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_REGIST_HISTORY, PACKET_ENCRYPT_TYPE.pET_NONE);

            return writer.SendPacketEx() == false ? Result.Failed : Result.OK;
        }

        public static Result OnRecv_A_AUCTION_REGIST_HISTORY(PacketRead reader, out List<Auction.DefaultRegistInfo> info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_REGIST_HISTORY);
            WaitingUI.Active(false);

            int errCode = reader.ReadInt32();
            info = new List<DefaultRegistInfo>();
            if (errCode == 0)
            {
				// The register count precedes the list, and both are single bytes.
				auctionMgr.registCount = reader.ReadByte();
                byte arrayCount = reader.ReadByte();
                for (int i = 0; i < arrayCount; ++i)
                {
                    Auction.DefaultRegistInfo element = new Auction.DefaultRegistInfo();
                    // Each entry is long trade number, int player id, byte enchant, long price,
                    // int expiry, byte state and byte event flag, 27 bytes in all.
                    element.defInfo.tradeNo = reader.ReadInt64();
                    element.defInfo.playerID = reader.ReadInt32();
                    element.defInfo.enchant = reader.ReadByte();
                    element.defInfo.price = reader.ReadInt64();
                    element.expireTime = reader.ReadInt32();
                    element.stat = (AuctionRegistState)reader.ReadByte();
                    element.btEventSell = reader.ReadByte();
                    info.Add(element);
                }

                // After the list, one more event-sell byte is stored on auctionMgr.registInfo,
                // separate from the per-entry flags.
                auctionMgr.registInfo.btEventSell = reader.ReadByte();
				
            }

            return new Result(errCode);
        }

        /// <summary>
        /// 판매된 항목들을 확인처리한다.
        /// </summary>
        public static Result OnSend_R_AUCTION_SOLD_RECV(List<long> lstTradeNo)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_AUCTION_SOLD_RECV) == false)
                return Result.Locked;

            WaitingUI.Active();

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_SOLD_RECV, PACKET_ENCRYPT_TYPE.pET_NONE);
            // Trade numbers go out after a one-byte count, at eight bytes each.
            writer.Serialize((byte)lstTradeNo.Count);
            for (int i = 0; i < lstTradeNo.Count; ++i)
                writer.Serialize(lstTradeNo[i]);

            return writer.SendPacketEx() == false ? Result.Failed : Result.OK;
        }

        public static Result OnRecv_A_AUCTION_SOLD_RECV(PacketRead reader, out RegistReward info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_SOLD_RECV);
            WaitingUI.Active(false);

            info = new RegistReward();
            int errCode = reader.ReadInt32();
            if (errCode == 0)
            {
                // The total, commission, discount and reward amounts are taken as sent. None is
                // computed or checked against the others here.
                info.totalGold = reader.ReadInt64();
                info.commissionPercent = reader.ReadByte();
                info.commissionGold = reader.ReadInt64();
                info.discountPercent = reader.ReadByte();
                info.discountGold = reader.ReadInt64();
                info.rewardGold = reader.ReadInt64();
                long rewardPrim = reader.ReadInt64();
                // The settled trade numbers are appended to info.lstRewardTradeNo in the order the
                // server lists them.
                byte arrayCount = reader.ReadByte();
                for (int i = 0; i < arrayCount; ++i)
                {
                    long tradeNo = reader.ReadInt64();
                    info.lstRewardTradeNo.Add(tradeNo);
                }
                // Only rewardPrim changes the user's balance. The gold fields stay in info for
                // display.
                userBase.InitPrevExchange();
                userBase.Point_Change(rewardPrim);
            }

            return new Result(errCode);
        }

        /// <summary>
        /// 유찰된 항목들을 확인처리한다.
        /// </summary>
        public static Result OnSend_R_AUCTION_FAILED_RECV(long tradeNo)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_AUCTION_FAILED_RECV) == false)
                return Result.Locked;

            WaitingUI.Active();

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_FAILED_RECV, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(tradeNo);

            return writer.SendPacketEx() == false ? Result.Failed : Result.OK;
        }

        public static Result OnRecv_A_AUCTION_FAILED_RECV(PacketRead reader, out Auction.DefaultInfo info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_FAILED_RECV);
            WaitingUI.Active(false);

            // info is created before the error check, so the caller always gets an object, empty
            // on failure.
            info = new Auction.DefaultInfo();

            int errCode = reader.ReadInt32();
            if (errCode == 0)
            {
                info.tradeNo = reader.ReadInt64();
                info.playerID = reader.ReadInt32();
                info.enchant = reader.ReadByte();
            }
            return new Result(errCode);
        }

        /// <summary>
        /// 두들긴선수 관심리스트 추가
        /// </summary>
        public static Result OnSend_N_AUCTION_FAVORITE_ADD(int playerID)
        {
            // This notification takes no lock and shows no waiting UI. It ignores the send result
            // and returns OK, and no reply is read for it.
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.N_FAVARITE_ADD, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(playerID);
            writer.SendPacketEx();

            return Result.OK;
        }

        /// <summary>
        /// 두들긴선수 관심리스트 삭제
        /// </summary>
        public static Result OnSend_N_AUCTION_FAVORITE_REMOVE(int playerID)
        {
            // Same shape as the add notification: fire and forget, always returning OK.
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.N_FAVARITE_REMOVE, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(playerID);
            writer.SendPacketEx();

            return Result.OK;
        }

        // 선수단 가격리스트(회원용)
        public static Result OnSend_R_AUCTION_BASEPRICE_EX(List<PriceKey> lstReq)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_AUCTION_BASEPRICE_EX) == false)
                return Result.Locked;

            WaitingUI.Active();

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_BASEPRICE_EX, PACKET_ENCRYPT_TYPE.pET_NONE);

            // Each request pair is an int player id and a byte enchant, after a one-byte count.
            writer.Serialize((byte)lstReq.Count);
            for (int i = 0; i < lstReq.Count; ++i)
            {
                writer.Serialize(lstReq[i].playerID);
                writer.Serialize((byte)lstReq[i].enchant);
            }

            // Unlike most sends here, the result of SendPacketEx isn't checked, so OK is returned
            // either way.
            writer.SendPacketEx();

            return Result.OK;
        }

        public static Result OnRecv_A_AUCTION_BASEPRICE_EX(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_BASEPRICE_EX);
            WaitingUI.Active(false);

            // This reply has no error code. Each entry is int id, byte enchant, long price and int
            // rate, 17 bytes in all, and each becomes a PlayerPrice added to the
            // PlayerPriceManager singleton.
            byte count = reader.ReadByte();
            for (int i = 0; i < count; ++i)
            {
                int playerID = reader.ReadInt32();
                byte enchant = reader.ReadByte();
                long price = reader.ReadInt64();
                int rate = reader.ReadInt32();

                Singleton<PlayerPriceManager>.Inst.Add(new PlayerPrice(playerID, enchant, price, rate));
            }

            // The result is always built from 0, since the reply carries no error code to pass on.
            return new Result(0);
        }

        // 베스트11 시세 그래프
        public static Result OnSend_R_AUCTION_GOODS_GRAPH(int playerID, int enchant)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_AUCTION_GOODS_GRAPH) == false)
                return Result.Locked;

            WaitingUI.Active();

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_GOODS_GRAPH, PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize(playerID);
            writer.Serialize((byte)enchant);

            return writer.SendPacketEx() == false ? Result.Failed : Result.OK;
        }

        public static Result OnRecv_A_AUCTION_GOODS_GRAPH(PacketRead reader, out List<Auction.DefaultInfo> lstInfo, out Auction.WeeklyPrice graph)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_GOODS_GRAPH);
            WaitingUI.Active(false);

            int errCode = reader.ReadInt32();
            lstInfo = new List<Auction.DefaultInfo>();
            graph = new Auction.WeeklyPrice();
            if (errCode == 0)
            {
                // The header is player id, enchant byte (widened to int), today's int count and
                // today's long price. Two lists follow.
                int playerID = reader.ReadInt32();
                int enchant = reader.ReadByte();
                int cnt = reader.ReadInt32();
                long price = reader.ReadInt64();

                byte arrayCount = reader.ReadByte();
                // The first list holds per-enchant rows of byte enchant, long price and int count.
                // They share the header player id.
                for (int i = 0; i < arrayCount; ++i)
                {
                    Auction.DefaultInfo info = new Auction.DefaultInfo();
                    info.playerID = playerID;
                    info.enchant = reader.ReadByte();
                    info.price = reader.ReadInt64();
                    info.count = reader.ReadInt32();
                    lstInfo.Add(info);
                }

                graph.playerID = playerID;
                graph.enchant = enchant;
                // The header's today values feed the graph, with the count first as in the
                // weekly-price reply.
                graph.SetToday(cnt, price);

                // The second list holds day points in the weekly-price layout: an int count then a
                // long price, sorted after all are added.
                byte array = reader.ReadByte();
                for (int i = 0; i < array; ++i)
                {
                    int tickCount = reader.ReadInt32();
                    long tickPrice = reader.ReadInt64();

                    WeeklyPrice.DayInfo info = new WeeklyPrice.DayInfo(tickCount, tickPrice);
                    graph.AddAuctionInfo(info);
                }
                graph.Sort();
            }
            return new Result(errCode);
        }

        /// <summary>
        /// 팔림!! 이적시장 이벤트
        /// </summary>
        public static Result OnRecv_E_AUCTION_ITEM_SOLD(PacketRead reader, out long tradeNo)
        {
            // This pushed event has no lock or error code. The new register count is stored and
            // also copied into the lobby's sell counter before the trade number is read.
            auctionMgr.registCount = reader.ReadByte();
            auctionMgr.lobbyInfo.btSell = (byte)auctionMgr.registCount;
            tradeNo = reader.ReadInt64();
            // The sold counter byte arrives last, after the trade number.
            auctionMgr.lobbyInfo.usSold = reader.ReadByte();

            return Result.OK;
        }

        /// <summary>
        /// 긴급매각 정보 요청
        /// </summary>
        public static Result OnSend_R_AUCTION_EVENT_SELL_INFO(long tradeNo)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_AUCTION_EVENT_SELL_INFO) == false)
                return Result.Locked;

            WaitingUI.Active();

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_EVENT_SELL_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(tradeNo);

            return writer.SendPacketEx() == false ? Result.Failed : Result.OK;
        }

        public static Result OnRecv_A_AUCTION_EVENT_SELL_INFO(PacketRead reader, out Auction.EventSellInfo info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_EVENT_SELL_INFO);
            WaitingUI.Active(false);

            // This reply's error code is one byte wide, unlike the Int32 codes of the earlier
            // auction replies.
            int errCode = reader.ReadByte();

            info = new EventSellInfo();

            if (errCode == 0)
            {
                info.playerInfo.tradeNo = reader.ReadInt64();
                info.playerInfo.playerID = reader.ReadInt32();
                info.playerInfo.enchant = reader.ReadByte();
                // Two prices, two commission bytes, then the maximum before the minimum. Keep this
                // order when reading.
                info.priceScout = reader.ReadInt64();
                info.priceSell = reader.ReadInt64();
                info.commisionBase = reader.ReadByte();
                info.commisiionPer = reader.ReadByte();
                info.priceMax = reader.ReadInt64();
                info.priceMin = reader.ReadInt64();
            }

            return new Result(errCode);
        }

        /// <summary>
        /// 긴급매각
        /// </summary>
        public static Result OnSend_R_AUCTION_EVENT_SELL(long tradeNo)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_AUCTION_EVENT_SELL) == false)
                return Result.Locked;

            WaitingUI.Active();

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_EVENT_SELL, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(tradeNo);

            return writer.SendPacketEx() == false ? Result.Failed : Result.OK;
        }

        public static Result OnRecv_A_AUCTION_EVENT_SELL(PacketRead reader, out Auction.EventSellResult info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_EVENT_SELL);
            WaitingUI.Active(false);

            int errCode = reader.ReadByte();
            info = new EventSellResult();

            if (errCode == 0)
            {
                info.playerInfo.tradeNo = reader.ReadInt64();
                info.playerInfo.playerID = reader.ReadInt32();
                info.playerInfo.enchant = reader.ReadByte();
                info.rewardGold = reader.ReadInt64();
                long rewardPrim = reader.ReadInt64();
                // The balance is only touched when the reward is positive. A zero or negative
                // value leaves userBase as it was.
                if (rewardPrim > 0 )
                {
                    userBase.InitPrevExchange();
                    userBase.Point_Change(rewardPrim);
                }
            }

            return new Result(errCode);
        }

        /// <summary>
        /// 재계약 기능 요청
        /// 최대 3개
        /// </summary>
        public static Result OnSend_R_TEAMCARD_RECHARTER(List<int> uIDs)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_RECHARTER) == false)
                return Result.Locked;

            WaitingUI.Active();

            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_RECHARTER, PACKET_ENCRYPT_TYPE.pET_NONE);
            // The count goes out as one byte ahead of the int unique ids.
            writer.Serialize((byte)uIDs.Count);
            for (int i = 0; i < uIDs.Count; ++i)
                writer.Serialize(uIDs[i]);

            return writer.SendPacketEx() == false ? Result.Failed : Result.OK;
        }

        /// <summary>
        /// 재계약 기능
        /// 최대 3개
        /// </summary>
        public static Result OnRecv_A_TEAMCARD_RECHARTER(PacketRead reader, ref RecharterResultInfo resultInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_RECHARTER);
            WaitingUI.Active(false);

            byte errCode = reader.ReadByte();

            if (errCode == 0)
            {
                byte count = reader.ReadByte();
                // A success code with zero entries returns IGNORE with the recharter-count step.
                // resultInfo keeps what the caller passed, and the gold that follows is not read.
                if (count == 0)
                    return new Result(ERROR_LEVEL.IGNORE, ERROR_STEP.TEAMCARD_RECHARTER_COUNT);

                resultInfo = new RecharterResultInfo(count);
                for (int i = 0; i < count; ++i)
                {
                    int uID = reader.ReadInt32();
                    byte remainRecharter = reader.ReadByte();
                    // A card missing locally is logged and skipped. Its id and count bytes are
                    // already consumed, so later entries and the gold stay aligned.
                    PlayerBase pCard = Utility.FindPlayerCard(uID);
                    if (pCard != null)
                    {
                        resultInfo.Add(pCard, remainRecharter);

                        // The log shows the card's current remaining count next to the value from
                        // the reply.
                        Debug.LogFormat("[선수:재계약] uID.({0}) pID.({1}) name({2}) recharter({3}>{4})",
                                            pCard.uniqueID, pCard.playerID, pCard.name, pCard.remainRecharter, remainRecharter);
                    }
                    else
                        Debug.LogErrorFormat("[선수:재계약] 재계약 선수가 존재하지 않습니다. ({0}:{1})", uID, remainRecharter);
                }

                // The gold balance follows the whole list and is applied even when some cards were
                // not found.
                long gold = reader.ReadInt64();
                userBase.InitPrevExchange();
                userBase.Point_Change(gold);
            }
            return new Result(errCode);
        }

        /// <summary>
        /// Sends a one-byte count and the int unique ids of the cards to release.
        /// OnRecv_A_TEAMCARD_RELEASE reads the answer.
        /// </summary>
        public static Result OnSend_R_TEAMCARD_RELEASE(List<int> uIDs)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_RELEASE) == false)
                return Result.Locked;

            WaitingUI.Active();

            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_RELEASE, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize((byte)uIDs.Count);
            for (int i = 0; i < uIDs.Count; ++i)
                writer.Serialize(uIDs[i]);

            return writer.SendPacketEx() == false ? Result.Failed : Result.OK;
        }
        #endregion


        #region 선수카드
        /// <summary>
        /// Shared sender for requests whose whole body is one int unique id. The reset-stat and
        /// skill-regrant requests use it with their own protocol types.
        /// </summary>
        static Result OnSend_TEAMCARD(PROTOCOL_TYPE type, int uID)
        {
            if (Packet.Lock(type) == false)
                return Result.Locked;

            WaitingUI.Active();

            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(type, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(uID);

            return writer.SendPacketEx() == false ? Result.Failed : Result.OK;
        }

        public static Result OnRecv_A_TEAMCARD_RELEASE(PacketRead reader, ref List<PlayerBase> players)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_RELEASE);
            WaitingUI.Active(false);

            byte errCode = reader.ReadByte();

            if (errCode == 0)
            {
                byte count = reader.ReadByte();
                // players is replaced with a new list. Each id is removed from cardMgr, and only
                // the cards that RemoveCard returns are added, so unknown ids are dropped.
                players = new List<PlayerBase>(count);
                for (int i = 0; i < count; ++i)
                {
                    PlayerBase pCard = cardMgr.RemoveCard(reader.ReadInt32());
                    if (pCard != null)
                        players.Add(pCard);
                }

                // Gold follows the id list, and the balance is updated after all removals.
                long gold = reader.ReadInt64();
                userBase.InitPrevExchange();
                userBase.Point_Change(gold);
            }
            return new Result(errCode);
        }

        /// <summary>
        /// 선수 기록 요청 (시즌, 액션, 시뮬)
        /// </summary>
        public static Result OnSend_R_TEAMCARD_RECORD(int uID, bool isPitcher)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_RECORD) == false)
                return Result.Locked;

            WaitingUI.Active();

            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_RECORD, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(uID);
            // The pitcher flag is sent with the id. The reply echoes it, and that echo selects the
            // record layout to read.
            writer.Serialize(isPitcher);

            return writer.SendPacketEx() == false ? Result.Failed : Result.OK;
        }

        /// <summary>
        /// Three records follow the card: season, action play and simulation, each 18 values.
        /// </summary>
        public static Result OnRecv_A_TEAMCARD_RECORD(PacketRead reader, ref PlayerRecordInfo info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_RECORD);
            WaitingUI.Active(false);

            byte errCode = reader.ReadByte();

            if (errCode == 0)
            {
                int uID = reader.ReadInt32();
                // The record layout follows the flag in the reply rather than the one sent.
                bool isPitcher = reader.ReadBoolean();
                PlayerBase pCard = Utility.FindPlayerCard(uID);
                // If the card isn't held locally, playerID falls back to 0 but all three records
                // are still read, keeping the stream aligned.
                int playerID = (pCard != null) ? pCard.playerID : 0;

                info = new PlayerRecordInfo();
                // The three reads run in a fixed order on one reader. Each consumes the value
                // count of its record type, so a mismatched pitcher flag would shift every later
                // field.
                info.seasonRecord = OnRead_TEAMCARD_RECORD(reader, uID, playerID, isPitcher);
                info.actionRecord = OnRead_TEAMCARD_RECORD(reader, uID, playerID, isPitcher);
                info.simulRecord = OnRead_TEAMCARD_RECORD(reader, uID, playerID, isPitcher);
            }
            return new Result(errCode);
        }

        /// <summary>
        /// Builds one record from sequential Int16 values. PitcherRecord.Count or
        /// BatterRecord.Count sets how many, and each value fills the index of the same position.
        /// </summary>
        static IRecord OnRead_TEAMCARD_RECORD(PacketRead reader, int uID, int playerID, bool isPitcher)
        {
            if (isPitcher)
            {
                PitcherRecord pitcherRecord = new PitcherRecord(uID, playerID, 0);
                for (int m = 0; m < PitcherRecord.Count; m++)
                    pitcherRecord[m] = reader.ReadInt16();
                return pitcherRecord;
            }

            BatterRecord batterRecord = new BatterRecord(uID, playerID, 0);
            for (int m = 0; m < BatterRecord.Count; m++)
                batterRecord[m] = reader.ReadInt16();
            return batterRecord;
        }

        /// <summary>
        /// 능력치 강화 요청: the stat type and the points added to it, per stat
        /// </summary>
        public static Result OnSend_R_TEAMCARD_UPDATE_STAT(int uID, List<TrainingPoint> addStatList)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_UPDATE_STAT) == false)
                return Result.Locked;

            WaitingUI.Active();

            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_UPDATE_STAT, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(uID);
            writer.Serialize((byte)addStatList.Count);
            for (int i = 0; i < addStatList.Count; ++i)
            {
                // The stat type and the added value are each narrowed to one byte, so both must
                // fit in 0 to 255.
                writer.Serialize((byte)addStatList[i].type);
                writer.Serialize((byte)addStatList[i].stat.statAddValue);
            }

            return writer.SendPacketEx() == false ? Result.Failed : Result.OK;
        }

        public static Result OnRecv_A_TEAMCARD_UPDATE_STAT(PacketRead reader, ref PlayerStatResultInfo statInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_UPDATE_STAT);
            WaitingUI.Active(false);

            byte errCode = reader.ReadByte();

            if (errCode == 0)
                return OnRead_TEAMCARD_STAT(reader, ref statInfo, errCode);

            return new Result(errCode);
        }

        /// <summary>
        /// The card, its stats as they now stand and the training points left.
        /// </summary>
        static Result OnRead_TEAMCARD_STAT(PacketRead reader, ref PlayerStatResultInfo statInfo, byte errCode)
        {
            // When the card isn't found, statInfo keeps whatever the caller passed. Only if that
            // is null are the stat pairs read but not applied.
            PlayerBase pCard = Utility.FindPlayerCard(reader.ReadInt32());
            if (pCard != null)
                statInfo = new PlayerStatResultInfo(pCard);

            // Each stat entry is a type byte and a value byte, applied through SetStat in arrival
            // order.
            byte count = reader.ReadByte();
            for (int i = 0; i < count; ++i)
            {
                byte statType = reader.ReadByte();
                byte statValue = reader.ReadByte();
                if (statInfo != null)
                    statInfo.SetStat(statType, statValue);
            }

            // The training point is read before the null check, so the reader always ends past
            // this block. The reset reply depends on that because gold follows.
            int trainingPoint = reader.ReadInt32();
            if (statInfo == null)
                return new Result(errCode, 1001);

            statInfo.SetTrainingPoint(trainingPoint);
            return new Result(errCode);
        }

        public static Result OnSend_R_TEAMCARD_RESET_STAT(int uID)
        {
            return OnSend_TEAMCARD(PROTOCOL_TYPE.R_TEAMCARD_RESET_STAT, uID);
        }

        public static Result OnRecv_A_TEAMCARD_RESET_STAT(PacketRead reader, ref PlayerStatResultInfo statInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_RESET_STAT);
            WaitingUI.Active(false);

            byte errCode = reader.ReadByte();

            if (errCode == 0)
            {
                // The reset reply is the stat block followed by gold. Gold is read and applied
                // even when the helper reported a missing card, and the helper's result is
                // returned.
                Result result = OnRead_TEAMCARD_STAT(reader, ref statInfo, errCode);

                // The reset is paid for in gold.
                long gold = reader.ReadInt64();
                userBase.InitPrevExchange();
                userBase.Point_Change(gold);
                return result;
            }
            return new Result(errCode);
        }

        /// <summary>
        /// 경험치 아이템 사용 요청: the inventory item and how many of it, per item
        /// </summary>
        public static Result OnSend_R_TEAMCARD_USE_EXPITEM(int uID, List<ExpPoint> useExpList)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_USE_EXPITEM) == false)
                return Result.Locked;

            WaitingUI.Active();

            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_USE_EXPITEM, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(uID);
            // The item count is one byte, followed by each inventory id and use count.
            writer.Serialize((byte)useExpList.Count);
            for (int i = 0; i < useExpList.Count; ++i)
            {
                writer.Serialize(useExpList[i].invenUID);
                writer.Serialize(useExpList[i].itemUseCount);
            }

            return writer.SendPacketEx() == false ? Result.Failed : Result.OK;
        }

        public static Result OnRecv_A_TEAMCARD_USE_EXPITEM(PacketRead reader, ref PlayerExpResultInfo expInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_USE_EXPITEM);
            WaitingUI.Active(false);

            byte errCode = reader.ReadByte();

            if (errCode == 0)
            {
                PlayerBase pCard = Utility.FindPlayerCard(reader.ReadInt32());
                byte count = reader.ReadByte();
                // The result object is created even when the card lookup returned null. The null
                // is handled after the item list is read.
                expInfo = new PlayerExpResultInfo(pCard, count);
                for (int i = 0; i < count; ++i)
                {
                    int invenUID = reader.ReadInt32();
                    int useCount = reader.ReadInt32();

                    // The item is recorded before it is used up, while the inventory still holds it.
                    ItemData itemData = null;
                    // Items not found in the inventory are skipped entirely, neither recorded nor
                    // used, but their two ints are already consumed.
                    if (itemMgr.GetItemByUniqueID(invenUID, out itemData))
                    {
                        expInfo.AddUseItem(itemData, useCount);
                        itemMgr.UseItem(invenUID, useCount);
                    }
                }

                // The exp and training point are read before the null check, so the whole reply is
                // consumed even when the card is missing.
                int exp = reader.ReadInt32();
                int trainingPoint = reader.ReadInt32();
                if (pCard == null)
                    return new Result(errCode, 1001);

                expInfo.SetExpData(exp, trainingPoint);
            }
            return new Result(errCode);
        }

        public static Result OnSend_R_TEAMCARD_SKILL_REGRANT(int uID)
        {
            return OnSend_TEAMCARD(PROTOCOL_TYPE.R_TEAMCARD_SKILL_REGRANT, uID);
        }

        public static Result OnRecv_A_TEAMCARD_SKILL_REGRANT(PacketRead reader, ref PlayerSkillResultInfo resultInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_SKILL_REGRANT);
            WaitingUI.Active(false);

            byte errCode = reader.ReadByte();

            if (errCode == 0)
            {
                PlayerBase pCard = Utility.FindPlayerCard(reader.ReadInt32());
                int skillUID = reader.ReadInt32();
                // Gold is read and applied before the card check, so the balance updates even when
                // the card is missing locally.
                long gold = reader.ReadInt64();

                userBase.InitPrevExchange();
                userBase.Point_Change(gold);

                if (pCard == null)
                    return new Result(errCode, 1001);

                // The new skill id is written onto the card itself. The returned result object
                // carries nothing more.
                pCard.skillUID = skillUID;
                resultInfo = new PlayerSkillResultInfo();
            }
            return new Result(errCode);
        }

        public static Result OnSend_R_TEAMCARD_LOCK(int uID, bool isLock)
        {
            // The single-card overload wraps the id in a one-element list and uses the list
            // version.
            return OnSend_R_TEAMCARD_LOCK(new List<int> { uID }, isLock);
        }

        public static Result OnSend_R_TEAMCARD_LOCK(List<int> uIDs, bool isLock)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_LOCK) == false)
                return Result.Locked;

            WaitingUI.Active();

            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_LOCK, PACKET_ENCRYPT_TYPE.pET_NONE);
            // The lock flag goes first, then a one-byte count and the ids.
            writer.Serialize(isLock);
            writer.Serialize((byte)uIDs.Count);
            for (int i = 0; i < uIDs.Count; ++i)
                writer.Serialize(uIDs[i]);

            return writer.SendPacketEx() == false ? Result.Failed : Result.OK;
        }

        /// <summary>
        /// players is added to, never replaced, so the caller must pass a non-null list. Entries
        /// from earlier calls stay in it.
        /// </summary>
        public static Result OnRecv_A_TEAMCARD_LOCK(PacketRead reader, ref bool isLock, ref List<PlayerBase> players)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_LOCK);
            WaitingUI.Active(false);

            byte errCode = reader.ReadByte();

            if (errCode == 0)
            {
                isLock = reader.ReadBoolean();
                byte count = reader.ReadByte();
                for (int i = 0; i < count; ++i)
                {
                    PlayerBase pCard = Utility.FindPlayerCard(reader.ReadInt32());
                    if (pCard != null)
                    {
                        // The flag applied to each card comes from the reply, not from the
                        // request.
                        pCard.isLock = isLock;
                        players.Add(pCard);
                    }
                }
            }
            return new Result(errCode);
        }
        #endregion

        #region 선수 강화
        public static Result OnSend_R_TEAMCARD_ENCHANT(int nDestUniqueId, int nSrcUniqueId, byte btProtect, int protectCost)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_ENCHANT) == false)
                return Result.Locked;

            WaitingUI.Active();

            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_ENCHANT, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(nDestUniqueId);
            writer.Serialize(nSrcUniqueId);
            writer.Serialize(btProtect);
            // The protect flag goes out as a byte and the protect cost as an int, after the target
            // and material ids.
            writer.Serialize(protectCost);

            return writer.SendPacketEx() == false ? Result.Failed : Result.OK;
        }

        /// <summary>
        /// pBases: the target before, the target after, and the material card used up.
        /// </summary>
        public static Result OnRecv_A_TEAMCARD_ENCHANT(PacketRead reader, out PlayerBase[] pBases, out bool isSuccess, out bool getTendency, out int nChangeValue)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_ENCHANT);
            WaitingUI.Active(false);

            // All outputs are set before the error check. A failed reply returns three null slots,
            // false flags and a change value of 0.
            pBases = new PlayerBase[3];
            isSuccess = false;
            getTendency = false;
            nChangeValue = 0;

            byte errCode = reader.ReadByte();

            if (errCode == 0)
            {
                int destUID = reader.ReadInt32();
                int srcUID = reader.ReadInt32();
                isSuccess = reader.ReadBoolean();
                // The new enchant level arrives as one byte and is widened to int. The enchant
                // point follows as an Int32.
                int enchant = reader.ReadByte();
                int enchantPoint = reader.ReadInt32();
                getTendency = reader.ReadBoolean();
                nChangeValue = reader.ReadInt32();
                long gold = reader.ReadInt64();

                PlayerBase pCard = Utility.FindPlayerCard(destUID);
                if (pCard != null)
                {
                    // The target is cloned before its enchant fields change, so slot 0 keeps the
                    // earlier state while slot 2 holds the same live card after the update.
                    pBases[0] = pCard.Clone();
                    pCard.playerEnchant = enchant;
                    pCard.playerEnchantPoint = enchantPoint;
                    pBases[2] = pCard;
                }
                // The material card is removed whether or not the target was found. The slot stays
                // null if cardMgr does not hold that id.
                pBases[1] = cardMgr.RemoveCard(srcUID);

                userBase.InitPrevExchange();
                userBase.Point_Change(gold);
            }
            return new Result(errCode);
        }

        public static Result OnSend_R_TEAMCARD_ENCHANT_CARD_PRICE(int playerID, byte nowEnchantValue)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_ENCHANT_CARD_PRICE) == false)
                return Result.Locked;

            WaitingUI.Active();

            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_ENCHANT_CARD_PRICE, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(playerID);
            writer.Serialize(nowEnchantValue);

            return writer.SendPacketEx() == false ? Result.Failed : Result.OK;
        }

        public static Result OnRecv_A_TEAMCARD_ENCHANT_CARD_PRICE(PacketRead reader, ref int playerID, ref byte enchantValue, ref long enchantRestoreMoney, ref byte nextEnchantValue, ref long nextOverallPoint)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_ENCHANT_CARD_PRICE);
            WaitingUI.Active(false);

            byte errCode = reader.ReadByte();

            if (errCode == 0)
            {
                // The ref values are only written on success. On failure the caller's values are
                // left as they were.
                playerID = reader.ReadInt32();
                enchantValue = reader.ReadByte();
                enchantRestoreMoney = reader.ReadInt64();
                nextEnchantValue = reader.ReadByte();
                nextOverallPoint = reader.ReadInt64();
            }
            return new Result(errCode);
        }
        #endregion

        #region 선수 거래
        public static Result OnSend_R_TEAMCARD_TRADE(byte btIsUpOffer, byte btIsUpOverall, byte btSelectLeague, byte btSelectRegion, List<int> uid)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_TRADE) == false)
                return Result.Locked;

            WaitingUI.Active();

            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_TRADE, PACKET_ENCRYPT_TYPE.pET_NONE);
            // Four option bytes precede the one-byte count and the int ids of the cards offered.
            writer.Serialize(btIsUpOffer);
            writer.Serialize(btIsUpOverall);
            writer.Serialize(btSelectLeague);
            writer.Serialize(btSelectRegion);
            writer.Serialize((byte)uid.Count);
            for (int i = 0; i < uid.Count; ++i)
                writer.Serialize(uid[i]);

            return writer.SendPacketEx() == false ? Result.Failed : Result.OK;
        }

        public static Result OnRecv_A_TEAMCARD_TRADE(PacketRead reader, out List<TradeSuggestData> suggestList, out TradeInfo tradeInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_TRADE);
            WaitingUI.Active(false);

            return OnRead_TEAMCARD_TRADE(reader, out suggestList, out tradeInfo);
        }

        /// <summary>
        /// The trade made (its conditions and the cards given up, which leave the inventory), the
        /// offers suggested for it and the gold left.
        /// </summary>
        static Result OnRead_TEAMCARD_TRADE(PacketRead reader, out List<TradeSuggestData> suggestList, out TradeInfo tradeInfo)
        {
            // Both outputs stay null unless the reply succeeds, so callers must check them before
            // use.
            suggestList = null;
            tradeInfo = null;

            byte errCode = reader.ReadByte();

            if (errCode == 0)
            {
                tradeInfo = new TradeInfo();
                tradeInfo.IsUpOffer = reader.ReadBoolean();
                tradeInfo.IsUpOverall = reader.ReadBoolean();
                tradeInfo.league = reader.ReadByte();
                tradeInfo.division = reader.ReadByte();

                byte count = reader.ReadByte();
                tradeInfo.listMatData = new List<TradeMatData>(count);
                for (int i = 0; i < count; ++i)
                {
                    // Each material entry is an int unique id, an int player id and a byte
                    // enchant, 9 bytes. The unique id is not kept and serves only to remove the
                    // card from cardMgr.
                    int uID = reader.ReadInt32();
                    TradeMatData matData = new TradeMatData();
                    matData.playerID = reader.ReadInt32();
                    matData.enchantValue = reader.ReadByte();
                    tradeInfo.listMatData.Add(matData);

                    cardMgr.RemoveCard(uID);
                }

                // The suggestions come after the material list and before the gold balance.
                suggestList = OnRead_TEAMCARD_TRADE_SUGGESTs(reader);

                long gold = reader.ReadInt64();
                userBase.InitPrevExchange();
                userBase.Point_Change(gold);
            }
            return new Result(errCode);
        }

        /// <summary>
        /// Reads a one-byte count and that many offers. Each offer is byte index, byte type, long
        /// money, int card id and long price, 22 bytes, so a count of 4 consumes 88 bytes.
        /// </summary>
        static List<TradeSuggestData> OnRead_TEAMCARD_TRADE_SUGGESTs(PacketRead reader)
        {
            byte count = reader.ReadByte();
            List<TradeSuggestData> suggestList = new List<TradeSuggestData>(count);
            for (int i = 0; i < count; ++i)
            {
                TradeSuggestData data = new TradeSuggestData();
                data.btOfferIndex = reader.ReadByte();
                data.btOfferType = reader.ReadByte();
                data.nObtainMoney = reader.ReadInt64();
                data.nPlayerUID = reader.ReadInt32();
                data.playerPrice = reader.ReadInt64();
                suggestList.Add(data);
            }
            return suggestList;
        }

        public static Result OnSend_R_TEAMCARD_TRADE_SELECT(byte btIndex)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_TRADE_SELECT) == false)
                return Result.Locked;

            WaitingUI.Active();

            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_TRADE_SELECT, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(btIndex);

            return writer.SendPacketEx() == false ? Result.Failed : Result.OK;
        }

        /// <summary>
        /// The chosen offer: the card it brings into the inventory and the gold left.
        /// </summary>
        public static Result OnRecv_A_TEAMCARD_TRADE_SELECT(PacketRead reader, out TradeSelectInfo selectInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_TRADE_SELECT);
            WaitingUI.Active(false);

            // selectInfo stays null unless the reply succeeds.
            selectInfo = null;

            byte errCode = reader.ReadByte();

            if (errCode == 0)
            {
                selectInfo = new TradeSelectInfo();
                selectInfo.btOfferIndex = reader.ReadByte();

                int uID = reader.ReadInt32();
                int playerID = reader.ReadInt32();
                int enchant = reader.ReadByte();
                long gold = reader.ReadInt64();

                // Only a positive unique id builds a card into the inventory. With 0 or less,
                // selectInfo.player stays unset and only gold changes.
                if (0 < uID)
                {
                    selectInfo.player = cardMgr.BuildCard(uID, playerID, enchant);
                    // The collection is checked only when BuildCard actually returned a card.
                    if (selectInfo.player != null)
                        collectionMgr.CheckingCard(selectInfo.player);
                }

                userBase.InitPrevExchange();
                userBase.Point_Change(gold);
            }
            return new Result(errCode);
        }

        public static Result OnSend_R_TEAMCARD_OFFER_CHECK()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_OFFER_CHECK) == false)
                return Result.Locked;

            WaitingUI.Active();

            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_OFFER_CHECK, PACKET_ENCRYPT_TYPE.pET_NONE);

            return writer.SendPacketEx() == false ? Result.Failed : Result.OK;
        }

        /// <summary>
        /// Results 0 to 2 carry the re-offer flag and the offers that stand.
        /// </summary>
        public static Result OnRecv_A_TEAMCARD_OFFER_CHECK(PacketRead reader, out List<TradeSuggestData> suggestList, out bool isReOffer)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_OFFER_CHECK);
            WaitingUI.Active(false);

            suggestList = null;
            isReOffer = false;

            byte errCode = reader.ReadByte();

            // Codes 0, 1 and 2 all carry a payload. Any higher code leaves suggestList null and
            // isReOffer false, and reads nothing more.
            if (errCode <= 2)
            {
                isReOffer = reader.ReadBoolean();
                suggestList = OnRead_TEAMCARD_TRADE_SUGGESTs(reader);
            }
            return new Result(errCode);
        }

        public static Result OnSend_R_TEAMCARD_TRADE_REOFFER(byte btIsCash)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_TRADE_REOFFER) == false)
                return Result.Locked;

            WaitingUI.Active();

            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_TRADE_REOFFER, PACKET_ENCRYPT_TYPE.pET_NONE);
            // The cash flag goes out as the caller's raw byte.
            writer.Serialize(btIsCash);

            return writer.SendPacketEx() == false ? Result.Failed : Result.OK;
        }

        /// <summary>
        /// Laid out as the trade reply; the new offers replace the old ones.
        /// </summary>
        public static Result OnRecv_A_TEAMCARD_TRADE_REOFFER(PacketRead reader, out List<TradeSuggestData> suggestList, out TradeInfo tradeInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_TRADE_REOFFER);
            WaitingUI.Active(false);

            // The shared trade reader also removes any material cards listed in this reply and
            // updates the gold balance, exactly as for a trade.
            return OnRead_TEAMCARD_TRADE(reader, out suggestList, out tradeInfo);
        }
        #endregion
    }
}
