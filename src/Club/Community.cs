/*
 * Stores a club's community content: two Boards of text lines for notice and chatting, a NewsFeeds
 * list of event feeds, and one separate main feed. Lines and feeds take their registration time
 * from Utility.GetLocalTime given a seconds value. Both lists can be sorted newest first by time
 * or by descending index. Feed turns its type, value_1, value_2 and who into display text through
 * two parallel switches, GetString and GetColorString. The two switches make the same lookups but
 * use different format keys.
 */
using System;
using System.Collections.Generic;
using Manage;
using Unit;

namespace Club
{
    public class Community
    {
        public Board       notice    { get; private set; }
        public Board       chatting  { get; private set; }
        public NewsFeeds   newsfeed  { get; private set; }
        /// <summary>
        /// Set separately from the list. It starts as an empty Feed and becomes null after Clear.
        /// </summary>
        public NewsFeeds.Feed mainfeed   { get; set; }

        public Community()
        {
            notice   = new Board();
            chatting = new Board();
            newsfeed = new NewsFeeds();
            mainfeed = new NewsFeeds.Feed();
        }

        /// <summary>
        /// mainfeed is set to null rather than cleared, so it must be reassigned before use after
        /// Clear.
        /// </summary>
        public void Clear()
        {
            notice.Clear();
            chatting.Clear();
            newsfeed.Clear();
            mainfeed = null;
        }
    }

    public class Board
    {
        public class Line
        {
            /// <summary>
            /// -1 marks a line created without an index. Remove and the index sorts compare this
            /// field.
            /// </summary>
            public int      idx     = -1;
            public string   desc    = "";
            public string   writer  = "";

            public DateTime regDate = DateTime.Now;

            /// <summary>
            /// Unlike the field initializers, this constructor leaves desc and writer null, not
            /// empty strings.
            /// </summary>
            public Line()
            {
                idx     = -1;
                desc    = null;
                writer  = null;
                regDate = DateTime.Now;
            }

            public Line(string _text, string _writer)
            {
                idx     = -1;     
                desc    = _text;
                writer  = _writer;
                regDate = DateTime.Now;
            }     

            /// <summary>
            /// regDate comes from Utility.GetLocalTime with the given seconds, while the
            /// two-argument form uses the current time.
            /// </summary>
            public Line(string _text, string _writer, int _spanSec)
            {
                idx     = -1;
                desc    = _text;
                writer  = _writer;
                regDate = Utility.GetLocalTime(_spanSec);
            }

            public Line(int _no, string _text, string _writer, int _spanSec)
            {
                idx = _no;
                desc = _text;
                writer = _writer;
                regDate = Utility.GetLocalTime(_spanSec);
            }

            public   void RefreshTime()
            {
            }

            public   bool IsNow()
            {
                return false;
            }

            /// <summary>
            /// Passes only month, day, hour and minute of regDate, in that order, to
            /// Manage.Utility.GetStringFormat with a fixed key.
            /// </summary>
            public   string GetChattingDate()
            {
                return Manage.Utility.GetStringFormat(  970110
                                               , regDate.Month
                                               , regDate.Day
                                               , regDate.Hour
                                               , regDate.Minute
                                               );
            }
        }

        public List<Line>   lstDesc = new List<Line>();

        /// <summary>
        /// No bounds check: an index outside 0..Count-1 throws.
        /// </summary>
        public Line         this[int i] { get { return lstDesc[i]; } }

        public Board()
        {
        }

        public   int  Count { get { return (lstDesc == null) ? 0 : lstDesc.Count; } }
        public   bool isValid { get { return (0 < Count) ? true : false; } }

        public   void Add(Line line)
        {
            lstDesc.Add(line);
        }

        /// <summary>
        /// Removes every line whose idx equals uID, so duplicate indexes all go. Lines still at -1
        /// are removed only by Remove(-1).
        /// </summary>
        public   void Remove(int uID)
        {
            if (lstDesc == null)
                return;

            lstDesc.RemoveAll(line => line.idx == uID);
        }

        public   void Clear()
        {
            lstDesc.Clear();
        }

        /// <summary>
        /// Removes the last element. An empty list throws.
        /// </summary>
        public   void RemoveLast()
        {
            if (lstDesc == null)
                return;

            lstDesc.RemoveAt(lstDesc.Count - 1);
        }

