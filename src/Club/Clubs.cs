/*
 * Keeps client-side club collections: Clubs over ClubBase and ClubRanking over ClubRank, each with
 * key lookup, removal, sorting and filtering. SearchInfo holds the search parameters, sends them
 * through Net.GProtocol and moves through result pages. MainInfo tracks current and previous
 * occupation state with start and end timers, and turns isPlaying on once the start timer runs
 * out. Timer wraps an ExpireTimer that has to be assigned before use.
 */
using System.Collections.Generic;
using Manage;

namespace Club
{
    public class Clubs
    {
        private List<ClubBase> lstClubs;

        public Clubs(int capacity = 0) { lstClubs = new List<ClubBase>(capacity); }
        /// <summary>
        /// Returns null for any index at or past length. A negative index still reaches the list
        /// and throws.
        /// </summary>
        public ClubBase         this[int i] { get { return (i < length) ? lstClubs[i] : null; } }

        /// <summary>
        /// After Destroy the list is null, so length reads 0.
        /// </summary>
        public int  length { get { return (lstClubs == null) ? 0 : lstClubs.Count; } }
        public bool isValid { get { return (0 < length) ? true : false; } }

        public void Destroy()
        {
            Clear();
            lstClubs = null;
        }

        public void Add(ClubBase user)
        {
            lstClubs.Add(user);
        }

        /// <summary>
        /// Linear scan that returns the first club with the key, or null.
        /// </summary>
        public ClubBase Find(int clubKey)
        {
            for (var i = 0; i < length; i++)
            {
                if (lstClubs[i].clubKey == clubKey)
                    return lstClubs[i];
            }
            return null;
        }

        /// <summary>
        /// Removes only the first club with that key. List.Remove matches the exact object Find
        /// returned.
        /// </summary>
        public void Remove(int clubKey)
        {
            ClubBase club = Find(clubKey);
            if (club != null)
                lstClubs.Remove(club);
        }


        public void Clear()
        {
            lstClubs.Clear();
        }

        public void Sort(System.Comparison<ClubBase> comparison)
        {
            lstClubs.Sort(comparison);
        }

        public List<ClubBase> Filter(Filtering<ClubBase> filtering)
        {
            return Manage.Utility.Filter(lstClubs, filtering);
        }
    }


    public class ClubRanking
    {
        private List<ClubRank> lstClubs;

        public ClubRanking(int capacity = 0) { lstClubs = new List<ClubRank>(capacity); }
        /// <summary>
        /// Same bounds rule as Clubs: null at or past length.
        /// </summary>
        public ClubRank         this[int i] { get { return (i < length) ? lstClubs[i] : null; } }

        public int  length  { get { return (lstClubs == null) ? 0 : lstClubs.Count; } }
        public bool isValid { get { return (0 < length) ? true : false; } }

        public void Destroy()
        {
            Clear();
            lstClubs = null;
        }

        public void Add(ClubRank user)
        {
            lstClubs.Add(user);
        }

        public ClubRank Find(int clubKey)
        {
            for (var i = 0; i < length; i++)
            {
                if (lstClubs[i].clubKey == clubKey)
                    return lstClubs[i];
            }
            return null;
        }

        public void     Remove(int clubKey)
        {
            ClubRank club = Find(clubKey);
            if (club != null)
                lstClubs.Remove(club);
        }


        public void     Clear() { lstClubs.Clear(); }
        public void     Sort(System.Comparison<ClubRank> comparison) { lstClubs.Sort(comparison); }
        public List<ClubRank> Filter(Filtering<ClubRank> filtering) { return Manage.Utility.Filter(lstClubs, filtering); }
    }


    public class SearchInfo
    {
        public enum SearchState : int
        {
            Normal,
            JoinSend,
            Invite
        }

        public List<ClubSearch>     lstResult;
        public SearchInfo.SearchState  searchState;

        // refresh data
        public string               clubName;      // 구단 이름
        public byte                 clubLevel;     // 레벨
        public FilterType           filterType;    // Filter
        public SortType             sortType;      // Sort
        public byte                 pageNO;        // Page 

        // local data
        public int                  joinSendCount;
        public int                  inviteCount;
        public bool                 isRefresh;      // 새로 갱신 여부
        public bool                 isLastPage;     // 마지막 페이지 여부

        /// <summary>
        /// Threshold for OnNextPage: a result list shorter than 10 does not request another page.
        /// </summary>
        private int                 minCount { get { return 10; } }

        public enum FilterType : int
        {
            None,
            JM_Sign,
            JM_Free,
            Max
        }

        public enum SortType : int
        {
            /// <summary>
            /// OnSearch sends the numeric value as a byte. Default and Top100 are aliases of
            /// APoint_Desc and AccAPoint_Desc, not extra values.
            /// </summary>
            APoint_Desc = 0,     // Default
            APoint_Asc,
            AccAPoint_Desc,      // Top100
            AccAPoint_Asc,
            Member_Desc,
            Member_Asc,
            Overall_Desc,
            Overall_Asc,
            Max,

            Default = APoint_Desc,
            Top100  = AccAPoint_Desc
        }

        public SearchInfo() { }

        public byte  filterNo { get { return GetFilterNO(); } }

        /// <summary>
        /// lstResult is set to null here, so OnNextPage must not run until a result list is
        /// assigned again.
        /// </summary>
        public void Initialize()
        {
            lstResult = null;
            Reset();
        }

