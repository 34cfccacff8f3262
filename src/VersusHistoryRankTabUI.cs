/*
 * Drives a strip of five toggle tabs, one per rank kind. Their button handlers pass the kind as an
 * int through onChangeRankTab. Apply records the kind being shown and recolors the titles so that
 * only the matching tab is highlighted and turned on. A click on the kind already shown, or while
 * this component is disabled, is dropped after the select sound plays.
 */
using UnityEngine;

/// <summary>
///  탭 UI
/// </summary>
public class VersusHistoryRankTabUI : UIBase
{
    public dgOnIndexEvent onChangeRankTab;
    [SerializeField]
    private UIToggle[] uiToggleTab = null;

    [SerializeField]
    private UILabel[] uiToggleTitle = null;

    /// <summary>
    /// Holds an eRankKind value as an int and changes only through Apply, so clicks are compared
    /// against the last applied kind.
    /// </summary>
    private int currentTab;

    public override void Init()
    {
        base.Init();

        SetTitleTabText();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(Versus.eRankKind eKind)
    {
        currentTab = (int)eKind;
        SetTitleColor(eKind);
    }

    private void SetTitleTabText()
    {
        SetTitleLabel(uiToggleTitle[0], 912026);    // 명예 랭킹
        SetTitleLabel(uiToggleTitle[1], 912027);    // 명예 등급
        SetTitleLabel(uiToggleTitle[2], 912028);    // 최대 연승
        SetTitleLabel(uiToggleTitle[3], 912029);    // 팀 홈런왕
        SetTitleLabel(uiToggleTitle[4], 912030);    // 팀 탈삼진왕
    }

    private void SetTitleLabel(UILabel ui, int stringID)
    {
        UIUtil.SetLabel(ui, stringID);
    }

    private void SetTitleColor(Versus.eRankKind eKind)
    {
        for (int i = 0; i < uiToggleTitle.Length; i++)
        {
            // The kind maps to a fixed tab index from 0 to 4. Any other kind falls back to 0,
            // which highlights the first tab.
            int index = 0;
            switch (eKind)
            {
                case Versus.eRankKind.UserRank:
                    index = 0;
                    break;
                case Versus.eRankKind.UserClass:
                    index = 1;
                    break;
                case Versus.eRankKind.MaxSuccessive:
                    index = 2;
                    break;
                case Versus.eRankKind.HomeRun:
                    index = 3;
                    break;
                case Versus.eRankKind.StrikeOut:
                    index = 4;
                    break;
            }

            UIColor color = CustomColor.Color_10;
            if (index == i)
            {
                color = CustomColor.Color_20;
            }

            uiToggleTitle[i].color = (Color)color;

            // Only the highlighted tab's toggle is switched on. The other toggles are not set to
            // false here.
            if ((Color)CustomColor.Color_20 == uiToggleTitle[i].color)
            {
                uiToggleTab[i].value = true;
            }
        }
    }

    public void OnClickUserRankTab()
    {
        OnChangeTab((int)Versus.eRankKind.UserRank);
    }

    public void OnClickGradeTab()
    {
        OnChangeTab((int)Versus.eRankKind.UserClass);
    }

    public void OnClickMaxStreakTab()
    {
        OnChangeTab((int)Versus.eRankKind.MaxSuccessive);
    }

    public void OnClickTeamHomerunTab()
    {
        OnChangeTab((int)Versus.eRankKind.HomeRun);
    }

    public void OnClickTeamStrikeOutTab()
    {
        OnChangeTab((int)Versus.eRankKind.StrikeOut);
    }

    private void OnChangeTab(int tab)
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        // The sound has already played, so even ignored clicks are audible.
        if (false == enabled)
        {
            return;
        }

        // Because currentTab only changes in Apply, repeated clicks on another tab keep firing
        // until Apply runs.
        if (currentTab == tab)
        {
            return;
        }

        if (onChangeRankTab != null)
            onChangeRankTab(tab);
    }
}