        /// <summary>
        /// Newest first via CompareByTime. List.Sort is not stable, so lines with the same regDate
        /// may swap.
        /// </summary>
        public   void SortByTime()
        {
            lstDesc.Sort(CompareByTime);
        }

        /// <summary>
        /// Highest idx first. Example: idx 3, 1, 2 sorts to 3, 2, 1, while SortNotice gives 1, 2,
        /// 3.
        /// </summary>
        public   void SortByIndex()
        {
            lstDesc.Sort((lhs, rhs) =>
            {
                if (lhs.idx > rhs.idx)
                    return -1;
                if (lhs.idx < rhs.idx)
                    return 1;
                return 0;
            });
        }

        /// <summary>
        /// Returns -1 when left is later, which puts later lines first.
        /// </summary>
        private  int CompareByTime(Line left, Line right)
        {
            if (left.regDate > right.regDate)
                return -1;
            if (left.regDate < right.regDate)
                return 1;
            return 0;
        }

        /// <summary>
        /// Ascending idx, the reverse of SortByIndex.
        /// </summary>
        public   void SortNotice()
        {
            lstDesc.Sort(CompareByNoticeNO);
        }

        private  int CompareByNoticeNO(Line left, Line right)
        {
            if (left.idx < right.idx)
                return -1;
            if (left.idx > right.idx)
                return 1;
            return 0;

        }
    }

    public class NewsFeeds
    {
        /// <summary>
        /// GetString and GetColorString switch on these values. A new type needs a case in both, or
        /// both return string.Empty for it.
        /// </summary>
        public enum FeedType : int
        {
            ClubLevelUp,        // 클럽 레벨 업
            BuffGet,            // 클럽 버프 획득 (폐지)
            BuffChange,         // 클럽 버프 교체
            Donate,             // 클럽 기부함
            Member,             // 클럽 멤버 관리 1: 가입, 2: 탈퇴 3: 추방
            Mission,            // 클럽 미션
            Attendance,         // 클럽 출석 체크
            PlayerEnchant,      // 선수 강화
            PlayerGet,          // 선수 획득
            NewNotice,          // 새로운 공지사항 등록
            MemberLevel,        // 클럽 멤버 승급
            Max
        }

        public class Feed
        {
            public int              idx         = 0;
            public FeedType         feedType    = FeedType.Max;
            public string           who         = string.Empty;
            /// <summary>
            /// Their meaning depends on feedType. The switches below use value_1 as a table key, a
            /// number to format or a member action code, and value_2 as an amount or a
            /// ClubMemberLevel.
            /// </summary>
            public int              value_1     = 0;
            public int              value_2     = 0;
            public DateTime         regDate     = DateTime.Now;

            private UIColor         boldColor   = new UIColor(32, 38, 64);
            private UIColor         normalColor = new UIColor(130, 135, 153);

            /// <summary>
            /// feedType starts at Max, so an unfilled Feed renders as string.Empty in both text
            /// methods.
            /// </summary>
            public Feed()
            {
                idx         = 0;
                feedType    = FeedType.Max;
                who         = string.Empty;
                value_1     = 0;
                value_2     = 0;
                regDate     = DateTime.Now;
            }


            /// <summary>
            /// regDate is derived from Utility.GetLocalTime with _spanSec, as in Board.Line.
            /// </summary>
            public Feed(int idx, FeedType _type, string _who, int _val1, int _val2, int _spanSec)
            {
                this.idx        = idx;
                feedType        = _type;
                who             = _who;
                value_1         = _val1;
                value_2         = _val2;
                regDate         = Utility.GetLocalTime(_spanSec);
            }

            /// <summary>
            /// Zero-pads each part to two digits. Example: month 3, day 5, hour 9 and minute 7 give
            /// "[03/05 09:07]".
            /// </summary>
            public string   GetDateString()
            {
                return string.Format("[{0:d2}/{1:d2} {2:d2}:{3:d2}]"
                            , regDate.Month
                            , regDate.Day
                            , regDate.Hour
                            , regDate.Minute);
            }

