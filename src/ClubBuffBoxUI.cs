/*
 * Runs the club buff box, a two-tab window that lists either the club's owned buffs, filtered by
 * use state, or the club shop's buff goods, filtered by club level. Open and Refresh activate it
 * through MainUI. Apply stores the tab, filters and display type. RefreshTap then copies the
 * source lists from ClubManager and GoodsManager, filters them and rebuilds the pooled grid of
 * ClubBuffListItemUI rows. Move and buy clicks from rows are forwarded to the public callbacks. An
 * equip click first needs a slot picked in ClubBuffUserInfoUI, the IsAbleEquip checks and a
 * confirmation box before onClickEquip fires.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ClubBuffBoxUI : UIBase
{
    #region Var
    /// <summary>
    /// Indexed by Tap values, so element 0 is the Buff toggle and element 1 the Shop toggle; Init,
    /// SetActiveTap and SetActiveToggle all rely on this order.
    /// </summary>
    [SerializeField] UIToggle[] tapList;

    [SerializeField] ClubBuffUserInfoUI uiBuffInfo;
    [SerializeField] Unit.MenuListUI uiBuffFilter;
    [SerializeField] UILabel label_BuffFilter;
    [SerializeField] UILabel label_FilterDesc;

    [SerializeField] Unit.ScrollFilterUI uiShopFilter;
    [SerializeField] UILabel label_ShopFilter;
    [SerializeField] UILabel label_ShopDesc;
    [SerializeField] UILabel label_ShopBuyDesc;

    [SerializeField] UIScrollView sv;
    [SerializeField] UIGrid grid;
    /// <summary>
    /// Shared by the rows of both tabs; when it is not set in the inspector, Init builds one from
    /// goPrefab, so Init must run before any list is built.
    /// </summary>
    [SerializeField] GameObjectPool goPool;
    [SerializeField] GameObject goPrefab;
    [SerializeField] UILabel label_ListDesc;

    [SerializeField] GameObject goBuffList;
    [SerializeField] GameObject goShopList;

    #region Buff
    /// <summary>
    /// Apply sets both filters, and the filter menu handlers overwrite them when the user picks an
    /// entry; filterLevel 0 means every level.
    /// </summary>
    FilterBuff filterUse;
    int filterLevel;
    #endregion

    /// <summary>
    /// Working copies the grid is built from: Reset refills both with every buff and good, then a
    /// SetFilterList method cuts down the one for the current tab.
    /// </summary>
    List<Club.IBuff> filterUseList = new List<Club.IBuff>();
    List<GoodsData> filterShopList = new List<GoodsData>();

    Tap tap;
    public enum Tap
    {
        Buff,
        Shop,
    }

    /// <summary>
    /// Function shows the tab toggles and the buff filter; Show hides them and passes isShow to
    /// each buff row, which then hides its buttons.
    /// </summary>
    Type type;
    public enum Type
    {
        Function,
        Show,
    }

    /// <summary>
    /// Max is the entry count rather than a filter: SetFilter builds that many menu items (three),
    /// and the name and description helpers return "-" for it.
    /// </summary>
    public enum FilterBuff
    {
        All,
        Use,
        Wait,
        Max,
    }
    #endregion

    #region Callback
    /// <summary>
    /// onClickMove gets the buff's scene and sub-scene, onClickEquip the buff ID and slot index,
    /// onClickBuy the goods chosen in the shop box, and onChangeTap the newly picked tab.
    /// </summary>
    public System.Action<int, int> onClickMove;
    public System.Action<int, int> onClickEquip;
    public System.Action<GoodsData> onClickBuy;
    public System.Action<Tap> onChangeTap;
    public System.Action onExpire;
    #endregion

    #region System
    /// <summary>
    /// Apply runs only when MainUI returns the window, and it rebuilds the list; callers must
    /// handle a null result.
    /// </summary>
    public static ClubBuffBoxUI Open(Tap tap, FilterBuff filterUse, int filterLevel, Type type = Type.Function)
    {
        ClubBuffBoxUI ui = MainUI.ActiveUI<ClubBuffBoxUI>(UI.ClubBuffBoxUI, new UIResc("Club/BoxUI/ClubBuffBoxUI"), true);
        if (null != ui)
        {
            ui.Apply(tap, filterUse, filterLevel, type);
        }
        return ui;
    }

    /// <summary>
    /// Rebuilds the current tab from the stored tab, filters and type without re-running Apply, so
    /// tab visibility and toggle states stay as they were.
    /// </summary>
    public static ClubBuffBoxUI Refresh()
    {
        ClubBuffBoxUI ui = MainUI.ActiveUI<ClubBuffBoxUI>(UI.ClubBuffBoxUI, new UIResc("Club/BoxUI/ClubBuffBoxUI"), true);
        if (null != ui)
        {
            ui.RefreshTap();
        }
        return ui;
    }

    public static void Close()
    {
        MainUI.InactiveUI<ClubBuffBoxUI>(UI.ClubBuffBoxUI);
    }

    List<Club.IBuff> buffs
    {
        get { return Singleton<ClubManager>.Inst.buffs.lstBuff; }
    }

    List<GoodsData> shop
    {
        get { return Singleton<GoodsManager>.Inst.GetGoodsList(GoodsCategory.Club); }
    }

    public override void Init()
    {
        base.Init();

        StaticUIs();

        SetFilter();

        if (null == goPool)
        {
            goPool = GameObjectPool.MakeComponent(gameObject, goPrefab);
        }

        UIActionButton.Active(tapList[(int)Tap.Buff], (int)Tap.Buff, OnChagePage, Manage.Utility.GetString(970071), new UIColor(32, 38, 64));
        UIActionButton.Active(tapList[(int)Tap.Shop], (int)Tap.Shop, OnChagePage, Manage.Utility.GetString(970072), new UIColor(32, 38, 64));
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Closes through OnClickClose, so filter menus and labels are reset just as with the close
    /// button, then reports true.
    /// </summary>
    public override bool Shuts()
    {
        OnClickClose();

        return true;
    }

    void StaticUIs()
    {
        // XX 구매시 클럽 마크가 재구매됩니다.
        UIUtil.SetLabel(label_ShopBuyDesc, 970251);
    }

    /// <summary>
    /// Returns the grid's rows to the pool; the grid is repositioned only when Remove reports
    /// something was removed.
    /// </summary>
    void ClearPool()
    {
        if (goPool.Remove(grid.gameObject))
        {
            grid.Reposition();
        }
    }
    #endregion

    #region Buff
    /// <summary>
    /// Puts slot and buff ID back to -1, so after every refresh a slot must be picked again before
    /// IsAbleEquip can pass; both lists are then refilled unfiltered.
    /// </summary>
    void Reset()
    {
        slotIdx = -1;
        equipbuffID = -1;

        filterUseList.Clear();
        {
            for (int i = 0; i < buffs.Count; ++i)
            {
                filterUseList.Add(buffs[i]);
            }
        }
        filterShopList.Clear();
        {
            for (int i = 0; i < shop.Count; ++i)
            {
                filterShopList.Add(shop[i]);
            }
        }
    }

    /// <summary>
    /// Order matters: RefreshTap reads the stored fields. SetActiveTap() applies the type's
    /// visibility, RefreshTap builds the list, SetActiveTap(bool) shows the matching container, and
    /// SetActiveToggle syncs the toggles last.
    /// </summary>
    public void Apply(Tap tap, FilterBuff filterUse, int filterLevel, Type type)
    {
        this.tap = tap;
        this.filterUse = filterUse;
        this.filterLevel = filterLevel;
        this.type = type;

        SetActiveTap();
        RefreshTap();

        SetActiveTap(Tap.Buff == tap ? true : false);

        SetActiveToggle();
    }

    /// <summary>
    /// Because Reset runs first, only the current tab's list is filtered; the other tab's list
    /// keeps its unfiltered copy. The info panel is re-applied and its callbacks re-bound on every
    /// call.
    /// </summary>
    public void RefreshTap()
    {
        Reset();
        uiBuffInfo.Apply(Singleton<ClubManager>.Inst.buffs, Singleton<ClubManager>.Inst.userClub);
        uiBuffInfo.onClickSlot = OnClickSlot;
        uiBuffInfo.onExpire = OnExpire;

        switch (tap)
        {
            case Tap.Buff:
                {
                    SetFilterList_Buff();
                    SetList_Buff();
                }
                break;

            case Tap.Shop:
                {
                    SetFilterList_Shop();
                    SetList_Shop();
                }
                break;
        }
    }

    public void SetActiveTap()
    {
        switch (type)
        {
            case Type.Function:
                {
                    UIUtil.SetActive(tapList[(int)Tap.Buff], true);
                    UIUtil.SetActive(tapList[(int)Tap.Shop], true);

                    UIUtil.SetActive(uiBuffFilter, true);
                }
                break;

            case Type.Show:
                {
                    UIUtil.SetActive(tapList[(int)Tap.Buff], false);
                    UIUtil.SetActive(tapList[(int)Tap.Shop], false);

                    UIUtil.SetActive(uiBuffFilter, false);
                }
                break;
        }
    }

    /// <summary>
    /// Buff menu item i carries i as its type, which OnFilter_Buff casts back to FilterBuff. The
    /// shop menu has maxLevel + 1 entries, with entry 0 meaning all levels, so maxLevel 5 gives
    /// entries 0 to 5. The labels show the current field values.
    /// </summary>
    void SetFilter()
    {
        if (null != uiBuffFilter)
        {
            uiBuffFilter.count = (int)FilterBuff.Max;
            uiBuffFilter.Apply();

            for (int i = 0; i < uiBuffFilter.count; ++i)
            {
                var ui = uiBuffFilter.Get<ClubMenuListItemUI>(i);
                if (null != ui)
                {
                    ui.Apply(new ClubMenuListItemUI.BaseMenuData(i, Utility.GetFilterBuffName((FilterBuff)i)));
                    ui.onAction = OnFilter_Buff;
                }
            }

            UIUtil.SetLabel(label_BuffFilter, Utility.GetFilterBuffName(filterUse));
            UIUtil.SetLabel(label_FilterDesc, Utility.GetFilterBuffDesc(filterUse));
        }

        if (null != uiShopFilter)
        {
            uiShopFilter.count = Singleton<ClubBuffTBL>.Inst.maxLevel + 1;
            uiShopFilter.Apply();

            for (int i = 0; i < uiShopFilter.count; ++i)
            {
                var ui = uiShopFilter.Get<ClubMenuListItemUI>(i);
                if (null != ui)
                {
                    ui.Apply(new ClubMenuListItemUI.BaseMenuData(i, Utility.GetFilterLevelName(i)));
                    ui.onAction = OnFilter_Shop;
                }
            }

            UIUtil.SetLabel(label_ShopFilter, Utility.GetFilterLevelName(filterLevel));
            UIUtil.SetLabel(label_ShopDesc, 970075); // XXX Lv 즉시 게시판 투자 가능
        }
    }

    /// <summary>
    /// Clears the old rows and shows the empty message when nothing matches. Otherwise it sorts the
    /// list in place by buff type, adds one row per non-null buff and scrolls back to the start.
    /// </summary>
    void SetList_Buff()
    {
        ClearPool();

        UIUtil.SetActive(label_ListDesc, false);

        if (null == filterUseList || filterUseList.Count < 1)
        {
            UIUtil.SetActive(label_ListDesc, true);
            UIUtil.SetLabel(label_ListDesc, 970253); //  보유한 클럽 버프가 없습니다.
            return;
        }

        filterUseList.Sort(Club.Utility.CompareByBuffType);
        for (int i = 0; i < filterUseList.Count; ++i)
        {
            var buff = filterUseList[i];
            if (null == buff) continue;

            // Rows come from the pool, so Init runs on each reused row before Apply; the grid is
            // repositioned after every added row.
            GameObject child = goPool.AddChild(grid.gameObject);
            if (null != child)
            {
                var ui = child.GetComponent<ClubBuffListItemUI>();
                if (null != ui)
                {
                    ui.Init();
                    ui.Apply(buff, Type.Show == type ? true : false);

                    ui.onClickMove = OnClickMove;
                    ui.onClickEquip = OnClickEquip;
                }
            }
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

    /// <summary>
    /// Same flow as SetList_Buff but without sorting or null skipping; each row builds its own shop
    /// data from the goods.
    /// </summary>
    void SetList_Shop()
    {
        ClearPool();

        UIUtil.SetActive(label_ListDesc, false);

        if (null == filterShopList || filterShopList.Count < 1)
        {
            UIUtil.SetActive(label_ListDesc, true);
            UIUtil.SetLabel(label_ListDesc, 970254); // 추가할 수 있는 클럽 버프가 없습니다.
            return;
        }

        for (int i = 0; i < filterShopList.Count; ++i)
        {
            var goods = filterShopList[i];

            GameObject child = goPool.AddChild(grid.gameObject);
            if (null != child)
            {
                var ui = child.GetComponent<ClubBuffListItemUI>();
                if (null != ui)
                {
                    ui.Init();
                    ui.Apply(goods);

                    ui.onClickBuy = OnClickBuy;
                }
            }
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

    void OnClickMove(int scene, int subScene)
    {
        if (null != onClickMove)
        {
            onClickMove(scene, subScene);
        }
    }

    void OnExpire()
    {
        if (null != onExpire)
        {
            onExpire();
        }
    }

    // 1. Equip
    int slotIdx = -1;
    /// <summary>
    /// The tapped slot's buff index becomes the target slot for the next equip.
    /// </summary>
    void OnClickSlot(Club.BuffSlot buffSlot)
    {
        slotIdx = buffSlot.buffIdx;
    }

    // 2. Equip Message
    int equipbuffID = -1;

    /// <summary>
    /// The first failing check shows its message, in this order: the ID exists in ClubBuffTBL, the
    /// club level reaches needLevel, a slot is selected, the ID is above zero, then authority.
    /// Authority is computed first but tested last. So a club at level 2 trying a buff that needs
    /// level 3 stops at the level message before the slot or rights are looked at.
    /// </summary>
    bool IsAbleEquip()
    {
        bool isAuth = ClubAuthorityTBL.IsAuthority((int)Singleton<ClubManager>.Inst.myMemberInfo.authLevel, ClubAuthority.isModifyBuff);

        ClubBuffData data = ClubBuffTBL.GetData(equipbuffID);
        if (null == data)
        {
            MessageUI.Active(970205); // 현재 장착 가능한 버프가 아닙니다.
            return false;
        }

        if (Singleton<ClubManager>.Inst.clubBase.level < data.needLevel)
        {
            MessageUI.Active(970204); // 버프의 장착 가능 레벨이 낮습니다.
            return false;
        }

        if (-1 == slotIdx)
        {
            MessageUI.Active(970095); // "선택된 버프가 없습니다";
            return false;
        }

        if (equipbuffID <= 0)
        {
            MessageUI.Active(970205); // 현재 장착 가능한 버프가 아닙니다.
            return false;
        }

        if (!isAuth) // 권한
        {
            MessageUI.Active(970239); // 관리자만 설정 가능합니다.

            return false;
        }

        return true;
    }

    void OnClickEquip(int uID)
    {
        equipbuffID = uID;

        if (IsAbleEquip())
        {
            OnEquipMessage();
        }
    }

    /// <summary>
    /// Fills the item description with the buff value and remaining time. It then asks to equip or
    /// to replace, chosen by whether the selected slot is already filled.
    /// </summary>
    void OnEquipMessage()
    {
        string info = string.Empty; string ment = string.Empty;
        ClubBuffData data = ClubBuffTBL.GetData(equipbuffID);
        ItemTBLData tbl = ItemTBL.GetData(data.itemUID);

        if (null != data && null != tbl)
        {
            info = Manage.Utility.GetStringFormat(tbl.itemDesc, data.buffValue, Utility.GetTime(data.remainTimer));
        }

        bool isEquip = Singleton<ClubManager>.Inst.buffs.IsEquipAtSlot(slotIdx);
        ment = Manage.Utility.GetStringFormat(isEquip == false ? 970091 : 970252, info); // info에 대해서 장착/교체 하시겠습니까?"
        ClubMessageBoxUI.Open(OnBuffEquip, ment, 970089, 970083);
    }

    /// <summary>
    /// Only OK acts: the window closes first, and the stored buff ID and slot, which closing leaves
    /// untouched, then go to onClickEquip.
    /// </summary>
    void OnBuffEquip(MsgID msgID)
    {
        if (MsgID.Ok == msgID)
        {
            OnClickClose();

            if (null != onClickEquip)
            {
                onClickEquip(equipbuffID, slotIdx);
            }
        }
    }
    #endregion

    #region Buy
    /// <summary>
    /// Rows built from goods hold Club.BuffShopData, so the cast gives the shop data for the
    /// purchase box, whose result returns through OnBuffBuy.
    /// </summary>
    void OnClickBuy(Club.IBuff buff)
    {
        Club.BuffShopData data = buff as Club.BuffShopData;
        var ui = ClubBuffShopBoxUI.Open(data);
        if (null != ui)
        {
            ui.onClickBuy = OnBuffBuy;
        }
    }

    void OnBuffBuy(GoodsData goods)
    {
        if (null != onClickBuy)
        {
            onClickBuy(goods);
        }
    }
    #endregion

    #region Filter
    /// <summary>
    /// All keeps only Use and Wait buffs, so other types never show here. Any other filter value,
    /// such as Max, leaves the list empty and SetList_Buff shows the empty message.
    /// </summary>
    private void SetFilterList_Buff()
    {
        filterUseList.Clear();
        switch (filterUse)
        {
            // All
            case FilterBuff.All:
                {
                    for (int i = 0; i < buffs.Count; ++i)
                    {
                        if (Club.BuffType.Use == buffs[i].type || Club.BuffType.Wait == buffs[i].type)
                        {
                            filterUseList.Add(buffs[i]);
                        }
                    }
                }
                break;

            // Use
            case FilterBuff.Use:
                EqualsType_Buff(Club.BuffType.Use);
                break;

            // Wait
            case FilterBuff.Wait:
                EqualsType_Buff(Club.BuffType.Wait);
                break;
        }
    }

    void EqualsType_Buff(Club.BuffType type)
    {
        for (int i = 0; i < buffs.Count; ++i)
        {
            if (type == buffs[i].type)
            {
                filterUseList.Add(buffs[i]);
            }
        }
    }

    /// <summary>
    /// Relies on the item data being the BaseMenuData made in SetFilter, whose type is the
    /// FilterBuff index; the labels update before the list is refiltered and rebuilt.
    /// </summary>
    void OnFilter_Buff(ClubMenuListItemUI.IMenuItemData data)
    {
        if (null != uiBuffFilter) // Close Menu
        {
            uiBuffFilter.OnCloseMenu();
        }

        ClubMenuListItemUI.BaseMenuData menu = data as ClubMenuListItemUI.BaseMenuData;
        filterUse = (FilterBuff)menu.type;

        UIUtil.SetLabel(label_BuffFilter, Utility.GetFilterBuffName(filterUse));
        UIUtil.SetLabel(label_FilterDesc, Utility.GetFilterBuffDesc(filterUse));

        SetFilterList_Buff();
        SetList_Buff();
    }

    /// <summary>
    /// Level 0 is passed on as -1, which keeps every good; filterLevel 3 keeps only goods whose
    /// clubLevel is exactly 3.
    /// </summary>
    void SetFilterList_Shop()
    {
        filterShopList.Clear();
        switch (filterLevel)
        {
            case 0:
                {
                    EqualsType_Level(-1);
                }
                break;

            default:
                {
                    EqualsType_Level(filterLevel);
                }
                break;
        }
    }

    void EqualsType_Level(int level)
    {
        for (int i = 0; i < shop.Count; ++i)
        {
            if (level == -1)
            {
                filterShopList.Add(shop[i]);
            }
            else
            {
                if (shop[i].clubLevel == level)
                {
                    filterShopList.Add(shop[i]);
                }
            }
        }
    }

    /// <summary>
    /// The picked item's type is used directly as the level filter.
    /// </summary>
    void OnFilter_Shop(ClubMenuListItemUI.IMenuItemData data)
    {
        if (null != uiShopFilter) // Close Menu
        {
            uiShopFilter.OnCloseFilter();
        }

        ClubMenuListItemUI.BaseMenuData menu = data as ClubMenuListItemUI.BaseMenuData;
        filterLevel = menu.type;

        UIUtil.SetLabel(label_ShopFilter, Utility.GetFilterLevelName(filterLevel));
        UIUtil.SetLabel(label_ShopDesc, 970075); // XXX Lv 즉시 게시판 투자 가능

        SetFilterList_Shop();
        SetList_Shop();
    }
    #endregion

    /// <summary>
    /// Stores the tab, swaps the visible container and notifies onChangeTap; it does not rebuild
    /// the grid itself.
    /// </summary>
    private void OnChagePage(int tap)
    {
        this.tap = (Tap)tap;

        switch ((Tap)tap)
        {
            case Tap.Buff:
                {
                    SetActiveTap(true);
                }
                break;

            case Tap.Shop:
                {
                    SetActiveTap(false);
                }
                break;
        }

        if (null != onChangeTap)
        {
            onChangeTap(this.tap);
        }
    }

    private void SetActiveTap(bool isBuff)
    {
        UIUtil.SetActive(goBuffList, isBuff);
        UIUtil.SetActive(goShopList, !isBuff);
    }

    private void SetActiveToggle()
    {
        if (null != tapList[(int)Tap.Buff] && null != tapList[(int)Tap.Shop])
        {
            switch (tap)
            {
                case Tap.Buff:
                    {
                        tapList[(int)Tap.Buff].value = true;
                        tapList[(int)Tap.Shop].value = false;
                    }
                    break;

                case Tap.Shop:
                    {
                        tapList[(int)Tap.Buff].value = false;
                        tapList[(int)Tap.Shop].value = true;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Only the labels go back to the all entries; filterUse and filterLevel keep their values
    /// until the next Apply.
    /// </summary>
    public void OnClickClose()
    {
        if (null != uiBuffFilter) // Close Filter
        {
            uiBuffFilter.OnCloseMenu();
        }
        UIUtil.SetLabel(label_BuffFilter, Utility.GetFilterBuffName(FilterBuff.All));

        if (null != uiShopFilter) // Close Filter
        {
            uiShopFilter.OnCloseFilter();
        }
        UIUtil.SetLabel(label_ShopFilter, Utility.GetFilterLevelName(0));

        Close();
    }

    public void OnOKSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }

    public void OnSelectSound()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }

    // Menu Information..
    public class Utility
    {
        // Remain Time -> Text
        public static string GetTime(System.TimeSpan ts)
        {
            // A span of 0 days 1 hour 0 minutes fails the first two checks and shows hours only;
            // zero or under a minute reaches the final text.
            string ReTime = string.Empty;
            // The order of branches matters. For example, 2 days 0 hours 5 minutes fails the first
            // two checks; ts.Days is 2, so the minute branch is skipped and the day branch shows
            // the days.
            if (ts.Days >= 1 && ts.Hours >= 1) // Day, Hour
            {
                ReTime = string.Format("{0}{1}",
                    Manage.Utility.GetStringFormat(970085, ts.Days),
                    Manage.Utility.GetStringFormat(970084, ts.Hours));
            }
            else if (ts.Hours >= 1 && ts.Minutes >= 1)  // Hour, Minute
            {
                ReTime = string.Format("{0}{1}",
                    Manage.Utility.GetStringFormat(970084, ts.Hours),
                    Manage.Utility.GetStringFormat(901021, ts.Minutes));
            }
            else if (ts.Days < 1 && ts.Hours >= 1) // Hour
            {
                ReTime = Manage.Utility.GetStringFormat(970084, ts.Hours);
            }
            else if (ts.Days < 1 && ts.Hours < 1 && ts.Minutes >= 1) // Minute
            {
                ReTime = Manage.Utility.GetStringFormat(901021, ts.Minutes);
            }
            else if (ts.Days >= 1) // Day
            {
                ReTime = Manage.Utility.GetStringFormat(970085, ts.Days);
            }
            else
            {
                ReTime = Manage.Utility.GetString(970248); // 만료 대기중..
            }
            return ReTime;
        }

        // Component
        public static string GetFilterLevelName(int level)
        {
            // Level 0 shares the text used for FilterBuff.All; every other value goes through the
            // level format.
            if (level == 0) return Manage.Utility.GetString(970077); // 레벨:전체

            return Manage.Utility.GetStringFormat(970082, level);
        }

        public static string GetFilterBuffName(FilterBuff buff)
        {
            switch (buff)
            {
                case FilterBuff.All:
                    return Manage.Utility.GetString(970077);

                case FilterBuff.Use:
                    return Manage.Utility.GetString(970076);

                case FilterBuff.Wait:
                    return Manage.Utility.GetString(970078);

                default:
                    return "-";
            }
        }

        public static string GetFilterBuffDesc(FilterBuff buff)
        {
            switch (buff)
            {
                case FilterBuff.All:
                    return Manage.Utility.GetString(970244);

                case FilterBuff.Use:
                    return Manage.Utility.GetString(970073);

                case FilterBuff.Wait:
                    return Manage.Utility.GetString(970074);

                default:
                    return "-";
            }
        }
    }
}
