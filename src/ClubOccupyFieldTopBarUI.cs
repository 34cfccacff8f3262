/*
 * Top bar showing a chat button, week number, title and a countdown label. Apply starts the timer
 * from the remaining seconds, and Update rewrites the label every frame until the timer expires.
 * Apply_Result shows the stadium name in the timer label instead and does not start the timer.
 */
using UnityEngine;

public class ClubOccupyFieldTopBarUI : UIBase
{
    [SerializeField]
    private UIButton button_Chat;
    [SerializeField]
    private UILabel label_Date;
    [SerializeField]
    private UILabel label_Title;
    [SerializeField]
    private UILabel label_Timer;    // 남은 시간(D-day)

    /// <summary>
    /// Started by Apply and read by Update every frame.
    /// </summary>
    private ExpireTimer timer;

    public System.Action onClickChat;

    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    private void Update()
    {
        // Once expired, the label keeps the last text it was given.
        if(timer.isExpire)
        {
            return;
        }
        
        SetTimer();
    }

    public void Apply(int weeklyIdx, int titleID, int remainSec)
    {   
        timer.Active(remainSec);

        UIUtil.SetButton(button_Chat, true, Manage.Utility.GetString(970650));
        SetWeekly(weeklyIdx);
        SetTitle(titleID);
        SetTimer();
    }

    private void SetTimer()
    {
        // The timer's hours, minutes and seconds fill the three arguments of format 970647.
        UIUtil.SetLabel(label_Timer, Manage.Utility.GetStringFormat(970647, timer.hours, timer.minutes, timer.seconds));
    }

    public void Apply_Result(int weeklyIdx, int titleID, int stadiumID)
    {
        SetWeekly(weeklyIdx);
        SetTitle(titleID);
        SetStadium(stadiumID);
    }

    public void SetWeekly(int weeklyIdx)
    {
        UIUtil.SetLabel(label_Date, Manage.Utility.GetStringFormat(970626, weeklyIdx));    // {0}주차
    }

    public void SetTitle(int titleID)
    {
        UIUtil.SetLabel(label_Title, Manage.Utility.GetString(titleID));
    }

    public void SetStadium(int stadiumID)
    {
        // Puts the stadium name into the timer label, which the result view uses.
        UIUtil.SetLabel(label_Timer, Club.Utility.GetStadiumName(stadiumID));
    }

    public void OnClickChat()
    {
        if(null != onClickChat)
        {
            onClickChat.Invoke();
        }
    }
}