            /// <summary>
            /// Returns null for BuffGet, Mission, PlayerEnchant and PlayerGet, for unknown member
            /// codes and for failed Attendance lookups. Max or any value outside the switch gets
            /// string.Empty, so callers must handle both results.
            /// </summary>
            public string   GetString()
            {
                switch (feedType)
                {
                    case FeedType.ClubLevelUp:
                        {
                            return Manage.Utility.GetStringFormat(971011, value_1);
                        }
                    case FeedType.BuffGet:
                        {
                            return null;
                        }
                    case FeedType.BuffChange:
                        {
                            // cbName stays null when the buff row or its item is missing, and the
                            // text is still formatted with it.
                            string    cbName = null;

                            ClubBuffData data = ClubBuffTBL.GetData(value_1);
                            if (data != null)
                            {
                                ItemTBLData item = ItemTBL.GetData(data.itemUID);
                                if (item != null)
                                    cbName = item.GetItemName();
                            }

                            return Manage.Utility.GetStringFormat(971013, cbName);
                        }
                    case FeedType.Donate:
                        {
                            System.Text.StringBuilder sb = new System.Text.StringBuilder();
                            // Each part is added only when its value is positive, with ", "
                            // between them when both are. Example: value_1 250000 and value_2 3
                            // give divMoney 25 with the 900083 text, then a comma, the 900084 text
                            // and the formatted 3. Integer division makes 259999 give 25 too.
                            if (0 < value_1)
                            {
                                int    divMoney = value_1 / 10000;
                                sb.Append(Manage.Utility.GetStringFormat(970220, divMoney.ToString()))
                                       .Append(" ").Append(Manage.Utility.GetString(900083));

                                if (0 < value_2)
                                    sb.Append(", ");
                            }

                            if (0 < value_2)
                            {
                                sb.Append(Manage.Utility.GetString(900084))
                                       .Append(" ");

                                sb.Append(Manage.Utility.GetStringFormat(970221, value_2));
                            }

                            return Manage.Utility.GetStringFormat(971014, who, sb.ToString());
                        }
                    case FeedType.Member:
                        {
                            // Codes 0 and 1 share one message, and any code outside 0 to 3 returns
                            // null.
                            switch (value_1)
                            {
                                case 0: case 1:
                                    {
                                        return Manage.Utility.GetStringFormat(971015, who);
                                    }
                                case 2:
                                    {
                                        return Manage.Utility.GetStringFormat(971024, who);
                                    }
                                case 3:
                                    {
                                        return Manage.Utility.GetStringFormat(971025, who);
                                    }
                            }
                            return null;
                        }

                    case FeedType.Mission:
                        {
                            return null;
                        }
                    case FeedType.Attendance:
                        {
                            // value_1 is both the gift lookup key and the first format argument. A
                            // missing gift row or reward item returns null.
                            ClubAddDailyGiftData data = ClubAddDailyGiftTBL.GetGiftData(value_1);
                            if (data == null)
                                return null;

                            // data.rewardItem is the item key, and data.rewardItemCount becomes
                            // the third format argument.
                            ItemTBLData item = ItemTBL.GetData(data.rewardItem);
                            if (item == null)
                                return null;

                            return Manage.Utility.GetStringFormat(971017, value_1, item.GetItemName(), data.rewardItemCount);
                        }
                    case FeedType.PlayerEnchant:
                        {
                            return null;
                        }
                    case FeedType.PlayerGet:
                        {
                            return null;
                        }

                    case FeedType.NewNotice:
                        {
                            return Manage.Utility.GetString(971020);
                        }

                    case FeedType.MemberLevel:
                        {
                            // value_2 is cast to ClubMemberLevel before Utility.GetAuthName, and
                            // who is the first argument.
                            return Manage.Utility.GetStringFormat(971026, who, Utility.GetAuthName((ClubMemberLevel)value_2));
                        }
                }
                return string.Empty;
            }

