/*
 * Client-side club protocol: each request method locks its protocol type with Packet.Lock, usually
 * shows the waiting UI, writes its arguments into a PacketWriter taken from NetworkManager and
 * sends it, and the matching reply handler unlocks the same type, hides the waiting UI and reads a
 * result byte. When the result is one of the codes a handler accepts, it reads the rest of the
 * body field by field in a fixed order and stores it in the shared clubMgr and userBase state or
 * in out parameters for the caller. The reader carries no field tags, so each handler must read
 * exactly the widths and order the server writes, including fields it throws away. Notice senders
 * (N_) and event handlers (E_) take no lock and leave the waiting UI alone. OnRead_ClubDetail is
 * the one shared parser for the club record that several replies embed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Net
{
   
    /// <summary>
    /// The Class of Net.Protocol
    /// </summary>
    public static partial class GProtocol
    {
        /// <summary>
        /// Handles the reply to OnSend_R_CLUB_JOIN_SEND_CANCEL, since it releases that request's
        /// lock; the club key is read for every result code, so the reply carries it whether the
        /// cancel worked or not.
        /// </summary>
        public static Result OnSend_A_CLUB_JOIN_SEND_CANCEL(PacketRead reader, out int clubKey)
        {
            // Releases the lock taken by the matching send; until this runs, another cancel
            // request returns Result.Locked without sending.
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_JOIN_SEND_CANCEL);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();
            clubKey = reader.ReadInt32();

            return new Result(result);
        }


        /// <summary>
        /// Asks for one page of the join applications sent to the user's club; the body is the
        /// caller's authority level and then the page number, one byte each.
        /// </summary>
        public static Result OnSend_R_CLUB_JOIN_RECV_INFO(byte authLevel, byte pageNO)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_INFO))
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter writer =
                Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize(authLevel);
            writer.Serialize(pageNO);

            // A false from SendPacketEx becomes Result.Failed; otherwise the request is out and
            // the reply handler below finishes the exchange.
            return writer.SendPacketEx(false) == false ? Result.Failed : Result.OK;
        }
        /// <summary>
        /// Reads one page of join applicants into clubMgr.waitingUsers; result codes 0 and 4 both
        /// carry a page, and any other code leaves pageNO at 0 and the list as it was.
        /// </summary>
        public static Result OnRecv_A_CLUB_JOIN_RECV_INFO(PacketRead reader, out byte pageNO)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_INFO);
            WaitingUI.Active(false);

            pageNO = 0;

            byte result = reader.ReadByte();

            if (result == 0 || result == 4)
            {
                pageNO = reader.ReadByte();

                int messangerCount = reader.ReadByte();
                // The list is cleared before filling, so it holds only the page just received
                // rather than adding pages together.
                clubMgr.waitingUsers.Clear();

                // The count on the wire is one byte, so a page holds at most 255 applicants; each
                // is read as key, division, name, team, nation, introduction and overall, in that
                // order.
                for (int idx = 0; idx < messangerCount; ++idx)
                {
                    Club.User add = new Club.User();

                    add.userKey = reader.ReadInt32();
                    add.divisionNo = reader.ReadByte();
                    add.userName = reader.ReadString();
                    add.teamNO = reader.ReadByte();
                    add.nationNO = reader.ReadByte();
                    add.introduce = reader.ReadString();
                    add.overall = reader.ReadByte();

                    clubMgr.waitingUsers.Add(add);
                }

                // The pending-application count trails the list and overwrites the local count, so
                // the badge follows the server's figure after every page.
                clubMgr.joinRecvCount = reader.ReadByte();
            }

            return new Result(result);
        }


        /// <summary>
        /// Accepts one applicant: the applicant's key goes first, then the caller's authority
        /// level, which is the reverse of the order used by the deny request.
        /// </summary>
        public static Result OnSend_R_CLUB_JOIN_RECV_CONFIRM(int userKey, byte authLevel)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_CONFIRM))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer =
                Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_CONFIRM, PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize(userKey);
            writer.Serialize(authLevel);

            return writer.SendPacketEx(false) == false ? Result.Failed : Result.OK;
        }
        /// <summary>
        /// On acceptance the applicant moves from the waiting list into the member list, and
        /// JoinUserIndex returns that user's key; every other result leaves it at 0.
        /// </summary>
        public static Result OnRecv_A_CLUB_JOIN_RECV_CONFIRM(PacketRead reader, out int JoinUserIndex)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_CONFIRM);
            WaitingUI.Active(false);

            JoinUserIndex = 0;

            byte result = reader.ReadByte();
            // The user key is read for every result code, before the switch, so all the cases
            // below can use it.
            int userKey = reader.ReadInt32();   // userKey

            switch (result)
            {
                case 0:     // 가입 승인

                    // Result 0 carries the new member's name, team, nation and level after the
                    // key; the applicant entry is dropped first so the same user is not listed as
                    // waiting and joined.
                    clubMgr.waitingUsers.Remove(userKey);

                    Club.User add = new Club.User();

                    add.userKey = userKey;
                    add.userName = reader.ReadString();
                    add.teamNO = reader.ReadByte();
                    add.nationNO = reader.ReadByte();
                    add.authLevel = (ClubMemberLevel)reader.ReadByte();
                    // A freshly accepted member starts with no weekly contribution.
                    add.weekEXP = 0;

                    JoinUserIndex = add.userKey;

                    // Removing by key before adding keeps a single member entry per user even if
                    // one was already present.
                    clubMgr.userClub.members.Remove(add.userKey);
                    clubMgr.userClub.members.Add(add);

                    // The pending count is clamped at zero: with joinRecvCount 0 the result stays
                    // 0 rather than going to -1.
                    clubMgr.joinRecvCount = Mathf.Max(0, clubMgr.joinRecvCount - 1);
                    break;

                // 가입 승인 실패
                case 2:     // 이미 가입된 유저(다른 클럽에 가입했을 경우)
                // These failure codes carry no further fields; the applicant is still taken off
                // the waiting list and the count lowered, and any other code changes nothing.
                case 5:     // Full
                case 7:     // 취소된 신청
                    clubMgr.waitingUsers.Remove(userKey);
                    clubMgr.joinRecvCount = Mathf.Max(0, clubMgr.joinRecvCount - 1);
                    break;
            }

            return new Result(result);
        }


        /// <summary>
        /// Refuses several applicants in one request: the authority level, then a one-byte count,
        /// then each key as a 32-bit integer; the list must hold at most 255 keys for the byte
        /// count to match.
        /// </summary>
        public static Result OnSend_R_CLUB_JOIN_RECV_DENY(List<int> userKeys, byte authLevel)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_DENY))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer =
                Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_DENY, PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize(authLevel);

            writer.Serialize((byte)userKeys.Count);

            for (int idx = 0; idx < userKeys.Count; ++idx)
                writer.Serialize(userKeys[idx]);

            return writer.SendPacketEx(false) == false ? Result.Failed : Result.OK;
        }
        /// <summary>
        /// For codes 0, 2 and 6 the server sends back the keys it handled, and each is dropped from
        /// the waiting list; other codes carry no list and change nothing.
        /// </summary>
        public static Result OnRecv_A_CLUB_JOIN_RECV_DENY(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_DENY);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();

            switch (result)
            {
                case 0:     // 성공
                case 2:     // 이미 가입된 사용자였음(다른 클럽에 가입?)
                case 6:     // 가입신청 취소된 사용자
                    {
                        int count = reader.ReadByte();      // 받은 userKeys의 길이
                        for (int id = 0; id < count; ++id)
                        {
                            int userKey = reader.ReadInt32();
                            clubMgr.waitingUsers.Remove(userKey);
                        }

                        // The pending count drops by the number of keys returned, clamped at zero:
                        // a count of 3 with 5 keys returned ends at 0.
                        clubMgr.joinRecvCount = Mathf.Max(0, clubMgr.joinRecvCount - count);
                    }

                    break;
            }

            return new Result(result);
        }


        /// <summary>
        /// Invites a user to the club by name; the name is the only field in the body.
        /// </summary>
        public static Result OnSend_R_CLUB_INVITE_SEND(string friendName)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_INVITE_SEND))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_INVITE_SEND
                , PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize(friendName);

            return writer.SendPacketEx(false) == false ? Result.Failed : Result.OK;
        }
        /// <summary>
        /// The invited name comes back only with result 0; otherwise friendName stays null.
        /// </summary>
        public static Result OnRecv_A_CLUB_INVITE_SEND(PacketRead reader, out string friendName)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_INVITE_SEND);
            WaitingUI.Active(false);

            friendName = null;

            byte result = reader.ReadByte();

            if (result == 0)
                friendName = reader.ReadString();

            return new Result(result);
        }


        /// <summary>
        /// Asks for the club invitations this user has received; the request has no body.
        /// </summary>
        public static Result OnSend_R_CLUB_INVITE_RECV_INFO()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_INVITE_RECV_INFO))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_INVITE_RECV_INFO
                    , PACKET_ENCRYPT_TYPE.pET_NONE);

            return writer.SendPacketEx(false) == false ? Result.Failed : Result.OK;
        }
        /// <summary>
        /// Builds a fresh SearchResultInfo from the reply and returns it through resultInfo;
        /// clubMgr is not changed, and on a non-zero result resultInfo stays null.
        /// </summary>
        public static Result OnRecv_A_CLUB_INVITE_RECV_INFO(PacketRead reader, out SearchResultInfo resultInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_INVITE_RECV_INFO);
            WaitingUI.Active(false);

            resultInfo = null;

            byte result = reader.ReadByte();

            if (result == 0)
            {
                resultInfo = new SearchResultInfo();

                resultInfo.joinSendCount = reader.ReadByte();
                resultInfo.inviteColunt = reader.ReadByte();

                int count = reader.ReadByte();
                // Each entry is a full club record from OnRead_ClubDetail followed by that club's
                // five buff slot IDs.
                resultInfo.lstSearch = new List<Club.ClubSearch>(count);
                for (int idx = 0; idx < count; ++idx)
                {
                    Club.ClubSearch search = new Club.ClubSearch(null);

                    OnRead_ClubDetail(reader, ref search.clubBase);

                    if (null == search || null == search.clubBase)
                        return new Result(result, 1001);

                    // The buff set is sized from the club level before any slot is filled, so
                    // Initialize has to run before the Equip calls.
                    search.buffs.Initialize(search.clubBase.level);
                    // The slot count is fixed at five and is not sent, so the reader and the
                    // server must agree on it; every slot is equipped with a count of 0.
                    for (int sdx = 0; sdx < 5; ++sdx)
                    {
                        int uID = reader.ReadInt32();
                        search.buffs.Equip(sdx, uID, 0);
                    }

                    resultInfo.lstSearch.Add(search);
                }
            }

            return new Result(result);
        }


        /// <summary>
        /// Asks to leave the current club; the request has no body.
        /// </summary>
        public static Result OnSend_R_CLUB_QUIT()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_QUIT))
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter writer =
                Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_QUIT, PACKET_ENCRYPT_TYPE.pET_NONE);

            return writer.SendPacketEx(false) == false ? Result.Failed : Result.OK;
        }
        /// <summary>
        /// On success QuitClubIndex reports the key of the club just left and OnLeaveClub updates
        /// the local club state; any other result leaves QuitClubIndex at 0.
        /// </summary>
        public static Result OnRecv_A_CLUB_QUIT(PacketRead reader, out int QuitClubIndex)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_QUIT);
            WaitingUI.Active(false);

            QuitClubIndex = 0;

            byte result = reader.ReadByte();

            if (result == 0)
            {
                // The key is taken before OnLeaveClub runs, so it comes from the club state as it
                // was before leaving was processed.
                QuitClubIndex = clubMgr.userClub.clubBase.clubKey;

                clubMgr.OnLeaveClub();
            }

            return new Result(result);
        }


        /// <summary>
        /// Asks to expel a member: the member's key, then the caller's own authority level.
        /// </summary>
        public static Result OnSned_R_CLUB_MEMBER_EXPEL(int userKey, byte myAuthLevel)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_MEMBER_EXPEL))
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter writer =
                Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_MEMBER_EXPEL, PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize(userKey);
            writer.Serialize(myAuthLevel);

            return writer.SendPacketEx(false) == false ? Result.Failed : Result.OK;
        }
        /// <summary>
        /// On success removes the expelled member and returns their name and key; the name comes
        /// from the local member list, so it has to be looked up before the removal.
        /// </summary>
        public static Result OnRecv_A_CLUB_MEMBER_EXPEL(PacketRead reader, out string userName, out int ExpelUserIndex)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_MEMBER_EXPEL);
            WaitingUI.Active(false);

            userName = null;
            ExpelUserIndex = 0;

            byte result = reader.ReadByte();

            if (result == 0)      // 성공
            {
                int userKey = reader.ReadInt32();      // userKey

                Club.User user = clubMgr.userClub.members.Find(userKey);
                // If the key is not in the local list, the handler returns Failed before reading
                // the club point that follows, and the member list is left unchanged.
                if(null == user)
                    return Result.Failed;
                
                userName = user.userName;
                ExpelUserIndex = userKey;

                clubMgr.userClub.members.Remove(userKey);

                // A club point follows the key; it is applied only when it is zero or more, so -1
                // leaves clubPoint as it was while 0 sets it to 0.
                long v = reader.ReadInt64();

                if (-1L < v)
                    clubMgr.userClub.clubBase.clubPoint = v;
            }

            // This reply builds its Result with an explicit second value of 0, while the error
            // paths elsewhere in this class pass 1001.
            return new Result(result, 0);
        }
        /// <summary>
        /// Event sent to a user who has been expelled, with no lock and no waiting UI; the user key
        /// in the body is read only to move past it.
        /// </summary>
        public static Result OnRecv_E_CLUB_EXPELLED(PacketRead reader)
        {
            reader.ReadInt32();      // userKey

            // 강제퇴출
            if (clubMgr.OnLeaveClub())
            {
                // OnExpelClub runs only when OnLeaveClub reports true; otherwise the handler
                // returns Failed and calls nothing more.
                clubMgr.OnExpelClub(true);
                return Result.OK;
            }

            return Result.Failed;
        }


        /// <summary>
        /// Changes a member's authority: the caller's own level, then the target's key, then the
        /// new level.
        /// </summary>
        public static Result OnSend_R_CLUB_MEMBER_LEVEL_CHANGE(byte myAuthLevel, int userKey, byte authLevel)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_MEMBER_LEVEL_CHANGE))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer =
                Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_MEMBER_LEVEL_CHANGE, PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize(myAuthLevel);
            writer.Serialize(userKey);
            writer.Serialize(authLevel);

            return writer.SendPacketEx(false) == false ? Result.Failed : Result.OK;
        }
        /// <summary>
        /// Result 0 carries the target's key, the caller's own new level and the target's new
        /// level, in that order; result 2 reports that the target left the club instead.
        /// </summary>
        public static Result OnRecv_A_CLUB_MEMBER_LEVEL_CHANGE(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_MEMBER_LEVEL_CHANGE);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();

            switch (result)
            {
                case 0:
                    Int32 accountKey = reader.ReadInt32();  // accountKey
                    Byte myLevel = reader.ReadByte();       // 클럽권한 변경 대상이 내 계정이라면 레벨
                    Byte userLevel = reader.ReadByte();     // 클럽권한 변경 대상

                    // The target is looked up in userClub.members, and when found its level is
                    // changed through clubMgr.members.
                    Club.User user = clubMgr.userClub.members.Find(accountKey);

                    if (null != user)
                        clubMgr.members.AuthLevelChange(accountKey, (ClubMemberLevel)userLevel);
                    // The caller's own level is updated only when it differs from the value sent,
                    // which covers the case where the change also moved the caller.
                    Club.User info = clubMgr.myMemberInfo;

                    if (null != info && (byte)info.authLevel != myLevel)
                        clubMgr.members.AuthLevelChange(info.userKey, (ClubMemberLevel)myLevel);
                    break;

                case 2: // CLUB_UPDATE_MEMBER_QUIT
                    Int32 QuitMemberKey = reader.ReadInt32();  // accountKey

                    // After the departed member is removed, the member count is recomputed from
                    // the list length rather than decreased.
                    clubMgr.members.Remove(QuitMemberKey);

                    clubMgr.clubBase.curMemberCnt = (uint)clubMgr.members.length;
                    break;
            }

            return new Result(result);
        }


        /// <summary>
        /// Claims the daily club attendance; the request has no body.
        /// </summary>
        public static Result OnSend_R_CLUB_ATTENDANCE_RECV()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_ATTENDANCE_RECV))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer =
                Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_ATTENDANCE_RECV, PACKET_ENCRYPT_TYPE.pET_NONE);

            return writer.SendPacketEx(false) == false ? Result.Failed : Result.OK;
        }
        /// <summary>
        /// Results 0 and 2 both carry the attendance record and set the reward out parameters; only
        /// result 0 carries the balance block after it, so for 2 reading stops once the record is
        /// done.
        /// </summary>
        public static Result OnRecv_A_CLUB_ATTENDANCE_RECV(PacketRead reader, out int RewardCP, out int RewardExp)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_ATTENDANCE_RECV);
            WaitingUI.Active(false);

            RewardCP = 0;
            RewardExp = 0;

            byte result = reader.ReadByte();
            if (result == 0 || result == 2)
            {
                byte month = reader.ReadByte();
                byte day = reader.ReadByte();
                // These three fields are read and thrown away so that the reader reaches the
                // experience and club point fields that follow.
                reader.ReadByte(); // clubInit
                reader.ReadInt32(); // DailyID
                reader.ReadInt32(); // clubID
                int exp = reader.ReadInt32();
                int clubPoint = reader.ReadInt32();

                clubMgr.dailyCheck.month = month;
                clubMgr.dailyCheck.day = day;
                RewardExp = exp;
                RewardCP = clubPoint;
                // Apply runs only after both month and day are set.
                clubMgr.dailyCheck.Apply();
            }

            // The balance block is six 64-bit values: club experience, action point and club point
            // for the club, then point, cash and mileage for the user.
            if (result == 0)
            {
                // 포인트 및 클럽 정보
                long clubExp = reader.ReadInt64();
                long actionPoint = reader.ReadInt64();
                long clubPoint = reader.ReadInt64();

                long point = reader.ReadInt64();
                long cash = reader.ReadInt64();
                long mileage = reader.ReadInt64();

                clubMgr.clubBase.clubExp = clubExp;
                clubMgr.clubBase.actionPoint = actionPoint;
                clubMgr.clubBase.clubPoint = clubPoint;

                // InitPrevExchange is called before the three currency setters, the same order the
                // mission reward handler uses.
                userBase.InitPrevExchange();
                userBase.Point_Change(point);
                userBase.Cash_Change(cash);
                userBase.Mileage_Change(mileage);
            }

            return new Result(result);
        }


        /// <summary>
        /// Asks to raise the club to the given level; the level is the only field.
        /// </summary>
        public static Result OnSend_R_CLUB_LEVELUP(byte clubLevel)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_LEVEL_UP))
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter writer =
                Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_LEVEL_UP, PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize(clubLevel);

            return writer.SendPacketEx(false) == false ? Result.Failed : Result.OK;
        }
        /// <summary>
        /// On success stores the new level and member cap; the cap is read as a 32-bit value here,
        /// while OnRead_ClubDetail reads it as one byte.
        /// </summary>
        public static Result OnRecv_A_CLUB_LEVELUP(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_LEVEL_UP);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();

            if (result == 0)
            {
                clubMgr.userClub.clubBase.level = reader.ReadByte();      // 클럽 레벨
                clubMgr.userClub.clubBase.maxMemberCnt = reader.ReadUInt32();  // 최대 인원수
                // The level-up cost is read only to consume it and is not stored.
                reader.ReadInt32();      // 레벨업 비용
            }

            return new Result(result);
        }


        /// <summary>
        /// Asks for the club's daily and weekly missions; the request has no body.
        /// </summary>
        public static Result OnSend_R_CLUB_MISSION_INFO()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_MISSION_INFO))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer =
                Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_MISSION_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);

            return writer.SendPacketEx(false) == false ? Result.Failed : Result.OK;
        }
        /// <summary>
        /// Replaces clubMgr.mission on result 0: it clears, starts the two reset timers from UTC
        /// times, then reads the daily list and the weekly list, each with a one-byte count.
        /// </summary>
        public static Result OnRecv_A_CLUB_MISSION_INFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_MISSION_INFO);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();

            if (result == 0)
            {
                // Clear runs before anything is added, so missions from an earlier reply do not
                // stay in the lists.
                clubMgr.mission.Clear();

                int dayUTCTime = reader.ReadInt32();
                int weekUTCTime = reader.ReadInt32();

                clubMgr.mission.dayTimer.Active(dayUTCTime);
                clubMgr.mission.weeklyTimer.Active(weekUTCTime);

                byte countOfDaily = reader.ReadByte();
                for (int idx = 0; idx < countOfDaily; ++idx)
                {
                    Club.MissionDailyData data = new Club.MissionDailyData();
                    data.uID = reader.ReadInt32();
                    // Daily progress is one byte, while weekly progress below is a 32-bit integer;
                    // the two widths must match the wire.
                    data.condition = reader.ReadByte();
                    data.btRecv = reader.ReadByte();

                    // An entry whose Setting call fails is logged and left out, and the loop goes
                    // on, since its three fields have already been read.
                    if (data.Setting())
                        clubMgr.mission.AddDaily(data);
                    else
                    {
                        // Debug.Break pauses the Unity Editor at a bad entry so it can be
                        // inspected.
                        Debug.Break();
                        Debug.LogErrorFormat("Club Mission Data is Not Fine !! - uID : {0}", data.uID);
                    }
                }

                // The daily list is sorted once all its entries are in, before the weekly count is
                // read.
                clubMgr.mission.SortDailyMission();

                byte countOfWeekly = reader.ReadByte();
                for (int idx = 0; idx < countOfWeekly; ++idx)
                {
                    Club.MissionWeeklyData data = new Club.MissionWeeklyData();
                    data.uID = reader.ReadInt32();
                    data.condition = reader.ReadInt32();
                    data.btRecv = reader.ReadByte();

                    if (data.Setting())
                        clubMgr.mission.AddWeekly(data);
                    else
                    {
                        Debug.Break();
                        Debug.LogErrorFormat("Club Mission Data is Not Fine !! - uID : {0}", data.uID);
                    }
                }

                clubMgr.mission.SortWeeklyMission();
            }
            return new Result(result);
        }


        /// <summary>
        /// Claims rewards for the listed daily missions: a one-byte count, then each ID as a 32-bit
        /// integer, so the list must hold at most 255 IDs.
        /// </summary>
        public static Result OnSend_R_CLUB_MISSION_REWARD(List<int> dailyUIDs)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_MISSION_REWARD))
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_MISSION_REWARD,
                PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize((byte)dailyUIDs.Count);
            for (int idx = 0; idx < dailyUIDs.Count; ++idx)
                writer.Serialize(dailyUIDs[idx]);

            return writer.SendPacketEx(false) == false ? Result.Failed : Result.OK;
        }
        /// <summary>
        /// Returns the claimed IDs and the experience and item rewards looked up for them, sets the
        /// club and user balances from the reply, and reads the trailing item list only to consume
        /// it.
        /// </summary>
        public static Result OnResv_A_CLUB_MISSION_REWARD(PacketRead reader
            , out List<int> dailyUIDs, out List<Club.MissionReward> rewards, out List<Club.MissionReward> exps, out int RewardCP, out int RewardExp)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_MISSION_REWARD);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();

            // The lists are created before the result is checked, so the out parameters are empty
            // lists, not null, when the claim fails.
            dailyUIDs = new List<int>();
            rewards = new List<Club.MissionReward>();
            exps = new List<Club.MissionReward>();

            RewardCP = 0;
            RewardExp = 0;

            if (result == 0)
            {
                byte count = reader.ReadByte();
                for (int idx = 0; idx < count; ++idx)
                {
                    int uID = reader.ReadInt32();
                    dailyUIDs.Add(uID);
                }

                // This loop reads nothing from the packet; it looks each ID up in
                // MissionClubDailyTBL, and IDs missing from the table are skipped, so exps and
                // rewards can be shorter than dailyUIDs and their indices need not line up.
                for (int idx = 0; idx < count; ++idx)
                {
                    MissionClubData dailyData = MissionClubDailyTBL.GetData(dailyUIDs[idx]);
                    if (null == dailyData)
                        continue;

                    int expUID = dailyData.expUID;
                    int expCount = dailyData.expCount;
                    int rewardUID = dailyData.rewardUID;
                    int rewardCount = dailyData.rewardCount;

                    exps.Add(new Club.MissionReward(expUID, expCount));
                    rewards.Add(new Club.MissionReward(rewardUID, rewardCount));
                }

                // The totals come after the ID list: contribution and club point, three counts
                // read only to skip them, then the six 64-bit balances.
                int reContribution = reader.ReadInt32();
                int reClubPoint = reader.ReadInt32();
                reader.ReadInt32(); // itemCount
                reader.ReadInt32(); // expCount2
                reader.ReadInt32(); // clubPointCount
                long clubExp = reader.ReadInt64();
                long actionPoint = reader.ReadInt64();
                long clubPoint = reader.ReadInt64();
                long point = reader.ReadInt64();
                long cash = reader.ReadInt64();
                long mileage = reader.ReadInt64();

                // RewardExp is filled from the contribution value, not from the club experience
                // balance.
                RewardCP = reClubPoint;
                RewardExp = reContribution;
                clubMgr.clubBase.clubExp = clubExp;
                clubMgr.clubBase.actionPoint = actionPoint;
                clubMgr.clubBase.clubPoint = clubPoint;
                userBase.InitPrevExchange();
                userBase.Point_Change(point);
                userBase.Cash_Change(cash);
                userBase.Mileage_Change(mileage);

                // The granted items are listed again at the end; they are read only so the whole
                // body is consumed.
                byte itemCount2 = reader.ReadByte();
                for (int idx = 0; idx < itemCount2; ++idx)
                {
                    reader.ReadInt32(); // itemUID
                    reader.ReadInt32(); // itemCount3
                }
            }

            return new Result(result);
        }


        /// <summary>
        /// Claims rewards for the listed weekly missions, with the same layout as the daily claim:
        /// a one-byte count followed by the IDs.
        /// </summary>
        public static Result OnSend_R_CLUB_WEEKLY_MISSION_REWARD(List<int> weeklyUIDs)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_WEEKLY_MISSION_REWARD))
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_WEEKLY_MISSION_REWARD,
                PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize((byte)weeklyUIDs.Count);
            for (int idx = 0; idx < weeklyUIDs.Count; ++idx)
                writer.Serialize(weeklyUIDs[idx]);

            return writer.SendPacketEx(false) == false ? Result.Failed : Result.OK;
        }
        /// <summary>
        /// Follows the daily reward handler but looks IDs up in MissionClubWeeklyTBL through
        /// defaultData, has no skipped counts, carries only the three club balances, and calls
        /// InitPrevExchange without changing point, cash or mileage.
        /// </summary>
        public static Result OnResv_A_CLUB_WEEKLY_MISSION_REWARD(PacketRead reader
            , out List<int> weeklyUIDs, out List<Club.MissionReward> rewards, out List<Club.MissionReward> exps, out int RewardCP, out int RewardExp)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_WEEKLY_MISSION_REWARD);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();
            weeklyUIDs = new List<int>();
            rewards = new List<Club.MissionReward>();
            exps = new List<Club.MissionReward>();

            RewardCP = 0;
            RewardExp = 0;

            if (result == 0)
            {
                byte count = reader.ReadByte();
                for (int idx = 0; idx < count; ++idx)
                {
                    int uID = reader.ReadInt32();
                    weeklyUIDs.Add(uID);
                }

                // As in the daily handler, IDs missing from the table are skipped, so the reward
                // lists can be shorter than weeklyUIDs.
                for (int idx = 0; idx < count; ++idx)
                {
                    MissionClubWeeklyData weeklyData = MissionClubWeeklyTBL.GetData(weeklyUIDs[idx]);
                    if (null == weeklyData)
                        continue;

                    int expUID = weeklyData.defaultData.expUID;
                    int expCount = weeklyData.defaultData.expCount;
                    int rewardUID = weeklyData.defaultData.rewardUID;
                    int rewardCount = weeklyData.defaultData.rewardCount;

                    exps.Add(new Club.MissionReward(expUID, expCount));
                    rewards.Add(new Club.MissionReward(rewardUID, rewardCount));
                }

                int reContribution = reader.ReadInt32();
                int reClubPoint = reader.ReadInt32();
                long clubExp = reader.ReadInt64();
                long actionPoint = reader.ReadInt64();
                long clubPoint = reader.ReadInt64();

                RewardCP = reClubPoint;
                RewardExp = reContribution;

                clubMgr.clubBase.clubExp = clubExp;
                clubMgr.clubBase.actionPoint = actionPoint;
                clubMgr.clubBase.clubPoint = clubPoint;
                userBase.InitPrevExchange();

                // The trailing item list is read and discarded so the body is consumed.
                byte itemCount = reader.ReadByte();
                for (int idx = 0; idx < itemCount; ++idx)
                {
                    reader.ReadInt32(); // itemUID
                    reader.ReadInt32(); // itemCount2
                }
            }

            return new Result(result);
        }

        /// <summary>
        /// A notice with no body, sent without a lock or the waiting UI.
        /// </summary>
        public static Result OnSend_N_CLUB_DAILY_UPDATE()
        {
            PacketWriter writer =
                Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.N_CLUB_DAILY_UPDATE, PACKET_ENCRYPT_TYPE.pET_NONE);

            return writer.SendPacketEx(false) == false ? Result.Failed : Result.OK;
        }

        /// <summary>
        /// These stadium and occupy-match methods send and read nothing and return OK.
        /// </summary>
        public static Result OnSend_R_CLUB_STADIUM_INFO()
        {
            return Result.OK;
        }
        public static Result OnRecv_A_CLUB_STADIUM_INFO()
        {
            return Result.OK;
        }
        public static Result OnSend_R_CLUB_OCCUPY_MATCH_INFO()
        {
            return Result.OK;
        }
        public static Result OnRecv_A_CLUB_OCCUPY_MATCH_INFO()
        {
            return Result.OK;
        }

        // 클럽 버프 정보
        public static Result OnSend_R_CLUB_BUFF_INFO()
        {
            // Asks for the club's buff holdings and equipped slots; the request has no body.
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_BUFF_INFO))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_BUFF_INFO
                    , PACKET_ENCRYPT_TYPE.pET_NONE);

            return writer.SendPacketEx(false) == false ? Result.Failed : Result.OK;
        }
        /// <summary>
        /// On result 0 rebuilds clubMgr.buffs: the owned buffs first, then the equipped slots, with
        /// the type and slot steps run between and after the two lists.
        /// </summary>
        public static Result OnRecv_A_CLUB_BUFF_INFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_BUFF_INFO);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();

            if (result == 0)
            {
                // The list is cleared first, so the owned buffs end up exactly as listed in this
                // reply.
                clubMgr.buffs.Clear();

                int count = reader.ReadByte();
                for (int idx = 0; idx < count; ++idx)
                {
                    int uID = reader.ReadInt32();

                    Club.BuffUserData buffData = new Club.BuffUserData();
                    buffData.SetData(uID);
                    buffData.count = reader.ReadInt32();

                    clubMgr.buffs.Add(buffData);
                }

                // Types are set and slots reset only after every owned buff is added and before
                // any slot is equipped, so the equips below are applied to empty slots.
                clubMgr.buffs.SetBuffType();
                clubMgr.buffs.ResetSlot();

                int count2 = reader.ReadByte();
                for (int idx = 0; idx < count2; ++idx)
                {
                    // Each equipped slot is sent as a one-byte slot index, the buff ID and its
                    // count.
                    int id = reader.ReadByte();
                    int uID = reader.ReadInt32();
                    int count3 = reader.ReadInt32();

                    clubMgr.buffs.Equip(id, uID, count3);
                }

                // SetBuffEmptyList runs last, once all equips are applied.
                clubMgr.buffs.SetBuffEmptyList();
            }

            return new Result(result);
        }

        /// <summary>
        /// Asks for one page of the club ranking; the page number is the only field.
        /// </summary>
        public static Result OnSend_R_CLUB_TOP_RANK(byte pageNO)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_TOP_RANK))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_TOP_RANK
                    , PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize(pageNO);

            return writer.SendPacketEx(false) == false ? Result.Failed : Result.OK;
        }
        /// <summary>
        /// Builds a Top100Info from the reply and returns it through top100info; it stays null on a
        /// non-zero result, and clubMgr is not changed.
        /// </summary>
        public static Result OnRecv_A_CLUB_TOP_RANK(PacketRead reader, out Top100Info top100info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_TOP_RANK);
            WaitingUI.Active(false);

            top100info = null;

            byte result = reader.ReadByte();

            if (result == 0)
            {
                int count = reader.ReadByte();

                top100info = new Top100Info();
                top100info.lstRank = new List<Club.ClubRank>(count);
                for (int idx = 0; idx < count; ++idx)
                {
                    // Each entry is a full club record from OnRead_ClubDetail followed by the
                    // club's previous rank as a 32-bit integer.
                    Club.ClubRank rank = new Club.ClubRank(null);

                    OnRead_ClubDetail(reader, ref rank.clubBase);

                    if (null == rank || null == rank.clubBase)
                        return new Result(result, 1001);

                    // 직전 랭킹
                    rank.prevRank = reader.ReadInt32();

                    top100info.lstRank.Add(rank);
                }

                // The caller's own club rank comes after the list as a 32-bit integer.
                top100info.myClubRanking = reader.ReadInt32();      // 내 클럽 랭킹 -1 이면 100위 순위권 확인 불가
            }

            return new Result(result);
        }

        /// <summary>
        /// Asks for the member list of the club whose key is passed; OnSend_R_CLUB_MEMBER_SYNC
        /// calls it with the user's own club key.
        /// </summary>
        public static Result OnSend_R_CLUB_MEMBER_LIST(int uID)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_MEMBER_LIST))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_MEMBER_LIST
                    , PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize(uID);

            return writer.SendPacketEx(false) == false ? Result.Failed : Result.OK;
        }
        /// <summary>
        /// Reads the members into a new MemberListInfo, assigns ranks, and replaces clubMgr's
        /// member and online lists when the list is for the club the user belongs to.
        /// </summary>
        public static Result OnRecv_A_CLUB_MEMBER_LIST(PacketRead reader, out MemberListInfo listInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_MEMBER_LIST);
            WaitingUI.Active(false);

            listInfo = null;

            byte result = reader.ReadByte();    // Result 

            if (result == 0)
            {
                listInfo = new MemberListInfo();

                listInfo.clubKey = reader.ReadInt32();                  // 클럽 정보
                // The member count is one byte, so a list holds at most 255 members.
                int count = reader.ReadByte();                     // 클럽 인원수
                listInfo.users = new List<Club.User>(count);

                for (int idx = 0; idx < count; ++idx)
                {
                    Club.User user = new Club.User();
                    user.clubKey = listInfo.clubKey;
                    user.userKey = reader.ReadInt32();                  // userKey
                    user.divisionNo = reader.ReadByte();
                    user.userName = reader.ReadString();                // 유져 닉네임
                    user.teamNO = reader.ReadByte();                    // 팀 휘장 
                    user.authLevel = (ClubMemberLevel)reader.ReadByte();        // 클럽 권한
                    user.nationNO = reader.ReadByte();                  // 국기 
                    user.accExp = reader.ReadInt64();                   // 클럽 기여도
                    user.weekEXP = reader.ReadInt64();                  // 주간 클럽 기여도
                    // The join date arrives as a 32-bit time and is turned into local time, while
                    // lastLoginTime is stored as sent.
                    user.joinDate = Club.Utility.GetLocalTime(reader.ReadInt32());                 // 클럽 가입일
                    user.isLogin = reader.ReadBoolean();                // 로그인 여부
                    user.lastLoginTime = reader.ReadInt32();            // 마지막 접속 일시(UTC)
                    user.overall = reader.ReadByte();                   // 클럽 보드의 No.1 순위권 오버롤

                    listInfo.users.Add(user);
                }

                // 기여도 Order
                listInfo.users.Sort(Club.Utility.RankMemberByAccExp);
                // The list is first sorted with RankMemberByAccExp, RankingMaker is started, and
                // each user's rank is asked for in that order; the list is then re-sorted with
                // CompareByAccExpAsc, and each rank stays with its user.
                Singleton<RankingMaker>.Inst.Start();
                for (int idx = 0; idx < listInfo.users.Count; ++idx)
                    listInfo.users[idx].rank = Singleton<RankingMaker>.Inst.GetRanking(listInfo.users[idx].accExp);

                listInfo.users.Sort(Club.Utility.CompareByAccExpAsc);

                	// 클럽인원 처리
                if (clubMgr.isJoin && clubMgr.clubBase.clubKey == listInfo.clubKey)
                {
                    // Only for the user's own club: both lists are cleared and refilled from this
                    // reply, and the overall values are summed for the club average.
                    int overallSum = 0;

                    clubMgr.members.Clear();
                    clubMgr.online.Clear();

                    for (int idx = 0; idx < listInfo.users.Count; ++idx)
                    {
                        // The sum uses the overall value each member sent, including the user's
                        // own, since the user's entry is overwritten only after it has been added.
                        overallSum += listInfo.users[idx].overall;
                        clubMgr.members.Add(listInfo.users[idx]);

                        // 내 정보 갱신
                        if (listInfo.users[idx].userKey == userBase.nUserKey)
                        {
                            clubMgr.myMemberInfo = listInfo.users[idx];
                            // The user's own overall is replaced with the total computed from the
                            // local default roster, so the user's entry shows the local figure
                            // rather than the one sent.
                            clubMgr.myMemberInfo.overall = (byte)Manage.Utility.GetLineupTotalOverall(Roster.defRosterNo);
                        }
                        if (listInfo.users[idx].isLogin)     
                            clubMgr.online.Add(listInfo.users[idx]);
                    }

                    // The member list is sorted once the loop is done, before the average is
                    // taken.
                    clubMgr.members.SortByAccPointAsc();
                    // Integer division: a sum of 250 over 3 members stores 83.
                    clubMgr.clubBase.overall = overallSum / clubMgr.members.length;
                }
            }

            return new Result(result);
        }


        /// <summary>
        /// Event that names a club mission to check; an ID of 0 or below gives Result(0, 1001), so
        /// 0 is an error and 5 returns OK.
        /// </summary>
        public static Result OnRecv_E_CLUB_MISSION_CHECK(PacketRead reader, ref int uID)
        {
            uID = reader.ReadInt32();

            return (0 >= uID) ? new Result(0, 1001) : Result.OK;
        }

        /// <summary>
        /// Asks the game server for the club server's address; the caller shows the waiting UI.
        /// </summary>
        public static Result OnSend_R_CLUB_CONNECT()
        {
            // The lock is taken as for any request, but the waiting UI is left to the caller.
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_CONNECT))
                return Result.Locked;

            PacketWriter writer =
                Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_CONNECT, PACKET_ENCRYPT_TYPE.pET_NONE);

            return writer.SendPacketEx(false) == false ? Result.Failed : Result.OK;
        }
        /// <summary>
        /// Unlocks without touching the waiting UI, which matches the send side.
        /// </summary>
        public static Result OnRecv_A_CLUB_CONNECT(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_CONNECT);

            byte result = reader.ReadByte();

            // On success the club server's address follows; the callers connect to it.
            if (result == 0)
            {
                string IPData = reader.ReadString();
                ushort PortData = reader.ReadUInt16();
                // The club server address is stored under SERVER_TYPE.CSERVER; nothing here opens
                // the connection.
                netMgr.UpdateAddress(SERVER_TYPE.CSERVER, IPData, PortData);
            }

            return new Result(result);
        }

        /// <summary>
        /// Event that ends a join, with no lock; the club key is read for every result, and local
        /// state is updated only for the two accepted codes.
        /// </summary>
        public static Result OnRecv_E_CLUB_JOIN_FINISH(PacketRead reader, out int clubKey)
        {
            byte result = reader.ReadByte();
            clubKey = reader.ReadInt32();

            // 0 and 10 both mean the user is now in the club.
            if (result == 0 || result == 10)
            {
                clubMgr.clubBase.clubKey = clubKey;
                // The key is written into both the club base and the user's own member record, so
                // both refer to the new club.
                clubMgr.myMemberInfo.clubKey = clubKey;
            }

            return new Result(result);
        }

        /// <summary>
        /// One club's details as the club replies carry them; a null clubBase is created.
        /// </summary>
        static void OnRead_ClubDetail(PacketRead reader, ref Club.ClubBase clubBase)
        {
            // Fills the passed object in place, or a new one if it is null; the new object reaches
            // the caller only through the ref parameter.
            if (null == clubBase)
                clubBase = new Club.ClubBase();

            clubBase.clubKey = reader.ReadInt32();
            clubBase.clubName = reader.ReadString();
            clubBase.description = reader.ReadString();
            clubBase.emblemKey = reader.ReadInt32();
            // The emblem IDs are built from the emblem key as soon as it is read.
            clubBase.emblem.MakeEmblemIDs(clubBase.emblemKey);
            clubBase.joinType = (Club.JoinType)reader.ReadByte();
            clubBase.accessType = (Club.AccessType)reader.ReadByte();
            clubBase.level = reader.ReadByte();
            // The current and maximum member counts are one byte each in this record, so either
            // can be at most 255.
            clubBase.curMemberCnt = reader.ReadByte();
            clubBase.maxMemberCnt = reader.ReadByte();
            clubBase.clubPoint = reader.ReadInt64();
            clubBase.clubExp = reader.ReadInt64();
            clubBase.nationNO = reader.ReadByte();
            clubBase.ranking = reader.ReadInt32();
            clubBase.overall = reader.ReadInt32();
            // The creation time arrives as a 32-bit value and is turned into local time.
            clubBase.createTime = Club.Utility.GetLocalTime(reader.ReadInt32());
        }

        /// <summary>
        /// Asks for the details of the user's own club; the request has no body.
        /// </summary>
        public static Result OnSend_R_CLUB_MYCLUB_INFO()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_MYCLUB_INFO))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_MYCLUB_INFO
                    , PACKET_ENCRYPT_TYPE.pET_NONE);

            return writer.SendPacketEx(false) == false ? Result.Failed : Result.OK;
        }
        /// <summary>
        /// On result 0 refreshes clubMgr.clubBase, the buff slots and the pending-application
        /// count.
        /// </summary>
        public static Result OnRecv_A_CLUB_MYCLUB_INFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_MYCLUB_INFO);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();

            if (result == 0)
            {
                // The club base is passed through a local variable, so the read lands in clubMgr's
                // object only while clubMgr.clubBase is not null; if it were null, the new object
                // would go to the local and never reach clubMgr.
                Club.ClubBase clubBase = clubMgr.clubBase;
                OnRead_ClubDetail(reader, ref clubBase);

                // The buff slots follow as in the search replies: five slot IDs.
                clubMgr.buffs.Initialize(clubBase.level);
                for (int sdx = 0; sdx < 5; ++sdx)
                {
                    int uID = reader.ReadInt32();
                    clubMgr.buffs.Equip(sdx, uID, 0);
                }

                // The pending join-application count follows the five slots.
                clubMgr.joinRecvCount = reader.ReadByte();
            }

            return new Result(result);
        }

        /// <summary>
        /// Creates a club: name, description, emblem key, join type, access type, overall and
        /// nation; overall goes out as a 32-bit integer here, while the join notice sends it as one
        /// byte.
        /// </summary>
        public static Result OnSend_R_CLUB_CREATE(string clubName, string clubDesc, int emblemKey, byte joinType, byte accessType, int overall, byte nationNO)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_CREATE))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_CREATE
                    , PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize(clubName);
            writer.Serialize(clubDesc);
            writer.Serialize(emblemKey);
            writer.Serialize(joinType);
            writer.Serialize(accessType);
            writer.Serialize(overall);
            writer.Serialize(nationNO);

            return writer.SendPacketEx(false) == false ? Result.Failed : Result.OK;
        }
        /// <summary>
        /// On result 0 fills the club base from the reply, makes the user its first member with the
        /// level sent, and sets the user's point balance from the remaining gold.
        /// </summary>
        public static Result OnRecv_A_CLUB_CREATE(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_CREATE);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();

            if (result == 0)
            {
                // As in the my-club reply, the object is passed through a local, so it must
                // already exist in clubMgr for the read to land there.
                Club.ClubBase clubBase = clubMgr.clubBase;
                OnRead_ClubDetail(reader, ref clubBase);
                // Buffs are sized from the new club level; unlike the search and my-club replies,
                // no slot IDs follow here.
                clubMgr.buffs.Initialize(clubBase.level);

                // The founder is the club's first member.
                clubMgr.myMemberInfo.clubKey = clubBase.clubKey;
                clubMgr.myMemberInfo.authLevel = (ClubMemberLevel)reader.ReadByte();
                // Removing by key before adding keeps a single entry for the founder.
                clubMgr.members.Remove(clubMgr.myMemberInfo.userKey);
                clubMgr.members.Add(clubMgr.myMemberInfo);

                // Only Point_Change is applied here, without the InitPrevExchange call the reward
                // handlers make first.
                long remainGold = reader.ReadInt64();
                userBase.Point_Change(remainGold);
            }

            return new Result(result);
        }

        /// <summary>
        /// Searches clubs by name, level, filter, sort and page number, in that order.
        /// </summary>
        public static Result OnSend_R_CLUB_SEARCH(string clubName, byte level, byte filterType, byte sortType, byte pageNO)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_SEARCH))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_SEARCH
                    , PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize(clubName);
            writer.Serialize(level);
            writer.Serialize(filterType);
            writer.Serialize(sortType);
            writer.Serialize(pageNO);

            return writer.SendPacketEx(false) == false ? Result.Failed : Result.OK;
        }
        /// <summary>
        /// Fills clubMgr.searchInfo: a refresh replaces the result list, a further page adds to it.
        /// </summary>
        public static Result OnRecv_A_CLUB_SEARCH(PacketRead reader)
        {
            // Reads one page of search results into clubMgr.searchInfo and sets isLastPage.
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_SEARCH);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();

            if (result == 0)
            {
                Club.SearchInfo searchInfo = clubMgr.searchInfo;

                searchInfo.joinSendCount = reader.ReadByte();
                searchInfo.inviteCount = reader.ReadByte();

                int count = reader.ReadByte();
                // The caller sets isRefresh; when it is false and a list already exists, the new
                // entries are added to the end for paging.
                if (searchInfo.isRefresh || null == searchInfo.lstResult)
                    searchInfo.lstResult = new List<Club.ClubSearch>(count);

                for (int idx = 0; idx < count; ++idx)
                {
                    Club.ClubSearch search = new Club.ClubSearch(null);

                    OnRead_ClubDetail(reader, ref search.clubBase);
                    // Search entries carry a waiting flag after the club record, before the five
                    // buff slots.
                    search.isWait = reader.ReadBoolean();

                    search.buffs.Initialize(search.clubBase.level);
                    for (int sdx = 0; sdx < 5; ++sdx)
                    {
                        int uID = reader.ReadInt32();
                        search.buffs.Equip(sdx, uID, 0);
                    }

                    // With count 7 the page is marked last, with 10 it is not, and a further
                    // request may then return zero entries.
                    searchInfo.lstResult.Add(search);
                }

                // A page shorter than a full one is the last.
                searchInfo.isLastPage = count < 10;
            }

            return new Result(result);
        }

        /// <summary>
        /// Sends a join application to a club, with no lock or waiting UI: club key, the user's
        /// introduction and overall as one byte.
        /// </summary>
        public static Result OnSend_N_CLUB_JOIN_SEND(int clubKey, string userDesc, byte overall)
        {
            // A notice: the server answers with E_CLUB_JOIN_FINISH when the join completes.
            PacketWriter writer =
                Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.N_CLUB_JOIN_SEND, PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize(clubKey);
            writer.Serialize(userDesc);
            writer.Serialize(overall);

            return writer.SendPacketEx(false) == false ? Result.Failed : Result.OK;
        }

        /// <summary>
        /// Cancels a join application; the reply is handled by OnSend_A_CLUB_JOIN_SEND_CANCEL,
        /// which releases this lock.
        /// </summary>
        public static Result OnSend_R_CLUB_JOIN_SEND_CANCEL(int clubKey)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_JOIN_SEND_CANCEL))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_JOIN_SEND_CANCEL
                    , PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize(clubKey);

            return writer.SendPacketEx(false) == false ? Result.Failed : Result.OK;
        }

        /// <summary>
        /// Asks for the clubs the user has applied to; the request has no body.
        /// </summary>
        public static Result OnSend_R_CLUB_JOIN_SEND_INFO()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_JOIN_SEND_INFO))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_JOIN_SEND_INFO
                    , PACKET_ENCRYPT_TYPE.pET_NONE);

            return writer.SendPacketEx(false) == false ? Result.Failed : Result.OK;
        }
        /// <summary>
        /// The clubs the user asked to join, laid out like the invite list.
        /// </summary>
        public static Result OnRecv_A_CLUB_JOIN_SEND_INFO(PacketRead reader, out SearchResultInfo resultInfo)
        {
            // Builds a new SearchResultInfo and returns it through resultInfo, which stays null on
            // a non-zero result; clubMgr is not changed.
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_JOIN_SEND_INFO);
            WaitingUI.Active(false);

            resultInfo = null;

            byte result = reader.ReadByte();

            if (result == 0)
            {
                resultInfo = new SearchResultInfo();

                resultInfo.joinSendCount = reader.ReadByte();
                resultInfo.inviteColunt = reader.ReadByte();

                int count = reader.ReadByte();
                resultInfo.lstSearch = new List<Club.ClubSearch>(count);
                for (int idx = 0; idx < count; ++idx)
                {
                    Club.ClubSearch search = new Club.ClubSearch(null);

                    OnRead_ClubDetail(reader, ref search.clubBase);
                    // No waiting flag is sent in this reply; every entry is an application in
                    // progress, so it is set to true.
                    search.isWait = true;

                    search.buffs.Initialize(search.clubBase.level);
                    for (int sdx = 0; sdx < 5; ++sdx)
                    {
                        int uID = reader.ReadInt32();
                        search.buffs.Equip(sdx, uID, 0);
                    }

                    resultInfo.lstSearch.Add(search);
                }
            }

            return new Result(result);
        }

        /// <summary>
        /// Asks for one member's details by key.
        /// </summary>
        public static Result OnSend_R_CLUB_MEMBER_INFO(int userKey)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_MEMBER_INFO))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_MEMBER_INFO
                    , PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize(userKey);

            return writer.SendPacketEx(false) == false ? Result.Failed : Result.OK;
        }
        /// <summary>
        /// A member's record and weekly contribution, per day of this and the previous week.
        /// </summary>
        public static Result OnRecv_A_CLUB_MEMBER_INFO(PacketRead reader, out MemberWeeklyInfos infos)
        {
            // On result 0 builds a MemberWeeklyInfos from a leading 32-bit value, the member's
            // fields and a one-byte count of daily entries.
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_MEMBER_INFO);
            WaitingUI.Active(false);

            infos = null;

            byte result = reader.ReadByte();

            if (result == 0)
            {
                infos = new MemberWeeklyInfos(reader.ReadInt32());

                // The club key comes from the user's own club, not from the reply.
                infos.user.clubKey = clubMgr.clubBase.clubKey;
                infos.user.userKey = reader.ReadInt32();
                infos.user.divisionNo = reader.ReadByte();
                infos.user.userName = reader.ReadString();
                infos.user.teamNO = reader.ReadByte();
                infos.user.authLevel = (ClubMemberLevel)reader.ReadByte();
                infos.user.nationNO = reader.ReadByte();
                infos.user.accExp = reader.ReadInt64();
                // Compared with the member list entry, this record has no login state, weekly
                // total or overall.
                infos.user.joinDate = Club.Utility.GetLocalTime(reader.ReadInt32());

                // Each daily entry carries week number, day index, contribution and donation, and
                // goes to AddData in the order received.
                int count = reader.ReadByte();
                for (int idx = 0; idx < count; ++idx)
                {
                    MemberWeeklyInfo info = new MemberWeeklyInfo();
                    info.weekNo = reader.ReadInt32();
                    info.dateIndex = reader.ReadInt32();
                    info.accExp = reader.ReadInt64();
                    info.donate = reader.ReadInt64();

                    infos.AddData(info);
                }
            }

            return new Result(result);
        }

        /// <summary>
        /// Asks for the member list again; the reply is A_CLUB_MEMBER_LIST.
        /// </summary>
        public static Result OnSend_R_CLUB_MEMBER_SYNC()
        {
            // Because the key sent is the user's own, the reply replaces clubMgr's member and
            // online lists when the user is in that club.
            return OnSend_R_CLUB_MEMBER_LIST(clubMgr.clubBase.clubKey);
        }

        public static Result OnSend_R_CLUB_BUFF_SHOP_INFO()
        {
            // This request uses the PROTOCOL_TYPE_CX set and is sent with SendPacketCx, and its
            // reply handler unlocks the same CX type.
            if (!Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_BUFF_SHOP_INFO))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_BUFF_SHOP_INFO
                    , PACKET_ENCRYPT_TYPE.pET_NONE);

            return writer.SendPacketCx(false) == false ? Result.Failed : Result.OK;
        }
        /// <summary>
        /// The buffs on sale, added to the owned list as shop entries.
        /// </summary>
        public static Result OnRecv_A_CLUB_BUFF_SHOP_INFO(PacketRead reader)
        {
            // On result 0 adds each buff on sale to clubMgr.buffs as a Shop entry.
            Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_BUFF_SHOP_INFO);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();

            if (result == (byte)0)
            {
                int count = (int)reader.ReadByte();
                // Nothing is cleared before these adds, unlike OnRecv_A_CLUB_BUFF_INFO, so the
                // entries join whatever the list already holds.
                for (int idx = 0; idx < count; ++idx)
                {
                    Club.BuffUserData buffData = new Club.BuffUserData();
                    buffData.SetData(reader.ReadInt32());
                    buffData.count = reader.ReadInt32();
                    // Each entry is marked as a shop buff one at a time, instead of through
                    // SetBuffType over the whole list.
                    buffData.SetType(Club.BuffType.Shop);

                    clubMgr.buffs.Add(buffData);
                }
            }

            return new Result(result);
        }

        /// <summary>
        /// Buys a buff: the goods ID, then the caller's authority level.
        /// </summary>
        public static Result OnSend_R_CLUB_BUFF_SHOP_BUY(int goodsID, byte memAuth)
        {
            if (!Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_BUFF_SHOP_BUY))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_BUFF_SHOP_BUY
                    , PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize(goodsID);
            writer.Serialize(memAuth);

            return writer.SendPacketCx(false) == false ? Result.Failed : Result.OK;
        }
        /// <summary>
        /// The bought buff and the club money left.
        /// </summary>
        public static Result OnRecv_A_CLUB_BUFF_SHOP_BUY(PacketRead reader)
        {
            // On result 0 adds the bought buff, sets types across the list, then reads the club's
            // remaining points.
            Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_BUFF_SHOP_BUY);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();

            if (result == (byte)0)
            {
                Club.BuffUserData buffData = new Club.BuffUserData();
                buffData.SetData(reader.ReadInt32());
                buffData.count = reader.ReadInt32();

                clubMgr.buffs.Add(buffData);
                // SetBuffType runs after the add so the new entry gets a type with the others.
                clubMgr.buffs.SetBuffType();

                // The remaining club points come last in the body and overwrite clubPoint.
                clubMgr.clubBase.clubPoint = reader.ReadInt64();
            }

            return new Result(result);
        }

    }
}
