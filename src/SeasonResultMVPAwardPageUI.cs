/*
 * Builds the results page for a single individual award: best pitcher, best batter, season MVP or
 * series MVP. ApplyResult stores the award type first because SetTitlebarInfo reads it. It then
 * fetches that award from the SeasonManager singleton and passes it to the record group, which
 * shows the winner's card and stats, and to the reward group. The reward is shown as earned only
 * when the winner plays for the user's team; otherwise a failure message for that award type is
 * shown.
 */
using UnityEngine;
using UnitEnum;
using Season;

public class SeasonResultMVPAwardPageUI : UIBase
{
    [SerializeField]
    private SeasonResultTopbarInfoUI uiTopbarInfo = null;
    [SerializeField]
    private PlayerRecordGroupUI uiPlayerRecordInfo = null;
    [SerializeField]
    private RewardGroupUI uiRewardInfo = null;
    [SerializeField]
    private UIButton button_Next = null;

    public dgOnUIEvent onNextPage = null;
        
    [System.Serializable]
    private class PlayerRecordGroupUI
    {
        [SerializeField]
        private Unit.PlayerBaseUI uiPlayerBase = null;
        [SerializeField]
        private Unit.PlayerRecordUI uiPlayerRec = null;
        [SerializeField]
        private GameObject go_CardDummy = null;
        [SerializeField]
        private GameObject prefab_SmallCard = null;

        public void Init()
        {
            
        }

        public void ApplyInfo(IRecord record)
        {
            PlayerBase player = Season.Utility.GetPlayerBase(record);
            // If no player can be resolved from the record, nothing in this group is updated and
            // the previous contents stay on screen.
            if (player == null)
                return;

            // The stat types are set for every stat slot before uiPlayerRec.Apply reads the
            // record, so that the values match the types.
            for (int i = 0; i < uiPlayerRec.records.Length; i++)
            {
                SetPlayerRecordInfo(i, player.isPitcher);
            }

            uiPlayerRec.Apply(record);
            uiPlayerBase.Apply(player);

            SetPlayerCard(player);
        }

        private void SetPlayerRecordInfo(int index, bool isPitcher)
        {
            PlayerRecord record = PlayerRecord.None;

            // Slots 0 to 5 each pair a batter stat with a pitcher stat. Any higher index stays
            // PlayerRecord.None.
            switch (index)
            {
                case 0:     //-----타율, 방어율-----
                    record = (isPitcher == false) ? PlayerRecord.B_AVG : PlayerRecord.P_ERA;
                    break;
                case 1:     //-----홈런, 다승-----
                    record = (isPitcher == false) ? PlayerRecord.B_Homerun : PlayerRecord.P_Win;
                    break;
                case 2:     //-----타점, 구속-----
                    record = (isPitcher == false) ? PlayerRecord.B_RBI : PlayerRecord.투_구속;
                    break;
                case 3:     //-----도루, 세이브-----
                    record = (isPitcher == false) ? PlayerRecord.B_StealSuccess : PlayerRecord.P_Save;
                    break;
                case 4:     //-----출루율, 탈삼진-----
                    record = (isPitcher == false) ? PlayerRecord.B_OBP : PlayerRecord.P_PStrikeOut;
                    break;
                case 5:     //-----WAR, WAR-----
                    record = (isPitcher == false) ? PlayerRecord.병_WAR : PlayerRecord.투_WAR;
                    break;
            }

            uiPlayerRec.SetType(index, record);
        }

        private void SetPlayerCard(PlayerBase player)
        {
            if (player == null)
            {
                Debug.LogWarning("!---PLAYERBASE NULL---!");
                Debug.Break();
                return;
            }

            // The card is requested from the small-card prefab under the dummy anchor, then
            // activated and filled. A null result is skipped.
            CardUI cardUI = UIUtil.GetPrefab<CardUI>(go_CardDummy, prefab_SmallCard);
            if (cardUI != null)
            {
                UIUtil.SetActive(cardUI, true);
                cardUI.Apply(player);
            }
        }
    }

    [System.Serializable]
    private class RewardGroupUI
    {
        [SerializeField]
        private UILabel label_AwardSuccessTitle = null;
        [SerializeField]
        private UILabel label_AwardSuccessDesc = null;
        [SerializeField]
        private UILabel label_RewardTitle = null;
        [SerializeField]
        private UILabel label_RewardPoint = null;
        [SerializeField]
        private GameObject go_MVPRewardInfoGroup = null;
        [SerializeField]
        private UILabel label_SpecialRewardTitle = null;
        [SerializeField]
        private Unit.ItemUnitUX uxRewardItem = null;
        [SerializeField]
        private GameObject go_MVPAwardFailedGroup = null;
        [SerializeField]
        private UILabel Label_MVPFailedDesc = null;
        [SerializeField]
        private UILabel label_RewardDesc = null;

        public void Init()
        {
            UIUtil.SetLabel(label_AwardSuccessTitle, Manage.Utility.GetString(911112));
            UIUtil.SetLabel(label_AwardSuccessDesc, Manage.Utility.GetString(911113));
            UIUtil.SetLabel(label_RewardTitle, Manage.Utility.GetString(911114));
            UIUtil.SetLabel(label_SpecialRewardTitle, Manage.Utility.GetString(911115));
            UIUtil.SetLabel(label_RewardDesc, Manage.Utility.GetString(911106));

            UIUtil.SetActive(go_MVPRewardInfoGroup, false);
            UIUtil.SetActive(go_MVPAwardFailedGroup, false);

            uxRewardItem.Init(new UIResc(AppResc.uiItemUnit64R), Singleton<ItemToolTip>.Inst);
        }

