/*
 * Builds the Golden Glove results page: a card slot for each award type, plus the reward totals
 * for the user's winners. Init prepares the slots and fixed captions, and ApplyResult fills the
 * top bar, the cards and the rewards in that order. The award data comes from the SeasonManager
 * singleton's playerAwardMgr. A Golden_DH award is skipped when Config.isMLB is set and the user's
 * league value is 2; that rule is checked in two places, once for display and once for rewards.
 * The next-page action is left to the onNextPage subscriber.
 */
using UnityEngine;
using UnitEnum;
using System.Collections.Generic;
using Season;

public class SeasonResultGoldenGlovePageUI : UIBase
{
    [SerializeField]
    private SeasonResultTopbarInfoUI uiTopbarInfo = null;
    [SerializeField]
    private GoldenGloveCardInfoUI uiPlayerCardInfo = null;
    [SerializeField]
    private RewardGroupUI uiRewardInfo = null;
    [SerializeField]
    private UIButton button_Next = null;

    public dgOnUIEvent onNextPage = null;
    
    [System.Serializable]
    private class GoldenGloveCardInfoUI
    {
        [SerializeField]
        private UIBase cardPrefab = null;

        [SerializeField]
        private AwardSlotUI[] awardSlots = new AwardSlotUI[10];

        public void Init()
        {
            foreach (var slot in awardSlots)
            {
                // Every slot is given the same card prefab, from which it builds its card if it
                // has none yet.
                slot.Init(cardPrefab);
            }
        }

        public void ApplyCardInfo(SeasonInfo sInfo, PlayerAwardManager aMgr, int league)
        {
            foreach (var slot in awardSlots)
            {
                // Each slot looks up the award for its own type. A null or invalid award hides the
                // slot.
                PlayerAwardInfo awardInfo = aMgr.GetPlayerAwardInfo(slot.awardType);
                if (awardInfo != null && awardInfo.isValid)
                {
                    // The Golden_DH slot is hidden when Config.isMLB is true and the league value
                    // is 2. This matches the skip in SetRewardInfo, so a hidden card earns no
                    // reward.
                    if (awardInfo.type == PlayerAwardType.Golden_DH
                        && Config.isMLB == true
                        && league == 2)
                    {
                        slot.SetActive(false);
                        continue;
                    }
                    // Only the team ID decides the own-player mark, through sInfo.IsUserTeam.
                    bool isMyplayer = sInfo.IsUserTeam(awardInfo.teamID);
                    slot.SetActive(true);
                    slot.ApplyPlayer(awardInfo, isMyplayer);
                }
                else
                {
                    slot.SetActive(false);
                }
            }
        }
    }

    [System.Serializable]
    private class AwardSlotUI
    {
        public PlayerAwardType awardType;

        public GameObject slotRoot = null;

        public CardUI cardItem = null;

        public GameObject myTeamMark = null;

        public void Init(UIBase cardPrefab)
        {
            // A card already assigned in the inspector is kept. A new card is requested from the
            // prefab only when the field is empty.
            if (cardItem == null)
            {
                cardItem = UIUtil.GetPrefab<CardUI>(slotRoot, cardPrefab.gameObject, forceInstantiate: false);
            }
        }

        public void SetActive(bool value)
        {
            if (slotRoot != null) slotRoot.SetActive(value);
        }

        public void ApplyPlayer(PlayerAwardInfo awardInfo, bool isMyPlayer)
        {
            if(null != cardItem)
            {
                // The root is activated here too, so a slot with a card shows up even if SetActive
                // was not called first.
                if (slotRoot != null) slotRoot.SetActive(true);
                cardItem.Apply(Season.Utility.GetPlayerBase(awardInfo.record));
            }

            // The user-team mark is updated even when no card exists.
            if (null != myTeamMark) myTeamMark.SetActive(isMyPlayer);
        }

        private bool IsPitcher(PlayerAwardType type)
        {
            return type == PlayerAwardType.Golden_P;
        }
    }

    [System.Serializable]
    private class RewardGroupUI
    {
        [SerializeField]
        private UILabel label_MyAwardRankTitle = null;
        [SerializeField]
        private UILabel label_MyAwardRankCount = null;
        [SerializeField]
        private UILabel label_MyAwardRankPoint = null;
        [SerializeField]
        private UILabel label_FinalMyAwardTitle = null;
        [SerializeField]
        private UILabel label_FinalMyAwardPoint = null;
        [SerializeField]
        private UILabel label_SpecialRewardTitle = null;
        [SerializeField]
        private Unit.ItemUnitUX uxRewardItem = null;
        [SerializeField]
        private GameObject go_RewardEmptyGroup = null;
        [SerializeField]
        private UILabel label_RewardEmptyDesc = null;
        [SerializeField]
        private UILabel label_RewardDesc = null;
        
        public void Init()
        {
            UIUtil.SetLabel(label_MyAwardRankTitle, Manage.Utility.GetString(911110));
            UIUtil.SetLabel(label_FinalMyAwardTitle, Manage.Utility.GetString(911105));
            UIUtil.SetLabel(label_SpecialRewardTitle, Manage.Utility.GetString(911115)); ;
            UIUtil.SetLabel(label_RewardEmptyDesc, Manage.Utility.GetString(911146));
            UIUtil.SetLabel(label_RewardDesc, Manage.Utility.GetString(911106));

            uxRewardItem.Init(new UIResc(AppResc.uiItemUnit64R), Singleton<ItemToolTip>.Inst);
        }

