using System;
using System.Collections.Generic;

namespace Season
{
    /// <summary>
    /// A player's place in one record ranking.
    /// </summary>
    public class TopRankerInfo
    {
        public IRecord record { get; private set; }
        public UnitEnum.PlayerRecord recType { get; private set; }
        public int ranking { get; private set; }
        public bool isUserTeam { get; private set; }

        public int uniqueID { get { return record.uID; } }
        public int teamID { get { return record.teamID; } }

        public TopRankerInfo(IRecord record, UnitEnum.PlayerRecord recType, int ranking, bool isUserTeam)
        {
            this.record = record;
            this.recType = recType;
            this.ranking = ranking;
            this.isUserTeam = isUserTeam;
        }
    }

    /// <summary>
    /// The top of one record ranking: recType's leaders in rank order. comparison is the record's
    /// ranking order; isRequire says the ranking counts only qualified players (rates).
    /// </summary>
    public class TopRankers<T> where T : IRecord
    {
        public UnitEnum.PlayerRecord recType { get; private set; }
        public bool isRequire { get; private set; }
        public Comparison<T> comparison { get; private set; }
        public List<TopRankerInfo> rankers { get; private set; }

        public TopRankers(UnitEnum.PlayerRecord recType, bool isRequire, Comparison<T> comparison)
        {
            this.recType = recType;
            this.isRequire = isRequire;
            this.comparison = comparison;
            this.rankers = new List<TopRankerInfo>();
        }

        public void Clear()
        {
            rankers.Clear();
        }

        public void Add(T record, int ranking, int userTeamID)
        {
            rankers.Add(new TopRankerInfo(record, recType, ranking, 0 < userTeamID && record.teamID == userTeamID));
        }

        /// <summary>
        /// Null past the end.
        /// </summary>
        public TopRankerInfo At(int index)
        {
            return (0 <= index && index < rankers.Count) ? rankers[index] : null;
        }

        public TopRankerInfo GetFirstRanker()
        {
            return At(0);
        }

        /// <summary>
        /// Rank order, and among players of the same rank the user team's first.
        /// </summary>
        public void Sort()
        {
            List<TopRankerInfo> sorted = new List<TopRankerInfo>(rankers);
            sorted.Sort((l, r) =>
            {
                int c = l.ranking.CompareTo(r.ranking);
                if (c == 0)
                    c = r.isUserTeam.CompareTo(l.isUserTeam);
                return c != 0 ? c : rankers.IndexOf(l).CompareTo(rankers.IndexOf(r));
            });
            rankers = sorted;
        }
    }
}
