/*
 * Renders one scouter entry in a list, either from a table row before dispatch (ApplyDefault) or
 * from a live Scouter record (Apply), and forwards clicks as the scout kind. Both entry points
 * store the kind, fill the title, icon and overall range, choose between the cost group and the
 * active-dispatch group, then add event badges from ScoutManager's event info. The active/cost
 * switch has to run before SetCostInfo, which will not write while the active group is shown. The
 * nested CardEmblemInfo pools the kind's card/emblem names and lays them out, using a scrolling
 * wrap layout for more than three names and a grid otherwise.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Manage;


public class ScouterListItem : UIBase
{
    /// <summary>
    /// Invoked by OnClickScout with SCOUT_KIND; when it is null, a click does nothing.
    /// </summary>
    public dgOnClickScouter onClickScout;


    [SerializeField] UILabel    label_Title;
    [SerializeField] UILabel    label_Overall;
    [SerializeField] UILabel    label_Value;        // 미네랄
    [SerializeField] UISprite   sprite_Body;
    [SerializeField] UISprite   sprite_ScoutIcon;   // 스카우터 종류별 아이콘

    //-- Cost Group
    [SerializeField] GameObject go_CostGroup;
    [SerializeField] UILabel    label_Cost;         // Cost : 기본가 미네랄/골드
    [SerializeField] UISprite   sprite_CostIcon;    // 골드/미네랄 아이콘

    //-- Active Group
    [SerializeField] GameObject go_ActiveGroup;
    [SerializeField] GameObject go_TimeGroup;
    [SerializeField] UILabel label_TimeTitle;       // 파견 : 7/7 18:00 ~ 7/8 18:00
    [SerializeField] UILabel label_Time;            // 스카우터 복무 시간
    [SerializeField] UILabel label_Complete;        // 완료

    //-- Special Group : Active
    [SerializeField] GameObject go_SpecialGroup;
    [SerializeField] UILabel    label_SpecialDesc;  // 스카우터 옵션권 선택 가능

    //-- Free Group
    [SerializeField] GameObject go_FreeEventGroup;
    [SerializeField] UILabel    label_FreeTitle;
    [SerializeField] UILabel    label_FreeRefreshTime;

    //-- Event : Overall
    [SerializeField] GameObject go_OverallEventGroup;
    [SerializeField] UILabel    label_OverallEvent;         // 50~55 -> 55~60 효과 적용중 >>
    [SerializeField] UILabel    label_OverallEventDesc;     // 5% 이벤트 가치 상승 효과 적용중

    //-- Event : ScouterEvnet
    [SerializeField] GameObject go_ScouterEventGroup;
    [SerializeField] UILabel label_ScouterEvent;            // 스카우터 할인 이벤트
    [SerializeField] UILabel label_ScouterEventDesc;        // 미네랄 파견비 10% 할인 / 골드 파견비 3% 할인

    //-- Card, Emblem
    [SerializeField] CardEmblemInfo uiCardEmblemInfo;       // 카드/엠블럼 보유 정보

    //-----------------------------------------
    private ManageScoutSendData scouterTBLInfo;
    /// <summary>
    /// scouterTBLInfo above is the table row for the current kind, and SetOverall and SetCostInfo
    /// read it without a null check, so it must be set before they run. scouterInfo is the live
    /// record, and only Apply sets it.
    /// </summary>
    private Scouter scouterInfo;
    /// <summary>
    /// Scout kind; the title and icon switches handle 1 to 4, and any other value leaves both the
    /// title and the icon name empty.
    /// </summary>
    byte scoutKind;
    public byte SCOUT_KIND { get { return this.scoutKind; } }
    ScoutManager scoutMgr { get { return Singleton<ScoutManager>.Inst; } }
    /// <summary>
    /// Forwards the frame tick so the card/emblem strip can auto-scroll; the nested class is a
    /// plain serializable class and gets no Update call of its own.
    /// </summary>
    public void Update()
    {
        if (uiCardEmblemInfo != null)
        {
            uiCardEmblemInfo.Update();
        }
    }
    //-----------------------------------------

    public void ApplyDefault(ManageScoutSendData data)
    {
        // A null row returns at once, leaving the item showing whatever it held before.
        if (data == null)
        {
            return;
        }

        this.scouterTBLInfo = data;
        this.scoutKind = (byte)data.nScoutKind;

        SetDefaultUI();
        SetTitle();
        SetScoutIcon();
        SetActiveInfo(false);

        // With no event info, every badge is hidden, and the overall range and price come straight
        // from the table row.
        var scouterEventInfo = scoutMgr.GetEventInfo();

        if (null == scouterEventInfo)
        {
            SetOverall(false);
            // SetCostInfo returns early while the active group is visible; the active state has
            // already been set above, before any cost is computed.
            SetCostInfo(false, 0);
            SetScouterEventInfo(false, 0);
            SetFreeEventInfo(false);
        }
        else
        {
            SetOverall(
                scouterEventInfo.IsActiveScoutOverallEvent(scoutKind),
                scouterEventInfo.GetEventScoutOverallMinByType(scoutKind),
                scouterEventInfo.GetEventScoutOverallMaxByType(scoutKind)
            );
            // A free event with a positive expire time still shows a price; SetCostInfo shows the
            // free text only when the time is zero or below.
            SetCostInfo(scouterEventInfo.IsActiveFreeEventByKind(scoutKind), scouterEventInfo.GetFreeEventExpireTimeByKind(scoutKind));
            // The badge shows only for a positive sale, while SetCostInfo asks ScoutManager
            // separately for its own discount, so the badge and the price come from different
            // calls.
            SetScouterEventInfo(scouterEventInfo.GetEventScoutDispatchSale(scoutKind) > 0 ? true : false, scouterEventInfo.GetEventScoutDispatchSale(scoutKind));
            SetFreeEventInfo(scouterEventInfo.IsActiveFreeEventByKind(scoutKind));
        }
        
        // The special group is always hidden here, and the active state is applied again after the
        // event groups are set.
        SetSpecialInfo(false);
        SetActiveInfo(false);
        SetCardEmblemInfo();
    }
    /// <summary>
    /// Runs the same steps as ApplyDefault but from a live record, so the table row is looked up by
    /// kind instead of being passed in.
    /// </summary>
    public void Apply(Scouter info)
    {
        if (info == null)
        {
            return;
        }

        scouterInfo = info;
        scoutKind = info.btScoutKind;

        // Must run before SetOverall and SetCostInfo, which read scouterTBLInfo; if no row
        // matches, the previous row stays in place.
        SetScoutTBLInfo();
        SetDefaultUI();
        SetTitle();
        SetScoutIcon();
        // A positive remaining time marks the scouter as dispatched, which hides the cost group
        // and makes the SetCostInfo call below return without writing.
        SetActiveInfo(scouterInfo.nExpireSecond > 0 ? true : false);

        var scouterEventInfo = scoutMgr.GetEventInfo();

        if (null == scouterEventInfo)
        {
            SetOverall(false);
            SetCostInfo(false, 0);
            SetScouterEventInfo(false, 0);
            SetFreeEventInfo(false);
        }
        else
        {
            SetOverall(
                scouterEventInfo.IsActiveScoutOverallEvent(scoutKind),
                scouterEventInfo.GetEventScoutOverallMinByType(scoutKind),
                scouterEventInfo.GetEventScoutOverallMaxByType(scoutKind)
            );
            SetCostInfo(scouterEventInfo.IsActiveFreeEventByKind(scoutKind), scouterEventInfo.GetFreeEventExpireTimeByKind(scoutKind));
            SetFreeEventInfo(scouterEventInfo.IsActiveFreeEventByKind(scoutKind));
            SetScouterEventInfo(scouterEventInfo.GetEventScoutDispatchSale(scoutKind) > 0 ? true : false, scouterEventInfo.GetEventScoutDispatchSale(scoutKind));
        }

        SetSpecialInfo(false);
        SetActiveInfo(scouterInfo.nExpireSecond > 0 ? true : false);
        SetCardEmblemInfo();
    }

    /// <summary>
    /// Writes the fixed captions; both event badges get the literal text E.
    /// </summary>
    void SetDefaultUI()
    {
        UIUtil.SetLabel(label_Overall, Utility.GetString(931006));             // 종합력
        UIUtil.SetLabel(label_ScouterEvent, "E");                       // 스카우터 할인 이벤트
        UIUtil.SetLabel(label_OverallEvent, "E");                       // 종합력 상승 이벤트
        UIUtil.SetLabel(label_SpecialDesc, Utility.GetString(931009));         // 스카우터 옵션권
        UIUtil.SetLabel(label_TimeTitle, Utility.GetString(931015));           // 파견 : %d/%d %d:%d ~ %d/%d %d;%d
        UIUtil.SetLabel(label_FreeTitle, Utility.GetString(931028));           // 파견 신청 무료
        UIUtil.SetLabel(label_Complete, Utility.GetString(931005));            // 파견 완료
    }

    /// <summary>
    /// Scans the list in order and keeps the first row whose kind matches, so any later duplicates
    /// are ignored.
    /// </summary>
    void SetScoutTBLInfo()
    {
        List<ManageScoutSendData> lstData = ManageScoutSendTBL.GetDataList();
        foreach (ManageScoutSendData data in lstData)
        {
            if ((byte)data.nScoutKind == scoutKind)
            {
                scouterTBLInfo = data;
                return;
            }
        }
    }

    void SetTitle()
    {
        string tamerName = string.Empty;
        switch (scoutKind)
        {
            case 1 :
                tamerName = Utility.GetString(931001);
                break;
            case 2 :
                tamerName = Utility.GetString(931002);
                break;
            case 3 :
                tamerName = Utility.GetString(931003);
                break;
            case 4 :
                tamerName = Utility.GetString(931004);
                break;
        }

        UIUtil.SetLabel(label_Title, tamerName);
    }

    void SetScoutIcon()
    {
        string scoutIcon = string.Empty;
        switch (scoutKind)
        {
            case 1 :
                scoutIcon = "SCOUT_40-100";
                break;
            case 2 :
                scoutIcon = "SCOUT_50-100";
                break;
            case 3 :
                scoutIcon = "SCOUT_55-100";
                break;
            case 4 :
                scoutIcon = "SCOUT_80-120";
                break;
        }

        UIUtil.SetSprite(sprite_ScoutIcon, scoutIcon);
    }

    /// <summary>
    /// Shows the table minimum plus eventMin and the table maximum plus eventMax; for example, a
    /// 50-55 row with offsets 5 and 5 shows 55-60. The offsets are added as passed, and isEvent
    /// only decides whether the badge is visible.
    /// </summary>
    void SetOverall(bool isEvent, int eventMin = 0, int eventMax = 0)
    {
        go_OverallEventGroup.SetActive(isEvent);
        if (isEvent)
        {
            UIUtil.SetLabel(label_OverallEventDesc, Utility.GetStringFormat(931027));    // 효과가 적용중 입니다.
        }

        UIUtil.SetLabel(label_Value, string.Format("{0}-{1}", scouterTBLInfo.nOverallMin + eventMin, scouterTBLInfo.nOverallMax + eventMax));
    }

    /// <summary>
    /// Skipped entirely while dispatched, which leaves the last price in place. The free text
    /// appears only when isFreeScouter is true and time is zero or below. Otherwise the table cost
    /// is cut by the ScoutManager discount and truncated to an int: 1000 at 10% gives 900, and 999
    /// at 15% gives 999 - 149 = 850. The icon name is CASH_GOLD_00 followed by the row's cost kind.
    /// </summary>
    public void SetCostInfo(bool isFreeScouter, int time = 0)
    {
        if (go_ActiveGroup.activeSelf == true)
        {
            return;
        }

        string goldText = string.Empty;
        if (isFreeScouter == true && time <= 0)
        {
            goldText = Utility.GetString(931028);
        }
        else
        {
            int costsValue = scouterTBLInfo.nSendCosts;
            byte discount = scoutMgr.GetScoutDispatchSaleByKind(scoutKind);
            if (discount > 0)
            {
                costsValue = costsValue - (int)(costsValue * (discount / 100f));
            }
            goldText = Utility.GetMoneyText(costsValue);
        }


        UIUtil.SetLabel(label_Cost, goldText);
        UIUtil.SetSprite(sprite_CostIcon, string.Format("CASH_GOLD_00{0}", scouterTBLInfo.nCostsKind));
    }

    /// <summary>
    /// Formats seconds as minutes and seconds and never rolls minutes into hours: 125 gives 02:05
    /// and 3700 gives 61:40. Zero or negative input, or a hidden active group, leaves the label
    /// unchanged.
    /// </summary>
    public void SetScouterTimeInfo(int nTimer)
    {
        if (nTimer <= 0)
        {
            return;
        }

        if (go_ActiveGroup.activeSelf == false)
        {
            return;
        }

        UIUtil.SetLabel(label_Time, string.Format("{0:D2}:{1:D2}", nTimer / 60, nTimer % 60));
    }

    /// <summary>
    /// The cost and active groups are never shown together, and a dispatched scouter's icon is
    /// dimmed to 0.2 alpha.
    /// </summary>
    void SetActiveInfo(bool isActive)
    {
        go_ActiveGroup.SetActive(isActive);
        go_CostGroup.SetActive(!isActive);
        sprite_ScoutIcon.alpha = isActive ? 0.2f : 1f;
    }

    /// <summary>
    /// The description is written only when the badge is shown, so a hidden badge keeps its old
    /// text.
    /// </summary>
    void SetScouterEventInfo(bool isEvent, int value = 0)
    {
        go_ScouterEventGroup.SetActive(isEvent);
        if (isEvent)
        {
            string desc = Utility.GetStringFormat(933025, value);        // {0} % 파견비 할인중
            UIUtil.SetLabel(label_ScouterEventDesc, desc);
        }
    }

    void SetSpecialInfo(bool isSpecial)
    {
        go_SpecialGroup.SetActive(isSpecial);
    }

    void SetFreeEventInfo(bool isFreeEvent)
    {
        go_FreeEventGroup.SetActive(isFreeEvent);
    }

    /// <summary>
    /// Init has to come before Apply because Apply takes items from the pool that Init creates. The
    /// row is fetched again by kind here instead of being taken from scouterTBLInfo.
    /// </summary>
    void SetCardEmblemInfo()
    {
        if (uiCardEmblemInfo == null)
        {
            return;
        }

        uiCardEmblemInfo.Init();

        ManageScoutSendData tblInfo = ManageScoutSendTBL.GetData(scoutKind);
        uiCardEmblemInfo.Apply(tblInfo);
    }


    /// <summary>
    /// Zero is accepted and shows an all-zero duration. One day or more uses the day/hour/minute
    /// format and drops the seconds: 90061 seconds gives 1, 1, 1. Under a day, hours, minutes and
    /// seconds are used: 3725 gives 1, 2, 5. Nothing is written while the free-event group is
    /// hidden.
    /// </summary>
    public void RefreshFreeEventTime(int nTimer)
    {
        if (nTimer < 0)
        {
            return;
        }

        if (go_FreeEventGroup.activeSelf == false)
        {
            return;
        }

        string refreshFreeTime = string.Empty;
        var timeSpan = TimeSpan.FromSeconds(nTimer);
        if (timeSpan.Days >= 1)
        {
            refreshFreeTime = Utility.GetStringFormat(931032, timeSpan.Days, timeSpan.Hours, timeSpan.Minutes);                 // {0}일 {1}시간 {2}분마다 갱신
        }
        else
        {
            refreshFreeTime = Utility.GetStringFormat(931033, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);              // {0}시간 {1}분 {2}초마다 갱신
        }

        UIUtil.SetLabel(label_FreeRefreshTime, refreshFreeTime);
    }
    #region # Etc.
    /// <summary>
    /// The pressed state uses PATTERN_003 and Color_07 for both labels; releasing goes back to
    /// PATTERN_002 with Color_10 and Color_08.
    /// </summary>
    void RefreshUIByMouseClickEvent(bool isPress)
    {
        UIUtil.SetSprite(sprite_Body, string.Format("PATTERN_00{0}", !isPress ? 2 : 3));
        label_Overall.color = !isPress ? CustomColor.Color_10 : CustomColor.Color_07;
        label_Value.color = !isPress ? CustomColor.Color_08 : CustomColor.Color_07;
    }
    #endregion

    #region # UIButtonMessage Event
    public void OnClickScout()
    {
        if (onClickScout != null)
        {
            onClickScout(SCOUT_KIND);
        }
    }

    public void OnPressScoutItem()
    {
        RefreshUIByMouseClickEvent(true);
    }

    public void OnReleaseScoutItem()
    {
        RefreshUIByMouseClickEvent(false);
    }
    #endregion

    #region # Card, Emblem Info
    /// <summary>
    /// A serializable helper held in the list item's inspector data rather than a component; the
    /// owning item calls its Init, Apply and Update.
    /// </summary>
    [Serializable]
    public class CardEmblemInfo
    {
        [SerializeField] GameObject go_CardEmblemGroup;
        [SerializeField] UILabel label_All;
        [SerializeField] UIScrollView uiScrollView;
        [SerializeField] UIWrapContent uiWrapContent;   // 카드/엠블럼이 많은 경우
        [SerializeField] UIGrid uiGrid;                 // 카드/엠블럼이 적은 경우
        [SerializeField] UIBase prefab_ListItem;

        /// <summary>
        /// Created lazily by Init and reused across Apply calls.
        /// </summary>
        GameObjectPool pool_ListItem;

        /// <summary>
        /// Builds the pool only on the first call, so each later call from SetCardEmblemInfo reuses
        /// it and only resets the All label.
        /// </summary>
        public void Init()
        {
            // Init
            if (pool_ListItem == null)
            {
                pool_ListItem = GameObjectPool.MakeComponent(go_CardEmblemGroup,
                UIManager.LoadOBJ(new UIResc(prefab_ListItem)),
                10,                                             // Destroy Time.
                5);                                             // Destroy Count.
            }

            UIUtil.SetLabel(label_All, 900401);        // All
        }

        /// <summary>
        /// Scrolls the wrap layout by half the frame time every frame, but only while both the
        /// scroll view and the wrap content are active and enabled, so the grid layout stays still.
        /// </summary>
        public void Update()
        {
            if (!uiScrollView.isActiveAndEnabled || !uiWrapContent.isActiveAndEnabled)
            {
                return;
            }

            float v = Time.deltaTime;
            v = v / 2f;

            uiScrollView.Scroll(v);
        }

        /// <summary>
        /// A row for all kinds shows only the All label and hides both layouts, returning before
        /// any pooled items are cleared.
        /// </summary>
        public void Apply(ManageScoutSendData data)
        {
            UIUtil.SetActive(label_All, data.btAllEmblem == 1 ? true : false);       // 스카우터 타입별 "모든 종류 출전가능"

            // 모든 종류 가능 option. 개수가 많지 않기 때문에 추가하지 않기로 함.
            //-------------------------------------
            if (data.btAllEmblem == 1)
            {
                UIUtil.SetActive(uiGrid, false);
                UIUtil.SetActive(uiWrapContent, false);
                return;
            }
            //-------------------------------------

            List<string> cardEmblemName = data.lstCardEmblemName;
            // With an empty list the whole group is hidden; a later fill with entries shows it
            // again.
            UIUtil.SetActive(go_CardEmblemGroup, 0 < cardEmblemName.Count ? true : false);

            // Returns earlier pooled children before refilling, so items left from a previous kind
            // do not pile up.
            ClearListItem();

            for (int i = 0; i < cardEmblemName.Count; ++i)
            {
                GameObject go;

                // More than three names use the scrolling wrap layout, and three or fewer use the
                // static grid. The check runs for every name but gives the same choice each time.
                if (3 < cardEmblemName.Count)
                {
                    UIUtil.SetActive(uiGrid, false);
                    UIUtil.SetActive(uiWrapContent, true);
                    go = pool_ListItem.AddChild(uiWrapContent.gameObject);
                }
                else
                {
                    UIUtil.SetActive(uiGrid, true);
                    UIUtil.SetActive(uiWrapContent, false);
                    go = pool_ListItem.AddChild(uiGrid.gameObject);
                }

                // When the pool returns no object, that name is skipped and its index is missing
                // from the list.
                if (go == null)
                {
                    continue;
                }

                var uiListItemClass = go.GetComponent<ScouterCardEmblemItemUI>();
                if (uiListItemClass != null)
                {
                    // A '-' entry still takes a pooled child, but that child is left unfilled and
                    // keeps its previous name.
                    if (cardEmblemName[i].Equals("-"))
                    {
                        continue;
                    }

                    // Filled items are renamed index_ScouterCardEmblemItemUI so that the
                    // alphabetical sort in RefreshScrollUI follows list order.
                    uiListItemClass.Apply(cardEmblemName[i]);

                    //List UI 정렬을 위해.
                    uiListItemClass.name = string.Format("{0}_ScouterCardEmblemItemUI", i);
                }
            }

            RefreshScrollUI();
        }

        /// <summary>
        /// Each layout is laid out again only when the pool reports that it removed children from
        /// it.
        /// </summary>
        void ClearListItem()
        {
            if (pool_ListItem.Remove(uiGrid.gameObject))
            {
                uiGrid.Reposition();
            }

            if (pool_ListItem.Remove(uiWrapContent.gameObject))
            {
                uiWrapContent.SortBasedOnScrollMovement();
            }
        }

        /// <summary>
        /// The grid repositions on its next update, and the scroll view is enabled only when the
        /// grid holds more than three children.
        /// </summary>
        void RefreshScrollUI()
        {
            if (uiWrapContent != null && 0 < uiWrapContent.transform.childCount)
            {
                uiWrapContent.SortAlphabetically();
            }

            if (uiGrid != null && 0 < uiGrid.transform.childCount)
            {
                uiGrid.repositionNow = true;
                uiScrollView.enabled = uiGrid.transform.childCount > 3 ? true : false;
            }
        }
    }
    #endregion
}
