/*
 * Holds two plain data records for the home-run mode: a weekly reward (week index, money, reward
 * items and the player's ranking record) and a special-ball event (active flag, group ID,
 * description and remaining-time timer). Both are filled through setter methods by their owner and
 * reset in place by Clear, so references to them stay usable after a reset.
 */
using UnityEngine;
using Manage;

namespace Homerun
{
    public class WeeklyRewardInfo
    {
        public int weeklyIndex { get; private set; }

        public int rewardMoney { get; private set; }

        public RewardInfo rewardItemInfo{ get; private set; }

        public RankRecordInfo resultRecordInfo;

        /// <summary>
        /// Starts with empty reward and record objects, so Clear can call into them without null
        /// checks.
        /// </summary>
        public WeeklyRewardInfo()
        {
            weeklyIndex = 0;
            rewardMoney = 0;
            rewardItemInfo = new RewardInfo();
            resultRecordInfo = new RankRecordInfo(0, 0);
        }

        public void Clear()
        {
            weeklyIndex = 0;
            rewardMoney = 0;
            rewardItemInfo.Clear();
            resultRecordInfo.Clear();
        }

        public void SetRewardWeeklyIndex(int rewardWeeklyIndex)
        {
            weeklyIndex = rewardWeeklyIndex;
        }

        public void SetRewardMoney(int _rewardMoney)
        {
            rewardMoney = _rewardMoney;
        }

        /// <summary>
        /// A null item is ignored; otherwise it is added to the existing reward object.
        /// </summary>
        public void AddRewardItemInfo(ItemUnitEx rewardItemInfo)
        {
            if (rewardItemInfo != null)
            {
                this.rewardItemInfo.AddRewardItem(rewardItemInfo);
            }
        }

        public void AddMyRecord(RankRecordInfo rankInfo)
        {
            if (resultRecordInfo != null)
            {
                resultRecordInfo = rankInfo;
            }
        }

    }

    public class SpecialBallEventInfo
    {
        public bool isActiveEvent { get; private set; }

        public int specialBallGroupID { get; private set; }

        public string eventDesc { get; private set; }

        public ExpireTimer eventRemainTime;

        public SpecialBallEventInfo()
        {
            Clear();
        }

        /// <summary>
        /// Leaves eventRemainTime untouched; only the flag, group ID and description are reset.
        /// </summary>
        public void Clear()
        {
            isActiveEvent = false;
            specialBallGroupID = 0;
            eventDesc = string.Empty;
        }

        public void SetEventState(bool isActive)
        {
            isActiveEvent = isActive;
        }

        public void SetSpecialBallGroupID(int uid)
        {
            specialBallGroupID = uid;
        }

        public void SetEventDesc(string desc)
        {
            eventDesc = desc;
        }

        /// <summary>
        /// Starts the timer with the given remaining time; the other event fields are not changed.
        /// </summary>
        public void SetEventRemainTime(int remainTime)
        {
            eventRemainTime.Active(remainTime);
        }

    }

}
