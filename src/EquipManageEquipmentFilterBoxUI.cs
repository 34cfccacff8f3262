/*
 * Popup box that lists equipment filter choices and reports the one picked. Init gathers the child
 * filter items, wires each item's click to OnClickFilter, and starts the box hidden. Apply shows
 * the box and lets every item mark itself against the current filter. A click forwards the type
 * through onClickEquipmentFilter and then closes the box, which fires onCloseEvent.
 */
using UnityEngine;
using System.Collections.Generic;
using TeamManage.Equip;

public class EquipManageEquipmentFilterBoxUI : UIBase
{
    public delegate void dgOnClickEquipmentFilter(EquipFilterType type);

    public dgOnUIEvent onCloseEvent;

    public dgOnClickEquipmentFilter onClickEquipmentFilter;

    // Private fields ---------------------------------------------------------
    List<EquipManageEquipmentFilterItem> listFilterItem;

    // Init & Clear -----------------------------------------------------------
    public override void Init()
    {
        base.Init();

        // Must run before Apply, which reads listFilterItem without a null check.
        FindFilterItem();

        // Closing during Init also invokes onCloseEvent if a handler is already set.
        CloseFilterUI();
    }

    public override void Clear()
    {
        base.Clear();
    }
    // Apply ---------------------------------------------------------------

    public void Apply(EquipFilterType filterType)
    {
        OpenFilterUI();

        if (0 < listFilterItem.Count)
        {
            foreach (EquipManageEquipmentFilterItem item in listFilterItem)
            {
                item.Apply(filterType);
            }
        }
    }

    // Private methods --------------------------------------------------------
    void FindFilterItem()
    {
        // The list is created only on first use; the search then fills it with the item components
        // found under this transform.
        if (listFilterItem == null)
        {
            listFilterItem = new List<EquipManageEquipmentFilterItem>();
        }
     
        GameObjectUtil.FindChildInComponents<EquipManageEquipmentFilterItem>(this.transform, listFilterItem);

        if (0 < listFilterItem.Count)
        {
            foreach (EquipManageEquipmentFilterItem item in listFilterItem)
            {
                item.Init();
                // Routes each item's click back into this box so it can forward the type and then
                // close.
                item.onClickFilter = OnClickFilter;
            }
        }
    }

    void OpenFilterUI()
    {
        SetActive(true);
    }

    public void CloseFilterUI()
    {
        if (onCloseEvent != null)
        {
            onCloseEvent.Invoke();
        }

        SetActive(false);
    }

    /// <summary>
    /// The listener is invoked before CloseFilterUI, so onClickEquipmentFilter fires ahead of
    /// onCloseEvent.
    /// </summary>
    void OnClickFilter(EquipFilterType filterType)
    {
        if (onClickEquipmentFilter != null)
        {
            onClickEquipmentFilter.Invoke(filterType);
        }

        CloseFilterUI();
    }
}
