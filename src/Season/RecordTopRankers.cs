/*
 * Keeps, for each record category, the players who fall within a configured top rank: eight
 * batting categories and seven pitching ones. It also answers lookups about them. Init builds the
 * category lists with their comparison delegates and must run first. RefreshTopRankers then
 * empties every list and refills each one from the ordered ranking that PlayerRecRanking returns,
 * through ApplyTopRankers, which assigns tied ranks and stops past topRanking. The query methods
 * only read those lists, by player id, by team and rank limit, or by category, and the rest of the
 * file holds fixed league layout settings and per-difficulty season creation data.
 */
using System.Collections.Generic;

namespace Season
{
    /// <summary>
    /// 각 유저의 팀에서 기록별 탑을 갖고 있고 유저가 몇위인지 알고 잇음.
    /// 타자 투수 각각 리스트로 갖고 잇고 리스트를 돌며 해당 id와 일치하는 경우 다른 사람 순위에 있는지 확인
    /// </summary>
    public class RecordTopRankers
    {
        /// <summary>
        /// Inclusive cutoff: ApplyTopRankers keeps entries whose rank is at most this value, so
        /// ties at the cutoff can make a list longer than this number.
        /// </summary>
        private int topRanking;                                         //  최대 랭킹
        private List<TopRankers<BatterRecord>> topBattersList;          //  타자 탑랭커
        private List<TopRankers<PitcherRecord>> topPitchersList;        //  투수 탑랭커

        /// <summary>
        /// False after Init, Clear and ClearTopRankers; only RefreshTopRankers sets it true, once
        /// every list has been refilled.
        /// </summary>
        public bool isValid { get; private set; }

        //  초기화
        public void Init(int ranking)
        {
            isValid = false;
            // Calling Init again replaces both lists with fresh, empty categories.
            topRanking = ranking;

            // 타자
            topBattersList = new List<TopRankers<BatterRecord>>(8);
            // The list order here is the order in which the per-player and per-team queries return
            // batter entries. The bool argument is read back as isRequire and passed to the
            // ranking query; it is true only for AVG, OBP and SLG.
            topBattersList.Add(new TopRankers<BatterRecord>(UnitEnum.PlayerRecord.B_AVG, true, BatterRecord.CompareByAVG));
            topBattersList.Add(new TopRankers<BatterRecord>(UnitEnum.PlayerRecord.B_HIT, false, BatterRecord.CompareByHIT));
            topBattersList.Add(new TopRankers<BatterRecord>(UnitEnum.PlayerRecord.B_Homerun, false, BatterRecord.CompareByHomerun));
            topBattersList.Add(new TopRankers<BatterRecord>(UnitEnum.PlayerRecord.B_StealSuccess, false, BatterRecord.CompareByStealSuccess));
            topBattersList.Add(new TopRankers<BatterRecord>(UnitEnum.PlayerRecord.B_RBI, false, BatterRecord.CompareByRBI));
            topBattersList.Add(new TopRankers<BatterRecord>(UnitEnum.PlayerRecord.B_Runs, false, BatterRecord.CompareByRuns));
            topBattersList.Add(new TopRankers<BatterRecord>(UnitEnum.PlayerRecord.B_OBP, true, BatterRecord.CompareByOBP));
            topBattersList.Add(new TopRankers<BatterRecord>(UnitEnum.PlayerRecord.B_SLG, true, BatterRecord.CompareBySLG));

            // 투수
            topPitchersList = new List<TopRankers<PitcherRecord>>(7);
            // As with batters, list order sets query output order, and the bool argument is true
            // only for WHIP and ERA.
            topPitchersList.Add(new TopRankers<PitcherRecord>(UnitEnum.PlayerRecord.P_Win, false, PitcherRecord.CompareByWin));
            topPitchersList.Add(new TopRankers<PitcherRecord>(UnitEnum.PlayerRecord.P_Hold, false, PitcherRecord.CompareByHold));
            topPitchersList.Add(new TopRankers<PitcherRecord>(UnitEnum.PlayerRecord.P_Save, false, PitcherRecord.CompareBySave));
            topPitchersList.Add(new TopRankers<PitcherRecord>(UnitEnum.PlayerRecord.P_WHIP, true, PitcherRecord.CompareByWHIP));
            topPitchersList.Add(new TopRankers<PitcherRecord>(UnitEnum.PlayerRecord.P_Inning, false, PitcherRecord.CompareByInning));
            topPitchersList.Add(new TopRankers<PitcherRecord>(UnitEnum.PlayerRecord.P_PStrikeOut, false, PitcherRecord.CompareByPStrikeOut));
            topPitchersList.Add(new TopRankers<PitcherRecord>(UnitEnum.PlayerRecord.P_ERA, true, PitcherRecord.CompareByERA));
        }

