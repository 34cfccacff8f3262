/*
 * Builds and parses the network messages for ranked versus matchmaking and for friendly exercise
 * rooms, and copies the fields it reads into the shared versus, friend and player-card state. Most
 * OnSend_R_* methods take the protocol's lock with Packet.Lock, show WaitingUI, write their fields
 * and send. The matching OnRecv_A_* handler releases that same lock, hides WaitingUI and reads a
 * result byte. OnSend_N_* methods send without a lock or a reply handler. OnRecv_E_* handlers read
 * server-pushed events into versusMgr, friendMgr or player cards. PacketRead is consumed in order,
 * so every read sequence must match the sender's field order exactly.
 */
using UnityEngine;
using Versus;
using Manage;
using System;

namespace Net
{
    public static partial class GProtocol
    {
        /// <summary>
        /// Requests win/loss history for one mode. The mode goes on the wire as one byte: Action is
        /// 0 and Simulation is 1. Friendly returns Locked before any lock or send. Any other enum
        /// value keeps the initial 0.
        /// </summary>
        static public Result OnSend_R_VERSUS_HISTORY(eModeType modeType)
        {
            int nModeType = 0;
            switch (modeType)
            {
            case eModeType.Action: nModeType = 0; break;
            case eModeType.Simulation: nModeType = 1; break;
            case eModeType.Friendly:
                return Result.Locked;
            }

            // A false result means this request is already waiting for its reply, so nothing is
            // sent and WaitingUI is left alone. The lock is released only in
            // OnRecv_A_VERSUS_HISTORY.
            if (Packet.Lock(PROTOCOL_TYPE.R_VERSUS_HISTORY) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_VERSUS_HISTORY, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize((byte)nModeType);

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Unlocks and hides WaitingUI before any check, so both the Failed and the OK return leave
        /// the request released. modeType is assigned before the lookup, so the caller learns the
        /// mode even when the lookup fails.
        /// </summary>
        static public Result OnRecv_A_VERSUS_HISTORY(PacketRead reader, out eModeType modeType)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_HISTORY);
            WaitingUI.Active(false);

            // Reply layout: mode byte, wins, losses, match count, match entries, day count, day
            // entries.
            byte nModeType = reader.ReadByte();

            int wins = reader.ReadInt32();          // 승
            int loses = reader.ReadInt32();         // 패

            // The lookup uses the mode byte sent by the server, not a value remembered from the
            // request.
            modeType = Versus.Utility.GetModeType(nModeType);
            VersusInfo versusInfo = versusMgr.GetVersusInfo(modeType);
            // On a missing VersusInfo or history, the method returns before reading the lists and
            // leaves the rest of the packet unread.
            if (versusInfo == null || versusInfo.vsHistory == null)
            {
                Debug.LogErrorFormat("[VERSUS] {0} find is failed!", nModeType);
                return Result.Failed;
            }

            // Cleanup runs first so that the lists read below replace the earlier history instead
            // of adding to it.
            versusInfo.vsHistory.Cleanup();
            // The count is a single byte, so one reply carries at most 255 match entries; the same
            // limit holds for the day count below.
            byte pointCount = reader.ReadByte();
            for (int i = 0; i < pointCount; i++)
            {
                // Each entry is read in a fixed order. The two scores are 16-bit and the team ID
                // and rank points are 32-bit. Changing any width or position misaligns every later
                // entry.
                MatchPoint point = new MatchPoint();
                point.vsTeamID = reader.ReadInt32();        // 팀 Idx(경기함)
                point.vsTeamName = reader.ReadString();     // 팀이름 (경기함)
                point.vsTeamNational = reader.ReadByte();

                point.homeScore = reader.ReadInt16();       // 홈 승리 점수
                point.awayScore = reader.ReadInt16();       // 어웨이 승리 점수
                point.result = reader.ReadByte();           // 승패 여부
                point.rankPoint = reader.ReadInt32();       // 랭킹 포인트
                point.matchType = reader.ReadByte();        // 경기 종류

                versusInfo.vsHistory.AddMatchPoint(point);
            }

            // The day list follows directly after the last match entry.
            byte dayCount = reader.ReadByte();

            for(int i = 0; i < dayCount;i++)
            {
                DayPoint dpoint = new DayPoint();

                dpoint.matchDay = reader.ReadInt32();   // 날짜 Day
                dpoint.rankPoint = reader.ReadInt32();  // 랭킹 포인트

                versusInfo.vsHistory.AddDayPoint(dpoint);
            }

            // The win and loss totals read at the start are handed over only after both lists are
            // filled.
            versusInfo.vsHistory.OnLoadEnding(wins, loses);
            return Result.OK;
        }

