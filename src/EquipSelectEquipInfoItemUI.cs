/*
 * One row of the equipment selection list: it shows an item's first added stat, its experience
 * percent and its item icon, plus a selection highlight and a press-and-hold tooltip. Apply stores
 * the item, clears the highlight and fills the row. The container then calls SetSelected to
 * highlight the row whose item matches the current selection. A click sends the stored item
 * through onSelectEquip unless a tooltip press is in progress.
 */
using UnityEngine;
using System;
using Manage;

// ==================================================================================
// PlayerEquipView - Equip Select Equip Info ItemUI
// ----------------------------------------------------------------------------------
public class EquipSelectEquipInfoItemUI : UIBase
{
    #region ==================== VARIABLE

    /// <summary>
    /// Called with this row's item on click. The list container in EquipSelectEquipInfosWrapItemsUI
    /// assigns it to its own forwarding method.
    /// </summary>
    public  Action<EquipBase>           onSelectEquip = null;               // 장비 선택 시도

    [SerializeField]
    private Unit.ItemUnitUI             uiItemUnit = null;                  // 아이템 유닛
    [SerializeField]
    private UILabel                     label_EquipExp = null;    // 라벨- 장비 경험치
    [SerializeField]
    private UILabel                     label_EquipStat = null;   // 라벨- 장비 능력치
    [SerializeField]
    private UISprite                    sprite_SelectedBG = null; // 스프라이트- 선택된 배경
    [SerializeField]
    private GameObject                  goRootTooltip = null;     // ROOT TOOLTIP

    #endregion ------------------- VARIABLE


    #region ==================== PROPERTY

    /// <summary>
    /// Set by Apply even when null. The derived properties below then return null or 0 instead of
    /// throwing.
    /// </summary>
    public EquipBase    equipBase { get; private set; }                                 // 장비 정보
    public ItemTBLData  itemData { get { return (equipBase == null) ? null : equipBase.itemData; } }
    public PlayerEquipData equipData { get { return (equipBase == null) ? null : equipBase.equipData; } }
    public int          uID { get { return (equipBase == null) ? 0 : equipBase.uniqueID; } }
    public int          itemID { get { return (equipBase == null) ? 0 : equipBase.itemID; } }
    public bool         isValid { get { return (equipBase != null && equipBase.isValid ); } }
    /// <summary>
    /// True from OnPressEquipTooltip until OnReleaseEquipTooltip. While it is true,
    /// OnClickEquipSelect returns without playing a sound or raising the callback.
    /// </summary>
    public bool         isPress;
    #endregion ------------------- PROPERTY

    #region ==================== APPLY / SET SELECT

    // --------------------------------------------------------------------
    // Reset
    // --------------------------------------------------------------------
    public void Reset()
    {
        UIUtil.SetActive(sprite_SelectedBG, false);
    }

    // --------------------------------------------------------------------
    // Apply
    // --------------------------------------------------------------------
    public void Apply(EquipBase _eqBase)
    {
        // The highlight is cleared first, so a reused row never keeps the highlight from its
        // previous item.
        Reset();

        equipBase = _eqBase;
        // A null item is still stored, so uID and itemID become 0. The error is logged and the
        // row's labels and icon are left as they were.
        if(null == _eqBase )
        {
            Debug.LogError("[EquipmentListItem] Initalize ERROR ");
            return;
        }

        SetItem();
        // Also clears isPress, so a row refilled while a press is held accepts clicks again.
        OnReleaseEquipTooltip();        // 툴팁 켜진 채로 스크롤 하면 끄기
    }

    // --------------------------------------------------------------------
    // SetItem
    // --------------------------------------------------------------------
    private void SetItem()
    {
        // Only the first entry of addStat is shown, so the row needs the list to have at least one
        // entry.
        if (equipBase != null && equipBase.isValid )
        {
            // 장비 능력치
            string text = string.Format("{0} +{1}", Manage.Utility.GetAddStatName(equipBase.equipData.addStat[0].statType),
                                equipBase.equipData.addStat[0].statValue);
            UIUtil.SetLabel(label_EquipStat, text);
            // 장비 경험치
            UIUtil.SetLabel(label_EquipExp, string.Format("{0}%", equipBase.expPrecent));
            // 아이템 UNIT
            if (null != uiItemUnit)
            {
                uiItemUnit.SetToolTip(Singleton<ItemToolTip>.Inst);
                uiItemUnit.SetViewer(new Unit.ItemUnitUI.Viewer(true, true));
                uiItemUnit.SetItemIconPrefab(new UIResc(AppResc.uiItemIconCMK64));
                // The icon is built for this item's id with a count of 1.
                uiItemUnit.Apply(new ItemUnit(itemID, 1));
            }
        }
        else
        {
            Debug.LogErrorFormat("[ EquipmentListItem Initalize ERROR ] DATA UID : {0}   EQUIPMENT ID : {1}", equipBase.uniqueID, equipBase.itemEffValue);
            return;
        }
    }

    // ================================================================
    // SetSelected
    // ================================================================
    public void SetSelected(PlayerEquipManage.SetInfo setInfo)
    {
        if(isValid)
        {
            // Highlights only when the selection holds an item equal to this row's item. An
            // invalid row is left as it is, which after Apply means not highlighted.
            SetSelected( null != setInfo.equipBase && equipBase.Equals(setInfo.equipBase) );
        }        
    }
    public void SetSelected(EquipUpgrade.SetInfo setInfo)
    {
        SetSelected(setInfo.IsEqurls(equipBase));        
    }
    public void SetSelected(bool bActive)
    {
        UIUtil.SetActive(sprite_SelectedBG, bActive);        
    }

    #endregion ------------------- APPLY / SET SELECT

    #region ==================== EVENT

    // --------------------------------------------------------------------
    // OnClickEquipSelect
    // --------------------------------------------------------------------
    public void OnClickEquipSelect()
    {
        if (isPress) return;
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (onSelectEquip != null)
        {
            onSelectEquip(equipBase);
        }
    }

    // --------------------------------------------------------------------
    // OnPressEquipTooltip
    // --------------------------------------------------------------------
    public void OnPressEquipTooltip()
    {
        if ( null != uiItemUnit )
        {
            uiItemUnit.OnShowToolTip(goRootTooltip);
            isPress = true;
        }
    }

    // --------------------------------------------------------------------
    // OnReleaseEquipTooltip
    // --------------------------------------------------------------------
    public void OnReleaseEquipTooltip()
    {
        if (null != uiItemUnit)
        {
            uiItemUnit.OnHideToolTip();
            isPress = false;
        }
    }

    #endregion ------------------- EVENT
}
