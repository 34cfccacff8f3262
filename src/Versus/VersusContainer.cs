/*
 * Plain data types for versus matches and rankings. MatchInfo holds the two teams of a match and
 * finds one by team ID. UserRankList and RankerListInfo gather UserRankInfo entries.
 * RankerListInfo skips users already present by userIndex and can sort by ascending ranking.
 * TeamRankInfo supplies a comparison that orders teams by win rate and then win count, both
 * descending.
 */
namespace Versus
{
    #region  Player info

    public class MatchTeam
    {
        public int userKey;
        public int userDevision;
        public int teamID;
        public string teamName;
        public int vsRanking;
        public int roster;
        public TeamDeck.IDs teamDeckIDs;
        public int teamUniformID;
        public int starter;
        public PlayerBase pitcher;
        public bool isPlayTeam; // default : false
        public int nation;

        /// <summary>
        /// Write-only setter that widens a byte roster value into the int field.
        /// </summary>
        public byte btRoster { set { roster = value; } }
    }

    public class MatchInfo
    {
        public MatchTeam awayTeam = new MatchTeam();
        public MatchTeam homeTeam = new MatchTeam();

        /// <summary>
        /// The away team is checked first, so if both teams share the same teamID, the away team is
        /// returned. Null is returned when neither matches or when either team is missing.
        /// </summary>
        public MatchTeam GetMatchTeam(int teamID)
        {
            if (awayTeam == null || homeTeam == null) return null;
            if (teamID == awayTeam.teamID) return awayTeam; 
            if (teamID == homeTeam.teamID) return homeTeam; 
            return null;
        }
    }

    #endregion //!Player Info
}

namespace Versus
{
    public class UserRankInfo
    {
        public int userIndex;
        public int userDevision;
        public int userTeamNo;
        public int userNational;
        public int ranking;
        public int rankPoint;
        public int prevRanking;
        public string userTeamName;



        /// <summary>
        /// Sorts in ascending order of ranking, so rank 1 comes first. Equal rankings compare as 0,
        /// and List.Sort does not keep their original order.
        /// </summary>
        public static int CompareByRanking(UserRankInfo left, UserRankInfo right)
        {
            if(left.ranking < right.ranking)
            {
                return -1;
            }
            else if(left.ranking > right.ranking)
            {
                return  1;
            }

            return 0;
        }
    }

    public class UserRankList
    {
        /// <summary>
        /// Defaults to Action mode, rank-point ranking and page 0.
        /// </summary>
        public UserRankList()
        {
            modeType = eModeType.Action;
            rankType = eRankType.RankPoint;
            pageNumber = 0;
            userRankList = new System.Collections.Generic.List<Versus.UserRankInfo>();
        }
        /// <summary>
        /// The capacity only pre-sizes the list. More entries than that can still be added.
        /// </summary>
        public UserRankList(eModeType mType, eRankType rType, int pageNo, int capacity = 20)
        {
            modeType = mType;
            rankType = rType;
            pageNumber = pageNo;
            userRankList = new System.Collections.Generic.List<Versus.UserRankInfo>(capacity);
        }


        public eModeType modeType { get; private set; }
        public eRankType rankType { get; private set; }
        public int pageNumber { get; private set; }
        public System.Collections.Generic.List<UserRankInfo> userRankList { get; private set; }



        public void AddUserRankInfo(UserRankInfo rankInfo)
        {
            userRankList.Add(rankInfo);
        }
    }

    public class RankerListInfo
    {
        public RankerListInfo()
        {
            userRankList = new System.Collections.Generic.List<Versus.UserRankInfo>();
        }



        public System.Collections.Generic.List<UserRankInfo> userRankList { get; private set; }

        /// <summary>
        /// Adds a ranker unless one with the same userIndex is already listed. The list is
        /// recreated if it is null.
        /// </summary>
        public void Add(UserRankInfo rankerInfo)
        {
            if (userRankList == null)
            {
                userRankList = new System.Collections.Generic.List<UserRankInfo>();
            }

            // The duplicate check is a linear scan, so building a list of n rankers costs O(n²)
            // comparisons.
            if (!IsEquals(rankerInfo))
            {
                userRankList.Add(rankerInfo);
            }
        }

        public bool IsEquals(UserRankInfo rankerInfo)
        {
            return IsEquals(rankerInfo.userIndex);
        }

        /// <summary>
        /// The key is compared against userIndex.
        /// </summary>
        public bool IsEquals(int userKey)
        {
            if(userRankList != null && 0 < userRankList.Count)
            {
                foreach (var info in userRankList)
                {
                    if (info.userIndex == userKey)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Leaves a non-null, empty list even if the list was null.
        /// </summary>
        public void Clear()
        {
            if (userRankList == null)
            {
                userRankList = new System.Collections.Generic.List<UserRankInfo>();
            }

            userRankList.Clear();
        }

        public void Sort()
        {
            if (userRankList != null && 0 < userRankList.Count)
            {
                userRankList.Sort(UserRankInfo.CompareByRanking);
            }
        }
    }

    public class TeamRankInfo
    {
        public int teamNo;
        public int winCount;
        public float winRate;
        public int ranking;



        /// <summary>
        /// Higher winRate sorts first, with ties broken by higher winCount. For example, 0.6 vs 0.5
        /// returns -1, so the 0.6 team comes first. The ranking field plays no part in the
        /// comparison.
        /// </summary>
        public static int Compare(TeamRankInfo left, TeamRankInfo right)
        {
            if (left.winRate < right.winRate)
            {
                return 1;
            }
            else if (left.winRate > right.winRate)
            {
                return -1;
            }

            if (left.winCount < right.winCount)
            {
                return 1;
            }
            else if (left.winCount > right.winCount)
            {
                return -1;
            }

            return 0;
        }
    }
}