        //----------------------------------------------------------------------------------------
        // 대전 시스템
        //

        static public Result OnSend_R_VERSUS_JOIN(VersusSetInfo sInfo)
        {
            // Shares the lock and WaitingUI pattern of the other R_ requests; OnRecv_A_VERSUS_JOIN
            // releases both.
            if (Packet.Lock(PROTOCOL_TYPE.R_VERSUS_JOIN) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_VERSUS_JOIN, PACKET_ENCRYPT_TYPE.pET_NONE);
            // Join payload: roster number, versus type, rule type and inning type, each one byte,
            // then the lineup overall.
            writer.Serialize(sInfo.btRosterNum);
            writer.Serialize(sInfo.btVersusType);
            writer.Serialize((byte)sInfo.ruleType);
            writer.Serialize((byte)sInfo.inningType);

            // The total overall of the chosen roster's lineup is computed on the client and goes
            // on the wire as a single byte.
            int nOverall = Manage.Utility.GetLineupTotalOverall(sInfo.btRosterNum);
            writer.Serialize((byte)nOverall);
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Returns a Result built from the server's result byte and logs that byte as a warning.
        /// </summary>
        static public Result OnRecv_A_VERSUS_JOIN(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_JOIN);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();
            Debug.LogWarning(string.Format("A_VERSUS_JOIN {0}", result));
            return new Result(result);
        }

        static public Result OnSend_R_VERSUS_CANCEL()
        {
            // Cancel carries no fields; the request alone identifies it.
            if (Packet.Lock(PROTOCOL_TYPE.R_VERSUS_CANCEL) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_VERSUS_CANCEL, PACKET_ENCRYPT_TYPE.pET_NONE);
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        static public Result OnRecv_A_VERSUS_CANCEL(PacketRead reader)
        {
            // Releases the R_VERSUS_CANCEL lock taken by OnSend_R_VERSUS_CANCEL.
            Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_CANCEL);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();
            Debug.LogWarning(string.Format("OnRecv_A_VERSUS_CANCEL {0}", result));
            return new Result(result);
        }

        /// <summary>
        /// A server-pushed cancel: it reads only the result byte and touches neither the lock nor
        /// WaitingUI.
        /// </summary>
        static public Result OnRecv_E_VERSUS_CANCEL(PacketRead reader)
        {
            byte result = reader.ReadByte();
            return new Result(result);
        }

        /// <summary>
        /// Matching event layout: roster byte, remaining seconds, match ID, match type. The roster
        /// byte is passed out as eventType. The match ID is read with ReadStringA rather than the
        /// ReadString used by the other handlers here.
        /// </summary>
        static public Result OnRecv_E_VERSUS_MATCHING(PacketRead reader, out int eventType)
        {
            byte btRoster = reader.ReadByte();
            uint remainTimeSec = reader.ReadUInt32();
            string matchID = reader.ReadStringA();
            ushort matchType = reader.ReadUInt16();

            eventType = btRoster;
            // Remaining time, match ID and match type are kept in versusMgr for later steps.
            versusMgr.SetMatchInfo(remainTimeSec, matchID, matchType);
            return Result.OK;
        }

