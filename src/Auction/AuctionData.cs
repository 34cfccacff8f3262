/*
 * Holds the client-side auction data: a player's daily price history, trade and registration
 * entries, search criteria, id lists, records, reward totals, lobby counters and event-sale
 * prices. WeeklyPrice stores days as packed yyyymmdd integers. Its AddAuctionInfo admits only days
 * from six days ago onward, Sort orders them by date, and GetHighAuctionInfo picks the highest
 * price, while todayInfo is set separately through SetToday. Many classes offer Copy and Clear
 * methods that refill an existing instance field by field, so a holder can keep one object and
 * reload it. SearchInfo turns the chosen positions and teams into a PlayerSearch.Filter.
 */
#region

using System;
using System.Collections.Generic;
using UnityEngine;

#endregion

namespace Auction
{
    /// <summary>
    ///     선수의 주간 시세 정보
    /// </summary>
    public class WeeklyPriceInfo
    {
        public int playerID;
        public long nowPrice;
        public int nowDate;

        /// <summary>
        /// Presized for seven daily entries; the capacity is only an initial size and the list
        /// grows if more are added.
        /// </summary>
        public List<PriceAtDay> lstPriceInfo = new List<PriceAtDay>(7);

        /// <summary>
        /// Empties only the daily list; playerID, nowPrice and nowDate keep their values.
        /// </summary>
        public void Clear()
        {
            lstPriceInfo.Clear();
        }

        /// <summary>
        /// Appends the source's PriceAtDay objects without clearing this list first, so a caller
        /// wanting an exact copy calls Clear beforehand; the entries are the same objects as in the
        /// source, not clones.
        /// </summary>
        public void Copy(WeeklyPriceInfo info)
        {
            playerID = info.playerID;
            nowPrice = info.nowPrice;

            for (int i = 0; i < info.lstPriceInfo.Count; i++)
                lstPriceInfo.Add(info.lstPriceInfo[i]);
        }

        /// <summary>
        /// One day's price; the parameterless constructor leaves day and price at zero.
        /// </summary>
        public class PriceAtDay
        {
            public int day;
            public long price;

            public PriceAtDay()
            {
            }

            public PriceAtDay(int day, long price)
            {
                this.day = day;
                this.price = price;
            }
        }
    }

    /// <summary>
    ///     주간 시세 정보
    /// </summary>
    public class WeeklyPrice
    {
        public int playerID;
        public int enchant;
        /// <summary>
        /// Daily entries in the order AddAuctionInfo accepted them, until Sort orders them by date;
        /// AddAuctionInfo recreates the list if it was set to null.
        /// </summary>
        public List<DayInfo> lst = new List<DayInfo>();

        /// <summary>
        /// Null until the first SetToday call; todayDate, todayPrice, todayStaticCost and
        /// IsMatchingDate all read through it.
        /// </summary>
        public DayInfo todayInfo;

        /// <summary>
        ///     주간 시세 day
        /// </summary>
        public class DayInfo
        {
            public DayInfo(int date, long price = 0)
            {
                this.date = date;
                this.price = price;
            }

            /// <summary>
            /// Packed as year * 10000 + month * 100 + day, the same layout that SetToday(long) and
            /// IsMatchingDate build; year, month and day below unpack it with division and
            /// remainder.
            /// </summary>
            public int date { get; private set; }

            public int year
            {
                get { return date / 10000; }
            }

            public int month
            {
                get { return date % 10000 / 100; }
            }

            public int day
            {
                get { return date % 100; }
            }

            /// <summary>
            /// Throws ArgumentOutOfRangeException when the packed value is not a real calendar day;
            /// for example, a date of 0 gives year 0 and month 0. AddAuctionInfo goes through this
            /// property, so it throws on such entries too.
            /// </summary>
            public DateTime dateTime
            {
                get { return new DateTime(year, month, day); }
            }

            public long price { get; private set; }

            public long staticCost
            {
                get { return GetStaticCost(); }
            }

            public void SetDate(int date, long price)
            {
                this.date = date;
                this.price = price;
            }

            /// <summary>
            /// Takes floor(log10(price)), the digit count minus one, and returns ten to that power
            /// divided by a hundred, so the step sits two digits below the leading digit. Example:
            /// 56,000 gives 4 and so 100; 1,234,567 gives 6 and so 10,000. Prices under 1,000 give
            /// 2 or less and are raised to 4, so 500 also yields 100.
            /// </summary>
            private long GetStaticCost()
            {
                int len = (int) Math.Log10(price);
                if (len <= 2)
                    len = 4;
                long nCost = (long) Math.Pow(10, len - 2);
                return nCost;
            }

