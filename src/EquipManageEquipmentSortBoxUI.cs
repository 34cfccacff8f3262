/*
 * Popup box listing equipment sort choices, built the same way as the equipment filter box. Init
 * finds the sort items under this transform, points their onClickSort at OnSort and hides the box.
 * Apply opens it and lets every item mark itself against the current sort. A pick goes out through
 * onClickEquipmentSort, then the box closes and raises onCloseEvent.
 */
using UnityEngine;
using System.Collections.Generic;
using TeamManage.Equip;

public class EquipManageEquipmentSortBoxUI : UIBase
{
    public delegate void dgOnClickEquipmentSort(EquipSortType type);

    public dgOnUIEvent onCloseEvent;

    public dgOnClickEquipmentSort onClickEquipmentSort;

    // Event fields -----------------------------------------------------------
    public System.Action<EquipSortType> onSortType;

    // Private fields ---------------------------------------------------------
    List<EquipManageEquipmentSortItem> listSortItem;

    // Init & Clear -----------------------------------------------------------
    public override void Init()
    {
        base.Init();

        // Builds listSortItem, which Apply dereferences, so Init must come before Apply.
        FindSortItem();

        CloseSortUI();
    }

    public override void Clear()
    {
        base.Clear();
    }
    // Apply ------------------------------------------------------------------
    public void Apply(EquipSortType sortType)
    {
        OpenSortUI();

        // Each item decides for itself whether it matches sortType, so every item is refreshed,
        // not just the newly chosen one.
        if (0 < listSortItem.Count)
        {
            foreach (EquipManageEquipmentSortItem item in listSortItem)
            {
                item.Apply(sortType);
            }
        }
    }

    // Private methods --------------------------------------------------------
    void FindSortItem()
    {
        // The list is created once and then filled by the child search.
        if (listSortItem == null)
        {
            listSortItem = new List<EquipManageEquipmentSortItem>();
        }

        GameObjectUtil.FindChildInComponents<EquipManageEquipmentSortItem>(this.transform, listSortItem);

        if (0 < listSortItem.Count)
        {
            foreach (EquipManageEquipmentSortItem item in listSortItem)
            {
                item.Init();
                item.onClickSort = OnSort;
            }
        }
    }

    void OpenSortUI()
    {
        SetActive(true);
    }

    /// <summary>
    /// Public so callers can dismiss the box. It raises onCloseEvent before hiding on every call,
    /// even when the box is already hidden.
    /// </summary>
    public void CloseSortUI()
    {
        if (onCloseEvent != null)
        {
            onCloseEvent.Invoke();
        }

        SetActive(false);
    }

    /// <summary>
    /// Callback first, then close, so onClickEquipmentSort fires before onCloseEvent.
    /// </summary>
    void OnSort(EquipSortType sortType)
    {
        if (onClickEquipmentSort != null)
        {
            onClickEquipmentSort.Invoke(sortType);
        }

        CloseSortUI();
    }
}
