/*
 * A popup of position filter buttons for roster and inventory lists. Init collects every
 * PositionFilterItem child, routes its clicks to OnFilter, and then tries to close the popup.
 * Apply opens the popup, shows only the content group matching the given group index, and marks
 * the current filter on every item. A chosen filter, whether from an item or from one of the
 * OnClick_ button handlers, goes to onClickFilter, and then the popup closes.
 */
using UnityEngine;
using System.Collections.Generic;


//  팀 관리 - 라인업 / 인벤 리스트 포지션 필터
public class PositionFilterBoxUI : UIBase
{
    /// <summary>
    /// Receives the chosen PositionFilterType together with a false flag, before the popup closes.
    /// </summary>
    public TeamManage.Roster.dgOnClickPlayerFilter    onClickFilter;
    public dgOnUIEvent                                onCloseEvent;



    [SerializeField]
    private GameObject[]    goFilterContents;



    /// <summary>
    /// Filled by FindFilterItem during Init. Apply reads it without a null check, so Init must run
    /// first.
    /// </summary>
    private List<PositionFilterItem>    listFilterItem;



    public override void    Init()
    {
        base.Init();

        FindFilterItem();
        // CloseFiterUI hides the popup only when onCloseEvent is set and the popup is active. If
        // no close handler is assigned yet at Init, the popup keeps its current visibility.
        CloseFiterUI();     // 필터창 닫기
    }
    public override void    Clear()
    {
        base.Clear();
    }


    // 필터 버튼 찾기
    private void        FindFilterItem()
    {
        // Created only on the first call. The child lookup below fills this same list.
        if (null == listFilterItem)
            listFilterItem  = new List<PositionFilterItem>();

        GameObjectUtil.FindChildInComponents<PositionFilterItem>(transform, listFilterItem);

        if (0 < listFilterItem.Count)
        {
            foreach (PositionFilterItem ctrlrFilter in listFilterItem)
            {
                ctrlrFilter.Init();
                // Every item's click goes through OnFilter, which forwards the choice and then
                // closes the popup.
                ctrlrFilter.onClickPosition = OnFilter;
            }
        }
    }

    // 필터창 열기
    private void            OpenFilterUI()
    {
        SetActive(true);
    }
    // 필터창 닫기
    public void             CloseFiterUI()
    {
        // Both conditions are required. Closing a popup that is already hidden does nothing, so
        // onCloseEvent does not fire a second time.
        if (null != onCloseEvent)
            if (true == isActive)
            {
                onCloseEvent();
                SetActive(false);
            }
    }

    // 필터 적용
    public  void            Apply(TeamManage.SetInfo setInfo, TeamManage.Roster.FilterContents groupType)
    {
        OpenFilterUI();

        // The group index is the enum's integer value. With groupType 1, only goFilterContents[1]
        // stays active and every other entry is hidden.
        if (null != goFilterContents)
            for (int i = 0; i < goFilterContents.Length; i++)
                goFilterContents[i].SetActive(i == (int)groupType);

        // Each item gets the current filter so it can mark itself. This relies on Init having
        // created listFilterItem.
        if (0 < listFilterItem.Count)
            foreach (PositionFilterItem ctrlrFilter in listFilterItem)
                ctrlrFilter.Apply(setInfo.filterType);
    }

    // 필터 선택
    private void            OnFilter(TeamManage.Roster.PositionFilterType filterType)
    {
        // The callback runs before the popup closes, so the receiver still sees it open.
        if (null != onClickFilter)
            onClickFilter(filterType, false);
        CloseFiterUI();
    }
    /// <summary>
    /// Button handlers, each mapping one button to a fixed filter type. Usable, PosPitcher and
    /// PosBatter are the choices that are not a single position.
    /// </summary>
    public void             OnClick_PosC()          { OnFilter(TeamManage.Roster.PositionFilterType.PosC); }
    public void             OnClick_Pos1B()         { OnFilter(TeamManage.Roster.PositionFilterType.Pos1B); }
    public void             OnClick_Pos2B()         { OnFilter(TeamManage.Roster.PositionFilterType.Pos2B); }
    public void             OnClick_Pos3B()         { OnFilter(TeamManage.Roster.PositionFilterType.Pos3B); }
    public void             OnClick_PosCF()         { OnFilter(TeamManage.Roster.PositionFilterType.PosCF); }
    public void             OnClick_PosLF()         { OnFilter(TeamManage.Roster.PositionFilterType.PosLF); }
    public void             OnClick_PosRF()         { OnFilter(TeamManage.Roster.PositionFilterType.PosRF); }
    public void             OnClick_PosDH()         { OnFilter(TeamManage.Roster.PositionFilterType.PosDH); }
    public void             OnClick_PosSS()         { OnFilter(TeamManage.Roster.PositionFilterType.PosSS); }
    public void             OnClick_PosSP()         { OnFilter(TeamManage.Roster.PositionFilterType.PosSP); }
    public void             OnClick_PosRP()         { OnFilter(TeamManage.Roster.PositionFilterType.PosRP); }
    public void             OnClick_PosCP()         { OnFilter(TeamManage.Roster.PositionFilterType.PosCP); }
    public void             OnClick_PosUse()        { OnFilter(TeamManage.Roster.PositionFilterType.Usable); }
    public void             OnClick_PosPitcherAll() { OnFilter(TeamManage.Roster.PositionFilterType.PosPitcher); }
    public void             OnClick_PosBatterAll()  { OnFilter(TeamManage.Roster.PositionFilterType.PosBatter); }
}
