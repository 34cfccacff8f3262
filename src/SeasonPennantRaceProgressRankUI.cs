/*
 * Shows the user's pennant race rank, the gold reward for that rank, and the standings of one
 * division. Apply reads everything from the SeasonManager singleton, selects the toggle for the
 * user's own division and shows its standings. Each toggle handler plays a click sound and shows
 * one fixed league and division pair.
 */
using UnityEngine;
using System.Collections.Generic;
using Season.App;
using Season;

/**
 * @brief 리그 순위 박스.
 */
public class SeasonPennantRaceProgressRankUI : UIBase
{
    private enum LABEL
    {
        title       = 0,
        alCentral   = 1,
        alEast      = 2,
        alWest      = 3,
        mvpPoint    = 4,
        myRank      = 5,
        nlCentral   = 6,
        nlEast      = 7,
        nlWest      = 8,
        rank        = 9,
    }

    //-------------------------------------------------------------------------------------------------
    [SerializeField]
    private UILabel[]           label;

    [SerializeField]
    private UILabel             label_myRank;

    [SerializeField]
    private SeasonTeamRankUI    TeamRankUI;

    [SerializeField]
    private UIToggleEx[]        toggle_division;
    
    [SerializeField]
    private Unit.ItemUnitUX     uxRewardItem   = new Unit.ItemUnitUX();

    private void    Awake()
    {
        UIUtil.SetLabel(label[(int)LABEL.title],    954017);
        UIUtil.SetLabel(label[(int)LABEL.alCentral], 911503);
        UIUtil.SetLabel(label[(int)LABEL.alEast], 911504);
        UIUtil.SetLabel(label[(int)LABEL.alWest], 911505);
        UIUtil.SetLabel(label[(int)LABEL.mvpPoint], 911506);
        UIUtil.SetLabel(label[(int)LABEL.myRank], 911507);
        UIUtil.SetLabel(label[(int)LABEL.nlCentral], 911508);
        UIUtil.SetLabel(label[(int)LABEL.nlEast], 911509);
        UIUtil.SetLabel(label[(int)LABEL.nlWest], 911510);
        UIUtil.SetLabel(label[(int)LABEL.rank], 911511);

        // The reward item view needs its resource and tooltip before the first Apply.
        uxRewardItem.Init(new UIResc(AppResc.uiItemUnit64R), Singleton<ItemToolTip>.Inst);
    }

    //-------------------------------------------------------------------------------------------------
    //! @brief List 갱신
    public void     Apply()
    {
        var sMgr = Singleton<SeasonManager>.Inst;
        var userTeam = sMgr.userTeam;
        int ranking = userTeam.ranking;

        //// 순위
        UIUtil.SetLabel(label_myRank, ranking.ToString());

        //// 랭킹리워드
        ItemUnit rewardItem = new ItemUnit();

        // With no reward row for this rank, the empty ItemUnit stays and the reward view gets an
        // empty item.
        var rankInfo = SeasonPennantRaceRewardTBL.GetData(ranking);
        if (null != rankInfo)
        {
            // Reward gold is the table amount scaled by the season difficulty rate and rounded
            // down; for example, 333 at rate 0.5 gives 166.
            float rateCost = Season.Utility.GetSeasonDifficultRewardCostRate(
                    sMgr.seasonSetInfo.seasonLevel);

            rewardItem = new ItemUnit(
                    Manage.App.Utility.GetDefaultGoldItemID()
                    , Mathf.FloorToInt(rankInfo.rewardMoney * rateCost)
                    );
        }
        uxRewardItem.Apply(rewardItem);

        //// 모든 리그 정보 갱신
        if (userTeam.league == 1)
        {
            // League 1 maps divisions 1 to 3 onto toggles 0 to 2, and any other league maps them
            // onto toggles 3 to 5; for example, league 2, division 1 selects toggle 3.
            UIUtil.SetToggle(toggle_division[userTeam.division - 1]);
        }
        else
        {
            UIUtil.SetToggle(toggle_division[userTeam.division + 2]);
        }
        
        RefreshRankList(userTeam.league, userTeam.division);
    }

    private void    RefreshRankList(int league, int division)
    {
        // Standings are redrawn only when the manager has a ranking for the pair; otherwise the
        // list already on screen stays.
        TeamRanking rankInfo = Singleton<SeasonManager>.Inst.teamRanking.GetRanking(league, division);
        if (null != rankInfo)
            TeamRankUI.Apply(rankInfo);
    }

    /// <summary>
    /// Each handler passes a fixed league and division pair: the first three use league 1 and the
    /// last three league 2, with divisions 1, 2, 3 in order.
    /// </summary>
    public void    OnToggle_AL_EAST()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        RefreshRankList(1, 1);
    }

    public void    OnToggle_AL_CENTER()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        RefreshRankList(1, 2);
    }

    public void    OnToggle_AL_WEST()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        RefreshRankList(1, 3);
    }

    public void    OnToggle_NL_EAST()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        RefreshRankList(2, 1);
    }

    public void    OnToggle_NL_CENTER()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        RefreshRankList(2, 2);
    }

    public void    OnToggle_NL_WEST()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        RefreshRankList(2, 3);
    }
}
