/*
 * Data holders in the Homerun namespace: weekly index and ticket count, rank records and rank
 * lists, the setup chosen before a game (batter, pitcher side, roster and buff toggles), a game
 * result and a reward list. Most types expose read-only properties that change through Set, Add or
 * Refresh methods. Their Clear methods put the values back to their starting state so an instance
 * can be reused. RankListInfo collects UserRankInfo entries next to the player's own
 * RankRecordInfo. GameSetInfo owns a BuffItemInfo and passes buff toggles on to it.
 */
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;

using Random = UnityEngine.Random;

namespace Homerun
{
    public class BaseInfo
    {
        public int weeklyIndex;
        public int freeTicketCount;

        /// <summary>
        /// Not assigned by the constructor; Clear calls Active(0) on it.
        /// </summary>
        public ExpireTimer rankRemainTime;

        public BaseInfo() { }

        public void Clear()
        {
            weeklyIndex = 0;
            freeTicketCount = 0;
            rankRemainTime.Active(0);
        }
    }

    /// <summary>
    /// A rank and a score value, set at construction and only changed afterwards by Clear, which
    /// resets both to zero.
    /// </summary>
    public class RankRecordInfo
    {
        public RankRecordInfo(int _rank, int _value)
        {
            rank = _rank;
            value = _value;
        }

        public int rank { get; private set; }
        public int value { get; private set; }

        public void Clear()
        {
            rank = 0;
            value = 0;
        }
    }
    public class UserRankInfo
    {
        public int userKey { get; private set; }
        public byte teamUID { get; private set; }
        public byte userDivision { get; private set; }
        public string teamName { get; private set; }
        public int playerID { get; private set; }
        public int playerEnchant { get; private set; }

        /// <summary>
        /// Public field set apart from SetUserRankInfo; the constructor leaves it null.
        /// </summary>
        public RankRecordInfo recordInfo;

        public UserRankInfo() { }

        /// <summary>
        /// Overwrites all six identity properties at once and leaves recordInfo as it is.
        /// </summary>
        public void SetUserRankInfo(int userKey, byte teamUID, byte userDivision, string teamName, int playerID, int playerEnchant)
        {
            this.userKey = userKey;
            this.teamUID = teamUID;
            this.userDivision = userDivision;
            this.teamName = teamName;
            this.playerID = playerID;
            this.playerEnchant = playerEnchant;
        }
    }

    public class RankListInfo
    {
        public RankListInfo()
        {
            // Both members are created here, so Clear can call into them on a fresh instance.
            myRankInfo = new RankRecordInfo(0, 0);
            lstUserRank = new List<UserRankInfo>();
        }
        
        public RankRecordInfo myRankInfo { get; private set; }
        public List<UserRankInfo> lstUserRank { get; private set; }

        public void Clear()
        {
            myRankInfo.Clear();
            lstUserRank.Clear();
        }

        public void AddUserRankInfo(UserRankInfo info)
        {
            if (lstUserRank != null)
                lstUserRank.Add(info);
        }

        /// <summary>
        /// Stores the given reference rather than copying its values, so a later Clear resets the
        /// caller's RankRecordInfo object.
        /// </summary>
        public void SetMyRankInfo(RankRecordInfo myInfo)
        {
            if (myRankInfo != null)
                myRankInfo = myInfo;
        }
    }


    /// <summary>
    /// Selections made before a game. The defaults are batter 0, a left-hand pitcher,
    /// Roster.defRosterNo and all buffs off, and Clear restores the same values.
    /// </summary>
    public class GameSetInfo
    {
        public GameSetInfo()
        {
            selectBatterUniqueID = 0;
            selectPitcherType = SelectPitcherType.Left_Hand;
            selectRoster = Roster.defRosterNo;
            selectBuffItemInfo = new BuffItemInfo();
        }

        public int selectBatterUniqueID { get; private set; }
        public SelectPitcherType selectPitcherType { get; private set; }
        public int selectRoster { get; private set; }

        public BuffItemInfo selectBuffItemInfo;
        
