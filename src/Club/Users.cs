/*
 * Club members on the client and a roster that keeps a running head count for each authority
 * level. User holds one member's profile; its lastLoginTime and btFriend properties convert
 * between a timer or byte and the stored form. Users stores members in a list and updates dicCount
 * in Add, Remove, Clean and AuthLevelChange, so GetAuthLevelCount answers without scanning.
 * Sorting reorders the list in place with comparison delegates cached in static fields.
 */
namespace Club {
    using System;
    using System.Collections.Generic;
    using Manage;

    public class User
    {
        public int clubKey;
        public int userKey;
        public int divisionNo;
        public string userName;
        public byte teamNO;
        public byte nationNO;
        public ClubMemberLevel authLevel;
        /// <summary>
        /// Account (club) level experience.
        /// </summary>
        public long accExp;//계정(클럽) 레벨
        public long weekEXP;//주간 경험치
        public long prevWeekExp;

        //클럽 가입 날짜
        public DateTime joinDate = DateTime.Now;
        //서버 확인을 위해 유저 마지막 업데이트 시간을 표기
        public ExpireTimer lastExpireTime = new ExpireTimer();
        public bool isLogin;
        public int rank;//클럽 보상, 클럽원 보상 계산 타입
        /// <summary>
        /// Reads the timer's seconds, and writing starts the timer with the given value.
        /// </summary>
        public int lastLoginTime { get { return this.lastExpireTime.seconds; } set { this.lastExpireTime.Active(value); } }

        //common info
        public string introduce;
        public byte overall;
        public long donateMoney;
        public bool isFriend = false; //친구 여부
        /// <summary>
        /// Any nonzero byte sets isFriend; reading gives back 1 or 0.
        /// </summary>
        public byte btFriend { get { return (isFriend) ? (byte)1 : (byte)0; } set { isFriend = (0 < value) ? true : false; } }

        public bool IsMyInfo()
        {
            // Compares this member's club with the player's current club, so it is true for every
            // member of the player's own club.
            if (Singleton<ClubManager>.Inst.userClub != null && Singleton<ClubManager>.Inst.userClub.clubBase.clubKey == this.clubKey)
            {
                return true;
            }

            return false;
        }

        public void CopyTo(User user)
        {
            // Fills this instance from user; divisionNo, introduce and isFriend are not assigned
            // and keep their current values.
            this.clubKey = user.clubKey;
            this.userKey = user.userKey;
            this.userName = user.userName;
            this.teamNO = user.teamNO;
            this.nationNO = user.nationNO;
            this.authLevel = user.authLevel;
            this.accExp = user.accExp;
            this.weekEXP = user.weekEXP;
            this.prevWeekExp = user.prevWeekExp;
            this.joinDate = user.joinDate;
            this.isLogin = user.isLogin;
            this.rank = user.rank;
            this.lastLoginTime = user.lastLoginTime;
            this.overall = user.overall;
            this.donateMoney = user.donateMoney;
        }

        //오늘 가입했는지 여부
        public bool IsTodayJoin() {
            // Counts elapsed whole days, not calendar days: a member who joined yesterday at 22:00
            // still reads as joined today at 10:00, because only 12 hours have passed.
            return (DateTime.Now - joinDate).Days < 1;
        }
    }

    /// <summary>
    /// Roster of members; dicCount must stay in step with lstUsers, so changes should go through
    /// these methods rather than through the list.
    /// </summary>
    public class Users
    {
        private List<User> lstUsers;
        private Dictionary<ClubMemberLevel, int> dicCount;

        private int[] authLevelCount;//counting by auth level

        public Users(int capacity = 0)
        {
            this.lstUsers = new List<User>(capacity);
            this.dicCount = new Dictionary<ClubMemberLevel, int>(Singleton<ClubAuthorityTBL>.Inst.length);
        }

        public User this[int i]
        {
            // Indices at or beyond length give null instead of throwing.
            get { return (i >= this.length) ? null : this.lstUsers[i]; }
        }

        public int length
        {
            // Reports 0 after Destoy has set the list to null.
            get { return (this.lstUsers == null) ? 0 : this.lstUsers.Count; }
        }

        public void Destoy()
        {
            this.Clear();
            // After this, length reports 0 and Find returns null, while Add, Clean and Clear need
            // a list and cannot be used.
            this.lstUsers = null;
        }

        public void Add(User member)
        {
            // Duplicates are not checked, so the same member added twice is listed and counted
            // twice.
            this.lstUsers.Add(member);
            if (this.dicCount.ContainsKey(member.authLevel))
            {
                this.dicCount[member.authLevel]++;
            }
            else
            {
                this.dicCount.Add(member.authLevel, 1);
            }
        }

