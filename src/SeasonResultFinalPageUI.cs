/*
 * Builds the final season-summary page: a top bar with the season's difficulty, the user's overall
 * record, and the action-point reward items. Init fills the fixed captions once, and ApplyResult
 * then fills the changing values. Every value is read on demand from the SeasonManager singleton,
 * which the three child groups share through the seasonMgr property. Leaving the page is handed to
 * whoever subscribes to onNextPage.
 */
using Season;
using UnityEngine;

public class SeasonResultFinalPageUI : UIBase
{
    [SerializeField]
    private SeasonResultTopbarInfoUI uiTopbarInfo = null;
    [SerializeField]
    private FinalRecordGroupUI uiFinalRecordInfo = null;
    [SerializeField]
    private RewardGroupUI uiRewardInfo = null;
    [SerializeField]
    private UIButton button_Next = null;

    /// <summary>
    /// OnNextPage raises this callback. The page never advances by itself, so the owner must assign
    /// it or the next button does nothing.
    /// </summary>
    public dgOnUIEvent onNextPage = null;

    [System.Serializable]
    private class FinalRecordGroupUI
    {
        [SerializeField]
        private UILabel label_RecordTitle = null;
        [SerializeField]
        private UILabel label_LevelTitle = null;
        [SerializeField]
        private UILabel label_LevelMainValue = null;
        [SerializeField]
        private UILabel label_LevelSubValue = null;
        [SerializeField]
        private UILabel label_PennantRaceTitle = null;
        [SerializeField]
        private UILabel label_PennantRaceMainValue = null;
        [SerializeField]
        private UILabel label_PennantRaceSubValue = null;
        [SerializeField]
        private UILabel label_PostSeasonTitle = null;
        [SerializeField]
        private UILabel label_PostSeasonMainValue = null;
        [SerializeField]
        private UILabel label_PostSeasonSubValue = null;

        public void Init()
        {
            UIUtil.SetLabel(label_RecordTitle, Manage.Utility.GetString(911126));
            UIUtil.SetLabel(label_LevelTitle, Manage.Utility.GetString(911008));
            UIUtil.SetLabel(label_PennantRaceTitle, Manage.Utility.GetString(911127));
            UIUtil.SetLabel(label_PostSeasonTitle, Manage.Utility.GetString(911128));
        }

        public void Apply(SeasonManager seasonMgr)
        {
            SeasonInfo seasonInfo = seasonMgr.seasonInfo;
            // The difficulty row reads seasonInfo.seasonLevel, while the page's top bar reads
            // seasonSetInfo.seasonLevel.
            SeasonSettingDifficult diffInfo = Season.Utility.GetSeasonDifficultData(seasonInfo.seasonLevel);
            UIUtil.SetLabel(label_LevelMainValue, GetSeasonLevelType(diffInfo.nameStringID));
            UIUtil.SetLabel(label_LevelSubValue, GetSeasonLevelMatchCount(diffInfo.gameCount));
            UIUtil.SetLabel(label_PennantRaceMainValue, GetPennatRaceRank(seasonInfo.pennatRaceRank));
            // The sub value is the user team's win/loss/draw counts, passed in that order to
            // format string 913011.
            UIUtil.SetLabel(label_PennantRaceSubValue, GetPennatRaceResult(seasonMgr.userTeam.rankInfo));
            // The main value comes from the series rank together with the user's league.
            // GetPostSeasonRank shows it only when the season had a post season.
            UIUtil.SetLabel(label_PostSeasonMainValue, GetPostSeasonRank(seasonInfo.seriesRank, seasonInfo.isHasPostSeason, seasonMgr.userTeamLeague));
            UIUtil.SetLabel(label_PostSeasonSubValue, GetPostSeasonResult(seasonInfo, seasonMgr.postSeason));
        }

        private string GetSeasonLevelType(int seasonNameID)
        {
            // A name ID of 0 means no name is set, so a dash is shown instead of looking up string
            // 0.
            if (seasonNameID == 0)
            {
                return "-";
            }

            return Manage.Utility.GetString(seasonNameID);
        }

        private string GetSeasonLevelMatchCount(int gameCount)
        {
            return Manage.Utility.GetStringFormat(911034, gameCount);
        }

