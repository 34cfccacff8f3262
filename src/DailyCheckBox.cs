/*
 * Opens the attendance box and acts as its controller. Open shows the DailyCheckBoxUI, wires its
 * callbacks in Setup and keeps the result in the static inst, so Adjust_CheckElement and
 * Adjust_NewDailyMission can reach the open box. A tab click goes from DailyCheckBoxUI.OnClickTap
 * to this class's OnClickTap, which builds a ListData for that tab and passes it back through
 * ui.SetPage; SetPage then calls Apply on the matching page. Each ListData reads live user state
 * from Singleton<UserBase>. Closing through OnClickClose clears inst and removes the "Attendance"
 * refresh entry that Setup registered.
 */
using System.Collections.Generic;
using UnityEngine;

using Manage;

public class DailyCheckBox
{
    public DailyCheckBoxUI ui { get; private set; }

    /// <summary>
    /// The callbacks are assigned before SetToggle because SetToggle calls ui.OnClickTap, which
    /// forwards to onClickTap; set in the other order, the first page would never be built. When
    /// userCase is 0, all three tab toggles are hidden and the DailyCheck tab is forced, whatever
    /// type was requested.
    /// </summary>
    private void Setup(DailyCheckBoxUI ui, DailyCheckBoxTapType type)
    {
        this.ui = ui;
        if (null != ui)
        {
            ui.onClickClose = OnClickClose;
            ui.onClickTap = OnClickTap;
            ui.onClickAddAtendance = OnClickAddAtendance;

            if (Singleton<UserBase>.Inst.newDailyData.userCase == 0)
            {
                ui.SetTapState(false);
                ui.SetToggle((int)DailyCheckBoxTapType.DailyCheck);
            }
            else
            {
                ui.SetTapState(true);
                ui.SetToggle((int)type);
            }
        }
        
        // Registered under the key "Attendance" so that OnClickClose can remove the same entry.
        RefreshUI.Register("Attendance", RefreshType.Attendance, MainTopUI.RefreshMyMoney, false);
    }
    
    /// <summary>
    /// Runs after DailyCheckBoxUI.OnClickClose has passed CloseCheck. Clearing inst turns the
    /// static Adjust_ methods into no-ops once the box is closed.
    /// </summary>
    public void OnClickClose()
    {
        RefreshUI.Remove("Attendance");
        inst = null;

        UIUtil.SetActive(ui, false);
        Singleton<TutorialManager>.Inst.OnTutorialTry();
    }

    /// <summary>
    /// Any value other than the three tab types does nothing. A new ListData is built on every
    /// switch, so each page shows UserBase state as it is at that moment.
    /// </summary>
    public void OnClickTap(int type)
    {
        DailyCheckBoxTapType tapType = (DailyCheckBoxTapType)type;
        switch (tapType)
        {
            case DailyCheckBoxTapType.DailyCheck:
                {
                    DailyCheckListData listData = new DailyCheckListData();
                    ui.SetPage(type, listData);
                }
                break;

            case DailyCheckBoxTapType.NewDailyCheck:
                {
                    NewDailyCheckListData listData = new NewDailyCheckListData();
                    ui.SetPage(type, listData);
                }
                break;

            case DailyCheckBoxTapType.NewDailyCheckMission:
                {
                    NewDailyMissionListData listData = new NewDailyMissionListData();
                    ui.SetPage(type, listData);
                }
                break;
        }
    }
    
    /// <summary>
    /// With too little cash, it offers the shop and stops. Otherwise dailyData.CheckAddDay decides
    /// between a confirm box and a short notice shown for 2 seconds.
    /// </summary>
    public void OnClickAddAtendance(int cost)
    {
        long myCash = Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_CASH);
        if (myCash < cost)
        {
            MessageBoxUI.Open(MsgType.OkCancel, OnShopPopup, NotiType.Question, 936006, 936022, 0, 0, cost);
            return;
        }

