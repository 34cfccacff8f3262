/*
 * Builds and parses client network messages for the club occupy match, the club community channel,
 * club buffs and the shop, as one part of the static GProtocol class. Each request writes its
 * fields in a fixed order with a PacketWriter and sends them. Most requests first take a
 * per-protocol Packet lock and often turn on WaitingUI, and the matching answer handler releases
 * what its request took before it reads anything. Answer and event handlers read fields in the
 * server's order and copy them into shared managers such as goodsMgr, clubMgr, missionPackageMgr
 * and the ClubManager singleton. Club community, buff and party list messages use PROTOCOL_TYPE_CX
 * with SendPacketCx, while the match and shop messages use PROTOCOL_TYPE with SendPacketEx. The
 * OnPack_ and OnRead_ helpers each write or read one repeated block, and the shop answers reuse
 * OnRead_GOODS and OnRead_GOODS_LIST.
 */
using System.Collections.Generic;
using UnityEngine;
using Club;
using Match;

namespace Net
{
    public static partial class GProtocol
    {
        /// <summary>
        /// Writes the keeper's situation records as a count byte, then per record the playerID
        /// followed by eight values, each narrowed to a single byte.
        /// </summary>
        static void OnPack_N_CLUB_OCCUPY_INGAME_SITUATION(PacketWriter pw, GameKeeper gKeeper)
        {
            // The count is narrowed to a byte before the loop, and the loop runs to that narrowed
            // value, so the count on the wire always matches the records written. For example, 300
            // situations give a count of 44, and only records 0 to 43 are written.
            byte count = (byte)gKeeper.situationCount;
            pw.Serialize(count);

            for (int i = 0; i < count; ++i)
            {
                GameSituationInfo info = gKeeper.GetSituation(i);

                if (info == null)
                {
                    UnityEngine.Debug.LogError("!!!--ERROR--!!!");
                    UnityEngine.Debug.Break();
                }

                pw.Serialize(info.playerID);
                // From here on, each field is cast to a byte, so the reader must take them as
                // single bytes in this order: inning, inning type, situation, enchant, position,
                // index, overall, extra value.
                pw.Serialize((byte)info.inning);
                pw.Serialize((byte)info.inningType);
                pw.Serialize((byte)info.situation);
                pw.Serialize((byte)info.enchant);
                pw.Serialize((byte)info.position);
                pw.Serialize((byte)info.index);
                pw.Serialize((byte)info.overall);
                pw.Serialize((byte)info.extraValue);
            }
        }

        /// <summary>
        /// Writes a runner as its playerID followed by its pitcherID, which is the same two-field
        /// order that OnRead_A_CLUB_OCCUPY_RUNNER reads back.
        /// </summary>
        static void OnPack_N_CLUB_OCCUPY_INGAME_RUNNER(PacketWriter pw, xRunnerData runner)
        {
            pw.Serialize(runner.playerID);
            pw.Serialize(runner.pitcherID);
        }

        static void OnPack_N_CLUB_OCCUPY_INGAME_STAMINA(PacketWriter pw, List<xPlayerValue> values)
        {
            // The entry count goes out as one byte, and each entry then gives the playerID
            // followed by the stat value.
            pw.Serialize((byte)values.Count);

            foreach (var value in values)
            {
                pw.Serialize(value.playerID);
                // The stat value is narrowed to a byte, so only 0 to 255 survive, and a value of
                // 300 arrives as 44.
                pw.Serialize((byte)value.statValue);
            }
        }

        /// <summary> 야외전 이닝 전환 요청 </summary>
        public static Result OnSend_R_CLUB_OCCUPY_MATCH_INNING_CHANGE(GameKeeper gKeeper)
        {
            // Without a keeper there is no inning to send. The Unity editor is paused and a Result
            // built from 0 and 1001 is returned before any lock is taken, so nothing needs to be
            // released.
            if (gKeeper == null)
            {
                UnityEngine.Debug.LogError("!!!--ERROR--!!!");
                UnityEngine.Debug.Break();
                return new Result(0, 1001);
            }

            // This lock pairs with the Unlock at the top of
            // OnRecv_A_CLUB_OCCUPY_MATCH_INNING_CHANGE. When Lock refuses, nothing is written and
            // Locked is returned.
            if (Packet.Lock(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_INNING_CHANGE) == false)
            {
                return Result.Locked;
            }

            // The body is two bytes, inning type first and then the inning number. The answer
            // handler reads the echo in that same order to compare it with the keeper.
            PacketWriter pw = GProtocol.netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_INNING_CHANGE, PACKET_ENCRYPT_TYPE.pET_NONE);
            {
                // 1. INNING_TYPE
                pw.Serialize((byte)gKeeper.playInningType);

                // 2. INNING
                pw.Serialize((byte)gKeeper.playInning);
            }

            // When the send fails, the lock is released here, because no answer will arrive to
            // release it. The keeper logs the inning change only after a successful send.
            if (pw.SendPacketEx() == false)
            {
                UnityEngine.Debug.LogError("[INGAME] OnSend_R_CLUB_OCCUPY_MATCH_INNING_CHANGE error!");
                Packet.Unlock(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_INNING_CHANGE);
                return Result.Failed;
            }

            gKeeper.LOG_GameInningChange();
            return Result.OK;
        }

        /// <summary> 야외전 이닝 전환 응답 </summary>
        /// 
        /// OnReceive
        /// 
        public static Result OnRecv_A_CLUB_OCCUPY_MATCH_INNING_CHANGE(PacketRead reader, GameKeeper gKeeper)
        {
            // The lock is released and the paused inning change is resumed before the result byte
            // is read, so both happen even for a failed result or a null keeper.
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_INNING_CHANGE);
            GameKeeper.UnPauseInningChange();
            byte result = reader.ReadByte(); // RESULT
            // The echoed type and inning bytes are read only for result 0 with a keeper present.
            // In the other cases they stay in the reader unread.
            if ((result == 0) && (gKeeper != null)) // 성공시
            {
                byte pType = reader.ReadByte(); // INNING_TYPE
                byte pInng = reader.ReadByte(); // INNING
                // A mismatch is only logged. The resume info is then set from the keeper's own
                // values, not from the echo: with the keeper at inning 3 and an echo of 4, an
                // error is logged and SetInning receives 3.
                if ((gKeeper.playInning != pInng) || ((byte)gKeeper.playInningType != pType))
                {
                    UnityEngine.Debug.LogError("[INGAME] OnRecv_A_CLUB_OCCUPY_MATCH_INNING_CHANGE error!");
                }
                seasonMgr.resumeInfo.SetInning(gKeeper.playInning, gKeeper.playInningType);
            }