            /// <summary>
            /// Orders by date ascending; Sort passes it to List.Sort.
            /// </summary>
            public static int Compare(DayInfo left, DayInfo right)
            {
                if (left.date > right.date)
                    return 1;
                else if (left.date < right.date)
                    return -1;
                return 0;
            }
        }


        public int todayDate
        {
            get { return todayInfo.date; }
        }

        public long todayPrice
        {
            get { return todayInfo.price; }
        }

        public long todayStaticCost
        {
            get { return todayInfo.staticCost; }
        }

        /// <summary>
        /// Local midnight of today minus six days; this day through today forms a seven-day window,
        /// used as the lower bound by AddAuctionInfo and as the start by IsMatchingDate.
        /// </summary>
        public DateTime dtPrevDate
        {
            get
            {
                DateTime dtNow = DateTime.Now;
                DateTime dt =
                    new DateTime(dtNow.Year, DateTime.Now.Month, DateTime.Now.Day);
                return dt.AddDays(-6);
            }
        }

        public bool isMatchDate
        {
            get { return IsMatchingDate(); }
        }

        /// <summary>
        ///     7일 거래정보 중 최대 가격을 반환한다.
        /// </summary>
        public DayInfo GetHighAuctionInfo()
        {
            if (null != lst)
            {
                // Starts at 0 and replaces only on a strictly higher price, so the first of equal
                // maxima wins and entries priced 0 or less are never chosen. Example: prices 300,
                // 500, 500 pick index 1; an empty list leaves index -1 and returns null.
                long price = 0;
                int index = -1;
                for (int i = 0; i < lst.Count; i++)
                {
                    if (price < lst[i].price)
                    {
                        price = lst[i].price;
                        index = i;
                    }
                }

                if (0 <= index)
                    return lst[index];
            }

            return null;
        }