        private string GetPennatRaceRank(int ranking)
        {
            return Manage.Utility.GetStringFormat(900414, ranking);
        }

        private string GetPennatRaceResult(Season.TeamRankInfo rankInfo)
        {
            return Manage.Utility.GetStringFormat(913011, rankInfo.winCount, rankInfo.loseCount, rankInfo.drawCount);
        }

        private string GetPostSeasonRank(int ranking, bool isHasPostSeason, int userTeamLeague)
        {
            // When there was no post season, the ranking value is ignored entirely and a dash is
            // shown.
            if (isHasPostSeason)
            {
                return Season.App.Utility.GetPostSeasonSeriseResultName(ranking, userTeamLeague);
            }
            return "-";
        }

        private string GetPostSeasonResult(SeasonInfo sInfo, PostSeason postSeason)
        {
            // A missing PostSeason object or a season without a post season both fall back to a
            // dash before any schedule lookup.
            if (postSeason == null)
            {
                return "-";
            }

            if (sInfo.isHasPostSeason == false)
            {
                return "-";
            }

            PostSeasonSchedule schedule = null;
            // seriesRank is cast to SeasonSeries to choose which round's schedule to search.
            // SeriesResult uses the PostSeason_S round, and any value not listed leaves schedule
            // null, which ends in a dash.
            switch((SeasonSeries)sInfo.seriesRank)
            {
                case SeasonSeries.SeriesResult:
                case SeasonSeries.PostSeason_S:
                    schedule = postSeason.FindScheduleByUserMatch(SeasonSeries.PostSeason_S);
                    break;
                case SeasonSeries.PostSeason_A:
                    schedule = postSeason.FindScheduleByUserMatch(SeasonSeries.PostSeason_A);
                    break;
                case SeasonSeries.PostSeason_B:
                    schedule = postSeason.FindScheduleByUserMatch(SeasonSeries.PostSeason_B);
                    break;
                case SeasonSeries.PostSeason_C:
                    schedule = postSeason.FindScheduleByUserMatch(SeasonSeries.PostSeason_C);
                    break;

            }

            PostSeasonSchedule.TEAM userTeam = null;
            // A schedule counts only if it is the user's match and the series is enabled.
            // Otherwise userTeam stays null and a dash is returned.
            if(schedule != null && schedule.isUserMatch && schedule.isSeriesEnable)
            {
                if (schedule.firstTeam.isUserTeam)
                {
                    userTeam = schedule.firstTeam;
                }
                // The second team is checked after the first, so if both carried the user flag,
                // the second team's counts would be shown.
                if (schedule.secondTeam.isUserTeam)
                {
                    userTeam = schedule.secondTeam;
                }
            }

            if(userTeam != null)
            {
                // The user's series counts fill format 912090 in win, loss, draw order, e.g. 4, 2
                // and 0.
                return Manage.Utility.GetStringFormat(912090, userTeam.winCount, userTeam.loseCount, userTeam.drawCount);
            }
            return "-";
        }
    }

    [System.Serializable]
    private class RewardGroupUI
    {
        [SerializeField]
        private UILabel label_UserActionPointTitle = null;
        [SerializeField]
        private UILabel label_UserActionPointValue = null;
        [SerializeField]
        private UILabel label_ActionPointRewardTitle = null;
        [SerializeField]
        private Unit.ItemUnitUX[] uxRewardItems = null;
        [SerializeField]
        private GameObject go_RewardEmptyGroup = null;
        [SerializeField]
        private UILabel label_RewardEmptyDesc = null;
        [SerializeField]
        private UILabel label_ResultDesc = null;
        [SerializeField]
        private UILabel label_RewardDesc = null;

        public void Init()
        {
            UIUtil.SetLabel(label_UserActionPointTitle, Manage.Utility.GetString(911129));
            UIUtil.SetLabel(label_ActionPointRewardTitle, Manage.Utility.GetString(911130));
            UIUtil.SetLabel(label_RewardEmptyDesc, Manage.Utility.GetString(911163));

            UIUtil.SetLabel(label_ResultDesc, Manage.Utility.GetString(911131));
            UIUtil.SetLabel(label_RewardDesc, Manage.Utility.GetString(911106));

            // Every reward slot gets the same item-unit resource and the shared tooltip before
            // Apply fills it. Apply relies on this setup having been done.
            for (int i = 0; i < uxRewardItems.Length; ++i)
            {
                uxRewardItems[i].Init(new UIResc(AppResc.uiItemUnit64R), Singleton<ItemToolTip>.Inst);
            }
        }

