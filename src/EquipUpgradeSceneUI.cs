/*
 * Owns the upgrade screen's three child panels: a tab bar, an enchant panel and a combine panel,
 * held in base slots 0 to 2 by their UpgradeUI values. A tab change switches which panel is
 * visible and refreshes it. The panels' button events are relayed outward through the three public
 * actions, which the scene fills. Apply and Refresh always return the screen to the enchant tab.
 */
using static Net.GProtocol;
using System;
using System.Collections.Generic;
using UnityEngine;

public class EquipUpgradeSceneUI : UIManager
{
    #region member
    /// <summary>
    /// Values double as base slot indexes, and Max (3) is the slot count.
    /// </summary>
    public enum UpgradeUI
    {
        TabUI, //  0
        EnchantUI, // 1
        CombineUI, //2
        Max
    }

    private EquipUpgradeTabUI uiTab;

    private EquipEnchantUI uiEquipEnchant;
    private EquipCombineUI uiEquipCombine;
    #endregion member

    /// <summary>
    /// While an action is null, its event is dropped.
    /// </summary>
    public Action<List<int>> onClickCombine;
    public Action<int, List<int>, List<ItemData>> onClickExpup;
    public Action<int, List<TranscendItemInfo>> onEquipTranscend;

    #region public - method
    public override void Init()
    {
        // Allocates Max slots before the Active calls below place panels at indexes 0 to 2.
        NewBases((int)UpgradeUI.Max);
        base.Init();

        uiTab = Active<EquipUpgradeTabUI>((int)UpgradeUI.TabUI, new UIResc("EquipUpgradeTabUI"), null, true, false);
        if (uiTab != null)
        {
            uiTab.onChangeTab = OnChangeTab;
        }

        uiEquipEnchant = Active<EquipEnchantUI>((int)UpgradeUI.EnchantUI, new UIResc("EquipEnchantUI"), null, true, false);
        if (uiEquipEnchant != null)
        {
            uiEquipEnchant.SetActive(true);
            uiEquipEnchant.Apply();

            uiEquipEnchant.onEquipExpup = OnEquipExpup;
            uiEquipEnchant.onEquipTransend = OnEquipTranscend;
        }

        // Combine starts hidden; the OnChangeTab call at the end settles visibility either way.
        uiEquipCombine = Active<EquipCombineUI>((int)UpgradeUI.CombineUI, new UIResc("EquipCombineUI"), null, true, false);
        if (uiEquipCombine != null)
        {
            uiEquipCombine.SetActive(false);
            uiEquipCombine.Apply();

            uiEquipCombine.onClickCombine = OnClickCombine;
        }

        OnChangeTab((int)UpgradeUI.EnchantUI);
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply()
    {
        // Switches to enchant first, so Refresh, which calls this method, also resets the tab.
        OnChangeTab((int)UpgradeUI.EnchantUI);

        if (uiEquipEnchant != null)
        {
            uiEquipEnchant.Apply();
        }

        if (uiEquipCombine != null)
        {
            uiEquipCombine.Apply();
        }
    }

    public void Refresh()
    {
        Apply();
    }

    public void OnCombinePlay(EquipBase equipData)
    {
        if (uiEquipCombine != null)
        {
            uiEquipCombine.OnCombinePlay(equipData);
        }
    }


    #region events
    /// <summary>
    /// Shows enchant only for EnchantUI and combine only for CombineUI, then refreshes the panel
    /// for any tab other than EnchantUI. Example: tab 2 hides enchant, shows combine, moves the
    /// toggle and refreshes combine; tab 0 hides both and still refreshes combine.
    /// </summary>
    private void OnChangeTab(int tab)
    {
        uiEquipEnchant.SetActive((int)UpgradeUI.EnchantUI == tab);
        uiEquipCombine.SetActive((int)UpgradeUI.CombineUI == tab);

        if (uiTab != null)
        {
            uiTab.Apply((UpgradeUI)tab);
        }

        if (UpgradeUI.EnchantUI == (UpgradeUI)tab)
        {
            uiEquipEnchant.Refresh();
        }
        else
        {
            uiEquipCombine.Refresh();
        }
    }

    private void OnClickCombine(List<int> uIDs)
    {
        if (onClickCombine != null)
        {
            onClickCombine(uIDs);
        }
    }

    private void OnEquipExpup(int eqUID, List<int> matEquipUIDs, List<ItemData> itemDatas)
    {
        if (onClickExpup != null)
        {
            onClickExpup(eqUID, matEquipUIDs, itemDatas);
        }
    }

    private void OnEquipTranscend(int eqUID, List<TranscendItemInfo> matItemList)
    {
        if (onEquipTranscend != null)
        {
            onEquipTranscend(eqUID, matItemList);
        }
    }
    #endregion events
    #endregion public - method
}