        public User Find(int userKey)
        {
            for (int i = 0; i < this.length; i++)
            {
                if (this.lstUsers[i].userKey == userKey)
                {
                    return this.lstUsers[i];
                }
            }

            return null;
        }
        /// <summary>
        /// Keeps only members whose keys are in lstUserKeys. Example: members 1, 2 and 3 with keys
        /// [2] leave only member 2, and the counts for the levels of 1 and 3 each drop by one.
        /// </summary>
        public void Clean(List<int> lstUserKeys)
        {
            // member list update
            for (int i = this.lstUsers.Count - 1; i >= 0; i--)
            {
                bool bFind = false;
                for (int j = 0; j < lstUserKeys.Count; j++)
                {
                    if (lstUserKeys[j] == this.lstUsers[i].userKey)
                    {
                        bFind = true;
                        break;
                    }
                }

                // remove user information of cache
                if (bFind == false)
                {
                    if (this.dicCount != null && this.dicCount.ContainsKey(this.lstUsers[i].authLevel))
                    {
                        this.dicCount[this.lstUsers[i].authLevel]--;
                    }
                    this.lstUsers.Remove(this.lstUsers[i]);
                }
            }
        }

        public void Remove(int userKey)
        {
            User user = this.Find(userKey);
            if (user != null)
            {
                this.lstUsers.Remove(user);

                // The count is decremented but the key is kept, so a level can stay in the map
                // with count 0.
                if (this.dicCount != null && this.dicCount.ContainsKey(user.authLevel))
                {
                    this.dicCount[user.authLevel]--;
                }
            }
        }

        public void Clear()
        {
            this.lstUsers.Clear();
            this.dicCount.Clear();
        }

        public string FindName(int userKey)
        {
            User user = this.Find(userKey);
            return (user == null) ? string.Empty : user.userName;
        }

        public int GetAuthLevelCount(ClubMemberLevel authLevel)
        {
            if (dicCount.ContainsKey(authLevel))
            {
                return dicCount[authLevel];
            }

            // Levels that were never added read as 0.
            return 0;
        }

        
        public bool AuthLevelChange(int userKey, ClubMemberLevel authLevel) {
            User user = this.Find(userKey);
            if (user == null)
            {
                return false;
            }
            
            // The new level is counted before the old one is decremented; for an unchanged level
            // the two steps cancel out.
            if (dicCount.ContainsKey(authLevel))
            {
                dicCount[authLevel]++;
            }
            else
            {
                dicCount.Add(authLevel, 1);
            }

            if (dicCount.ContainsKey(user.authLevel))
            {
                dicCount[user.authLevel]--;
            }
            
            // Returns false only when no member has userKey.
            user.authLevel = authLevel;
            return true;
        }
        
        public int CalcAvgOveall()
        {
            int sum = 0;
            for (int i = 0; i < this.lstUsers.Count; i++)
            {
                sum += this.lstUsers[i].overall;
            }

            // Integer division truncates: overalls 70 and 71 give 141 / 2 = 70. Needs at least one
            // member, since a count of zero makes the division throw DivideByZeroException.
            return sum / this.lstUsers.Count;
        }

        // Filter function.

        public List<User> Filter(Filtering<User> filtering)
        {
            return Manage.Utility.Filter(this.lstUsers, filtering);
        }

        // Sort function.
        public void SortByAccPointAsc()
        {
            // An empty or destroyed list is left alone; the sort reorders lstUsers itself, so the
            // indexer returns the new order afterwards.
            if (this.lstUsers == null || this.lstUsers.Count < 1)
            {
                return;
            }

            this.lstUsers.Sort(su ?? (su = Utility.CompareByAccExpAsc));
        }

        public void SortByPrevWeekPointAsc()
        {
            if (this.lstUsers == null || this.lstUsers.Count < 1)
            {
                return;
            }

            this.lstUsers.Sort(sw ?? (sw = Utility.CompareByPrevWeekExpAsc));
        }

        public void SortByRankAsc()
        {
            if (this.lstUsers == null || this.lstUsers.Count < 1)
            {
                return;
            }

            this.lstUsers.Sort(sx ?? (sx = Utility.CompareByRankAcs));
        }

        /// <summary>
        /// One cached delegate per sort order, created the first time that sort runs and shared by
        /// all instances.
        /// </summary>
        static Comparison<User> su;
        static Comparison<User> sw;
        static Comparison<User> sx;
    }

    public class AuthLevelCount
    {
        public ClubMemberLevel level;
        public int count;
    }
}
