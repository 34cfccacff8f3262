/*
 * Holds the team, pitcher and batter record panels behind one tab bar and shows one of them at a
 * time. Apply fills all three panels up front, so a later tab switch only changes which panel is
 * active. The tab bar's numbers are read as this class's TabType, whose values match eTabType.
 */
using UnityEngine;

public class SeasonMainRecordUI : UIBase
{
    [SerializeField] private SeasonMainRecordTabUI  uiRecordTab;
    [SerializeField] private SeasonMainTeamRecordUI   uiTeamRecord;
    [SerializeField] private SeasonMainPitcherRecordUI uiPitcherRecord;
    [SerializeField] private SeasonMainBatterRecordUI  uiBatterRecord;

    public enum TabType
    {
        None = -1,
        TeamRecord = 0,
        PitcherRecord = 1,
        BatterRecord = 2,

        Max
    }
    
    TabType currentType = TabType.None;

    public override void Init()
    {
        base.Init();

        uiRecordTab.Init();
        uiRecordTab.onChangeRecordTab = OnClickChangeTab;

        uiTeamRecord.Init();
        uiPitcherRecord.Init();
        uiBatterRecord.Init();
    }

    public override void Clear()
    {
        uiRecordTab.Clear();
        uiTeamRecord.Clear();
        uiPitcherRecord.Clear();
        uiBatterRecord.Clear();

        base.Clear();

    }
    
    private bool Initialize()
    {
        return true;
    }

    public void Apply(SeasonManager seasonMgr)
    {
        uiTeamRecord.Apply(seasonMgr);
        // Both player panels receive the user team's recordInfo, but their rows come from the
        // ranking of the SeasonManager singleton.
        uiPitcherRecord.Apply(seasonMgr.userTeam.recordInfo);
        uiBatterRecord.Apply(seasonMgr.userTeam.recordInfo);

        // open teamrecord tab
        uiRecordTab.OnClickTeamRecordTab();
        // When the team tab is already current, a second Apply raises no tab event, because both
        // the tab bar and OnClickChangeTab skip a repeated tab.
        uiRecordTab.ActivePage(SeasonMainRecordTabUI.eTabType.TeamRecord);
    }

    public void OnClickChangeTab(int tab)
    {
        // This guard and the tab bar each hold their own current tab, and both start at -1 (None),
        // so the first switch always goes through.
        if (currentType == (TabType)tab)
        {
            return;
        }
        currentType = (TabType)tab;

        switch(currentType)
        {
        case TabType.TeamRecord:
            uiBatterRecord.SetActive(false);
            uiPitcherRecord.SetActive(false);

            uiTeamRecord.SetActive(true);
            break;
        case TabType.PitcherRecord:
            uiTeamRecord.SetActive(false);
            uiBatterRecord.SetActive(false);

            uiPitcherRecord.SetActive(true);
            break;
        case TabType.BatterRecord:
            uiTeamRecord.SetActive(false);
            uiPitcherRecord.SetActive(false);

            uiBatterRecord.SetActive(true);
            break;
        }
    }
}
