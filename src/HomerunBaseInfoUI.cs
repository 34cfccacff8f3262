/*
 * Fills the home run information panel: a year-and-week title with a countdown to the next
 * refresh, an optional special-ball event block with its own countdown, and the player's ticket
 * count. ApplyBaseInfo caches the manager's BaseInfo and then runs the date, event and ticket
 * updates in that order. The date and ticket updates return early while that cache is null. The
 * event update instead reads the HomerunManager singleton directly. Init fills the fixed labels
 * from string IDs and hides the event group until an active event shows it.
 */
using UnityEngine;
using System;

public class HomerunBaseInfoUI : UIBase
{
    [SerializeField] UILabel                label_DateTitle;            // 현재 날짜 : 2015-34주차
    [SerializeField] UILabel                label_RefreshDesc;          // 갱신 남은 시간 :
    [SerializeField] UILabel                label_RefreshTimeSec;
    [SerializeField] UILabel                label_RefreshTimeMin;
    [SerializeField] UILabel                label_RefreshTimeHour;

    [SerializeField] UILabel                label_TicketTitle;          // 나의 응모권 
    [SerializeField] UILabel                label_TicketCountInfo;      // 나의 소유 응모권 수&횟수 갱신 시간.
    [SerializeField] UIButton               btn_ChargeTicket;           // 응모권 충전.

    [SerializeField] UILabel                label_BaseDesc;             // 매주 홈런레이스에서 각 구단 최고 기록을 달성한 선수 입니다.
    [SerializeField] UILabel                label_RewardDesc;           // 홈런레이스 보상을 이하에서 확인 하세요.

    [SerializeField] GameObject             go_EventGroup;
    [SerializeField] UILabel                label_EventDesc;
    [SerializeField] UILabel                label_EventRemainTitle;
    [SerializeField] UILabel                label_EventTimeSec;
    [SerializeField] UILabel                label_EventTimeMin;
    [SerializeField] UILabel                label_EventTimeHour;

    /// <summary>
    /// Set by ApplyBaseInfo; while it is null the date and ticket updates do nothing.
    /// </summary>
    private Homerun.BaseInfo                baseInfo;

    //-----------------------------------
    // Public Methods..
    //-----------------------------------
    public override void Init()
    {
        base.Init();

        this.SetDefaultUI();
    }

    public override void Clear()
    {
        base.Clear();
    }

    //-----------------------------------
    /// 초기화
    private void SetDefaultUI()
    {
        // 갱신 남은 시간
        UIUtil.SetLabel(this.label_RefreshDesc, 914007, null);
        UIUtil.SetLabel(this.label_TicketTitle, 914008, null);
        UIUtil.SetLabel(this.label_BaseDesc, 914011, null);
        UIUtil.SetLabel(this.label_RewardDesc, 914042, null);
        UIUtil.SetLabel(this.label_EventRemainTitle, 931018, null);
        
        // The event group starts hidden, and only ApplyEventGroupInfo turns it on, when an event
        // is active.
        this.go_EventGroup.SetActive(false);
    }

    public void ApplyBaseInfo(HomerunManager hMgr)
    {
        // The cache is overwritten even with null; in that case no group is refreshed now, and
        // later date and ticket refreshes also stop.
        this.baseInfo = hMgr.GetBaseInfo();
        if(this.baseInfo == null)
        {
            return;
        }

        this.ApplyDateGroupInfo();
        this.ApplyEventGroupInfo();
        this.ApplyTicketGroupInfo();
    }

    //-----------------------------------
    // 상단 그룹 갱신..
    public void ApplyDateGroupInfo()
    {
        if(this.baseInfo == null)
        {
            return;
        }

        // The title joins the year from the local clock with the week index from baseInfo, using
        // format string 912101.
        DateTime now = DateTime.Now;
        UIUtil.SetLabel(this.label_DateTitle, string.Format( Manage.Utility.GetString(912101),
                                                                now.Year, baseInfo.weeklyIndex), null);

        this.UpdateDateGroupTime( this.baseInfo.rankRemainTime.remainTime );
    }

