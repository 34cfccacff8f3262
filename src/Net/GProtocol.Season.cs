/*
 * Send and receive handlers for the season mode's network protocol, forming part of the static
 * GProtocol class. Each request sender takes a per-protocol lock with Packet.Lock, shows the
 * waiting UI and writes its fields in a fixed order. The matching reply handler releases that
 * lock, hides the UI, reads fields in exactly the server's order and writes them into the shared
 * season manager, item manager and player cards; one misread field shifts every later read.
 * Replies sent over several packets (round results, AI records) start with a last-packet flag and
 * release the lock only on the final packet. Record loading is chained through seasonMgr.OnStatus:
 * the user-record reply moves to AI records, and the last AI-record packet moves on to the
 * schedule.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Manage;
using Match;
using Season;

namespace Net
{
    public static partial class GProtocol
    {
        /// <summary>
        /// Applies one round's match results to the local pennant-race schedule. The first byte is
        /// a last-packet flag, so results may arrive over several packets; every packet's matches
        /// are applied, but the request lock and waiting UI are released only when the flag is set.
        /// </summary>
        public static Result OnRecv_A_SEASON_ROUND(PacketRead reader, out bool isLast)
        {
            isLast = reader.ReadByte() > 0;
            if (isLast == true)
            {
                Packet.Unlock(PROTOCOL_TYPE.R_SEASON_ROUND);
                WaitingUI.Active(false, null);
            }

            // The validity check below only logs and pauses the editor through Debug.Break;
            // execution then continues with this same pennantRace object.
            Season.PennantRace pennantRace = seasonMgr.pennantRace;
            if (!seasonMgr.isValid || !seasonMgr.pennantRace.isValid)
            {
                Debug.LogErrorFormat("[SEASON] Pennant-Race object isn't valid!");
                Debug.Break();
            }

            // The count is a UInt16, so up to 65535 entries. Each entry is a fixed 21 bytes: round
            // byte, two Int32 team IDs, two Int16 scores and two Int32 pitcher unique IDs.
            int matchesCount = reader.ReadUInt16();
            for (int i = 0; i < matchesCount; ++i)
            {
                int roundNo = reader.ReadByte();
                int homeTeamID = reader.ReadInt32();
                int awayTeamID = reader.ReadInt32();
                int homeScore = reader.ReadInt16();
                int awayScore = reader.ReadInt16();
                int homePitcherUID = reader.ReadInt32();
                int awayPitcherUID = reader.ReadInt32();

                // The server's team IDs are converted before the lookup because the schedule is
                // searched with the converted IDs; the send handlers below convert the other way
                // with ConvertToSeasonTeamID.
                homeTeamID = seasonMgr.ConvertToUserTeamID(homeTeamID);
                awayTeamID = seasonMgr.ConvertToUserTeamID(awayTeamID);

                // A match that is not found is logged and skipped; its fields were already read,
                // so the following entries stay aligned.
                Season.MatchInfo match = pennantRace.matchSchedule.Find(roundNo, homeTeamID, awayTeamID);
                if (match != null)
                {
                    // Result stores the two scores and ResultEx the two starting pitchers' unique
                    // IDs on the schedule entry.
                    match.Result(homeScore, awayScore);
                    match.ResultEx(homePitcherUID, awayPitcherUID);
                }
                else
                {
                    Debug.LogErrorFormat("[SEASON] round({0}) match({1} vs {2}) find is faild!", roundNo, homeTeamID, awayTeamID);
                }
            }

            // Returns OK even when matches were not found or the manager was invalid; those cases
            // only show in the log.
            return Result.OK;
        }

        /// <summary>
        /// Requests the user team's season records. Returns Locked while a request of this type is
        /// pending; on a failed send it returns Failed, and the lock and waiting UI set here are
        /// not released by this method.
        /// </summary>
        public static Result OnSend_R_SEASON_RECORD_I()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_RECORD_I))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_RECORD_I, PACKET_ENCRYPT_TYPE.pET_NONE);
            if (!writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// Reads the user team's streak, batter and pitcher rows, two team-total blocks and the
        /// win/lose/draw counts, then moves the season to loading AI records. Both exit paths,
        /// including the missing-team one, call OnStatus(Load_AIRecord), so the loading sequence
        /// always advances.
        /// </summary>
        public static Result OnRecv_A_SEASON_RECORD_I(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_RECORD_I);
            WaitingUI.Active(false);

            if (!seasonMgr.isValid)
            {
                Debug.LogErrorFormat("[SEASON] season manager isn't valid!");
                Debug.Break();
            }

            int userTeamID = seasonMgr.userTeamID;
            Season.Team userTeam = seasonMgr.teamMgr.FindTeam(userTeamID);
            if(userTeam == null)
            {
                Debug.LogErrorFormat("[SEASON] user team({0}) find is failed!", userTeamID);
                Debug.Break();
                // When the user team is missing, the rest of the packet body is left unread and
                // the season still moves on.
                seasonMgr.OnStatus(SeasonStatus.Load_AIRecord);
                return Result.OK;
            }

            // One scratch buffer, sized for the larger of the two per-row field counts, is reused
            // for streak, batter and pitcher rows. Each row's values are read fully before the
            // card lookup, so a player without a card still consumes its bytes.
            int[] temps = new int[Mathf.Max(BatterRecord.Count, PitcherRecord.Count)];

            int streakCount = reader.ReadByte();
            for (int i = 0; i < streakCount; ++i)
            {
                int playerID = reader.ReadInt32();
                // Streak rows carry one UInt16 per StreakRecord.Type, each wrapped in a
                // StreakRecord.Value before being stored.
                for(int t = 0; t < (int)StreakRecord.Type.COUNT; ++t)
                {
                    temps[t] = reader.ReadUInt16();
                }

                // Rows are keyed by the user's player card: records take the card's unique ID,
                // player ID and enchant, plus the user team's ID.
                PlayerBase playerCard = Manage.Utility.FindPlayerCard(playerID);
                if(playerCard != null)
                {
                    StreakRecord record = new StreakRecord(playerCard.uniqueID, playerCard.playerID, userTeam.teamID, playerCard.playerEnchant);
                    for(int t = 0; t < (int)StreakRecord.Type.COUNT; ++t)
                    {
                        record.SetRecord((StreakRecord.Type)t, new StreakRecord.Value(temps[t]));
                    }
                    userTeam.recordInfo.InsertStreakRecord(record);
                }
            }

            // Batter and pitcher counts here are single bytes, unlike the UInt16 counts in the
            // AI-record reply.
            int batterCount = reader.ReadByte();
            for (int i = 0; i < batterCount; ++i)
            {
                int playerID = reader.ReadInt32();
                // BatterRecord.Count Int16 values are read but only the first
                // BatterRecord.Type.COUNT are stored. For example, if Count were 20 and Type.COUNT
                // 18, values 18 and 19 would be read and dropped, keeping the packet aligned.
                for(int t = 0; t < BatterRecord.Count; ++t)
                {
                    temps[t] = reader.ReadInt16();
                }

                PlayerBase playerCard = Manage.Utility.FindPlayerCard(playerID);
                if(playerCard != null)
                {
                    BatterRecord record = new BatterRecord(playerCard.uniqueID, playerCard.playerID, userTeam.teamID);
                    for(int t = 0; t < (int)BatterRecord.Type.COUNT; ++t)
                    {
                        record.SetRecord((BatterRecord.Type)t, temps[t]);
                    }
                    // Enchant and main position come from the owned card, unlike the AI rows,
                    // which take the enchant from the season level.
                    record.SetBaseInfo(playerCard.playerEnchant, (int)playerCard.mainPosition);
                    userTeam.recordInfo.InsertBatterRecord(record, true);
                }
            }

            int pitcherCount = reader.ReadByte();
            for (int i = 0; i < pitcherCount; ++i)
            {
                int playerID = reader.ReadInt32();
                // Same read-all-then-store pattern as the batter rows: PitcherRecord.Count Int16
                // values per row, of which PitcherRecord.Type.COUNT are kept.
                for(int t = 0; t < PitcherRecord.Count; ++t)
                {
                    temps[t] = reader.ReadInt16();
                }

                PlayerBase playerCard = Manage.Utility.FindPlayerCard(playerID);
                if(playerCard != null)
                {
                    PitcherRecord record = new PitcherRecord(playerCard.uniqueID, playerCard.playerID, userTeam.teamID);
                    for(int t = 0; t < (int)PitcherRecord.Type.COUNT; ++t)
                    {
                        record.SetRecord((PitcherRecord.Type)t, temps[t]);
                    }
                    record.SetBaseInfo(playerCard.playerEnchant, (int)playerCard.mainPosition);
                    userTeam.recordInfo.InsertPitcherRecord(record, true);
                }
            }

            {
                // The first total block updates the team's existing recordInfo.totalRecord in
                // place: BatterRecord.Count then PitcherRecord.Count Int32 values, storing only
                // indices below each Type.COUNT.
                TeamTotalRecord totalRecord = userTeam.recordInfo.totalRecord;
                for (int i = 0; i < BatterRecord.Count; ++i)
                {
                    int value = reader.ReadInt32();
                    if(i < (int)BatterRecord.Type.COUNT)
                    {
                        totalRecord.batterRecords.SetRecord((BatterRecord.Type)i, value);
                    }
                }
                for (int i = 0; i < PitcherRecord.Count; ++i)
                {
                    int value = reader.ReadInt32();
                    if(i < (int)PitcherRecord.Type.COUNT)
                    {
                        totalRecord.pitcherRecords.SetRecord((PitcherRecord.Type)i, value);
                    }
                }
            }
            {
                // The second block has the same layout but goes into a new TeamTotalRecord built
                // with userTeamID for both constructor arguments and handed to
                // SetTotalSeasonRecord. The two blocks are told apart only by order.
                TeamTotalRecord totalRecord = new TeamTotalRecord(seasonMgr.userTeamID, seasonMgr.userTeamID);

                for (int i = 0; i < BatterRecord.Count; ++i)
                {
                    int value = reader.ReadInt32();
                    if (i < (int)BatterRecord.Type.COUNT)
                    {
                        totalRecord.batterRecords.SetRecord((BatterRecord.Type)i, value);
                    }
                }
                for (int i = 0; i < PitcherRecord.Count; ++i)
                {
                    int value = reader.ReadInt32();
                    if (i < (int)PitcherRecord.Type.COUNT)
                    {
                        totalRecord.pitcherRecords.SetRecord((PitcherRecord.Type)i, value);
                    }
                }

                userTeam.SetTotalSeasonRecord(totalRecord);
            }
            {
                // Three Int32 counts, win, lose and draw, end the packet and are stored through
                // SetTotalSeasonResult.
                Season.OtherRecord otherRecord = new OtherRecord();
                otherRecord.winCount = reader.ReadInt32();
                otherRecord.loseCount = reader.ReadInt32();
                otherRecord.drawCount = reader.ReadInt32();
                userTeam.SetTotalSeasonResult(otherRecord);
            }

            seasonMgr.OnStatus(SeasonStatus.Load_AIRecord);

            return Result.OK;
        }

        /// <summary>
        /// Requests the AI teams' player records; the reply may come in several packets.
        /// </summary>
        public static Result OnSend_R_SEASON_RECORD_AI()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_RECORD_AI))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_RECORD_AI, PACKET_ENCRYPT_TYPE.pET_NONE);
            if (!writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// Reads AI player records, possibly over several packets. Each packet's rows are stored as
        /// they arrive; the lock, waiting UI and move to Load_Schedule wait for the packet whose
        /// flag byte is non-zero.
        /// </summary>
        public static Result OnRecv_A_SEASON_RECORD_AI(PacketRead reader, out bool isLast)
        {
            isLast = reader.ReadByte() > 0;
            if (isLast == true)
            {
                Packet.Unlock(PROTOCOL_TYPE.R_SEASON_RECORD_AI);
                WaitingUI.Active(false);
            }

            if (!seasonMgr.isValid)
            {
                Debug.LogErrorFormat("[SEASON] season manager isn't valid!");
                Debug.Break();
            }

            int difficultEnchant;
            {
                // Every AI row takes its enchant from the season level through
                // GetSeasonDifficultEnchant, computed once per packet.
                SeasonSetInfo setInfo = seasonMgr.seasonSetInfo;
                difficultEnchant = Season.Utility.GetSeasonDifficultEnchant(setInfo.seasonLevel);
            }

            // team starts null and is carried through both loops by FindSeasonTeamFromPlayerID,
            // which looks a team up only when the player's team ID differs from the cached one.
            Season.Team team = null;
            int[] temps = new int[Mathf.Max(BatterRecord.Count, PitcherRecord.Count)];

            // Counts are UInt16 here, so one packet can hold more rows than the user-record
            // reply's byte counts allow.
            int batterCount = reader.ReadUInt16();
            for (int i = 0; i < batterCount; ++i)
            {
                int playerID = reader.ReadInt32();
                for(int t = 0; t < BatterRecord.Count; ++t)
                {
                    temps[t] = reader.ReadInt16();
                }

                if(FindSeasonTeamFromPlayerID(playerID, ref team))
                {
                    // The player ID fills both the unique-ID and player-ID slots, and the main
                    // position comes from GetPlayerMainPosition rather than from a card.
                    BatterRecord record = new BatterRecord(playerID, playerID, team.teamID);
                    for(int t = 0; t < (int)BatterRecord.Type.COUNT; ++t)
                    {
                        record.SetRecord((BatterRecord.Type)t, temps[t]);
                    }
                    record.SetBaseInfo(difficultEnchant, (int)Manage.Utility.GetPlayerMainPosition(playerID));
                    team.recordInfo.InsertBatterRecord(record, true);
                }
            }

            int pitcherCount = reader.ReadUInt16();
            for (int i = 0; i < pitcherCount; ++i)
            {
                int playerID = reader.ReadInt32();
                for(int t = 0; t < PitcherRecord.Count; ++t)
                {
                    temps[t] = reader.ReadInt16();
                }

                // A player whose team cannot be resolved still had its values read above, so
                // skipping it keeps the following rows aligned.
                if(FindSeasonTeamFromPlayerID(playerID, ref team))
                {
                    PitcherRecord record = new PitcherRecord(playerID, playerID, team.teamID);
                    for(int t = 0; t < (int)PitcherRecord.Type.COUNT; ++t)
                    {
                        record.SetRecord((PitcherRecord.Type)t, temps[t]);
                    }
                    record.SetBaseInfo(difficultEnchant, (int)Manage.Utility.GetPlayerMainPosition(playerID));
                    team.recordInfo.InsertPitcherRecord(record, true);
                }
            }

            // Only the final packet moves the season on to loading the schedule; earlier packets
            // just add records.
            if(isLast)
            {
                seasonMgr.OnStatus(SeasonStatus.Load_Schedule);
            }

            return Result.OK;
        }

        /// <summary>
        /// Maps a player to its season team through the season level, reusing the team passed in
        /// when its ID matches. For players of teams 3, 3 and 5 in a row, team 3 is looked up once,
        /// reused, and then team 5 is looked up. A failed lookup leaves team null and returns
        /// false, so the next call looks up again.
        /// </summary>
        static bool FindSeasonTeamFromPlayerID(int playerID, ref Season.Team team)
        {
            int teamID = Season.Utility.GetSeasonTeamIDFromPlayerID(seasonMgr.seasonLevel, playerID);
            if(team == null || team.teamID != teamID)
            {
                team = seasonMgr.teamMgr.FindTeam(teamID);
                if(team == null)
                {
                    Debug.LogErrorFormat("[SEASON] team({0}/{1}) find is failed!", teamID, playerID);
                }
            }
            return team != null;
        }

        /// <summary>
        /// Asks the server to apply a condition item to players. Writes the item ID, a one-byte
        /// count and each unique ID as Int32; uniqueIDs must hold at most 255 entries because the
        /// byte cast wraps, sending 256 as 0.
        /// </summary>
        public static Result OnSend_R_SEASON_CONDITION(int itemID, List<int> uniqueIDs)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_CONDITION))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_CONDITION, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(itemID);
            writer.Serialize((byte)uniqueIDs.Count);
            foreach(int id in uniqueIDs)
            {
                writer.Serialize(id);
            }

            if (!writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// A zero error byte means success; any other value leaves the body unread and is returned
        /// in the Result. info is filled in place for the caller.
        /// </summary>
        public static Result OnRecv_A_SEASON_CONDITION(PacketRead reader, ref UsedItemInfo info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_CONDITION);
            WaitingUI.Active(false);

            // Note: error
            byte error = reader.ReadByte();
            if(error == 0)
            {
                // remainCount is the stack size before UseItem minus the used count, for example
                // 10 - 3 = 7; itemID, effectCategory and remainCount are filled only when the item
                // manager finds the unique ID.
                info.uID = reader.ReadInt32();
                info.usedCount = reader.ReadInt32();

                ItemData itemData = null;
                if(itemMgr.GetItemByUniqueID(info.uID, out itemData))
                {
                    info.itemID = itemData.nItemID;
                    info.effectCategory = itemData.nItemEffCategory;

                    info.remainCount = itemData.nStackCount - info.usedCount;
                }
                // UseItem is called with the server's count whether or not the lookup above
                // succeeded.
                itemMgr.UseItem(info.uID, info.usedCount);

                // Each entry is a unique ID and a one-byte index cast to ConditionState; players
                // without a card are logged and skipped.
                int playerCount = reader.ReadByte();
                for (int i = 0; i < playerCount; ++i)
                {
                    int uniqueID = reader.ReadInt32();
                    int conditionIndex = reader.ReadByte();
                    PlayerBase playerCard = Manage.Utility.FindPlayerCard(uniqueID);
                    if (playerCard != null)
                    {
                        Debug.LogFormat("[선수:상태] uID.({0}) pID.({1}) name({2}) condition({3}>{4})",
                            playerCard.uniqueID, playerCard.playerID, playerCard.name,
                            playerCard.condition.ToString(),
                            ((ConditionState)conditionIndex).ToString());
                        playerCard.condition = (ConditionState)conditionIndex;
                    }
                    else
                    {
                        Debug.LogErrorFormat("[SEASON] Condition : player({0}/{1}) find is failed!", uniqueID, conditionIndex);
                    }
                }

                // The team's player status is refreshed once, after every changed card has been
                // updated.
                TeamFactory.RefreshMyTeamPlayerStatus(seasonMgr.matchDataMgr.userTeamInfo);
            }

            return new Result(error);
        }

        /// <summary>
        /// Same request layout as the condition item: item ID, one-byte count (at most 255 IDs) and
        /// Int32 unique IDs.
        /// </summary>
        public static Result OnSend_R_SEASON_STAMINA(int itemID, List<int> uniqueIDs)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_STAMINA))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_STAMINA, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(itemID);
            writer.Serialize((byte)uniqueIDs.Count);
            foreach (int id in uniqueIDs)
            {
                writer.Serialize(id);
            }

            if (!writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// Mirrors the condition reply, but each player entry carries a UInt16 stamina value
        /// instead of a condition byte.
        /// </summary>
        public static Result OnRecv_A_SEASON_STAMINA(PacketRead reader, ref UsedItemInfo info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_STAMINA);
            WaitingUI.Active(false);

            // Note: error
            byte error = reader.ReadByte();
            if (error == 0)
            {
                info.uID = reader.ReadInt32();
                info.usedCount = reader.ReadInt32();

                ItemData itemData = null;
                if (itemMgr.GetItemByUniqueID(info.uID, out itemData))
                {
                    info.itemID = itemData.nItemID;
                    info.effectCategory = itemData.nItemEffCategory;

                    // Computed before UseItem, so it reflects the stack before this use minus the
                    // used count.
                    info.remainCount = itemData.nStackCount - info.usedCount;
                }
                itemMgr.UseItem(info.uID, info.usedCount);

                int playerCount = reader.ReadByte();
                for (int i = 0; i < playerCount; ++i)
                {
                    int uniqueID = reader.ReadInt32();
                    // The value is stored as staminaScaling; the log shows the card's staminaRate
                    // beforehand next to the new scaling.
                    int staminaScaling = reader.ReadUInt16();
                    PlayerBase playerCard = Manage.Utility.FindPlayerCard(uniqueID);
                    if (playerCard != null)
                    {
                        Debug.LogFormat("[선수:체력] uID.({0}) pID.({1}) name({2}) stamina({3}>{4})",
                            playerCard.uniqueID, playerCard.playerID, playerCard.name,
                            playerCard.staminaRate,
                            staminaScaling);
                        playerCard.staminaScaling = staminaScaling;
                    }
                    else
                    {
                        Debug.LogErrorFormat("[SEASON] Stamina : player({0}/{1}) find is failed!", uniqueID, staminaScaling);
                    }
                }

                TeamFactory.RefreshMyTeamPlayerStatus(seasonMgr.matchDataMgr.userTeamInfo);
            }

            return new Result(error);
        }

        /// <summary>
        /// Starts a regular-season match. It refuses before taking the lock when seasonInfo is not
        /// waiting for a match, returning the local 1001 code without sending.
        /// </summary>
        public static Result OnSend_R_SEASON_MATCHSTART(int homeTeam, int awayTeam,
            int playRoster, Match.PlayType playType, Match.PlayStyle playStyle, int passInning,
            int uItemID)
        {
            SeasonInfo info = seasonMgr.seasonInfo;
            if(!info.isMatchWaiting)
            {
                Debug.LogError("[SEASON] match start error! (match playing is exists)");
                Debug.Break();
                return new Result(0, 1001);
            }

            if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_MATCHSTART))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_MATCHSTART, PACKET_ENCRYPT_TYPE.pET_NONE);
            // Four settings go out as single bytes, then the item's unique ID as Int32, then both
            // team IDs converted to the server's season IDs.
            writer.Serialize((byte)playRoster);
            writer.Serialize((byte)playType);
            writer.Serialize((byte)playStyle);
            writer.Serialize((byte)passInning);
            writer.Serialize(uItemID);

            writer.Serialize(seasonMgr.ConvertToSeasonTeamID(homeTeam));
            writer.Serialize(seasonMgr.ConvertToSeasonTeamID(awayTeam));

            if (!writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// On success, matchDataMgr is configured from the season manager's own settings, not from
        /// the packet; then the item, rechance list and both teams' data are read into a DataLoader
        /// and applied to matchMgr.
        /// </summary>
        public static Result OnRecv_A_SEASON_MATCHSTART(PacketRead reader, ref int usedItemID)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_MATCHSTART);
            WaitingUI.Active(false);

            // Note: error
            byte error = reader.ReadByte();
            if (error == 0)
            {
                DataManager matchMgr = seasonMgr.matchDataMgr;
                matchMgr.SetPlayType(seasonMgr.playType);
                matchMgr.SetPlayQuick(seasonMgr.playQuick);
                matchMgr.SetPlayStyle(seasonMgr.playStyle);
                matchMgr.SetPassInning(seasonMgr.passInning);
                // AdjustPlayType runs after all four setters, and the module type is derived from
                // seasonMgr.playType.
                matchMgr.AdjustPlayType();
                matchMgr.SetModuleType(Season.Utility.GetModuleType(seasonMgr.playType));

                // 아이템 정보
                int uID = reader.ReadInt32();
                // A unique ID of 0 or less means no item was used; otherwise one unit is consumed
                // and usedItemID set only if the item exists locally.
                if (uID > 0)
                {
                    ItemData itemData = null;
                    if (itemMgr.GetItemByUniqueID(uID, out itemData))
                    {
                        usedItemID = itemData.nItemID;
                        itemMgr.UseItem(uID, 1);
                    }
                }

                // Each entry is a unique ID and a one-byte rechance count stored in
                // remainRecharter; players without a card are skipped silently.
                int count = reader.ReadByte();
                for (int i = 0; i < count; ++i)
                {
                    int uniqueID = reader.ReadInt32();
                    int rechance = reader.ReadByte();

                    PlayerBase playerCard = Manage.Utility.FindPlayerCard(uniqueID);
                    if (playerCard != null)
                    {
                        playerCard.remainRecharter = rechance;
                    }
                }

                // TeamInfo
                DataLoader loader = new DataLoader();

                TeamInfo awayTeam = matchMgr.teamMgr.awayTeam;
                TeamInfo homeTeam = matchMgr.teamMgr.homeTeam;
                // Both teams must already be in matchMgr.teamMgr; if either is missing, 1001 is
                // returned with the rest of the packet unread, after the lock was released above.
                if (awayTeam == null || homeTeam == null)
                {
                    return new Result(0, 1001);
                }

                // Game number comes from matchMgr, the AI sensitivity from the season level and
                // the inning count from Season.Utility.gamePlayInning.
                loader.gameNo = matchMgr.gameNo;
                loader.gameRule = Match.GameRule.Normal;
                loader.gameLevel = Season.Utility.GetSeasonDifficultAISensitive(seasonMgr.seasonLevel);
                loader.gameInning = Season.Utility.gamePlayInning;

                loader.playStyle = seasonMgr.playStyle;
                loader.passInning = seasonMgr.passInning;

                // Stadium and the designated-hitter rule both follow the home team's ID.
                loader.stadiumID = Season.Utility.GetSeasonMatchStadiumID(homeTeam.teamID, null);
                loader.isWithDH = Manage.Utility.IsWithDHFromTeamID(homeTeam.teamID);
                loader.isAllStar = false;

                // Both sides use their team ID as userID. Each side's starter byte is read while
                // filling that side, so the away starter precedes the home starter.
                loader.awayTeamData.userID = awayTeam.teamID;
                loader.awayTeamData.teamID = awayTeam.teamID;
                loader.awayTeamData.teamName = awayTeam.teamName;
                loader.awayTeamData.isUserTeam = awayTeam.isUserTeam;
                loader.awayTeamData.countryCode = awayTeam.countryCode;
                loader.awayTeamData.teamDeckIDs = awayTeam.teamDeckIDs;
                loader.awayTeamData.starter = reader.ReadByte();

                loader.homeTeamData.userID = homeTeam.teamID;
                loader.homeTeamData.teamID = homeTeam.teamID;
                loader.homeTeamData.teamName = homeTeam.teamName;
                loader.homeTeamData.isUserTeam = homeTeam.isUserTeam;
                loader.homeTeamData.countryCode = homeTeam.countryCode;
                loader.homeTeamData.teamDeckIDs = homeTeam.teamDeckIDs;
                loader.homeTeamData.starter = reader.ReadByte();

                // The blocks alternate away then home: player lists, then stats that fill the
                // lists just read, then synergy IDs, then uniforms. Reordering these calls would
                // misread every later block.
                OnRead_A_SEASON_ONGAME_P_LIST(reader, out loader.awayTeamData.players);
                OnRead_A_SEASON_ONGAME_P_LIST(reader, out loader.homeTeamData.players);

                OnRead_A_SEASON_ONGAME_P_STAT(reader, ref loader.awayTeamData.players);
                OnRead_A_SEASON_ONGAME_P_STAT(reader, ref loader.homeTeamData.players);

                OnRead_A_SEASON_ONGAME_SYNERGY(reader, ref loader.awayTeamData.synergyIDs);
                OnRead_A_SEASON_ONGAME_SYNERGY(reader, ref loader.homeTeamData.synergyIDs);

                OnRead_A_SEASON_ONGAME_UNIFORM(reader, ref loader.awayTeamData);
                OnRead_A_SEASON_ONGAME_UNIFORM(reader, ref loader.homeTeamData);

                // dataManager / Apply
                if (!loader.ApplyMatchData(matchMgr))
                {
                    // ApplyMatchData failing returns the local 1002 code instead of the server's
                    // error.
                    return new Result(0, 1002);
                }
                // Streak records are always built; rank info and season player records only
                // outside quick play. Failures are logged and pause the editor but do not change
                // the returned result.
                if(!Season.Utility.BuildUserStreakRecords(matchMgr))
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    Debug.Break();
                }
                if(!matchMgr.isQuickPlay)
                {
                    if(!Season.Utility.BuildPlayerRecRankInfo(matchMgr, FieldType.Away, 5) ||
                        !Season.Utility.BuildPlayerRecRankInfo(matchMgr, FieldType.Home, 5))
                    {
                        Debug.LogError("!!!--ERROR--!!!");
                        Debug.Break();
                    }

                    if (!Season.Utility.BuildSeasonPlayerRecords(matchMgr, FieldType.Away) ||
                        !Season.Utility.BuildSeasonPlayerRecords(matchMgr, FieldType.Home))
                    {
                        Debug.LogError("!!!--ERROR--!!!");
                        Debug.Break();
                    }
                }

                Debug.LogFormat("#Network : Season PR MatchStart {0} {1}", seasonMgr.roundNumber, seasonMgr.seriesType);
            }

            // Returns the server's error byte wrapped in a Result, so success stands even when a
            // build step above logged an error.
            return new Result(error);
        }

        /// <summary>
        /// Reports the user's round results. It needs a playing match whose round has ended, and
        /// otherwise returns 1001 without taking the lock.
        /// </summary>
        public static Result OnSend_R_SEASON_MATCHEND()
        {
            if(seasonMgr.pennantRace == null ||
                seasonMgr.pennantRace.matchPlaying == null ||
                !seasonMgr.pennantRace.matchPlaying.IsRoundEnd())
            {
                Debug.LogError("!!!--ERROR--!!!");
                return new Result(0, 1001);
            }

            if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_MATCHEND))
                return Result.Locked;

            WaitingUI.Active(true);

            // This request uses the AES encryption type, unlike the other requests here, which
            // send pET_NONE.
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_MATCHEND, PACKET_ENCRYPT_TYPE.pET_AES);

            MatchPlaying pennantRaceMatchPlaying = seasonMgr.pennantRace.matchPlaying;
            // The count goes out as a byte, then per match: converted home and away team IDs,
            // scores as ushort and the two pitcher unique IDs.
            writer.Serialize((byte)pennantRaceMatchPlaying.roundMatches.Count);
            foreach(MatchPlay matchPlay in pennantRaceMatchPlaying.roundMatches)
            {
                if(!matchPlay.matchResult.isValid)
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    break;
                }

                writer.Serialize(seasonMgr.ConvertToSeasonTeamID(matchPlay.matchInfo.homeTeamID));
                writer.Serialize(seasonMgr.ConvertToSeasonTeamID(matchPlay.matchInfo.awayTeamID));

                writer.Serialize((ushort)matchPlay.matchResult.homeScore);
                writer.Serialize((ushort)matchPlay.matchResult.awayScore);
                writer.Serialize(matchPlay.matchResult.homePitcherUID);
                writer.Serialize(matchPlay.matchResult.awayPitcherUID);
            }
            {
                // The MVP's subID is sent only when the MVP record belongs to the user team;
                // otherwise 0 goes out.
                int mvpUID = 0;
                if(pennantRaceMatchPlaying.mvpRecord != null && pennantRaceMatchPlaying.mvpRecord.teamID == seasonMgr.userTeamID)
                {
                    mvpUID = pennantRaceMatchPlaying.mvpRecord.subID;
                }

                writer.Serialize(mvpUID);
            }

            if (!writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// Parses the match-end reply into rewards, card updates, mission clears and play time,
        /// then advances the season. Fields follow a fixed order, starting with the result byte and
        /// next-round data.
        /// </summary>
        public static Result OnRecv_A_SEASON_MATCHEND(PacketRead reader, ref SeasonMatchResult info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_MATCHEND);
            WaitingUI.Active(false);

            // Note: error
            byte error = reader.ReadByte();
            if (error == 0)
            {
                // 경기 관련 정보
                byte result = reader.ReadByte();

                byte nextRound = reader.ReadByte();
                byte nextType = reader.ReadByte();
                byte awayPoint = reader.ReadByte();

                byte homePoint = reader.ReadByte();
                byte roundFinish = reader.ReadByte();

                int previousCash = reader.ReadInt32();
                int cashGetBase = reader.ReadInt32();
                int previousGold = reader.ReadInt32();
                int goldGetBase = reader.ReadInt32();
                int classUpExp = reader.ReadInt32();
                int previousClass = reader.ReadInt32();
                int rewardActionPoint = reader.ReadInt32();

                long currentPoint = reader.ReadInt64();
                int totalActionPoint = reader.ReadInt32();
                byte missionRound = reader.ReadByte();
                byte playerCount = reader.ReadByte();

                // Note: 보상
                GameReward reward = new GameReward();
                // The reward is sized for playerCount before the loop, and the cash, gold, class
                // experience and action-point amounts from the header are added first.
                reward.NewPlayerExp(playerCount);
                reward.SetEventRate(previousCash, cashGetBase);
                reward.AddRewardPoint(previousGold, goldGetBase, 0);
                reward.AddRewardPointEx(previousClass, classUpExp);
                reward.AddActionPoint(rewardActionPoint);

                // Each entry: unique ID, experience type byte, condition byte, UInt16 stamina and
                // two Int32 experience values.
                for (int i = 0; i < playerCount; ++i)
                {
                    int uniqueID = reader.ReadInt32();
                    int expType = reader.ReadByte();
                    int condition = reader.ReadByte();
                    int stamina = reader.ReadUInt16();

                    // Note: 경험치 + 훈련경험치
                    int previousEXP = reader.ReadInt32();
                    int currentEXP = reader.ReadInt32();
                    PlayerBase card = Manage.Utility.FindPlayerCard(uniqueID);
                    if (card != null)
                    {
                        // Gained experience is the server's current value minus the card's stored
                        // trainingEXP, taken before that field is overwritten. A card at 1200 with
                        // a reported 1500 adds 300 to the reward; 0 or less adds nothing, though
                        // the card's fields are still updated.
                        int playerExp = currentEXP - card.trainingEXP;
                        card.condition = (ConditionState)condition;
                        card.staminaScaling = stamina;
                        card.trainingEXP = currentEXP;
                        card.trainingPoint = previousEXP;

                        if (0 < playerExp)
                        {
                            reward.AddPlayerExp(card, playerExp, card.trainingEXP, expType);
                        }
                    }
                }

                // Note: 리포트 - 완성 미션
                byte count = reader.ReadByte();
                // The clear list is reset to hold count entries before they are added.
                seasonMgr.missionMgr.NewMissionClear(count);

                for (int i = 0; i < count; ++i)
                {
                    int missionID = reader.ReadInt32();
                    int playerUniqueID = reader.ReadInt32();
                    int playerID = reader.ReadInt32();
                    int playerEnchant = reader.ReadByte();
                    int playerType = reader.ReadByte();

                    // 카드 관련
                    PlayerBase card = Manage.Utility.FindPlayerCard(playerUniqueID);
                    // Note: 보상으로 받은 선수
                    if(card == null)
                    {
                        // A player the user does not own yet is built from its player ID and
                        // enchant so the clear can refer to a card; if no card can be built, the
                        // clear is skipped.
                        card = PlayerFactory.BuildNewCard(playerID, playerEnchant, 0);
                    }

                    if (card != null)
                    {
                        seasonMgr.missionMgr.AddMissionClear(missionID, card);
                    }
                }

                // Note: 아이템
                byte itemCount = reader.ReadByte();
                for (int i = 0; i < itemCount; ++i)
                {
                    int recycle = reader.ReadByte();
                    int itemID = reader.ReadInt32();
                    int itemCount2 = reader.ReadInt32();

                    // Type 0 is a picked item and type 1 a combo item; any other value is read and
                    // dropped, keeping the packet aligned.
                    switch (recycle)
                    {
                        case 0:
                            reward.SetPickItem(itemID, itemCount2);
                            break;
                        case 1:
                            reward.SetComboItem(itemID, itemCount2);
                            break;
                    }
                }

                // Note: 리포트 - 미션
                int missionGetGold = reader.ReadInt32();

                int missionID2 = reader.ReadByte();
                int missionCount = reader.ReadInt32();
                int clearCount = reader.ReadInt32();

                int fullComboCount = reader.ReadInt32();

                // missionRound comes from the header read earlier. Note the argument order:
                // clearCount is passed before missionCount, though they are read the other way
                // round.
                seasonMgr.matchMission.ApplyMission(missionGetGold, missionID2, clearCount, 
                    fullComboCount, missionCount, missionRound);

                // Note: 플레이 시간
                double resultPlayTime = reader.ReadDouble();
                double tvTime = reader.ReadDouble();
                // The result byte and both play-time doubles are copied into the caller's info.
                info.result = result;
                info.SetPlayTime(resultPlayTime, tvTime);
                Debug.LogWarningFormat("Reguler Season : playTime minute {0}", info.playTime.TotalMinutes);

                // Note: 꾸미기 아이템
                byte decoCount = reader.ReadByte();
                // Decoration rewards are sized for decoCount and then added one by one.
                reward.NewDecoItems(decoCount);

                for (int i = 0; i < decoCount; ++i)
                {
                    int decoItemID = reader.ReadInt32();
                    int decoItemCount = reader.ReadInt32();
                    reward.AddDecoItem(decoItemID, decoItemCount);
                }

                // info.rewardInfo is the same GameReward object applied to the user's match and
                // the collection below.
                info.rewardInfo = reward;

                ///////////////////////////////////////////////////////////////////////////////////
                // Apply
                MatchPlay userMatchPlay = seasonMgr.GetUserMatchPlay();
                // Only applied when the season manager has a user match play; the reward is still
                // returned through info either way.
                if (userMatchPlay != null)
                {
                    userMatchPlay.OnMatchReward(reward);
                }

                // InitPrevExchange runs before Point_Change sets the user's point total to the
                // server's value.
                userBase.InitPrevExchange();
                userBase.Point_Change(currentPoint);

                collectionMgr.CheckingCard(reward);

                // Next moves to the series and round from the reply, then Result records the
                // series points and finish flag, then the action point total is set and the status
                // moves to MatchResult; resume info is cleared last.
                seasonMgr.Next((SeasonSeries)nextType, nextRound, true);
                seasonMgr.Result(homePoint, awayPoint, roundFinish > 0);
                seasonMgr.SetActionPoint(totalActionPoint);
                seasonMgr.OnStatus(SeasonStatus.MatchResult);

                // Note: Init Resume info
                seasonMgr.resumeInfo.Clear();
                
                Debug.LogFormat("#Network : Season PR MatchEnd {0} {1}", nextRound, nextType);
            }

            return new Result(error);
        }

        /// <summary>
        /// Sends the AI matches' player records gathered for the given league as a notice, with no
        /// lock or waiting UI. A gather failure is only logged; when both lists are empty, 1002 is
        /// returned and nothing is sent.
        /// </summary>
        public static Result OnSend_N_SEASON_MATCHEND(int league = 0)
        {
            if (seasonMgr.pennantRace == null ||
                seasonMgr.pennantRace.matchPlaying == null ||
                !seasonMgr.pennantRace.matchPlaying.IsRoundEnd())
            {
                Debug.LogError("!!!--ERROR--!!!");
                return new Result(0, 1001);
            }

            List<BatterRecord> batterRecords;
            List<PitcherRecord> pitcherRecords;

            MatchPlaying pennantRaceMatchPlaying = seasonMgr.pennantRace.matchPlaying;
            if(!pennantRaceMatchPlaying.GatherAIPlayerRecords(out batterRecords, out pitcherRecords, league))
            {
                Debug.LogError("[SEASON] AI-Match's player record isn't gather!");
            }

            if (batterRecords.Count == 0 && pitcherRecords.Count == 0)
            {
                return new Result(0, 1002);
            }

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.N_SEASON_MATCHEND, PACKET_ENCRYPT_TYPE.pET_NONE);

            // Each list's count goes out as a byte, then each record's unique ID followed by its
            // values cast to ushort.
            writer.Serialize((byte)batterRecords.Count);
            foreach(BatterRecord record in batterRecords)
            {
                writer.Serialize(record.uniqueID);
                for(int i = 0; i < BatterRecord.Count; ++i)
                {
                    writer.Serialize((ushort)record[i]);
                }
            }

            writer.Serialize((byte)pitcherRecords.Count);
            foreach(PitcherRecord record in pitcherRecords)
            {
                writer.Serialize(record.uniqueID);
                // Pitcher rows send PitcherRecord.Type.COUNT values per record through the
                // indexer.
                for(int i = 0; i < (int)PitcherRecord.Type.COUNT; ++i)
                {
                    writer.Serialize((ushort)record[i]);
                }
            }

            if (!writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// Requests the break between games. Writes the roster byte, then the same per-match layout
        /// as the match-end request, without an MVP field and without encryption.
        /// </summary>
        public static Result OnSend_R_SEASON_BREAKTIME()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_BREAKTIME))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_BREAKTIME, PACKET_ENCRYPT_TYPE.pET_NONE);

            MatchPlaying pennantRaceMatchPlaying = seasonMgr.pennantRace.matchPlaying;
            writer.Serialize((byte)seasonMgr.playRoster);

            writer.Serialize((byte)pennantRaceMatchPlaying.roundMatches.Count);
            foreach (MatchPlay matchPlay in pennantRaceMatchPlaying.roundMatches)
            {
                if (!matchPlay.matchResult.isValid)
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    break;
                }

                writer.Serialize(seasonMgr.ConvertToSeasonTeamID(matchPlay.matchInfo.homeTeamID));
                writer.Serialize(seasonMgr.ConvertToSeasonTeamID(matchPlay.matchInfo.awayTeamID));

                writer.Serialize((ushort)matchPlay.matchResult.homeScore);
                writer.Serialize((ushort)matchPlay.matchResult.awayScore);
                writer.Serialize(matchPlay.matchResult.homePitcherUID);
                writer.Serialize(matchPlay.matchResult.awayPitcherUID);

            }

            if (!writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// Reads the new round and series, the series points, a finished flag and a list of stamina
        /// recoveries; players without a card are skipped.
        /// </summary>
        public static Result OnRecv_A_SEASON_BREAKTIME(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_BREAKTIME);
            WaitingUI.Active(false);

            byte error = reader.ReadByte();
            if(error == 0)
            {
                byte round = reader.ReadByte();
                byte series = reader.ReadByte();

                byte awayPoint = reader.ReadByte();
                byte homePoint = reader.ReadByte();
                byte finished = reader.ReadByte();

                byte recoverCount = reader.ReadByte();
                for(int i = 0; i < recoverCount; ++i)
                {
                    int uniqueID = reader.ReadInt32();
                    int staminaScaling = reader.ReadUInt16();

                    PlayerBase playerCard = Manage.Utility.FindPlayerCard(uniqueID);
                    if(playerCard != null)
                    {
                        playerCard.staminaScaling = staminaScaling;
                    }
                }

                // The status becomes Playing before Next and Result run, with Next's last argument
                // false here against true after a match end.
                seasonMgr.OnStatus(SeasonStatus.Playing);
                seasonMgr.Next((SeasonSeries)series, round, false);
                seasonMgr.Result(homePoint, awayPoint, finished > 0);

                Debug.Log(string.Format("#Network : Season BreakTime {0} {1}", round, series));
            }

            return new Result(error);
        }

        /// <summary>
        /// Requests the in-game state load; the packet carries only its header.
        /// </summary>
        public static Result OnSend_R_SEASON_ONGAME_LOAD()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_ONGAME_LOAD))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_ONGAME_LOAD, PACKET_ENCRYPT_TYPE.pET_NONE);

            if (!writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// Asks the server to end the season; the request has no body.
        /// </summary>
        public static Result OnSend_R_SEASON_END()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_END))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_END, PACKET_ENCRYPT_TYPE.pET_NONE);
            if (!writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// result is the season's state code as the server ends it (8: ended and cleared).
        /// </summary>
        public static Result OnRecv_A_SEASON_END(PacketRead reader, out int result)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_END);
            WaitingUI.Active(false);

            // result stays 0 whenever the error byte is non-zero.
            result = 0;

            byte error = reader.ReadByte();
            if (error == 0)
            {
                result = reader.ReadByte();
            }

            return new Result(error);
        }

        /// <summary>
        /// Asks the server to leave the season; the request has no body.
        /// </summary>
        public static Result OnSend_R_SEASON_EXIT()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_EXIT))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_EXIT, PACKET_ENCRYPT_TYPE.pET_NONE);
            if (!writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// The reply carries only the error byte, returned as the Result.
        /// </summary>
        public static Result OnRecv_A_SEASON_EXIT(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_EXIT);
            WaitingUI.Active(false);

            byte error = reader.ReadByte();

            return new Result(error);
        }

        /// <summary>
        /// Starts the all-star game. Unlike the regular match start, no roster or team IDs are
        /// sent: three setting bytes, then the item's unique ID.
        /// </summary>
        public static Result OnSend_R_SEASON_ALLSTAR_START(Match.PlayType playType, Match.PlayStyle playStyle, int passInning, int uItemID)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_ALLSTAR_START))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_ALLSTAR_START, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize((byte)playType);
            writer.Serialize((byte)playStyle);
            writer.Serialize((byte)passInning);
            writer.Serialize(uItemID);

            if (!writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// The all-star start reply has the layout of the regular season match start one.
        /// </summary>
        public static Result OnRecv_A_SEASON_ALLSTAR_START(PacketRead reader, ref int passInning)
        {
            // Releases the all-star lock here; the delegated parser releases the match-start lock
            // and hides the waiting UI itself.
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_ALLSTAR_START);

            // The used item ID filled by the parser is not passed on to the caller.
            int usedItemID = 0;
            Result result = OnRecv_A_SEASON_MATCHSTART(reader, ref usedItemID);
            // passInning is read back from seasonMgr, the source the parser configured the match
            // data from.
            passInning = seasonMgr.passInning;
            return result;
        }

        public static Result OnSend_R_SEASON_ALLSTAR_END()
        {
            // Delegates to OnSend_SEASON_USER_MATCHEND with the all-star end protocol type.
            return OnSend_SEASON_USER_MATCHEND(PROTOCOL_TYPE.R_SEASON_ALLSTAR_END);
        }

        /// <summary>
        /// The all-star end reply has the layout of the regular season match end one.
        /// </summary>
        public static Result OnRecv_A_SEASON_ALLSTAR_END(PacketRead reader, ref SeasonMatchResult info)
        {
            // Releases the all-star end lock; the delegated parser also releases the match-end
            // lock and hides the waiting UI.
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_ALLSTAR_END);

            return OnRecv_A_SEASON_MATCHEND(reader, ref info);
        }

        public static Result OnSend_N_SEASON_ALLSTAR_SKIP()
        {
            // A notice: no lock and no waiting UI, since no reply comes.
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.N_SEASON_ALLSTAR_SKIP, PACKET_ENCRYPT_TYPE.pET_NONE);
            if (!writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// Requests the season's mission clears; the request has no body.
        /// </summary>
        public static Result OnSend_R_SEASON_MISSION_LIST()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_MISSION_LIST))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_MISSION_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);
            if (!writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// The season's missions are built from the table; the reply lists the clears, laid out as
        /// in the match end reply.
        /// </summary>
        public static Result OnRecv_A_SEASON_MISSION_LIST(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_MISSION_LIST);
            WaitingUI.Active(false);

            byte error = reader.ReadByte();
            if (error == 0)
            {
                // Mission info is built before the clears are added, and ApplyMissionInfo runs
                // only after all of them, so clears attach to freshly built missions.
                seasonMgr.missionMgr.BuildMissionInfo();

                byte count = reader.ReadByte();
                seasonMgr.missionMgr.NewMissionClear(count);

                for (int i = 0; i < count; ++i)
                {
                    int missionID = reader.ReadInt32();
                    int playerUniqueID = reader.ReadInt32();
                    int playerID = reader.ReadInt32();
                    int playerEnchant = reader.ReadByte();
                    int playerType = reader.ReadByte();

                    PlayerBase card = Manage.Utility.FindPlayerCard(playerUniqueID);
                    if (card == null)
                    {
                        // As in the match-end reply, a player not owned yet is built from its
                        // player ID and enchant so the clear has a card.
                        card = PlayerFactory.BuildNewCard(playerID, playerEnchant, 0);
                    }

                    if (card != null)
                    {
                        seasonMgr.missionMgr.AddMissionClear(missionID, card);
                    }
                }

                // Runs once per successful reply, after every clear in the list has been added.
                seasonMgr.missionMgr.ApplyMissionInfo();
            }

            return new Result(error);
        }
    }
}