        //  해제
        public void Clear()
        {
            isValid = false;

            // After this both lists are null, so ClearTopRankers, RefreshTopRankers and every
            // query throw until Init runs again.
            topBattersList = null;
            topPitchersList = null;
        }

        // 탑랭커 데이터 초기화
        public void ClearTopRankers()
        {
            // Unlike Clear, this keeps the category objects and their comparisons and only empties
            // their entries.
            isValid = false;

            for (int i = 0; i < topBattersList.Count; ++i)
                topBattersList[i].Clear();

            for (int i = 0; i < topPitchersList.Count; ++i)
                topPitchersList[i].Clear();
        }

        /// <summary>
        /// 탑랭커 보정
        /// 기록갱신, 순위보정 등 실행
        /// </summary>
        /// <param name="userTeamID">순위를 갱신할 이전 팀 번호</param>
        /// <returns>결과</returns>
        public bool RefreshTopRankers(PlayerRecRanking recRanking, int userTeamID)
        {
            // Clearing first keeps entries from an earlier refresh from mixing with the new ones;
            // isValid stays false until the loops below finish.
            ClearTopRankers();

            // The third argument, false, is passed unchanged for every category; each list's
            // recType and isRequire choose which ranking is fetched.
            foreach (var item in topBattersList)
                ApplyTopRankers(item, recRanking.GetBatterRecordRanking(item.recType, item.isRequire, false), userTeamID);
            
            foreach (var item in topPitchersList)
                ApplyTopRankers(item, recRanking.GetPitcherRecordRanking(item.recType, item.isRequire, false), userTeamID);

            UnityEngine.Debug.Log("[SEASON] >>>>>>>>>>>>>>>>>>> RefreshTopRankers <<<<<<<<<<<<<<<<<<<");

            isValid = true;

            // Always returns true; a category whose ranking comes back null or empty simply stays
            // empty.
            return true;
        }
        /// <summary>
        /// Assigns standard competition ranks to an already ordered list: neighbours the category
        /// comparison reports as equal (0) share a rank, and the next different entry takes its
        /// position number. Example with topRanking 3 and values 0.350, 0.340, 0.340, 0.330: ranks
        /// come out 1, 2, 2, and the fourth would be rank 4, which exceeds 3, so the loop stops
        /// with three entries.
        /// </summary>
        private void ApplyTopRankers<T>(TopRankers<T> topRankers, List<T> sorted, int userTeamID) where T : IRecord
        {
            // A null or empty ranking adds nothing. Otherwise, when userTeamID is positive, Sort
            // is called on the list after it is filled.
            if ((null != sorted) && (0 < sorted.Count))
            {
                // real counts the positions seen so far; rank jumps to real only when the value
                // changes.
                int real = 1;
                int rank = 1;
                T prev = sorted[0];
                // The first entry is added before any cutoff check, so a non-empty ranking always
                // yields at least one entry, even when topRanking is below 1.
                topRankers.Add(prev, rank, userTeamID);
                for (int i = 1; i < sorted.Count; ++i)
                {
                    real++;
                    // Only adjacent entries are compared, which is why the input must already be
                    // ordered by this same comparison.
                    if (0 != topRankers.comparison(prev, sorted[i]))
                        rank = real;
                    // The loop breaks only when rank exceeds the cutoff, so every entry tied at
                    // the last allowed rank is kept.
                    if (topRanking < rank)
                        break;
                    // prev advances only after the cutoff check passes, because the loop ends at
                    // the first entry past the cutoff.
                    prev = sorted[i];
                    topRankers.Add(prev, rank, userTeamID);
                }
                // refresh
                if (0 < userTeamID)
                    topRankers.Sort();
            }
        }

