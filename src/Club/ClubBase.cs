/*
 * Holds a club's descriptive and numeric state in ClubBase and wraps it for three uses. ClubUnit
 * adds member lists and buffs, ClubRank adds a previous rank, and ClubSearch adds buffs and search
 * flags. Club points live in a private Point created on demand, so the clubPoint property keeps
 * working after Clear nulls it. Each wrapper builds a new ClubBase when given null and reports
 * clubKey 0 if its ClubBase is null.
 */
using System;
using static GameMoney;

namespace Club
{
    public class ClubBase
    {
        public int clubKey = 0;
        public string clubName;
        public string description;
        public JoinType joinType;
        public AccessType accessType;
        public byte level = 0;
        public int overall = 0;
        public uint curMemberCnt = 0;
        public uint maxMemberCnt = 0;


        /// <summary>
        /// Clear sets this to null, and GetClubPoint and SetClubPoint recreate it when needed.
        /// </summary>
        private Point  clubMoney = null;

        public long    actionPoint = 0;                            // APoint
        public long    clubExp = 0;                                // 구단 경험치
        public DateTime createTime = DateTime.Now;          // 구단 창설일
        public byte    nationNO = 0;                               // 구단 소속 국가
        public int     ranking = 0;                                // 종합 순위


        public Emblem  emblem = new Emblem();
        public int     emblemKey
        {
            get { return (emblem == null) ? 0 : emblem.emblemKey; }
            set { if (emblem != null) emblem.emblemKey = value; }
        }


        public int     division = 0;                               // 클럽 리그 ID

        public ClubBase() { clubMoney = new Point(); }

        /// <summary>
        /// A club counts as joined only while clubKey is positive, and Clear resets it to 0.
        /// </summary>
        public bool isJoin { get { return (0 < clubKey) ? true : false; } }
        public long clubPoint { get { return GetClubPoint(); } set { SetClubPoint(value); } }


        /// <summary>
        /// Leaves overall, clubExp, createTime, nationNO and ranking as they were. The emblem
        /// object is reset rather than replaced.
        /// </summary>
        public void Clear()
        {
            clubKey = 0;
            clubName = null;
            description = null;
            clubMoney = null;
            level = 0;

            curMemberCnt = 0;
            maxMemberCnt = 0;

            actionPoint = 0;
            division = 0;

            joinType = JoinType.Max;
            accessType = AccessType.Max;

            emblem.Reset();
        }

        /// <summary>
        /// After Destroy the emblem is null, so emblemKey reads 0 and ignores writes.
        /// </summary>
        public void Destroy()
        {
            Clear();
            emblem = null;
        }

        /// <summary>
        /// Starting values: level 1 and one member, a member cap from ClubDefineTBL's Min_Members
        /// cast to uint, and overall from the default roster lineup.
        /// </summary>
        public void SetDefault()
        {
            level = 1;
            overall = Manage.Utility.GetLineupTotalOverall(Roster.defRosterNo);
            maxMemberCnt = (uint)ClubDefineTBL.GetData(ClubDefine.Min_Members);
            curMemberCnt = 1;
            createTime = DateTime.Now;
        }

        public ClubBase Clone()
        {
            ClubBase newClubBase = new ClubBase();
            newClubBase.clubKey = clubKey;
            newClubBase.clubName = clubName;
            newClubBase.description = description;
            newClubBase.joinType = joinType;
            newClubBase.accessType = accessType;
            newClubBase.level = level;
            newClubBase.overall = overall;
            newClubBase.curMemberCnt = curMemberCnt;
            newClubBase.maxMemberCnt = maxMemberCnt;
            newClubBase.actionPoint = actionPoint;
            newClubBase.clubExp = clubExp;
            newClubBase.createTime = createTime;
            newClubBase.nationNO = nationNO;
            newClubBase.ranking = ranking;
            newClubBase.division = division;
            // The clone gets its own Point through SetClubPoint, fed only with the current value.
            // The emblem contributes only its key.
            newClubBase.clubPoint = clubPoint;
            newClubBase.emblemKey = emblemKey;

            return newClubBase;
        }


        public void SetExp(long clubExp) { this.clubExp = clubExp; }
        public void SetClubPoint(long clubPoint)
        {
            if (clubMoney == null)
                clubMoney = new Point();

            clubMoney.SetPreviousValue();
            clubMoney.SetValue(clubPoint);
        }
        /// <summary>
        /// Example: with 100 points, AddClubPoint(25) calls SetClubPoint(125), which calls
        /// SetPreviousValue before SetValue(125).
        /// </summary>
        public void AddClubPoint(long clubPoint) { SetClubPoint(this.clubPoint + clubPoint); }

        public long GetClubPoint()
        {
            if (clubMoney == null)
                clubMoney = new Point();

            return clubMoney.current;
        }
    }


    public class ClubUnit
    {
        public ClubBase clubBase;
        public Users members;
        public Users online;
        public Buffs buffs;

        /// <summary>
        /// A null argument gets a fresh ClubBase, so clubBase is set right after construction.
        /// </summary>
        public ClubUnit(ClubBase clubBase = null)
        {
            this.clubBase = (clubBase != null) ? clubBase : new ClubBase();
            members = new Users(100);
            online = new Users(100);
            buffs = new Buffs();
        }
        public int  clubKey { get { return (clubBase == null) ? 0 : clubBase.clubKey; } }

        /// <summary>
        /// Releases clubBase and members only. online and buffs keep their objects.
        /// </summary>
        public void Destroy()
        {
            if (clubBase != null)
            {
                clubBase.Destroy();
                clubBase = null;
            }

            if (members != null)
            {
                members.Clear();
                members = null;
            }
        }

        /// <summary>
        /// Needs clubBase and members, which Destroy sets to null. online is left untouched.
        /// </summary>
        public void Clear()
        {
            members.Clear();
            clubBase.Clear();
            buffs.Clear();
        }
    }


    public class ClubRank
    {
        public ClubBase clubBase;
        public int      prevRank;

        public ClubRank(ClubBase clubBase = null)
        {
            this.clubBase = (clubBase != null) ? clubBase : new ClubBase();
            prevRank      = 0;
        }
        public int  rank    { get { return (clubBase == null) ? 0 : clubBase.ranking; } }
        public int  clubKey { get { return (clubBase == null) ? 0 : clubBase.clubKey; } }
    }


    public class ClubSearch
    {
        public ClubBase clubBase    = null;
        public Buffs    buffs       = null;
        public bool     isWait      = false;
        public bool     isDetail    = false;

        public ClubSearch(ClubBase clubBase = null)
        {
            this.clubBase   = (clubBase != null) ? clubBase : new ClubBase();
            this.buffs      = new Buffs();
            this.isWait     = false;
            this.isDetail   = false;
        }
        public int  clubKey { get { return (clubBase == null) ? 0 : clubBase.clubKey; } }
    }
}
