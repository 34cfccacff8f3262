/*
 * Tab bar with two toggles for enchant and combine. Clicks raise onChangeTab only when the tab
 * really changes, while Apply moves the toggle without raising it.
 */
using UnityEngine;

public class EquipUpgradeTabUI : UIBase
{
    public dgOnIndexEvent onChangeTab;

    #region member

    [SerializeField]
    UIToggleEx[] uiToggleTab;

    [SerializeField]
    UILabel[] uiToggleTitle;

    /// <summary>
    /// Starts on enchant, matching the screen's initial tab.
    /// </summary>
    int currentTab = (int)EquipUpgradeSceneUI.UpgradeUI.EnchantUI;

    #endregion member

    #region public - method
    public override void Init()
    {
        base.Init();
        SetTitleTabText();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(EquipUpgradeSceneUI.UpgradeUI eKind)
    {
        currentTab = (int)eKind;

        if (uiToggleTab != null)
        {
            // The toggle index is the enum value minus one: EnchantUI (1) uses toggle 0 and
            // CombineUI (2) uses toggle 1. A toggle that is already on is left alone.
            if (uiToggleTab[(int)eKind - 1].value)
            {
                return;
            }
            uiToggleTab[(int)eKind - 1].value = true;
        }
    }
    #endregion public - method

    #region private - method
    private void SetTitleTabText()
    {
        SetTitleLabel(uiToggleTitle[0], 929147);
        SetTitleLabel(uiToggleTitle[1], 929148);
    }

    private void SetTitleLabel(UILabel ui, int stringID)
    {
        UIUtil.SetLabel(ui, stringID);
    }

    #region events

    public void OnClickEnchantTab()
    {
        OnChangeTab((int)EquipUpgradeSceneUI.UpgradeUI.EnchantUI);
    }

    public void OnClickCombineTab()
    {
        OnChangeTab((int)EquipUpgradeSceneUI.UpgradeUI.CombineUI);
    }

    private void OnChangeTab(int tab)
    {
        // The sound plays even when the click is then ignored because the component is disabled or
        // the tab is unchanged.
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (!enabled)
            return;

        if (currentTab == tab)
            return;

        currentTab = tab;

        if (onChangeTab != null)
        {
            onChangeTab(tab);
        }
    }
    #endregion events
    #endregion private - method
}