        // 해당 랭커 리스트 얻기
        private TopRankers<BatterRecord> GetTopRankBatters(UnitEnum.PlayerRecord recType)
        {
            // Linear search that returns the first batter category with this recType, or null when
            // Init created none.
            for (int i = 0; i < topBattersList.Count; ++i)
            {
                if (topBattersList[i].recType == recType)
                    return topBattersList[i];
            }
            return null;
        }
        private TopRankers<PitcherRecord> GetTopRankPitchers(UnitEnum.PlayerRecord recType)
        {
            // Same search over the pitcher categories.
            for (int i = 0; i < topPitchersList.Count; ++i)
            {
                if (topPitchersList[i].recType == recType)
                    return topPitchersList[i];
            }
            return null;
        }

        /// <summary>
        /// 해당 타자의 순위
        /// </summary>
        /// <param name="uID">id</param>
        /// <returns>순위</returns>
        public List<TopRankerInfo> GetTopRankInfoOfBatter(int uID)
        {
            // Scans every batter category in Init order and collects each entry whose uniqueID
            // matches, so one player can have an entry per category. Returns an empty list, not
            // null, when nothing matches.
            List<TopRankerInfo> infos = new List<TopRankerInfo>();
            for (int i = 0; i < topBattersList.Count; ++i)
            {
                var batter = topBattersList[i];
                for (int j = 0; j < batter.rankers.Count; ++j)
                {
                    if (batter.rankers[j].uniqueID == uID)
                        infos.Add(batter.rankers[j]);
                }
            }
            return infos;
        }

        /// <summary>
        /// 해당 투수의 순위
        /// </summary>
        /// <param name="uID">id</param>
        /// <returns>순위</returns>
        public List<TopRankerInfo> GetTopRankInfoOfPitcher(int uID)
        {
            // Same scan as the batter version, over the pitcher categories.
            List<TopRankerInfo> infos = new List<TopRankerInfo>();
            for (int i = 0; i < topPitchersList.Count; ++i)
            {
                var pitcher = topPitchersList[i];
                for (int j = 0; j < pitcher.rankers.Count; ++j)
                {
                    if (pitcher.rankers[j].uniqueID == uID)
                        infos.Add(pitcher.rankers[j]);
                }
            }
            return infos;
        }

        /// <summary>
        /// 해당 팀에서 순위 상위권에 든 타자(해당 랭킹 이하면 포함)
        /// </summary>
        public List<TopRankerInfo> GetTopRankBattersOfTeam(int tID, int limitRanking = 1)
        {
            // With the default limitRanking of 1, only entries ranked first, ties included, are
            // returned; a limit of 3 would take ranks 1 to 3 from every batter category.
            List<TopRankerInfo> infos = new List<TopRankerInfo>();
            for (int i = 0; i < topBattersList.Count; ++i)
            {
                var batter = topBattersList[i];
                for (int j = 0; j < batter.rankers.Count; ++j)
                {
                    var rInfo = batter.rankers[j];
                    if ((rInfo.teamID == tID) && (rInfo.ranking <= limitRanking))
                        infos.Add(rInfo);
                }
            }
            return infos;
        }

        /// <summary>
        /// 해당 팀에서 순위 상위권에 든 투수(해당 랭킹 이하면 포함)
        /// </summary>
        public List<TopRankerInfo> GetTopRankPitchersOfTeam(int tID, int limitRanking = 1)
        {
            // Same team and rank filter as the batter version, applied to pitcher categories.
            List<TopRankerInfo> infos = new List<TopRankerInfo>();
            for (int i = 0; i < topPitchersList.Count; ++i)
            {
                var rInfos = topPitchersList[i];
                for (int j = 0; j < rInfos.rankers.Count; ++j)
                {
                    var rInfo = rInfos.rankers[j];
                    if ((rInfo.teamID == tID) && (rInfo.ranking <= limitRanking))
                        infos.Add(rInfo);
                }
            }
            return infos;
        }