        public void ApplyRank(int playerCount, long rewardValue)
        {
            // The player count is passed to the label as a number; the point value is formatted as
            // money text.
            UIUtil.SetLabel(label_MyAwardRankCount, playerCount);
            UIUtil.SetLabel(label_MyAwardRankPoint, Manage.Utility.GetMoneyText(rewardValue));
        }

        public void ApplyFinal(long rewardValue)
        {
            UIUtil.SetLabel(label_FinalMyAwardPoint, Manage.Utility.GetMoneyText(rewardValue));
        }

        public void ApplyItemInfo(ItemUnits itemUnits)
        {
            int itemID = 0;
            int sumCount = 0;
            // A null or empty list shows the empty-reward message and hides the item unit.
            if (itemUnits == null || (itemUnits.items.Count == 0))
            {
                UIUtil.SetActive(go_RewardEmptyGroup, true);
                UIUtil.SetActive(uxRewardItem.gcItemUnit, false);
            }
            else
            {
                for (int i = 0; i < itemUnits.items.Count; ++i)
                {
                    ItemUnit unit = itemUnits.items[i];

                    // Every entry's count is summed, but only the last entry's item ID is kept, so
                    // a single unit is shown. For example, entries with counts 2 and 3 display one
                    // unit of the last item ID with count 5.
                    itemID = unit.itemID;
                    sumCount += itemUnits.items[i].itemCount;
                }

                ItemUnit sumUnit = new ItemUnit(itemID, sumCount);
                uxRewardItem.Apply(sumUnit, true);
                // The empty group is hidden here, but the item unit is never reactivated in this
                // branch.
                UIUtil.SetActive(go_RewardEmptyGroup, false);
            }
        }
    }

    private SeasonManager seasonMgr
    {
        get { return Singleton<SeasonManager>.Inst; }
    }

    public override void Init()
    {
        base.Init();

        SetDefaultUI();

        uiPlayerCardInfo.Init();
        uiRewardInfo.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    private void SetDefaultUI()
    {
        UIUtil.SetButton(button_Next, true, Manage.Utility.GetString(911107));
    }

    public void ApplyResult()
    {
        SetTitlebarInfo();
        SetPlayerCardInfo();
        SetRewardInfo();
    }

    private void SetTitlebarInfo()
    {
        string topbarTitle = Manage.Utility.GetString(911109);
        string subbarTitle = string.Empty;
        string bottombarTitle = string.Empty;

        // The sub title comes from the season's series type and the user's league.
        subbarTitle = Season.App.Utility.GetSeasonResultTitle(seasonMgr.seasonInfo.seriesType, seasonMgr.userTeamLeague);

        SeasonSettingDifficult seasonDiff = Season.Utility.GetSeasonDifficultData(seasonMgr.seasonSetInfo.seasonLevel);
        {
            string sLevelName = Manage.Utility.GetString(seasonDiff.nameStringID);
            bottombarTitle = Manage.Utility.GetStringFormat(911036, sLevelName);
            uiTopbarInfo.Apply(topbarTitle, subbarTitle, bottombarTitle);
        }
    }

    private void SetPlayerCardInfo()
    {
        uiPlayerCardInfo.ApplyCardInfo(seasonMgr.seasonInfo, seasonMgr.playerAwardMgr, seasonMgr.userTeamLeague);
    }

    private void SetRewardInfo()
    {
        long rewardValue = 0;
        ItemUnits itemUnits = new ItemUnits(10);

        // The difficulty rate scales every point reward below.
        float diffRate = Season.Utility.GetSeasonDifficultRewardCostRate(seasonMgr.seasonSetInfo.seasonLevel);
        int playerCount = 0;

        List<Season.PlayerAwardInfo> playerAwardInfos = null;
        // GatherGoldenGloveOfTeam reports through its return value whether the user's team has any
        // winners. When it returns false, the count and points show 0 and the item list stays
        // empty.
        if (seasonMgr.playerAwardMgr.GatherGoldenGloveOfTeam(seasonMgr.userTeamID, out playerAwardInfos))
        {
            for (int i = 0; i < playerAwardInfos.Count; i++)
            {
                if (playerAwardInfos[i].type == PlayerAwardType.Golden_DH
                        && Config.isMLB == true
                        && seasonMgr.userTeamLeague == 2)
                {
                    continue;
                }
                // Each winner's points are scaled and floored one at a time before being added.
                // For example, with base 333 and rate 1.5 each winner adds 499, so two winners
                // give 998 rather than the 999 that flooring the total would give.
                rewardValue += Mathf.FloorToInt(Season.Utility.GetPlayerRewardPoint(playerAwardInfos[i].type, 1) * diffRate);
                itemUnits.Add(Season.Utility.GetPlayerRewardItem(playerAwardInfos[i].type, 1));
                // playerCount counts only the winners that survived the Golden_DH skip, so it can
                // be lower than playerAwardInfos.Count.
                playerCount++;
            }
            uiRewardInfo.ApplyRank(playerCount, rewardValue);
        }
        else
        {
            uiRewardInfo.ApplyRank(0, 0);
        }
        // The final total shows the same sum as the rank row, or 0 when there were no winners.
        uiRewardInfo.ApplyFinal(rewardValue);
        uiRewardInfo.ApplyItemInfo(itemUnits);
    }

    public void OnNextPage()
    {
        if (onNextPage != null) onNextPage();
    }
}
