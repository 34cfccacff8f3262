/*
 * Top bar of the versus screen showing the season date, the season time left, the ticket count and
 * the ticket refill time. Init sets the fixed labels from string table ids. ApplyDateInfo and
 * ApplyTicketInfo fill the rest from a VersusDescInfo, and the public UpdateTime overload lets a
 * caller push plain hour, minute and second values.
 */
using UnityEngine;

public class VersusTopbarBoxUI : UIBase {

	#region Variables(Private)

	[SerializeField] UILabel			label_DateTitle = null;
	[SerializeField] UILabel			Label_RefreshTitle = null;
	[SerializeField] UILabel			label_TimeSec = null;
	[SerializeField] UILabel			label_TimeMinute = null;
	[SerializeField] UILabel			label_TimeHour = null;
	[SerializeField] UILabel			label_TicketTitle = null;
	[SerializeField] UILabel			label_TicketCount = null;

	[SerializeField] GameObject			go_TimeGroup = null;
	[SerializeField] UILabel			label_TicketTime = null;

	[SerializeField] UILabel			label_Friend = null;

	#endregion Variables(Private)

	#region Interface

	public override void Init()
    { 
		base.Init();

        SetDefaultUI();
	}

	void SetDefaultUI()
	{
		UIUtil.SetLabel( Label_RefreshTitle , 912003 , null );
		UIUtil.SetLabel( label_TicketTitle  , 912008 , null );
		UIUtil.SetLabel( label_Friend  , 912200 , null );
	}

	public void ApplyDateInfo( VersusDescInfo vsDescInfo )
	{
		// The year comes from the local clock, not from the season data.
		System.DateTime date = System.DateTime.Now;
		UIUtil.SetLabel( label_DateTitle , 
			string.Format( Manage.Utility.GetString(912002) , date.Year , vsDescInfo.seasonNo ) , null );

		UpdateTime( vsDescInfo.seasonExpireTime.remainTime );
	}
	
	public void ApplyTicketInfo( VersusDescInfo vsDescInfo , bool bActive = true )
	{
		// The current count is wrapped in color markup. For example, 3 tickets with a maximum of 5
		// shows a colored 3 followed by /5.
		UIUtil.SetLabel( label_TicketCount , 
			string.Format("[d7ff00]{0}[-]/{1}",vsDescInfo.ticketCount, Versus.Utility.maxTicketCount ) , null );

		// Total minutes are used, so refill times over an hour keep counting in minutes. For
		// example, 1h 5m 7s shows 65:07.
		UIUtil.SetLabel( label_TicketTime , 
			string.Format( "{0:D2}:{1:D2}" , 
			(int)vsDescInfo.ticketRefillTime.totalMinutes, vsDescInfo.ticketRefillTime.seconds ) , null );

		go_TimeGroup.SetActive( bActive );
	}

	void UpdateTime( System.TimeSpan dt )
	{
		UIUtil.SetLabel( label_TimeSec , 
			string.Format( Manage.Utility.GetString(912004) , dt.Seconds ) , null );
		UIUtil.SetLabel( label_TimeMinute , 
			string.Format( Manage.Utility.GetString(912005) , dt.Minutes ) , null );
		// Above 24 hours, the hour label shows whole days plus the remaining hours, so 50 hours
		// gives 2 and 2. At exactly 24 hours or less, it shows whole hours only.
		if ( dt.TotalHours > 24 )
		{
            UIUtil.SetLabel( label_TimeHour , 
				string.Format( Manage.Utility.GetString(912006) , (int)dt.TotalDays , dt.Hours ) , null );
		}
		else
		{
            UIUtil.SetLabel( label_TimeHour , 
				string.Format( Manage.Utility.GetString(912007) , (int)dt.TotalHours ) , null );
		}
	}

	/// <summary>
	/// Unlike the TimeSpan overload, this writes raw zero-padded numbers without the localized
	/// formats.
	/// </summary>
	public void UpdateTime( int hour , int minute , int second )
	{
        UIUtil.SetLabel( label_TimeSec , string.Format( "{0:D2}" , second ) , null );
		UIUtil.SetLabel( label_TimeMinute , string.Format( "{0:D2}", minute ) , null );
		UIUtil.SetLabel( label_TimeHour , string.Format( "{0}", hour ) , null );
	}

	#endregion Interface

	#region Event Handler

	public void OnClickFriend()
	{		
		AppScene.Load( SceneType.FriendScene , false );
	}

	#endregion Event Handler	

}
