/*
 * Shows the monthly daily check-in board. Apply stores the month, the count and the gift list,
 * shows the final reward and the cost of an extra check-in, and rebuilds one pooled element per
 * gift keyed by day. On a first open with days left it sends an attendance update request;
 * otherwise it draws checks from each gift's isCheck. AdjustCheck(int) marks a given day by
 * starting that element's check effect and setting effectCheck. That flag blocks closing and extra
 * check-ins until the element calls EndCheckEffect, which then shows the gift message.
 */
using UnityEngine;
using System.Collections.Generic;
using Manage;
using System;

public class DailyCheckUI : UIBase
{
    DailyData daily
    {
        get { return Singleton<UserBase>.Inst.dailyData; }
    }

    // 로그인 월, 로그인 카운트
    int m_LoginMonth;
    int m_LoginCount;

    /// <summary>
    /// Element objects keyed by day number starting at 1; rebuilt on every Apply and set to null by
    /// Clear, so Init must run again before the board is reused.
    /// </summary>
    Dictionary<int, GameObject> dailyObjList;
    bool itemPopup = false;
    /// <summary>
    /// True while a check effect is running; set by AdjustCheck(int) and cleared by Apply and
    /// EndCheckEffect.
    /// </summary>
    bool effectCheck = false;

    // 프리팹 풀
    GameObjectPool goPool_Daily;

    // 그리드 오브젝트
    [SerializeField] UIGrid grid_List;

    // 일반 일차.
    [SerializeField] GameObject element_Daily;

    // 스크롤 뷰.
    [SerializeField] UIScrollView sv;

    // 보상 아이템.
    [SerializeField] Unit.ItemUnitUI itemUI;

    [SerializeField] UILabel label_LastReward;
    [SerializeField] UILabel label_AddAtendanceTitle;
    [SerializeField] UILabel label_AddAtendanceCost;
    [SerializeField] UIButton btn_ReCheck;
    [SerializeField] UILabel label_OKTitle;
    [SerializeField] UIButton btn_OK;

    #region Property
    public dgOnUIEventArg1 onClickElement;
    public dgOnUIEventArg1 onClickAddAtendance;

    /// <summary>
    /// Chooses which message EndCheckEffect shows and whether Apply sends the attendance request.
    /// </summary>
    public bool firstOpen
    {
        get;
        private set;
    }

    DailyGiftList m_dailyList
    {
        get;
        set;
    }
    #endregion

    #region Game Event
    public override void Init()
    {
        base.Init();

        if (null == dailyObjList)
            dailyObjList = new Dictionary<int, GameObject>();

        if (null == goPool_Daily)
            goPool_Daily = GameObjectPool.MakeComponent(this.gameObject, element_Daily, 30);

        // 보상 아이템.
        UIUtil.SetLabel(label_LastReward, 936024);			// 보상아이템
        UIUtil.SetLabel(label_AddAtendanceTitle, 936019);	// 추가출석

        UIUtil.SetLabel(label_OKTitle, 900081);				// 확인
    }

    public override void Clear()
    {
        dailyObjList.Clear();
        dailyObjList = null;

        base.Clear();
    }

    public override bool Shuts()
    {
        // Returns true even when closing is held back by a running effect.
        if (!effectCheck)
            OnClick_Close();

        return true;
    }
    #endregion

    #region Member Funcion
    public void Apply(int loginMonth, int loginCount, DailyGiftList dailyList, bool firstOpen = true, bool isPlayCheckEffect = true)
    {
        m_dailyList = dailyList;
        m_LoginMonth = loginMonth;
        m_LoginCount = loginCount;

        effectCheck = false;

        this.firstOpen = firstOpen;

        Apply_LastRewardItem(dailyList);
        Apply_RewardList();

        // 추가출석 비용 표시
        DailyGiftData data = m_dailyList.GetData(m_LoginCount + 1 > 28 ? 28 : m_LoginCount + 1);
        if (data != null)
            UIUtil.SetLabel(label_AddAtendanceCost, data.nCost);

        // Only a first open with days remaining sends the request; a reopen or a completed month
        // just redraws the stored check state.
        if (firstOpen && loginCount < dailyList.maxDay)
        {
            Net.GProtocol.OnSend_R_DAILY_UPDATE_ATTENDANCE();
        }
        else
        {
            AdjustCheck();
        }
    }