        DailyData dailyData = Singleton<UserBase>.Inst.dailyData;
        if (dailyData.CheckAddDay() == true)
        {
            string desc = Utility.GetString(936025);
            MessageBoxUI.Open(MsgType.OkCancel, OnClick_AddCheckOk, NotiType.Question, Utility.GetString(936006), desc, null, null, cost);
        }
        else
        {
            MessageUI.Active(936026, 2f);
        }
    }

    /// <summary>
    /// The add request is sent only when the user confirms with Ok. Any other button does nothing.
    /// </summary>
    public void OnClick_AddCheckOk(MsgID id)
    {
        if (id != MsgID.Ok)
        {
            return;
        }

        Net.GProtocol.OnSend_R_DAILY_GIFT_ADD();
    }

    public void OnShopPopup(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            ShopPopUp.Open(0, 0);
        }
    }

    /// <summary>
    /// Each subclass casts the page to the type it expects and does nothing if the cast fails.
    /// </summary>
    public abstract class ListData
    {
        public abstract void Apply(UIBase page);
    }

    public class DailyCheckListData : ListData
    {
        /// <summary>
        /// These properties are evaluated on each read, so Apply passes the current values rather
        /// than the values from construction.
        /// </summary>
        public int loginMonth { get { return Singleton<UserBase>.Inst.dailyData.GetLoginMonth(); } }
        public int loginCount { get { return Singleton<UserBase>.Inst.dailyData.GetLoginCount(); } }
        public bool firstOpen { get { return Singleton<NoticeMarkManager>.Inst.GetActiveNoticeState(NoticeType.Attendance); } }

        public DailyGiftList data;
        public DailyCheckListData()
        {
            // data may be null. Adjust runs only when it is not null, but Apply still passes data
            // to the page either way.
            data = DailyGiftTBL.GetDataList(loginMonth);
            if (data != null)
            {
                data.Adjust(loginCount);
            }
        }

        public override void Apply(UIBase page)
        {
            DailyCheckUI listUI = page as DailyCheckUI;
            if (null == listUI)
            {
                return;
            }

            listUI.Apply(loginMonth, loginCount, data, firstOpen);
        }
    }

    public class NewDailyCheckListData : ListData
    {
        public int term { get { return Singleton<UserBase>.Inst.newDailyData.term; } }
        public int userCase { get { return Singleton<UserBase>.Inst.newDailyData.userCase; } }

        public int attend_RecvCount { get { return Singleton<UserBase>.Inst.newDailyData.attend_RecvCount; } }

        public bool firstOpen { get { return Singleton<NoticeMarkManager>.Inst.GetActiveNoticeState(NoticeType.NewDailyAttend); } }

        public List<NewDailyGiftTBLData> lstData;
        public NewDailyCheckListData()
        {
            // The list is fetched once, when the object is constructed.
            lstData = Singleton<NewDailyGiftTBL>.Inst.GetListData(term, userCase);
            foreach (NewDailyGiftTBLData t in lstData)
            {
                // Marks days up to and including the received count. For example, with
                // attend_RecvCount 3, days 1 to 3 get isCheck true and day 4 onward false.
                t.isCheck = t.nDay <= attend_RecvCount;
            }
        }

        public override void Apply(UIBase page)
        {
            NewDailyCheckUI listUI = page as NewDailyCheckUI;
            if (null == listUI)
            {
                return;
            }

            listUI.Apply(attend_RecvCount, lstData, userCase, firstOpen);
        }
    }

    public class NewDailyMissionListData : ListData
    {
        public int currMission { get { return Singleton<UserBase>.Inst.newDailyData.mission_Current; } }
        public int maxCount { get { return Singleton<UserBase>.Inst.newDailyData.missionMaxCnt; } }

        public int term { get { return Singleton<UserBase>.Inst.newDailyData.term; } }
        public int userCase { get { return Singleton<UserBase>.Inst.newDailyData.userCase; } }

        public int rewardCount { get { return Singleton<UserBase>.Inst.newDailyData.mission_RecvCount; } }
        public int clearCount { get { return Singleton<UserBase>.Inst.newDailyData.mission_ClearCount; } }

        public List<NewDailyMissionTBLData> lstData;
        public NewDailyMissionListData()
        {
            // The mission list is fetched once, but the counters are read live when Apply runs.
            lstData = Singleton<NewDailyMissionTBL>.Inst.GetListData(term, userCase);
        }

        public override void Apply(UIBase page)
        {
            NewDailyMissionUI listUI = page as NewDailyMissionUI;
            if (null == listUI)
            {
                return;
            }

            listUI.Apply(lstData, currMission, rewardCount, maxCount, clearCount, userCase);
        }
    }

    /// <summary>
    /// Holds the most recently opened controller. It is replaced on each successful Open and set to
    /// null in OnClickClose.
    /// </summary>
    public static DailyCheckBox inst { get; private set; }
    /// <summary>
    /// If ActiveUI returns null, Open returns null and leaves inst unchanged. Setup runs before
    /// inst is assigned, and its SetToggle call builds the first page.
    /// </summary>
    public static DailyCheckBox Open(DailyCheckBoxTapType type = DailyCheckBoxTapType.DailyCheck)
    {
        DailyCheckBoxUI ui = MainUI.ActiveUI<DailyCheckBoxUI>(UI.DailyCheckBox, new UIResc("BoxUI/DailyCheckBox/DailyCheckBoxUI"), true, false);
        if (null != ui)
        {
            DailyCheckBox container = new DailyCheckBox();
            container.Setup(ui, type);

            inst = container;
            return container;
        }

        return null;
    }

    /// <summary>
    /// The UI picks the page to update from its current tab.
    /// </summary>
    public static void Adjust_CheckElement(int day)
    {
        if (null != inst)
        {
            inst.ui.AdjustCheck(day);
        }
    }

    /// <summary>
    /// Goes to the mission page whichever tab is showing.
    /// </summary>
    public static void Adjust_NewDailyMission(int missionStep, int recvRewardCnt)
    {
        if (null != inst)
        {
            inst.ui.AdjustNewDailyMission(missionStep, recvRewardCnt);
        }
    }
}
