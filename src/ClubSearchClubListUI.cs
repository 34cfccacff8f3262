/*
 * Shows club search results from the shared ClubManager search state in a wrapped scroll view,
 * with filter and sort menus and toggles for pending join requests and received invites. Menu
 * picks and toggles write new criteria into that state and call its search methods. Refresh then
 * rebuilds the screen from the stored results. The filtered list is held in filterList. The scroll
 * view's wrap callback reads from it to fill recycled items, and its finish callback asks for the
 * next page.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 구단 검색 결과 표시 UI
/// </summary>
public class ClubSearchClubListUI : UIBase
{
    public class SetInfo
    {
        public List<Club.ClubSearch> lstSearch;
        public List<Club.ClubUnit> searchedList;

        public int joinSendCount;
        public int inviteCount;

        public void ChangeList(List<Club.ClubUnit> lst)
        {
            searchedList = lst;
        }

        /// <summary>
        /// Adds only clubs whose clubKey is not already in searchedList, checking against every
        /// item, including ones added earlier in this loop. searchedList must not be null. Example:
        /// held keys {1,2} plus incoming {2,3} gives {1,2,3}.
        /// </summary>
        public void AddList(List<Club.ClubUnit> lst)
        {
            for (int i = 0; i < lst.Count; i++)
            {
                bool isSame = false;
                for (int j = 0; j < searchedList.Count; j++)
                {
                    if (searchedList[j].clubBase.clubKey == lst[i].clubBase.clubKey)
                    {
                        isSame = true;
                        break;
                    }
                }

                if (!isSame)
                    searchedList.Add(lst[i]);
            }
        }
    }

    #region UI상수

#pragma warning disable 0649

    /// <summary>
    /// 상단 - 문자열
    /// </summary>
    [Header("Top Group")]
    [SerializeField] Unit.StringUIs unit_TopStrings;

    /// <summary>
    /// 검색결과가 없는 경우 - 전체
    /// </summary>
    [Header("NoData Group")]
    [SerializeField] GameObject object_NoDataRoot;

    /// <summary>
    /// 검색결과가 없는 경우 - 안내문
    /// </summary>
    [SerializeField] Unit.StringUIs unit_NoDataStrings;

    /// <summary>
    /// 검색결과가 있는 경우 - 전체
    /// </summary>
    [Header("Main Group")]
    [SerializeField] Unit.StringUIs unit_MainStrings;

    /// <summary>
    /// Root of the results view. ApplyView shows either this or the no-data root, never both.
    /// </summary>
    [SerializeField] GameObject object_MainRoot;

    /// <summary>
    /// 스크롤바
    /// </summary>
    [SerializeField] Unit.ScrollViewUI unit_ScrollView;

    /// <summary>
    /// 필터 메뉴
    /// </summary>
    [SerializeField] Unit.MenuListUI unit_FilterMenu;

    /// <summary>
    /// 필터 이름
    /// </summary>
    [SerializeField] UILabel label_FilterName;

    /// <summary>
    /// 정렬 메뉴
    /// </summary>
    [SerializeField] Unit.MenuListUI unit_SortMenu;

    /// <summary>
    /// 정렬이름
    /// </summary>
    [SerializeField] UILabel label_SortName;

    /// <summary>
    /// 가입대기 버튼
    /// </summary>
    [SerializeField] UIButtonEx button_JoinSend;
    /// <summary>
    /// The toggle holds the on/off state and its label shows the counts; the button beside it only
    /// controls whether the control can be used.
    /// </summary>
    [SerializeField] UIToggleEx toggle_JoinSend;

    /// <summary>
    /// 초대받은 클럽 버튼
    /// </summary>
    [SerializeField] UIButtonEx button_Invite;
    [SerializeField] UIToggleEx toggle_Invite;

    /// <summary>
    /// 검색입력
    /// </summary>
    [SerializeField] UIInput input_Search;

#pragma warning restore 0649

    #endregion

    /// <summary>
    /// Every read goes through the ClubManager singleton, so this screen and anything else using
    /// ClubManager share the same criteria and results.
    /// </summary>
    Club.SearchInfo searchInfo
    {
        get { return ClubManager.Inst.searchInfo; }
    }

    public List<Club.ClubSearch> searchList
    {
        get { return searchInfo.lstResult; }
    }

    List<Club.ClubSearch> filterList { get; set; }

    int showItemCount
    {
        // Number of item objects actually created. The wrap view reuses them for every row, so 12
        // results still use only 5 objects.
        get { return 5; }
    }

    int pageRowCount
    {
        get { return 10; }
    }

    int maxJoinCount
    {
        // Read from the club definition table each time it is used.
        get { return (int)ClubDefineTBL.GetData(ClubDefine.MaxSignUp); }
    }

    #region 초기화 및 종료
    bool isStart { get; set; }

    /// <summary>
    /// The wrap callbacks set here are the only way recycled rows receive data while scrolling.
    /// </summary>
    public override void Init()
    {
        base.Init();

        unit_TopStrings.Apply(0, UIString.ID.COMMON_NAME);

        unit_NoDataStrings.Apply(0, UIString.ID.CLUB_SEARCH_NOMATCHEMGCLUB);
        unit_NoDataStrings.Apply(1, UIString.ID.CLUB_SEARCH_GUIDE1);
        unit_NoDataStrings.Apply(2, UIString.ID.CLUB_SEARCH_GUIDE2);

        unit_MainStrings.Apply(0, UIString.ID.COMMON_FILTER);
        unit_MainStrings.Apply(1, UIString.ID.COMMON_SORTBY);

        unit_ScrollView.Init();
        unit_ScrollView.onWrapUpdate = UpdateScrollview;
        unit_ScrollView.onWrapFinish = OnNextPage;
    }

    public override void Clear()
    {
        // Without a list, UpdateScrollview skips every callback until ApplyScrollView builds a new
        // one.
        filterList = null;

        base.Clear();
    }

    public void OnEnable()
    {
        // Resets layout and scroll position each time the panel is shown again.
        if (unit_ScrollView != null)
        {
            unit_ScrollView.Reposition();
            unit_ScrollView.ResetPosition();
        }
    }

    public void Apply()
    {
        // Starts in the no-data view; Refresh switches views once results are in.
        ApplyView(true);
        ApplyFilterMenu();
        ApplySortMenu();
        ApplyJoinSend();
        ApplyInviteInfo();
    }

    public void Refresh()
    {
        // Views are chosen from the unfiltered results, so a filter that removes every club still
        // leaves the results view showing.
        ApplyView(searchList.Count > 0 ? false : true);
        ApplyScrollView();
        ApplyJoinSend();
        ApplyInviteInfo();
        RefreshFilterMenu();
        RefreshSortMenu();
    }

    void ApplyView(bool bNoData)
    {
        if (null != object_NoDataRoot)
        {
            UIUtil.SetActive(object_NoDataRoot, bNoData);
        }

        if (null != object_MainRoot)
        {
            UIUtil.SetActive(object_MainRoot, !bNoData);
        }
    }

    void ApplyScrollView()
    {
        if (unit_ScrollView == null)
            return;

        // With no results, the items already in the scroll view are left as they are.
        if (searchInfo.lstResult == null || searchInfo.lstResult.Count <= 0)
            return;

        filterList = Manage.Utility.Filter<Club.ClubSearch>(searchInfo.lstResult, Filtering);
        // The filter is applied here, on the client, to the current results.
        if (filterList == null || filterList.Count <= 0)
        {
            unit_ScrollView.RemoveAll();
            // Marks the list for a full rebuild, so the next non-empty result creates items again
            // and does not refresh the removed ones.
            searchInfo.isRefresh = true;
            return;
        }

        // On the last page with at least four rows, a null entry is appended, so the wrap count is
        // one row past the data and that row's item is applied with null.
        if (searchInfo.isLastPage && 4 <= filterList.Count)
        {
            filterList.Add(null);
        }

		unit_ScrollView.wrapContents.hideInactive = false;
        // Sets the total row count that wrapping spans, which can be more than the item objects
        // created.
        unit_ScrollView.SetWrapContents(filterList.Count);

        // isRefresh chooses between creating items from scratch and refreshing the ones already
        // there.
        if (searchInfo.isRefresh == true)
        {
            ResetScrollView(filterList);
        }
        else
        {
            RefreshScrollView(filterList);
        }
    }

    void ResetScrollView(List<Club.ClubSearch> lst)
    {
        if (unit_ScrollView == null)
            return;

        // Example: 3 filtered rows make 3 items; 20 rows make 5.
        int count = Mathf.Min(showItemCount, lst.Count);

        unit_ScrollView.RemoveAll();

        for (int cntIndex = 0; cntIndex < count; cntIndex++)
        {
            if (lst.Count <= cntIndex)
                return;

            ClubSearchListItemUI item = unit_ScrollView.AddItem<ClubSearchListItemUI>();
            if (item != null)
            {
                item.Init();
                item.Apply(filterList[cntIndex]);
                // Names such as "0003-02" for page 3, row 2. The zero padding makes the
                // alphabetical sort below follow row order, with 10 after 09.
                item.transform.name = string.Format("{0:D4}-{1:D2}", searchInfo.pageNO, cntIndex);
                item.onEnterCancel = OnEnterCancel;
            }
        }

        unit_ScrollView.Reposition();
		unit_ScrollView.ResetPosition(); 
        // 리스트 순서 강제 정렬
        unit_ScrollView.SortAlphabetically();

        // Cleared so later refreshes reuse these items until a filter, search or toggle asks for a
        // rebuild.
        searchInfo.isRefresh = false;
    }

    void RefreshScrollView(List<Club.ClubSearch> lst)
    {
        if (unit_ScrollView == null)
            return;

        int count = Mathf.Min(showItemCount, lst.Count);

        for (int cntIndex = 0; cntIndex < count; cntIndex++)
        {
            if (lst.Count <= cntIndex)
                return;

            // Only the first five objects are refreshed in place; their data is not applied again.
            ClubSearchListItemUI item = unit_ScrollView.FindItem<ClubSearchListItemUI>(cntIndex);
            if (item != null)
            {
                item.Refresh();
            }
        }
    }

    /// <summary>
    /// wrapIndex picks the pooled item object and realIndex picks the row in filterList. An index
    /// past the end leaves the item unchanged.
    /// </summary>
    void UpdateScrollview(GameObject go, int wrapIndex, int realIndex)
    {
        if (filterList == null || filterList.Count < 0)
            return;

        if (realIndex < filterList.Count)
        {
            ClubSearchListItemUI item = unit_ScrollView.FindItem<ClubSearchListItemUI>(wrapIndex);
            if (item != null)
            {
                item.Init();
                item.Apply(filterList[realIndex]);
                item.transform.name = string.Format("{0:D4}-{1:D2}", searchInfo.pageNO, realIndex);
                item.onEnterCancel = OnEnterCancel;
            }
        }
    }
    #endregion

    #region 메뉴 리스트 설정

    /// <summary>
    /// 필터 메뉴를 출력한다
    /// </summary>
    void ApplyFilterMenu()
    {
        if (unit_FilterMenu == null)
            return;

        // The three entries match filter values 0 to 2, so each index doubles as the enum value
        // and as the item's type.
        unit_FilterMenu.count = 3;
        unit_FilterMenu.Apply();

        for (int cntIndex = 0; cntIndex < unit_FilterMenu.count; cntIndex++)
        {
            ClubMenuListItemUI item = unit_FilterMenu.Get<ClubMenuListItemUI>(cntIndex);
            if (item != null)
            {
                item.Apply(new ClubMenuListItemUI.BaseMenuData(cntIndex, GetFilterName((Club.SearchInfo.FilterType)cntIndex)));
                item.onAction = OnFilter;
            }
        }

        RefreshFilterMenu();
    }

    /// <summary>
    /// 필터 출력정보 재설정
    /// </summary>
    void RefreshFilterMenu()
    {
        if (label_FilterName != null)
        {
            UIUtil.SetLabel(label_FilterName, GetFilterName(searchInfo.filterType));
        }

        if (unit_FilterMenu != null)
        {
            for (int cntIndex = 0; cntIndex < unit_FilterMenu.count; cntIndex++)
            {
                ClubMenuListItemUI item = unit_FilterMenu.Get<ClubMenuListItemUI>(cntIndex);
                if (item != null)
                {
                    // The as-cast assumes ApplyFilterMenu gave every entry BaseMenuData. Only the
                    // entry whose type matches the current filter is selected.
                    bool isSelect = ((item.data as ClubMenuListItemUI.BaseMenuData).type == (int)searchInfo.filterType) ? true : false;
                    item.SetSelect(isSelect);
                }
            }
        }
    }

    /// <summary>
    /// 필터 이름을 반환한다
    /// </summary>
    /// <param name="filterType"></param>
    /// <returns></returns>
    string GetFilterName(Club.SearchInfo.FilterType filterType)
    {
        switch (filterType)
        {
            case Club.SearchInfo.FilterType.None: return Manage.Utility.GetString(UIString.ID.CLUB_FILTER_NONE);
            case Club.SearchInfo.FilterType.JM_Sign: return Manage.Utility.GetString(UIString.ID.CLUB_FILTER_AUTH);
            case Club.SearchInfo.FilterType.JM_Free: return Manage.Utility.GetString(UIString.ID.CLUB_FILTER_FREE);
        }

        // A filter value with no case gives a null name.
        return null;
    }

    /// <summary>
    /// 필터 선택 이벤트
    /// </summary>
    /// <param name="data"></param>
    void OnFilter(ClubMenuListItemUI.IMenuItemData data)
    {
        if (unit_FilterMenu != null)
        {
            // The menu closes even when data is null.
            unit_FilterMenu.OnCloseMenu();
        }

        if (data == null)
            return;

        ClubMenuListItemUI.BaseMenuData param = data as ClubMenuListItemUI.BaseMenuData;

        // A new filter starts again from page 0 in normal search mode, which also turns off any
        // join or invite list.
        searchInfo.pageNO = 0;
        searchInfo.searchState = Club.SearchInfo.SearchState.Normal;
        searchInfo.filterType = (Club.SearchInfo.FilterType)param.type;
        searchInfo.OnSearch(true);
    }

    bool Filtering(Club.ClubSearch clubSearch)
    {
        switch (searchInfo.filterType)
        {
            // Examples: JM_Sign keeps only clubs that pass the sign-up join check; None and any
            // other value keep every club.
            case Club.SearchInfo.FilterType.JM_Sign: return Club.Utility.FilterJoinType_Sign(clubSearch.clubBase);
            case Club.SearchInfo.FilterType.JM_Free: return Club.Utility.FilterJoinType_Auto(clubSearch.clubBase);
            default: return true;
        }
    }

    /// <summary>
    /// 정렬 메뉴를 출력한다
    /// </summary>
    void ApplySortMenu()
    {
        if (unit_SortMenu == null)
            return;

        // Eight entries map to sort values 0 to 7 by index, the same way as the filter menu.
        unit_SortMenu.count = 8;
        unit_SortMenu.Apply();

        for (int cntIndex = 0; cntIndex < unit_SortMenu.count; cntIndex++)
        {
            ClubMenuListItemUI item = unit_SortMenu.Get<ClubMenuListItemUI>(cntIndex);
            if (item != null)
            {
                item.Apply(new ClubMenuListItemUI.BaseMenuData(cntIndex, GetSortName((Club.SearchInfo.SortType)cntIndex)));
                item.onAction = OnSort;
            }
        }

        RefreshSortMenu();
    }

    /// <summary>
    /// 정렬 출력정보 재설정
    /// </summary>
    void RefreshSortMenu()
    {
        if (label_SortName != null)
        {
            UIUtil.SetLabel(label_SortName, GetSortName(searchInfo.sortType));
        }

        if (unit_SortMenu != null)
        {
            for (int cntIndex = 0; cntIndex < unit_SortMenu.count; cntIndex++)
            {
                ClubMenuListItemUI item = unit_SortMenu.Get<ClubMenuListItemUI>(cntIndex);
                if (item != null)
                {
                    bool isSelect = ((item.data as ClubMenuListItemUI.BaseMenuData).type == (int)searchInfo.sortType) ? true : false;
                    item.SetSelect(isSelect);
                }
            }
        }
    }

    /// <summary>
    /// 정렬 이름을 반환한다
    /// </summary>
    /// <param name="sortType"></param>
    /// <returns></returns>
    string GetSortName(Club.SearchInfo.SortType sortType)
    {
        switch (sortType)
        {
            case Club.SearchInfo.SortType.APoint_Desc: return Manage.Utility.GetString(UIString.ID.CLUB_SORT_WEEKLY_POINT_URE); 
            case Club.SearchInfo.SortType.APoint_Asc: return Manage.Utility.GetString(UIString.ID.CLUB_SORT_WEEKLY_POINT_ASC); 
            case Club.SearchInfo.SortType.AccAPoint_Desc: return Manage.Utility.GetString(UIString.ID.ClUB_SORT_ACC_POINT_URE); 
            case Club.SearchInfo.SortType.AccAPoint_Asc: return Manage.Utility.GetString(UIString.ID.ClUB_SORT_ACC_POINT_ASC);                 
            case Club.SearchInfo.SortType.Member_Desc: return Manage.Utility.GetString(UIString.ID.CLUB_SORT_MEM_URE); 
            case Club.SearchInfo.SortType.Member_Asc: return Manage.Utility.GetString(UIString.ID.CLUB_SORT_MEM_ASC); 
            case Club.SearchInfo.SortType.Overall_Desc: return Manage.Utility.GetString(UIString.ID.CLUB_SORT_OVERALL_URE); 
            case Club.SearchInfo.SortType.Overall_Asc: return Manage.Utility.GetString(UIString.ID.CLUB_SORT_OVERALL_ASC);
        }

        return null;
    }

    /// <summary>
    /// 정렬 선택 이벤트
    /// </summary>
    /// <param name="data"></param>
    void OnSort(ClubMenuListItemUI.IMenuItemData data)
    {
        if (unit_SortMenu != null)
        {
            unit_SortMenu.OnCloseMenu();
        }

        if (data == null)
            return;

        ClubMenuListItemUI.BaseMenuData param = data as ClubMenuListItemUI.BaseMenuData;

        // As with filters, a new sort resets paging and mode before searching again.
        searchInfo.pageNO = 0;
        searchInfo.searchState = Club.SearchInfo.SearchState.Normal;
        searchInfo.sortType = (Club.SearchInfo.SortType)param.type;
        searchInfo.OnSearch(true);
    }

    int Sorting(Club.ClubSearch lhs, Club.ClubSearch rhs)
    {
        switch (searchInfo.sortType)
        {
            case Club.SearchInfo.SortType.APoint_Desc: return Club.Utility.SortClub_APointDesc(lhs.clubBase, rhs.clubBase);
            case Club.SearchInfo.SortType.APoint_Asc: return Club.Utility.SortClub_APointAsc(lhs.clubBase, rhs.clubBase);
            case Club.SearchInfo.SortType.Member_Desc: return Club.Utility.SortClub_MemberDesc(lhs.clubBase, rhs.clubBase);
            case Club.SearchInfo.SortType.Member_Asc: return Club.Utility.SortClub_MemberAsc(lhs.clubBase, rhs.clubBase);
            case Club.SearchInfo.SortType.Overall_Desc: return Club.Utility.SortClub_OverallDesc(lhs.clubBase, rhs.clubBase);
            case Club.SearchInfo.SortType.Overall_Asc: return Club.Utility.SortClub_OverallAsc(lhs.clubBase, rhs.clubBase);
        }

        // The two accumulated-point orders and any other value return 0, so those pairs compare
        // equal.
        return 0;
    }

    /// <summary>
    /// 가입대기 클럽보기 버튼을 출력한다
    /// </summary>
    void ApplyJoinSend()
    {
        if (null == button_JoinSend || null == toggle_JoinSend)
            return;

        // The label shows pending requests against the table limit, for example 2 of 5.
        UIUtil.SetLabel(toggle_JoinSend.textLabel, Manage.Utility.GetStringFormat(UIString.ID.CLUB_SEARCH_REQUEST, searchInfo.joinSendCount, maxJoinCount));
        // Disabled while ClubManager reports isJoin, or when there are no pending requests.
        UIUtil.SetButtonEnable(button_JoinSend, (ClubManager.Inst.isJoin || searchInfo.joinSendCount <= 0) ? false : true);
        // The toggle is on only while the search state is JoinSend.
        toggle_JoinSend.Set((searchInfo.searchState == Club.SearchInfo.SearchState.JoinSend) ? true : false, true);
    }

    void ApplyInviteInfo()
    {
        if (null == button_Invite || null == toggle_Invite)
            return;

        UIUtil.SetLabel(toggle_Invite.textLabel, Manage.Utility.GetStringFormat(UIString.ID.CLUB_SEARCH_INVITE, searchInfo.inviteCount));
        // Same rule as the join button: disabled while ClubManager reports isJoin, or when no
        // invites are held.
        UIUtil.SetButtonEnable(button_Invite, (ClubManager.Inst.isJoin || searchInfo.inviteCount <= 0) ? false : true);
        toggle_Invite.Set((searchInfo.searchState == Club.SearchInfo.SearchState.Invite) ? true : false, true);
    }

    #endregion

    #region UI 이벤트

    /// <summary>
    /// 클럽 top100 클릭
    /// </summary>
    public void OnTop100()
    {
        // Opens the top-ranking box from page 0 with no ranker list and no club rank given.
        ClubTopRankBoxUI.SetInfo info = new ClubTopRankBoxUI.SetInfo();
        info.lstRanker = null;
        info.pageNO = 0;
        info.myClubRank = 0;
        ClubTopRankBoxUI.Open(info);
    }

    /// <summary>
    /// 가입대기 버튼 클릭
    /// </summary>
    public void OnJoinSend()
    {
        if (null == toggle_JoinSend)
            return;

        if (toggle_JoinSend.value == true)
        {
            searchInfo.searchState = Club.SearchInfo.SearchState.JoinSend;
            // Forces a full rebuild when the requested list comes back, so rows from the normal
            // search are not reused.
            searchInfo.isRefresh = true;
            ClubInterface.OnClubJoinSendList();
        }
        else
        {
            // Turning the toggle off returns to a normal search from page 0.
            searchInfo.pageNO = 0;
            searchInfo.searchState = Club.SearchInfo.SearchState.Normal;
            searchInfo.OnSearch(true);
        }
    }

    /// <summary>
    /// 초대받은 클럽 보기
    /// </summary>
    public void OnInviteInfo()
    {
        if (null == toggle_Invite)
            return;

        if (toggle_Invite.value == true)
        {
            // Works like the join toggle, but for received invites.
            searchInfo.searchState = Club.SearchInfo.SearchState.Invite;
            searchInfo.isRefresh = true;
            ClubInterface.OnClubInviteRecvList();
        }
        else
        {
            searchInfo.pageNO = 0;
            searchInfo.searchState = Club.SearchInfo.SearchState.Normal;
            searchInfo.OnSearch(true);
        }
    }

    /// <summary>
    /// 검색 초기화
    /// </summary>
    public void OnDefault()
    {
        searchInfo.OnDefault();
    }

    /// <summary>
    /// 검색 버튼 클릭
    /// </summary>
    void OnSearch()
    {
        // An empty name passes and searches with no name. A single-character name, such as "A",
        // shows a message and stops.
        if (!string.IsNullOrEmpty(searchInfo.clubName) && searchInfo.clubName.Length < 2)
        {
            MessageUI.Active(UIString.ID.CLUB_COMMON_INPUT_CHANGE, -1, true);
            return;
        }
        searchInfo.pageNO = 0;
        searchInfo.OnSearch(true);
    }

    /// <summary>
    /// 다음 페이지 요청
    /// </summary>
    void OnNextPage()
    {
        // Called from the scroll view's finish callback set in Init.
        searchInfo.OnNextPage();
    }

    /// <summary>
    /// 검색 시작 이벤트
    /// </summary>
    public void OnDetailSearch()
    {
        if (input_Search != null)
        {
            // Copies the typed text into the search state and then clears the input box.
            searchInfo.clubName = input_Search.value;
            input_Search.value = string.Empty;
        }
        // Clears the level criterion, so a detail search matches on name alone.
        searchInfo.clubLevel = 0;
        OnSearch();
    }

    /// <summary>
    /// 참가 신청 취소 이벤트
    /// </summary>
    /// <param name="clubBase"></param>
    void OnEnterCancel(Club.ClubBase clubBase)
    {
        // The cancel request is sent only when the user confirms with Ok; any other result does
        // nothing.
        ClubMessageBoxUI.Open((msgID) =>
        {
            // Uses the clubKey captured when the item raised the event.
            if (msgID == MsgID.Ok) ClubInterface.OnClubEnterCancel(clubBase.clubKey);
            return;
        },
        Manage.Utility.GetStringFormat(UIString.ID.CLUB_SEARCH_CANCEL, clubBase.clubName)
        , Manage.Utility.GetString(UIString.ID.COMMON_CANCEL));
    }

    public void OnOKSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }

    public void OnCancelSound()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
    }

    public void OnSelectSound()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }

    #endregion
}