    #region Set Data
    void Apply_LastRewardItem(DailyGiftList dailyList)
    {
        if (null == dailyList)
            return;

        // The final reward shown is the gift for maxDay.
        DailyGiftData data = dailyList.GetData(dailyList.maxDay);
        if (data != null && null != itemUI)
        {
            itemUI.SetToolTip(null, false);
            itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon128), false);
            itemUI.Apply(new ItemUnit(data.nItemUID, data.nItemValue), false);
        }
    }

    #region Apply Reward List
    void Apply_RewardList()
    {
        // 데일리 체크 리스트가 없는 경우.
        if(m_dailyList == null)
            return;

        SetScrollViewState(false);
        // Old elements go back to the pool before the list is rebuilt, and the scroll view stays
        // disabled while the elements are added, then is turned back on.
        goPool_Daily.Remove(grid_List.gameObject);
        dailyObjList.Clear();

        // 일일 체크
        for (int i = 0; i < m_dailyList.lstData.Count; i++)
        {
            DailyGiftData data = m_dailyList.lstData[i];

            GameObject objPoolElement = MakePoolElement(grid_List.gameObject, data);
            if (null != objPoolElement)
            {
                Element_Daily objDailyElement = objPoolElement.GetComponent<Element_Daily>();
                // The day follows the list position, so the first gift is day 1 whatever its own
                // nDay.
                objDailyElement.day = i + 1;

                dailyObjList.Add(objDailyElement.day, objPoolElement);
            }
        }

        grid_List.repositionNow = true;
        SetScrollViewState(true);
    }

    // Enable on scrollview. script.
    void SetScrollViewState(bool state)
    {
        if (null != sv)
            sv.enabled = state;
    }
    #endregion

    #region Make Obj
    GameObject MakePoolElement(GameObject grid, DailyGiftData data)
    {
        GameObject addObject = goPool_Daily.AddChild(grid);

        if (null == addObject)
        {
            return null;
        }

        Element_Daily objElement = addObject.GetComponent<Element_Daily>();
        if (null != objElement)
        {
            objElement.Apply(data.nItemUID, data.nItemValue);
            objElement.ActiveCheck(false);
            objElement.ActiveCheck_Effect(false);
            // Each element calls back EndCheckEffect when its check animation ends.
            objElement.endCheckAnimation = EndCheckEffect;
            // The label shows the gift's own nDay.
            UIUtil.SetLabel(objElement.label, data.nDay.ToString());
        }

        return addObject;
    }

    string GetItemIcon(int itemUID)
    {
        ItemTBLData itemData = ItemTBL.GetData(itemUID);
        return itemData.itemIcon;
    }
    #endregion

    // 체크 표시하기
    public void AdjustCheck(int today)
    {
        // 로그인 카운트값 즉석 변경을 위한 코드
        m_LoginCount = today;
        // Set before the effects start, so Shuts, OnClick_Close and OnClickAddAttendance hold off
        // until EndCheckEffect clears it.
        effectCheck = true;

        foreach (DailyGiftData data in m_dailyList.lstData)
        {
            GameObject obj = null;
            // Elements are looked up by each gift's nDay; a gift with no matching element is
            // skipped.
            dailyObjList.TryGetValue(data.nDay, out obj);

            if (null == obj)
                continue;

            Element_Daily element = obj.GetComponent<Element_Daily>();

            if (null == element)
                continue;

            if (element.day == today)
            {
                element.ActiveCheck_Effect(true);
            }
            else
            {
                // For example, with today 3, day 3 plays its effect, days 1 and 2 show a check and
                // days 4 onward show none.
                element.ActiveCheck(element.day >= today ? false : true);
                element.ActiveCheck_Effect(false);
            }
        }
    }
    public void AdjustCheck()
    {
        foreach (DailyGiftData data in m_dailyList.lstData)
        {
            GameObject obj = null;
            dailyObjList.TryGetValue(data.nDay, out obj);

            if (null == obj)
                continue;

            Element_Daily element = obj.GetComponent<Element_Daily>();

            if (null == element)
                continue;

            // Redraws straight from the stored flags with every effect off, and leaves effectCheck
            // untouched.
            element.ActiveCheck(data.isCheck);
            element.ActiveCheck_Effect(false);
        }
    }

    void EndCheckEffect()
    {
        effectCheck = false;

        // Reads the gift for m_LoginCount from the table for m_LoginMonth, not from m_dailyList;
        // effectCheck is already cleared here, so a missing table, gift or item still releases the
        // close lock.
        DailyGiftList list = DailyGiftTBL.GetDataList(m_LoginMonth);
        if (null == list)
            return;

        DailyGiftData data = list.GetData(m_LoginCount);
        if (null == data)
            return;

        ItemTBLData itemData = ItemTBL.GetData(data.nItemUID);
        if (null == itemData)
            return;

        string msg = null;
        // Both format strings take m_LoginCount as their argument, and firstOpen picks which one
        // is used.
        if (firstOpen)
            msg = string.Format(Manage.Utility.GetString(936018), m_LoginCount);
        else
            msg = string.Format(Manage.Utility.GetString(936027), m_LoginCount);	// 동일출석 메시지 추가.

        MessageItemBoxExUI.OpenDialog(MessageItemBoxExUI.TYPE.Item, data.nItemUID, data.nItemValue, MsgType.Ok, null, NotiType.Notification, null, msg);
        
        effectCheck = false;
    }

    public bool ActiveEffectCheck()
    {
        return effectCheck;
    }

    /// <summary>
    /// Changes only the stored count; the board is not redrawn.
    /// </summary>
    public void SetLoginCount(byte count)
    {
        m_LoginCount = count;
    }
    #endregion

    #region Event Handler
    public void OnClick_Close()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // The sound plays even when closing is refused because an effect is running.
        if (effectCheck)
            return;

        SetActive(false);
        return;
    }

    // 아이템 받기 버튼
    public void OnClick_OkAndEffPlay(MsgID id)
    {
        // Today's element is keyed m_LoginCount (days are keyed from 1), so count 0 and counts
        // above the element count are skipped.
        if (m_LoginCount == 0 || m_LoginCount > dailyObjList.Count)
            return;

        GameObject obj = GameObjectUtil.FindChildByName(dailyObjList[m_LoginCount], "Eff_Check");
        if (null != obj)
        {
            obj.SetActive(true);
        }
    }
    #endregion

    #region Add Attendance
    public void OnClickAddAttendance()
    {
        if (ActiveEffectCheck())
            return;

        AppSound.PlayUISound(UIEffectSound.Ok);

        // 28일 초과하면, (그럴 일은 없겠지만) 투정 메시지 출력.
        if (m_LoginCount > 28)
        {
            MessageUI.Active(936039);
            return;
        }

        // The extra check-in targets the next day; for example, a count of 10 asks for day 11's
        // cost. Nothing happens without a handler, and a missing day shows a message instead.
        if (onClickAddAtendance != null)
        {
            DailyGiftData targetDaily = m_dailyList.GetData(m_LoginCount + 1);
            if (targetDaily == null)
            {
                MessageUI.Active(936026);
                return;
            }

            onClickAddAtendance(targetDaily.nCost);
        }
    }
    #endregion
    #endregion
}
