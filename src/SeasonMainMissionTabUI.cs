/*
 * Drives the three mission tab toggles. SetDefaultUI labels them, ActivePage turns one on from a
 * SeasonMainMissionUI.TabType, and each click handler raises onChangeMissionTab with that
 * TabType's number.
 */
using UnityEngine;

public class SeasonMainMissionTabUI : UIBase
{
    [SerializeField] UIToggleEx[]   uiToggleTab;
    [SerializeField] UILabel[]      uiToggleTitle;

    public dgOnIndexEvent     onChangeMissionTab;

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

    public void ActivePage(SeasonMainMissionUI.TabType type)
    {
        // TabType starts at 1 for TeamMission, so one is subtracted: TeamMission (1) uses toggle 0
        // and BatterMission (3) uses toggle 2. type must be one of the three mission tabs.
        UIToggleEx toggle = uiToggleTab[(int)type - 1];
        if (toggle != null)
        {
            toggle.value = true;
        }
    }

    public void OnClickTeamMissionTab()
    {
        OnChangeTab((int)SeasonMainMissionUI.TabType.TeamMission);
    }
    
    public void OnClickPitcherMissionTab()
    {
        OnChangeTab((int)SeasonMainMissionUI.TabType.PitcherMission);
    }

    public void OnClickBatterMissionTab()
    {
        OnChangeTab((int)SeasonMainMissionUI.TabType.BatterMission);
    }

    void OnChangeTab(int tab)
    {
        // The sound plays even when the component is disabled and the event is dropped. This
        // method has no same-tab check; SeasonMainMissionUI makes that check.
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (!enabled)
            return;

        if (onChangeMissionTab != null)
        {
            onChangeMissionTab(tab);
        }
    }
}
