/*
 * Popup box listing player sort choices. Init finds the sort items, points each item's onClickSort
 * at OnSort and hides the box. Apply opens it and lets every item mark itself against the current
 * sort. A pick goes out through onClickPlayerSort, then the box closes and raises onCloseEvent.
 */
using UnityEngine;
using System.Collections.Generic;
using TeamManage.Equip;

public class EquipManagePlayerSortBoxUI : UIBase
{
    public delegate void dgOnClickPlayerSort(PlayerSortType type);

    public dgOnUIEvent onCloseEvent;

    public dgOnClickPlayerSort onClickPlayerSort;

    // Private fields ---------------------------------------------------------
    List<EquipManagePlayerSortItem> listSortItem;

    // Init & Clear -----------------------------------------------------------
    public override void Init()
    {
        base.Init();

        // Must come before Apply, which dereferences listSortItem.
        FindSortItem();

        // Starting hidden also raises onCloseEvent if a handler is already assigned.
        CloseSortUI();
    }

    public override void Clear()
    {
        base.Clear();
    }
    // Apply ------------------------------------------------------------------

    public void Apply(PlayerSortType sortType)
    {
        OpenSortUI();

        if (0 < listSortItem.Count)
        {
            foreach (EquipManagePlayerSortItem item in listSortItem)
            {
                item.Apply(sortType);
            }
        }
    }

    // Private methods --------------------------------------------------------
    void FindSortItem()
    {
        if (listSortItem == null)
        {
            listSortItem = new List<EquipManagePlayerSortItem>();
        }
       

        GameObjectUtil.FindChildInComponents<EquipManagePlayerSortItem>(this.transform, listSortItem);

        if (0 < listSortItem.Count)
        {
            foreach (EquipManagePlayerSortItem item in listSortItem)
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

    public void CloseSortUI()
    {
        if (onCloseEvent != null)
        {
            onCloseEvent.Invoke();
        }

        SetActive(false);
    }

    /// <summary>
    /// The listener runs first, then the close, so the sort change is reported before onCloseEvent
    /// fires.
    /// </summary>
    void OnSort(PlayerSortType sortType)
    {
        if (onClickPlayerSort != null)
        {
            onClickPlayerSort.Invoke(sortType);
        }

        CloseSortUI();
    }
}
