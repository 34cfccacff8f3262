/*
 * Ties the mission tab bar, the mission list and the reward panel into one page. Tab changes from
 * the tab bar arrive in OnClickChangeTab, which maps the tab to a mission group, refills the list,
 * selects the group's first mission and shows its reward. A click on a mission in the list only
 * updates the reward panel. Apply sets missionMgr and every tab change reads it, so Apply must
 * come first.
 */
using UnityEngine;

public class SeasonMainMissionUI : UIBase
{
    [SerializeField] private SeasonMainMissionTabUI     uiMissionTab;
    [SerializeField] private SeasonMainMissionListUI    uiMissionList;
    [SerializeField] private SeasonMainMissionRewardUI  uiMissionReward;
    [SerializeField] private UILabel                    label_MissionDesc;
    [SerializeField] private UILabel                    label_MissionAchieve;
    [SerializeField] private UILabel                    label_RewardAchieve;

    private Season.MissionManager   missionMgr = null;

    /// <summary>
    /// Numbered from 1 to line up with the tab bar's ActivePage, which subtracts one to get the
    /// toggle index.
    /// </summary>
    public enum TabType
    {
        None = 0,
        TeamMission = 1,
        PitcherMission = 2,
        BatterMission = 3,

        Max
    }

    /// <summary>
    /// The page's tabs as the scene opens them; Season is the team mission tab that opens first.
    /// </summary>
    public enum Type
    {
        Season = TabType.TeamMission,
    }

    TabType                     currentType = TabType.None;

    public override void Init()
    {
        base.Init();

        uiMissionTab.Init();
        uiMissionTab.onChangeMissionTab = OnClickChangeTab;

        uiMissionList.Init();
        uiMissionList.onClickSeasonMission = OnClickSeasonMission;

        uiMissionReward.Init();

        SetDefaultUI();
    }

    public override void Clear()
    {
        uiMissionTab.Init();
        uiMissionList.Clear();
        uiMissionReward.Clear();

        base.Clear();
    }

    private void SetDefaultUI()
    {
        UIUtil.SetLabel(label_MissionDesc, Manage.Utility.GetString(911079));
        UIUtil.SetLabel(label_MissionAchieve, Manage.Utility.GetString(911080));
        UIUtil.SetLabel(label_RewardAchieve, Manage.Utility.GetString(911081));
    }

    public void Apply(SeasonManager seasonMgr)
    {
        missionMgr = seasonMgr.missionMgr;

        // The list is filled here directly; the tab click below fills it again only if the team
        // tab is not already current.
        uiMissionList.Apply(SeasonMainMissionListUI.MissionGroup.TeamMission, seasonMgr.missionMgr);

        // open teammission tab
        uiMissionTab.OnClickTeamMissionTab();
        // ActivePage then turns the team toggle on, which the tab click itself does not do.
        uiMissionTab.ActivePage(SeasonMainMissionUI.TabType.TeamMission);
    }
    
    public void OnClickChangeTab(int tab)
    {
        // A repeat click on the current tab does nothing, so the list and the selection are kept.
        if (currentType == (TabType)tab)
        {
            return;
        }
        currentType = (TabType)tab;
        
        // TeamMission is the fallback for any value the switch does not cover.
        SeasonMainMissionListUI.MissionGroup missionGroup = SeasonMainMissionListUI.MissionGroup.TeamMission;
        switch(currentType)
        {
        case TabType.TeamMission:                missionGroup = SeasonMainMissionListUI.MissionGroup.TeamMission; break;
        case TabType.PitcherMission:             missionGroup = SeasonMainMissionListUI.MissionGroup.PitcherMission; break;
        case TabType.BatterMission:              missionGroup = SeasonMainMissionListUI.MissionGroup.BatterMission; break;
        }

        uiMissionList.Apply(missionGroup, missionMgr);

        int seasonMissionUID = Season.Utility.GetFirstSeasonMissionByGroup((int)missionGroup);
        // Selecting through the list raises onClickSeasonMission, which already updates the reward
        // panel through OnClickSeasonMission; the next line applies the same mission again.
        uiMissionList.OnClickSelectMission(seasonMissionUID);

        uiMissionReward.Apply(Season.Utility.GetSeasonMissionInfoByID(seasonMissionUID));
    }

    private void OnClickSeasonMission(int missionID)
    {
        uiMissionReward.Apply(Season.Utility.GetSeasonMissionInfoByID(missionID));
    }
}
