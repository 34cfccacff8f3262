/*
 * Popup box for choosing a roster. Init gathers the roster items, wires their clicks to OnFilter
 * and hides the box. Apply shows the box and marks the item that matches the current roster. A
 * pick only forwards the roster through onClickPlayerRoster and does not close the box, so closing
 * goes through CloseRosterUI. Clear empties and drops the item list, so Init must run again before
 * Apply.
 */
using UnityEngine;
using System.Collections.Generic;
using TeamManage.Equip;

public class EquipManagePlayerRosterBoxUI : UIBase
{
    public delegate void dgOnClickPlayerRoster(RosterType rosterType);

    public dgOnUIEvent onCloseEvent;

    public dgOnClickPlayerRoster onClickPlayerRoster;

    // Private fields ---------------------------------------------------------
    List<EquipManagePlayerRosterItem> listRosterItem;

    // Init & Clear -----------------------------------------------------------
    public override void Init()
    {
        base.Init();

        FindRosterItem();

        CloseRosterUI();
    }

    void FindRosterItem()
    {
        if (listRosterItem == null)
        {
            listRosterItem = new List<EquipManagePlayerRosterItem>();
        }

        GameObjectUtil.FindChildInComponents<EquipManagePlayerRosterItem>(this.transform, listRosterItem);

        if (0 < listRosterItem.Count)
        {
            foreach (EquipManagePlayerRosterItem item in listRosterItem)
            {
                item.Init();
                // OnFilter passes the clicked roster on without hiding the box.
                item.onClickRoster = OnFilter;
            }
        }
    }

    public override void Clear()
    {
        // The list is set to null here, so Apply after Clear needs a fresh Init.
        listRosterItem.Clear();
        listRosterItem = null;

        base.Clear();
    }
    // Apply ------------------------------------------------------------------
    public void Apply(RosterType rosterType)
    {
        OpenRosterUI();

        if (0 < listRosterItem.Count)
        {
            foreach (EquipManagePlayerRosterItem item in listRosterItem)
            {
                item.Apply(rosterType);
            }
        }
    }

    // Private methods --------------------------------------------------------

    void OpenRosterUI()
    {
        SetActive(true);
    }

    /// <summary>
    /// Raises onCloseEvent before hiding on every call, with no check that the box was open.
    /// </summary>
    public void CloseRosterUI()
    {
        if (onCloseEvent != null)
        {
            onCloseEvent.Invoke();
        }

        SetActive(false);
    }

    /// <summary>
    /// There is no CloseRosterUI call here, so a pick does not raise onCloseEvent and the box stays
    /// open.
    /// </summary>
    void OnFilter(RosterType rosterType)
    {
        if (onClickPlayerRoster != null)
        {
            onClickPlayerRoster.Invoke(rosterType);
        }
    }
}