            return new Result(result);
        }

        /// <summary> 야외전 선수 교체 요청 </summary>
        public static Result OnSend_R_CLUB_OCCUPY_MATCH_PLAYER_CHANGE(bool isAway, List<ChangeData> changeList)
        {
            // The lock for the player change request pairs with the Unlock in
            // OnRecv_A_CLUB_OCCUPY_MATCH_PLAYER_CHANGE, and a refused lock returns before
            // WaitingUI is shown.
            if (Packet.Lock(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_PLAYER_CHANGE) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);
            PacketWriter pw = GProtocol.netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_PLAYER_CHANGE, PACKET_ENCRYPT_TYPE.pET_NONE);
            {
                // The side byte is 0 when isAway is true and 1 otherwise. The same mapping picks
                // the side in OnSend_N_CLUB_OCCUPY_MATCH_UPDATE_HOLD_CONDITION, and the answer
                // reads it back as a FieldType.
                pw.Serialize((byte)(isAway ? 0 : 1));
                // The pair count is one byte, and each change then gives the outgoing player ID
                // before the incoming one.
                pw.Serialize((byte)changeList.Count);

                for (int i = 0; i < changeList.Count; ++i)
                {
                    pw.Serialize(changeList[i].outPlayerID);
                    pw.Serialize(changeList[i].inPlayerID);
                }
            }

            if (pw.SendPacketEx() == false)
            {
                UnityEngine.Debug.LogError("[INGAME] OnSend_R_CLUB_OCCUPY_MATCH_PLAYER_CHANGE error!");
                Packet.Unlock(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_PLAYER_CHANGE);
                return Result.Failed;
            }

            return Result.OK;
        }

        /// <summary>
        /// Reads the player change answer. The lock and waiting UI are released first, and teamType
        /// comes back as FieldType.Max for any non-zero result because nothing after the result
        /// byte is read.
        /// </summary>
        public static Result OnRecv_A_CLUB_OCCUPY_MATCH_PLAYER_CHANGE(PacketRead reader, GameManager gameMgr, out FieldType teamType)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_PLAYER_CHANGE);
            WaitingUI.Active(false);

            teamType = FieldType.Max;
            byte result = reader.ReadByte();
            if (result == 0) // 성공시
            {
                // Before the change is applied, the player IDs on the three runner positions are
                // copied, starting at ePP_RUNNER_1B and adding 0, 1 and 2. A base with no player
                // keeps its slot at 0, and when there are no runners all three stay 0. The
                // snapshot is handed to ChangePlayer as bkups.
                int[] bkups = new int[3];
                if (!gameMgr.playerMgr.IsEmptyRunner())
                {
                    Player runner = null;
                    for (int i = 0; i < 3; ++i)
                    {
                        runner = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B + i);
                        if (runner != null)
                        {
                            bkups[i] = runner.playerID;
                        }
                    }
                }

                teamType = (FieldType)reader.ReadByte();

                // Each pair arrives as out ID then in ID, the order the request wrote them.
                // ChangeData is then constructed with the in ID as its first argument and the out
                // ID as its second.
                byte iCount = reader.ReadByte();
                List<ChangeData> changeList = new List<ChangeData>(iCount);
                for (int k = 0; k < iCount; ++k)
                {
                    int oPlayerID = reader.ReadInt32();
                    int iPlayerID = reader.ReadInt32();
                    changeList.Add(new ChangeData(iPlayerID, oPlayerID));
                }

                // The changes for the echoed side are applied with the runner snapshot, and the
                // game then enters the ChangePlayer state.
                gameMgr.ChangePlayer(teamType, changeList, bkups);
                gameMgr.SetGameState(StateType.ChangePlayer, true);
            }
            return new Result(result);
        }

        /// <summary> 야외전 쿼터 정보 갱신 </summary>
        public static Result OnSend_N_CLUB_OCCUPY_MATCH_UPDATE_HOLD_CONDITION(bool isAway, GameManager gameMgr)
        {
            // Sent with no lock and no waiting UI, so nothing here waits for a reply. A failed
            // send is logged and returns Failed.
            PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.N_CLUB_OCCUPY_MATCH_UPDATE_HOLD_CONDITION, PACKET_ENCRYPT_TYPE.pET_NONE);
            {
                FieldType teamType = (FieldType)(isAway ? 0 : 1);
                // The same flag picks both the side byte and which team record supplies the hold
                // condition. The value is narrowed to one byte, so 260 would go out as 4.
                int holdCondition = isAway ? gameMgr.gameRecorder.awayTeam.holdCondition : gameMgr.gameRecorder.homeTeam.holdCondition;
                pw.Serialize((byte)teamType);
                pw.Serialize((byte)holdCondition);
            }

            if (pw.SendPacketEx() == false)
            {
                Debug.LogError("[INGAME] OnSend_N_CLUB_OCCUPY_MATCH_UPDATE_HOLD_CONDITION error!");
                return Result.Failed;
            }

            return Result.OK;
        }

        /// <summary> 야외전 종료 요청 </summary>
        public static Result OnSend_R_CLUB_OCCUPY_MATCH_END(int stadiumID, int matchID, int homeScore, int awayScore)
        {
            // The lock pairs with the Unlock at the top of OnRecv_A_CLUB_OCCUPY_MATCH_END.
            if (Packet.Lock(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_END) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);
            PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_END, PACKET_ENCRYPT_TYPE.pET_NONE);
            {
                pw.Serialize(stadiumID);
                pw.Serialize(matchID);
            }

            // When the send fails, both the lock and the waiting UI are undone here, since no
            // answer will come to undo them.
            if (pw.SendPacketEx() == false)
            {
                Packet.Unlock(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_END);
                WaitingUI.Active(false);
                return Result.Failed;
            }

            return Result.OK;
        }

        /// <summary> 야외전 종료 응답 </summary>
        public static Result OnRecv_A_CLUB_OCCUPY_MATCH_END(PacketRead reader)
        {
            // The lock and waiting UI are released before any field is read.
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_END);
            WaitingUI.Active(false);

            byte result = reader.ReadByte(); 

            // The stored result info is cleared and then refilled in wire order: stadium ID, field
            // index, reward gold, reward point, field point, party point and rank, with the public
            // point read in between.
            clubMgr.occupyMgr.matchInfo.resultInfo.Clear();
            clubMgr.occupyMgr.matchInfo.resultInfo.stadiumID    = reader.ReadInt32(); // STADIUM_ID
            clubMgr.occupyMgr.matchInfo.resultInfo.fieldIdx     = reader.ReadByte();  // FIELD_INDEX
            clubMgr.occupyMgr.matchInfo.resultInfo.rewardGold   = reader.ReadInt32(); // REWARD_GOLD
            // The public point is kept in a local rather than in the result info. It is used below
            // to update the user's point total.
            long pPoint                                         = reader.ReadInt64(); // PUBLIC_POINT
            clubMgr.occupyMgr.matchInfo.resultInfo.rewardPoint  = reader.ReadInt32(); // REWARD_POINT
            clubMgr.occupyMgr.matchInfo.resultInfo.remainPoint  = reader.ReadInt64(); // FIELD_POINT
            clubMgr.occupyMgr.matchInfo.resultInfo.remainPartyPoint = reader.ReadInt64(); // PARTY_POINT
            clubMgr.occupyMgr.matchInfo.resultInfo.rank         = reader.ReadByte();  // PARTY_RANK

            // InitPrevExchange runs on every answer. The point total changes only when the public
            // point is 0 or more, so an answer carrying -1 leaves the user's points as they were.
            GProtocol.userBase.InitPrevExchange();
            if (-1 < pPoint)
            {
                GProtocol.userBase.Point_Change(pPoint);
            }
            return new Result(result);
        }

        static void OnRead_A_CLUB_OCCUPY_MATCH_P_LIST(PacketRead reader, out List<Match.xPlayerData> list)
        {
            // A player list is a count byte followed by one fixed-size record per player. A wrong
            // field size anywhere here shifts every later read, so this layout must match the
            // server field by field.
            int count = reader.ReadByte(); // PLAYER_COUNT
            list = new List<Match.xPlayerData>(count);

            for (int i = 0; i < count; ++i)
            {
                Match.xPlayerData xData = new Match.xPlayerData();

                // The unique ID and player ID are Int32 values, while enchant is a single byte.
                xData.uniqueID = reader.ReadInt32(); // UNIQUE_ID
                xData.playerID = reader.ReadInt32(); // PLAYER_ID

                xData.enchant = reader.ReadByte(); // ENCHANT

                xData.skillID = reader.ReadInt32(); // SKILL_ID
                xData.exp = reader.ReadInt32(); // EXP

                // Any non-zero byte counts as rental, so 1 and 255 both mean true.
                xData.isRental = reader.ReadByte() > 0 ? true : false;

                // Stamina is the only UInt16 in the record, so it takes two bytes off the wire.
                xData.staminaScaling = reader.ReadUInt16(); // STAMINA

                xData.condition = reader.ReadByte(); // CONDITION

                // Exactly six Int32 equip IDs are read per player, which is 24 bytes, because the
                // wire carries no count for this part.
                xData.equipItemIDs = new int[6];
                for (int j = 0; j < 6; ++j)
                {
                    xData.equipItemIDs[j] = reader.ReadInt32(); // EQUIP
                }

                // Four lineup bytes close each record: pitcher position and index, then batter
                // position and index.
                xData.pitcher_pos = reader.ReadByte(); // PITCHER_POSITION
                xData.pitcher_idx = reader.ReadByte(); // PITCHER_INDEX
                xData.batter_pos  = reader.ReadByte(); // BATTER_POSITION
                xData.batter_idx  = reader.ReadByte(); // BATTER_INDEX

                list.Add(xData);
            }
        }

        static void OnRead_A_CLUB_OCCUPY_SYNERGY(PacketRead reader, ref Synergy.IDs data)
        {
            // The IDs are appended to data without clearing it first, so any IDs already in data
            // remain, and a count of 0 adds nothing.
            int count = reader.ReadByte();
            for (int i = 0; i < count; ++i)
            {
                data.Add(reader.ReadInt32());
            }
        }

        /// <summary>
        /// Applies added stats to players that are already in the list. Each entry holds a unique
        /// ID, a stat type byte and an added value byte, and entries whose unique ID is not in the
        /// list are still read, to keep the stream aligned, and then dropped.
        /// </summary>
        static void OnRead_A_CLUB_OCCUPY_P_STAT(PacketRead reader, ref List<Match.xPlayerData> list)
        {
            Match.xPlayerData xData = null;
            int count = reader.ReadByte();            
            for (int i = 0; i < count; ++i)
            {
                int uniqueID    = reader.ReadInt32(); // UNIQUE_ID
                int type        = reader.ReadByte(); // STAT_TYPE
                int addValue    = reader.ReadByte(); // ADD_STAT

                // The last matched player is cached, so runs of entries for the same unique ID
                // search the list only once. For entries with IDs 7, 7, 9 the list is scanned
                // twice. If the list holds duplicate IDs, the scan keeps the last one it finds.
                if (xData == null || xData.uniqueID != uniqueID)
                {
                    xData = null;
                    foreach (var item in list)
                    {
                        if (item.uniqueID == uniqueID)
                        {
                            xData = item;
                        }
                    }
                }

                if (xData != null)
                {
                    xData.SetAddStat(type, addValue);
                }
            }
        }

        /// <summary>
        /// Each substitution is three Int32 values: sequence number, out ID and in ID.
        /// </summary>
        static void OnRead_A_CLUB_OCCUPY_P_CHANGE(PacketRead reader, out List<Match.xChangeData> list)
        {
            int count = reader.ReadByte();
            list = new List<Match.xChangeData>(count);

            for (int i = 0; i < count; ++i)
            {
                Match.xChangeData xData = new Match.xChangeData();

                xData.seqNO = reader.ReadInt32(); // SEQUENCE_NO
                xData.outPlayerID = reader.ReadInt32(); // OUT_PLAYER_ID
                xData.inPlayerID = reader.ReadInt32(); // IN_PLAYER_ID

                list.Add(xData);
            }

            // Sorting with xChangeData.Compare is skipped for 0 or 1 entries, where the order
            // cannot change.
            if (1 < count)
            {
                list.Sort(Match.xChangeData.Compare);
            }
        }

        static void OnRead_A_CLUB_OCCUPY_P_RECORD(PacketRead reader, out List<Match.xPlayerRecord> list)
        {
            int count = reader.ReadByte();
            list = new List<Match.xPlayerRecord>(count);

            for (int i = 0; i < count; ++i)
            {
                int playerID = reader.ReadInt32(); // PLAYER_ID
                // The run and kill counts are one byte each, so each ranges from 0 to 255.
                int runCount = reader.ReadByte();  // RUN_COUNT
                int killCount = reader.ReadByte(); // KILL_COUNT

                list.Add(new Match.xPlayerRecord(playerID, runCount, killCount));
            }
        }

        static void OnRead_A_CLUB_OCCUPY_SITUATION(PacketRead reader, out Match.GameSituation data)
        {
            // Reads situation records in the same field order
            // OnPack_N_CLUB_OCCUPY_INGAME_SITUATION writes them, except that each record here
            // starts with an Int32 sequence number and the player ID is read as an Int32.
            int count = reader.ReadByte();
            data = new Match.GameSituation(count);

            for (int i = 0; i < count; ++i)
            {
                Match.GameSituationInfo info = new Match.GameSituationInfo();

                info.sequence = reader.ReadInt32();              // SEQUENCE_NO
                info.playerID = reader.ReadInt32();              // PLAYER_ID

                info.inning = reader.ReadByte();                 // INNING
                info.inningType = (InningType)reader.ReadByte(); // TYPE
                info.situation = (Match.GameSituationType)reader.ReadByte(); // SITUATION
                info.enchant = reader.ReadByte();           // ENCHANT
                info.position = (PlayerPosition)reader.ReadByte();// POSITION
                info.index = reader.ReadByte();                  // INDEX
                info.overall = reader.ReadByte();                // OVERALL
                info.extraValue = reader.ReadByte();             // EXTRA_VALUE

                // Each record goes to Happend as soon as it is read, and the whole set is sorted
                // once after the loop.
                data.Happend(info);
            }
            data.Sort();
        }

        static void OnRead_A_CLUB_OCCUPY_RUNNER(PacketRead reader, out Match.xRunnerData data)
        {
            // A runner is two Int32 values, the player ID followed by the pitcher ID.
            int playerID = reader.ReadInt32();  // PLAYER_ID
            int pitcherID = reader.ReadInt32(); // PITCHER_ID

            data = new Match.xRunnerData(playerID, pitcherID);
        }

        /// <summary> Club 상점 요청 </summary>
        public static Result OnSend_R_SHOP_CLUB_LIST(byte category)
        {
            // The lock is checked first, so a refused request leaves the current goods alone.
            // After that, the category's goods are removed before sending and stay empty until the
            // answer adds the new list.
            if (Packet.Lock(PROTOCOL_TYPE.R_SHOP_CLUB_LIST) == false)
            {
                return Result.Locked;
            }
            goodsMgr.RemoveGoods(category);

            WaitingUI.Active(true);
            PacketWriter pw = GProtocol.netMgr.PacketEx(PROTOCOL_TYPE.R_SHOP_CLUB_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);
            {
                pw.Serialize(category);
            }

            if (pw.SendPacketEx() == false)
            {
                return Result.Failed;
            }

            return Result.OK;
        }

        /// <summary> Club 상점 응답 </summary>
        public static Result OnRecv_A_SHOP_CLUB_LIST(PacketRead reader)
        {
            // The answer has no result byte. It opens with an Int32 refresh time, which is stored
            // as nMileageRemainTime, followed by the goods count byte.
            Packet.Unlock(PROTOCOL_TYPE.R_SHOP_CLUB_LIST);
            WaitingUI.Active(false);

            int nRemainRefreshTime = reader.ReadInt32();
            goodsMgr.nMileageRemainTime = nRemainRefreshTime;

            byte btGoodsCount = reader.ReadByte();    // GOODS_COUNT

            // Each goods record is read inline in the same layout as OnRead_GOODS: IDs and
            // category bytes, then slotMaxCount slot records, then the tag, display, limit and
            // sale fields.
            for (int i = 0; i < btGoodsCount; ++i)
            {
                GoodsData goodsData = new GoodsData();
                goodsData.goodsID = reader.ReadInt32();        // GOODS_ID
                goodsData.btGoodsCategory = reader.ReadByte(); // GOODS_CATEGORY
                goodsData.subCategory = reader.ReadByte(); // SHOP_SUB_CATEGORY
                goodsData.btBuyMethod = reader.ReadByte();     // BUY_METHOD
                goodsData.itemUID = reader.ReadInt32();        // ITEM_UID
                goodsData.chargeID = reader.ReadInt32();       // CHARGE_ID

                // Every one of the slotMaxCount slots is read, each as five Int32 values or 20
                // bytes, but a slot is kept only when its sale count is positive. A slot with sale
                // count 0 is consumed and then dropped.
                for (byte j = 0; j < GoodsData.slotMaxCount; ++j) // SLOT_COUNT
                {
                    GoodsSlotData slotData = new GoodsSlotData();

                    slotData.saleCount = reader.ReadInt32();        // SALE_COUNT
                    slotData.salePrice = reader.ReadInt32();        // SALE_PRICE
                    slotData.realPrice = reader.ReadInt32();        // REAL_PRICE
                    slotData.bonusItemUID = reader.ReadInt32();     // BONUS_ITEM_UID
                    slotData.bonusCount = reader.ReadInt32();       // BONUS_COUNT

                    if (slotData.saleCount > 0)
                        goodsData.slotData.Add(slotData);
                }

                goodsData.chargeTag = reader.ReadByte(); // CHARGE_TAG
                goodsData.btTag = reader.ReadByte(); // TAG

                goodsData.tagText = reader.ReadString();  // TAG_TEXT

                goodsData.btBackGround = reader.ReadByte(); // BACKGROUND
                goodsData.order = reader.ReadInt32(); // ORDER
                goodsData.btGoodsEventType = reader.ReadByte(); // GOODS_EVENT_TYPE
                goodsData.limitCount = reader.ReadInt32();// LIMIT_COUNT
                goodsData.nEndSaleTime = reader.ReadInt32();// END_SALE_TIME
                goodsData.limitNowCount = reader.ReadInt32();// NOW_LIMIT_COUNT
                goodsData.btGroupPurchase = reader.ReadByte();// GROUP_PURCHASE
                goodsData.btShowData = reader.ReadByte();// SHOW_DATA
                goodsData.clubLevel = reader.ReadByte();

                // Goods are added only when ItemTBL knows their item UID. The others have already
                // been read in full, so the stream stays aligned for the next record.
                ItemTBLData itemData = ItemTBL.GetData(goodsData.itemUID);
                if (itemData != null)
                {
                    goodsMgr.AddGoods(goodsData);
                }
            }

            // Sorting runs once after all additions, including when the count was 0.
            goodsMgr.SortGoods();

            return Result.OK;
        }

        /// <summary> 유저정보 등록 </summary>
        public static Result OnSend_R_CLUB_USERJOIN(string pID, string versionName, byte buildMarket, int clubKey)
        {
            // This lock pairs with the Unlock in OnRecv_A_CLUB_USERJOIN. No waiting UI is shown
            // for this request.
            if (Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_USERJOIN) == false)
            {
                return Result.Locked;
            }

            PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_USERJOIN, PACKET_ENCRYPT_TYPE.pET_NONE);
            {
                // The ID and version strings go out through SerializeA, while the notice and chat
                // requests write their text with Serialize.
                pw.SerializeA(pID);
                pw.SerializeA(versionName);
                pw.Serialize(buildMarket);
                pw.Serialize(clubKey);
            }

            // Club channel messages use SendPacketCx with PROTOCOL_TYPE_CX values.
            if (pw.SendPacketCx() == false)
            {
                return Result.Failed;
            }

            return Result.OK;
        }

        /// <summary>
        /// Result 0 only writes a connected log line, and every result byte is returned as the
        /// Result.
        /// </summary>
        public static Result OnRecv_A_CLUB_USERJOIN(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_USERJOIN);
            byte btResult = reader.ReadByte();

            if (btResult == 0)
            {
                Debug.Log("[CLUB] CServer Connected !!");
            }
            return new Result(btResult);
        }

        public static Result OnSend_R_CLUB_COMMUNITY_INFO(int clubKey)
        {
            // The lock and the waiting UI shown after it are both released in
            // OnRecv_A_CLUB_COMMUNITY_INFO.
            if (Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_COMMUNITY_INFO) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);
            PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_COMMUNITY_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
            {
                pw.Serialize(clubKey);
            }
            
            if (pw.SendPacketCx() == false)
            {
                return Result.Failed;
            }

            return Result.OK;
        }

        

        /// <summary>
        /// On result 0, three blocks replace the notice board, the chat board and the news feed
        /// board, in that order, and each board is cleared before its block is read. On any other
        /// result the boards are left as they were.
        /// </summary>
        public static Result OnRecv_A_CLUB_COMMUNITY_INFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_COMMUNITY_INFO);
            WaitingUI.Active(false);

            byte btResult = reader.ReadByte();

            if (btResult == 0)
            {
                // WRITTEN_NOTICE
                Singleton<ClubManager>.Inst.community.notice.Clear();

                // Notice and chat lines share one layout: an Int32 index, a date string, a content
                // string and an Int32 unique number.
                byte btNoticeCnt = reader.ReadByte(); // NOTICE_CNT
                for (int i = 0; i < btNoticeCnt; ++i)
                {
                    int idx = reader.ReadInt32(); // IDX
                    string receiptDT = reader.ReadString(); // DATE
                    string desc = reader.ReadString(); // CONTENT
                    int uNO = reader.ReadInt32(); // UNIQUE_NO

                    // Text passes through CommonClubSlangTBL.ReplaceSlang before it is stored. The
                    // pushed notice and chat handlers apply the same replacement, so all stored
                    // board text has been through it.
                    desc = CommonClubSlangTBL.ReplaceSlang(desc);
                    Singleton<ClubManager>.Inst.community.notice.Add(new Club.Board.Line(idx, desc, receiptDT, uNO));
                }
                // Notices are ordered with SortNotice, while the chat and feed boards below use
                // SortByIndex.
                Singleton<ClubManager>.Inst.community.notice.SortNotice();

                // CLUB_TYPE_TEXT
                Singleton<ClubManager>.Inst.community.chatting.Clear();

                // The chat block is read in the same four-field layout as the notices, but into
                // the chatting board.
                byte btChattingCnt = reader.ReadByte(); // CHATTING_CNT
                for (int i = 0; i < btChattingCnt; ++i)
                {
                    int idx = reader.ReadInt32();
                    string receiptDT = reader.ReadString();
                    string desc = reader.ReadString();
                    int uNO = reader.ReadInt32();

                    desc = CommonClubSlangTBL.ReplaceSlang(desc);
                    Singleton<ClubManager>.Inst.community.chatting.Add(new Club.Board.Line(idx, desc, receiptDT, uNO));
                }
                Singleton<ClubManager>.Inst.community.chatting.SortByIndex();

                // CLUB_NEWSFEED
                Singleton<ClubManager>.Inst.community.newsfeed.Clear();

                // A feed is an Int32 index, a type byte, a content string, an Int32 unique number
                // and two further Int32 values. Unlike the notice and chat lines, feed content is
                // not passed through ReplaceSlang.
                byte btNewsFeedCnt = reader.ReadByte();
                for (int i = 0; i < btNewsFeedCnt; ++i)
                {
                    int idx = reader.ReadInt32(); // IDX
                    byte feedType = reader.ReadByte(); // TYPE
                    string desc = reader.ReadString(); // CONTENT
                    int uNO = reader.ReadInt32(); // UNIQUE_NO
                    int freeVal = reader.ReadInt32(); // FREE_VALUE
                    int val = reader.ReadInt32(); // VALUE
                    Club.NewsFeeds.Feed feed = new Club.NewsFeeds.Feed(idx, (Club.NewsFeeds.FeedType)feedType, desc, uNO, freeVal, val);
                    // mainfeed is overwritten on each pass, so afterwards it holds the last feed
                    // in wire order, which need not have the highest index. With zero feeds it
                    // keeps its previous value.
                    Singleton<ClubManager>.Inst.community.mainfeed = feed;
                    Singleton<ClubManager>.Inst.community.newsfeed.Add(feed);
                }
                Singleton<ClubManager>.Inst.community.newsfeed.SortByIndex();
            }

            return new Result(btResult);
        }

        /// <summary>
        /// The fields go out in the order club key, user level, slot index and text, which differs
        /// from the parameter order.
        /// </summary>
        public static Result OnSend_R_CLUB_REGIST_NOTICE(int clubKey, byte userLevel, string desc, byte slotIndex)
        {
            if (Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_REGIST_NOTICE) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);
            PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_REGIST_NOTICE, PACKET_ENCRYPT_TYPE.pET_NONE);
            {
                pw.Serialize(clubKey);
                pw.Serialize(userLevel);
                pw.Serialize(slotIndex);
                pw.Serialize(desc);
            }

            if (pw.SendPacketCx() == false)
            {
                return Result.Failed;
            }

            return Result.OK;
        }

        /// <summary>
        /// Only the result byte is read, and the notice board is not touched here.
        /// </summary>
        public static Result OnRecv_A_CLUB_REGIST_NOTICE(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_REGIST_NOTICE);
            WaitingUI.Active(false);

            byte btResult = reader.ReadByte();

            return new Result(btResult);
        }

        public static Result OnRecv_E_CLUB_NOTICE(PacketRead reader)
        {
            // 공지 데이터 받기
            int idx = reader.ReadByte(); // IDX
            // A pushed notice carries an index, then the writer's name, then the text.
            string ownerNm = reader.ReadString(); // OWNER
            string desc = reader.ReadString(); // DESC
            desc = CommonClubSlangTBL.ReplaceSlang(desc);

            // When a notice with the same index exists, it is updated in place and the method
            // returns, so no duplicate is added. Null entries are skipped during the search.
            for (int i = 0; i < clubMgr.community.notice.Count; ++i)
            {
                if (clubMgr.community.notice[i] != null)
                {
                    if (clubMgr.community.notice[i].idx == idx)
                    {
                        clubMgr.community.notice[i].writer = ownerNm;
                        clubMgr.community.notice[i].desc = desc;
                        // The date is the local clock at the time of arrival.
                        clubMgr.community.notice[i].regDate = System.DateTime.Now;
                        return Result.OK;
                    }
                }
            }

            // Reached only when no notice has this index, so the new line is added and the board
            // is sorted again.
            clubMgr.community.notice.Add(new Club.Board.Line(idx, desc, ownerNm, 0));
            clubMgr.community.notice.SortNotice();

            return Result.OK;
        }

        public static Result OnSend_R_CLUB_CHAT(int clubKey, byte authLevel, string desc)
        {
            // The lock and the waiting UI shown after it are both released in OnRecv_A_CLUB_CHAT.
            if (Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_CHAT) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);
            PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_CHAT, PACKET_ENCRYPT_TYPE.pET_NONE);
            {
                pw.Serialize(clubKey);
                pw.Serialize(authLevel);
                pw.Serialize(desc);
            }

            if (pw.SendPacketCx() == false)
            {
                return Result.Failed;
            }

            return Result.OK;
        }

        /// <summary>
        /// The answer is only a result byte. The chat line itself reaches the board through
        /// OnRecv_E_CLUB_CHAT.
        /// </summary>
        public static Result OnRecv_A_CLUB_CHAT(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_CHAT);
            WaitingUI.Active(false);

            byte btResult = reader.ReadByte();

            return new Result(btResult);
        }

        public static Result OnRecv_E_CLUB_CHAT(PacketRead reader)
        {
            Club.Board.Line line = new Club.Board.Line();
            // The unique number is read only to advance the stream and is not stored.
            reader.ReadInt32(); // UNIQUE_NO
            line.idx = reader.ReadInt32(); // IDX
            line.writer = reader.ReadString(); // OWNER
            line.desc = reader.ReadString(); // DESC
            line.regDate = System.DateTime.Now;

            line.desc = CommonClubSlangTBL.ReplaceSlang(line.desc);

            // The board is capped before the new line is added: at 50 or more lines the last one
            // is removed, so a board of 50 drops to 49 and is back at 50 after the add, and the
            // board is then sorted by index.
            if (50 <= clubMgr.community.chatting.Count)
            {
                clubMgr.community.chatting.RemoveLast();
            }

            clubMgr.community.chatting.Add(line);
            clubMgr.community.chatting.SortByIndex();

            return Result.OK;
        }

        /// <summary>
        /// A pushed feed becomes mainfeed, is added to the feed board, which is then sorted again,
        /// and is also handed back through the out parameter.
        /// </summary>
        public static Result OnRecv_E_CLUB_NEWSFEED(PacketRead reader, out Club.NewsFeeds.Feed feed)
        {
            int idx = reader.ReadInt32(); // IDX
            Club.NewsFeeds.FeedType feedType = (Club.NewsFeeds.FeedType)reader.ReadByte(); // TYPE
            string desc = reader.ReadString(); // CONTENT
            int uNo = reader.ReadInt32(); // UNIQUE_NO
            int freeVal = reader.ReadInt32(); // FREE_VALUE
            int val = reader.ReadInt32(); // VALUE

            feed = new Club.NewsFeeds.Feed(idx, feedType, desc, uNo, freeVal, val);
            Singleton<ClubManager>.Inst.community.mainfeed = feed;
            Singleton<ClubManager>.Inst.community.newsfeed.Add(feed);
            Singleton<ClubManager>.Inst.community.newsfeed.SortByIndex();

            return Result.OK;
        }

        public static Result OnSend_R_CLUB_NEWSFEED_INFO(int clubKey, byte pageNO)
        {
            if (Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_NEWSFEED_INFO) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);
            PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_NEWSFEED_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
            {
                pw.Serialize(clubKey);
                // The page number is sent as one byte, so pages range from 0 to 255.
                pw.Serialize(pageNO);
            }

            if (pw.SendPacketCx() == false)
            {
                return Result.Failed;
            }

            return Result.OK;
        }

        public static Result OnRecv_A_CLUB_NEWSFEED_INFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_NEWSFEED_INFO);
            WaitingUI.Active(false);

            byte btResult = reader.ReadByte();

            // Results 0 and 1 both carry a page, and any other result leaves the board untouched.
            // The board is cleared and replaced by this page, and mainfeed is not changed here.
            if ((btResult == 0) || (btResult == 1))
            {
                int pageNO = reader.ReadByte();
                int feedCount = reader.ReadByte();

                Singleton<ClubManager>.Inst.community.newsfeed.Clear();
                Singleton<ClubManager>.Inst.community.newsfeed.pageNo = pageNO;

                for (int i = 0; i < feedCount; ++i)
                {
                    int idx = reader.ReadInt32(); // IDX
                    Club.NewsFeeds.FeedType feedType = (Club.NewsFeeds.FeedType)reader.ReadByte(); // TYPE
                    string desc = reader.ReadString(); // CONTENT
                    int uNo = reader.ReadInt32(); // UNIQUE_NO
                    int freeVal = reader.ReadInt32(); // FREE_VALUE
                    int val = reader.ReadInt32(); // VALUE

                    Club.NewsFeeds.Feed feed = new Club.NewsFeeds.Feed(idx, feedType, desc, uNo, freeVal, val);
                    Singleton<ClubManager>.Inst.community.newsfeed.Add(feed);
                }

                Singleton<ClubManager>.Inst.community.newsfeed.SortByIndex();
            }
            return new Result(btResult);
        }        

        public static Result OnSend_R_CLUB_ONLINE_MEMBER()
        {
            if (Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_ONLINE_MEMBER) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);
            // This request has no body; the protocol type is the whole message.
            PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_ONLINE_MEMBER, PACKET_ENCRYPT_TYPE.pET_NONE);

            if (pw.SendPacketCx() == false)
            {
                return Result.Failed;
            }

            return Result.OK;
        }

        public static Result OnRecv_A_CLUB_ONLINE_MEMBER(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_ONLINE_MEMBER);
            WaitingUI.Active(false);

            // Every member is first marked offline. Then only members whose key appears in the
            // answer and is found by Find are marked online, so keys that match no member are
            // skipped. No result byte precedes the count.
            for (int i = 0; i < clubMgr.members.length; ++i)
            {
                clubMgr.members[i].isLogin = false;
            }

            byte btLoginCount = reader.ReadByte(); // LOGIN_COUNT
            for (int i = 0; i < btLoginCount; ++i)
            {
                int unoKey = reader.ReadInt32(); // UNO_KEY
                Club.User user = clubMgr.members.Find(unoKey);

                if (user != null)
                {
                    user.isLogin = true;
                }
            }

            return Result.OK;
        }

        public static Result OnRecv_E_CLUB_NEW_MEMBERJOIN(PacketRead reader)
        {
            // The member fields are read only when the club key matches the user's club. Otherwise
            // they remain unread and Failed is returned.
            int clubKey = reader.ReadInt32(); // CLUB_KEY
            if (Singleton<ClubManager>.Inst.userClub.clubBase.clubKey == clubKey)
            {
                Club.User member = new Club.User();
                member.userKey = reader.ReadInt32(); // UNO_KEY
                member.userName = reader.ReadString(); // UNO_NAME
                member.teamNO = reader.ReadByte(); // TEAM_NO
                member.authLevel = (ClubMemberLevel)reader.ReadByte(); // MEMBER_AUTH_LEVEL
                member.nationNO = reader.ReadByte(); // NATION_NO

                Singleton<ClubManager>.Inst.userClub.members.Add(member);

                return Result.OK;
            }
            return Result.Failed;
        }

        public static Result OnRecv_E_CLUB_OTHER_MEMBER_EXPEL(PacketRead reader)
        {
            int unoKey = reader.ReadInt32(); // UNO_KEY
            // The member with this key is removed from the user's club, and the method returns OK
            // whatever Remove does with an unknown key.
            Singleton<ClubManager>.Inst.userClub.members.Remove(unoKey);

            return Result.OK;
        }

        public static Result OnRecv_E_CLUB_LEVEL_UP(PacketRead reader)
        {
            // Every field is read before the club key check, so the whole event is consumed even
            // when it belongs to another club.
            int clubKey = reader.ReadInt32(); // CLUB_KEY
            byte lvl = reader.ReadByte(); // CLUB_LEVEL
            long pnt = reader.ReadInt64(); // CLUB_POINT
            long act = reader.ReadInt64(); // ACTION_POINT
            long f_act = reader.ReadInt64(); // ACTION_POINT_FOR_BATTLE
            byte curMCnt = reader.ReadByte(); // CURR_MEMBER_CNT
            byte maxMCnt = reader.ReadByte(); // MAX_MEMBER_CNT

            if (clubMgr.clubBase.clubKey == clubKey)
            {
                clubMgr.clubBase.level = lvl;
                clubMgr.clubBase.clubExp = pnt;
                clubMgr.clubBase.actionPoint = act;
                clubMgr.clubBase.clubPoint = f_act;
                clubMgr.clubBase.curMemberCnt = curMCnt;
                clubMgr.clubBase.maxMemberCnt = maxMCnt;
                // Buffs are unlocked for the level that was just stored.
                clubMgr.buffs.UnLock(clubMgr.clubBase.level);
            }
            return Result.OK;
        }

        public static Result OnSend_R_CLUB_BUFF_CHANGE_CONFIRM(byte memAuth, byte slotIdx, int buffID, byte useCount)
        {
            if (Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_BUFF_CHANGE_CONFIRM) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);
            PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_BUFF_CHANGE_CONFIRM, PACKET_ENCRYPT_TYPE.pET_NONE);
            {
                // The request body is the member auth byte, the slot byte, the Int32 buff ID and
                // the use count byte.
                pw.Serialize(memAuth);
                pw.Serialize(slotIdx);
                pw.Serialize(buffID);
                pw.Serialize(useCount);
            }

            if (pw.SendPacketCx() == false)
            {
                return Result.Failed;
            }

            return Result.OK;
        }

        public static Result OnRecv_A_CLUB_BUFF_CHANGE_CONFIRM(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_BUFF_CHANGE_CONFIRM);
            WaitingUI.Active(false);
            byte btResult = reader.ReadByte();

            // On success the slot gets the buff and charge ID, and the buff's use count is set
            // from the server's Int32 count. The empty-slot list and the buff type are then
            // rebuilt, after Equip and RefreshCount have run.
            if (btResult == 0)
            {
                byte slotIdx = reader.ReadByte();
                int buffID = reader.ReadInt32();
                int chargeID = reader.ReadInt32();
                int useCnt = reader.ReadInt32();

                clubMgr.buffs.Equip(slotIdx, buffID, chargeID);
                clubMgr.buffs.RefreshCount(buffID, useCnt);
                
                clubMgr.buffs.SetBuffEmptyList();
                clubMgr.buffs.SetBuffType();
            }

            return new Result(btResult);
        }

        /// <summary>
        /// A buff change pushed by the server only runs Equip. Use counts, the empty-slot list and
        /// the buff type are not recalculated, unlike in the confirm answer.
        /// </summary>
        public static Result OnRecv_E_CLUB_BUFF_CHANGE(PacketRead reader)
        {
            byte slotIdx = reader.ReadByte(); // SLOT_IDX
            int buffID = reader.ReadInt32(); // BUFF_ID
            int chargeID = reader.ReadInt32(); // CHARGE_ID
            clubMgr.buffs.Equip(slotIdx, buffID, chargeID);
            return Result.OK;
        }

        /// <summary> 클럽 점령전 구장, 순서목록 요청 </summary>
        public static Result OnSend_R_CLUB_OCCUPY_PARTY_LIST()
        {
            if (Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_LIST) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);
            // This request has no body, and the lock and waiting UI are released in
            // OnRecv_A_CLUB_OCCUPY_PARTY_LIST.
            PacketWriter pw = GProtocol.netMgr.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);

            if (pw.SendPacketCx() == false)
            {
                return Result.Failed;
            }

            return Result.OK;
        }

        public static Result OnRecv_A_CLUB_OCCUPY_PARTY_LIST(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_LIST);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();
            if (result == 0)
            {
                // On result 0 my club's fields are cleared and rebuilt. The remain time byte and
                // each field's guard and state bytes are read only to keep the stream aligned.
                clubMgr.occupyMgr.myClub.fields.Clear();
                reader.ReadByte();     // REMAIN_TIME
                byte oGuardCount = reader.ReadByte();   // OWN_GUARD_COUNT
                byte fieldCount = reader.ReadByte();    // FIELD_COUNT

                for (int i = 0; i < fieldCount; ++i)
                {
                    OccupyField field = new OccupyField();

                    // The stadium ID comes from myClub, not from the wire, so every field gets the
                    // club's current stadium.
                    field.stadiumID = clubMgr.occupyMgr.myClub.stadiumID;
                    field.fieldIdx = reader.ReadByte();     // FIELD_INDEX
                    reader.ReadByte();                      // FIELD_GUARD
                    reader.ReadByte();                      // FIELD_STATE
                    field.myRank = reader.ReadByte();       // PARTY_RANK
                    // The field point is an Int64 and the join count an Int32, which close each
                    // field record.
                    field.fieldPoint = reader.ReadInt64();  // FIELD_POINT
                    field.joinCount = reader.ReadInt32();   // JOIN_COUNT

                    field.isJoin = (field.fieldIdx == oGuardCount);

                    clubMgr.occupyMgr.myClub.Add(field);
                    clubMgr.occupyMgr.myClub.Sort_Field();
                }
            }

            return new Result(result);
        }


        /// <summary> 상품 하나: the layout of the club shop list entries </summary>
        static GoodsData OnRead_GOODS(PacketRead reader)
        {
            // Reads one goods record in the same order as the inline loop in
            // OnRecv_A_SHOP_CLUB_LIST. The shop answers here reach it through OnRead_GOODS_LIST,
            // and the mission package answer calls it directly.
            GoodsData goodsData = new GoodsData();
            goodsData.goodsID = reader.ReadInt32();        // GOODS_ID
            goodsData.btGoodsCategory = reader.ReadByte(); // GOODS_CATEGORY
            goodsData.subCategory = reader.ReadByte();     // SHOP_SUB_CATEGORY
            goodsData.btBuyMethod = reader.ReadByte();     // BUY_METHOD
            goodsData.itemUID = reader.ReadInt32();        // ITEM_UID
            goodsData.chargeID = reader.ReadInt32();       // CHARGE_ID

            // If two of the slotMaxCount slots have positive sale counts, slotData ends with
            // exactly those two, in wire order.
            for (byte j = 0; j < GoodsData.slotMaxCount; ++j) // SLOT_COUNT
            {
                GoodsSlotData slotData = new GoodsSlotData();

                slotData.saleCount = reader.ReadInt32();        // SALE_COUNT
                slotData.salePrice = reader.ReadInt32();        // SALE_PRICE
                slotData.realPrice = reader.ReadInt32();        // REAL_PRICE
                slotData.bonusItemUID = reader.ReadInt32();     // BONUS_ITEM_UID
                slotData.bonusCount = reader.ReadInt32();       // BONUS_COUNT

                if (slotData.saleCount > 0)
                    goodsData.slotData.Add(slotData);
            }

            // After the slots come two tag bytes, the tag text, the background byte and the Int32
            // order.
            goodsData.chargeTag = reader.ReadByte(); // CHARGE_TAG
            goodsData.btTag = reader.ReadByte(); // TAG
            goodsData.tagText = reader.ReadString();  // TAG_TEXT
            goodsData.btBackGround = reader.ReadByte(); // BACKGROUND
            goodsData.order = reader.ReadInt32(); // ORDER
            goodsData.btGoodsEventType = reader.ReadByte(); // GOODS_EVENT_TYPE
            // The limit count, end sale time and current limit count are Int32 values. They are
            // followed by three bytes: group purchase, show data and club level.
            goodsData.limitCount = reader.ReadInt32();// LIMIT_COUNT
            goodsData.nEndSaleTime = reader.ReadInt32();// END_SALE_TIME
            goodsData.limitNowCount = reader.ReadInt32();// NOW_LIMIT_COUNT
            goodsData.btGroupPurchase = reader.ReadByte();// GROUP_PURCHASE
            goodsData.btShowData = reader.ReadByte();// SHOW_DATA
            goodsData.clubLevel = reader.ReadByte();

            return goodsData;
        }

        /// <summary>
        /// count goods read with OnRead_GOODS; those whose item the item table knows are added.
        /// </summary>
        static void OnRead_GOODS_LIST(PacketRead reader, int count)
        {
            // Every record is read so the stream stays aligned, but only goods whose item UID is
            // in ItemTBL reach goodsMgr.
            for (int i = 0; i < count; ++i)
            {
                GoodsData goodsData = OnRead_GOODS(reader);
                if (ItemTBL.GetData(goodsData.itemUID) != null)
                    goodsMgr.AddGoods(goodsData);
            }
            // Sorting runs even when count is 0.
            goodsMgr.SortGoods();
        }

        /// <summary>
        /// The shared sender for list requests that have no body: lock, waiting UI, send. Its
        /// callers remove their category's goods before calling it, so those goods are gone even
        /// when this returns Locked.
        /// </summary>
        static Result OnSend_SHOP(PROTOCOL_TYPE type)
        {
            if (Packet.Lock(type) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);
            PacketWriter pw = GProtocol.netMgr.PacketEx(type, PACKET_ENCRYPT_TYPE.pET_NONE);

            if (pw.SendPacketEx() == false)
            {
                return Result.Failed;
            }

            return Result.OK;
        }

        /// <summary> 상점 요청 </summary>
        public static Result OnSend_R_SHOP_LIST(GoodsCategory category)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_SHOP_LIST) == false)
            {
                return Result.Locked;
            }
            // Here the category's goods are removed only after the lock succeeds, unlike in the
            // no-body list requests.
            goodsMgr.RemoveGoods(category);

            WaitingUI.Active(true);
            PacketWriter pw = GProtocol.netMgr.PacketEx(PROTOCOL_TYPE.R_SHOP_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);
            {
                pw.Serialize((byte)category);
            }

            if (pw.SendPacketEx() == false)
            {
                return Result.Failed;
            }

            return Result.OK;
        }

        /// <summary> 상점 응답: laid out as the club shop reply </summary>
        public static Result OnRecv_A_SHOP_LIST(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SHOP_LIST);
            WaitingUI.Active(false);

            // There is no result byte; the answer opens with the remaining time followed by the
            // goods count.
            goodsMgr.nMileageRemainTime = reader.ReadInt32();

            byte btGoodsCount = reader.ReadByte();    // GOODS_COUNT
            OnRead_GOODS_LIST(reader, btGoodsCount);

            return Result.OK;
        }

        /// <summary> 월정액 상품 요청 </summary>
        public static Result OnSend_R_SHOP_MONTHLY_LIST()
        {
            goodsMgr.RemoveGoods(GoodsCategory.Monthly);
            return OnSend_SHOP(PROTOCOL_TYPE.R_SHOP_MONTHLY_LIST);
        }

        /// <summary> 월정액 상품 응답 </summary>
        public static Result OnRecv_A_SHOP_MONTHLY_LIST(PacketRead reader, ref byte count)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SHOP_MONTHLY_LIST);
            WaitingUI.Active(false);

            // The ref count is written only for result 0, so on other results the caller's value
            // stays as it was.
            byte result = reader.ReadByte();
            if (result == 0)
            {
                count = reader.ReadByte();
                OnRead_GOODS_LIST(reader, count);
            }

            return new Result(result);
        }

        /// <summary> 스페셜 상품 요청 </summary>
        public static Result OnSend_R_SHOP_SPACIAL_LIST()
        {
            goodsMgr.RemoveGoods(GoodsCategory.Spacial);
            return OnSend_SHOP(PROTOCOL_TYPE.R_SHOP_SPACIAL_LIST);
        }

        /// <summary> 스페셜 상품 응답 </summary>
        public static Result OnRecv_A_SHOP_SPACIAL_LIST(PacketRead reader, ref byte count)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SHOP_SPACIAL_LIST);
            WaitingUI.Active(false);

            // The special list answer follows the same pattern as the monthly one: count and goods
            // only on result 0, with count left alone otherwise.
            byte result = reader.ReadByte();
            if (result == 0)
            {
                count = reader.ReadByte();
                OnRead_GOODS_LIST(reader, count);
            }

            return new Result(result);
        }

        /// <summary> 복귀/신규 유저 패키지 요청 </summary>
        public static Result OnSend_R_SHOP_COMEBACK_LIST()
        {
            goodsMgr.RemoveGoods(GoodsCategory.ComebackPakage);
            return OnSend_SHOP(PROTOCOL_TYPE.R_SHOP_COMEBACK_LIST);
        }

        /// <summary> 복귀/신규 유저 패키지 응답 </summary>
        public static Result OnRecv_A_SHOP_COMEBACK_LIST(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SHOP_COMEBACK_LIST);
            WaitingUI.Active(false);

            // On result 0 the goods are read into goodsMgr, and the count stays local because this
            // answer has no count parameter.
            byte result = reader.ReadByte();
            if (result == 0)
            {
                byte count = reader.ReadByte();
                OnRead_GOODS_LIST(reader, count);
            }

            return new Result(result);
        }

        /// <summary> 구매 요청: the option bytes go out with their count </summary>
        public static Result OnSend_R_SHOP_BUY(int goodsID, int slotIndex, byte[] option, int reserve)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_SHOP_BUY) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);
            PacketWriter pw = GProtocol.netMgr.PacketEx(PROTOCOL_TYPE.R_SHOP_BUY, PACKET_ENCRYPT_TYPE.pET_NONE);
            {
                pw.Serialize(goodsID);
                pw.Serialize((byte)slotIndex);
                // A null option array is sent as count 0 with no option bytes. The length is
                // narrowed to a byte and the loop uses that value, so a 257-byte array sends count
                // 1 and one byte.
                byte optionCount = (byte)(option == null ? 0 : option.Length);
                pw.Serialize(optionCount);
                for (int i = 0; i < optionCount; ++i)
                    pw.Serialize(option[i]);
                // reserve is written last, after the option bytes.
                pw.Serialize(reserve);
            }

            if (pw.SendPacketEx() == false)
            {
                return Result.Failed;
            }

            return Result.OK;
        }

        /// <summary>
        /// 구매 응답: results 0, 3 and 4 carry the goods and the balances left; else they stay -1.
        /// </summary>
        public static Result OnRecv_A_SHOP_BUY(PacketRead reader, out GoodsBuyData buyData)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SHOP_BUY);
            WaitingUI.Active(false);

            // The three balances start at -1. Results other than 0, 3 and 4 read nothing more, so
            // they come back at -1.
            buyData = new GoodsBuyData();
            buyData.remainCash = -1;
            buyData.remainPoint = -1;
            buyData.remainMileage = -1;

            byte result = reader.ReadByte();
            if (result == 0 || result == 3 || result == 4)
            {
                buyData.goodsID = reader.ReadInt32();
                buyData.itemUID = reader.ReadInt32();
                buyData.itemInvenUID = reader.ReadInt32();
                buyData.expireTime = reader.ReadInt32();
                buyData.remainCash = reader.ReadInt64();
                buyData.remainPoint = reader.ReadInt64();
                buyData.remainMileage = reader.ReadInt64();

                // The event goods state is adjusted using the goods ID from the answer, together
                // with the full buy data.
                goodsMgr.Adjust_EventGoodsState(buyData.goodsID, buyData);
            }

            return new Result(result);
        }

        /// <summary> 연속 구매 상품 요청 (알림: E_SHOP_CHAIN_LIST 로 온다) </summary>
        public static Result OnSend_N_SHOP_CHAIN_LIST()
        {
            // This request is sent without a lock or waiting UI, and its body is empty.
            PacketWriter pw = GProtocol.netMgr.PacketEx(PROTOCOL_TYPE.N_SHOP_CHAIN_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);

            if (pw.SendPacketEx() == false)
            {
                return Result.Failed;
            }

            return Result.OK;
        }

        /// <summary>
        /// 연속 구매 상품: client code 1001 when the list is empty, 1002 when all are bought.
        /// </summary>
        public static Result OnRecv_E_SHOP_CHAIN_LIST(PacketRead reader)
        {
            // A non-zero result returns before the chain goods are removed, so the previous chain
            // list stays.
            byte result = reader.ReadByte();
            if (result != 0)
                return new Result(result);

            goodsMgr.RemoveGoods(GoodsCategory.Chain);

            // The purchase count is one byte and the remaining seconds an Int32. Both are passed
            // to InitChainGoods before any goods are read.
            int purchaseCount = reader.ReadByte();
            int remainSecond = reader.ReadInt32();
            goodsMgr.InitChainGoods(purchaseCount, remainSecond);

            byte count = reader.ReadByte();
            OnRead_GOODS_LIST(reader, count);

            // count is the number on the wire, including goods dropped for an unknown item. With 3
            // goods and purchaseCount 3 the code 1002 is returned, with purchaseCount 2 the plain
            // result is returned, and with 0 goods the code 1001 is returned first.
            if (count == 0)
                return new Result(result, 1001);
            if (purchaseCount >= count)
                return new Result(result, 1002);

            return new Result(result);
        }

        /// <summary> 미션 패키지 상품 요청 </summary>
        public static Result OnSend_R_SHOP_MISSION_LIST()
        {
            goodsMgr.RemoveGoods(GoodsCategory.MissionPackage);
            return OnSend_SHOP(PROTOCOL_TYPE.R_SHOP_MISSION_LIST);
        }

        /// <summary> 미션 패키지 상품 응답: the goods, then what the user bought of them </summary>
        public static Result OnRecv_A_SHOP_MISSION_LIST(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SHOP_MISSION_LIST);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();
            if (result == 0)
            {
                // The manager is cleaned before refilling. The goods here skip the ItemTBL check
                // that OnRead_GOODS_LIST applies.
                missionPackageMgr.Cleanup();

                byte count = reader.ReadByte();
                for (int i = 0; i < count; ++i)
                {
                    GoodsData goodsData = OnRead_GOODS(reader);
                    missionPackageMgr.AddGoodsData(goodsData);
                }

                // Each purchase record is an Int32 product UID, an Int32 achievement count, a byte
                // receive count and an Int32 expire time passed to expireTime.Active. Each record
                // is marked as purchased.
                byte purchaseCount = reader.ReadByte();
                for (int i = 0; i < purchaseCount; ++i)
                {
                    PackagePurchaseData data = new PackagePurchaseData();
                    data.nMissionProductUID = reader.ReadInt32();
                    data.nCurrentAchievementCount = reader.ReadInt32();
                    data.btCurrentRecvCount = reader.ReadByte();
                    data.expireTime.Active(reader.ReadInt32());
                    data.isPurchased = true;
                    missionPackageMgr.AddPurchaseData(data);
                }
            }

            return new Result(result);
        }

        /// <summary> 미션 패키지 보상 받기 요청 </summary>
        public static Result OnSend_R_MISSION_PRODUCT_RECV(int missionProductUID, byte recvIndex)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_MISSION_PRODUCT_RECV) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);
            PacketWriter pw = GProtocol.netMgr.PacketEx(PROTOCOL_TYPE.R_MISSION_PRODUCT_RECV, PACKET_ENCRYPT_TYPE.pET_NONE);
            {
                pw.Serialize(missionProductUID);
                // The product UID is sent as an Int32 and the receive index as one byte.
                pw.Serialize(recvIndex);
            }

            if (pw.SendPacketEx() == false)
            {
                return Result.Failed;
            }

            return Result.OK;
        }

        /// <summary> 미션 패키지 보상 받기 응답 </summary>
        public static Result OnRecv_A_MISSION_PRODUCT_RECV(PacketRead reader, ref PackagePurchaseData data)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_MISSION_PRODUCT_RECV);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();
            // On success, data's product UID and receive count are overwritten from the answer,
            // and the manager is refreshed with the same two values. On failure, data stays as the
            // caller passed it.
            if (result == 0)
            {
                data.nMissionProductUID = reader.ReadInt32();
                data.btCurrentRecvCount = reader.ReadByte();
                missionPackageMgr.RefreshPurchaseData(data.nMissionProductUID, data.btCurrentRecvCount);
            }

            return new Result(result);
        }
    }
}
