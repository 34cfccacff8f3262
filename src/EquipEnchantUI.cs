/*
 * Shows the player's unequipped equipment as a scrolling list of rows, with six items per row, and
 * offers a filter, a sort order and a transcend-only toggle. Init must run first: it creates
 * setInfo, the row pool, four row widgets and the group list that the other methods use. Apply
 * loads the unequipped list from EquipManager and then calls RefreshFilter, which calls
 * RefreshSort, which calls ApplyList. ApplyList splits the filtered, sorted list into rows, fills
 * the four widgets, and hands any rows beyond those to the wrap content to recycle. Changes from
 * the filter and sort boxes update the shared setInfo and rebuild the list, and clicking an item
 * opens the upgrade box.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Manage;

public class EquipEnchantUI : UIBase
{
    #region UIControls
    // 타이틀
    [SerializeField] UILabel label_EquipListTitle;
    /// <summary>
    /// Filled by SetEquipCount with the unfiltered count and the inventory maximum from
    /// GameCommonTBL.
    /// </summary>
    [SerializeField] UILabel label_NoneEquipCount;
    /// <summary>
    /// Toggle for the transcend-only filter. ResetUpgradeFilterToggle turns it off, and
    /// SetEffectByEnableTranscend shows or hides an Animation placed under it.
    /// </summary>
    [SerializeField] UIToggleEx toggle_EnableUpgrade;
    [SerializeField] UILabel label_EnableUpgrade;

    [SerializeField] UIPanel uiPanel;
    [SerializeField] UIScrollView uiScrollView;
    [SerializeField] UIGrid uiGrid;
    [SerializeField] UIWrapContent uiWrapContent;
    [SerializeField] UILabel label_EmptyDesc;
    [SerializeField] UILabel label_CurFilterName;
    [SerializeField] UILabel label_CurSortName;
    /// <summary>
    /// Row widgets created once in Init and reused. SetWrapContent assigns a different group to a
    /// widget as the list scrolls.
    /// </summary>
    public List<EquipUpgradeItemInfoWrapItemsUI> wrapItems { get; private set; }
    /// <summary>
    /// Items per row, used by ApplyList to split the data and also as both size arguments of the
    /// row pool.
    /// </summary>
    int wrapItemMaxCount = 6;
    /// <summary>
    /// Number of row widgets created, whatever the amount of data. Rows without data are hidden.
    /// </summary>
    int wrapLineMaxCount = 4;

    /// <summary>
    /// Unfiltered unequipped equipment. Only Apply reloads it, while filtering and sorting always
    /// work from this list.
    /// </summary>
    public List<EquipBase> itemListDatas { get; private set; }
    public int noneEquipCount
	{
		// A null list counts as zero. The count is taken before any filter.
		get	{	return (null == itemListDatas) ? 0 : itemListDatas.Count; }
	}

    /// <summary>
    /// The filtered list that is sorted in place and then split into rows.
    /// </summary>
    public List<EquipBase> customDatas { get; private set; }

    /// <summary>
    /// customDatas split into rows: full rows of wrapItemMaxCount items followed by at most one
    /// shorter row.
    /// </summary>
    public List<List<EquipBase>> lstGroupDatas { get; private set; }

    public EquipManageEquipmentFilterBoxUI uiEquipFilterBox;
    public EquipManageEquipmentSortBoxUI uiEquipSortBox;

    /// <summary>
    /// Holds the current filter and sort types. It is created only on the first Init, so choices
    /// survive later Init calls.
    /// </summary>
    public EquipUpgrade.SetInfo setInfo { get; private set; }
    public EquipUpgrade.SetInfo setInfoClone { get; private set; }
    #endregion

    /// <summary>
    /// When true, GetFilterDatas keeps only items whose isTranscend is set. Apply and a filter-type
    /// change both set it back to false.
    /// </summary>
    bool isActiveTranscendFilter = false;
    public EquipManager equipMgr { get { return Singleton<EquipManager>.Inst; } }

    GameObjectPool goPoolWrap;

    public Action<EquipBase> onSelectEquip;

    #region UIBase
    public override void Init()
    {
        base.Init();

        SetStaticUI();

        if (setInfo == null)
            setInfo = new EquipUpgrade.SetInfo(false);

        // The pool is created once. Its prefab is the row widget loaded from the Equipment
        // resources.
        if (null == goPoolWrap)
            goPoolWrap = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc("Equipment/EquipUpgradeItemInfoWrapItemsUI")), wrapItemMaxCount, wrapItemMaxCount);

        if (wrapItems == null)
            wrapItems = new List<EquipUpgradeItemInfoWrapItemsUI>();

        if (lstGroupDatas == null)
            lstGroupDatas = new List<List<EquipBase>>();

        // Creates wrapLineMaxCount (4) rows under the wrap content. They stay hidden until
        // ApplyList, and each one sends its item clicks to OnClickOpenUpgradeBox.
        for (int uiCount = 0; uiCount < wrapLineMaxCount; ++uiCount)
        {
            wrapItems.Add(goPoolWrap.AddChild(uiWrapContent.gameObject).GetComponent<EquipUpgradeItemInfoWrapItemsUI>());
            wrapItems[uiCount].Init();
            wrapItems[uiCount].gameObject.SetActive(false);
            wrapItems[uiCount].onClickItem = OnClickOpenUpgradeBox;
        }

        // Both boxes are optional. Their choices come back through OnEquipFilter and OnEquipSort.
        if (null != uiEquipFilterBox)
        {
            uiEquipFilterBox.Init();
            uiEquipFilterBox.onClickEquipmentFilter = OnEquipFilter;
        }

        if (null != uiEquipSortBox)
        {
            uiEquipSortBox.Init();
            uiEquipSortBox.onClickEquipmentSort = OnEquipSort;
        }
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Only makes sure wrapItems exists. Existing row widgets are kept.
    /// </summary>
    void ClearPool()
    {
        if (wrapItems == null)
            wrapItems = new List<EquipUpgradeItemInfoWrapItemsUI>();
    }
    #endregion

    /// <summary>
    /// Full reload. The toggle is reset first so that the transcend filter is off before the data
    /// is filtered.
    /// </summary>
    public void Apply()
    {
        ResetUpgradeFilterToggle();

        ClearPool();

        setInfoClone = setInfo;

        itemListDatas = equipMgr.GetNoneEquips();

        customDatas = GetFilterDatas(setInfo);

        SetEquipCount();

        RefreshFilter(setInfo);
    }

    /// <summary>
    /// Splits customDatas into rows and binds them. Example: 14 items give groupCount 2 and
    /// remainCount 2, so there are three rows (6, 6 and 2 items) and minIndex becomes -2.
    /// </summary>
    void ApplyList()
    {
        if (customDatas != null)
        {
            int groupCount = 0;
            int remainCount = 0;

            // An empty list leaves both counts at zero, so lstGroupDatas stays empty and every row
            // widget is hidden.
            if (customDatas != null && 0 < customDatas.Count)
            {
                groupCount = customDatas.Count / wrapItemMaxCount;
                remainCount = customDatas.Count % wrapItemMaxCount;
            }

            int curCount = 0;
            lstGroupDatas.Clear();
            SetMaximumItem(groupCount, ref curCount, customDatas);
            SetMinimumItem(remainCount, ref curCount, customDatas);

            uiWrapContent.onInitializeItem = SetWrapContent;
            // Wrap content indexes run from 0 downward, so this lower bound lets realIndex reach
            // -(rows-1).
            uiWrapContent.minIndex = -(lstGroupDatas.Count - 1);
            // The first four rows are bound here. Rows after them are bound by SetWrapContent
            // while scrolling.
            for (int uiCount = 0; uiCount < wrapLineMaxCount; ++uiCount)
            {
                if (lstGroupDatas.Count <= uiCount)
                {
                    wrapItems[uiCount].gameObject.SetActive(false);
                    uiGrid.Reposition();
                }
                else
                {
                    //UI Display
                    wrapItems[uiCount].gameObject.SetActive(true);

                    if (lstGroupDatas.Count > uiCount)
                    {
                        wrapItems[uiCount].Apply(lstGroupDatas[uiCount]);
                    }

                    uiGrid.Reposition();
                }
            }

            uiWrapContent.SortBasedOnScrollMovement();
            // With fewer than three rows, scrolling is switched off on the next line.
            uiScrollView.ResetPosition();
            
            // 스크롤뷰 설정 초기화
            uiScrollView.enabled = (3 > lstGroupDatas.Count) ? false : true;
            // The panel offset and clip are zeroed so that a rebuilt list starts at the top.
            uiPanel.transform.localPosition = Vector3.zero;
            uiPanel.clipOffset = Vector2.zero;

            uiPanel.Refresh();
            uiGrid.Reposition();
        }
    }

    /// <summary>
    /// realIndex is zero or negative and is negated to find the row. For example, realIndex -5
    /// binds group 5 into the widget at wrapIndex.
    /// </summary>
    void SetWrapContent(GameObject go, int wrapIndex, int realIndex)
    {
        if (IsVilidWrapItem(realIndex))
        {
            wrapItems[wrapIndex].Apply(lstGroupDatas[-realIndex]);
        }
    }

    /// <summary>
    /// Accepts a realIndex only when -realIndex lies in 0..lstGroupDatas.Count-1. Positive values
    /// are rejected.
    /// </summary>
    bool IsVilidWrapItem(int realIndex)
    {
        int realPos = -realIndex;
        if (0 <= realPos && realPos < lstGroupDatas.Count)
            return true;

        return false;
    }

    /// <summary>
    /// Builds groupCount full rows. curCount is shared by reference, so SetMinimumItem continues
    /// after the last full row.
    /// </summary>
    void SetMaximumItem(int groupCount, ref int curCount, List<EquipBase> lstData)
    {
        if (0 < groupCount)
        {
            for (int uiCount = 0; uiCount < groupCount; ++uiCount)
            {
                List<EquipBase> pData = new List<EquipBase>();
                for (int dataLine = 0; dataLine < wrapItemMaxCount; ++dataLine)
                {
                    pData.Add(lstData[curCount++]);
                }
                lstGroupDatas.Add(pData);
            }
        }
    }

    /// <summary>
    /// Adds at most one row that holds the remaining items.
    /// </summary>
    void SetMinimumItem(int remainCount, ref int curCount, List<EquipBase> lstData)
    {
        if (0 < remainCount)
        {
            List<EquipBase> rData = new List<EquipBase>();
            for (int dataLine = 0; dataLine < remainCount; ++dataLine)
            {
                rData.Add(lstData[curCount++]);
            }

            lstGroupDatas.Add(rData);
        }
    }

    /// <summary>
    /// Turns on the toggle's animation when any item in the full list passes the setInfo filter and
    /// is transcendable. It ignores whether the transcend filter is on.
    /// </summary>
    void SetEffectByEnableTranscend()
    {
        bool bEffectActive = false;

        if (null != itemListDatas && 0 < itemListDatas.Count)
        {
            foreach (EquipBase item in itemListDatas)
            {
                if (Equip.Utility.IsFilter(setInfo, item))
                {
                    if (item.isTranscend)
                    {
                        bEffectActive = true;
                    }
                }
            }
        }

        {
            // If no Animation is found under the toggle, nothing changes.
            Animation ani = GameObjectUtil.FindChildInComponent<Animation>(toggle_EnableUpgrade.transform);
            if(null != ani)
            {
                UIUtil.SetActive(ani.gameObject, bEffectActive);
            }
        }
	}

    /// <summary>
    /// Shows the empty message unless some item passes the filter. While the transcend filter is
    /// on, that item must also be transcendable. The message text depends on the filter state.
    /// </summary>
    void SetEmptyDesc()
    {
        bool isActive = true;

        if (null != itemListDatas && 0 < itemListDatas.Count)
        {
            foreach (EquipBase item in itemListDatas)
            {
                if (Equip.Utility.IsFilter(setInfo, item))
                {
                    if (isActiveTranscendFilter)
                    {
                        if (item.isTranscend)
                        {
                            isActive = false;
                            break;
                        }
                    }
                    else
                    {
                        //장비 통합에 아예 없으면 비활성화
                        isActive = false;
                        break;
                    }
                }
            }
        }

        UIUtil.SetActive(label_EmptyDesc, isActive);
        UIUtil.SetLabel(label_EmptyDesc, isActiveTranscendFilter ? 929198 : 929199);
    }

    /// <summary>
    /// Formats the unequipped count against the inventory maximum and applies a color from
    /// ContentsColorTBL.
    /// </summary>
    void SetEquipCount()
    {
        UIUtil.SetLabel(label_NoneEquipCount, Utility.GetStringFormat(932157, noneEquipCount, GameCommonTBL.GetData(GameCommonData.EQUIP_INVEN_MAX)), ContentsColorTBL.GetColor(7));
	}

    /// <summary>
    /// Same as Apply, so the list is reloaded from EquipManager.
    /// </summary>
    public void Refresh()
    {
        Apply();
    }

    /// <summary>
    /// Sorting must come before ApplyList, because the rows take items in customDatas order. The
    /// effect and the empty message are updated after the list.
    /// </summary>
    public void RefreshSort(EquipUpgrade.SetInfo setInfo)
    {
        SetCurrFilterSort(setInfo);
        GetSortList(setInfo);
        ApplyList();
        SetEffectByEnableTranscend();
        SetEmptyDesc();
    }

    /// <summary>
    /// Filters again from itemListDatas before sorting. The list is not reloaded from the manager.
    /// </summary>
    public void RefreshFilter(EquipUpgrade.SetInfo setInfo)
    {
        ClearPool();
        customDatas = GetFilterDatas(setInfo);
        RefreshSort(setInfo);
    }

    void SetCurrFilterSort(EquipUpgrade.SetInfo setInfo)
    {
        UIUtil.SetLabel(label_CurFilterName, Equip.Utility.GetCurFilterName(setInfo));
        UIUtil.SetLabel(label_CurSortName, Equip.Utility.GetCurSortName(setInfo));
    }

    /// <summary>
    /// Returns early when the full list is empty, and in that case customDatas is empty as well.
    /// Sort types not listed here keep the filter order.
    /// </summary>
    void GetSortList(EquipUpgrade.SetInfo setInfo)
    {
        if (itemListDatas == null || itemListDatas.Count <= 0)
            return;

        switch (setInfo.equipSortType)
        {
            case TeamManage.Equip.EquipSortType.High:
                customDatas.Sort(EquipBase.CompareHigh);
                break;
            case TeamManage.Equip.EquipSortType.Low:
                customDatas.Sort(EquipBase.CompareLow);
                break;
            case TeamManage.Equip.EquipSortType.Latest:
            {
                customDatas.Sort(EquipBase.CompareLatest);
            }
            break;
        }
    }

    /// <summary>
    /// Builds a new list in itemListDatas order. A null or empty source gives an empty list, never
    /// null.
    /// </summary>
    List<EquipBase> GetFilterDatas(EquipUpgrade.SetInfo setInfo)
    {
        List<EquipBase> lstFilterData = new List<EquipBase>();

        if (null != itemListDatas && 0 < itemListDatas.Count)
        {
            foreach (EquipBase item in itemListDatas)
            {
                if (Equip.Utility.IsFilter(setInfo, item))
                {
                    if (isActiveTranscendFilter)
                    {
                        if (item.isTranscend == false)
                            continue;
                    }

                    lstFilterData.Add(item);
                }
            }
        }

        return lstFilterData;
    }

    /// <summary>
    /// The box receives the current type so it can show what is already chosen.
    /// </summary>
    public void OnClickFilterBoxOpen()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        uiEquipFilterBox.Apply(setInfo.equipFilterType);
    }

    public void OnClickSortBoxOpen()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        uiEquipSortBox.Apply(setInfo.equipSortType);
    }

    public void OnCloseBox()
    {
        uiEquipFilterBox.CloseFilterUI();
        uiEquipSortBox.CloseSortUI();
    }

    /// <summary>
    /// Choosing the same type does nothing. A new filter type turns the transcend filter off before
    /// filtering.
    /// </summary>
    public void OnEquipFilter(TeamManage.Equip.EquipFilterType type)
    {
        if (setInfo.equipFilterType == type)
            return;

        ResetUpgradeFilterToggle();
        setInfo.SetEquipFilterType(type);

        ClearPool();
        customDatas = GetFilterDatas(setInfo);
        RefreshSort(setInfo);
    }

    /// <summary>
    /// The transcend filter is kept. The list is filtered again, so each sort starts from the
    /// itemListDatas order.
    /// </summary>
    public void OnEquipSort(TeamManage.Equip.EquipSortType type)
    {
        if (setInfo.equipSortType == type)
            return;

        setInfo.SetEquipSortType(type);

        ClearPool();
        customDatas = GetFilterDatas(setInfo);
        RefreshSort(setInfo);
    }

    /// <summary>
    /// The two callbacks held at click time are passed to EquipItemUpgradeBoxUI.Open on every item
    /// click.
    /// </summary>
    public Action<int,List<int>, List<ItemData> > onEquipExpup;
    public Action<int, List<Net.GProtocol.TranscendItemInfo> > onEquipTransend;
	public dgOnUIEvent onClickFilterBox;
	public dgOnUIEvent onClickSortBox;
	public Action<TeamManage.Equip.EquipFilterType> onFilterType;
	public Action<TeamManage.Equip.EquipSortType> onSortType;

    void SetStaticUI()
    {
        UIUtil.SetLabel(label_EnableUpgrade, 929152);
        UIUtil.SetLabel(label_EquipListTitle, 929153);
    }

    /// <summary>
    /// Resets the toggle, the flag and the label together so that they stay consistent.
    /// </summary>
    void ResetUpgradeFilterToggle()
    {
        toggle_EnableUpgrade.value = false;
        isActiveTranscendFilter = false;
        UIUtil.SetLabel(label_EnableUpgrade, 929152);
    }

    /// <summary>
    /// The flag is flipped instead of being read from the toggle. It stays in step only while each
    /// toggle change makes exactly one call.
    /// </summary>
    public void OnClickTranscendFilter()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        isActiveTranscendFilter = !isActiveTranscendFilter;

        UIUtil.SetLabel(label_EnableUpgrade, isActiveTranscendFilter ? 929175 : 929152);

        RefreshFilter(setInfo);
    }

    /// <summary>
    /// Opens the upgrade box for the clicked item.
    /// </summary>
    void OnClickOpenUpgradeBox(EquipBase itemData)
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        EquipItemUpgradeBoxUI.Open(itemData, onEquipExpup, onEquipTransend);
    }
}