        public void Clear()
        {
            selectBatterUniqueID = 0;
            selectPitcherType = SelectPitcherType.Left_Hand;
            selectRoster = Roster.defRosterNo;
            selectBuffItemInfo.Clear();
        }

        public void SetBatterUniqueID(int uniqueID)
        {
            selectBatterUniqueID = uniqueID;
        }

        public void SetPitcherType(SelectPitcherType type)
        {
            selectPitcherType = type;
        }

        public void SetLineupRoster(int roster)
        {
            selectRoster = roster;
        }

        /// <summary>
        /// Forwards to the owned BuffItemInfo, which indexes its flags by the enum value.
        /// </summary>
        public void ActiveBuffItem(BuffItemEffectType type, bool bActive)
        {
            selectBuffItemInfo.ActiveBuffItem(type, bActive);
        }

        /// <summary>
        /// Has the same effect on buffs as Clear but keeps the batter, pitcher and roster choices.
        /// </summary>
        public void ResetBuffInfo()
        {
            if (selectBuffItemInfo == null)
                return;

            selectBuffItemInfo.Clear();
        }
    }

    /// <summary>
    /// Four on/off flags indexed by the BuffItemEffectType value cast to int; for example, a type
    /// whose value is 2 reads and writes buffInfo[2]. A value outside 0..3 throws
    /// IndexOutOfRangeException.
    /// </summary>
    public class BuffItemInfo
    {
        bool[] buffInfo;

        public BuffItemInfo()
        {
            Clear();
        }

        public void Clear()
        {
            // Allocates a new array instead of clearing the old one. New bool arrays already start
            // false, so the loop only restates that.
            buffInfo = new bool[4];
            for (int i = 0; i < 4; i++)
                buffInfo[i] = false;
        }

        public void ActiveBuffItem(BuffItemEffectType type, bool bActive)
        {
            if(buffInfo != null)
                buffInfo[(int)type] = bActive;
        }

        public bool GetBuffItemState(BuffItemEffectType type)
        {
            if (buffInfo == null)
                return false;

            return buffInfo[(int)type];
        }
    }

    public class ResultInfo
    {
        /// <summary>
        /// Copies the special ball IDs element by element, so later changes to the caller's array
        /// do not show here. A null array throws on Length.
        /// </summary>
        public ResultInfo(int point, int combo, int hrCount, float distance, int[] lstSpecialBallUID)
        {
            this.point = point;
            this.combo = combo;
            this.hrCount = hrCount;
            this.distance = distance;

            int count = lstSpecialBallUID.Length;
            this.lstSpecialBallUID = new int[count];
            for (int i = 0; i < count; i++)
                this.lstSpecialBallUID[i] = lstSpecialBallUID[i];
        }

        public int point { get; private set; }
        public int combo { get; private set; }
        public int hrCount { get; private set; }
        public float distance { get; private set; }
        public int[] lstSpecialBallUID { get; private set; }

        /// <summary>
        /// Takes distance as an int and widens it to float, and leaves lstSpecialBallUID unchanged.
        /// The parameter order is point, hrCount, combo, while the constructor's order is point,
        /// combo, hrCount.
        /// </summary>
        public void Refresh(int point, int hrCount, int combo, int distance)
        {
            this.point = point;
            this.combo = combo;
            this.hrCount = hrCount;
            this.distance = distance;
        }

        public void Clear()
        {
            point = 0;
            combo = 0;
            hrCount = 0;
            distance = 0f;
            lstSpecialBallUID.Initialize();
        }
    }

    /// <summary>
    /// Reward items collected through AddRewardItem. The count is the list length, and Clear
    /// empties the list but keeps the same instance.
    /// </summary>
    public class RewardInfo
    {
        public List<ItemUnitEx> lstRewardItem { get; private set; }

        public RewardInfo() { lstRewardItem = new List<ItemUnitEx>(); }

        public void Clear()
        {
            lstRewardItem.Clear();
        }

        public void AddRewardItem(ItemUnitEx itemData)
        {
            lstRewardItem.Add(itemData);
        }

        public int GetRewardItemCount()
        {
            return lstRewardItem.Count;
        }
    }

}
