/*
 * Builds per-league rankings from a TeamManager. Init stores the manager, and
 * RefreshPlayerRecRanking gathers the league's batter and pitcher records into flat lists, notes
 * each team's game count, then asks RecordTopRankers to work out the leaders. Ranking calls sort
 * those shared lists in place by the comparer for a record kind, break ties by the order the list
 * had before, and can filter by regulation plate appearances or innings using the team's game
 * count. PlayerRecRankingEx keeps one such ranking per league found among the teams and passes
 * each call on to all of them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Season
{
    /// <summary>
    /// The season's player record rankings of one league (every league when league is 0 or less):
    /// the batter and pitcher records of its teams ranked by any record kind, and the top rankers
    /// of the award kinds.
    /// </summary>
    public class PlayerRecRanking
    {
        /// <summary>
        /// Null until Init and again after Clear; a refresh without it leaves the ranking empty and
        /// invalid.
        /// </summary>
        private TeamManager teamMgr;
        private List<BatterRecord> batters = new List<BatterRecord>();
        private List<PitcherRecord> pitchers = new List<PitcherRecord>();
        /// <summary>
        /// Maps teamID to that team's game count at the last refresh, for the regulation checks.
        /// </summary>
        private Dictionary<int, int> teamGameCount = new Dictionary<int, int>();

        public int league { get; private set; }
        /// <summary>
        /// True only between a successful refresh and the next clear, which lets a refresh without
        /// isForce skip the rebuild.
        /// </summary>
        public bool isValid { get; private set; }
        public RecordTopRankers recTopRankers { get; private set; }

        public PlayerRecRanking(int league)
        {
            this.league = league;
            this.recTopRankers = new RecordTopRankers();
        }

        public void Init(TeamManager tMgr, int topRanking)
        {
            teamMgr = tMgr;
            recTopRankers.Init(topRanking);
            // Empties the gathered lists so the next refresh rebuilds them from the new manager.
            ClearPlayerRecRanking();
        }

        public void Clear()
        {
            ClearPlayerRecRanking();
            recTopRankers.Clear();
            teamMgr = null;
        }

        public void ClearPlayerRecRanking()
        {
            isValid = false;
            batters.Clear();
            pitchers.Clear();
            teamGameCount.Clear();
        }

        /// <summary>
        /// Gathers the league's records and ranks the top rankers; a valid ranking is kept unless
        /// isForce.
        /// </summary>
        public void RefreshPlayerRecRanking(int userTeamID, bool isForce)
        {
            if (isValid && !isForce)
                return;

            ClearPlayerRecRanking();
            // The lists were just cleared, so with no manager isValid stays false and the lists
            // stay empty.
            if (teamMgr == null)
                return;

            foreach (Team team in teamMgr.teams)
            {
                // A league of 0 or less matches every team; otherwise only teams of the same
                // league are taken.
                if (0 < league && league != team.league)
                    continue;

                teamGameCount[team.teamID] = team.rankInfo.gameCount;
                // The record objects themselves are added, not copies, so later changes to a
                // team's records show in these lists.
                batters.AddRange(team.recordInfo.batterRecords);
                pitchers.AddRange(team.recordInfo.pitcherRecords);
            }

            // Set before the top rankers are refreshed, since they are handed this ranking with
            // its lists already filled.
            isValid = true;
            recTopRankers.RefreshTopRankers(this, userTeamID);
        }

        int GameCount(IRecord record)
        {
            int count;
            // A team missing from the map counts as having played 0 games.
            return teamGameCount.TryGetValue(record.teamID, out count) ? count : 0;
        }

        /// <summary>
        /// The league's batters, best first by recType; isRequire keeps only those with the
        /// regulation plate appearances. isCopy gives a list of the caller's own.
        /// </summary>
        public List<BatterRecord> GetBatterRecordRanking(UnitEnum.PlayerRecord recType, bool isRequire, bool isCopy)
        {
            // Sorting is done in place on the shared list, so a list returned earlier without a
            // copy is reordered by every later call.
            StableSort(batters, GetBatterComparison(recType));
            if (!isRequire && !isCopy)
                return batters;

            // With isRequire false and isCopy true the predicate is always true, so FindAll
            // returns the whole sorted list as a new list. With isRequire true, only records
            // passing the regulation check with their team's game count are kept.
            return batters.FindAll(r => !isRequire || Utility.IsRegulationsBats(r, GameCount(r)));
        }

        public List<PitcherRecord> GetPitcherRecordRanking(UnitEnum.PlayerRecord recType, bool isRequire, bool isCopy)
        {
            StableSort(pitchers, GetPitcherComparison(recType));
            if (!isRequire && !isCopy)
                return pitchers;

            // Same filtering as for batters, with the innings regulation check instead.
            return pitchers.FindAll(r => !isRequire || Utility.IsRegulationsInning(r, GameCount(r)));
        }

        /// <summary>
        /// The first rankerCount top rankers of recType.
        /// </summary>
        public List<TopRankerInfo> GetTopPlayers(UnitEnum.PlayerRecord recType, bool isBatter, int rankerCount)
        {
            return isBatter ? recTopRankers.GetTopRankBattersOfType(recType, rankerCount) : recTopRankers.GetTopRankPitchersOfType(recType, rankerCount);
        }

        static void StableSort<T>(List<T> list, Comparison<T> comparison)
        {
            // A snapshot of the order before sorting; List.Sort alone gives no order among equal
            // records, so ties are broken by position in this snapshot. Example: A at 0 and B at 1
            // with the same homerun count stay A then B, so the previous ranking decides ties.
            List<T> order = new List<T>(list);
            list.Sort((l, r) =>
            {
                int c = comparison(l, r);
                return c != 0 ? c : order.IndexOf(l).CompareTo(order.IndexOf(r));
            });
        }

        static Comparison<BatterRecord> GetBatterComparison(UnitEnum.PlayerRecord recType)
        {
            switch (recType)
            {
                case UnitEnum.PlayerRecord.B_Game: return BatterRecord.CompareByGame;
                case UnitEnum.PlayerRecord.B_Bat: return BatterRecord.CompareByBat;
                case UnitEnum.PlayerRecord.B_SacrificeHit: return BatterRecord.CompareBySacrificeHit;
                case UnitEnum.PlayerRecord.B_Hit1: return BatterRecord.CompareByHit1;
                case UnitEnum.PlayerRecord.B_Hit2: return BatterRecord.CompareByHit2;
                case UnitEnum.PlayerRecord.B_Hit3: return BatterRecord.CompareByHit3;
                case UnitEnum.PlayerRecord.B_Homerun: return BatterRecord.CompareByHomerun;
                case UnitEnum.PlayerRecord.B_RBI: return BatterRecord.CompareByRBI;
                case UnitEnum.PlayerRecord.B_Runs: return BatterRecord.CompareByRuns;
                case UnitEnum.PlayerRecord.B_StrikeOut: return BatterRecord.CompareByStrikeOut;
                case UnitEnum.PlayerRecord.B_Balls: return BatterRecord.CompareByBalls;
                case UnitEnum.PlayerRecord.B_BallD: return BatterRecord.CompareByBallD;
                case UnitEnum.PlayerRecord.B_StealTry: return BatterRecord.CompareByStealTry;
                case UnitEnum.PlayerRecord.B_StealSuccess: return BatterRecord.CompareByStealSuccess;
                case UnitEnum.PlayerRecord.B_AB: return BatterRecord.CompareByAB;
                case UnitEnum.PlayerRecord.B_HIT: return BatterRecord.CompareByHIT;
                case UnitEnum.PlayerRecord.B_OBP: return BatterRecord.CompareByOBP;
                case UnitEnum.PlayerRecord.B_SLG: return BatterRecord.CompareBySLG;
                case UnitEnum.PlayerRecord.B_OPS: return BatterRecord.CompareByOPS;
            }
            // Any kind not listed above, including a pitcher kind, ranks batters by AVG.
            return BatterRecord.CompareByAVG;
        }

        static Comparison<PitcherRecord> GetPitcherComparison(UnitEnum.PlayerRecord recType)
        {
            switch (recType)
            {
                case UnitEnum.PlayerRecord.P_Game: return PitcherRecord.CompareByGame;
                case UnitEnum.PlayerRecord.P_Outs: return PitcherRecord.CompareByOuts;
                case UnitEnum.PlayerRecord.P_Win: return PitcherRecord.CompareByWin;
                case UnitEnum.PlayerRecord.P_Lose: return PitcherRecord.CompareByLose;
                case UnitEnum.PlayerRecord.P_Save: return PitcherRecord.CompareBySave;
                case UnitEnum.PlayerRecord.P_OpponentBat: return PitcherRecord.CompareByOpponentBat;
                case UnitEnum.PlayerRecord.P_SacrificeHit: return PitcherRecord.CompareBySacrificeHit;
                case UnitEnum.PlayerRecord.P_PHit: return PitcherRecord.CompareByPHit;
                case UnitEnum.PlayerRecord.P_PHomerun: return PitcherRecord.CompareByPHomerun;
                case UnitEnum.PlayerRecord.P_PRuns: return PitcherRecord.CompareByPRuns;
                case UnitEnum.PlayerRecord.P_PStrikeOut: return PitcherRecord.CompareByPStrikeOut;
                case UnitEnum.PlayerRecord.P_Balls: return PitcherRecord.CompareByBalls;
                case UnitEnum.PlayerRecord.P_BallD: return PitcherRecord.CompareByBallD;
                case UnitEnum.PlayerRecord.P_QS: return PitcherRecord.CompareByQS;
                case UnitEnum.PlayerRecord.P_CG: return PitcherRecord.CompareByCG;
                case UnitEnum.PlayerRecord.P_SHO: return PitcherRecord.CompareBySHO;
                case UnitEnum.PlayerRecord.P_Inning: return PitcherRecord.CompareByInning;
                case UnitEnum.PlayerRecord.P_BSD: return PitcherRecord.CompareByBSD;
                case UnitEnum.PlayerRecord.P_OBA: return PitcherRecord.CompareByOBA;
                case UnitEnum.PlayerRecord.P_WHIP: return PitcherRecord.CompareByWHIP;
                case UnitEnum.PlayerRecord.P_Hold: return PitcherRecord.CompareByHold;
            }
            // Any kind not listed above ranks pitchers by ERA.
            return PitcherRecord.CompareByERA;
        }
    }

    /// <summary>
    /// One PlayerRecRanking per league, made for each league the season's teams play in.
    /// </summary>
    public class PlayerRecRankingEx
    {
        private List<PlayerRecRanking> recRankings;

        public PlayerRecRankingEx(int capacity = 0)
        {
            // The capacity is at least 1, so the default 0 still reserves one slot.
            recRankings = new List<PlayerRecRanking>(Mathf.Max(1, capacity));
        }

        public int leagueCount { get { return recRankings.Count; } }

        /// <summary>
        /// An index out of range gives null instead of throwing.
        /// </summary>
        public PlayerRecRanking this[int index] { get { return (0 <= index && index < recRankings.Count) ? recRankings[index] : null; } }

        public void Init(TeamManager tMgr, int topRanking)
        {
            // A ranking is made only for a league not seen yet, so teams sharing a league share
            // one ranking. Existing rankings are kept, so calling Init again adds only new
            // leagues. A team with league 0 or less gets a ranking that gathers every team.
            foreach (var team in tMgr.teams)
            {
                if (GetRecRanking(team.league) == null)
                {
                    var ranking = new PlayerRecRanking(team.league);
                    ranking.Init(tMgr, topRanking);
                    recRankings.Add(ranking);
                }
            }
        }

        public void Clear()
        {
            foreach (var ranking in recRankings)
                ranking.Clear();
            // Each ranking drops its records, top rankers and manager before the list itself is
            // emptied.
            recRankings.Clear();
        }

        public void ClearPlayerRecRanking()
        {
            foreach (var ranking in recRankings)
                ranking.ClearPlayerRecRanking();
        }

        public void RefreshPlayerRecRanking(int userTeamID, bool isForce)
        {
            foreach (var ranking in recRankings)
                ranking.RefreshPlayerRecRanking(userTeamID, isForce);
        }

        /// <summary>
        /// A linear search that returns the first ranking with this league, or null when there is
        /// none.
        /// </summary>
        public PlayerRecRanking GetRecRanking(int league)
        {
            foreach (var ranking in recRankings)
            {
                if (ranking.league == league)
                    return ranking;
            }
            return null;
        }
    }
}
