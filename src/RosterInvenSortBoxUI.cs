/*
 * A sort option popup for the inventory list. Init collects every RosterPlayerSortItem child,
 * routes its clicks to OnSort, and tries to close the popup. Apply opens the popup and marks the
 * current sort type on every item. A chosen sort goes to onClickSort with a false flag, and then
 * the popup closes.
 */
using UnityEngine;
using System.Collections.Generic;


//  팀 관리 - 인벤 리스트 정렬
public class RosterInvenSortBoxUI : UIBase
{
    public TeamManage.Roster.dgOnClickPlayerSort     onClickSort;
    public dgOnUIEvent                                onCloseEvent;



    private List<RosterPlayerSortItem>    listSortItem;



    public override void    Init()
    {
        base.Init();

        FindSortItem();
        // Hides the popup only if onCloseEvent is already set and the popup is active.
        CloseSortUI();
    }
    public override void    Clear()
    {
        base.Clear();
    }

    public void             Apply(TeamManage.Roster.PlayerSortType sortType)
    {
        OpenSortUI();

        // Needs Init to have run first, because listSortItem is only created in FindSortItem.
        if (0 < listSortItem.Count)
            foreach (RosterPlayerSortItem ctrlr in listSortItem)
                ctrlr.Apply(sortType);
    }


    // 소트 아이템 찾기
    private void            FindSortItem()
    {
        if (null == listSortItem)
            listSortItem    = new List<RosterPlayerSortItem>();

        GameObjectUtil.FindChildInComponents<RosterPlayerSortItem>(transform, listSortItem);

        if (0 < listSortItem.Count)
            foreach (RosterPlayerSortItem ctrlr in listSortItem)
            {
                ctrlr.Init();
                ctrlr.onClickSort = OnSort;
            }
    }

    // 소트 열기
    private void            OpenSortUI()
    {
        SetActive(true);
    }
    // 소트 닫기
    public void             CloseSortUI()
    {
        // With no close handler, or with the popup already hidden, this neither notifies nor
        // hides.
        if (null != onCloseEvent)
            if (true == isActive)
            {
                onCloseEvent();
                SetActive(false);
            }
    }



    private void            OnSort(TeamManage.Roster.PlayerSortType sortType)
    {
        // The callback is notified before the popup is hidden.
        if (null != onClickSort)
            onClickSort(sortType, false);
        CloseSortUI();
    }
}
