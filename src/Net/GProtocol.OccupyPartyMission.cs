/*
 * Builds and parses the client's request and reply packets for several features: club occupation
 * parties and match info, collection rewards, the comeback user's data and missions, daily and
 * event missions, team card items, the game mode and mission lobbies, and the hall of fame. Most
 * OnSend methods take a per-protocol lock through Packet.Lock, show the waiting UI, serialize
 * their arguments and send. The matching OnRecv_A method releases that same protocol and hides the
 * waiting UI before it reads anything, so a failed reply still frees the lock. Most replies start
 * with a result byte, and the body is parsed only when that byte is 0. Parsed data is written into
 * shared managers such as clubMgr, missionDailyMgr, userBase, seasonMgr and halloffameMgr, and
 * every read must follow the server's field order exactly. OnRecv_E handlers take no lock and do
 * not touch the waiting UI.
 */
using System.Collections.Generic;

namespace Net
{
    public static partial class GProtocol
    {
        //---------------------------------------------------------------------
        // 클럽 - 점령전

        public static Result OnSend_R_CLUB_OCCUPY_PARTY_DETAIL(int fieldIdx)
        {
            // When the lock can't be taken, this returns Locked before the waiting UI is shown or
            // a packet is built. OnRecv_A_CLUB_OCCUPY_PARTY_DETAIL unlocks this same protocol
            // value.
            if (Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_DETAIL) == false)
                return Result.Locked;

            WaitingUI.Active();

            var sender = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_DETAIL);
            // The field index goes out as one byte, so only values 0 to 255 survive the cast. The
            // reply handler reads the field index back from the stream instead of reusing this
            // argument.
            sender.Serialize((byte)fieldIdx);
            return sender.SendPacketCx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// The party is created before the result check, so the out parameter is never null, but it
        /// is only stored in myClub when the result is 0.
        /// </summary>
        public static Result OnRecv_A_CLUB_OCCUPY_PARTY_DETAIL(PacketRead reader, out int fieldIdx, out Club.OccupyParty party)
        {
            // Unlocking happens before the result byte is read, so an error reply also releases
            // the request lock.
            Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_DETAIL);
            WaitingUI.Active(false);

