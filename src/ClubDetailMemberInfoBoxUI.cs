/*
 * Shows one club member's details in a popup box, along with per-day figures for the current and
 * previous week. Open activates the box and passes a MemberWeeklyInfos to Apply. Apply sets the
 * frame texts, stores the member, fills the member item and hands the same data to WeeksUI.
 * WeeksUI forwards it to every WeekInfo entry, and each entry shows only its own day, week and
 * figure. Init wires the member item's control callback to OnMemeberControll, which runs a menu
 * action for the stored member and usually closes the box.
 */
using UnityEngine;
using Manage;

public class ClubDetailMemberInfoBoxUI : UIBase
{
    /// <summary>
    /// Optional; SetBoxFrame skips its texts when this is not assigned.
    /// </summary>
    [SerializeField]
    ClubBoxBaseFrameUI  uiBoxFrame;
    [SerializeField]
    ClubMemberControllItemUI myUserItem;
    [SerializeField]
    WeeksUI weekItems;

    [System.Serializable]
    public class WeekInfo    
    {
        public enum UIType
        {
            /// <summary>
            /// Acquistion reads accExp and Donation reads donate; GetPoint makes that choice.
            /// </summary>
            Acquistion = 0,
            Donation,
        };

        public enum WeekType
        {
            /// <summary>
            /// Current reads currWeeklyInfo and Previous reads prevWeeklyInfo in Apply.
            /// </summary>
            Current = 0,
            Previous
        };

        [SerializeField] UILabel label_Point;
        [SerializeField] UILabel label_WeekName;
        [SerializeField] UIType uiType = UIType.Acquistion;
        [SerializeField] System.DayOfWeek dayOfWeek;
        [SerializeField] WeekType weekType = WeekType.Current;

        public void Init()
        {
            // Gives the label its day name and a zero amount before any data has arrived.
            Reset();
        }

        public void Reset()
        {
            UIUtil.SetLabel( label_WeekName, GetWeekName( dayOfWeek ) );
            // Apply calls Reset first, so a day with no entry shows zero rather than the previous
            // member's figure.
            UIUtil.SetLabel(label_Point, Utility.GetMoneyText(0));
        }

        public void Apply( Net.GProtocol.MemberWeeklyInfos infos )
        {
            // Null data, a null list or an empty list all end here with the zeroed labels.
            Reset();

            if( null == infos )
                return;

            if ( WeekType.Current == weekType )
            {
                if ( null == infos.currWeeklyInfo || infos.currWeeklyInfo.Count <= 0 )
                    return;

                // Only the first entry whose dayOfWeek matches this slot is shown; the break
                // ignores any later entries for the same day.
                foreach ( var tempWeekInfo in infos.currWeeklyInfo)
                {
                    if ( tempWeekInfo.dayOfWeek != dayOfWeek )
                        continue;

                    UIUtil.SetLabel(label_Point, Utility.GetMoneyText(GetPoint(tempWeekInfo)));
                    break;
                }
            }
            else
            {
                if ( null == infos.prevWeeklyInfo || infos.prevWeeklyInfo.Count <= 0 )
                    return;

                foreach ( var tempWeekInfo in infos.prevWeeklyInfo)
                {
                    if ( tempWeekInfo.dayOfWeek != dayOfWeek )
                        continue;

                    UIUtil.SetLabel(label_Point, Utility.GetMoneyText(GetPoint(tempWeekInfo)));
                    break;
                }
            }          

        }

        /// <summary>
        /// For example, with uiType Donation and an entry whose donate is 1500, the label shows the
        /// money text for 1500; an enum value that matches no case yields 0.
        /// </summary>
        long GetPoint( Net.GProtocol.MemberWeeklyInfo info )
        {
            switch (uiType)
            {
                case UIType.Acquistion:
                    return info.accExp;
                case UIType.Donation:
                    return info.donate;
            }

            return 0;
        }

        /// <summary>
        /// Maps each DayOfWeek to a string-table id; a value outside the seven days returns an
        /// empty string.
        /// </summary>
        string GetWeekName( System.DayOfWeek week )
        {
            switch ( week )
            {
                case System.DayOfWeek.Monday:       return Utility.GetString( 970321 );     
                case System.DayOfWeek.Tuesday:      return Utility.GetString( 970322 );
                case System.DayOfWeek.Wednesday:    return Utility.GetString( 970323 );
                case System.DayOfWeek.Thursday:     return Utility.GetString( 970324 );
                case System.DayOfWeek.Friday:       return Utility.GetString( 970325 );
                case System.DayOfWeek.Saturday:     return Utility.GetString( 970326 );
                case System.DayOfWeek.Sunday:       return Utility.GetString( 970327 );

            }

            return string.Empty;
        }
    }

    [System.Serializable]
    public class WeeksUI
    {
        [SerializeField]
        WeekInfo[] pointInfos;
        [SerializeField]
        WeekInfo[] donateInfos;

        public void Init()
        {
            // Init skips an array that is null or empty.
            if (null != pointInfos && 0 < pointInfos.Length)
            {
                foreach (var tempInfo in pointInfos)
                    tempInfo.Init();
            }

            if (null != donateInfos && 0 < donateInfos.Length)
            {
                foreach (var tempInfo in donateInfos)
                    tempInfo.Init();
            }

        }

        public void Apply( Net.GProtocol.MemberWeeklyInfos infos )
        {
            // Every slot receives the whole data set and picks out its own day and week, so slot
            // order in the arrays does not matter.
            foreach( var tempInfo in pointInfos )
            {
                tempInfo.Apply( infos );
            }

            foreach( var tempInfo in donateInfos )
            {
                tempInfo.Apply( infos );
            }
            
        }
    }