        /// <summary>
        /// Walks the seven days from dtPrevDate through today and returns true at the first entry
        /// whose date falls on one of them and differs from todayInfo.date. It reads todayInfo.date
        /// only after such a date match, so todayInfo must be set whenever lst holds an entry
        /// inside the window.
        /// </summary>
        private bool IsMatchingDate()
        {
            if (null != lst && 0 < lst.Count)
            {
                for (int i = 0; i < 7; i++)
                {
                    DateTime dt = dtPrevDate.AddDays(i);

                    int date = dt.Year * 10000 + dt.Month * 100 + dt.Day;
                    foreach (DayInfo info in lst)
                    {
                        if (info.date == date)
                        {
                            if (info.date != todayInfo.date)
                                return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        ///     정보를 저장한다.
        /// </summary>
        public void AddAuctionInfo(DayInfo info)
        {
            if (null == lst)
                lst = new List<DayInfo>();

            // DateTime.Compare gives 0 or less when dtPrevDate is on or before the entry's day, so
            // entries from six days ago onward, future days included, are kept and older ones are
            // dropped silently. Example: if today is day 10 of a month, the cutoff is day 4, so
            // day 3 is rejected and day 4 accepted. Duplicate dates are not checked.
            int number = DateTime.Compare(dtPrevDate, info.dateTime);
            if (number <= 0)
                lst.Add(info);
        }

        public void ClearList()
        {
            if (null != lst)
                lst.Clear();
        }

        /// <summary>
        /// Reuses the existing DayInfo when there is one, so anything holding todayInfo sees the
        /// new date and price.
        /// </summary>
        public void SetToday(int _todayDate, long _todayPrice)
        {
            if (null == todayInfo)
                todayInfo = new DayInfo(_todayDate, _todayPrice);
            else
                todayInfo.SetDate(_todayDate, _todayPrice);
        }

        public void SetToday(long _price)
        {
            DateTime dt = DateTime.Now;
            // Packs the local date as year * 10000 + month * 100 + day before delegating to the
            // two-argument overload.
            int date = dt.Year * 10000 + dt.Month * 100 + dt.Day;
            SetToday(date, _price);
        }

        public DayInfo GetData(int _index)
        {
            // Returns null only for an index at or past the end; a negative index reaches the List
            // indexer, which throws.
            if (null != lst && _index < lst.Count)
                return lst[_index];
            return null;
        }

        public DayInfo FindByDate(int _date)
        {
            if (null != lst)
            {
                // Linear scan that returns the first entry with exactly this packed date, or null.
                foreach (DayInfo info in lst)
                {
                    if (_date == info.date)
                        return info;
                }
            }
            return null;
        }


        public void Sort()
        {
            // List.Sort is not stable, so entries that share a date end up in no guaranteed order.
            if (null != lst && 0 < lst.Count)
                lst.Sort(DayInfo.Compare);
        }
    }

    /// <summary>
    ///     거래 기본 정보를 가진 구조.
    /// </summary>
    public class DefaultInfo
    {
        public int playerID;
        public int enchant;
        public int count;
        public long price;
        public long tradeNo;

        public void Copy(DefaultInfo info)
        {
            playerID = info.playerID;
            enchant = info.enchant;
            count = info.count;
            price = info.price;
            tradeNo = info.tradeNo;
        }

        public void Clear()
        {
            playerID = 0;
            enchant = 0;
            count = 0;
            price = 0;
            tradeNo = 0;
        }
    }

    /// <summary>
    ///     등록정보 클래스
    /// </summary>
    public class DefaultRegistInfo
    {
        /// <summary>
        /// Owned instance that Copy fills field by field, so this object's defInfo never becomes
        /// the source's object.
        /// </summary>
        public DefaultInfo defInfo = new DefaultInfo();
        public AuctionRegistState stat = AuctionRegistState.None;

        public int uID;
        public ExpireTimer expireTimer;
        public long prevPrice;
        public long minPrice;
        public long maxPrice;
        public long avgPrice;
        public long userPrice;
        public long oldTradeNo;
        /// <summary>
        /// Any nonzero value counts as an event sale for isEventSell.
        /// </summary>
        public byte btEventSell = 0;

        /// <summary>
        /// Write-only: each assignment forwards the value to expireTimer.Active, and Clear uses it
        /// with 0; remainTime reads back from the same timer.
        /// </summary>
        public int expireTime
        {
            set
            {
                expireTimer.Active(value);
            }
        }

        public TimeSpan remainTime
        {
            get
            {
                return expireTimer.remainTime;
            }
        }

        public bool isEventSell
        {
            get
            {
                return btEventSell == 0 ? false : true;
            }
        }

        public void Copy(DefaultRegistInfo info)
        {
            defInfo.Copy(info.defInfo);

            stat = info.stat;
            uID = info.uID;
            expireTimer = info.expireTimer;
            prevPrice = info.prevPrice;
            minPrice = info.minPrice;
            maxPrice = info.maxPrice;
            avgPrice = info.avgPrice;
            userPrice = info.userPrice;
            oldTradeNo = info.oldTradeNo;
            btEventSell = info.btEventSell;
        }

        public void Clear()
        {
            defInfo.Clear();

            uID = 0;
            expireTime = 0;
            prevPrice = 0;
            minPrice = 0;
            maxPrice = 0;
            avgPrice = 0;
            userPrice = 0;
            oldTradeNo = 0;
            stat = AuctionRegistState.None;
            btEventSell = 0;
        }
    }

    /// <summary>
    ///     등록 가격
    /// </summary>
    public class RegistPriceInfo
    {
        public long minPrice;
        public long maxPrice;
        public long avgPrice;
        public long userPrice;

        public void Clear()
        {
            minPrice = 0;
            maxPrice = 0;
            avgPrice = 0;
            userPrice = 0;
        }

        public void Copy(RegistPriceInfo info)
        {
            minPrice = info.minPrice;
            maxPrice = info.maxPrice;
            avgPrice = info.avgPrice;
            userPrice = info.userPrice;
        }
    }

    public class SearchInfo
    {
        public string name = string.Empty;
        public int team;
        public int year;
        public int kind;
        public int league;
        /// <summary>
        /// Selected position and team ids; GetFilter passes these same list objects to the
        /// PlayerSearch.Filter constructor.
        /// </summary>
        public List<int> lstPosition = new List<int>();
        public List<int> lstTeam = new List<int>();

        public void Clear()
        {
            name = string.Empty;
            team = 0;
            year = 0;
            kind = 0;
            lstPosition.Clear();
            lstTeam.Clear();
        }

        /// <summary>
        /// Copies name, team, year and kind, and refills this instance's own position list element
        /// by element, so later edits to the source list do not show here.
        /// </summary>
        public void Copy(SearchInfo data)
        {
            name = data.name;
            team = data.team;
            year = data.year;
            kind = data.kind;
            if (null == data.lstPosition)
                lstPosition = new List<int>();
            lstPosition.Clear();
            for (int i = 0; i < data.lstPosition.Count; i++)
                lstPosition.Add(data.lstPosition[i]);
        }

        public void AllPositionSelect()
        {
            ClearPosition();

            // Adds ids 0 through 12 except 1, twelve ids in all, after clearing any previous
            // selection.
            for (int i = 0; i < 13; i++)
            {
                if (i == 1)
                    continue;

                lstPosition.Add(i);
            }
        }

        public void AllTeamSelectByLeague(int league)
        {
            // League 0 selects every team in TeamGroupTBL, and any other value selects only that
            // league's teams. In both cases lstTeam is replaced, not appended to, and the league
            // field itself is left unchanged.
            if( league == 0 )
            {
                AllTeamSelect();
                return;
            }
            
            lstTeam.Clear();
            List<TeamGroupData> lstGroup = TeamGroupTBL.GetTeamListByLeague( league );
            for( int i = 0; i < lstGroup.Count; i++ )
                lstTeam.Add( lstGroup[i].teamGroupNo );
        }
        
        public void AllTeamSelect()
        {
            lstTeam.Clear();
            List<TeamGroupData> lstGroup = TeamGroupTBL.GetListData();
            for (int i = 0; i < lstGroup.Count; i++)
                lstTeam.Add(lstGroup[i].teamGroupNo);
        }

        public void ClearPosition()
        {
            if (null != lstPosition)
                lstPosition.Clear();
        }

        /// <summary>
        /// Only name, kind, year and the two lists reach the filter; the single team field and the
        /// league field are not passed.
        /// </summary>
        public PlayerSearch.Filter GetFilter()
        {
            return new PlayerSearch.Filter(name, kind, year, lstTeam, lstPosition);
        }
    }

    /// <summary>
    ///     모집 정보
    /// </summary>
    public class RecruitInfo
    {
        /// <summary>
        /// capacity only presizes lstPlayerID and lstSortByPrice, while lstDefInfo always starts
        /// with room for 30. AuctionManager uses 255 for recruitInfo and 50 for favoriteInfo.
        /// </summary>
        public RecruitInfo(int capacity)
        {
            selectInfo = new DefaultInfo();
            lstPlayerID = new List<int>(capacity);
            lstSortByPrice = new List<DefaultInfo>(capacity);
            lstDefInfo = new List<DefaultInfo>(30);
        }

        public DefaultInfo selectInfo;
        public List<int> lstPlayerID;
        public List<DefaultInfo> lstSortByPrice;
        public List<DefaultInfo> lstDefInfo;

        public bool isSearchPlayerID
        {
            get
            {
                return 0 < lstPlayerID.Count ? true : false;
            }
        }

        public bool AddListPlayerID(int playerID)
        {
            // Rejects zero and negative ids and returns false; it checks neither duplicates nor
            // any maximum, so the same id can be added twice.
            if (0 >= playerID)
                return false;

            lstPlayerID.Add(playerID);
            return true;
        }

        public void RemovePlayerID(int playerID)
        {
            if (0 > lstPlayerID.Count)
                return;

            // Removes only the first matching id; a duplicate added earlier stays in the list.
            for (int i = 0; i < lstPlayerID.Count; i++)
            {
                if (playerID == lstPlayerID[i])
                {
                    lstPlayerID.RemoveAt(i);
                    break;
                }
            }
        }

        public void ClearListPlayerID()
        {
            lstPlayerID.Clear();
        }

        public bool IsPlayerID(int plyaerID)
        {
            if (null != lstPlayerID && 0 < lstPlayerID.Count)
            {
                if (lstPlayerID.Contains(plyaerID))
                    return true;
            }
            return false;
        }

        public void ClearSelectInfo()
        {
            selectInfo.Clear();
        }

        public void ClearListDefInfo()
        {
            lstDefInfo.Clear();
        }
    }

    public class RegistInfo
    {
        public RegistInfo()
        {
            selectInfo = new DefaultRegistInfo();
        }

        public DefaultRegistInfo selectInfo;
        /// <summary>
        /// Separate from selectInfo.btEventSell: CopyRegistInfo and ClearRegistInfo touch only
        /// selectInfo, so this flag keeps its value through both.
        /// </summary>
        public byte btEventSell;

        public bool isEventSell
        {
            get
            {
                return btEventSell == 0 ? false : true;
            }
        }

        public void CopyRegistInfo(DefaultRegistInfo info)
        {
            selectInfo.Copy(info);
        }

        public void ClearRegistInfo()
        {
            selectInfo.Clear();
        }
    }

    public class RecruitRecord
    {
        public List<DefaultInfo> lstRecordInfo = new List<DefaultInfo>();

        public void Clear()
        {
            lstRecordInfo.Clear();
        }
    }

    public class RegistRecord
    {
        public List<DefaultRegistInfo> lstRecordInfo = new List<DefaultRegistInfo>();

        public void Clear()
        {
            lstRecordInfo.Clear();
        }

        /// <summary>
        ///     거래기록 갱신
        /// </summary>
        /// <param name="oldTradeNo"> 검색할 거래기록 </param>
        /// <param name="inData"> 입력할 거래기록 </param>
        public void Refresh(long oldTradeNo, DefaultRegistInfo inData)
        {
            // Does nothing when the list is empty or inData is null, so Refresh only replaces
            // records and never inserts the first one.
            if (null == lstRecordInfo || 1 > lstRecordInfo.Count || null == inData)
                return;

            for (int count = 0; count < lstRecordInfo.Count; count++)
            {
                DefaultRegistInfo info = lstRecordInfo[count];

                //기존에 기록된 정보가 없다면 리턴
                if (null == info)
                    return;

                if (info.defInfo.tradeNo == oldTradeNo)
                    lstRecordInfo.Remove(info);
            }

            // The new record goes to the end of the list, not to the removed record's position.
            lstRecordInfo.Add(inData);
        }

        public DefaultRegistInfo GetInfoByTradeNo(long tradeNo)
        {
            if (null == lstRecordInfo || 1 > lstRecordInfo.Count)
                return null;

            foreach (DefaultRegistInfo info in lstRecordInfo)
            {
                if (info.defInfo.tradeNo == tradeNo)
                    return info;
            }

            return null;
        }
    }

    public class RegistReward
    {
        public long totalGold;
        public long commissionGold;
        public byte commissionPercent;
        public int discountPercent;
        public long discountGold;
        public long rewardGold;
        public List<long> lstRewardTradeNo = new List<long>();

        public void Copy(RegistReward reward)
        {
            totalGold = reward.totalGold;
            commissionGold = reward.commissionGold;
            discountGold = reward.discountGold;
            discountPercent = reward.discountPercent;
            rewardGold = reward.rewardGold;
            lstRewardTradeNo = reward.lstRewardTradeNo;
        }

        public void Clear()
        {
            totalGold = 0;
            commissionGold = 0;
            discountPercent = 0;
            discountGold = 0;
            rewardGold = 0;
            lstRewardTradeNo.Clear();
        }
    }

    public class LobbyInfo
    {
        public byte btSell;
        public byte btSellMax;
        public ushort usSold;
        public ushort usSoldFail;
        public byte btEventPer;
        public byte btEventSell;

        public void SetData(LobbyInfo info)
        {
            btSell = info.btSell;
            btSellMax = info.btSellMax;
            usSold = info.usSold;
            usSoldFail = info.usSoldFail;
            btEventPer = info.btEventPer;
            btEventSell = info.btEventSell;
        }

        public void Clear()
        {
            btSell = 0;
            btSellMax = 0;
            usSold = 0;
            usSoldFail = 0;
            btEventPer = 0;
            btEventSell = 0;
        }

        public bool IsActiveConcessionEvent()
        {
            // Any nonzero btEventPer marks the event as active; GetConcessionEventPer returns the
            // stored percentage in that case and 0 otherwise.
            if (0 < btEventPer)
                return true;

            return false;
        }

        public byte GetConcessionEventPer()
        {
            if (IsActiveConcessionEvent())
                return btEventPer;

            return 0;
        }

        public bool IsActiveSellEvent()
        {
            if (0 < btEventSell)
                return true;

            return false;
        }
    }

    public class SellPlayerInfo
    {
        public long tradeNo;
        public int playerID;
        public byte enchant;
    }

    public class EventSellInfo
    {
        public long priceScout;
        public long priceSell;
        public long priceMax;
        public long priceMin = 1000;
        public byte commisionBase;
        public byte commisiionPer;

        public SellPlayerInfo playerInfo = new SellPlayerInfo();

        public long priceCommission
        {
            // The difference between the scout and sell prices, for example 10,000 - 9,000 =
            // 1,000; it is negative if priceSell exceeds priceScout.
            get { return priceScout - priceSell; }
        }

        public bool isCommisionEvent
        {
            // True only when commisiionPer is strictly below commisionBase: a base of 10 with 5
            // gives true, and equal values give false.
            get { return commisiionPer < commisionBase ? true : false; }
        }
    }

    public class EventSellResult
    {
        public long rewardGold;
        public SellPlayerInfo playerInfo = new SellPlayerInfo();
    }
}
