/*
 * Shows the team's uniform items as a pooled, scrollable list with a default entry at the top,
 * filtered by equip state and sorted by expiry or acquisition order, and tracks one selection for
 * Equip and Delete. Apply or Refresh call SetUniformList, which resets the selection, rebuilds the
 * rows and filters and sorts the gathered items. Row clicks come back through OnClickUniform,
 * which updates itemUID and the row highlights. SetButtonActive then enables Equip and Delete only
 * for a live selection. The combo boxes change the filter fields and rebuild the list, while
 * Equip, Delete and row expiry go out through the owner's callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TeamUniformListInfoUI : UIBase
{
    /// <summary>
    /// Values start at 1, are cast to byte for the combo box and are cast back in
    /// OnUsedFilterSelect.
    /// </summary>
    public enum TeamUniformUsedFilterType
    {
        All = 1,
        Used,
        NotUsed
    }

    public enum TeamUniformTimeFilterType
    {
        ExpireTime_Long = 1,
        ExpireTime_Short,
        Get
    }

    [SerializeField] private Unit.StringUIs stringUIs;
    [SerializeField] private UIScrollView sv;
    [SerializeField] private UIGrid grid;
    [SerializeField] private GameObjectPool goPool;
    [SerializeField] private GameObject goPrefab;
    [SerializeField] private GameObject goNone;

    [SerializeField] private UIButton button_TimeSortType;
    [SerializeField] private UIButton button_UsedSortType;
    [SerializeField] private UIButton button_Equip;
    [SerializeField] private UIButton button_Delete;

    [SerializeField] private ComboSelectBoxUI uiComboBox_Time;
    [SerializeField] private ComboSelectBoxUI uiComboBox_Used;

    private List<ItemData> lstItem = new List<ItemData>();
    /// <summary>
    /// Roster whose uniform is being changed; isLockRoster and the default-row click check both
    /// read it.
    /// </summary>
    private int selectedRosterNo;
    /// <summary>
    /// Current selection: -1 means nothing, 0 the default row and any other value a row's
    /// nUniqueID. Equip and Delete hand this value to their callbacks.
    /// </summary>
    private int itemUID;
    private TeamUniformUsedFilterType currUsedFilterType;
    private TeamUniformTimeFilterType currTimeFilterType;

    /// <summary>
    /// True when RosterManager reports the selected roster as not valid; row clicks are ignored
    /// then.
    /// </summary>
    public bool isLockRoster => !Singleton<RosterManager>.Inst.IsValidRoster(selectedRosterNo);
    public Action<int> onEquipUniform { get; set; }
    public Action<int> onDeleteUniform { get; set; }
    public Action<ItemData> onExpireUniform { get; set; }

    public override void Init()
    {
        base.Init();

        // The pool is built from goPrefab only when none was assigned in the inspector.
        if (null == goPool)
            goPool = GameObjectPool.MakeComponent(gameObject, goPrefab, 10, 2);

        Unit.StringUIs.SetLabel(stringUIs, 0, UIString.ID929118);
        Unit.StringUIs.SetLabel(stringUIs, 1, UIString.ID929119);
        Unit.StringUIs.SetLabel(stringUIs, 2, UIString.ID929011);

        // Starting with no selection makes SetButtonActive disable Equip and Delete.
        itemUID = -1;
        SetButtonActive(itemUID);

        currUsedFilterType = TeamUniformUsedFilterType.All;
        SetSelectUsedSortType(currUsedFilterType);

        currTimeFilterType = TeamUniformTimeFilterType.ExpireTime_Long;
        SetSelectTimeSortType(currTimeFilterType);
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Returns the pooled rows under the grid; the grid is repositioned only when Remove reports
    /// success.
    /// </summary>
    private void ClearPool()
    {
        if (goPool.Remove(grid.gameObject))
            grid.Reposition();
    }

    public void Apply(int rosterNo = 1)
    {
        selectedRosterNo = rosterNo;
        SetUniformList();
    }

    public void Refresh()
    {
        SetUniformList();
    }

    public void RefreshRosterNo(int rosterNo)
    {
        selectedRosterNo = rosterNo;

        // The list is rebuilt only when the new roster is locked; for a valid roster the current
        // rows and selection are kept.
        if (isLockRoster)
            SetUniformList();
    }

    private void SetUniformList()
    {
        // Rebuilding drops the selection, since the rows that showed it go back to the pool.
        itemUID = -1;
        SetButtonActive(itemUID);
        ClearPool();
        // The default row is added before the gathered items, so it sits first in the grid and
        // stays even when no uniform items exist.
        AddDefaultItem();
        Manage.App.Uniform.GatherUniformItems(ref lstItem);

        // With no items the method stops here, leaving only the default row and skipping the
        // scroll reset.
        if (lstItem.Count < 1) return;

        // The used filter may swap lstItem for a new, shorter list through the ref parameter, so
        // the loop below sees only the kept items.
        SortUniformItems(ref lstItem);

        foreach (var item in lstItem)
        {
            AddItem(item);
            if (null != grid)
            {
                grid.Reposition();
            }
        }

        if (null != sv)
        {
            sv.ResetPosition();
        }
    }

    private void AddItem(ItemData data)
    {
        GameObject child = goPool.AddChild(grid.gameObject);
        if (null != child)
        {
            TeamUniformListItemUI item = child.GetComponent<TeamUniformListItemUI>();
            if (null != item)
            {
                item.Apply(data);
                item.onClickSelect = OnClickUniform;
                item.onExpireItem = OnExpireItem;
            }
        }
    }

    /// <summary>
    /// The default row gets no expiry callback, because its nUniqueID is 0 and
    /// TeamUniformListItemUI.Update never checks expiry for it.
    /// </summary>
    private void AddDefaultItem()
    {
        GameObject child = goPool.AddChild(grid.gameObject);
        if (null != child)
        {
            TeamUniformListItemUI item = child.GetComponent<TeamUniformListItemUI>();
            if (null != item)
            {
                item.ApplyDefault();
                item.onClickSelect = OnClickUniform;
            }
        }
    }

    /// <summary>
    /// Stores the sort type and shows its string on the sort button; a value outside the enum
    /// leaves id at 0.
    /// </summary>
    private void SetSelectTimeSortType(TeamUniformTimeFilterType type)
    {
        currTimeFilterType = type;

        int id = 0;

        switch (type)
        {
            case TeamUniformTimeFilterType.ExpireTime_Long: id = UIString.ID929115; break;
            case TeamUniformTimeFilterType.ExpireTime_Short: id = UIString.ID929116; break;
            case TeamUniformTimeFilterType.Get: id = UIString.ID929117; break;
        }

        UIUtil.SetButton(button_TimeSortType, true, id);
    }

    private void SetSelectUsedSortType(TeamUniformUsedFilterType type)
    {
        currUsedFilterType = type;

        int id = 0;

        switch (type)
        {
            case TeamUniformUsedFilterType.All: id = UIString.ID929142; break;
            case TeamUniformUsedFilterType.Used: id = UIString.ID929113; break;
            case TeamUniformUsedFilterType.NotUsed: id = UIString.ID929145; break;
        }

        UIUtil.SetButton(button_UsedSortType, true, id);
    }

    /// <summary>
    /// Shows or hides the combo preset to the given type and routes the player's choice to
    /// OnUsedFilterSelect.
    /// </summary>
    private void SetUsedFilterComboBox(bool bActive, TeamUniformUsedFilterType type)
    {
        if (uiComboBox_Used != null)
        {
            uiComboBox_Used.Apply((byte)type);
            uiComboBox_Used.SetActive(bActive);
            uiComboBox_Used.onSelectCombo = OnUsedFilterSelect;
        }
    }

    /// <summary>
    /// Same as the used-filter combo, with the choice routed to OnTimeFilterSelect.
    /// </summary>
    private void SetTimeFilterComboBox(bool bActive, TeamUniformTimeFilterType type)
    {
        if (uiComboBox_Time != null)
        {
            uiComboBox_Time.Apply((byte)type);
            uiComboBox_Time.SetActive(bActive);
            uiComboBox_Time.onSelectCombo = OnTimeFilterSelect;
        }
    }

    /// <summary>
    /// Filtering runs first so the sort works on the smaller list.
    /// </summary>
    private void SortUniformItems(ref List<ItemData> items)
    {
        CompareByUsedFilter(ref items);
        items.Sort(CompareByTimeFilter);
    }

    /// <summary>
    /// Builds a new list of items that match the used filter and hands it back through ref. All
    /// returns early and keeps the list as it is, nulls included. Used keeps every state except
    /// Unused. NotUsed drops state 0 and Keep, so Unused items remain. Null items are skipped.
    /// </summary>
    private void CompareByUsedFilter(ref List<ItemData> items)
    {
        if (currUsedFilterType == TeamUniformUsedFilterType.All)
            return;

        List<ItemData> _items = new List<ItemData>();
        foreach (var item in items)
        {
            if (item == null) continue;
            var state = Manage.App.Uniform.GetEquipItemState(item);

            if (currUsedFilterType == TeamUniformUsedFilterType.Used)
            {
                if (state == ItemData.EquipItemState.Unused)
                    continue;
                else
                    _items.Add(item);
            }
            else if (currUsedFilterType == TeamUniformUsedFilterType.NotUsed)
            {
                if (state == 0 || state == ItemData.EquipItemState.Keep)
                    continue;
                else
                    _items.Add(item);
            }
        }

        items = _items;
    }

    /// <summary>
    /// Comparison for List.Sort. Long reverses the argument order so the latest expiry comes first,
    /// Short keeps it so the earliest comes first, and ties fall to stack count in the same
    /// direction. Get orders by ascending nUniqueID. Example: expire times 50, 0 and 100 sort as
    /// 50, 100, 0 under Short and as 0, 100, 50 under Long. List.Sort is unstable, so items equal
    /// under the chosen rule can come out in any order.
    /// </summary>
    private int CompareByTimeFilter(ItemData left, ItemData right)
    {
        switch (currTimeFilterType)
        {
            case TeamUniformTimeFilterType.ExpireTime_Long:
                var long_result = CompareUnUsedExpireTimeByItemData(right, left);

                if (long_result == 0)
                    long_result = CompareStackCountByItemData(right, left);

                return long_result;

            case TeamUniformTimeFilterType.ExpireTime_Short:
                var short_result = CompareUnUsedExpireTimeByItemData(left, right);

                if (short_result == 0)
                    short_result = CompareStackCountByItemData(left, right);

                return short_result;

            case TeamUniformTimeFilterType.Get:
                if (left.nUniqueID < right.nUniqueID) return -1;
                else if (left.nUniqueID > right.nUniqueID) return 1;
                break;
        }

        return 0;
    }

    /// <summary>
    /// A zero expire time counts as greater than any positive one, so in ascending order items
    /// without expiry come after timed ones; otherwise the expire times compare as numbers.
    /// </summary>
    private int CompareUnUsedExpireTimeByItemData(ItemData left, ItemData right)
    {
        if (left.nExpireTime == 0 && 0 < right.nExpireTime) return 1;
        else if (0 < left.nExpireTime && right.nExpireTime == 0) return -1;

        if (left.nExpireTime < right.nExpireTime) return -1;
        else if (left.nExpireTime > right.nExpireTime) return 1;

        return 0;
    }

    private int CompareStackCountByItemData(ItemData left, ItemData right)
    {
        if (left.nStackCount < right.nStackCount) return -1;
        else if (left.nStackCount > right.nStackCount) return 1;

        return 0;
    }

    /// <summary>
    /// Called with 0 for the default row. A second click clears itemUID to -1, otherwise it becomes
    /// 0. The default row's highlight flips from its own isSelect, while every other row is
    /// unhighlighted.
    /// </summary>
    private void ApplyDefualtUniform(int _itemUID)
    {
        if (itemUID == _itemUID)
            itemUID = -1;
        else
            itemUID = 0;

        for (int i = 0; i < grid.transform.childCount; ++i)
        {
            var item = grid.GetChild(i).GetComponent<TeamUniformListItemUI>();
            if (null != item)
            {
                if (item.itemData.nUniqueID == 0)
                    item.RefreshSelectedUI(!item.isSelect);
                else
                    item.RefreshSelectedUI(false);
            }
        }
    }

    /// <summary>
    /// Clicking the selected row again clears the selection to -1; otherwise the clicked ID becomes
    /// current. SetSelected then highlights only the row whose nUniqueID equals itemUID, so -1
    /// clears every highlight.
    /// </summary>
    private void ApplyNormalUniform(int _itemUID)
    {
        if (itemUID == _itemUID)
            itemUID = -1;
        else
            itemUID = _itemUID;

        for (int i = 0; i < grid.transform.childCount; ++i)
        {
            var item = grid.GetChild(i).GetComponent<TeamUniformListItemUI>();
            if (item != null)
                item.SetSelected(itemUID);
        }
    }

    /// <summary>
    /// Buttons are enabled only when a selection exists and it equals the ID just clicked. Example:
    /// clicking row 42 twice leaves itemUID at -1 after the toggle, so both buttons end up
    /// disabled.
    /// </summary>
    private void SetButtonActive(int _itemUID, bool isLockedRoster = false)
    {
        var isEnable = true;

        if (isLockedRoster)
            isEnable = false;
        else if (itemUID == -1)
            isEnable = false;
        else if (itemUID != _itemUID)
            isEnable = false;

        UIUtil.SetButtonEnable(button_Equip, isEnable);
        UIUtil.SetButtonEnable(button_Delete, isEnable);
    }

    public void OnClickUsedComboBoxOpen()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        SetUsedFilterComboBox(true, currUsedFilterType);
    }

    public void OnClickTimeComboBoxOpen()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        SetTimeFilterComboBox(true, currTimeFilterType);
    }

    public void OnUsedFilterSelect(byte type)
    {
        if (uiComboBox_Used != null)
        {
            uiComboBox_Used.SetActive(false);
        }

        // Choosing the current filter again only closes the combo, without a rebuild.
        if (currUsedFilterType == (TeamUniformUsedFilterType)type)
            return;

        SetSelectUsedSortType((TeamUniformUsedFilterType)type);
        SetUniformList();
    }

    public void OnTimeFilterSelect(byte type)
    {
        if (uiComboBox_Time != null)
        {
            uiComboBox_Time.SetActive(false);
        }

        if (currTimeFilterType == (TeamUniformTimeFilterType)type)
            return;

        SetSelectTimeSortType((TeamUniformTimeFilterType)type);
        SetUniformList();
    }

    public void OnClickChange()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // The current selection goes out as it is, including 0 for the default row.
        if (onEquipUniform != null)
            onEquipUniform(itemUID);
    }

    public void OnClickDelete()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (onDeleteUniform != null)
            onDeleteUniform(itemUID);
    }

    /// <summary>
    /// Clicks are dropped while the roster is locked. The default row (ID 0) can be selected only
    /// when ItemManager returns a uniform item for the selected roster; otherwise the click changes
    /// nothing.
    /// </summary>
    private void OnClickUniform(int _itemUID)
    {
        if (isLockRoster)
            return;

        if (_itemUID == 0)
        {
            var item = Singleton<ItemManager>.Inst.GetUniformItemByRosterNo(selectedRosterNo);
            if (item == null)
                return;

            ApplyDefualtUniform(_itemUID);
        }
        else
            ApplyNormalUniform(_itemUID);

        SetButtonActive(_itemUID);
    }

    /// <summary>
    /// Passes a row's expired item up to the owner unchanged.
    /// </summary>
    private void OnExpireItem(ItemData data)
    {
        if (onExpireUniform != null)
            onExpireUniform(data);
    }

    public void OnClickShop()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        ShopPopUp.Open(4, 0);
    }

    /// <summary>
    /// Closes both combo boxes at once.
    /// </summary>
    public void OnCloseBoxs()
    {
        uiComboBox_Time.OnClose();
        uiComboBox_Used.OnClose();
    }
}