            byte nResult = reader.ReadByte();
            // These defaults assign both out parameters on the failure path, as C# requires.
            fieldIdx = 0;
            party = new Club.OccupyParty();
            if (nResult == 0)
            {
                fieldIdx = reader.ReadByte();
                party.fieldIdx = fieldIdx;
                party.SetUsers();
                // The user count is a single byte, so a reply holds at most 255 users. With a
                // count of 0, an empty party is still sorted and added to myClub.
                byte userCount = reader.ReadByte();
                for (int i = 0; i < userCount; ++i)
                {
                    var user = new Club.OccupyUser();
                    user.fieldIdx = fieldIdx;
                    // Each read matches the wire order. cancelTime and reqUserKey of changeInfo
                    // are split by the join byte, so moving any of these lines would shift every
                    // later field.
                    user.slotIdx = reader.ReadByte();
                    user.userKey = reader.ReadInt32();
                    user.point.point = reader.ReadInt64();
                    user.point.win = reader.ReadInt32();
                    user.point.draw = reader.ReadInt32();
                    user.point.lose = reader.ReadInt32();
                    user.btMatching = reader.ReadByte();
                    user.changeInfo.cancelTime = reader.ReadInt32();
                    user.btJoin = reader.ReadByte();
                    user.changeInfo.reqUserKey = reader.ReadInt32();

                    // CopyTo runs only when the key matches a known club member. Users with
                    // unknown keys keep only the fields read from the stream.
                    var member = clubMgr.members.Find(user.userKey);
                    if (member != null)
                        user.CopyTo(member);
                    party.Add(user);
                }
                // Sorting happens once, after every user is added and before the party is stored.
                party.Sort_Party();
                clubMgr.occupyMgr.myClub.Add(party);
            }
            // Result wraps the raw byte, so any nonzero server code reaches the caller unchanged,
            // with the body left unread.
            return new Result(nResult);
        }

        /// <summary>
        /// 파티원 진영 참가 등록
        /// </summary>
        public static Result OnSend_R_CLUB_OCCUPY_PARTY_REGIST(int fieldIdx, int slotIdx)
        {
            if (Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_REGIST) == false)
                return Result.Locked;

            WaitingUI.Active();

            var sender = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_REGIST);
            sender.Serialize((byte)fieldIdx);
            // The field and slot are sent in that order, each as a single byte.
            sender.Serialize((byte)slotIdx);
            return sender.SendPacketCx() ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// On success, this rebuilds the local registration: it clears the join flag on every
        /// field, marks only the returned field as joined, resets user info, and places the user's
        /// own member info into the returned slot of that field's party.
        /// </summary>
        public static Result OnRecv_A_CLUB_OCCUPY_PARTY_REGIST(PacketRead reader, out int fieldIdx, out int slotIdx)
        {
            Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_REGIST);
            WaitingUI.Active(false);

            byte nResult = reader.ReadByte();
            fieldIdx = 0;
            slotIdx = 0;
            if (nResult == 0)
            {
                // The field and slot come from the reply, not from the request arguments, and they
                // are also handed back to the caller.
                fieldIdx = reader.ReadByte();
                slotIdx = reader.ReadByte();

                //필드 참가상태 초기화
                clubMgr.occupyMgr.myClub.SetJoinFields(false);

                //필드 참가상태 설정
                var field = clubMgr.occupyMgr.myClub.At_Field(fieldIdx);
                // If no field matches the returned index, every field stays unjoined after the
                // reset above.
                if (field != null)
                    field.isJoin = true;

                //파티원 정보 초기화
                clubMgr.occupyMgr.myClub.Reset_UserInfo();

                // If myClub has no party for this field, the join flags are still updated but no
                // user entry is placed.
                var party = clubMgr.occupyMgr.myClub.At_Party(fieldIdx);
                if (party != null)
                {
                    var user = new Club.OccupyUser();
                    user.CopyTo(clubMgr.myMemberInfo);
                    // Field and slot are assigned after CopyTo, so the entry ends up with the
                    // reply's values whatever CopyTo sets.
                    user.fieldIdx = fieldIdx;
                    user.slotIdx = slotIdx;

                    //파티원 정보 갱신.
                    party.Refresh_UserInfo(fieldIdx, slotIdx, user);
                }
            }
            return new Result(nResult);
        }

        /// <summary>
        /// 파티원 진영 참가 등록 취소
        /// </summary>
        public static Result OnSend_R_CLUB_OCCUPY_PARTY_REGIST_CANCLE()
        {
            if (Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_REGIST_CANCLE) == false)
                return Result.Locked;

            WaitingUI.Active();

            var sender = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_REGIST_CANCLE);
            // The cancel request carries no body. The reply names the field and slot that were
            // cancelled.
            return sender.SendPacketCx() ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// Unlike registration, only the returned field's join flag is cleared and other fields are
        /// left alone. The party entry is reset by the local user's key, userBase.nUserKey.
        /// </summary>
        public static Result OnRecv_A_CLUB_OCCUPY_PARTY_REGIST_CANCLE(PacketRead reader, out int fieldIdx, out int slotIdx)
        {
            Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_REGIST_CANCLE);
            WaitingUI.Active(false);

            byte nResult = reader.ReadByte();
            fieldIdx = 0;
            slotIdx = 0;
            if (nResult == 0)
            {
                fieldIdx = reader.ReadByte();
                slotIdx = reader.ReadByte();

                //점령전 필드 참가상태 초기화
                var field = clubMgr.occupyMgr.myClub.At_Field(fieldIdx);
                if (field != null)
                    field.isJoin = false;

                var party = clubMgr.occupyMgr.myClub.At_Party(fieldIdx);
                if (party != null)
                {
                    //파티원 정보 갱신
                    party.Reset_UserInfo(userBase.nUserKey);
                }
            }
            return new Result(nResult);
        }

        /// <summary>
        /// 파티원 교체 요청
        /// </summary>
        public static Result OnSend_R_CLUB_OCCUPY_CHANGE_SEND(int fieldIdx, int slotIdx)
        {
            if (Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_CHANGE_SEND) == false)
                return Result.Locked;

            WaitingUI.Active();

            var sender = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_CHANGE_SEND);
            sender.Serialize((byte)fieldIdx);
            // The target field and slot are sent as single bytes, in the same layout as the
            // register request.
            sender.Serialize((byte)slotIdx);
            return sender.SendPacketCx() ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// On success, this reads the field, slot, requesting user's key and registSec, then passes
        /// the key and seconds to that field's party through Refresh_ChangeInfo. All four out
        /// values stay 0 on failure.
        /// </summary>
        public static Result OnRecv_A_CLUB_OCCUPY_CHANGE_SEND(PacketRead reader, out int fieldIdx, out int slotIdx, out int userKey, out int registSec)
        {
            Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_CHANGE_SEND);
            WaitingUI.Active(false);

            byte nResult = reader.ReadByte();
            fieldIdx = 0;
            slotIdx = 0;
            userKey = 0;
            registSec = 0;
            if (nResult == 0)
            {
                fieldIdx = reader.ReadByte();
                slotIdx = reader.ReadByte();
                // userKey and registSec are full Int32 values that follow the two index bytes.
                userKey = reader.ReadInt32();
                registSec = reader.ReadInt32();

                var party = clubMgr.occupyMgr.myClub.At_Party(fieldIdx);
                if (party != null)
                {
                    party.Refresh_ChangeInfo(userKey, registSec);
                }
            }
            return new Result(nResult);
        }

        /// <summary>
        /// 파티원 교체 요청 취소.
        /// </summary>
        public static Result OnSend_R_CLUB_OCCUPY_PARTY_CHANGE_CANCEL()
        {
            if (Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_CHANGE_CANCLE) == false)
                return Result.Locked;

            WaitingUI.Active();

            var sender = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_CHANGE_CANCLE);
            // No arguments are serialized. The reply supplies the field, slot and user whose
            // change info is reset.
            return sender.SendPacketCx() ? Result.OK : Result.Failed;
        }
        public static Result OnRecv_A_CLUB_OCCUPY_PARTY_CHANGE_CANCEL(PacketRead reader, out int fieldIdx, out int slotIdx, out int userKey)
        {
            Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_CHANGE_CANCLE);
            WaitingUI.Active(false);

            byte nResult = reader.ReadByte();
            fieldIdx = 0;
            slotIdx = 0;
            userKey = 0;
            if (nResult == 0)
            {
                fieldIdx = reader.ReadByte();
                slotIdx = reader.ReadByte();
                userKey = reader.ReadInt32();

                var party = clubMgr.occupyMgr.myClub.At_Party(fieldIdx);
                if (party != null)
                {
                    // The change info is reset by user key, not by slot, even though the slot is
                    // also read.
                    party.Reset_ChangeInfo(userKey);
                }
            }
            return new Result(nResult);
        }

        /// <summary>
        /// 파티원 교체 요청 승인
        /// </summary>
        public static Result OnSend_R_CLUB_OCCUPY_PARTY_CHANGE_CONFIRM()
        {
            if (Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_CHANGE_CONFIRM) == false)
                return Result.Locked;

            WaitingUI.Active();

            var sender = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_CHANGE_CONFIRM);
            // The confirm request has no body. The reply says which member now fills which slot.
            return sender.SendPacketCx() ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// On success, this builds an OccupyUser from the club member matching the returned key and
        /// writes it into the returned slot of that field's party through Refresh_UserInfo.
        /// </summary>
        public static Result OnRecv_A_CLUB_OCCUPY_PARTY_CHANGE_CONFIRM(PacketRead reader, out int fieldIdx, out int slotIdx, out int userKey)
        {
            Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_CHANGE_CONFIRM);
            WaitingUI.Active(false);

            byte nResult = reader.ReadByte();
            fieldIdx = 0;
            slotIdx = 0;
            userKey = 0;
            if (nResult == 0)
            {
                fieldIdx = reader.ReadByte();
                slotIdx = reader.ReadByte();
                userKey = reader.ReadInt32();

                var party = clubMgr.occupyMgr.myClub.At_Party(fieldIdx);
                if(party != null)
                {
                    //멤버 찾기.
                    var otherUser = new Club.OccupyUser();
                    otherUser.CopyTo(clubMgr.members.Find(userKey));
                    otherUser.fieldIdx = fieldIdx;
                    otherUser.slotIdx = slotIdx;

                    //파티원 정보 갱신.
                    party.Refresh_UserInfo(fieldIdx, slotIdx, otherUser);
                }
            }
            return new Result(nResult);
        }

        /// <summary>
        /// 파티원 교체 요청 거부
        /// </summary>
        public static Result OnSend_R_CLUB_OCCUPY_PARTY_CHANGE_DENY()
        {
            if (Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_CHANGE_DENY) == false)
                return Result.Locked;

            WaitingUI.Active();

            var sender = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_CHANGE_DENY);
            // The deny request has no body. The reply's user key selects whose change info is
            // cleared.
            return sender.SendPacketCx() ? Result.OK : Result.Failed;
        }
        public static Result OnRecv_A_CLUB_OCCUPY_PARTY_CHANGE_DENY(PacketRead reader, out int fieldIdx, out int slotIdx, out int userKey)
        {
            Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_CHANGE_DENY);
            WaitingUI.Active(false);

            byte nResult = reader.ReadByte();
            fieldIdx = 0;
            slotIdx = 0;
            userKey = 0;
            if (nResult == 0)
            {
                fieldIdx = reader.ReadByte();
                slotIdx = reader.ReadByte();
                userKey = reader.ReadInt32();

                var party = clubMgr.occupyMgr.myClub.At_Party(fieldIdx);
                if (party != null)
                {
                    var otherUser = new Club.OccupyUser();
                    otherUser.CopyTo(clubMgr.members.Find(userKey));
                    otherUser.fieldIdx = fieldIdx;
                    otherUser.slotIdx = slotIdx;

                    party.Reset_ChangeInfo(userKey);
                }
            }
            return new Result(nResult);
        }
        /// <summary>
        /// 점령전 파티매칭 정보 요청
        /// </summary>
        public static Result OnSend_R_CLUB_OCCUPY_PARTYMATCH_INFO(int stadiumID)
        {
            if (Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTYMATCH_INFO) == false)
                return Result.Locked;

            WaitingUI.Active();

            var sendr = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTYMATCH_INFO);
            // stadiumID is sent as a full Int32, unlike the single-byte field indices used
            // elsewhere in the occupation requests.
            sendr.Serialize(stadiumID);
            return sendr.SendPacketCx() ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// This parses the home club's party, match time and users, then the away club's base,
        /// party points and users. The two sides are passed together to matchInfo.Setting.
        /// occupyMatch itself is not kept after this method returns.
        /// </summary>
        public static Result OnRecv_A_CLUB_OCCUPY_PARTYMATCH_INFO(PacketRead reader, out int fieldIdx, out int stadiumID)
        {
            Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTYMATCH_INFO);
            WaitingUI.Active(false);

            byte nResult = reader.ReadByte();
            var occupyMatch = new Club.OccupyMatch();
            // These two values are read before the result check, so both out values come from the
            // stream on every path, not only on success.
            fieldIdx = reader.ReadByte();                   //요청 필드 IDX
            stadiumID = reader.ReadInt32();                 //요청 도시 IDX
            if (nResult == 0)
            {
                //파티대진표 우리 클럽
                occupyMatch.homeClub.field.stadiumID = stadiumID;
                occupyMatch.homeClub.field.fieldIdx = fieldIdx;
                // The home club's rank in the field is a single byte.
                occupyMatch.homeClub.field.myRank = reader.ReadByte();
                occupyMatch.homeClub.party.fieldIdx = fieldIdx;
                occupyMatch.homeClub.party.matchIdx = reader.ReadInt32();
                occupyMatch.homeClub.party.partyPoint.point = reader.ReadInt64();
                occupyMatch.homeClub.party.partyPoint.win = reader.ReadInt32();
                occupyMatch.homeClub.party.partyPoint.draw = reader.ReadInt32();
                occupyMatch.homeClub.party.partyPoint.lose = reader.ReadInt32();

                //전투개시 시간
                int nMatchTime = reader.ReadInt32();
                occupyMatch.homeClub.field.newMatchTime = nMatchTime;

                //클럽 디비젼
                occupyMatch.homeClub.clubBase.division = reader.ReadByte();

                // When clubMgr has a clubBase, its clone becomes the home club's base. When it has
                // none, the base keeps only the division read above.
                if (clubMgr.clubBase != null)
                    occupyMatch.homeClub.clubBase = clubMgr.clubBase.Clone();

                //유저정보 
                byte nUserCount = reader.ReadByte();
                for (int i = 0; i < nUserCount; i++)
                {
                    Club.OccupyUser user = new Club.OccupyUser();

                    user.btBlindInfo = 0;       //서버에서 주지 않으므로 초기화

                    user.fieldIdx = fieldIdx;   //요청 파티의 IDX
                    user.slotIdx = reader.ReadByte();
                    user.userKey = reader.ReadInt32();

                    user.point.point = reader.ReadInt64();
                    user.point.win = reader.ReadInt32();
                    user.point.draw = reader.ReadInt32();
                    user.point.lose = reader.ReadInt32();

                    user.registSec = reader.ReadInt32();

                    user.btMatching = reader.ReadByte();
                    user.playCount = reader.ReadByte();
                    // isMyUser separates home entries from away entries, which are marked false in
                    // the second loop.
                    user.isMyUser = true;
                    
                    //멤버 정보에서 추가 정보 업데이트
                    var member = clubMgr.members.Find(user.userKey);
                    // Local member data is applied only for keys found in clubMgr.members. Away
                    // users are not looked up this way.
                    if (member != null)
                        user.CopyTo(member);
                    occupyMatch.homeClub.party.users.Add(user);
                }

                //상대 클럽 정보
                occupyMatch.awayClub.field.stadiumID = stadiumID;
                occupyMatch.awayClub.field.fieldIdx = fieldIdx;

                // The away club's base is read in wire order: key, division, name, emblem, nation
                // and level.
                occupyMatch.awayClub.clubBase.clubKey = reader.ReadInt32();
                occupyMatch.awayClub.clubBase.division = reader.ReadByte();
                occupyMatch.awayClub.clubBase.clubName = reader.ReadString();

                occupyMatch.awayClub.clubBase.emblemKey = reader.ReadInt32();
                occupyMatch.awayClub.clubBase.nationNO = reader.ReadByte();
                occupyMatch.awayClub.clubBase.level = reader.ReadByte();

                occupyMatch.awayClub.party.partyPoint.point = reader.ReadInt64();
                occupyMatch.awayClub.party.partyPoint.win = reader.ReadInt32();
                occupyMatch.awayClub.party.partyPoint.draw = reader.ReadInt32();
                occupyMatch.awayClub.party.partyPoint.lose = reader.ReadInt32();

                // blindOpenCtn sits between the away party's points and its user count, so it must
                // be read here.
                occupyMatch.awayClub.blindOpenCtn = reader.ReadByte();
                byte nUserCount2 = reader.ReadByte();
                for (int i = 0; i < nUserCount2; i++)
                {
                    Club.OccupyUser user = new Club.OccupyUser();
                    user.fieldIdx = fieldIdx;   //요청 파티의 IDX
                    user.slotIdx = reader.ReadByte();
                    user.userKey = reader.ReadInt32();

                    user.divisionNo = reader.ReadByte();
                    user.userName = reader.ReadString();
                    user.authLevel = (ClubMemberLevel)reader.ReadByte();
                    user.teamNO = reader.ReadByte();
                    user.nationNO = reader.ReadByte();
                    user.overall = reader.ReadByte();
                    // Away users carry their blind info on the wire, while home users have it
                    // forced to 0 above.
                    user.btBlindInfo = reader.ReadByte();

                    user.rewardPoint.win = reader.ReadInt32();
                    user.rewardPoint.draw = reader.ReadInt32();
                    user.rewardPoint.lose = reader.ReadInt32();

                    // The try count is read and discarded only to advance the stream to the point
                    // fields.
                    reader.ReadInt32(); // nTryCount
                    user.point.point = reader.ReadInt64();
                    user.point.win = reader.ReadInt32();
                    user.point.draw = reader.ReadInt32();
                    user.point.lose = reader.ReadInt32();
                    user.isMyUser = false;
                    // Every away user is stamped with the away club key read before this loop.
                    user.clubKey = occupyMatch.awayClub.clubBase.clubKey;

                    occupyMatch.awayClub.party.users.Add(user);
                }
                // Both sides are handed over only after the whole body has been parsed, so a
                // failed result leaves the previous matchInfo untouched.
                clubMgr.occupyMgr.matchInfo.Setting(occupyMatch.homeClub, occupyMatch.awayClub);
            }
            return new Result(nResult);
        }

        public static Result OnSend_R_CLUB_OCCUPY_PARTYMATCH_NEW_MATCH(int stadiumID, int fieldIdx)
        {
            if (Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTYMATCH_NEW_MATCH) == false)
                return Result.Locked;
            WaitingUI.Active();

            var sender = netMgr.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTYMATCH_NEW_MATCH);
            // Both stadiumID and fieldIdx go out as Int32 here, while the detail, register and
            // change requests send the field as a single byte.
            sender.Serialize(stadiumID);
            sender.Serialize(fieldIdx);
            return sender.SendPacketCx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Only the result byte is consumed, and the success branch is empty, so the caller acts on
        /// the returned Result alone.
        /// </summary>
        public static Result OnRecv_A_CLUB_OCCUPY_PARTYMATCH_NEW_MATCH(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTYMATCH_NEW_MATCH);
            WaitingUI.Active(false);

            byte nResult = reader.ReadByte();
            if (nResult == 0)
            {

            }

            return new Result(nResult);
        }

        /// <summary>
        /// This event reply takes no lock and does not touch the waiting UI. It reads one byte as
        /// the field index and always returns OK.
        /// </summary>
        public static Result OnRecv_E_CLUB_OCCUPY_PARTYMATCH_NEW_MATCH(PacketRead reader, out int fieldIdx)
        {           
            fieldIdx = reader.ReadByte();
            return Result.OK;
        }

        /// <summary>
        /// 클럽 필드전적 데이터 요청
        /// </summary>
        public static Result OnSend_R_CLUB_OCCUPY_RECORD_CLUB(int prevRecord)
        {
            if (Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_RECORD_CLUB) == false)
                return Result.Locked;

            WaitingUI.Active();

            var sender = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_RECORD_CLUB);
            //몇주전 기록보기
            sender.Serialize((byte)prevRecord);
            return sender.SendPacketCx() ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// The first three header values are read and discarded. Each of the count records that
        /// follow becomes one OccupyUser holding a single rate entry. users is a fresh list even on
        /// failure, so the caller gets an empty list instead of null.
        /// </summary>
        public static Result OnRecv_A_CLUB_OCCUPY_RECORD_CLUB(PacketRead reader, out List<Club.OccupyUser> users)
        {
            Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_RECORD_CLUB);
            WaitingUI.Active(false);

            byte nResult = reader.ReadByte();
            users = new List<Club.OccupyUser>();
            if (nResult == 0)
            {
                //주간기록 키
                reader.ReadByte();
                //주간기록 기간
                reader.ReadInt32(); // recordTime
                //보상 포인트 구간
                reader.ReadByte(); // nRewardIndex
                //요청 결과 전체 맴버수
                byte nCount = reader.ReadByte();
                //누적 MVP 데이터
                for (int i = 0; i < nCount; ++i)
                {
                    var mvp = new Club.OccupyUser();

                    //기록은 수 값에 따라 몇개까지만 요청할 것인지 정해지기 때문에 찾아야만 한다!
                    mvp.userKey = reader.ReadInt32();
                    mvp.CopyTo(clubMgr.members.Find(mvp.userKey));

                    //기록 정보
                    int rateField = reader.ReadByte();
                    // OccupyRateInfo is created from the field byte, and its win, draw and lose
                    // Int32 values follow in that order.
                    var rate = new Club.OccupyRateInfo(rateField);
                    rate.win = reader.ReadInt32();
                    rate.draw = reader.ReadInt32();
                    rate.lose = reader.ReadInt32();
                    mvp.rateInfos.Add(rate);
                    mvp.rateInfos.SortByField();
                    users.Add(mvp);
                }
            }
            return new Result(nResult);
        }

        //---------------------------------------------------------------------

        /// <summary>
        /// 컬렉션 보상 요청
        /// </summary>
        public static Result OnSend_R_COLLECTION_REWARD(int collectionUID)
        {

            // Both checks run before the lock. A failure returns Result(0, 1001) when no
            // collection is found, or Result(0, 1002) when there are no cards. Nothing is locked
            // or sent on either path.
            CollectionData data = collectionMgr.GetMyCollectionInfo(collectionUID);
            if (data == null)
                return new Result(0, 1001);
            List<CollectionListItemData> list = data.GetCardInfo();
            if (list == null || list.Count == 0)
                return new Result(0, 1002);
            if (Packet.Lock(PROTOCOL_TYPE.R_COLLECTION_REWARD) == false)
                return Result.Locked;
            WaitingUI.Active();

            var sender = netMgr.PacketEx(PROTOCOL_TYPE.R_COLLECTION_REWARD);
            sender.Serialize(collectionUID);
            // The count goes out as one byte while the loop writes every card UID, so the count
            // matches the UIDs only for lists of up to 255 cards.
            sender.Serialize((byte)list.Count);
            for (int i = 0; i < list.Count; i++)
                sender.Serialize(list[i].InvenCardUID);
            return sender.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// The ref collectionUID is overwritten only on success. On failure, the caller's value is
        /// left as it was.
        /// </summary>
        public static Result OnRecv_A_COLLECTION_REWARD(PacketRead reader, ref int collectionUID)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_COLLECTION_REWARD);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();
            if (result == 0)
            {
                collectionUID = reader.ReadInt32();
                collectionMgr.SettingRewardCollection(collectionUID);

                //알림마크 갱신
                Manage.Utility.CheckNoticeMark_Collection();
            }

            return new Result(result);

        }


        /// <summary>
        /// 새로운 현재 접속자 데이터 요청
        /// </summary>
        public static Result OnSend_R_COMEBACK_USER_INFO()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_COMEBACK_USER_INFO) == false)
                return Result.Locked;
            WaitingUI.Active();

            var sender = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_COMEBACK_USER_INFO);
            // The comeback info request carries no body.
            return sender.SendPacketEx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_COMEBACK_USER_INFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_COMEBACK_USER_INFO);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();
            if (result == 0)
            {
                byte nStauts = reader.ReadByte();
                byte nTryMissionCnt = reader.ReadByte();
                byte nRecvMissionCnt = reader.ReadByte();
                byte nMillageCnt = reader.ReadByte();
                byte nMillageAmmount = reader.ReadByte();
                int nTime = reader.ReadInt32();
                // The login count is passed back from newDailyData itself, so Apply leaves it
                // unchanged. nTime is read last but passed third, ahead of the mission counts.
                newDailyData.Apply(nStauts, newDailyData.loginCnt, nTime, nTryMissionCnt, nRecvMissionCnt, nMillageCnt, nMillageAmmount);
            }

            return new Result(result);
        }

        public static Result OnRecv_E_COMEBACK_MISSION_CHECK(PacketRead reader)
        {
            // This event passes its single byte straight to the notice mark check, with no lock or
            // waiting UI.
            Manage.Utility.CheckNoticeMark_NewDailyMission(reader.ReadByte());
            return Result.OK;
        }


        /// <summary>
        /// 새로운 현재 접속자 미션 보상 요청
        /// </summary>
        public static Result OnSend_R_COMEBACK_MISSION_REWARD()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_COMEBACK_MISSION_REWARD) == false)
                return Result.Locked;
            WaitingUI.Active();

            var sender = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_COMEBACK_MISSION_REWARD);
            // The current mission value is sent as is, and its width comes from its own type.
            sender.Serialize(userBase.newDailyData.mission_Current);

            return sender.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// On success, this returns the reward item, refreshes the received mission count and
        /// notice mark, then applies the new point, cash and mileage balances. rewardItem is left
        /// unchanged on failure.
        /// </summary>
        public static Result OnRecv_A_COMEBACK_MISSION_REWARD(PacketRead reader, ref ItemUnitEx rewardItem)
        {

            Packet.Unlock(PROTOCOL_TYPE.R_COMEBACK_MISSION_REWARD);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();
            if (result == 0)
            {
                int nItemUID = reader.ReadInt32();
                int nItemCnt = reader.ReadInt32();
                rewardItem = new ItemUnitEx(nItemUID, nItemCnt);

                newDailyData.RefeshMissionRecvCnt();

                //알림마크 갱신.
                Manage.Utility.CheckNoticeMark_NewDailyMission(0);

                // The three balances follow the item fields as Int64 values, always in the order
                // point, cash, mileage.
                long point = reader.ReadInt64();
                long cash = reader.ReadInt64();
                long mileage = reader.ReadInt64();
                // InitPrevExchange runs before the three balance changes. Every balance-updating
                // reply in this file uses this same order.
                userBase.InitPrevExchange();
                userBase.Point_Change(point);
                userBase.Cash_Change(cash);
                userBase.Mileage_Change(mileage);

            }
            return new Result(result);
        }

        /// <summary>
        /// 미션 보상 정보 요청
        /// </summary>
        public static Result OnSend_R_DAILY_MISSION_INFO()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_DAILY_MISSION_INFO) == false)
                return Result.Locked;
            WaitingUI.Active();

            var sender = netMgr.PacketEx(PROTOCOL_TYPE.R_DAILY_MISSION_INFO);
            return sender.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// The leading result byte is read but not checked, so parsing always continues and the
        /// method always returns OK. Daily missions are reset first, rebuilt from the stream,
        /// sorted, and then followed by the event mission data.
        /// </summary>
        public static Result OnRecv_A_DAILY_MISSION_INFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_DAILY_MISSION_INFO);
            WaitingUI.Active(false);

            //일간미션만 넘어온다! 업적보상은 UserInfo 루틴에서 처리함!!!!
            reader.ReadByte();
            missionDailyMgr.ResetMissionDaily();

            byte nDailyMissionCount = reader.ReadByte();
            for (int i = 0; i < nDailyMissionCount; i++)
            {
                int nMissionUID = reader.ReadInt32();
                // Each daily mission record is a UID as Int32, followed by a money byte and a
                // count byte.
                byte nMoney = reader.ReadByte();
                byte nCount = reader.ReadByte();
                missionDailyMgr.ApplyDailyMission(nMissionUID, nMoney, nCount);
            }
            missionDailyMgr.SortDailyMission();

            byte nStatus = reader.ReadByte();
            byte nMoney2 = reader.ReadByte();          //이벤트 미션 수행 완료 보상 금액
            byte nCount2 = reader.ReadByte();          //이벤트 미션 수행 횟수
            int nExceptUID = reader.ReadInt32();
            int nSelectManagerUID = reader.ReadInt32();
            // The count is passed before the money, the reverse of read order: nMoney2 is read
            // first but becomes the third argument.
            missionDailyMgr.ApplyEventMissionData(nStatus, nCount2, nMoney2, nExceptUID, nSelectManagerUID);

            return Result.OK;
        }

        /// <summary>
        /// 완료된 미션 보상 요청
        /// </summary>
        public static Result OnSend_R_DAILY_MISSION_REWARD(List<int> nMissionUID)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_DAILY_MISSION_REWARD) == false)
                return Result.Locked;
            WaitingUI.Active();

            var sender = netMgr.PacketEx(PROTOCOL_TYPE.R_DAILY_MISSION_REWARD);
            // The count is narrowed to one byte while every UID is written, so the two only match
            // for lists of up to 255 missions.
            sender.Serialize((byte)nMissionUID.Count);
            for (int i = 0; i < nMissionUID.Count; i++)
                sender.Serialize(nMissionUID[i]);
            return sender.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// dailyMission is replaced with a new list before the result check, so the caller always
        /// receives a non-null list, which is empty on failure.
        /// </summary>
        public static Result OnRecv_A_DAILY_MISSION_REWARD(PacketRead reader, ref List<MissionDailyData> dailyMission)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_DAILY_MISSION_REWARD);
            WaitingUI.Active(false);

            dailyMission = new List<MissionDailyData>();

            byte result = reader.ReadByte();
            if (result == 0)
            {
                byte nCount;

                nCount = reader.ReadByte();
                for (int i = 0; i < nCount; i++)
                {
                    int nMissionUID = reader.ReadInt32();
                    //선택한 미션정보 가져온 후 완료
                    if(missionDailyMgr.CompleteDailyMission(nMissionUID))
                        dailyMission.Add(missionDailyMgr.GetMissionDailyData(nMissionUID));
                }
                // Sorting and the finish check run once, after every returned UID has been
                // processed.
                missionDailyMgr.SortDailyMission();   
                missionDailyMgr.CheckFinishMission();

                // The reward item list is read only to reach the event mission status. Its values
                // are dropped.
                nCount = reader.ReadByte();
                for (int i = 0; i < nCount; i++)
                {
                    reader.ReadInt32(); // nItemUID
                    reader.ReadInt32(); // nItemCnt
                }

                byte nStatus = reader.ReadByte();
                byte nCount2 = reader.ReadByte();
                // This overload takes only the status and count. This reply sends no money, except
                // UID or selected manager.
                missionDailyMgr.ApplyEventMissionData(nStatus, nCount2);


                long point = reader.ReadInt64();
                long cash = reader.ReadInt64();
                long mileage = reader.ReadInt64();
                userBase.InitPrevExchange();
                userBase.Point_Change(point);
                userBase.Cash_Change(cash);
                userBase.Mileage_Change(mileage);
            }
            return new Result(result);
        }

        /// <summary>
        /// 완료된 이벤트미션 보상 요청
        /// </summary>
        public static Result OnSend_R_DAILY_MISSION_EVENT_REWARD()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_DAILY_MISSION_EVENT_REWARD) == false)
                return Result.Locked;
            WaitingUI.Active();

            var sender = netMgr.PacketEx(PROTOCOL_TYPE.R_DAILY_MISSION_EVENT_REWARD);
            return sender.SendPacketEx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_DAILY_MISSION_EVENT_REWARD(PacketRead reader, ref ItemUnitEx item)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_DAILY_MISSION_EVENT_REWARD);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();
            if (result == 0)
            {
                int nItemUID = reader.ReadInt32();
                int nItemCnt = reader.ReadInt32();
                // The item is set only on success. Otherwise the caller's ref value is kept.
                item = new ItemUnitEx(nItemUID, nItemCnt);

                // The event mission is marked complete before the balances are read, and this does
                // not depend on those values.
                missionDailyMgr.CompleteEventMission();

                long point = reader.ReadInt64();
                long cash = reader.ReadInt64();
                long mileage = reader.ReadInt64();
                userBase.InitPrevExchange();
                userBase.Point_Change(point);
                userBase.Cash_Change(cash);
                userBase.Mileage_Change(mileage);
            }
            return new Result(result);
        }

        /// <summary>
        /// Daily Mission 알림 패킷
        /// </summary>
        public static Result OnRecv_E_DAILY_MISSION_CHECK(PacketRead reader, ref int nMissionUID)
        {
            // The mission UID is read and the notice mark refreshed before validation, so even a
            // UID of 0 refreshes the mark.
            nMissionUID = reader.ReadInt32();
            //알림마크 갱신.
            Manage.Utility.CheckNoticeMark_DailyMission(noticeMarkMgr.GetNotiData(NoticeType.DailyMission), 1);

            // A UID of 0 or below returns Result(0, 1001), while any positive UID returns OK. For
            // example, -5 gives the error and 12 gives OK.
            return 0 >= nMissionUID ? new Result(0, 1001) : Result.OK;
        }


        /// <summary>
        /// 팀카드 아이템 장착 or 해제 요청( 장착하지 않음 : eqBaseUID == 0 )
        /// </summary>
        public static Result OnSend_R_TEAMCARD_EQUIP_ITEM(int pBaseUID, int eqBaseUID)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_EQUIP_ITEM) == false)
                return Result.Locked;
            WaitingUI.Active();

            var sender = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_EQUIP_ITEM);

            // Both base UIDs are sent as Int32, target first and then the item.
            sender.Serialize(pBaseUID);
            sender.Serialize(eqBaseUID);

            return sender.SendPacketEx() ? Result.OK : Result.Failed;
        }


        #region 게임모드 로비
        public static Result OnSend_R_GAMEMODE_LOBBY_INFO(byte isExistSeasonData)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_GAMEMODE_LOBBY_INFO) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            var sender = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_GAMEMODE_LOBBY_INFO);
            // The flag is sent unchanged as a single byte.
            sender.Serialize(isExistSeasonData);
            return sender.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// The versus, homerun and turn versus summaries, in that order, then the season's, which
        /// the server sends only to a client that asked without one (isExistSeasonData 0).
        /// </summary>
        public static Result OnRecv_A_GAMEMODE_LOBBY_INFO(PacketRead reader, ref GameModeLobbyInfo info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_GAMEMODE_LOBBY_INFO);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();
            if (result == 0)
            {
                // isPlaying is read as a Boolean and modeType is cast from one byte. Every later
                // field depends on these widths.
                info.versusInfo.isPlaying = reader.ReadBoolean();
                info.versusInfo.modeType = (Versus.eModeType)reader.ReadByte();
                info.versusInfo.actionRanking = reader.ReadInt32();
                info.versusInfo.simulRanking = reader.ReadInt32();
                info.versusInfo.nActionRankPoint = reader.ReadInt32();
                info.versusInfo.nSimulRankPoint = reader.ReadInt32();
                info.versusInfo.isActionEvent = reader.ReadByte();
                info.versusInfo.isSimulEvent = reader.ReadByte();

                info.homerunInfo.nRank = reader.ReadInt32();
                info.homerunInfo.nPoint = reader.ReadInt64();
                info.homerunInfo.isEvent = reader.ReadByte();

                info.turnVersusInfo.btTurnCount = reader.ReadByte();
                info.turnVersusInfo.nActivePoint = reader.ReadInt32();
                info.turnVersusInfo.isEvent = reader.ReadByte();

                // This branch depends on the local isInitialzed flag, so that flag must agree with
                // the isExistSeasonData sent in the request. Otherwise the reader and the reply
                // disagree on whether seven more bytes follow. C# evaluates the arguments left to
                // right, so the bytes map to the parameters in stream order.
                if (seasonMgr.lobbyInfo.isInitialzed == false)
                {
                    seasonMgr.lobbyInfo.SetLobbyInfo(reader.ReadByte(), reader.ReadByte(), reader.ReadByte(), reader.ReadByte(), reader.ReadByte(), reader.ReadByte(), reader.ReadByte());
                }
            }
            return new Result(result);
        }
        #endregion

        #region 미션 로비
        public static Result OnSend_R_MISSION_LOBBY_INFO()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_MISSION_LOBBY_INFO) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            var sender = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_MISSION_LOBBY_INFO);
            return sender.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// The bosses now out: mini boss, field boss and club field boss.
        /// </summary>
        public static Result OnRecv_A_MISSION_LOBBY_INFO(PacketRead reader, out int miniBossID, out int fieldBossID, out int clubFieldBossID)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_MISSION_LOBBY_INFO);
            WaitingUI.Active(false);

            // All three IDs default to 0 when the result is nonzero.
            miniBossID = 0;
            fieldBossID = 0;
            clubFieldBossID = 0;

            byte result = reader.ReadByte();
            if (result == 0)
            {
                miniBossID = reader.ReadInt32();
                fieldBossID = reader.ReadInt32();
                clubFieldBossID = reader.ReadInt32();
            }
            return new Result(result);
        }
        #endregion

        #region 명예의 전당
        public static Result OnSend_R_HOF_LIST()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_HOF_LIST) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            var sender = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_HOF_LIST);
            return sender.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// The week, its remaining time, then per hall of fame type the user's and the top
        /// ranker's record (team ID -1 marks the user's).
        /// </summary>
        public static Result OnRecv_A_HOF_LIST(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_HOF_LIST);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();
            if (result == 0)
            {
                // Clearing happens only on success, so a failed reply leaves the previous hall of
                // fame data in place.
                halloffameMgr.Clear();
                halloffameMgr.Weekly = reader.ReadInt32();
                // The remaining time is read as an Int32 and passed straight to Active.
                halloffameMgr.WekklyRankExpireTime.Active(reader.ReadInt32());

                // The count is a single byte. Each record holds a type byte, key Int32, value
                // Int64, rank Int32, team name and team ID.
                int count = reader.ReadByte();
                for (int i = 0; i < count; ++i)
                {
                    int type = reader.ReadByte();
                    int key = reader.ReadInt32();
                    long value = reader.ReadInt64();
                    int rank = reader.ReadInt32();
                    string teamName = reader.ReadString();
                    int teamID = reader.ReadInt32();
                    halloffameMgr.ApplyData(type, key, value, rank, teamName, teamID);
                }
            }
            return new Result(result);
        }

        public static Result OnSend_R_HOF_RANK(byte type, int UID, int weekly)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_HOF_RANK) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            var sender = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_HOF_RANK);
            sender.Serialize(type);
            sender.Serialize(UID);
            sender.Serialize(weekly);
            return sender.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// The ranking asked for (type, hall of fame UID and week) and its rankers.
        /// </summary>
        public static Result OnRecv_A_HOF_RANK(PacketRead reader, out HofRankTypeInfo info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_HOF_RANK);
            WaitingUI.Active(false);

            // info stays null on failure, so callers must check the Result before using it.
            info = null;

            byte result = reader.ReadByte();
            if (result == 0)
            {
                info = new HofRankTypeInfo();
                info.type = (HallofFameManager.TYPE)reader.ReadByte();
                info.subType = reader.ReadInt32();
                // The week is not stored on info. It is passed only to ApplyRankingPlayer.
                int weekly = reader.ReadInt32();

                // The ranker list is read inline, and subType is stamped as the type on every
                // ranker record.
                halloffameMgr.ApplyRankingPlayer(weekly, info.subType, OnRead_HOF_RANKERs(reader, info.subType));
            }
            return new Result(result);
        }

        /// <summary>
        /// Reads a one-byte count, then that many fixed-layout ranker records, presizing the list
        /// to the count. A_HOF_RANK and E_HOF_REWARD share this layout, so a change here affects
        /// both.
        /// </summary>
        static List<HallofFameRankingData> OnRead_HOF_RANKERs(PacketRead reader, int type)
        {
            int count = reader.ReadByte();
            List<HallofFameRankingData> list = new List<HallofFameRankingData>(count);
            for (int i = 0; i < count; ++i)
            {
                int rank = reader.ReadInt32();
                int team = reader.ReadInt32();
                string name = reader.ReadString();
                long value = reader.ReadInt64();
                int division = reader.ReadByte();
                int userKey = reader.ReadInt32();
                int nation = reader.ReadByte();
                list.Add(new HallofFameRankingData(type, rank, team, name, value, division, userKey, nation));
            }
            return list;
        }

        /// <summary>
        /// 명예의 전당 보상: the rankings rewarded, each with its reward.
        /// </summary>
        public static Result OnRecv_E_HOF_REWARD(PacketRead reader, ref List<HallofFameRankingData> infos)
        {
            // infos is replaced only on success, and the caller's list is kept on failure.
            byte result = reader.ReadByte();
            if (result == 0)
            {
                int count = reader.ReadByte();
                // The capacity is the number of rankings, but each ranking adds all of its
                // rankers. For example, rankings with 3 and 1 rankers give 4 entries, and the list
                // grows past its capacity of 2.
                infos = new List<HallofFameRankingData>(count);
                for (int i = 0; i < count; ++i)
                {
                    // Here the ranking type is an Int32, while A_HOF_RANK reads its type as a
                    // single byte.
                    int type = reader.ReadInt32();
                    List<HallofFameRankingData> ranker = OnRead_HOF_RANKERs(reader, type);
                    // The reward follows its ranker list on the wire and is copied onto every
                    // ranker of that ranking.
                    int reward = reader.ReadInt32();
                    foreach (HallofFameRankingData data in ranker)
                    {
                        data.reward = reward;
                        infos.Add(data);
                    }
                }
            }
            return new Result(result);
        }
        #endregion
    }
}