        /// <summary>
        /// 해당 기록의 1위
        /// </summary>
        /// <param name="recType">기록 타입</param>
        /// <returns>해당 기록의 1위</returns>
        public TopRankerInfo GetFirstRankBatter(UnitEnum.PlayerRecord recType)
        {
            // An unknown recType logs an error, calls Debug.Break (which pauses play in the Unity
            // editor) and returns null, so callers must check for null.
            var tr = GetTopRankBatters(recType);
            if (null == tr)
            {
                UnityEngine.Debug.LogError("!!!--ERROR--!!!");
                UnityEngine.Debug.Break();
                return null;
            }
            return tr.GetFirstRanker();
        }
        public TopRankerInfo GetFirstRankPitcher(UnitEnum.PlayerRecord recType)
        {
            // Same lookup and error path for pitcher categories, with the recType included in the
            // log message.
            var tr = GetTopRankPitchers(recType);
            if (null == tr)
            {
                UnityEngine.Debug.LogErrorFormat("!!!--ERROR--!!!, {0}", recType);
                UnityEngine.Debug.Break();
                return null;
            }
            return tr.GetFirstRanker();
        }

        /// <summary>
        /// 해당 기록의 리스트의 rankerCount만큼의 데이터 획득
        /// </summary>
        /// <param name="recType">기록 타입</param>
        /// <param name="rankerCount">얻어올 카운트</param>
        /// <returns>얻어온 리스트</returns>
        public List<TopRankerInfo> GetTopRankBattersOfType(UnitEnum.PlayerRecord recType, int rankerCount)
        {
            var tr = GetTopRankBatters(recType);
            if (null == tr)
            {
                UnityEngine.Debug.LogError("!!!--ERROR--!!!");
                UnityEngine.Debug.Break();
                return null;
            }

            // A negative rankerCount makes this List constructor throw
            // ArgumentOutOfRangeException; a rankerCount of zero returns an empty list.
            List<TopRankerInfo> infos = new List<TopRankerInfo>(rankerCount);
            for (int i = 0; i < rankerCount; ++i)
            {
                var info = tr.At(i);
                // Copying stops at the first null from At, so the result holds fewer than
                // rankerCount entries once At yields null.
                if (null == info)
                    break;
                infos.Add(info);
            }
            return infos;
        }
        public List<TopRankerInfo> GetTopRankPitchersOfType(UnitEnum.PlayerRecord recType, int rankerCount)
        {
            var tr = GetTopRankPitchers(recType);
            if (null == tr)
            {
                UnityEngine.Debug.LogError("!!!--ERROR--!!!");
                UnityEngine.Debug.Break();
                return null;
            }

            // Same copy loop as the batter version, with the same limits on rankerCount.
            List<TopRankerInfo> infos = new List<TopRankerInfo>(rankerCount);
            for (int i = 0; i < rankerCount; ++i)
            {
                var info = tr.At(i);
                if (null == info)
                    break;
                infos.Add(info);
            }
            return infos;
        }
    }
    /// <summary>
    /// Fixed league layout values. In every config in this file, maxRankCount times maxRankGroup
    /// equals maxTeamCount; here that is 30 times 1.
    /// </summary>
    public class DefaultConfig : Season.IConfig
    {
        public int maxTeamCount
        {
            get { return 30; }
        }
        public int maxLeagueCount
        {
            get { return 1; }
        }
        public int maxRankCount
        {
            get { return 30; }
        }
        public int maxRankGroup
        {
            get { return 1; }
        }
        public bool isDivisionRank
        {
            get { return false; }
        }
    }
    /// <summary>
    /// 10 teams in one league, ranked as a single group of 10, with no division ranking.
    /// </summary>
    public class Config_KBO : Season.IConfig
    {
        public int maxTeamCount
        {
            get { return 10; }
        }
        public int maxLeagueCount
        {
            get { return 1; }
        }
        public int maxRankCount
        {
            get { return 10; }
        }
        public int maxRankGroup
        {
            get { return 1; }
        }
        public bool isDivisionRank
        {
            get { return false; }
        }
    }
    /// <summary>
    /// 30 teams in two leagues, ranked in 6 groups of 5, with division ranking on.
    /// </summary>
    public class Config_MLB : Season.IConfig
    {
        public int maxTeamCount
        {
            get { return 30; }
        }
        public int maxLeagueCount
        {
            get { return 2; }
        }
        public int maxRankCount
        {
            get { return 5; }
        }
        public int maxRankGroup
        {
            get { return 6; }
        }
        public bool isDivisionRank
        {
            get { return true; }
        }
    }
    /// <summary>
    /// 12 teams in two leagues, ranked in 2 groups of 6, with division ranking on.
    /// </summary>
    public class Config_NPB : Season.IConfig
    {
        public int maxTeamCount
        {
            get { return 12; }
        }
        public int maxLeagueCount
        {
            get { return 2; }
        }
        public int maxRankCount
        {
            get { return 6; }
        }
        public int maxRankGroup
        {
            get { return 2; }
        }
        public bool isDivisionRank
        {
            get { return true; }
        }
    }
    /// <summary>
    /// 8 teams in one league, in a single ranking group of 8, with no division ranking.
    /// </summary>
    public class Config_CPBL : Season.IConfig
    {
        public int maxTeamCount
        {
            get { return 8; }
        }
        public int maxLeagueCount
        {
            get { return 1; }
        }
        public int maxRankCount
        {
            get { return 8; }
        }
        public int maxRankGroup
        {
            get { return 1; }
        }
        public bool isDivisionRank
        {
            get { return false; }
        }
    }
    public class CreateInfo
    {
        public CreateInfo() 
        {
            lstCreateInfo = new Dictionary<int, CreateBaseInfo>();
            isNewSeasonOpen = false;
            btNewSeasonLevel = 0;
        }
        