        public void Apply(SeasonManager seasonMgr)
        {
            SetActionPointInfo(seasonMgr.seasonInfo.actionPoint);
            SetRewardItem(seasonMgr.seasonInfo);
        }

        private void SetActionPointInfo(int actionPoint)
        {
            UIUtil.SetLabel(label_UserActionPointValue, Manage.Utility.GetMoneyText(actionPoint));
        }

        private void SetRewardItem(SeasonInfo sInfo)
        {
            // Reward steps are looked up by the season level. A level with no table entry takes
            // the empty branch below.
            SeasonActionPointRewardData rewardData = SeasonActionPointRewardTBL.GetData(sInfo.seasonLevel);
            if (rewardData == null)
            {
                // A default ItemUnit is applied to every slot to blank it, and then the
                // empty-reward message is shown.
                ItemUnit itemUnit = new ItemUnit();
                for (int i = 0; i < uxRewardItems.Length; i++)
                {
                    uxRewardItems[i].Apply(itemUnit, true);
                }
                UIUtil.SetActive(go_RewardEmptyGroup, true);
            }
            else
            {
                int itemCount = 0;
                for (int i = 0; i < uxRewardItems.Length; i++)
                {
                    // Slot i shows reward step i for the current action points. For example, with
                    // three slots of which two return valid items, itemCount ends at 2 and the
                    // empty group stays hidden.
                    SeasonActionPointRewardData.Step stepInfo = rewardData.GetRewardStep(i, sInfo.actionPoint);
                    if (stepInfo.rewardItem.isValid) itemCount++;
                    uxRewardItems[i].Apply(stepInfo.rewardItem, isViewItemCount: true);
                }
                UIUtil.SetActive(go_RewardEmptyGroup, itemCount == 0);
            }
        }
    }

    public override void Init()
    {
        base.Init();
        uiFinalRecordInfo.Init();
        uiRewardInfo.Init();
        
        // The button caption is set after both child groups have been initialised.
        SetDefaultUI();
    }

    public override void Clear()
    {
        base.Clear();
    }

    private void SetDefaultUI()
    {
        UIUtil.SetButton(button_Next, true, Manage.Utility.GetString(900951));
    }

    public void ApplyResult()
    {
        // The top bar, the record group and the reward group are filled in this order. Each step
        // reads the singleton afresh, so ApplyResult should run only once the season results
        // exist.
        SetTitlebarInfo();
        SetFinalRecordInfo();
        SetResultInfo();
    }

    private void SetTitlebarInfo()
    {
        string topbarTitle = Manage.Utility.GetString(911125);
        string subbarTitle = string.Empty;
        string bottombarTitle = string.Empty;

        SeasonSettingDifficult diffInfo = Season.Utility.GetSeasonDifficultData(seasonMgr.seasonSetInfo.seasonLevel);
        // If the difficulty data is missing, the method returns before uiTopbarInfo.Apply, so the
        // top bar keeps whatever text it had before.
        if (diffInfo == null) return;
        {
            string seasonName = Manage.Utility.GetString(diffInfo.nameStringID);
            bottombarTitle = Manage.Utility.GetStringFormat(911036, seasonName);
            subbarTitle = Manage.Utility.GetStringFormat(911142, diffInfo.gameCount);
            uiTopbarInfo.Apply(topbarTitle, subbarTitle, bottombarTitle);
        }
    }

    private void SetFinalRecordInfo()
    {
        uiFinalRecordInfo.Apply(seasonMgr);
    }

    private void SetResultInfo()
    {
        uiRewardInfo.Apply(seasonMgr);
    }

    public void OnNextPage()
    {
        if (onNextPage != null) onNextPage();
    }

    private SeasonManager seasonMgr
    {
        // The property returns the singleton on every access rather than caching it, so the page
        // always sees the current manager.
        get { return Singleton<SeasonManager>.Inst; }
    }
}
