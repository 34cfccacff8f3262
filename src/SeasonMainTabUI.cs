/*
 * Tab bar for the season main screen. Init sets the three tab captions. Each tab click reports its
 * page to onChangePage with forced set to false, so re-clicking the current tab does nothing.
 * ActivePage only sets the toggle for a given page.
 */
using App;
using UnityEngine;
using Manage;

public class SeasonMainTabUI : UIBase
{
    /// <summary>
    /// Set by SeasonMainSceneUI.ActiveMainTab to the scene's OnChangePage.
    /// </summary>
    public dgOnChangePage onChangePage = null;

    // ..ui
    [SerializeField]
    private UIToggle[] uiToggleTab = null;

    [SerializeField]
    private UILabel label_SeasonInfoTab = null;
    [SerializeField]
    private UILabel label_SeasonRecordTab = null;
    [SerializeField]
    private UILabel label_SeasonMissionTab = null;

    // ..end

    // ..member functions
    public override void Init()
    {
        base.Init();

        // [33673] 팀순위 텍스트 적용
        UIUtil.SetLabel(this.label_SeasonInfoTab, 911010, null);
        // 3-3. 시즌기록, 시즌과제 텍스트 추가
        UIUtil.SetLabel(this.label_SeasonRecordTab, 911011, null);
        UIUtil.SetLabel(this.label_SeasonMissionTab, 911012, null);
    }

    public override void Clear()
    {
        base.Clear();
    }

    private bool Initialize()
    {
        return true;
    }

    public void OnClickSeasonInfoTab()
    {
        // Only the info tab plays the menu-select sound here.
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        OnChangePage(SeasonMainScene.Page.MainInfo);
    }

    public void OnClickSeasonRecordTab()
    {
        OnChangePage(SeasonMainScene.Page.Record);
    }

    public void OnClickSeasonMissionTab()
    {
        OnChangePage(SeasonMainScene.Page.Mission);
    }

    public void OnChangePage(SeasonMainScene.Page selPage)
    {
        Debug.LogFormat("[SEASON] change main page({0})", selPage.ToString());
        if (onChangePage != null)
        {
            onChangePage(selPage, false);
        }
    }

    public void ActivePage(SeasonMainScene.Page page)
    {
        // Indexes the toggles by the Page value, so it expects MainInfo, Record or Mission, and
        // the toggles must be ordered to match.
        var tabUI = uiToggleTab[(int)page];
        if (tabUI != null)
        {
            tabUI.value = true;
        }
    }

    // ..end
}
