/*
 * Popup box for filtering players by position. Init collects the EquipManagePlayerFilterItem
 * children, wires their clicks to OnFilter and hides the box. Apply opens it and lets each item
 * mark itself against the current filter. A pick is forwarded through onClickPlayerFilter, then
 * the box closes and fires onCloseEvent. Clear empties and drops the item list, unlike the
 * equipment boxes.
 */
using UnityEngine;
using System.Collections.Generic;
using TeamManage.Equip;

public class EquipManagePlayerFilterBoxUI : UIBase
{
    public delegate void dgOnClickPlayerFilter(PlayerFilterType filterType);

    public dgOnUIEvent onCloseEvent;

    public dgOnClickPlayerFilter onClickPlayerFilter;

    // Private fields ---------------------------------------------------------
    List<EquipManagePlayerFilterItem> listFilterItem;

    // Init & Clear -----------------------------------------------------------
    public override void Init()
    {
        base.Init();

        FindFilterItem();

        CloseFilterUI();
    }

    public override void Clear()
    {
        // The list is emptied and set to null, so Apply after Clear needs Init to run again;
        // FindFilterItem then rebuilds the list.
        listFilterItem.Clear();
        listFilterItem = null;

        base.Clear();
    }
    // Apply ------------------------------------------------------------------
    public void Apply(PlayerFilterType filterType)
    {
        OpenFilterUI();

        if (0 < listFilterItem.Count)
        {
            foreach (EquipManagePlayerFilterItem item in listFilterItem)
            {
                item.Apply(filterType);
            }
        }
    }

    // Private methods --------------------------------------------------------
    void FindFilterItem()
    {
        if (listFilterItem == null)
        {
            listFilterItem = new List<EquipManagePlayerFilterItem>();
        }

        GameObjectUtil.FindChildInComponents<EquipManagePlayerFilterItem>(this.transform, listFilterItem);

        if (0 < listFilterItem.Count)
        {
            foreach (EquipManagePlayerFilterItem item in listFilterItem)
            {
                item.Init();
                // OnFilter both reports the chosen position and closes the box.
                item.onClickFilter = OnFilter;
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
    /// The listener runs first and the close second, so onClickPlayerFilter fires before
    /// onCloseEvent.
    /// </summary>
    void OnFilter(PlayerFilterType filterType)
    {
        if (onClickPlayerFilter != null)
        {
            onClickPlayerFilter.Invoke(filterType);
        }

        CloseFilterUI();
    }
}
