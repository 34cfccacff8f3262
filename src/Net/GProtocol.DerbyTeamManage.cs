/*
 * Builds and reads the packets for in-season play, the home run derby, lineup and roster
 * management and the training slots, as static members of the partial GProtocol class. Request
 * (R_) senders take a lock per protocol through Packet.Lock, usually show the waiting UI, write
 * fields with PacketWriter and send. The matching answer (A_) readers unlock, hide the waiting UI,
 * read a leading error byte and read the body only when it is 0. Notice (N_) senders take no lock
 * and get no answer. Every reader consumes fields in the exact order and width the server writes
 * them, including fields it throws away.
 */
using System.Collections.Generic;
using UnityEngine;
using Match;
using Season;
using LitJson;
using System.Net.Sockets;
using System.Threading;

namespace Net
{
    public static partial class GProtocol
    {
        // N_SEASON_INGAME_STAMINA 패킹 함수
        static void OnPack_N_SEASON_INGAME_STAMINA(PacketWriter pw, List<xPlayerValue> values)
        {
            // The count and stat values are cut to one byte each, so at most 255 entries fit and
            // stat values above 255 wrap.
            pw.Serialize((byte)values.Count);

            // Each entry is the player ID at its own width followed by the one-byte stat value, in
            // list order.
            foreach (var inst in values)
            {
                pw.Serialize(inst.playerID);
                pw.Serialize((byte)inst.statValue);
            }
        }

        #region 시즌 경기 이닝 체인지 패킷
        /// <summary>
        /// The request body is the inning type then the inning number, one byte each; the answer
        /// handler releases the lock.
        /// </summary>
        public static Result OnSend_R_SEASON_INGAME_INNING_CHANGE(GameKeeper gKeeper)
        {
            if (gKeeper == null)
            {
                // Debug.Break pauses the Unity editor so the state can be inspected; the method
                // still goes on to return.
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();

                // Sub-codes such as 1001 under error 0 are client-side failures; no packet has
                // been sent and the lock is not taken.
                return new Result(0, 1001);
            }

            // A false Lock means this protocol is already locked, and Result.Locked tells the
            // caller that nothing was sent.
            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_INGAME_INNING_CHANGE) == false)
            {
                return Result.Locked;
            }

            PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_SEASON_INGAME_INNING_CHANGE);
            pw.Serialize((byte)gKeeper.playInningType);
            pw.Serialize((byte)gKeeper.playInning);
            // On a failed send the lock is released so the request can be retried.
            if (pw.SendPacketEx() == false)
            {
                Debug.LogError("[INGAME] OnSend_R_SEASON_INGAME_INNING_CHANGE error!");
                Packet.Unlock(PROTOCOL_TYPE.R_SEASON_INGAME_INNING_CHANGE);
                return Result.Failed;
            }

            // The inning-change log entry is written only after the send succeeds.
            gKeeper.LOG_GameInningChange();
            return Result.OK;
        }
        public static Result OnRecv_A_SEASON_INGAME_INNING_CHANGE(PacketRead reader, GameKeeper gKeeper)
        {
            // The lock and the inning pause are released before the error byte is read, so a
            // failed reply does not leave inning change blocked.
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_INGAME_INNING_CHANGE);
            GameKeeper.UnPauseInningChange();

            // Error 0 means success. Any other code is returned as it is and the body is not read.
            byte btErrorCode = reader.ReadByte();
            if (btErrorCode == 0)
            {
                // When gKeeper is null the echoed type and inning bytes are left unread and the
                // resume point is not touched.
                if (gKeeper != null)
                {
                    byte	type	= reader.ReadByte();
                    byte	inning	= reader.ReadByte();
                    // A mismatch with the inning the server echoes back is only logged; the local
                    // inning is still saved as the resume point.
                    if (gKeeper.playInning != inning || (byte)gKeeper.playInningType != type)
                    {
                        Debug.LogError("[INGAME] OnRecv_A_SEASON_INGAME_INNING_CHANGE error!");
                    }
                    // The resume point is saved from the client's own inning, not from the echoed
                    // bytes.
                    seasonMgr.resumeInfo.SetInning(gKeeper.playInning, gKeeper.playInningType);
                }
            }

            // The Result carries the server's error byte, with no client sub-code.
            return new Result(btErrorCode);
        }
        #endregion

        #region 시즌 경기 선수 교체 패킷
        /// <summary>
        /// The body is the team flag, a one-byte count, then an out ID and an in ID for each
        /// change.
        /// </summary>
        public static Result OnSend_R_SEASON_INGAME_PLAYER_CHANGE(bool isAway, List<ChangeData> changeList) //팀, 리스트(아웃타임 플레이어ID, 입장 타임 카드로드)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_INGAME_PLAYER_CHANGE) == false)
            {
                return Result.Locked;
            }

            PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_SEASON_INGAME_PLAYER_CHANGE);
            // Away is sent as 0 and home as 1.
            pw.Serialize(isAway ? (byte)0 : (byte)1);
            // The count is cut to one byte, so only lists of up to 255 changes keep a matching
            // count.
            pw.Serialize((byte)changeList.Count);
            for (int i = 0; i < changeList.Count; i++)
            {
                pw.Serialize(changeList[i].outPlayerID);
                pw.Serialize(changeList[i].inPlayerID);
            }
            if (pw.SendPacketEx() == false)
            {
                Debug.LogError("[INGAME] OnSend_R_SEASON_INGAME_PLAYER_CHANGE error!");
                Packet.Unlock(PROTOCOL_TYPE.R_SEASON_INGAME_PLAYER_CHANGE);
                return Result.Failed;
            }

            return Result.OK;
        }
        /// <summary>
        /// The reply carries the side that changed, so the caller learns it through teamType.
        /// </summary>
        public static Result OnRecv_A_SEASON_INGAME_PLAYER_CHANGE(PacketRead reader, GameManager gameMgr, out FieldType teamType)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_INGAME_PLAYER_CHANGE);
            // teamType stays Max when the reply has an error.
            teamType = FieldType.Max;

            byte btErrorCode = reader.ReadByte();
            if (btErrorCode == 0)
            {
                // Runner IDs on bases 1 to 3 are captured before the swap; an empty base stays 0.
                int[] runnerIDs = new int[3];
                // When there are no runners at all, the three entries stay 0 without any lookup.
                if (gameMgr.playerMgr.IsEmptyRunner() == false)
                {
                    Match.Player player = null;
                    for (int i = 0; i < 3; i++)
                    {
                        // The three runner positions are taken as consecutive enum values starting
                        // at ePP_RUNNER_1B, so i = 2 reads the runner on third.
                        player = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B + i);
                        if (player != null)
                        {
                            runnerIDs[i] = player.playerID;
                        }
                    }
                }

                // The changed side comes after the error byte and before the change count.
                teamType = (FieldType)reader.ReadByte();
                byte count = reader.ReadByte();
                List<ChangeData> changeList = new List<ChangeData>(count);
                for (int i = 0; i < count; i++)
                {
                    int outID = reader.ReadInt32();
                    int inID = reader.ReadInt32();
                    // The wire order is out then in, but the ChangeData constructor takes the in
                    // ID first.
                    changeList.Add(new ChangeData(inID, outID));
                }

                // ChangePlayer gets the runners as they stood before the change; the game state
                // moves to ChangePlayer only after the change has been applied.
                gameMgr.ChangePlayer(teamType, changeList, runnerIDs);
                gameMgr.SetGameState(StateType.ChangePlayer);
            }
            return new Result(btErrorCode);
        }
        #endregion

        #region 홈런 더비 패킷
        /// <summary>
        /// N_ packets are notifications with no lock and no reply handler.
        /// </summary>
        public static Result OnSend_N_SEASON_UPDATE_HOLD_CONDITION(FieldType field, int holdCondition)
        {
            // The field is cut to one byte.
            PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.N_SEASON_UPDATE_HOLD_CONDITION);
            pw.Serialize((byte)field);
            // The hold condition is cut to one byte.
            pw.Serialize((byte)holdCondition);
            if (pw.SendPacketEx() == false)
            {
                Debug.LogError("[INGAME] OnSend_N_SEASON_UPDATE_HOLD_CONDITION error!");
                return Result.Failed;
            }

            return Result.OK;
        }
        /// <summary>
        /// The play type goes out as a single byte, with no lock and no answer.
        /// </summary>
        public static Result OnSend_N_SEASON_PLAYTYPE(PlayType type)
		{
            PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.N_SEASON_PLAYTYPE);
            pw.Serialize((byte)type);

            if (pw.SendPacketEx() == false)
            {
                Debug.LogError("[INGAME] OnSend_N_SEASON_PLAYTYPE error!");
                return Result.Failed;
            }

            return Result.OK;
        }
        /// <summary>
        /// The request has no body; the derby state comes back in the answer.
        /// </summary>
        public static Result OnSend_R_SEASON_HRDERBY_INFO()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_HRDERBY_INFO) == false)
            {
                return Result.Locked;
            }

            // The waiting UI stays up until the answer handler turns it off.
            WaitingUI.Active(true);

            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_HRDERBY_INFO);
            if (pw.SendPacketEx() == false)
            {
                // This failed-send path keeps the lock and the waiting UI active.
                return Result.Failed;
            }

            return Result.OK;
        }
        public static Result OnRecv_A_SEASON_HRDERBY_INFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_HRDERBY_INFO);

            WaitingUI.Active(false);

            // Only codes 0 and 1 have handling here; any other code is returned unchanged with no
            // body read.
            byte btErrorCode = reader.ReadByte();
            if (btErrorCode == 0)
            {
                // The derby is applied before any of the body is read, so a failure here leaves
                // the whole body unread.
                if (seasonMgr.ApplyHomerunDerby() == false)
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    Debug.Break();

                    // Nothing more is read from the packet once the derby cannot be applied.
                    return new Result(0, 2001);
                }

                // ApplyInfo takes the status before the condition count, the reverse of their
                // order on the wire.
                int round = reader.ReadByte();
                int conditionType = reader.ReadByte();
                int conditionCount = reader.ReadInt32();
                int status = reader.ReadByte();
                sHRDerbyMgr.ApplyInfo(round, conditionType, status, conditionCount);

                PlayerBase player = null;
                // Each ranker row is 46 bytes: rank (1), team ID (4), unique ID (4), player ID
                // (4), enchant (1), skill UID (4), six equipment UIDs (24) and card ID (4).
                int rankCount = reader.ReadByte();
                int b = 0;
                for (; b < rankCount; ++b)
                {
                    int rank = reader.ReadByte();
                    int teamID = reader.ReadInt32();
                    int uniqueID = reader.ReadInt32();
                    int playerID = reader.ReadInt32();
                    byte enchant = reader.ReadByte();
                    int skillUID = reader.ReadInt32();
                    int[] equipUIDs = new int[6];
                    for (int i = 0; i < 6; ++i)
                    {
                        equipUIDs[i] = reader.ReadInt32();
                    }
                    int cardID = reader.ReadInt32();

                    // The team ID is converted before it is compared with the user's team below.
                    teamID = seasonMgr.ConvertToUserTeamID(teamID);
                    // A new card is built from the player ID, enchant and card ID; the unique ID
                    // and skill UID are set on it afterwards.
                    player = PlayerFactory.BuildNewCard(playerID, enchant, cardID);
                    player.uniqueID = uniqueID;
                    player.skillUID = skillUID;

                    // Only positive equipment UIDs are equipped, and they go into slots packed
                    // from 0. For example, {0, 12, 0, 7, 0, 0} equips 12 to slot 0 and 7 to slot
                    // 1.
                    int cursor = 0;
                    for (int a = 0; a < equipUIDs.Length; ++a)
                    {
                        if (0 < equipUIDs[a])
                        {
                            player.OnEquip(cursor++, equipUIDs[a]);
                        }
                    }

                    // The last argument marks the ranker that belongs to the user's own team. The
                    // team ID is compared after it has gone through ConvertToUserTeamID.
                    sHRDerbyMgr.ApplyRanker(player, rank, teamID, seasonMgr.userTeamID == teamID ? true : false);
                }

                // Each training row is 6 bytes: the player's unique ID (4), the stat type (1) and
                // the amount (1).
                int totalHRCount = reader.ReadByte();
                for (int a = 0; a < totalHRCount; a++)
                {
                    int playerUID = reader.ReadInt32();
                    int valueType = reader.ReadByte();
                    int valueAmount = reader.ReadByte();

                    // Training rows are grouped by player, so the lookup only runs when the UID
                    // changes. On the first row, player may still be the last ranker built above.
                    if (player == null || player.uniqueID != playerUID)
                    {
                        // Players are looked up by unique ID among the derby players; a UID with
                        // no player leaves its row unapplied.
                        HRDerbyPlayer hrDerbyPlayer = sHRDerbyMgr.players.FindPlayer(playerUID);
                        player = hrDerbyPlayer != null ? hrDerbyPlayer.player : null;
                    }
                    if (player != null)
                    {
                        player.trainingStatus.Set((PlayerAddStat)valueType, valueAmount);
                    }
                }

                #region 더비 결과
                // Each round result is 11 bytes: round number, home number and away number (one
                // byte each), then the home and away home run counts (four bytes each).
                int resultCount = reader.ReadByte();
                List<HRDerbyRoundResult> results = new List<HRDerbyRoundResult>();
                for (int i = 0; i < resultCount; i++)
                {
                    HRDerbyRoundResult instRound = new HRDerbyRoundResult();
                    instRound.roundNumber = reader.ReadByte();
                    instRound.homeNoPlayer = reader.ReadByte();
                    instRound.awayNoPlayer = reader.ReadByte();
                    instRound.homeHRCount = reader.ReadInt32();
                    instRound.awayHRCount = reader.ReadInt32();
                    results.Add(instRound);
                }
                // Results are sorted before they are applied, so rounds are filled in the order
                // set by HRDerbyRoundResult.Compare, not in the order they arrived.
                results.Sort(HRDerbyRoundResult.Compare);
                foreach (var result in results)
                {
                    // FindRound takes the away number before the home number, which is the reverse
                    // of the wire order.
                    HRDerbyRound hrDerbyRound = sHRDerbyMgr.rounds.FindRound(result.roundNumber, result.awayNoPlayer, result.homeNoPlayer);
                    if (hrDerbyRound == null)
                    {
                        Debug.LogError("!!!--ERROR--!!!");
                        Debug.Break();

                        continue;
                    }

                    // The load handler uses this second argument for the remaining seconds; stored
                    // results always pass 100 here.
                    hrDerbyRound.awayPlayer.SetHomerun(result.awayHRCount, 100, 0, 0);
                    hrDerbyRound.homePlayer.SetHomerun(result.homeHRCount, 100, 0, 0);
                    hrDerbyRound.OnResult();
                    // The round is marked as resulted before it is handed to SetPlayer.
                    sHRDerbyMgr.rounds.SetPlayer(hrDerbyRound);
                }
                #endregion

                // An unfinished derby returns sub-code 1001 and a finished one returns 1002, so
                // the caller can tell which status was raised.
                if (sHRDerbyMgr.info.isEnding == false)
                {
                    seasonMgr.OnStatus(SeasonStatus.HRDerbyStart);
                    return new Result(0, 1001);
                }
                else
                {
                    seasonMgr.OnStatus(SeasonStatus.HRDerbyFinish);
                    return new Result(0, 1002);
                }
            }
            else if (btErrorCode == 1)
            {
                // Error 1 carries no body. If the derby is in progress and its rankers can be
                // applied, 1003 is returned and nothing else changes.
                if (seasonMgr.isPlayHRDerby == true && seasonMgr.ApplyHomerunRankers() == true)
                {
                    return new Result(1, 1003);
                }

                // Otherwise the season moves to the next derby index (for example 3 becomes 4) and
                // the held derby is cleared, which returns 1004.
                seasonMgr.SetHRDerby(seasonMgr.seasonInfo.hrDerbyIndex + 1);
                seasonMgr.ClearHomerunDerby();

                return new Result(1, 1004);
            }

            // Codes other than 0 and 1 are returned unchanged.
            return new Result(btErrorCode);
        }
        /// <summary>
        /// The rankers are checked before the lock is taken, so a 1001 failure leaves no lock and
        /// no waiting UI.
        /// </summary>
        public static Result OnSend_R_SEASON_HRDERBY_START()
        {
            HomerunRankers homerunRankers = seasonMgr.homerunRankers;
            if (homerunRankers == null || homerunRankers.isValid == false)
            {
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();

                return new Result(0, 1001);
            }

            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_HRDERBY_START) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_HRDERBY_START);
            // Rank starts at -1, so no loop index matches it until GetMyRanker fills it in.
            int rank = -1;
            BatterRecord brRecord = null;
            // GetMyRanker fills rank (0-based) and brRecord for the user's own batter; the user's
            // entry is sent separately from the AI list that follows.
            if (homerunRankers.GetMyRanker(seasonMgr.userTeamID, ref rank, ref brRecord) == false)
            {
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();

                return new Result(0, 1002);
            }
            // The user's entry is the batter's unique ID followed by the 1-based rank.
            pw.Serialize(brRecord.uniqueID);
            // The wire rank is 1-based, so a 0-based rank of 2 goes out as 3.
            pw.Serialize((byte)(rank + 1));
            // The user's own slot is left out of the list, so with maxCount 8 the count sent is 7.
            pw.Serialize((byte)(homerunRankers.maxCount - 1));
            // With maxCount 8 and a user rank of 2, entries are written for indices 0, 1 and 3 to
            // 7, with wire slots 1, 2 and 4 to 8.
            for (int a = 0; a < homerunRankers.maxCount; ++a)
            {
                // The user's own index is skipped without calling GetAIRanker, so brRecord still
                // holds the user's record there and nothing is written for that index.
                if (rank != a && homerunRankers.GetAIRanker(a, ref brRecord) == false)
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    Debug.Break();

                    return new Result(0, 1003);
                }

                if (rank != a)
                {
                    // Each AI entry is the 1-based slot byte, then the team ID, player UID and
                    // enchant from the AI record.
                    pw.Serialize((byte)(a + 1));
                    pw.Serialize(brRecord.teamID);
                    pw.Serialize(brRecord.playerUID);
                    pw.Serialize(brRecord.enchant);
                }
            }
            if (pw.SendPacketEx() == false)
            {
                return Result.Failed;
            }

            return Result.OK;
        }
        public static Result OnRecv_A_SEASON_HRDERBY_START(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_HRDERBY_START);

            WaitingUI.Active(false);

            // On error no player is updated and the HRDerbyStart status is not raised.
            byte btErrorCode = reader.ReadByte();
            if (btErrorCode == 0)
            {
                // As in the info answer, the derby must be applied before the player rows are
                // read.
                if (seasonMgr.ApplyHomerunDerby() == false)
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    Debug.Break();

                    return new Result(0, 1001);
                }

                HRDerbyPlayers hrDerbyPlayers = seasonMgr.hrDerbyMgr.players;

                // Each player row is the slot number byte, two discarded ints, player ID, enchant
                // byte, skill UID and training EXP, then six equipment UIDs.
                int readCount = reader.ReadByte();
                for (int a = 0; a < readCount; ++a)
                {
                    int no = reader.ReadByte();
                    reader.ReadInt32(); // uniqueID
                    reader.ReadInt32(); // teamID
                    int playerID = reader.ReadInt32();
                    byte enchant = reader.ReadByte();
                    int skillUID = reader.ReadInt32();
                    int trainingEXP = reader.ReadInt32();

                    PlayerBase player = null;
                    // Players are first found by slot number here and then checked against the
                    // player ID.
                    HRDerbyPlayer hrDerbyPlayer = hrDerbyPlayers.GetPlayer(no);
                    // The slot number must match the player ID the client holds. A mismatch or
                    // empty slot stops reading with 1002 and leaves the rest of the packet unread.
                    if (hrDerbyPlayer != null && hrDerbyPlayer.playerID == playerID)
                    {
                        player = hrDerbyPlayer.player;
                    }
                    if (player == null)
                    {
                        return new Result(0, 1002);
                    }

                    // Enchant, training EXP and skill UID are overwritten on the player the client
                    // already holds, not on a new card.
                    player.playerEnchant = enchant;
                    player.trainingEXP = trainingEXP;
                    player.skillUID = skillUID;

                    // Equipment is packed from slot 0 as in the info answer, so only positive UIDs
                    // take a slot.
                    int cursor = 0;
                    for (int i = 0; i < 6; ++i)
                    {
                        int val = reader.ReadInt32();
                        if (0 < val)
                        {
                            player.OnEquip(cursor++, val);
                        }
                    }
                }

                // These two hold the last player found, so consecutive rows for the same UID skip
                // the lookup.
                int hrDerbyPlayerNo = -1;
                PlayerBase hrDerbyMaterial = null;
                int valuesCount = reader.ReadByte();
                for (int i = 0; i < valuesCount; i++)
                {
                    int playerUID = reader.ReadInt32();
                    int valueType = reader.ReadByte();
                    int valueAmount = reader.ReadByte();

                    // A row whose UID is not found returns 1002.
                    if (hrDerbyPlayerNo != playerUID || hrDerbyMaterial == null)
                    {
                        hrDerbyMaterial = null;
                        // The per-row UID is looked up by unique ID through FindPlayer, not by
                        // slot number.
                        HRDerbyPlayer hrDerbyPlayer = hrDerbyPlayers.FindPlayer(playerUID);
                        if (hrDerbyPlayer != null)
                        {
                            hrDerbyPlayerNo = playerUID;
                            hrDerbyMaterial = hrDerbyPlayer.player;
                        }
                    }
                    if (hrDerbyMaterial == null)
                    {
                        return new Result(0, 1002);
                    }

                    hrDerbyMaterial.trainingStatus.Set((PlayerAddStat)valueType, valueAmount);
                }

                // HRDerbyStart is raised only after every row has been applied; an early 1002
                // return skips it.
                seasonMgr.OnStatus(SeasonStatus.HRDerbyStart);
            }

            return new Result(btErrorCode);
        }
        /// <summary>
        /// The user's round is checked before the lock is taken, so a 1001 failure leaves no lock
        /// and no waiting UI.
        /// </summary>
        public static Result OnSend_R_SEASON_HRDERBY_MATCHSTART()
        {
            HRDerbyRound userHRDerbyRound = sHRDerbyMgr.GetUserPlayRound();
            if (userHRDerbyRound == null || userHRDerbyRound.isValid == false)
            {
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();

                return new Result(0, 1001);
            }

            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_HRDERBY_MATCHSTART) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_HRDERBY_MATCHSTART);
            // The body is the home and away player numbers as bytes, then the home and away simul
            // counts at their own width.
            pw.Serialize((byte)userHRDerbyRound.homePlayer.number);
            pw.Serialize((byte)userHRDerbyRound.awayPlayer.number);
            pw.Serialize(userHRDerbyRound.homePlayer.simulCount);
            pw.Serialize(userHRDerbyRound.awayPlayer.simulCount);
            if (pw.SendPacketEx() == false)
            {
                return Result.Failed;
            }

            return Result.OK;
        }
        public static Result OnRecv_A_SEASON_HRDERBY_MATCHSTART(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_HRDERBY_MATCHSTART);

            WaitingUI.Active(false);

            byte btErrorCode = reader.ReadByte();
            if (btErrorCode == 0)
            {
                // The round byte is read only to move past it.
                reader.ReadByte(); // round
                int homePlayerNumber = reader.ReadByte();
                int awayPlayerNumber = reader.ReadByte();
                int homeSimulCount = reader.ReadInt32();
                int awaySimulCount = reader.ReadInt32();
                // The same button type and count are given to both players.
                int prohibitionButtonType = reader.ReadInt32();
                int prohibitionButtonCount = reader.ReadInt32();

                HRDerbyRound hrDerbyRound = sHRDerbyMgr.GetUserPlayRound();
                // The answer applies only when both player numbers match the user's current round.
                if (hrDerbyRound != null && hrDerbyRound.isValid && hrDerbyRound.awayPlayer.number == awayPlayerNumber && hrDerbyRound.homePlayer.number == homePlayerNumber)
                {
                    // Each player is reset before the simul count and the button settings are
                    // applied; the load answer keeps the existing values and sets home run counts
                    // instead.
                    hrDerbyRound.awayPlayer.Reset();
                    hrDerbyRound.awayPlayer.SetSimul(awaySimulCount, 0);
                    hrDerbyRound.awayPlayer.SetPlaying(prohibitionButtonType, prohibitionButtonCount);

                    hrDerbyRound.homePlayer.Reset();
                    hrDerbyRound.homePlayer.SetSimul(homeSimulCount, 0);
                    hrDerbyRound.homePlayer.SetPlaying(prohibitionButtonType, prohibitionButtonCount);

                    hrDerbyRound.OnPlaying();
                    // The round is marked as playing first, then the derby status becomes Playing.
                    sHRDerbyMgr.ApplyStatus(HRDerbyStatus.Playing);
                }
                else
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    Debug.Break();

                    return new Result(0, 1001);
                }
            }

            return new Result(btErrorCode);
        }
        /// <summary>
        /// The request has no body; the round in progress comes back in the answer.
        /// </summary>
        public static Result OnSend_R_SEASON_HRDERBY_LOAD()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_HRDERBY_LOAD) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_HRDERBY_LOAD);
            if (pw.SendPacketEx() == false)
            {
                return Result.Failed;
            }

            return Result.OK;
        }
        public static Result OnRecv_A_SEASON_HRDERBY_LOAD(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_HRDERBY_LOAD);

            WaitingUI.Active(false);

            byte btErrorCode = reader.ReadByte();
            if (btErrorCode == 0)
            {
                // The body is three bytes, then eight ints: two home run counts, two simul counts,
                // the remaining time, a discarded duration and the two button values.
                reader.ReadByte(); // round
                int homePlayerNumber = reader.ReadByte();
                int awayPlayerNumber = reader.ReadByte();
                int homeHomerunCount = reader.ReadInt32();
                int awayHomerunCount = reader.ReadInt32();
                int homeSimulCount = reader.ReadInt32();
                int awaySimulCount = reader.ReadInt32();
				int remainPlayingTime = reader.ReadInt32();
                reader.ReadInt32(); // simulProhibitionDuration
                int prohibitionButtonType = reader.ReadInt32();
                int prohibitionButtonCount = reader.ReadInt32();

				HRDerbyRound hrDerbyRound = sHRDerbyMgr.GetUserPlayRound();
                // The response only applies to the round the user is playing, and only when both
                // player numbers match it. Anything else breaks and returns 1001.
                if (hrDerbyRound != null && hrDerbyRound.isValid && hrDerbyRound.awayPlayer.number == awayPlayerNumber && hrDerbyRound.homePlayer.number == homePlayerNumber)
                {
                    hrDerbyRound.awayPlayer.SetSimul(awaySimulCount, 0);
                    // remainPlayingTime arrives in milliseconds and is turned into seconds, so
                    // 45000 becomes 45.0.
                    hrDerbyRound.awayPlayer.SetHomerun(awayHomerunCount, remainPlayingTime * 0.001f, 0, 0);
                    hrDerbyRound.awayPlayer.SetPlaying(prohibitionButtonType, prohibitionButtonCount);

                    hrDerbyRound.homePlayer.SetSimul(homeSimulCount, 0);
                    hrDerbyRound.homePlayer.SetHomerun(homeHomerunCount, remainPlayingTime * 0.001f, 0, 0);
                    hrDerbyRound.homePlayer.SetPlaying(prohibitionButtonType, prohibitionButtonCount);

                    hrDerbyRound.OnPlaying();
                }
                else
                {
                    Debug.LogErrorFormat("!!!--ERROR--!!! : {0}", "OnRecv_A_SEASON_HRDERBY_LOAD");
                    Debug.Break();

                    return new Result(0, 1001);
                }
            }

            return new Result(btErrorCode);
        }
        /// <summary>
        /// The body is the remaining seconds and the concentration value as two ints.
        /// </summary>
        public static Result OnSend_N_SEASON_HRDERBY_THROW(int remainSecond, int concentrate)
        {
            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.N_SEASON_HRDERBY_THROW);
            pw.Serialize(remainSecond);
            pw.Serialize(concentrate);

            if (pw.SendPacketEx() == false)
            {
                return Result.Failed;
            }

            return Result.OK;
        }
        public static Result OnSend_N_SEASON_HRDERBY_HITRESULT(bool isHome, int remainSecond, int concentrate, float distance, int homerunCount)
        {
            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.N_SEASON_HRDERBY_HITRESULT);
            // Home is sent as 1 and away as 0 here. The player-change packet uses the opposite
            // sense for its team flag.
            pw.Serialize((byte)(isHome ? 1 : 0));
            pw.Serialize(remainSecond);
            pw.Serialize(concentrate);
            // Distance is sent as an integer in thousandths, so 123.4567 goes out as 123456
            // because the cast drops the rest.
            pw.Serialize((int)(distance * 1000));
            // The home run count is cut to one byte.
            pw.Serialize((byte)homerunCount);

            if (pw.SendPacketEx() == false)
            {
                return Result.Failed;
            }

            return Result.OK;
        }
        /// <summary>
        /// The round list is written after the lock is taken and the waiting UI is shown.
        /// </summary>
        public static Result OnSend_R_SEASON_HRDERBY_MATCHEND()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_HRDERBY_MATCHEND) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_HRDERBY_MATCHEND);

            HRDerbyRound userHRDerbyRound = sHRDerbyMgr.GetUserPlayRound();
            // A round that has a result and ended in a draw sends only an int 0 in place of the
            // byte count and the round list.
            if (userHRDerbyRound != null && userHRDerbyRound.isResult && userHRDerbyRound.isDraw)
            {
                pw.Serialize(0);
            }
            else
            {
                // Each listed round sends home and away numbers as bytes, followed by both total
                // counts.
                List<HRDerbyRound> hrDerbyRounds = sHRDerbyMgr.GetPlayRounds(true);

                pw.Serialize((byte)hrDerbyRounds.Count);
                foreach (var round in hrDerbyRounds)
                {
                    // Each round writes the home and away numbers as bytes, then both total counts
                    // at their own width.
                    pw.Serialize((byte)round.homePlayer.number);
                    pw.Serialize((byte)round.awayPlayer.number);

                    pw.Serialize(round.homePlayer.totalCount);
                    pw.Serialize(round.awayPlayer.totalCount);
                }
            }

            if (pw.SendPacketEx() == false)
            {
                return Result.Failed;
            }

            return Result.OK;
        }
        public static Result OnRecv_A_SEASON_HRDERBY_MATCHEND(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_HRDERBY_MATCHEND);

            WaitingUI.Active(false);

			byte btErrorCode = reader.ReadByte();
            if (btErrorCode == 0)
            {
                // The body is the round, winner and loser numbers as bytes, then the score as an
                // int.
                int round = reader.ReadByte();
                int winNoPlayer = reader.ReadByte();
                int loseNoPlayer = reader.ReadByte();
                int scoreAmount = reader.ReadInt32();

                // The arguments are passed in a different order from the reading order: winner,
                // round, loser, score.
                sHRDerbyMgr.ApplyInfo(winNoPlayer, round, loseNoPlayer, scoreAmount);
            }

            return new Result(btErrorCode);
        }
        public static Result OnSend_R_SEASON_HRDERBY_END()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_HRDERBY_END) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_HRDERBY_END);
            if (pw.SendPacketEx() == false)
            {
                return Result.Failed;
            }

            return Result.OK;
        }
        public static Result OnRecv_A_SEASON_HRDERBY_END(PacketRead reader, ref List<ItemUnit> rewards)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_HRDERBY_END);

            WaitingUI.Active(false);

            byte btErrorCode = reader.ReadByte();
            if (btErrorCode == 0)
            {
                // The body is the score (discarded), the point total as a long, the next round
                // byte and a reward count byte, then a type and count int for each reward.
                reader.ReadInt32(); // score
                long userPoint = reader.ReadInt64();
                int nextRound = reader.ReadByte();
				
                int rewardCount = reader.ReadByte();
                // rewards is appended to rather than replaced, so the caller decides whether to
                // clear it first.
                if (0 < rewardCount)
				{
                    for (int i = 0; i < rewardCount; i++)
                    {
                        int rewardType = reader.ReadInt32();
                        int rewardCount_ = reader.ReadInt32();
                        rewards.Add(new ItemUnit(rewardType, rewardCount_));
                    }
                }

                // InitPrevExchange is called before the point total is replaced, as the
                // inventory-extend handler also does before changing cash.
                userBase.InitPrevExchange();
                userBase.Point_Change(userPoint);
                // The next round from the server is stored before the HRDerbyResult status is
                // raised.
                seasonMgr.SetHRDerby(nextRound);
                seasonMgr.OnStatus(SeasonStatus.HRDerbyResult);
            }
            return new Result(btErrorCode);
        }
        #endregion

        #region Manage
        /// <summary>
        /// A notice with no body, sent without a lock.
        /// </summary>
        public static Result OnSend_N_MANAGEMENT_ENTER()
        {
            PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.N_MANAGEMENT_ENTER);

            if (pw.SendPacketEx() == false)
            {
                return Result.Failed;
            }

            return Result.OK;
        }
        public static Result OnSend_R_MANAGE_LOBBY_INFO()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_MANAGE_LOBBY_INFO) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_MANAGE_LOBBY_INFO);
            if (pw.SendPacketEx() == false)
            {
                return Result.Failed;
            }

            return Result.OK;
        }
        public static Result OnRecv_A_MANAGE_LOBBY_INFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_MANAGE_LOBBY_INFO);

            WaitingUI.Active(false);

            byte btErrorCode = reader.ReadByte();
            // State and config are read and applied whatever the error code is, so the server
            // always sends them.
            byte state = reader.ReadByte();
            int config = reader.ReadInt32();
            // The training lobby gets the state byte and the config int even when the error code
            // is not 0.
            trainingMgr.SetTrainingLobbyData(state, config);
            return new Result(btErrorCode);
        }
        #endregion

        #region 선수 교체(라인업) 패킷
        /// <summary>
        /// The body is the roster number byte, four ints (destination UID and player ID, source UID
        /// and player ID) and the DH byte.
        /// </summary>
        public static Result OnSend_R_TEAMCARD_SWAPLINEUP(int rosterNo, int destUID, int destPlayerID, int srcUID, int srcPlayerID, byte btDH)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_SWAPLINEUP) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_SWAPLINEUP);
            pw.Serialize((byte)rosterNo);           //로스터 번호
            pw.Serialize(destUID);
            pw.Serialize(destPlayerID);
            pw.Serialize(srcUID);
            pw.Serialize(srcPlayerID);
            pw.Serialize(btDH);                     //DH변경 여부 0 또는 1
            if (pw.SendPacketEx() == false)
            {
                return Result.Failed;
            }

            return Result.OK;
        }
        public static Result OnRecv_A_TEAMCARD_SWAPLINEUP(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_SWAPLINEUP);

            WaitingUI.Active(false);

            byte btErrorCode = reader.ReadByte();
            if (btErrorCode == 0)
            {
                // The answer holds each side's UID, position byte and player ID byte, destination
                // first, then the DH byte.
                int rosterNo = reader.ReadByte();
                int destUID = reader.ReadInt32();
                PlayerPosition destPosition = (PlayerPosition)reader.ReadByte();
                // Player IDs come back as single bytes here, while the request sent them as Int32.
                int dstPlayerID = reader.ReadByte();
                int srcUID = reader.ReadInt32();
                PlayerPosition srcPosition = (PlayerPosition)reader.ReadByte();
                int srcPlayerID = reader.ReadByte();
                byte btDH = reader.ReadByte();
                // Any nonzero DH byte counts as a DH change.
                bool isDHChange = btDH == 0 ? false : true;
                // When the roster is not found nothing is applied, but the server's code is still
                // returned.
                Roster roster = rosterMgr.FindRoster(rosterNo);
                if (roster != null)
                {
                    // Send 쪽에서 출발 유닛은 이동, 목적지 유닛은 출발 위치에 가도록 요청하고
                    // 응답 메시지도 이와 같이 이루어져 있다.
                    roster.ApplyLineup(srcPlayerID, srcPosition, cardMgr.FindCard(srcUID), isDHChange);
                    roster.ApplyLineup(dstPlayerID, destPosition, cardMgr.FindCard(destUID), isDHChange);
                }
            }
            return new Result(btErrorCode);
        }
        #endregion

        #region 선수 교체(라인업) 포지션 변경 패킷
        /// <summary>
        /// The body has the same layout as the lineup swap; only the protocol type differs.
        /// </summary>
        public static Result OnSend_R_TEAMCARD_SWAPLINEUP_POSITION(int rosterNo, int destUID, int destPlayerID, int srcUID, int srcPlayerID, byte btDH)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_SWAPLINEUP_POSITION) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_SWAPLINEUP_POSITION);
            pw.Serialize((byte)rosterNo);           //로스터 번호
            pw.Serialize(destUID);
            pw.Serialize(destPlayerID);
            pw.Serialize(srcUID);
            pw.Serialize(srcPlayerID);
            pw.Serialize(btDH);                     //DH변경 여부 0 또는 1
            if (pw.SendPacketEx() == false)
            {
                return Result.Failed;
            }

            return Result.OK;
        }
        public static Result OnRecv_A_TEAMCARD_SWAPLINEUP_POSITION(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_SWAPLINEUP_POSITION);

            WaitingUI.Active(false);

            byte btErrorCode = reader.ReadByte();
            if (btErrorCode == 0)
            {
                // Read and applied exactly as in the lineup swap answer: the source player first,
                // then the destination.
                int rosterNo = reader.ReadByte();
                int destUID = reader.ReadInt32();
                PlayerPosition destPosition = (PlayerPosition)reader.ReadByte();
                int dstPlayerID = reader.ReadByte();
                int srcUID = reader.ReadInt32();
                PlayerPosition srcPosition = (PlayerPosition)reader.ReadByte();
                int srcPlayerID = reader.ReadByte();
                byte btDH = reader.ReadByte();
                bool isDHChange = btDH == 0 ? false : true;
                Roster roster = rosterMgr.FindRoster(rosterNo);
                if (roster != null)
                {
                    // Send 쪽에서 출발 유닛은 이동, 목적지 유닛은 출발 위치에 가도록 요청하고
                    // 응답 메시지도 이와 같이 이루어져 있다.
                    roster.ApplyLineup(srcPlayerID, srcPosition, cardMgr.FindCard(srcUID), isDHChange);
                    roster.ApplyLineup(dstPlayerID, destPosition, cardMgr.FindCard(destUID), isDHChange);
                }
            }
            return new Result(btErrorCode);
        }
        #endregion

        #region 인벤토리 확장 패킷
        public static Result OnSend_R_PLAYER_INVENTORY_EXTEND(byte invenNum)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_PLAYER_INVENTORY_EXTEND) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_PLAYER_INVENTORY_EXTEND);
            // The body is just the inventory number byte.
            pw.Serialize(invenNum);
            if (pw.SendPacketEx() == false)
            {
                return Result.Failed;
            }

            return Result.OK;
        }
        public static Result OnRecv_A_PLAYER_INVENTORY_EXTEND(PacketRead reader, out byte invenCount)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_PLAYER_INVENTORY_EXTEND);

            WaitingUI.Active(false);

            invenCount = 0;
            byte btErrorCode = reader.ReadByte();
            if (btErrorCode == 0)
            {
                byte invenUpdate = reader.ReadByte();
                // The new inventory count is a byte and the cash left is a long.
                long currentCash = reader.ReadInt64();
                // invenCount is only set on success and is 0 otherwise.
                invenCount = invenUpdate;
                userBase.InitPrevExchange();
                userBase.Cash_Change(currentCash);
            }

            return new Result(btErrorCode);
        }
        #endregion

        #region 인벤토리 선수 교체 패킷
        public static Result OnSend_R_TEAMCARD_SWAPINVEN(int rosterNo, int destUID, int destPlayerID, int srcUID, int srcPlayerID)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_SWAPINVEN) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            // The body is the roster number byte, then the destination UID and player ID and the
            // source UID and player ID.
            PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_SWAPINVEN);
            // This request has no DH byte, unlike the lineup swaps.
            pw.Serialize((byte)rosterNo);               //로스터 번호
            pw.Serialize(destUID);
            pw.Serialize(destPlayerID);
            pw.Serialize(srcUID);
            pw.Serialize(srcPlayerID);

            if (pw.SendPacketEx() == false)
            {
                return Result.Failed;
            }

            return Result.OK;
        }
        #endregion

        // N_SEASON_INGAME_TURNEND: 턴 종료 알림
        public static Result OnSend_N_SEASON_INGAME_TURNEND(GameKeeper gKeeper)
        {
            // The game keeper is checked before the packet is built, so a null keeper sends
            // nothing.
            if (gKeeper == null)
            {
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();
                return new Result(0, 1001);
            }

            // A notice: no lock and no waiting UI, so turn ends are never blocked by one another.
            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.N_SEASON_INGAME_TURNEND, PACKET_ENCRYPT_TYPE.pET_AES);
            // The turn state goes out as single bytes, except pitchCount which is written at its
            // own width; then come the record lists, the situations, the three pitcher IDs and the
            // user team's stamina list.
            pw.Serialize((byte)gKeeper.playInningScore);
            pw.Serialize((byte)gKeeper.outCount);
            pw.Serialize((byte)gKeeper.strikeCount);
            pw.Serialize((byte)gKeeper.ballCount);
            pw.Serialize((byte)gKeeper.pitcherStamina);
            pw.Serialize(gKeeper.pitchCount);
            pw.Serialize((byte)gKeeper.batterIndex);

            // The record lists go out in a fixed order: home pitchers, home batters, away
            // pitchers, away batters.
            OnPack_N_SEASON_INGAME_RECORD(pw, gKeeper.homeTeamData.pitcherRecords);
            OnPack_N_SEASON_INGAME_RECORD(pw, gKeeper.homeTeamData.batterRecords);
            OnPack_N_SEASON_INGAME_RECORD(pw, gKeeper.awayTeamData.pitcherRecords);
            OnPack_N_SEASON_INGAME_RECORD(pw, gKeeper.awayTeamData.batterRecords);
            OnPack_N_SEASON_INGAME_SITUATION(pw, gKeeper);
            pw.Serialize(gKeeper.winPitcherID);
            pw.Serialize(gKeeper.losePitcherID);
            pw.Serialize(gKeeper.savePitcherID);

            OnPack_N_SEASON_INGAME_STAMINA(pw, gKeeper.userTeamData.pitcherStamina);

            // The keeper is reset only after a successful send, so a failed send keeps the turn's
            // data for another try.
            if (pw.SendPacketEx())
            {
                gKeeper.LOG_GameTurnEnd();
                gKeeper.Reset();
                return Result.OK;
            }

            Debug.LogError("[INGAME] OnSend_N_SEASON_INGAME_TURNEND error!");
            return Result.Failed;
        }

        // N_SEASON_INGAME_RECORD 패킹 함수
        static void OnPack_N_SEASON_INGAME_RECORD(PacketWriter pw, List<xPlayerRecord> records)
        {
            // The count and both record values are cut to one byte each, so a value of 300 goes
            // out as 44.
            pw.Serialize((byte)records.Count);
            foreach (xPlayerRecord record in records)
            {
                pw.Serialize(record.playerID);
                pw.Serialize((byte)record.recordType);
                pw.Serialize((byte)record.recordValue);
            }
        }

        // N_SEASON_INGAME_SITUATION 패킹 함수
        static void OnPack_N_SEASON_INGAME_SITUATION(PacketWriter pw, GameKeeper gKeeper)
        {
            // The count is cut to a byte before the loop, and the loop runs on that byte, so the
            // number written always matches the entries that follow.
            byte count = (byte)gKeeper.situationCount;
            pw.Serialize(count);
            for (int i = 0; i < count; ++i)
            {
                GameSituationInfo info = gKeeper.GetSituation(i);
                if (info == null)
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    Debug.Break();
                }

                // Each situation is the player ID followed by eight single bytes in this fixed
                // order.
                pw.Serialize(info.playerID);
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


        #region 인벤토리 선수 교체 응답
        /// <summary>
        /// The inventory card takes the lineup place of the one it replaces.
        /// </summary>
        public static Result OnRecv_A_TEAMCARD_SWAPINVEN(PacketRead reader, out int rosterNo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_SWAPINVEN);

            WaitingUI.Active(false);

            // rosterNo stays 0 unless the answer succeeds.
            rosterNo = 0;

            byte btErrorCode = reader.ReadByte();
            if (btErrorCode == 0)
            {
                rosterNo = reader.ReadByte();
                // The destination UID is discarded: the source card is placed at the destination's
                // position and player ID, always without a DH change.
                reader.ReadInt32(); // destUID
                PlayerPosition destPosition = (PlayerPosition)reader.ReadByte();
                int dstPlayerID = reader.ReadByte();
                int srcUID = reader.ReadInt32();
                Roster roster = rosterMgr.FindRoster(rosterNo);
                if (roster != null)
                {
                    roster.ApplyLineup(dstPlayerID, destPosition, cardMgr.FindCard(srcUID), false);
                }
            }
            return new Result(btErrorCode);
        }
        #endregion

        #region 팀덱, 라인업 최적화, 로스터 구매 패킷
        /// <summary>
        /// The request and the notice share the layout written by OnPack_TEAMDECK.
        /// </summary>
        public static Result OnSend_R_TEAMDECK_REGIST(TeamDeck.IDs teamDeckIDs, byte rosterNo)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_TEAMDECK_REGIST) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMDECK_REGIST);
            OnPack_TEAMDECK(pw, teamDeckIDs, rosterNo);

            if (pw.SendPacketEx() == false)
            {
                return Result.Failed;
            }

            return Result.OK;
        }

        // N_TEAMDECK_REGIST: 팀덱 변경 알림 (응답 없음)
        public static Result OnSend_N_TEAMDECK_REGIST(TeamDeck.IDs teamDeckIDs, byte rosterNo)
        {
            PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.N_TEAMDECK_REGIST);
            OnPack_TEAMDECK(pw, teamDeckIDs, rosterNo);

            if (pw.SendPacketEx() == false)
            {
                return Result.Failed;
            }

            return Result.OK;
        }

        static void OnPack_TEAMDECK(PacketWriter pw, TeamDeck.IDs teamDeckIDs, byte rosterNo)
        {
            // The roster number byte comes first, then the four deck IDs at their own widths.
            pw.Serialize(rosterNo);                     //로스터 번호
            pw.Serialize(teamDeckIDs.yearID);
            pw.Serialize(teamDeckIDs.teamID);
            pw.Serialize(teamDeckIDs.kindID);
            pw.Serialize(teamDeckIDs.enchantID);
        }

        /// <summary>
        /// The roster and its new team deck, then the deck it took the place of.
        /// </summary>
        public static Result OnRecv_A_TEAMDECK_REGIST(PacketRead reader, ref Roster roster, ref TeamDeck.IDs removeTeamDeckIDs)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMDECK_REGIST);

            WaitingUI.Active(false);

            byte btErrorCode = reader.ReadByte();
            if (btErrorCode == 0)
            {
                // The new deck and the deck it replaced follow the roster number, both read in the
                // same field order.
                int rosterNo = reader.ReadByte();
                TeamDeck.IDs teamDeckIDs = new TeamDeck.IDs();
                OnRead_TEAMDECK(reader, ref teamDeckIDs);
                // The replaced deck IDs are filled in even when the roster is not found.
                OnRead_TEAMDECK(reader, ref removeTeamDeckIDs);

                // roster is set to null for the caller when the number is not found.
                roster = rosterMgr.FindRoster(rosterNo);
                if (roster != null)
                {
                    roster.ApplyTeamDeck(teamDeckIDs);
                }
            }
            return new Result(btErrorCode);
        }

        public static Result OnSend_R_LINEUP_OPTIMIZE(byte rosterNo, byte selLineup, List<OptimizerData> lineup)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_LINEUP_OPTIMIZE) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_LINEUP_OPTIMIZE);
            // The body is the roster number, the chosen lineup, a count byte, and for each entry
            // the unique ID, position byte, lineup index byte and DH flag.
            pw.Serialize(rosterNo);
            pw.Serialize(selLineup);
            pw.Serialize((byte)lineup.Count);
            foreach (OptimizerData data in lineup)
            {
                pw.Serialize(data.playerBase.uniqueID);
                pw.Serialize((byte)data.position);
                pw.Serialize((byte)data.lineupIndex);
                pw.Serialize(data.isDH);
            }

            if (pw.SendPacketEx() == false)
            {
                return Result.Failed;
            }

            return Result.OK;
        }

        /// <summary>
        /// The roster's whole lineup as optimized; it replaces the one held.
        /// </summary>
        public static Result OnRecv_A_LINEUP_OPTIMIZE(PacketRead reader, ref Roster roster)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_LINEUP_OPTIMIZE);

            WaitingUI.Active(false);

            byte btErrorCode = reader.ReadByte();
            if (btErrorCode == 0)
            {
                int rosterNo = reader.ReadByte();
                roster = rosterMgr.FindRoster(rosterNo);
                if (roster != null)
                {
                    // The lineup is cleared before the rows are applied, so the answer replaces it
                    // rather than merging.
                    roster.ClearLineup();
                }

                int count = reader.ReadByte();
                // The rows are read even when the roster is null, and they are applied only when
                // it exists.
                for (int i = 0; i < count; ++i)
                {
                    int uID = reader.ReadInt32();
                    PlayerPosition position = (PlayerPosition)reader.ReadByte();
                    int lineupIndex = reader.ReadByte();
                    bool isDH = reader.ReadBoolean();
                    if (roster != null)
                    {
                        roster.ApplyLineup(lineupIndex, position, cardMgr.FindCard(uID), isDH);
                    }
                }
            }
            return new Result(btErrorCode);
        }

        public static Result OnSend_R_ROSTER_PURCHASE(int purchaseRosterNo)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_ROSTER_PURCHASE) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_ROSTER_PURCHASE);
            pw.Serialize((byte)purchaseRosterNo);

            if (pw.SendPacketEx() == false)
            {
                return Result.Failed;
            }

            return Result.OK;
        }

        /// <summary>
        /// The roster bought, the inventory size that comes with it and the cash left.
        /// </summary>
        public static Result OnRecv_A_ROSTER_PURCHASE(PacketRead reader, ref byte invenCount)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_ROSTER_PURCHASE);

            WaitingUI.Active(false);

            byte btErrorCode = reader.ReadByte();
            if (btErrorCode == 0)
            {
                // The roster is built from the bought roster number before the inventory count and
                // cash are read.
                rosterMgr.BuildRoster(reader.ReadByte());
                invenCount = reader.ReadByte();
                // The inventory count goes both to the caller and to the card manager.
                cardMgr.ResetInvenCount(invenCount);

                userBase.InitPrevExchange();
                userBase.Cash_Change(reader.ReadInt64());
            }
            return new Result(btErrorCode);
        }
        #endregion

        #region 훈련소 패킷
        /// <summary>
        /// Shared sender for requests whose whole body is one slot index: slot add, training end
        /// and training cancel.
        /// </summary>
        static Result OnSend_TRAINING(PROTOCOL_TYPE type, byte slotIndex)
        {
            if (Packet.Lock(type) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx(type);
            pw.Serialize(slotIndex);

            if (pw.SendPacketEx() == false)
            {
                return Result.Failed;
            }

            return Result.OK;
        }

        /// <summary>
        /// The request has no body; all open slots come back in the answer.
        /// </summary>
        public static Result OnSend_R_TRAINING_INFO()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_TRAINING_INFO) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TRAINING_INFO);
            if (pw.SendPacketEx() == false)
            {
                return Result.Failed;
            }

            return Result.OK;
        }

        /// <summary>
        /// Every open slot: its card, training step and remaining time.
        /// </summary>
        public static Result OnRecv_A_TRAINING_INFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TRAINING_INFO);

            WaitingUI.Active(false);

            byte btErrorCode = reader.ReadByte();
            if (btErrorCode == 0)
            {
                // Held slots are cleared first and every slot is added again, so the answer
                // replaces the slot list.
                trainingMgr.Cleanup();

                int count = reader.ReadByte();
                for (int i = 0; i < count; ++i)
                {
                    byte slotIndex = reader.ReadByte();
                    int cardUID = reader.ReadInt32();
                    int trainingStep = reader.ReadByte();
                    int remainTime = reader.ReadInt32();
                    trainingMgr.Add(slotIndex, cardMgr.FindCard(cardUID), trainingStep, remainTime);
                }
            }
            return new Result(btErrorCode);
        }

        public static Result OnSend_R_TRAINING_SLOT_ADD(int addSlotIndex)
        {
            return OnSend_TRAINING(PROTOCOL_TYPE.R_TRAINING_SLOT_ADD, (byte)addSlotIndex);
        }

        public static Result OnRecv_A_TRAINING_SLOT_ADD(PacketRead reader, out int openSlotNum)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TRAINING_SLOT_ADD);

            WaitingUI.Active(false);

            // openSlotNum stays -1 unless the answer succeeds.
            openSlotNum = -1;

            byte btErrorCode = reader.ReadByte();
            if (btErrorCode == 0)
            {
                openSlotNum = reader.ReadByte();
                // The new slot is added empty: no card, step 0 and no remaining time.
                trainingMgr.Add((byte)openSlotNum, null, 0, 0);
                userBase.Cash_Change(reader.ReadInt64());
            }
            return new Result(btErrorCode);
        }

        /// <summary>
        /// The body is the slot index byte, then the card UID, the trainer item's unique ID and its
        /// use count as ints.
        /// </summary>
        public static Result OnSend_R_TRAINING_START(byte slotIndex, int cardUID, int trainerUniqueID, int trainerUseCnt)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_TRAINING_START) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TRAINING_START);
            pw.Serialize(slotIndex);
            pw.Serialize(cardUID);
            pw.Serialize(trainerUniqueID);
            pw.Serialize(trainerUseCnt);

            if (pw.SendPacketEx() == false)
            {
                return Result.Failed;
            }

            return Result.OK;
        }

        /// <summary>
        /// Reads the slot number byte, the player ID int and the enchant and training step bytes;
        /// both the start and end answers begin their body with these.
        /// </summary>
        static TraningData OnRead_TRAINING(PacketRead reader)
        {
            TraningData traningData = new TraningData();
            traningData.slotNo = reader.ReadByte();
            traningData.playerID = reader.ReadInt32();
            traningData.enchatStep = reader.ReadByte();
            traningData.trainingStep = reader.ReadByte();
            return traningData;
        }

        /// <summary>
        /// The slot now training: its card and time; then the trainer items used and the gold left.
        /// </summary>
        public static Result OnRecv_A_TRAINING_START(PacketRead reader, out TraningData traningData)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TRAINING_START);

            WaitingUI.Active(false);

            traningData = null;

            byte btErrorCode = reader.ReadByte();
            if (btErrorCode == 0)
            {
                traningData = OnRead_TRAINING(reader);
                int cardUID = reader.ReadInt32();
                int remainTime = reader.ReadInt32();
                int trainerUniqueID = reader.ReadInt32();
                int trainerUseCnt = reader.ReadInt32();

                // The slot is found by its number; the card is applied before the slot is
                // activated with its step and time.
                TrainingSlotData slot = trainingMgr.GetDataBySlotIDx((byte)traningData.slotNo);
                if (slot != null)
                {
                    slot.Apply(cardMgr.FindCard(cardUID));
                    slot.Active(traningData.trainingStep, remainTime);
                }
                // A trainer UID of 0 or less means no item was used, so no stock is taken.
                if (0 < trainerUniqueID)
                {
                    itemMgr.UseItem(trainerUniqueID, trainerUseCnt);
                }

                // The point total is read last and replaces the user's points.
                userBase.Point_Change(reader.ReadInt64());
            }
            return new Result(btErrorCode);
        }

        public static Result OnSend_R_TRAINING_END(byte slotIndex)
        {
            return OnSend_TRAINING(PROTOCOL_TYPE.R_TRAINING_END, slotIndex);
        }

        /// <summary>
        /// pBases: the card before and after. A complete training raises the card to the step's
        /// enchant; otherwise the slot goes on at its next step.
        /// </summary>
        public static Result OnRecv_A_TRAINING_END(PacketRead reader, out PlayerBase[] pBases, ref bool complete, ref int improveEnchantValue, out TraningData traningData)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TRAINING_END);

            WaitingUI.Active(false);

            pBases = null;
            traningData = null;

            byte btErrorCode = reader.ReadByte();
            if (btErrorCode == 0)
            {
                // After the shared fields come the complete flag, the enchant gain byte and the
                // card UID.
                traningData = OnRead_TRAINING(reader);
                complete = reader.ReadBoolean();
                improveEnchantValue = reader.ReadByte();
                int cardUID = reader.ReadInt32();

                PlayerBase card = cardMgr.FindCard(cardUID);
                TrainingSlotData slot = trainingMgr.GetDataBySlotIDx((byte)traningData.slotNo);
                if (card != null)
                {
                    // The clone is taken before the enchant changes, so pBases[0] holds the old
                    // values and pBases[1] is the live card itself.
                    pBases = new PlayerBase[] { card.Clone(), card };
                    if (complete)
                        card.playerEnchant = traningData.enchatStep;
                }
                // A complete training finishes the slot at the new enchant step; otherwise the
                // slot moves to the step from the answer.
                if (slot != null)
                {
                    if (complete)
                        slot.Finish(traningData.enchatStep);
                    else
                        slot.AdjustStep(traningData.trainingStep);
                }
            }
            return new Result(btErrorCode);
        }

        public static Result OnSend_R_TRAINING_USE_ITEM(byte slotIndex, List<ItemData> lstItem)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_TRAINING_USE_ITEM) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TRAINING_USE_ITEM);
            pw.Serialize(slotIndex);
            // The item count is cut to one byte, and each item is its unique ID and stack count.
            pw.Serialize((byte)lstItem.Count);
            foreach (ItemData item in lstItem)
            {
                pw.Serialize(item.nUniqueID);
                pw.Serialize(item.nStackCount);
            }

            if (pw.SendPacketEx() == false)
            {
                return Result.Failed;
            }

            return Result.OK;
        }

        /// <summary>
        /// The slot with its shortened time, then the items used (unique ID and count).
        /// </summary>
        public static Result OnRecv_A_TRAINING_USE_ITEM(PacketRead reader, out TraningHourCurtailment traningHourCurtailment)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TRAINING_USE_ITEM);

            WaitingUI.Active(false);

            traningHourCurtailment = null;

            byte btErrorCode = reader.ReadByte();
            if (btErrorCode == 0)
            {
                traningHourCurtailment = new TraningHourCurtailment();
                // These four fields follow the same layout as OnRead_TRAINING but are read
                // straight into the curtailment object.
                traningHourCurtailment.slotNo = reader.ReadByte();
                traningHourCurtailment.playerID = reader.ReadInt32();
                traningHourCurtailment.enchatStep = reader.ReadByte();
                traningHourCurtailment.trainingStep = reader.ReadByte();
                int remainTime = reader.ReadInt32();

                TrainingSlotData slot = trainingMgr.GetDataBySlotIDx((byte)traningHourCurtailment.slotNo);
                if (slot != null)
                {
                    slot.AdjustTime(remainTime);
                }

                int count = reader.ReadByte();
                traningHourCurtailment.hourCurtailment = new List<TraningItem>(count);
                for (int i = 0; i < count; ++i)
                {
                    int uniqueID = reader.ReadInt32();
                    TraningItem item = new TraningItem();
                    item.itemCount = reader.ReadInt32();

                    ItemData itemData = null;
                    // An item the client does not hold is still added with its count, but without
                    // an item ID and without using any stock.
                    if (itemMgr.GetItemByUniqueID(uniqueID, out itemData))
                    {
                        item.itemID = itemData.nItemID;
                        itemMgr.UseItem(uniqueID, item.itemCount);
                    }
                    traningHourCurtailment.hourCurtailment.Add(item);
                }
            }
            return new Result(btErrorCode);
        }

        public static Result OnSend_R_TRAINING_CANCEL(byte slotIndex)
        {
            return OnSend_TRAINING(PROTOCOL_TYPE.R_TRAINING_CANCEL, slotIndex);
        }

        public static Result OnRecv_A_TRAINING_CANCEL(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TRAINING_CANCEL);

            WaitingUI.Active(false);

            byte btErrorCode = reader.ReadByte();
            if (btErrorCode == 0)
            {
                // The slot number is the only body field, and the slot is cancelled only when it
                // is found.
                TrainingSlotData slot = trainingMgr.GetDataBySlotIDx(reader.ReadByte());
                if (slot != null)
                {
                    slot.Cancel();
                }
            }
            return new Result(btErrorCode);
        }
        #endregion
    }
}