            /// <summary>
            /// Mirrors GetString case for case, including the null and string.Empty results, but
            /// with its own format keys. Keep the two switches in step when adding or changing a
            /// case.
            /// </summary>
            public string GetColorString()
            {
                switch (feedType)
                {
                    case FeedType.ClubLevelUp:
                        {
                            return  Manage.Utility.GetStringFormat(971001, value_1);
                        }
                    case FeedType.BuffGet:
                        {
                            return null;
                        }
                    case FeedType.BuffChange:
                        {
                            string    cbName = null;
                             
                            ClubBuffData data = ClubBuffTBL.GetData(value_1);
                            if (data != null)
                            {
                                ItemTBLData item = ItemTBL.GetData(data.itemUID);
                                if (item != null)
                                    cbName = item.GetItemName();
                            }

                            // Same null-name behaviour as in GetString.
                            return Manage.Utility.GetStringFormat(971002, cbName);
                        }
                    case FeedType.Donate:
                        {
                            System.Text.StringBuilder sb = new System.Text.StringBuilder();
                            if (0 < value_1)
                            {
                                // Same money arithmetic as GetString: value_1 / 10000 with
                                // truncation.
                                int    divMoney = value_1 / 10000;
                                sb.Append(Manage.Utility.GetStringFormat(970220, divMoney.ToString()))
                                       .Append(" ").Append(Manage.Utility.GetString(900083));

                                if (0 < value_2)
                                    sb.Append(", ");
                            }

                            if (0 < value_2)
                            {
                                sb.Append(Manage.Utility.GetString(900084))
                                       .Append(" ");

                                sb.Append(Manage.Utility.GetStringFormat(970221, value_2));
                            }

                            return Manage.Utility.GetStringFormat(971003, who, sb.ToString());
                        }
                    case FeedType.Member:
                        {
                            switch (value_1)
                            {
                                case 0: case 1:
                                    {
                                        return Manage.Utility.GetStringFormat(971004, who);
                                    }
                                case 2:
                                    {
                                        return Manage.Utility.GetStringFormat(971022, who);
                                    }
                                case 3:
                                    {
                                        return Manage.Utility.GetStringFormat(971023, who);
                                    }
                            }
                            return null;
                        }

                    case FeedType.Mission:
                        {
                            return null;
                        }
                    case FeedType.Attendance:
                        {
                            ClubAddDailyGiftData data = ClubAddDailyGiftTBL.GetGiftData(value_1);
                            if (data == null)
                                return null;

                            ItemTBLData item = ItemTBL.GetData(data.rewardItem);
                            if (item == null)
                                return null;

                            return Manage.Utility.GetStringFormat(971006, value_1, item.GetItemName(), data.rewardItemCount);
                        }
                    case FeedType.PlayerEnchant:
                        {
                            return null;
                        }
                    case FeedType.PlayerGet:
                        {
                            return null;
                        }

                    case FeedType.NewNotice:
                        {
                            // GetStringFormat is called here with only a key, where GetString uses
                            // GetString.
                            return Manage.Utility.GetStringFormat(971009);
                        }

                    case FeedType.MemberLevel:
                        {
                            return Manage.Utility.GetStringFormat(971027, who, Utility.GetAuthName((ClubMemberLevel)value_2));
                        }
                }
                return string.Empty;
            }
        }

        

        public    int             pageNo;
        public    List<Feed>      lstFeed = new List<Feed>();
        /// <summary>
        /// Unchecked index, as in Board.
        /// </summary>
        public    Feed            this[int i] { get { return lstFeed[i]; } }

        public    NewsFeeds()
        {
        }

        public    int   Count { get { return (lstFeed == null) ? 0 : lstFeed.Count; } }
        public    bool  isValid { get { return (0 < Count) ? true : false; } }

        public    void  Add(Feed feed)
        {
            lstFeed.Add(feed);
        }

        public    void  Clear()
        {
            lstFeed.Clear();
        }

        /// <summary>
        /// Removes cleanCount feeds from index 0 forward, so after SortByTime or SortByIndex it
        /// drops the newest or highest-index ones. A cleanCount above Count makes List.RemoveAt
        /// throw, and 0 or less removes nothing.
        /// </summary>
        public    void  Clean(int cleanCount = 1)
        {
            for (int i = 0; i < cleanCount; i++)
                lstFeed.RemoveAt(0);
        }

        public    void  SortByTime()
        {
            lstFeed.Sort(CompareByTime);
        }

        /// <summary>
        /// Highest idx first, like Board.SortByIndex.
        /// </summary>
        public    void  SortByIndex()
        {
            lstFeed.Sort((lhs, rhs) =>
            {
                if (lhs.idx > rhs.idx)
                    return -1;
                if (lhs.idx < rhs.idx)
                    return 1;
                return 0;
            });

        }

        /// <summary>
        /// Public and newest first: a later regDate returns -1.
        /// </summary>
        public    int   CompareByTime(Feed left, Feed right)
        {
            if (left.regDate > right.regDate)
                return -1;
            if (left.regDate < right.regDate)
                return 1;
            return 0;
        }
    }
}