        /// <summary>
        /// Keyed by CreateBaseInfo.difficult, so there is at most one entry per difficulty.
        /// </summary>
        public Dictionary<int, CreateBaseInfo> lstCreateInfo { get; private set; }
        public bool isNewSeasonOpen { get; private set; }
        public byte btNewSeasonLevel { get; private set; }

        public void Clear() 
        {
            // The dictionary is emptied in place rather than replaced, so any reference to
            // lstCreateInfo held elsewhere sees it empty.
            lstCreateInfo.Clear();
            isNewSeasonOpen = false;
            btNewSeasonLevel = 0;
        }

        public void AddCreateInfo(CreateBaseInfo info) 
        {
            // Removing before Add lets a later info with the same difficulty replace the earlier
            // one, instead of throwing as Dictionary.Add does on a duplicate key. A null info
            // throws when difficult is read.
            if (lstCreateInfo.ContainsKey(info.difficult))
                lstCreateInfo.Remove(info.difficult);
            lstCreateInfo.Add(info.difficult, info);
        }

        public void SetNewSeasonOpenState(bool isNewSeasonOpen, byte level) 
        {
            this.isNewSeasonOpen = isNewSeasonOpen;
            btNewSeasonLevel = level;
        }
    }
    /// <summary>
    /// Read-only after construction: every property has a private setter that only the constructor
    /// assigns. Note that isOpenSeason is a byte, not a bool.
    /// </summary>
    public class CreateBaseInfo
    {
        public CreateBaseInfo(byte difficult, byte isOpenSeason, int openCondition, int victoryCount)
        {
            this.difficult = difficult;
            this.isOpenSeason = isOpenSeason;
            this.openCondition = openCondition;
            this.victoryCount = victoryCount;
        }

        public byte difficult { get; private set; }
        public byte isOpenSeason { get; private set; }
        public int openCondition { get; private set; }
        public int victoryCount { get; private set; }
    }
}