        static public Result OnRecv_E_VERSUS_MATCHSTART(PacketRead reader)
        {
            // The max and current ticket counts come first, before the deduction list.
            int maxTicket = reader.ReadInt32();
            int ticketCount = reader.ReadInt32();
            versusMgr.vsDescInfo.SetTicketCount(maxTicket, ticketCount);

            // Each entry is one player card and its new recharge value. A card not found locally
            // is skipped, but its five bytes are still read so the following entries stay aligned.
            byte btDecCount = reader.ReadByte();
            for (int index = 0; index < btDecCount; ++index)
            {
                int blkUniqNo = reader.ReadInt32();     // 차감대상 선수
                // Read as a byte and widened to int.
                int blkChargeDec = reader.ReadByte();

                PlayerBase player = Manage.Utility.FindPlayerCard(blkUniqNo);
                if (player != null) player.remainRecharter = blkChargeDec;
            }

            return Result.OK;
        }


        // 1) 연습경기 방 생성
        static public Result OnSend_R_EXERCISE_CREATE(VersusSetInfo setInfo)
        {
            // The R_EXERCISE_CREATE lock is released in OnRecv_A_EXERCISE_CREATE.
            if (Packet.Lock(PROTOCOL_TYPE.R_EXERCISE_CREATE) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_EXERCISE_CREATE, PACKET_ENCRYPT_TYPE.pET_NONE);

            // Create payload order: open-match flag, versus type, inning count, roster number.
            writer.Serialize(setInfo.IsOpenMatch);
            writer.Serialize(setInfo.btVersusType);
            writer.Serialize(setInfo.btMatchInning);
            writer.Serialize(setInfo.btRosterNum);

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        static public Result OnRecv_A_EXERCISE_CREATE(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_EXERCISE_CREATE);
            WaitingUI.Active(false);

            // Room settings follow only when the result is 0. On any other code, only the result
            // is read.
            byte recvResult = reader.ReadByte();
            if (recvResult == 0) // 성공
            {
                VersusInfo versusInfo = versusMgr.GetVersusInfo(eModeType.Friendly);
                // The echoed settings are stored only when the Friendly VersusInfo exists;
                // otherwise they stay unread and the result is still returned.
                if (versusInfo != null)
                {
                    // The echo order is open flag, versus type, inning, stadium ID, roster. The
                    // stadium ID sits before the roster, unlike the send order.
                    versusInfo.setInfo.IsOpenMatch    = reader.ReadByte();
                    versusInfo.setInfo.btVersusType   = reader.ReadByte();
                    versusInfo.setInfo.btMatchInning  = reader.ReadByte();
                    versusInfo.setInfo.nStadiumID     = reader.ReadInt32();
                    versusInfo.setInfo.btRosterNum    = reader.ReadByte();
                }
            }

            return new Result(recvResult);
        }


        // 2) 연습 경기 즉시 참여 결과 신청
        static public Result OnSend_R_EXERCISE_QUICK_JOIN(VersusSetInfo setInfo)
        {
            // The lock is released by OnRecv_A_EXERCISE_QUICK_JOIN.
            if (Packet.Lock(PROTOCOL_TYPE.R_EXERCISE_QUICK_JOIN) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_EXERCISE_QUICK_JOIN, PACKET_ENCRYPT_TYPE.pET_NONE);
            // Quick join sends versus type, inning and roster with no open-match flag, so its
            // layout differs from the create request.
            writer.Serialize(setInfo.btVersusType);

            writer.Serialize(setInfo.btMatchInning);

            writer.Serialize(setInfo.btRosterNum);

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }


        static public Result OnRecv_A_EXERCISE_QUICK_JOIN(PacketRead reader)
        {
            // Only a result byte comes back; no room data is read here.
            Packet.Unlock(PROTOCOL_TYPE.R_EXERCISE_QUICK_JOIN);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();
            return new Result(result);
        }