    /// <summary>
    /// The member most recently passed to SetUserItem; the action handlers in OnMemeberControll
    /// read it.
    /// </summary>
    public Club.User user                         { get; private set; }

    public override void Init()
    {
        base.Init();
        
        // The item is initialised before its callback is assigned, and both happen before any
        // Apply fills it.
        myUserItem.Init();
        myUserItem.onControll = OnMemeberControll;

        weekItems.Init();
        SetStaticUI();
    }

    public override bool Shuts()
    {
        // Plays the cancel sound, then hides the box through the static Close; returning true
        // reports that the shut was handled.
        AppSound.PlayUISound(UIEffectSound.Cancel, true, 0f, 0f);
        Close();
        return true;
    }

    void SetStaticUI()
    {
        // Labels are found by child name under this transform; the acquisition and donation
        // sections share the same current-week and previous-week texts.
        UIUtil.SetLabel( transform, "Label_AcquisitionTitle",       970319 );
        UIUtil.SetLabel( transform, "Label_DonationTitle",          970320 );

        UIUtil.SetLabel(transform, "Label_CurrAcquisitionWeekDesc", 970328);
        UIUtil.SetLabel(transform, "Label_PrevAcquisitionWeekDesc", 970329);

        UIUtil.SetLabel(transform, "Label_CurrDonateWeekDesc",      970328);
        UIUtil.SetLabel(transform, "Label_PrevDonateWeekDesc",      970329);
    }

    public void Apply( Net.GProtocol.MemberWeeklyInfos infos )
    {
        // The frame and the member item both take the member carried inside the weekly data.
        SetBoxFrame( infos.user );
        SetUserItem( infos.user );

        weekItems.Apply( infos );
    }

    public void SetBoxFrame( Club.User _user )
    {
        if ( null != uiBoxFrame )
        {
            // Title and button captions come from string-table ids.
            uiBoxFrame.SetTitle( 970302 );
            uiBoxFrame.SetOKButtonName( 970330 );
            uiBoxFrame.SetCancelButtonName( 900082 );
        }
    }

    public void SetUserItem( Club.User _user )
    {        
        // Stored before the item is filled so the action handlers act on this same member.
        user = _user;
        myUserItem.Apply( user );
    }

    public void OnClose()
    {
        // Only deactivates the object; the stored member and the labels stay as they were.
        SetActive( false );
    }
           

    #region action...
    void OnMemeberControll( ClubMemberControllMenuType type, int userKey )
    {
        switch( type )
        {
            // Detail and LineupView share one path: a lineup request with the member's key and
            // division number cast to byte, sent only when a member is stored; the box closes
            // either way.
            case ClubMemberControllMenuType.Detail:
            case ClubMemberControllMenuType.LineupView:                
                if ( null != user )
                    Singleton<DataGlobalProtocol>.Inst.OnSend_R_USER_LINEUP( user.userKey, (byte)user.divisionNo );
                OnClose();
                break;
            case ClubMemberControllMenuType.Withdraw:
                {
                    // The confirmation text carries the member's name; when the daily kick cost
                    // from ClubDefineTBL is above zero, a second formatted line with that cost is
                    // appended (a cost of 10 adds string 970261 formatted with 10).
                    string msg = Utility.GetStringFormat( 970332, user.userName );

                    float dailyKick_CP = ClubDefineTBL.GetData( ClubDefine.DailyKick_CP );
                    if ( 0.0f < dailyKick_CP )
                        msg = string.Format( "{0}{1}", msg, Utility.GetStringFormat( 970261, dailyKick_CP ) );

                    MessageBoxUI.Open( MsgType.OkCancel, 
                                        msg,
                                        (msgID) =>
                                        {
                                            // Only OK sends the expel request and closes the box;
                                            // Cancel leaves it open.
                                            if ( msgID == MsgID.Ok )
                                            {
                                                ClubInterface.OnClubMemberExpel( user.userKey );
                                                OnClose();
                                            }

                                            return;
                                        }, NotiType.Question );
                }
                break;

            case ClubMemberControllMenuType.ModifyAuth:
                {
                    // Opens the authority box for the stored member, then closes this box.
                    var setInfo     = new ClubMemberAuthBoxUI.SetInfo();
                    setInfo.user    = user;

                    ClubMemberAuthBoxUI.Open( setInfo );
                }
                OnClose();
                break;
            case ClubMemberControllMenuType.FriendRequest:
                // The friend request is addressed by user name, while the exercise invite below
                // sends both key and name.
                Net.GProtocol.OnSend_R_FRIEND_REQUEST( user.userName );
                OnClose();
                break;
            case ClubMemberControllMenuType.FriendVersus:
                Singleton<DataGlobalProtocol>.Inst.OnSend_R_EXERCISE_INVITE_SEND( user.userKey, user.userName );
                OnClose();
                break;

        }
    }
  

    public static ClubDetailMemberInfoBoxUI Open( Net.GProtocol.MemberWeeklyInfos infos )
    {
        // Apply runs only when a box instance comes back; otherwise null is returned and nothing
        // is filled.
        ClubDetailMemberInfoBoxUI temp = MainUI.ActiveUI<ClubDetailMemberInfoBoxUI>( UI.ClubDetailMemberInfoBoxUI,
                                                                                     new UIResc( "Club/BoxUI/ClubDetailMemberBoxUI" ), true, false );
        if ( null != temp )
        {
            temp.Apply( infos );
        }

        return temp;
    }

    public static void Close()
    {
        // Finds the registered instance and hides it if there is one; Shuts uses this static path
        // too.
        ClubDetailMemberInfoBoxUI temp = MainUI.GetUI<ClubDetailMemberInfoBoxUI>( UI.ClubDetailMemberInfoBoxUI );
        if ( null != temp )
            temp.OnClose();
    }
    #endregion




}
