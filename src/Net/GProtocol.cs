/*
 * Builds the client's requests and reads the server's replies for login, team creation, the
 * initial data load, daily rewards, banners and achievements, with each send paired with a receive
 * of the same protocol type. Most sends call Packet.Lock on their protocol type, show WaitingUI,
 * write fields in a fixed order and return Result.Locked, Result.Failed or Result.OK. The matching
 * receive unlocks that type, hides WaitingUI and reads the reply in exactly the order the server
 * wrote it. After a successful login or team creation, four load packets (game, card, item and
 * club) are locked, and each adds to a shared load counter as it is parsed. When that counter
 * reaches loadCompleteCount, GServer.OnLogin(true) runs. Decoded values go into shared managers
 * such as userBase, cardMgr, rosterMgr, clubMgr and BannerManager rather than being returned.
 */
namespace Net
{
    using Club;
    using Lorrotix;
    using Lorrotix.Platform;
    using Garlania.Service.Patch;
    using LitJson;
    using Match;
    using Season;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using UnityEngine;

    public static partial class GProtocol
    {
        public static bool isLogin { get; private set; }
        public static int loadDataCount { get; private set; }

        /// <summary>
        /// The load counter reaches this value once the load is done. Game info adds one, or two
        /// when the user has no club; card, item and club info add one each. Either way the total
        /// is exactly 4.
        /// </summary>
        public static int loadCompleteCount
        {
            get { return 4; }
        }

