/*
 * Holds a fixed set of list rows, one per serialized root object, and shows a page of equipment in
 * them. Init creates a row under each root and points each row's selection callback at
 * OnSelectEquip, which passes the item on to this component's own onSelectEquip. Apply indexes the
 * rows Init built, so Init must run first. Apply hides every row, then fills as many as both the
 * data and the slots allow. SetSelected passes the current selection to every row, including
 * hidden ones.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// ==================================================================================
// PlayerEquipView - Select Equip Info WrapItems UI - (장비 강화, 초월, 장착 시간 .. )
// ----------------------------------------------------------------------------------
public class EquipSelectEquipInfosWrapItemsUI : UIBase
{
    #region ==================== VARIABLE

    public Action<EquipBase> onSelectEquip = null;          // 장비 선택 시도

    [SerializeField]
    GameObject[]                    object_ItemRoots = null;
    [SerializeField]
    private UIGrid                  uiGrid = null;                      // 그리드

    [SerializeField]
    private UIBase                  itemPrefab = null;                  // 장비 선택 정보 아이템 Prefab
    private List<EquipSelectEquipInfoItemUI> itemEquipInfos = null;     // 장비 선택 정보 아이템

    #endregion ------------------- VARIABLE

    #region ==================== PROPERTY
    /// <summary>
    /// Number of slots, equal to the number of roots; 0 when none are assigned.
    /// </summary>
    public int slotCount { get { return (null != object_ItemRoots) ? object_ItemRoots.Length : 0 ; } }
    #endregion ------------------- PROPERTY

    #region ==================== UIBase virtual

    // --------------------------------------------------------------------
    // Init
    // --------------------------------------------------------------------
    public override void Init()
    {
        base.Init();
        // --------------------------------------------------------
        if (null == itemEquipInfos)
        {
            itemEquipInfos = new List<EquipSelectEquipInfoItemUI>();
        }

        if (null != object_ItemRoots && 0 < object_ItemRoots.Length)
        {
            for (int i = 0; i < object_ItemRoots.Length; i++)                
            {
                // 재사용 
                EquipSelectEquipInfoItemUI equipInfoItemUI = UIUtil.GetPrefab<EquipSelectEquipInfoItemUI>(object_ItemRoots[i], new UIResc(itemPrefab));
                // A root that yields no row component is skipped and gets no callback.
                if(null != equipInfoItemUI)
                {
                    equipInfoItemUI.onSelectEquip = this.OnSelectEquip;
                    itemEquipInfos.Add(equipInfoItemUI);
                }
            }
        }
    }

    #endregion ------------------- UIBase virtual

    #region ==================== APPLY / SET SELECT

    // --------------------------------------------------------------------
    // Apply
    // [CHECK] uiGrid 는 따로 설정하지 않아도 OK!
    // --------------------------------------------------------------------
    public void Apply(List<EquipBase> lstData)
    {
        Reset();

        int dataCount = (null == lstData) ? 0 : lstData.Count;
        // Example: 7 items and 5 slots fill rows 0 to 4 and leave out the last 2 items. 3 items
        // fill rows 0 to 2, and rows 3 and 4 stay hidden from Reset.
        int setCount = Mathf.Min(dataCount, slotCount);
        if (0 < setCount)
        {
            
            for (int i = 0; i < setCount; ++i)
            {
                // The row is switched on before Apply, so it is active when it is filled.
                itemEquipInfos[i].SetActive(true);
                itemEquipInfos[i].Apply(lstData[i]);
            }            
        }
    }

    // --------------------------------------------------------------------
    // Reset
    // --------------------------------------------------------------------
    public void Reset()
    {
        if (null != itemEquipInfos && 0 < itemEquipInfos.Count)
        {
            foreach (EquipSelectEquipInfoItemUI info in itemEquipInfos)
            {
                info.SetActive(false);
            }
        }
    }

    // ================================================================
    // SetSelected
    // ================================================================
    public void SetSelected(PlayerEquipManage.SetInfo setInfo)
    {
        if (null != itemEquipInfos && 0 < itemEquipInfos.Count)
        {
            foreach (EquipSelectEquipInfoItemUI info in itemEquipInfos)
            {
                info.SetSelected(setInfo);
            }
        }
    }
    public void SetSelected(EquipUpgrade.SetInfo setInfo)
    {
        if (null != itemEquipInfos && 0 < itemEquipInfos.Count)
        {
            foreach (EquipSelectEquipInfoItemUI info in itemEquipInfos)
            {
                info.SetSelected(setInfo);
            }
        }
    }

    #endregion ------------------- APPLY / SET SELECT

    #region ==================== EVENT

    // --------------------------------------------------------------------
    // 장비 선택 이벤트
    // --------------------------------------------------------------------
    public void OnSelectEquip(EquipBase eqListData)
    {
        if ( null != onSelectEquip )
        {
            onSelectEquip(eqListData);
        }
    }

    #endregion ------------------- EVENT
}
