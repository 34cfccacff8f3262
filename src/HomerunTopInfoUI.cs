/*
 * Fills the top strip of the home run main page with the year-and-week title, a countdown to the
 * next refresh and the ticket count. ApplyBaseInfo caches the manager's BaseInfo and then updates
 * the date and the tickets. Both updates return early while that cache is null, so calling them on
 * their own only refreshes from the last cached data. Init places the fixed titles from string
 * IDs.
 */
using UnityEngine;
using System;

public class HomerunTopInfoUI : UIBase
{
    [SerializeField] UILabel                label_DateTitle;            // 현재 날짜 : 2015-34주차
    [SerializeField] UILabel                label_RefreshTitle;         // 갱신까지 남은 시간
    [SerializeField] UILabel                label_TimeSec;              // 시간.. 초
    [SerializeField] UILabel                label_TimeMinute;           // 시간.. 분
    [SerializeField] UILabel                label_TimeHour;             // 시간.. 시간, 일
    [SerializeField] UILabel                label_TicketTitle;          // 선수선택 응모권 현황
    [SerializeField] UILabel                label_TicketCount;          // n / n   : 회색 / 녹색

    /// <summary>
    /// Set by ApplyBaseInfo and read by the date and ticket updates; a null result from the manager
    /// replaces any earlier value.
    /// </summary>
    private Homerun.BaseInfo                baseInfo;

    //-------------------------------------------------
    //- Initialize / Clear.
    //-------------------------------------------------
    public override void Init()
    {
        base.Init();

        this.SetDefaultUI();
    }

    //-------------------------------------------------
    /// 초기화
    private void SetDefaultUI()
    {
        // 갱신 남은 시간
        UIUtil.SetLabel(this.label_RefreshTitle, 914001, null);
        UIUtil.SetLabel(this.label_TicketTitle, 914002, null);
    }

    //-------------------------------------------------
    //- Public Methods..
    //-------------------------------------------------
    public void ApplyBaseInfo( HomerunManager hMgr )
    {
        this.baseInfo = hMgr.GetBaseInfo();
        if(this.baseInfo == null)
        {
            return;
        }

        this.ApplyDateInfo();
        this.ApplyTicketInfo();
    }

    //-------------------------------------------------
    // 상단 정보 갱신..
    public void ApplyDateInfo()
    {
        if(this.baseInfo == null)
        {
            return;
        }

        // Joins the year from the local clock with the week index from baseInfo, using format
        // string 912002.
        DateTime now = DateTime.Now;
        UIUtil.SetLabel(this.label_DateTitle, string.Format(Manage.Utility.GetString(912002),
                                                                now.Year, baseInfo.weeklyIndex), null);
    
        this.UpdateTime( this.baseInfo.rankRemainTime.remainTime );
    }

    /// <summary>
    /// Formats the span's components as they are, with no zero check. Above 24 total hours the hour
    /// label shows days and leftover hours, otherwise total hours; for example, 30 h 10 m gives 1
    /// day and 6 hours, and exactly 24 h shows 24.
    /// </summary>
    private void UpdateTime( TimeSpan dt )
    {
        UIUtil.SetLabel(this.label_TimeSec, string.Format(Manage.Utility.GetString(912004), dt.Seconds), null);
        UIUtil.SetLabel(this.label_TimeMinute, string.Format(Manage.Utility.GetString(912005), dt.Minutes), null);

        if(dt.TotalHours > 24)
        {
            UIUtil.SetLabel(this.label_TimeHour, string.Format(Manage.Utility.GetString(912006), (int)dt.TotalDays, dt.Hours), null);
        }
        else
        {
            UIUtil.SetLabel(this.label_TimeHour, string.Format(Manage.Utility.GetString(912007), (int)dt.TotalHours), null);
        }
    }

    /// <summary>
    /// Overload that takes values already split: seconds and minutes are padded to two digits, the
    /// hour is left unpadded, and the localized templates are not used.
    /// </summary>
    public void UpdateTime( int hour, int minute, int second )
    {
        UIUtil.SetLabel(this.label_TimeSec, string.Format("{0:D2}", second), null);
        UIUtil.SetLabel(this.label_TimeMinute, string.Format("{0:D2}", minute), null);

        UIUtil.SetLabel(this.label_TimeHour, string.Format("{0}", hour), null);
    }

    public void ApplyTicketInfo()
    {
        if(this.baseInfo == null)
        {
            return;
        }

        // Owned ticket items plus the free tickets in baseInfo, shown over a fixed 5; for example,
        // 4 owned and 0 free shows 4/5.
        int ticketCount = Manage.Utility.GetMyItemCount(ITEM_EFFECT_CATEGORY.HomerunTicket);
        int freeTicketCount = this.baseInfo.freeTicketCount;

        string count = string.Format("[D7FF00]{0}[-]/{1}", (ticketCount+freeTicketCount), 5);
        UIUtil.SetLabel(this.label_TicketCount, count, null);
    }
}