        /// <summary>
        /// The itemInfo default of new ItemUnit() is allowed only because ItemUnit is a value type.
        /// A failed award call can therefore omit both the value and the item.
        /// </summary>
        public void ApplyRewardInfo(PlayerAwardType type, bool isAwardSuccess, long rewardValue = 0, ItemUnit itemInfo = new ItemUnit())
        {
            if (isAwardSuccess)
            {
                UIUtil.SetActive(go_MVPRewardInfoGroup, true);
                UIUtil.SetLabel(label_RewardPoint, Manage.Utility.GetMoneyText(rewardValue));
                uxRewardItem.Apply(itemInfo, true);
            }
            else
            {
                // On failure, the item unit is hidden as well as the failure group being shown, so
                // no leftover item is displayed.
                UIUtil.SetActive(uxRewardItem.gcItemUnit, false);
                UIUtil.SetActive(go_MVPAwardFailedGroup, true);
                SetMVPEmptyDesc(type);
            }
        }

        private void SetMVPEmptyDesc(PlayerAwardType type)
        {
            int strID = 0;
            string paramString = string.Empty;
            // The two best-player awards share format 911147, and the two MVP awards share format
            // 911116, each with its own name string. Any other type leaves strID at 0 and the
            // parameter empty.
            switch (type)
            {
                case PlayerAwardType.Best_Pitcher:
                    strID = 911147;
                    paramString = Manage.Utility.GetString(911133);
                    break;
                case PlayerAwardType.Best_Batter:
                    strID = 911147;
                    paramString = Manage.Utility.GetString(911134);
                    break;
                case PlayerAwardType.Season_MVP:
                    strID = 911116;
                    paramString = Manage.Utility.GetString(911038);
                    break;
                case PlayerAwardType.Series_MVP:
                    strID = 911116;
                    paramString = Manage.Utility.GetString(911041);
                    break;
            }
            UIUtil.SetLabel(Label_MVPFailedDesc, Manage.Utility.GetStringFormat(strID, paramString));
        }
    }

    private SeasonManager seasonMgr
    {
        get { return Singleton<SeasonManager>.Inst; }
    }

    /// <summary>
    /// This is the award type from the latest ApplyResult, read only by SetTitlebarInfo.
    /// </summary>
    private Season.PlayerAwardType currType;

    public override void Init()
    {
        base.Init();

        uiPlayerRecordInfo.Init();
        uiRewardInfo.Init();

        SetDefaultUI();
    }

    public override void Clear()
    {
        base.Clear();
    }

    private void SetDefaultUI()
    {
        UIUtil.SetButton(button_Next, true, Manage.Utility.GetString(911107));
    }

    public void ApplyResult(Season.PlayerAwardType type)
    {
        // currType has to be stored before SetTitlebarInfo runs, because the title is chosen from
        // it.
        currType = type;
        SetTitlebarInfo();

        // The award may be null. The record group then keeps its old contents, and the reward
        // group shows the failure state.
        Season.PlayerAwardInfo awardInfo = seasonMgr.playerAwardMgr.GetPlayerAwardInfo(type);

        SetPlayerRecordInfo(awardInfo);
        SetRewardInfo(type, awardInfo);
    }

    private void SetTitlebarInfo()
    {
        string topbarTitle = string.Empty;
        string subbarTitle = string.Empty;
        string bottombarTitle = string.Empty;

        int strID = 0;

        switch (currType)
        {
            case PlayerAwardType.Best_Pitcher:
                strID = 911133;
                break;
            case PlayerAwardType.Best_Batter:
                strID = 911134;
                break;
            case PlayerAwardType.Season_MVP:
            // Season MVP and series MVP share one top bar title.
            case PlayerAwardType.Series_MVP:
                strID = 911111;
                break;
        }

        topbarTitle = Manage.Utility.GetString(strID);
        subbarTitle = Season.App.Utility.GetSeasonResultTitle(seasonMgr.seasonInfo.seriesType, seasonMgr.userTeamLeague);

        SeasonSettingDifficult seasonDiff = Season.Utility.GetSeasonDifficultData(seasonMgr.seasonSetInfo.seasonLevel);
        {
            string seasonLevel = Manage.Utility.GetString(seasonDiff.nameStringID);
            bottombarTitle = Manage.Utility.GetStringFormat(911036, seasonLevel);
            uiTopbarInfo.Apply(topbarTitle, subbarTitle, bottombarTitle);
        }
    }

    private void SetPlayerRecordInfo(Season.PlayerAwardInfo awardInfo)
    {
        if (awardInfo == null)
            return;

        uiPlayerRecordInfo.ApplyInfo(awardInfo.record);
    }

    private void SetRewardInfo(PlayerAwardType type, Season.PlayerAwardInfo awardInfo)
    {
        if (awardInfo == null)
        {
            uiRewardInfo.ApplyRewardInfo(type, false);
            return;
        }

        // Success here means the award went to a player on the user's team. A winner from another
        // team follows the failure path.
        bool isMyTeam = awardInfo.teamID == seasonMgr.userTeamID;

        float diffRate = Season.Utility.GetSeasonDifficultRewardCostRate(seasonMgr.seasonSetInfo.seasonLevel);

        // The base point reward for this award type is scaled by the difficulty rate and floored.
        // For example, 1000 × 1.25 gives 1250, and 333 × 1.5 gives 499.
        long rVal = Mathf.FloorToInt(Season.Utility.GetPlayerRewardPoint(awardInfo.type, 1) * diffRate);
        ItemUnit rItem = Season.Utility.GetPlayerRewardItem(awardInfo.type, 1);

        // isMyTeam is passed as the success flag, so the computed value and item are shown only
        // for the user's own winner.
        uiRewardInfo.ApplyRewardInfo(type, isMyTeam, rVal, rItem);
    }

    public void OnNextPage()
    {
        if (onNextPage != null) onNextPage();
    }
}
