/*
 * Tracks progress on one weekly goal: which goal it is, the user's current value for it, and
 * whether that value meets the goal. A GoalInfo is built either from goal data with a zero value
 * or from a goal ID with a stored value and result. Refresh reads the value from a VersusInfo.
 * Team goals take one stat from the aggregated team batter or pitcher record. Individual goals
 * count the players whose own stat passes the goal terms. Win goals read the win count or the
 * longest streak directly.
 */
using System.Collections.Generic;
using UnityEngine;



namespace Versus
{
    public class GoalInfo
    {
        public VersusWeeklyGoalData goalData { get; private set; }
        public int userValue { get; private set; }
        public bool isSatisfy { get; private set; }




        /// <summary>
        /// Starts a goal with no progress; the value stays 0 and unsatisfied until Refresh runs.
        /// </summary>
        public GoalInfo(VersusWeeklyGoalData data)
        {
            goalData = data;
            userValue = 0;
            isSatisfy = false;
        }

        /// <summary>
        /// Rebuilds a goal from an ID plus a stored value and result. The goal data comes from
        /// Utility.GetWeeklyGoalData and may be null if the ID is unknown, in which case Refresh
        /// would fail.
        /// </summary>
        public GoalInfo(int gID, int uValue, bool isResult)
        {
            goalData = Utility.GetWeeklyGoalData(gID);
            userValue = uValue;
            isSatisfy = isResult;
        }



        /// <summary>
        /// The value must be computed first, because the satisfied flag is judged on it. For
        /// individual goals the value is a player count, so the terms are applied twice: once per
        /// player inside GetPlayerCount, then to the count here.
        /// </summary>
        public void Refresh(VersusInfo vsInfo)
        {
            userValue = GetUserValue(vsInfo);
            isSatisfy = goalData.goalTerms.IsSatisfy(userValue);
        }

        private int GetUserValue(VersusInfo vsInfo)
        {
            // If userRecords is null, every record-based type yields 0. Team_WIN and Team_Winning
            // do not depend on records.
            switch (goalData.goalType)
            {
                // team batter
                case GoalType.Team_AVG:
                case GoalType.Team_HIT:
                case GoalType.Team_HR:
                case GoalType.Team_RBI:
                case GoalType.Team_RUN:
                    return vsInfo.userRecords != null ? GetRecordValue(ConvertBy(goalData.goalType), vsInfo.userRecords.GetTeamBatterRecord()) : 0;
                // team pitcher
                case GoalType.Team_ERA:
                case GoalType.Team_SAVE:
                case GoalType.Team_P_HIT:
                case GoalType.Team_P_HR:
                case GoalType.Team_SO:
                    return vsInfo.userRecords != null ? GetRecordValue(ConvertBy(goalData.goalType), vsInfo.userRecords.GetTeamPitcherRecord()) : 0;
                // indiv batter
                case GoalType.B_AVG:
                case GoalType.B_HIT:
                case GoalType.B_HR:
                case GoalType.B_RBI:
                case GoalType.B_SB:
                    return vsInfo.userRecords != null ? GetPlayerCount(ConvertBy(goalData.goalType), vsInfo.userRecords.batterRecords) : 0;
                // indiv pitcher
                case GoalType.P_WIN:
                case GoalType.P_SAVE:
                case GoalType.P_IP:
                case GoalType.P_SO:
                case GoalType.P_HOLD:
                    return vsInfo.userRecords != null ? GetPlayerCount(ConvertBy(goalData.goalType), vsInfo.userRecords.pitcherRecords) : 0;
                // other
                case GoalType.Team_WIN:
                    return vsInfo.winCount;
                case GoalType.Team_Winning:
                    return vsInfo.maxSuccessiveCount;
                default:
                    // Unknown goal types are logged and the editor is paused with Debug.Break,
                    // then the value falls back to 0.
                    Debug.LogErrorFormat("[VERSUS] goal type error : {0}", goalData.goalType.ToString());
                    Debug.Break();
                    return 0;
            }
        }

