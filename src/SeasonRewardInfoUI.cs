/*
 * Previews the rewards for a chosen season level: a gold reward for the pennant race and up to
 * three post-season reward items. Apply looks up the difficulty data for the level; when none
 * exists it does nothing, leaving the previous display.
 */
using UnityEngine;

public class SeasonRewardInfoUI : UIBase
{
    private enum Count
    {
        /// <summary>
        /// Number of post-season reward slots filled; uxPostSeasonRewardItems needs at least this
        /// many entries.
        /// </summary>
        Reward = 3
    }


    
    [SerializeField]
    private UILabel label_PennantRaceTitle;
    [SerializeField]
    private Unit.ItemUnitUX uxPennantRaceRewardItem;
    [SerializeField]
    private UILabel label_PostSeasonTitle;
    [SerializeField]
    private GameObject goPostSeasonRewardItemGroup;
    [SerializeField]
    private Unit.ItemUnitUX[] uxPostSeasonRewardItems;
    [SerializeField]
    private GameObject goPostSeasonRewardEmptyGroup;
    [SerializeField]
    private UILabel label_RewardEmptyDesc;



    // =============================================
    // 내부 데이터
    // =============================================

    public override void Init()
    {
        base.Init();

        UIUtil.SetLabel(label_PennantRaceTitle, Manage.Utility.GetString(911002));
        UIUtil.SetLabel(label_PostSeasonTitle, Manage.Utility.GetString(911003));
        UIUtil.SetLabel(label_RewardEmptyDesc, Manage.Utility.GetString(911135));

        uxPennantRaceRewardItem.Init(new UIResc(AppResc.uiItemUnit64R), Singleton<ItemToolTip>.Inst);

        for (int i = 0; i < uxPostSeasonRewardItems.Length; i++)
        {
            uxPostSeasonRewardItems[i].Init(new UIResc(AppResc.uiItemUnit64R), Singleton<ItemToolTip>.Inst);
        }
    }

    public override void Clear()
    {
        base.Clear();
    }

    // ----------------------------------------------
    // 외부 요청 처리
    // ----------------------------------------------
    public void Apply(int level)
    {
        SeasonSettingDifficult difficultData = Season.Utility.GetSeasonDifficultData(level);
        if (difficultData != null)
        {
            SetPennantRaceRewardGroup(difficultData);
            PostSeasonRewardGroup(difficultData);
        }
    }

    private void SetPennantRaceRewardGroup(SeasonSettingDifficult info)
    {
        int rewardPoint = 0;
        double teamRewardCoef = info.rewardRate;
        int rankRewardPoint = Season.Utility.GetTeamRankRewardPoint(1);

        // The pennant reward is the level's rewardRate times the rank-1 reward point, truncated
        // toward zero. For example, a rate of 1.5 with 1000 points gives 1500, and 1.25 with 999
        // gives 1248.
        rewardPoint = (int)(teamRewardCoef * rankRewardPoint);
        ItemUnit rewardItem = new ItemUnit(Manage.App.Utility.GetDefaultGoldItemID(), rewardPoint);

        uxPennantRaceRewardItem.Apply(rewardItem, true);
    }

    private void PostSeasonRewardGroup(SeasonSettingDifficult info)
    {
        // Post-season data is looked up only for levels that have a post season, using
        // PostSeason_S and true. A missing entry or a reward count of zero shows the empty group
        // instead of the items.
        SeasonPostSeasonRewardData rewardData = info.isHasPostSeason ? Season.Utility.GetPostSeasonRewardData(SeasonSeries.PostSeason_S, true, info.difficult) : null;
        if (rewardData == null || rewardData.GetRewardCount() == 0)
        {
            UIUtil.SetActive(goPostSeasonRewardItemGroup, false);
            UIUtil.SetActive(goPostSeasonRewardEmptyGroup, true);
        }
        else
        {
            UIUtil.SetActive(goPostSeasonRewardEmptyGroup, false);
            UIUtil.SetActive(goPostSeasonRewardItemGroup, true);

            for (int i = 0; i < (int)Count.Reward; i++)
            {
                ItemUnit item;
                // Each of the three slots is filled from GetRewardItem's out value; its return
                // value is not checked.
                rewardData.GetRewardItem(i, out item);
                uxPostSeasonRewardItems[i].Apply(item, true);
            }
        }
    }
}