        /// <summary>
        /// Trims the name before writing it, so leading and trailing spaces are not sent. A second
        /// call while a reply is still pending returns Result.Locked without touching WaitingUI.
        /// </summary>
        public static Result OnSend_R_TEAMNAME_CHECK(string teamName)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_TEAMNAME_CHECK))
                return Result.Locked;
            WaitingUI.Active(true);
            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_TEAMNAME_CHECK, PACKET_ENCRYPT_TYPE.pET_AES);
            {
                pw.Serialize(teamName.Trim());
                if (pw.SendPacketEx() == false)
                    return Result.Failed;
            }
            return Result.OK;
        }

        /// <summary>
        /// Releases the lock taken under the request type R_TEAMNAME_CHECK so another check can be
        /// sent. The one-byte return code is wrapped in a Result without being interpreted.
        /// </summary>
        public static Result OnRecv_A_TEAMNAME_CHECK(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMNAME_CHECK);
            WaitingUI.Active(false);
            byte returnCode = reader.ReadByte();
            GPSDK.PushLog("##Network A_TEAMNAME_CHECK " + returnCode);
            return new Result(returnCode);
        }

        /// <summary>
        /// Writes the team number and trimmed name, then two count-prefixed player lists, batters
        /// first and pitchers second. Counts and enum values are narrowed to byte, so each list
        /// must hold at most 255 players; at 256 the prefix wraps to 0 while every entry is still
        /// written.
        /// </summary>
        public static Result OnSend_R_TEAM_CREATE(TeamCreateInfo teamInfo)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_TEAM_CREATE))
                return Result.Locked;
            WaitingUI.Active(true);
            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_TEAM_CREATE, PACKET_ENCRYPT_TYPE.pET_AES);
            {
                pw.Serialize((byte)teamInfo.teamNo);
                pw.Serialize(teamInfo.teamName.Trim());
                {
                    var players = teamInfo.batters;
                    pw.Serialize((byte)players.Count);
                    foreach (var player in players)
                    {
                        pw.Serialize(player.playerID);
                        pw.Serialize((byte)player.slotIndex);
                        pw.Serialize((byte)player.position);
                        // Each player entry ends with a constant byte 1, for batters and pitchers
                        // alike, after its ID, slot and position.
                        pw.Serialize((byte)1);
                    }
                }
                {
                    var players = teamInfo.pitchers;
                    pw.Serialize((byte)players.Count);
                    foreach (var player in players)
                    {
                        pw.Serialize(player.playerID);
                        pw.Serialize((byte)player.slotIndex);
                        pw.Serialize((byte)player.position);
                        pw.Serialize((byte)1);
                    }
                }
                if (pw.SendPacketEx() == false)
                    return Result.Failed;
            }
            return Result.OK;
        }

        /// <summary>
        /// Only return code 0 carries a timecode. On success the four load packets are locked here,
        /// and each OnRecv_E_LOAD_* handler unlocks its own type when it runs.
        /// </summary>
        public static Result OnRecv_A_TEAM_CREATE(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAM_CREATE);
            WaitingUI.Active(false);
            byte returnCode = reader.ReadByte();
            GPSDK.PushLog("##Network A_TEAM_CREATE " + returnCode);
            if (returnCode == 0)
            {
                Packet.Lock(PROTOCOL_TYPE.E_LOAD_GAMEINFO);
                Packet.Lock(PROTOCOL_TYPE.E_LOAD_CARDINFO);
                Packet.Lock(PROTOCOL_TYPE.E_LOAD_ITEMINFO);
                Packet.Lock(PROTOCOL_TYPE.E_LOAD_CLUBINFO);
                int timecode = reader.ReadInt32();
                // FindToken returns the GSERVER token slot, and UpdateTicket stores the new
                // timecode in it; the login reply uses the same two steps.
                int tokenIndex = netMgr.FindToken(SERVER_TYPE.GSERVER);
                netMgr.UpdateTicket(SERVER_TYPE.GSERVER, tokenIndex, timecode);
            }
            return new Result(returnCode);
        }
        #region > ANSI.3.2.2 - GServer.ANSI.LoadDatas

        /// <summary>
        /// Parses the first load packet: profile, the three money balances, notice counts,
        /// collection, daily flags, banners and monthly passes, all in strict wire order, then
        /// pushes them into the managers. It never calls GServer.OnLogin itself. It only adds to
        /// the load counter: one for itself, and one more when the user has no club.
        /// </summary>
        public static Result OnRecv_E_LOAD_GAMEINFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.E_LOAD_GAMEINFO);

            userBase.TeamNo = reader.ReadByte();
            userBase.TeamName = reader.ReadString();
            userBase.nNation = reader.ReadByte();
            userBase.SetMoney(E_GAME_MONEY.eGM_POINT, reader.ReadInt64());
            userBase.SetMoney(E_GAME_MONEY.eGM_CASH, reader.ReadInt64());
            userBase.SetMoney(E_GAME_MONEY.eGM_MILEAGE, reader.ReadInt64());

            // The attendance byte is read only to move the reader forward; its value is dropped.
            reader.ReadByte(); // AttendanceCnt
            byte VisitCnt = reader.ReadByte();
            userBase.nUserKey = reader.ReadInt32();

            // Clears notice data first. The server then sends exactly one Int16 for each
            // NoticeType value below NoticeType.Max, with no count prefix, so adding a NoticeType
            // changes the wire layout.
            Manage.Utility.ClearNotiData();
            byte i, j;
            for (i = 0; i < (byte)NoticeType.Max; i++)
            {
                Manage.Utility.CheckCondition((NoticeType)i, reader.ReadInt16());
            }

            //클럽 알림
            for (j = 0; j < (byte)ClubNoticeType.MAX; j++)
            {
                // Club notices are set to 0 without reading the stream; the real club notice
                // counts are applied later by OnRecv_E_LOAD_CLUBINFO.
                Manage.Utility.CheckCondition((ClubNoticeType)j, 0);
            }

            List<int> collectionCards = new List<int>();
            byte collectionCnt = reader.ReadByte();
            for (i = 0; i < collectionCnt; i++)
            {
                collectionCards.Add(reader.ReadInt32());
            }

            // This local isLogin hides the static property of the same name and is only passed to
            // dailyData.SetLoginData.
            byte isLogin = reader.ReadByte();
            byte cnt = reader.ReadByte();       //daily log
            byte isFREventPackage = reader.ReadByte();
            byte lineupCnt = reader.ReadByte();  //lineupCnt
            byte roundCnt = reader.ReadByte();   //roundCnt
            byte rouletLetterCnt = reader.ReadByte(); //rouletLetterCnt
            byte isMailCheck = reader.ReadByte();
            byte restartSanta = reader.ReadByte();
            byte refreshScout = reader.ReadByte();
            byte dailyEventFlag = reader.ReadByte();
            int nextCurTime = reader.ReadInt32();
            byte tutorial = reader.ReadByte();
            // The banner and event-popup lists sit in the middle of this packet, so this call must
            // consume them before the monthly-pass count is read.
            OnRecv_LOAD_DirectBannerEvent(reader);
            List<MonthlyPassData> monthlyList = new List<MonthlyPassData>();
            // i is reused as the pass count read from the stream and j as the index; both are
            // bytes, so at most 255 passes are read.
            for (i = reader.ReadByte(), j = 0; j < i; j++)
            {
                MonthlyPassData monthlyPass = new MonthlyPassData();
                monthlyPass.monthlyPassID = reader.ReadInt32();
                monthlyPass.monthlyPassSeconds = reader.ReadInt32();
                monthlyList.Add(monthlyPass);
            }
            // isJoin is checked right after clubKey is stored. When it is false, the club load
            // counts as done: the CLUBINFO lock is released and one extra count is added.
            clubMgr.clubBase.clubKey = reader.ReadInt32();
            if (!clubMgr.clubBase.isJoin)
            {
                Packet.Unlock(PROTOCOL_TYPE.E_LOAD_CLUBINFO);
                GServer.OnAddLoadDataCount(1);
            }

            // Example starting from 0 without a club: this handler brings the counter to 2, card
            // and item info then add one each, and whichever of those arrives second reaches 4 and
            // calls OnLogin. With a club, the counter is 1 here and the three other load packets
            // are all needed to reach 4.
            GServer.OnAddLoadDataCount(1);
            byte isLoadDailyCheck = 0;
            dailyData.SetLoginData(isLogin, isFREventPackage, cnt);
            dailyData.isLoadDailyCheck = (isLoadDailyCheck == 0 ? true : false);
            rouletteMgr.SetFreeRouletteCount(lineupCnt);
            collectionMgr.SettingInitCollection(collectionCards);
            cardMgr.ResetInvenCount(VisitCnt);
            noticeMarkMgr.CheckNoticeMark();
            userBase.lstMonthlyData = monthlyList;
            userBase.newDailyData.Apply(roundCnt, isFREventPackage, nextCurTime, isMailCheck, refreshScout, dailyEventFlag, restartSanta, (isLoadDailyCheck == 0 ? true : false), rouletLetterCnt);
            itemMgr.Initialize();

            Singleton<TutorialManager>.Inst.init();
            Singleton<TutorialManager>.Inst.CompleteCount = tutorial;
            return Result.OK;
        }

        /// <summary>
        /// Reads the second load packet in sections: roster team decks, every registered card,
        /// per-card training stats, lineups, cards in training, and auction favorites. Cards are
        /// built by cardMgr.BuildCard before the stat and lineup sections look them up by unique
        /// ID, and the section order keeps it that way.
        /// </summary>
        public static Result OnRecv_E_LOAD_CARDINFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.E_LOAD_CARDINFO);
            {
                int i, j, k;
                Roster roster;
                for (i = reader.ReadByte(), j = 0; j < i; j++)
                {
                    // 조회된 로스터의 등록번호
                    k = reader.ReadByte();
                    // BuildRoster creates the roster for number k, and OnRead_TEAMDECK fills that
                    // roster's teamDeckIDs directly through the ref.
                    roster = rosterMgr.BuildRoster(k);
                    // 팀덱 정보
                    OnRead_TEAMDECK(reader, ref roster.teamDeckIDs);
                }
            }
            {
                // 등록중인 모든 선수카드 목록
                int i, j;
                int uidx, cardID, cardLv, TGTrainingEXP, TGTrainingPoint;
                byte abilityRemainTrainingCnt;
                bool isLock;
                long price;
                byte rentalState;
                int playerEnchantPoint;
                // All eleven fields of a card entry are read before BuildCard is called. A null
                // card therefore skips only the assignments, and the reader stays aligned on the
                // next entry.
                for (i = reader.ReadByte(), j = 0; j < i; j++)
                {
                    // 선수 개으니크 번호
                    uidx = reader.ReadInt32();
                    // 선수 카드고유번호
                    cardID = reader.ReadInt32();
                    // 선수 레벨
                    cardLv = reader.ReadByte();
                    // 성장
                    TGTrainingEXP = reader.ReadInt32();
                    // 훈련포인트
                    TGTrainingPoint = reader.ReadInt32();
                    // 능력치 재훈련 회수
                    abilityRemainTrainingCnt = reader.ReadByte();
                    // 잠금 여부
                    isLock = reader.ReadByte() > 0 ? true : false;
                    // 스킬셋 정보
                    int skillSetIDX = reader.ReadInt32();
                    // 13.10.08 시세 정보 추가
                    price = reader.ReadInt64();
                    rentalState = reader.ReadByte();
                    // 강화레벨
                    playerEnchantPoint = reader.ReadInt32();

                    PlayerBase card = cardMgr.BuildCard(uidx, cardID, cardLv);
                    if (card != null)
                    {
                        card.trainingEXP = TGTrainingEXP;
                        card.trainingPoint = TGTrainingPoint;
                        card.remainRecharter = abilityRemainTrainingCnt;
                        card.SetRentalState(rentalState);
                        card.isLock = isLock;
                        card.skillUID = skillSetIDX;
                        card.price = price;
                        card.playerEnchantPoint = playerEnchantPoint;
                    }
                }
            }
            {
                // 능력치 개별정보(200건 / 150건 으로 분리되어 전송됨)
                PlayerBase card = null;
                int i, j, uidx;
                // 벤치 / 아웃 필드
                byte type;
                byte slot;
                // This count is a UInt16, unlike the byte counts around it, so it can exceed 255.
                // Consecutive entries for the same card reuse the previous lookup: for entries
                // with uidx 5, 5, 7, FindCard runs only for 5 and then 7.
                for (i = reader.ReadUInt16(), j = 0; j < i; j++)
                {
                    uidx = reader.ReadInt32();
                    type = reader.ReadByte();
                    slot = reader.ReadByte();
                    if (card == null || card.uniqueID != uidx)
                        card = cardMgr.FindCard(uidx);
                    if (card != null)
                        card.trainingStatus.Set((PlayerAddStat)type, slot);
                    else
                    {
                        // A missing card is logged and DebugBreak is called, but the loop goes on;
                        // that entry's three fields were already read, so the next entry parses
                        // correctly.
                        Debug.LogErrorFormat("[LOAD] card({0}) find is failed!", uidx);
                        Debug.DebugBreak();
                    }
                }
            }
            {
                // 플래이어 대기실 라인업 정보
                Roster roster = null;
                int i, j;
                // 로스터 등록번호
                byte rosterNo;
                byte type;
                byte slot;
                // 카드 개별번호
                int uidx;
                // 현재 팀 대표 유무
                bool isLead;
                for (i = reader.ReadByte(), j = 0; j < i; j++)
                {
                    rosterNo = reader.ReadByte();
                    type = reader.ReadByte();
                    slot = reader.ReadByte();
                    uidx = reader.ReadInt32();
                    isLead = reader.ReadByte() > 0 ? true : false;
                    // Uses the same lookup cache as the stat section, keyed by roster number, so
                    // lineup entries grouped by roster cost one FindRoster per group.
                    if (roster == null || roster.rosterNo != rosterNo)
                        roster = rosterMgr.FindRoster(rosterNo);
                    if (roster == null)
                    {
                        Debug.LogErrorFormat("[LOAD] roster({0}) find is failed!", rosterNo);
                        Debug.DebugBreak();
                        continue;
                    }
                    {
                        //  카드 개별로 연결되는 정보를 ApplyLineup로 바인딩 해줌
                        PlayerBase card = null;
                        // A uidx of 0 or below means no card, and ApplyLineup receives null for
                        // that slot. A positive uidx that is not found skips the whole entry
                        // instead of applying an empty slot.
                        if (0 < uidx)
                        {
                            card = cardMgr.FindCard(uidx);
                            if (card == null)
                            {
                                Debug.LogErrorFormat("[LOAD] card({0}) find is failed!", uidx);
                                Debug.DebugBreak();
                                continue;
                            }
                        }
                        roster.ApplyLineup(slot, (PlayerPosition)type, card, isLead);
                    }
                }
            }
            {
                int i, j;
                int cardUID;
                PlayerBase card;
                // Each entry has a leading byte and a trailing Int32 that are read only to move
                // the reader forward. Cards that are not found are skipped without logging, unlike
                // in the sections above.
                for (i = reader.ReadByte(), j = 0; j < i; j++)
                {
                    reader.ReadByte();
                    cardUID = reader.ReadInt32();
                    reader.ReadInt32(); // temp 효과 재현을 위해 index로 들어온다.
                    card = cardMgr.FindCard(cardUID);
                    if (card != null)
                        card.SetTrainingState(true);
                }
            }
            {
                // Runs after all cards, stats and lineups are applied, so the collection check
                // sees the full card list.
                collectionMgr.CheckingCardLogin(cardMgr.cards.cards);
            }

            // If this call reaches the threshold, OnLogin runs before the auction favorites below
            // are read.
            if (GServer.OnAddLoadDataCount(1) >= loadCompleteCount)
                GServer.OnLogin(true);
            {
                // 경매 즐겨찾기 목록
                int i, j;
                int cardID;
                for (i = reader.ReadByte(), j = 0; j < i; j++)
                {
                    // 카드 고유넘버
                    cardID = reader.ReadInt32();
                    // Favorites are appended to lstPlayerID without clearing the list first.
                    auctionMgr.favoriteInfo.lstPlayerID.Add(cardID);
                }
            }
            return Result.OK;
        }

        /// <summary>
        /// Reads the third load packet: a UInt16-counted list of owned items passed to
        /// itemMgr.AddItem, a byte-counted list of item IDs to remove, then equip-slot and
        /// used-equip sections read by helpers. deleteItems is replaced with a new list on every
        /// call, even when no entries arrive.
        /// </summary>
        public static Result OnRecv_E_LOAD_ITEMINFO(PacketRead reader, ref List<ItemTBLData> deleteItems)
        {
            Packet.Unlock(PROTOCOL_TYPE.E_LOAD_ITEMINFO);
            {
                int i, j;
                int uidx;
                int itemUID;
                int itemValue;
                byte isEquip;
                int slotInx;
                int itemCount;
                for (i = reader.ReadUInt16(), j = 0; j < i; j++)
                {
                    uidx = reader.ReadInt32();
                    itemUID = reader.ReadInt32();
                    itemValue = reader.ReadInt32();
                    isEquip = reader.ReadByte();
                    slotInx = reader.ReadInt32();
                    itemCount = reader.ReadInt32();
                    // Any non-zero isEquip byte counts as equipped.
                    itemMgr.AddItem(uidx, itemUID, itemValue, isEquip == 0 ? false : true, slotInx, itemCount);
                }
            }
            // 이전에 사용했던 아이템 삭제
            {
                int i, j;
                int itemUID;
                deleteItems = new List<ItemTBLData>();
                for (i = reader.ReadByte(), j = 0; j < i; j++)
                {
                    itemUID = reader.ReadInt32();
                    ItemTBLData itemData = ItemTBL.GetData(itemUID);
                    // IDs with no ItemTBL entry are still read from the stream but are left out of
                    // deleteItems.
                    if (itemData != null)    deleteItems.Add(itemData);
                }
            }
            // 슬릇에 따른 정보
            OnRead_A_EQUIP_ITEMs(reader);
            // 사용 아이템의 개별키와 아이템 키
            OnRead_A_USED_EQUIPs(reader);

            {
                // The two helpers above consume the rest of the packet's item data, so they must
                // stay after the delete list and before this counter update.
                if (GServer.OnAddLoadDataCount(1) >= loadCompleteCount)
                    GServer.OnLogin(true);
            }
            return Result.OK;
        }

        /// <summary>
        /// Reads the fourth load packet. Club summary fields are read only when clubBase.isJoin is
        /// true. The buff pairs, the user's own member info and the club notice list are read in
        /// every case, and the load counter is bumped once.
        /// </summary>
        public static Result OnRecv_E_LOAD_CLUBINFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.E_LOAD_CLUBINFO);

            #region > 클럽 유무 패킷 정보를 통해 수정
            {
                ClubBase clubBase = clubMgr.clubBase;
                if (clubBase.isJoin == true)
                {
                    clubBase.clubPoint = reader.ReadInt64();
                    clubBase.clubName = reader.ReadString();
                    clubBase.emblem.emblemKey = reader.ReadInt32();
                    clubBase.emblem.stadiumID = reader.ReadInt32();
                    clubBase.emblem.winCount = reader.ReadByte();
                    clubBase.level = reader.ReadByte();
                    clubBase.curMemberCnt = reader.ReadByte();
                    clubBase.maxMemberCnt = reader.ReadByte();
                }

                #region > 클럽 길드 정보
                int i, j;
                int emlem_key, val;

                clubMgr.buffs.Initialize(clubBase.level);
                // The server always sends ClubBuffType.MAX pairs with no count prefix.
                // buffs.Initialize must run first, using the club level just read.
                for (i = (int)Club.ClubBuffType.MAX, j = 0; j < i; j++)
                {
                    emlem_key = reader.ReadInt32();
                    val = reader.ReadInt32();
                    // Equip receives the index j as the slot, so the order of pairs on the wire
                    // maps straight onto ClubBuffType slots.
                    clubMgr.buffs.Equip(j, emlem_key, val);
                }
                #endregion

                #region > 클럽 나의 정보
                // Mixes values already stored in userBase by OnRecv_E_LOAD_GAMEINFO with fields
                // read here. That packet must be parsed first for the key, name, team and nation
                // to be current.
                clubMgr.myMemberInfo.clubKey = clubBase.clubKey;
                clubMgr.myMemberInfo.userKey = userBase.nUserKey;
                clubMgr.myMemberInfo.userName = userBase.TeamName;
                clubMgr.myMemberInfo.teamNO = (byte)userBase.TeamNo;
                clubMgr.myMemberInfo.authLevel = (ClubMemberLevel)reader.ReadByte();
                clubMgr.myMemberInfo.nationNO = (byte)userBase.nNation;
                clubMgr.myMemberInfo.accExp = reader.ReadInt64();
                // joinDate arrives as an Int32 and is converted to local time by
                // Club.Utility.GetLocalTime.
                clubMgr.myMemberInfo.joinDate = Club.Utility.GetLocalTime(reader.ReadInt32());
                clubMgr.myMemberInfo.divisionNo = reader.ReadByte();
                clubMgr.myMemberInfo.isLogin = true;

                // Adds the myMemberInfo object itself to members, with no check for an existing
                // entry.
                clubMgr.members.Add(clubMgr.myMemberInfo);
                #endregion

                if (GServer.OnAddLoadDataCount(1) >= loadCompleteCount)
                    GServer.OnLogin(true);
            }
            #endregion

            #region > 클럽 알림 정보
            // These counts replace the zeros set during the game-info load; each entry is a type
            // byte followed by an Int16 count.
            int noticeCnt = reader.ReadByte();
            for (int i = 0; i < noticeCnt; ++i)
            {
                ClubNoticeType clubNoticeType = (ClubNoticeType)reader.ReadByte();
                int noticeCount = reader.ReadInt16();

                Manage.Utility.CheckCondition(clubNoticeType, noticeCount);
            }
            #endregion
            return Result.OK;
        }

        #endregion GServer.ANSI.3.2.2 - GServer.ANSI.LoadDatas

        #region > ANSI.3.2.1 - LServer.ANSI.NeedLogin

        /// <summary>
        /// Sends the account login with AES, writing strings with SerializeA in a fixed order: user
        /// ID, game token, HiveUID, version, market byte, HiveDID, device name and client IP. These
        /// are followed by language, push option, night-push flag, device time and a table CRC
        /// string.
        /// </summary>
        public static Result OnSend_R_GAMEACCOUNT_LOGIN(string userID, string gameToken, string HiveUID, string versionName, byte buildMarket, string HiveDID, string DeviceName, byte language, int pushOption, bool nightPush, double deviceTime)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_GAMEACCOUNT_LOGIN))
                return Result.Locked;
            WaitingUI.Active(true);
            {
                PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_GAMEACCOUNT_LOGIN, PACKET_ENCRYPT_TYPE.pET_AES);
                pw.SerializeA(userID);
                // A null or empty token is written as an empty string, so this position always
                // holds a string and the later fields stay where the server expects them; HiveUID
                // is handled the same way.
                if (gameToken != null && 0 < gameToken.Length)
                    pw.SerializeA(gameToken);
                else
                    pw.SerializeA(string.Empty);

                if (HiveUID != null && 0 < HiveUID.Length)
                    pw.SerializeA(HiveUID);
                else
                    pw.SerializeA(string.Empty);

                pw.SerializeA(versionName);
                pw.Serialize((byte)buildMarket);
                pw.SerializeA(HiveDID);
                pw.SerializeA(DeviceName);
                pw.SerializeA(Garlania.Analytics.ClientIP);
                pw.Serialize(language);
                // pushOption is narrowed to a byte, so only its low 8 bits are sent.
                pw.Serialize((byte)pushOption);
                pw.Serialize(nightPush);
                pw.Serialize(deviceTime);

                #region > ANSI.4.0.0.2 - 소형파일 체크방식 적용

                // csv파일 crc검증은 resources.json의 내용으로 대체함.(resources.json 파일 최상단 주석문 참고)
                // resources.json가 없는 경우는 tblcrc32를 비우지 않음.
                string tblcrc32 = "tblcrc32";
                #region > resources.json이 없을 경우 예외처리
                // Without resources.json, the literal "tblcrc32" is sent in the CRC position. With
                // it, the crc32 of the file's "tbl" entry is sent instead.
                if (File.Exists(PatchDir.resourcesJsonPath) == true)
                {
                    ResourcesData resourcesData = new ResourcesData(File.ReadAllText(PatchDir.resourcesJsonPath));
                    tblcrc32 = resourcesData["tbl"].crc32;
                }
                #endregion > resources.json이 없을 경우 예외처리
                pw.SerializeA(tblcrc32);

                #endregion > ANSI.4.0.0.2 - 소형파일 체크방식 적용

                GPSDK.PushLog("[OnSend_R_GAMEACCOUNT_LOGIN] pw : " + pw.ToString());
                if (pw.SendPacketEx() == false)
                    return Result.Failed;
            }
            return Result.OK;
        }

        /// <summary>
        /// Codes 0 and 77 start the full load: the four load packets are locked, then the GSERVER
        /// address and ticket are updated from the reply. Codes 1 and 78 read the same fields but
        /// finish login at once with OnLogin(true) and OnLoadDataCount(0), and lock nothing. Any
        /// other code shows an alert and disconnects both GSERVER and CSERVER. securityToken is
        /// assigned only for the four accepted codes.
        /// </summary>
        public static Result OnRecv_A_GAMEACCOUNT_LOGIN(PacketRead reader, ref string securityToken)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_GAMEACCOUNT_LOGIN);
            WaitingUI.Active(false);
            byte returnType = reader.ReadByte();
            GPSDK.PushLog("##Network A_GAMEACCOUNT_LOGIN - return : " + returnType);
            switch (returnType)
            {
                case 0:
                case 77:
                    Packet.Lock(PROTOCOL_TYPE.E_LOAD_GAMEINFO);
                    Packet.Lock(PROTOCOL_TYPE.E_LOAD_CARDINFO);
                    Packet.Lock(PROTOCOL_TYPE.E_LOAD_ITEMINFO);
                    Packet.Lock(PROTOCOL_TYPE.E_LOAD_CLUBINFO);
                    {
                        int timeCode = reader.ReadInt32();
                        string IPData = reader.ReadString();
                        ushort PortData = reader.ReadUInt16();
                        // The token is read with ReadStringA, the reading form that matches
                        // SerializeA, while the IP is read with ReadString.
                        securityToken = reader.ReadStringA();
                        // Only GSERVER's address and ticket change here; the CSERVER entry is not
                        // touched.
                        netMgr.UpdateAddress(SERVER_TYPE.GSERVER, IPData, PortData);
                        int tokenIndex = netMgr.FindToken(SERVER_TYPE.GSERVER);
                        netMgr.UpdateTicket(SERVER_TYPE.GSERVER, tokenIndex, timeCode);
                    }
                    break;
                case 1:
                case 78:
                    {
                        int timeCode = reader.ReadInt32();
                        string IPData = reader.ReadString();
                        ushort PortData = reader.ReadUInt16();
                        securityToken = reader.ReadStringA();
                        netMgr.UpdateAddress(SERVER_TYPE.GSERVER, IPData, PortData);
                        int tokenIndex = netMgr.FindToken(SERVER_TYPE.GSERVER);
                        netMgr.UpdateTicket(SERVER_TYPE.GSERVER, tokenIndex, timeCode);
                        GServer.OnLogin(true);
                        GServer.OnLoadDataCount(0);
                    }
                    break;

                // 계정 차단인 상태라면
                default:
                    GPSDK.ShowAlertDialog(string.Format("##Network A_GAMEACCOUNT_LOGIN {0}", returnType));
                    netMgr.Disconnect(SERVER_TYPE.GSERVER);
                    netMgr.Disconnect(SERVER_TYPE.CSERVER);
                    break;
            }
            return new Result(returnType);
        }

        /// <summary>
        /// Sent without a lock or WaitingUI, so repeated calls are not blocked.
        /// </summary>
        public static Result OnSend_N_GAMEACCOUNT_VERIFY(string strCert)
        {
            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.N_GAMEACCOUNT_VERIFY, PACKET_ENCRYPT_TYPE.pET_AES);
            pw.SerializeA(strCert);
            if (pw.SendPacketEx() == false)
                return Result.Failed;
            return Result.OK;
        }

        /// <summary>
        /// Disconnects both servers whatever logoutType is, and returns that byte as a Result.
        /// </summary>
        public static Result OnRecv_E_USER_LOGOUT(PacketRead reader)
        {
            byte logoutType = reader.ReadByte();
            GPSDK.PushLog("##Network E_USER_LOGOUT - logout type : " + logoutType);
            netMgr.Disconnect(SERVER_TYPE.GSERVER);
            netMgr.Disconnect(SERVER_TYPE.CSERVER);
            return new Result(logoutType);
        }
        #endregion ANSI.3.2.1 - LServer.ANSI.NeedLogin

        #region > UpdateDailyPacket
        /// <summary>
        /// An unencrypted notification with two bytes, sent without a lock or WaitingUI.
        /// </summary>
        public static Result OnSend_N_DAILY_UPDATE(byte btOverallA, byte btOverallB)
        {
            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.N_DAILY_UPDATE, PACKET_ENCRYPT_TYPE.pET_NONE);
            {
                pw.Serialize(btOverallA);
                pw.Serialize(btOverallB);
                if (pw.SendPacketEx() == false)
                    return Result.Failed;
            }
            return Result.OK;
        }

        /// <summary>
        /// Adds special-event banners without clearing BannerManager, unlike
        /// OnRecv_LOAD_DirectBannerEvent, so these entries join the list built during the game-info
        /// load.
        /// </summary>
        public static Result OnRecv_E_SPACIAL_EVENT(PacketRead reader)
        {
            byte cnt = reader.ReadByte();
            for (int i = 0; i < cnt; i++)
            {
                BannerSpacialData data = new BannerSpacialData();
                data.titleName = reader.ReadString();
                data.expireTimer.Active(reader.ReadInt32());
                Singleton<BannerManager>.Inst.Add(data);

            }
        

            return Result.OK;
        }
        /// <summary>
        /// Reads eleven bytes and one Int32 in a fixed order and passes them to dailyData,
        /// rouletteMgr and newDailyData. isLoadDailyCheck is set to false here, while the game-info
        /// load leaves it true.
        /// </summary>
        public static Result OnRecv_E_DAILY_UPDATE(PacketRead reader)
        {
            GPSDK.PushLog("##Network E_DAILY_UPDATE");
            byte nAttendanceCnt = reader.ReadByte();
            byte nVisitCnt = reader.ReadByte();
            byte nUpdateInven = reader.ReadByte();
            byte nIsDailyGift = reader.ReadByte();
            byte nRouletLetterCnt = reader.ReadByte();
            byte lineupCnt = reader.ReadByte();
            byte isMailCheck = reader.ReadByte();
            byte restartSanta = reader.ReadByte();
            byte refreshScout = reader.ReadByte();
            byte roundCnt = reader.ReadByte();
            byte isFREventPackage = reader.ReadByte();
            int nextCurTime = reader.ReadInt32();
            dailyData.SetLoginData(nAttendanceCnt, nIsDailyGift, nVisitCnt);
            dailyData.isLoadDailyCheck = false;
            rouletteMgr.SetFreeRouletteCount(nRouletLetterCnt);
            userBase.newDailyData.Apply(lineupCnt, nIsDailyGift, nextCurTime, restartSanta, roundCnt, isFREventPackage, refreshScout, false, isMailCheck);
            if (0 < nUpdateInven)
                userBase.Mileage_Change(0);

            return Result.OK;
        }
        #endregion

        #region > ANSI.3.2.10 - 배너

        /// <summary>
        /// Clears BannerManager first, then reads a byte-counted banner list and a byte-counted
        /// event-popup list. It returns true in every case; in this file it is called only from
        /// OnRecv_E_LOAD_GAMEINFO.
        /// </summary>
        private static bool OnRecv_LOAD_DirectBannerEvent(PacketRead reader)
        {
            Singleton<BannerManager>.Inst.Clear();

            byte bannerCnt = reader.ReadByte();
            for (int i = 0; i < bannerCnt; ++i)
            {
                BannerData banner = new BannerData();
                banner.uIDx = reader.ReadInt32();
                banner.bannername = reader.ReadString();

                banner.openSceneCode = reader.ReadInt16();
                banner.openSceneSubCode = reader.ReadInt16();
                banner.moveSceneCode = reader.ReadInt16();
                banner.moveSceneSubCode = reader.ReadInt16();

                banner.expireTimer.Active(reader.ReadInt32());
                Singleton<BannerManager>.Inst.Add(banner);
            }

            byte eventPopupCnt = reader.ReadByte();
            for (int i = 0; i < eventPopupCnt; ++i)
            {
                EventPopupData popupData = new EventPopupData();
                popupData.eventType = reader.ReadByte();
                popupData.expireTimer.Active(reader.ReadInt32());
                popupData.title = reader.ReadString();
                popupData.desc = reader.ReadString();
                popupData.url = reader.ReadString();
                popupData.mainLink = reader.ReadInt16();
                popupData.subLink = reader.ReadInt16();

                Singleton<BannerManager>.Inst.Add(popupData);
            }
            return true;
        }

        #endregion ANSI.3.2.10 - 배너

        #region > 출석 보상 요청
        /// <summary>
        /// Returns void, so callers get no Locked or Failed result; while a request is pending,
        /// this call simply does nothing.
        /// </summary>
        public static void OnSend_R_DAILY_UPDATE_ATTENDANCE()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_DAILY_UPDATE_ATTENDANCE))
                return;
            WaitingUI.Active(true);
            {
                PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_DAILY_UPDATE_ATTENDANCE, PACKET_ENCRYPT_TYPE.pET_NONE);
                pw.SendPacketEx();
            }
        }

        /// <summary>
        /// On code 0, reads the attendance count, reward ID and reward amount into the ref
        /// parameters, then the three balances. InitPrevExchange runs before the three change
        /// calls. On any other code the ref values stay as the caller passed them.
        /// </summary>
        public static Result OnRecv_A_DAILY_UPDATE_ATTENDANCE(PacketRead reader, ref byte attendanceCnt, ref int rewardItemID, ref int rewardCnt)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_DAILY_UPDATE_ATTENDANCE);
            WaitingUI.Active(false);
            byte returnType = reader.ReadByte();
            GPSDK.PushLog("##Network A_DAILY_UPDATE_ATTENDANCE - return : " + returnType);
            if (returnType == 0)
            {
                attendanceCnt = reader.ReadByte();
                rewardItemID = reader.ReadInt32();
                rewardCnt = reader.ReadInt32();
                long curPoint = reader.ReadInt64();
                long curCash = reader.ReadInt64();
                long curMileage = reader.ReadInt64();

                userBase.InitPrevExchange();
                userBase.Point_Change(curPoint);
                userBase.Cash_Change(curCash);
                userBase.Mileage_Change(curMileage);
            }
            return new Result(returnType);
        }
        #endregion 출석 보상 요청

        #region > 개근 패키지 보상 요청
        /// <summary>
        /// Sends the next login count as a byte: with a count of 4 the server receives 5, and a
        /// count of 255 would wrap to 0.
        /// </summary>
        public static void OnSend_R_DAILY_GIFT_ADD()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_DAILY_GIFT_ADD))
                return;
            WaitingUI.Active(true);
            {
                PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_DAILY_GIFT_ADD, PACKET_ENCRYPT_TYPE.pET_NONE);
                pw.Serialize((byte)(dailyData.GetLoginCount() + 1));
                pw.SendPacketEx();
            }
        }

        /// <summary>
        /// The reply's second Int64 is both returned in remainCash and applied as the cash balance.
        /// </summary>
        public static Result OnRecv_A_DAILY_GIFT_ADD(PacketRead reader, ref byte loginMonth, ref byte loginCount, ref long remainCash)
        {
            WaitingUI.Active(false);
            Packet.Unlock(PROTOCOL_TYPE.R_DAILY_GIFT_ADD);
            byte returnType = reader.ReadByte();

            if (returnType == 0)
            {
                loginMonth = reader.ReadByte();
                loginCount = reader.ReadByte();
                long curPoint = reader.ReadInt64();
                remainCash = reader.ReadInt64();
                long curMileage = reader.ReadInt64();

                userBase.InitPrevExchange();
                userBase.Point_Change(curPoint);
                userBase.Cash_Change(remainCash);
                userBase.Mileage_Change(curMileage);
            }
            return new Result(returnType);
        }
        #endregion 개근 패키지 보상 요청

        #region > 복귀 이벤트 보상 요청
        public static void OnSend_R_DAILY_UPDATE_COMEBACK()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_DAILY_UPDATE_COMEBACK))
                return;
            WaitingUI.Active(true);
            {
                PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_DAILY_UPDATE_COMEBACK, PACKET_ENCRYPT_TYPE.pET_NONE);
                pw.SendPacketEx();
            }
        }

        /// <summary>
        /// Uses the same reply layout and balance updates as the attendance reply. The ref values
        /// are written only on code 0.
        /// </summary>
        public static Result OnRecv_A_DAILY_UPDATE_COMEBACK(PacketRead reader, ref byte attendanceCnt, ref int rewardItemID, ref int rewardCnt)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_DAILY_UPDATE_COMEBACK);
            WaitingUI.Active(false);
            byte returnType = reader.ReadByte();
            GPSDK.PushLog("##Network A_DAILY_UPDATE_COMEBACK - return : " + returnType);
            if (returnType == 0)
            {
                attendanceCnt = reader.ReadByte();
                // rewardItemID receives the same Int32 field that the attendance reply reads as
                // the item ID.
                rewardItemID = reader.ReadInt32();
                rewardCnt = reader.ReadInt32();
                long curPoint = reader.ReadInt64();
                long curCash = reader.ReadInt64();
                long curMileage = reader.ReadInt64();

                userBase.InitPrevExchange();
                userBase.Point_Change(curPoint);
                userBase.Cash_Change(curCash);
                userBase.Mileage_Change(curMileage);
            }
            return new Result(returnType);
        }
        #endregion 복귀 이벤트 보상 요청

        #region > ANSI.3.2.9 - 이벤트 팝업

        /// <summary>
        /// Writes upComming before language, the reverse of the parameter order.
        /// </summary>
        public static Result OnSend_R_EVENT_POPUP_INFO(byte language, byte upComming = 0)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_EVENT_POPUP_INFO))
                return Result.Locked;
            WaitingUI.Active(true);
            {
                PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_EVENT_POPUP_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
                pw.Serialize(upComming);
                pw.Serialize(language);

                if (pw.SendPacketEx() == false)
                    return Result.Failed;
            }
            return Result.OK;
        }

        #endregion ANSI.3.2.9 - 이벤트 팝업

        #region > ANSI.3.2.19.7 - 클라이언트 언어 갱신 요청

        public static void OnSend_N_UPDATE_USER_LANGUAGE_OPTION(byte language)
        {
            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.N_UPDATE_USER_LANGUAGE_OPTION, PACKET_ENCRYPT_TYPE.pET_NONE);
            {
                pw.Serialize(language);
                pw.SendPacketEx();
            }
        }
        #endregion ANSI.3.2.19.7 - 클라이언트 언어 갱신 요청

        #region > ANSI.3.2.19.8 - PUSH 알림 설정 요청

        /// <summary>
        /// optionType is narrowed to a byte before being sent.
        /// </summary>
        public static void OnSend_N_UPDATE_USER_PUSH_OPTION(int optionType, bool nightPush)
        {
            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.N_UPDATE_USER_PUSH_OPTION, PACKET_ENCRYPT_TYPE.pET_NONE);
            {
                pw.Serialize((byte)optionType);
                pw.Serialize(nightPush);
                pw.SendPacketEx();
            }
        }
        #endregion ANSI.3.2.19.8 - PUSH 알림 설정 요청



        #region > ANSI.3.2.18 - 업적 보기

        public static Result OnSend_R_ACHIEVEMENT_INFO()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_ACHIEVEMENT_INFO))
                return Result.Locked;
            WaitingUI.Active(true);
            {
                PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_ACHIEVEMENT_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
                if (pw.SendPacketEx() == false)
                    return Result.Failed;
            }
            return Result.OK;
        }
        /// <summary>
        /// Each entry is an Int32 ID, an Int32 progress value and a byte level. CheckCompleteCount
        /// runs once, after every entry is applied, and the byte count allows at most 255 entries.
        /// </summary>
        public static Result OnRecv_A_ACHIEVEMENT_INFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_ACHIEVEMENT_INFO);
            WaitingUI.Active(false);

            byte max = reader.ReadByte();
            for (byte i = 0; i < max; i++)
            {
                int uid = reader.ReadInt32();
                int progress = reader.ReadInt32();      //현재 달성률(도전과제에서 '업적 달성 수' 를 나타낸다.)
                byte btLevel = reader.ReadByte();      //보상수령 단계
                achievementMgr.ApplyAchievementData(uid,progress, btLevel);
            }

            achievementMgr.CheckCompleteCount();


            return Result.OK;
        }
        #endregion ANSI.3.2.18 - 업적 보기

        #region > ANSI.3.2.19 - 도전 과제 보상 받기

        /// <summary>
        /// nAchieveUID and btLevel are parallel lists: entry i of each forms one pair, and btLevel
        /// needs at least as many entries. The count is written as a byte, so more than 255 rewards
        /// would wrap the prefix.
        /// </summary>
        public static Result OnSend_R_ACHIEVEMENT_REWARD(List<int> nAchieveUID, List<int> btLevel)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_ACHIEVEMENT_REWARD))
                return Result.Locked;
            WaitingUI.Active(true);
            {
                PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_ACHIEVEMENT_REWARD, PACKET_ENCRYPT_TYPE.pET_NONE);
                int rewardCnt = nAchieveUID.Count;
                pw.Serialize((byte)rewardCnt);

                for (int i = 0; i < rewardCnt; i++)
                {
                    pw.Serialize(nAchieveUID[i]);
                    pw.Serialize((byte)btLevel[i]);
                }
                if (pw.SendPacketEx() == false)
                    return Result.Failed;
            }
            return Result.OK;
        }
        #endregion ANSI.3.2.19 - 도전 과제 보상 받기
    }
}