    /// <summary>
    /// Splits the remaining time across three labels. A zero or negative span shows zeros in all
    /// three. Otherwise seconds and minutes show their component values, and the hour label shows
    /// whole days plus leftover hours above 24 total hours, else total hours. Example: 1 day 3 h 5
    /// m 9 s has TotalHours 27, so the hour label gets days 1 and hours 3.
    /// </summary>
    private void UpdateDateGroupTime( TimeSpan dt )
    {
        if(dt.TotalSeconds <= 0)
        {
            UIUtil.SetLabel(this.label_RefreshTimeSec, string.Format( Manage.Utility.GetString(912028), 0), null);
            UIUtil.SetLabel(this.label_RefreshTimeMin, string.Format( Manage.Utility.GetString(912029), 0), null);
            UIUtil.SetLabel(this.label_RefreshTimeHour, string.Format( Manage.Utility.GetString(912031), 0), null);
            return;
        }

        UIUtil.SetLabel(this.label_RefreshTimeSec, string.Format( Manage.Utility.GetString(912028), dt.Seconds), null);
        UIUtil.SetLabel(this.label_RefreshTimeMin, string.Format( Manage.Utility.GetString(912029), dt.Minutes), null);

        // The comparison is strict: exactly 24 hours takes the else branch and shows 24 hours,
        // while 24 h 0 m 1 s shows 1 day and 0 hours.
        if(dt.TotalHours > 24)
        {
            UIUtil.SetLabel(this.label_RefreshTimeHour, string.Format( Manage.Utility.GetString(912030), (int)dt.TotalDays, dt.Hours), null);
        }
        else
        {
            UIUtil.SetLabel(this.label_RefreshTimeHour, string.Format( Manage.Utility.GetString(912031), (int)dt.TotalHours), null);
        }
    }

    /// <summary>
    /// Overload for callers that already hold split values: seconds and minutes are padded to two
    /// digits, so 7 becomes 07, and the hour is shown bare without the localized format strings.
    /// </summary>
    public void UpdateDateGroupTime( int hour, int minute, int second )
    {
        UIUtil.SetLabel(this.label_RefreshTimeSec, string.Format("{0:D2}", second), null);
        UIUtil.SetLabel(this.label_RefreshTimeMin, string.Format("{0:D2}", minute), null);

        UIUtil.SetLabel(this.label_RefreshTimeHour, string.Format("{0}", hour), null);
    }

    //-----------------------------------
    // 이벤트 그룹 갱신..
    public void ApplyEventGroupInfo()
    {
        // Reads the event from the HomerunManager singleton rather than from the manager passed to
        // ApplyBaseInfo, and does not depend on baseInfo.
        Homerun.SpecialBallEventInfo ball = Singleton<HomerunManager>.Inst.GetSpecialBallInfo();
        // With no event info, the reward description and the event group keep whatever visibility
        // they already had.
        if (ball == null) 
        {
            return;
        }

        // An inactive event shows the reward description in place of the event group; an active
        // event swaps the two.
        if (ball.isActiveEvent == false) 
        {
            this.label_RewardDesc.gameObject.SetActive(true);
            this.go_EventGroup.SetActive(false);
            return;
        }

        this.label_RewardDesc.gameObject.SetActive(false);
        this.go_EventGroup.SetActive(true);
        
        UIUtil.SetLabel(this.label_EventDesc, ball.eventDesc, null);
        this.UpdateEventGroupTime (ball.eventRemainTime.remainTime);
    }

    /// <summary>
    /// Same countdown split as UpdateDateGroupTime, including the zero case and the strict 24-hour
    /// threshold, written to the event labels.
    /// </summary>
    private void UpdateEventGroupTime(TimeSpan dt )
    {
        if(dt.TotalSeconds <= 0)
        {
            UIUtil.SetLabel(this.label_EventTimeSec, string.Format( Manage.Utility.GetString(912028), 0), null);
            UIUtil.SetLabel(this.label_EventTimeMin, string.Format( Manage.Utility.GetString(912029), 0), null);
            UIUtil.SetLabel(this.label_EventTimeHour, string.Format( Manage.Utility.GetString(912031), 0), null);
            return;
        }

        UIUtil.SetLabel(this.label_EventTimeSec, string.Format( Manage.Utility.GetString(912028), dt.Seconds), null);
        UIUtil.SetLabel(this.label_EventTimeMin, string.Format( Manage.Utility.GetString(912029), dt.Minutes), null);

        if(dt.TotalHours > 24)
        {
            UIUtil.SetLabel(this.label_EventTimeHour, string.Format( Manage.Utility.GetString(912030), (int)dt.TotalDays, dt.Hours), null);
        }
        else
        {
            UIUtil.SetLabel(this.label_EventTimeHour, string.Format( Manage.Utility.GetString(912031), (int)dt.TotalHours), null);
        }
    }

    //-----------------------------------
    // 응모권 표시 그룹 갱신..
    public void ApplyTicketGroupInfo()
    {
        if(this.baseInfo == null)
        {
            return;
        }

        // The total shown is the owned ticket items plus the free tickets in baseInfo, set in a
        // colour tag, over a fixed 5; for example, 2 owned and 1 free shows 3/5.
        int ticketCount = Manage.Utility.GetMyItemCount(ITEM_EFFECT_CATEGORY.HomerunTicket);
        int freeTicketCount = this.baseInfo.freeTicketCount;

        string countInfo = string.Format("[D7FF00]{0}[-]/{1}", (ticketCount+freeTicketCount), 5);
        UIUtil.SetLabel(this.label_TicketCountInfo, countInfo, null);
    }
}