        static public Result OnSend_R_EXERCISE_QUICK_JOIN_CANCEL()
        {
            // The cancel request carries no fields.
            if (Packet.Lock(PROTOCOL_TYPE.R_EXERCISE_QUICK_JOIN_CANCEL) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_EXERCISE_QUICK_JOIN_CANCEL, PACKET_ENCRYPT_TYPE.pET_NONE);
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        static public Result OnRecv_A_EXERCISE_QUICK_JOIN_CANCEL(PacketRead reader)
        {
            // Releases the lock from OnSend_R_EXERCISE_QUICK_JOIN_CANCEL.
            Packet.Unlock(PROTOCOL_TYPE.R_EXERCISE_QUICK_JOIN_CANCEL);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();
            return new Result(result);
        }


        // 3) 지인 현황 요청
        static public Result OnSend_R_EXERCISE_FRIEND(bool messageView = false)
        {
            // Asks for the friend list used for invitations; the reply is handled by
            // OnRecv_A_EXERCISE_FRIEND.
            if (Packet.Lock(PROTOCOL_TYPE.R_EXERCISE_FRIEND) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_EXERCISE_FRIEND, PACKET_ENCRYPT_TYPE.pET_NONE);
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        static public Result OnRecv_A_EXERCISE_FRIEND(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_EXERCISE_FRIEND);
            WaitingUI.Active(false);

            // Clears friendMgr first, so after this reply it holds only the entries in this
            // packet.
            friendMgr.Clear();

            // A one-byte count, so at most 255 friends per reply.
            byte infoCount = reader.ReadByte();
            for(int i = 0; i < infoCount; ++i)
            {
                // Entry order: team number byte, friend index, division byte, name.
                FriendData data = new FriendData();
                data.friendTeamNo = reader.ReadByte();
                data.friendIndex = reader.ReadInt32();
                data.friendDivision = reader.ReadByte();
                data.friendName = reader.ReadString();

                // Every entry is added as FriendType.Accept.
                friendMgr.AddFriend(FriendType.Accept, data, false);
            }

            return Result.OK;
        }


        // 4) 연습 경기 친구에게 초대 신청
        static public Result OnSend_R_EXERCISE_INVITE_SEND(int friendKey)
        {
            // friendKey goes on the wire as a 32-bit int, the only field of the request.
            if (Packet.Lock(PROTOCOL_TYPE.R_EXERCISE_INVITE_SEND) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_EXERCISE_INVITE_SEND, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(friendKey);

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        
        static public Result OnRecv_A_EXERCISE_INVITE_SEND(PacketRead reader)
        {
            // Releases the invite lock and returns the server's result code.
            Packet.Unlock(PROTOCOL_TYPE.R_EXERCISE_INVITE_SEND);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();
            return new Result(result);
        }


        // 4) 연습 경기 초대 취소 요청
        static public Result OnSend_R_EXERCISE_INVITE_SEND_CANCEL()
        {
            // The cancel carries no fields; the server already knows which invite is pending.
            if (Packet.Lock(PROTOCOL_TYPE.R_EXERCISE_INVITE_SEND_CANCEL) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_EXERCISE_INVITE_SEND_CANCEL, PACKET_ENCRYPT_TYPE.pET_NONE);
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        static public Result OnRecv_A_EXERCISE_INVITE_SEND_CANCEL(PacketRead reader)
        {
            // Releases the invite-cancel lock.
            Packet.Unlock(PROTOCOL_TYPE.R_EXERCISE_INVITE_SEND_CANCEL);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();
            return new Result(result);
        }


        // 초대장
        static public Result OnRecv_E_EXERCISE_INVITE(PacketRead reader)
        {
            // Fields are read in the order exercise ID, inviter ID, tick.
            uint exerciseID = reader.ReadUInt32();
            string friendId = reader.ReadString();

            int friendTick = reader.ReadInt32();

            // Stores the invitation. The join and deny sends below require vsInvitation.isActive
            // and send this exerciseID back.
            versusMgr.vsInvitation.Active(exerciseID, friendId, friendTick);
            return Result.OK;
        }


        static public Result OnSend_R_EXERCISE_INVITE_JOIN(int playRosterNo)
        {
            // The invitation check runs before the lock. Without an active invitation it returns
            // Result(0, 2001), takes no lock and leaves WaitingUI as it is.
            VersusInvitation vsInvitation = versusMgr.vsInvitation;
            if (vsInvitation.isActive == false)
            {
                Debug.LogError("[VERSUS] invitation isn't active");
                return new Result(0, 2001);
            }

            if (Packet.Lock(PROTOCOL_TYPE.R_EXERCISE_INVITE_JOIN) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_EXERCISE_INVITE_JOIN, PACKET_ENCRYPT_TYPE.pET_NONE);
            // Only the stored exerciseID is sent.
            writer.Serialize(vsInvitation.exerciseID);

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        static public Result OnRecv_A_EXERCISE_INVITE_JOIN(PacketRead reader)
        {
            // Releases the join lock and returns the result code.
            Packet.Unlock(PROTOCOL_TYPE.R_EXERCISE_INVITE_JOIN);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();

            return new Result(result);
        }

        static public Result OnSend_N_EXERCISE_INVITE_DENY()
        {
            // Uses the same invitation check and 2001 code as the join send.
            VersusInvitation vsInvitation = versusMgr.vsInvitation;
            if (vsInvitation.isActive == false)
            {
                Debug.LogError("[VERSUS] invitation isn't active");
                return new Result(0, 2001);
            }

            // A notify message: no lock, no WaitingUI and no reply handler in this class.
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.N_EXERCISE_INVITE_DENY, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(vsInvitation.exerciseID);

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        static public Result OnRecv_E_EXERCISE_INVITE_DENY(PacketRead reader) // 상대방 초대거절
        {
            // Only a result byte is read; the invitation state is not changed here.
            byte result = reader.ReadByte();
            return new Result(result);
        }


        // 7) 연습 경기 최신 정보 수신 
        static public Result OnRecv_E_EXERCISE_INFO(PacketRead reader)
        {
            // Header fields are held in locals and applied to setInfo only after both team blocks
            // are read.
            byte awayTeamPlayer = reader.ReadByte();
            byte IsOpenMatch2   = reader.ReadByte();
            byte btVersusType2  = reader.ReadByte();
            byte btActionType2  = reader.ReadByte();
            byte btMatchInning2 = reader.ReadByte();
            int nStadiumID2     = reader.ReadInt32();

            // 원정 팀 세팅
            MatchInfo info = versusMgr.vsFriendly.vsMatchInfo;
            // The first byte marks the local user's side. 0 makes the away team the play team and
            // 1 makes the home team the play team; any other value marks neither.
            info.awayTeam.isPlayTeam = (awayTeamPlayer == 0) ? true : false;
            // Team block order: user key, division, team ID, nation, name, roster, deck IDs,
            // starter, pitcher, 14 training bytes, uniform.
            info.awayTeam.userKey = reader.ReadInt32();
            info.awayTeam.userDevision = reader.ReadByte();
            info.awayTeam.teamID = reader.ReadInt32();
            info.awayTeam.nation = reader.ReadByte();
            info.awayTeam.teamName = reader.ReadString();
            info.awayTeam.btRoster = reader.ReadByte();
            OnRead_TEAMDECK(reader, ref info.awayTeam.teamDeckIDs);
            info.awayTeam.starter = reader.ReadByte();

            // The away pitcher block has one extra byte after the card number, which is read and
            // dropped. The home block below has no such byte.
            int pitcherUniqNo2 = reader.ReadInt32();    // 고유번호
            byte pitcherLevel = reader.ReadByte();      // 레벨
            int cardNumber = reader.ReadInt32();        // 번호
            reader.ReadByte(); // 훈련 강화 레벨

            // The card is built from uniq number, level and card number, and it may be null.
            info.awayTeam.pitcher = PlayerFactory.BuildNewCard(pitcherUniqNo2, pitcherLevel, cardNumber);
            PlayerBase pitcher = info.awayTeam.pitcher;
            // All 14 training bytes are read even when the pitcher is null, keeping the reader
            // aligned. Index i is cast to PlayerAddStat, covering values 0 to 13.
            for (int i = 0; i < 14; ++i)
            {
                int straining = reader.ReadByte();
                if (pitcher != null) pitcher.trainingStatus.Set((PlayerAddStat)i, straining);
            }

            int uniformId = reader.ReadInt32();
            // The wire uniform ID is mapped through GetUniformSpecID before it is stored.
            info.awayTeam.teamUniformID = Manage.Utility.GetUniformSpecID(uniformId);


            // 홈 팀 세팅
            info.homeTeam.isPlayTeam = (awayTeamPlayer == 1) ? true : false;
            // The home block repeats the away layout.
            info.homeTeam.userKey = reader.ReadInt32();
            info.homeTeam.userDevision = reader.ReadByte();
            info.homeTeam.teamID = reader.ReadInt32();
            info.homeTeam.nation = reader.ReadByte();
            info.homeTeam.teamName = reader.ReadString();
            info.homeTeam.btRoster = reader.ReadByte();
            OnRead_TEAMDECK(reader, ref info.homeTeam.teamDeckIDs);
            info.homeTeam.starter = reader.ReadByte();
            
            // The home pitcher block reads no training-level byte, so the 14 stat bytes follow the
            // card number directly.
            int pitcherUniqNo = reader.ReadInt32();
            pitcherLevel = reader.ReadByte();
            cardNumber = reader.ReadInt32();
            
            info.homeTeam.pitcher = PlayerFactory.BuildNewCard(pitcherUniqNo, pitcherLevel, cardNumber);
            PlayerBase pitcher2 = info.homeTeam.pitcher;
            for (int i = 0; i < 14; ++i)
            {
                int straining = reader.ReadByte();
                if (pitcher2 != null) pitcher2.trainingStatus.Set((PlayerAddStat)i, straining);
            }


            uniformId = reader.ReadInt32();
            info.homeTeam.teamUniformID = Manage.Utility.GetUniformSpecID(uniformId);

            VersusInfo versusInfo = versusMgr.GetVersusInfo(eModeType.Friendly);
            // The mode switches to Friendly even when no Friendly VersusInfo exists.
            versusMgr.SetModeType(eModeType.Friendly);
            if (versusInfo != null)
            {
                versusInfo.setInfo.IsOpenMatch = IsOpenMatch2;
                versusInfo.setInfo.btVersusType = btVersusType2;
                versusInfo.setInfo.btMatchInning = btMatchInning2;
                versusInfo.setInfo.nStadiumID = nStadiumID2;
                // IsReady is reset to 0, so every new room snapshot clears any earlier ready
                // state.
                versusInfo.setInfo.IsReady = 0;
                versusInfo.setInfo.btActionType = btActionType2;
            }
            return Result.OK;
        }


        // 11) 연습 경기 설정 값(경기장, 경기진행 방법) 변경 요청
        static public Result OnSend_N_EXERCISE_MATCH_INFO(int nStadiumID, byte btVersusType, byte btActionType, byte btMatchInning)
        {
            // A notify message with no lock or WaitingUI. The field order (stadium, versus type,
            // action type, inning) matches what OnRecv_E_EXERCISE_MATCH_INFO reads.
            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.N_EXERCISE_MATCH_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(nStadiumID);
            writer.Serialize(btVersusType);
            writer.Serialize(btActionType);
            writer.Serialize(btMatchInning);
            
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        // 상대방 값 수신
        static public Result OnRecv_E_EXERCISE_MATCH_INFO(PacketRead reader)
        {
            // Reads the settings in the same order as OnSend_N_EXERCISE_MATCH_INFO writes them.
            VersusInfo info = versusMgr.GetVersusInfo(eModeType.Friendly);
            info.setInfo.nStadiumID = reader.ReadInt32();
            info.setInfo.btVersusType  = reader.ReadByte();
            info.setInfo.btActionType  = reader.ReadByte();
            info.setInfo.btMatchInning = reader.ReadByte();
            return Result.OK;
        }


        // 12) 연습 경기 팀 로스터 변경 요청
        static public Result OnSend_N_EXERCISE_PLAYER_INFO(byte btRosterNum, int btPitcherIndex)
        {
            // The pitcher index is cast to a byte, after the roster number.
            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.N_EXERCISE_PLAYER_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(btRosterNum);
            writer.Serialize((byte)btPitcherIndex);

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        // 상대방 값 수신
        static public Result OnRecv_E_EXERCISE_PLAYER_INFO(PacketRead reader)
        {
            // A missing Friendly info or match info is logged, and Debug.Break pauses the editor.
            // The packet is then left unread and OK is still returned.
            MatchInfo info = null;
            VersusInfo vInfo = versusMgr.GetVersusInfo(eModeType.Friendly);
            if (vInfo != null)
                info = vInfo.vsMatchInfo;

            if (info == null)
            {
                Debug.LogError("[VERSUS] Versus.MatchInfo is error!");
                Debug.Break();
            }

            if (info != null)
            {
                // This update carries only roster data, not the names, nations or uniforms sent in
                // E_EXERCISE_INFO.
                info.awayTeam.userKey = reader.ReadInt32();
                info.awayTeam.btRoster = reader.ReadByte();
                OnRead_TEAMDECK(reader, ref info.awayTeam.teamDeckIDs);
                info.awayTeam.starter = reader.ReadByte();

                int pitcherUniqNo = 0;
                byte pitcherLevel = 0;
                int cardNumber = 0;

                pitcherUniqNo = reader.ReadInt32();
                pitcherLevel = reader.ReadByte();
                cardNumber = reader.ReadInt32();
                // As in E_EXERCISE_INFO, only the away pitcher block has this extra byte.
                reader.ReadByte(); // pitcherTrainLevel
                // A user key of 0 leaves the pitcher null. The pitcher fields and training bytes
                // are still read.
                info.awayTeam.pitcher =
                    (info.awayTeam.userKey != 0) ? PlayerFactory.BuildNewCard(pitcherUniqNo, pitcherLevel, cardNumber) : null;

                PlayerBase pitcher = info.awayTeam.pitcher;
                for (int i = 0; i < 14; ++i)
                {
                    // 14 training bytes per side, read whether or not a card was built.
                    int straining = reader.ReadByte();
                    if (pitcher != null) pitcher.trainingStatus.Set((PlayerAddStat)i, straining);
                }

                // The home block uses the same layout without the extra training-level byte.
                info.homeTeam.userKey = reader.ReadInt32();
                info.homeTeam.btRoster = reader.ReadByte();
                OnRead_TEAMDECK(reader, ref info.homeTeam.teamDeckIDs);
                info.homeTeam.starter = reader.ReadByte();

                pitcherUniqNo = reader.ReadInt32();
                pitcherLevel = reader.ReadByte();
                cardNumber = reader.ReadInt32();
                // A home user key of 0 likewise leaves the home pitcher null.
                info.homeTeam.pitcher =
                    (info.homeTeam.userKey != 0) ? PlayerFactory.BuildNewCard(pitcherUniqNo, pitcherLevel, cardNumber) : null;

                PlayerBase pitcher2 = info.homeTeam.pitcher;
                for (int i = 0; i < 14; ++i)
                {
                    int straining = reader.ReadByte();
                    if (pitcher2 != null) pitcher2.trainingStatus.Set((PlayerAddStat)i, straining);
                }
            }

            return Result.OK;
        }


        // 13) 연습 경기 상대 강퇴 요청
        static public Result OnSend_R_EXERCISE_PLAYER_KICK(int userKey)
        {
            // Sends the target's user key; the lock is released by OnRecv_A_EXERCISE_PLAYER_KICK.
            if (Packet.Lock(PROTOCOL_TYPE.R_EXERCISE_PLAYER_KICK) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_EXERCISE_PLAYER_KICK, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(userKey);
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        static public Result OnRecv_A_EXERCISE_PLAYER_KICK(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_EXERCISE_PLAYER_KICK);
            WaitingUI.Active(false);

            // After the result, the kicked player's key is read and dropped.
            byte result = reader.ReadByte();
            reader.ReadInt32(); // playerKey
            return new Result(result);
        }

        static public Result OnRecv_E_EXERCISE_PLAYER_KICK(PacketRead reader)
        {
            // The pushed kick result is read and dropped, and OK is always returned.
            reader.ReadByte(); // result
            return Result.OK;
        }


        // 14) 연습 경기 방 나가기 요청 
        static public Result OnSend_R_EXERCISE_PLAYER_EXIT()
        {
            // The exit request carries no fields; its lock is released by
            // OnRecv_A_EXERCISE_PLAYER_EXIT.
            if (Packet.Lock(PROTOCOL_TYPE.R_EXERCISE_PLAYER_EXIT) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_EXERCISE_PLAYER_EXIT, PACKET_ENCRYPT_TYPE.pET_NONE);
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        static public Result OnRecv_A_EXERCISE_PLAYER_EXIT(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_EXERCISE_PLAYER_EXIT);
            WaitingUI.Active(false);

            // Returns the server's exit result after releasing the lock.
            byte result = reader.ReadByte();
            return new Result(result);
        }

        static public Result OnRecv_E_EXERCISE_PLAYER_EXIT(PacketRead reader)
        {
            // The leaving player's key is read and dropped.
            reader.ReadInt32(); // playerKey
            return Result.OK;
        }

        // 8) 연습 경기 레디 요청
        static public Result OnSend_N_EXERCISE_READY(byte btReady)
        {
            // A notify with one ready byte, no lock and no WaitingUI.
            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.N_EXERCISE_READY, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(btReady);

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        // 상대방 레디 수신
        static public Result OnRecv_E_EXERCISE_READY(PacketRead reader, out byte btReady)
        {
            // The ready byte is returned to the caller and also stored as IsReady when the
            // Friendly info exists.
            btReady = reader.ReadByte();

            VersusInfo info = versusMgr.GetVersusInfo(eModeType.Friendly);
            if (info != null) info.setInfo.IsReady = btReady;

            return Result.OK;
        }


        // 9) 연습 경기 시작요청 (방장)
        static public Result OnSend_N_EXERCISE_START()
        {
            // WaitingUI is shown without a lock. OnRecv_E_EXERCISE_START hides it, since this send
            // has no A_ reply.
            WaitingUI.Active(true);

            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.N_EXERCISE_START, PACKET_ENCRYPT_TYPE.pET_NONE);
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        // 10) 연습 경기 시작 요청 수신
        static public Result OnRecv_E_EXERCISE_START(PacketRead reader)
        {
            // Hides the WaitingUI shown by OnSend_N_EXERCISE_START, then returns the result byte.
            WaitingUI.Active(false);

            byte result = reader.ReadByte();
            return new Result(result);
        }

        // 소모된 체력 수신
        static public Result OnRecv_E_EXERCISE_MATCHSTART(PacketRead reader)
        {
            // Uses the same deduction layout as E_VERSUS_MATCHSTART, without the ticket fields in
            // front.
            byte btDecCount = reader.ReadByte();
            for (int index = 0; index < btDecCount; ++index)
            {
                int blkUniqNo       = reader.ReadInt32();     // 차감대상 선수
                int blkChargeDec    = reader.ReadByte();

                PlayerBase player   = Manage.Utility.FindPlayerCard(blkUniqNo);
                // Cards not held locally are skipped after their bytes are read.
                if (player != null) player.remainRecharter = blkChargeDec;
            }

            return Result.OK;
        }

        // 2.1) 유저 접속완료 알림
        static public Result OnSend_R_USER_JOIN(string playerID, string versionName, byte buildMarket)
        {
            // Uses PROTOCOL_TYPE_AX for the lock and packet, and SendPacketAx to send, instead of
            // the types used above.
            if (Packet.Lock(PROTOCOL_TYPE_AX.R_USER_JOIN) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_AX.R_USER_JOIN, PACKET_ENCRYPT_TYPE.pET_NONE);
            // Order: the stored versusMgr.matchID, then player ID and version name written with
            // SerializeA, then the market byte.
            writer.Serialize(versusMgr.matchID);
            writer.SerializeA(playerID);
            writer.SerializeA(versionName);
            writer.Serialize(buildMarket);

            return writer.SendPacketAx() ? Result.OK : Result.Failed;
        }

    }
}