        public void Destroy()
        {
            Initialize();
        }

        /// <summary>
        /// Restores page 0, an empty name, level 0, no filter and APoint_Desc, and clears both
        /// flags. lstResult and the counters keep their values.
        /// </summary>
        public void    Reset()
        {
            searchState = SearchState.Normal;

            clubName    = string.Empty;
            clubLevel   = 0;
            filterType  = FilterType.None;
            sortType    = SortType.APoint_Desc;
            pageNO      = 0;

            isLastPage  = false;
            isRefresh   = false;
        }


        /// <summary>
        /// Maps JM_Sign to 0 and JM_Free to 1. None and Max fall through to the starting value 100.
        /// </summary>
        private byte  GetFilterNO()
        {
            byte no = 100;
            switch (filterType)
            {
                case FilterType.JM_Sign:    no = 0;   break;
                case FilterType.JM_Free:    no = 1;   break;
            }

            return no;
        }

        /// <summary>
        /// Always sends a fresh first-page search: Reset clears the parameters, then OnSearch sends
        /// with isRefresh true.
        /// </summary>
        public void OnDefault()
        {
            Reset();
            OnSearch();
        }


        /// <summary>
        /// isRefresh is stored before sending. It is true for a new search and false when
        /// OnNextPage requests the next page.
        /// </summary>
        public void OnSearch(bool bRefresh = true)
        {
            isRefresh = bRefresh;
            Net.GProtocol.OnSend_R_CLUB_SEARCH(this.clubName,
                                                        this.clubLevel,
                                                        this.filterNo,
                                                        (byte)sortType,
                                                        this.pageNO
                                                        );
        }

        /// <summary>
        /// Example: with 10 results and isLastPage false, pageNO goes from 0 to 1 and a non-refresh
        /// search is sent; with 7 results nothing is sent. pageNO is a byte, so stepping past 255
        /// wraps to 0 in unchecked code.
        /// </summary>
        public void OnNextPage()
        {
            if (lstResult.Count < minCount)
                return;

            if (isLastPage == true)
                return;

            pageNO += 1;
            OnSearch(false);
        }
    }


    public class MainInfo
    {
        public class ClubOccupy
        {
            public ClubBase     clubBase    = new ClubBase();
            public long         point       = 0;
            public int          rank        = 0;
            public int          winFieldCount  = 0;
            public int          winStreekCount = 0;

            public ClubOccupy() { }

            /// <summary>
            /// Only drops clubBase. The point and count fields keep their values.
            /// </summary>
            public void Clear()
            {
                clubBase = null;
            }
        }

        public class Occupy
        {
            public int          weeklyIndex = 0;
            public int          stadiumID   = 0;
            public int          fieldID     = 0;
            public long         myClubPoint = 0;
            public int          myClubRank  = 0;
            public long         myFieldPoint = 0;
            public int          myFieldRank = 0;
            public ClubOccupy   ownerClub   = null;

            public Occupy() { }

            /// <summary>
            /// Both flags treat any positive id as entered and 0 as not entered.
            /// </summary>
            public bool  isEnter { get { return (0 < stadiumID) ? true : false; } }
            public bool  isFieldEnter { get { return (0 < fieldID) ? true : false; } }
            public void Destroy()
            {
                ownerClub       = null;
            }
        }

        public int          totalClubCount  = 0;
        public Occupy       currOccupy      = null;
        public Occupy       prevOccupy      = null;
        public ExpireTimer  startTimer      = new ExpireTimer();
        public ExpireTimer  endTimer        = new ExpireTimer();
        public int          regStadiumCount = 0;
        public int          regFieldCount   = 0;

        public bool         isPlaying       = false;

        public MainInfo() { }

        /// <summary>
        /// Replaces both Occupy objects with fresh ones. The timers and totalClubCount are kept.
        /// </summary>
        public void Initialize()
        {
             currOccupy = new Occupy();
             prevOccupy = new Occupy();

             isPlaying  = false;

            regStadiumCount = 0;
             regFieldCount = 0;
        }

        /// <summary>
        /// Needs Initialize to have run, because it calls Destroy on both Occupy objects before
        /// nulling them.
        /// </summary>
        public void Destroy()
        {
            currOccupy.Destroy();
            currOccupy = null;
            prevOccupy.Destroy();
            prevOccupy = null;
        }

        /// <summary>
        /// Turns isPlaying on once startTimer reaches zero or below. Update never turns it off
        /// again; only Initialize resets it.
        /// </summary>
        public void Update()
        {
            if (isPlaying == false && startTimer.totalSeconds <= 0)
                isPlaying = true;
           
        }
    }


    public class Timer
    {
        /// <summary>
        /// The constructor leaves this null, so it must be assigned before Active, Reset,
        /// expireTime or remainTime are used.
        /// </summary>
        public ExpireTimer   expireTimer;

        public Timer()
        {

        }

        public int expireTime
        {
            set { expireTimer.Active(value); }
        }
        public System.TimeSpan remainTime { get { return expireTimer.remainTime; } }

        public void Active(int second)
        {
            expireTime = second;
        }

        /// <summary>
        /// Equivalent to Active(0).
        /// </summary>
        public void Reset()
        {
            expireTime = 0;
        }
    }
}
