/*
 * Drives the three record tab toggles and reports tab changes. Each click handler sends its
 * eTabType number through OnChangeTab. OnChangeTab drops the change when the component is disabled
 * or the tab is already current; otherwise it remembers the tab and raises onChangeRecordTab.
 */
using UnityEngine;

public class SeasonMainRecordTabUI : UIBase
{
    [SerializeField] UIToggleEx[] uiToggleTab;
    [SerializeField] UILabel[]    uiToggleTitle;

    public enum eTabType
    {
        None = -1,
        TeamRecord = 0,
        PitcherRecord = 1,
        BatterRecord = 2,
    }

    public dgOnIndexEvent     onChangeRecordTab;

    /// <summary>
    /// Starts at -1, so the first click on any tab, including TeamRecord, gets through.
    /// </summary>
    int currentTab = -1;

    public override void Init()
    {
        base.Init();

        SetDefaultUI();
    }

    public override void Clear()
    {
        base.Clear();
    }

    private void SetDefaultUI()
    {
        UIUtil.SetToggle(uiToggleTab[0], true, Manage.Utility.GetString(911070));
        UIUtil.SetToggle(uiToggleTab[1], true, Manage.Utility.GetString(911301));
        UIUtil.SetToggle(uiToggleTab[2], true, Manage.Utility.GetString(911302));

        UIUtil.SetLabel(uiToggleTitle[0], 911070);
        UIUtil.SetLabel(uiToggleTitle[1], 911301);
        UIUtil.SetLabel(uiToggleTitle[2], 911302);
    }

    public void ActivePage(eTabType type)
    {
        // eTabType counts from 0, so its value is the toggle index itself. type must be one of the
        // three tabs.
        UIToggleEx toggle = uiToggleTab[(int)type];
        if (toggle != null)
        {
            toggle.value = true;
        }
    }

    public void OnClickTeamRecordTab()
    {
        OnChangeTab((int)eTabType.TeamRecord);
    }

    public void OnClickPitcherRecordTab()
    {
        OnChangeTab((int)eTabType.PitcherRecord);
    }

    public void OnClickBatterRecordTab()
    {
        OnChangeTab((int)eTabType.BatterRecord);
    }

    void OnChangeTab(int tab)
    {
        // The sound plays before both checks, so disabled or repeated clicks are still heard.
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (!enabled)
            return;
        
        if (currentTab == tab)
            return;

        currentTab = tab;

        if (onChangeRecordTab != null)
        {
            onChangeRecordTab(tab);
        }
    }
}