        /// <summary>
        /// Maps each goal type to the player stat it measures, so team and individual goals can
        /// share the record readers. Team_SAVE and P_SAVE both map to P_Save. Unmapped types return
        /// None, which then falls into the error branch of GetRecordValue.
        /// </summary>
        private UnitEnum.PlayerRecord ConvertBy(GoalType type)
        {
            switch (type)
            {
                case GoalType.Team_AVG: return UnitEnum.PlayerRecord.B_AVG;
                case GoalType.Team_HIT: return UnitEnum.PlayerRecord.B_HIT;
                case GoalType.Team_HR: return UnitEnum.PlayerRecord.B_Homerun;
                case GoalType.Team_RBI: return UnitEnum.PlayerRecord.B_RBI;
                case GoalType.Team_RUN: return UnitEnum.PlayerRecord.B_Runs;

                case GoalType.Team_ERA: return UnitEnum.PlayerRecord.P_ERA;
                case GoalType.Team_SAVE: return UnitEnum.PlayerRecord.P_Save;
                case GoalType.Team_P_HIT: return UnitEnum.PlayerRecord.P_PHit;
                case GoalType.Team_P_HR: return UnitEnum.PlayerRecord.P_PHomerun;
                case GoalType.Team_SO: return UnitEnum.PlayerRecord.P_PStrikeOut;

                case GoalType.B_AVG: return UnitEnum.PlayerRecord.B_AVG;
                case GoalType.B_HIT: return UnitEnum.PlayerRecord.B_HIT;
                case GoalType.B_HR: return UnitEnum.PlayerRecord.B_Homerun;
                case GoalType.B_RBI: return UnitEnum.PlayerRecord.B_RBI;
                case GoalType.B_SB: return UnitEnum.PlayerRecord.B_StealSuccess;

                case GoalType.P_WIN: return UnitEnum.PlayerRecord.P_Win;
                case GoalType.P_SAVE: return UnitEnum.PlayerRecord.P_Save;
                case GoalType.P_IP: return UnitEnum.PlayerRecord.P_Inning;
                case GoalType.P_SO: return UnitEnum.PlayerRecord.P_PStrikeOut;
                case GoalType.P_HOLD: return UnitEnum.PlayerRecord.P_Hold;

                default: return UnitEnum.PlayerRecord.None;
            }
        }

        /// <summary>
        /// Reads one batting stat as an int. Batting average is scaled by 1000 and truncated, so
        /// .3456 becomes 345; goal terms for AVG must use that scale. The error log prints the goal
        /// type, not the record type.
        /// </summary>
        private int GetRecordValue(UnitEnum.PlayerRecord type, BatterRecord record)
        {
            switch (type)
            {
                case UnitEnum.PlayerRecord.B_AVG: return (int)(record.AVG * 1000f);
                case UnitEnum.PlayerRecord.B_HIT: return record.HIT;
                case UnitEnum.PlayerRecord.B_Homerun: return record.GetRecord(BatterRecord.Type.Homerun);
                case UnitEnum.PlayerRecord.B_RBI: return record.GetRecord(BatterRecord.Type.RBI);
                case UnitEnum.PlayerRecord.B_Runs: return record.GetRecord(BatterRecord.Type.Runs);
                case UnitEnum.PlayerRecord.B_StealSuccess: return record.GetRecord(BatterRecord.Type.StealSuccess);

                default:
                    Debug.LogErrorFormat("[VERSUS] record type error : {0}", goalData.goalType.ToString());
                    Debug.Break();
                    return 0;
            }
        }

        /// <summary>
        /// Reads one pitching stat as an int. ERA is scaled by 100 and truncated, so 3.257 becomes
        /// 325. Innings pass through a ushort cast before being returned.
        /// </summary>
        private int GetRecordValue(UnitEnum.PlayerRecord type, PitcherRecord record)
        {
            switch (type)
            {
                case UnitEnum.PlayerRecord.P_ERA: return (int)(record.ERA * 100f);
                case UnitEnum.PlayerRecord.P_Win: return record.GetRecord(PitcherRecord.Type.Win);
                case UnitEnum.PlayerRecord.P_Save: return record.GetRecord(PitcherRecord.Type.Save);
                case UnitEnum.PlayerRecord.P_PHit: return record.GetRecord(PitcherRecord.Type.PHit);
                case UnitEnum.PlayerRecord.P_PHomerun: return record.GetRecord(PitcherRecord.Type.PHomerun);
                case UnitEnum.PlayerRecord.P_PStrikeOut: return record.GetRecord(PitcherRecord.Type.PStrikeOut);
                case UnitEnum.PlayerRecord.P_Hold: return record.GetRecord(PitcherRecord.Type.Hold);
                case UnitEnum.PlayerRecord.P_Inning: return (ushort)record.Inning;

                default:
                    Debug.LogErrorFormat("[VERSUS] record type error : {0}", goalData.goalType.ToString());
                    Debug.Break();
                    return 0;
            }
        }

        /// <summary>
        /// Counts batters whose stat passes the goal's per-value test. For example, if three
        /// batters have 2, 5 and 0 home runs and the terms accept 2 and 5, the result is 2. An
        /// empty list gives 0.
        /// </summary>
        private int GetPlayerCount(UnitEnum.PlayerRecord type, List<BatterRecord> records)
        {
            var count = 0;

            foreach (var record in records)
            {
                int value = GetRecordValue(type, record);

                if (goalData.goalTerms.IsSatisfyValue(value))
                {
                    ++count;
                }
            }

            return count;
        }

        /// <summary>
        /// Same count as the batter version, but over pitcher records and pitching stats.
        /// </summary>
        private int GetPlayerCount(UnitEnum.PlayerRecord type, List<PitcherRecord> records)
        {
            var count = 0;

            foreach (var record in records)
            {
                int value = GetRecordValue(type, record);

                if (goalData.goalTerms.IsSatisfyValue(value))
                {
                    ++count;
                }
            }

            return count;
        }
    }
}
