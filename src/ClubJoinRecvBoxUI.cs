/*
 * Shows the club's pending join requests one page at a time, in a list mode and a member detail
 * mode that share one frame. Open activates the window and Apply stores a SetInfo, then RefreshUI
 * rebuilds the scroll list, labels and pager. The static Refresh, Close and GetSetInfo reach the
 * instance that is already active. List items report clicks back through delegates. Confirm and
 * reject requests reach ClubInterface only after an Ok/Cancel message box returns Ok, and paging
 * asks ClubInterface.OnClubJoinRecvList for the wanted page instead of changing pageNO locally.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClubJoinRecvBoxUI : UIBase
{
    /// <summary>
    /// Page state for the request list: waitingUsers holds the users listed on screen, and
    /// waitingCount is the total used for the header text and the page count.
    /// </summary>
    public class SetInfo
    {
        public Club.Users waitingUsers; 
        public bool      isLastPage { get; set; }
        public int       pageNO { get; set; }
        public int       waitingCount { get; set; }
        /// <summary>
        /// Ten requests per page, with at least one page: a count of 25 gives ceil(2.5) = 3, and a
        /// count of 0 or less gives 1.
        /// </summary>
        public int       maxPageNO { get { return ( 0 >= waitingCount ) ? 1 : Mathf.CeilToInt( waitingCount / 10f ); } }
    }

    enum Mode
    {
        Main,
        Member,
    }
                      
    [SerializeField]
    ClubBoxBaseFrameUI      frame_BoxUI;
    [SerializeField]
    Unit.StringUIs          unit_Strings;
    [SerializeField]
    GameObject              go_MainGroup;
    [SerializeField]
    Unit.ScrollViewUI       unit_ScrollView;
    [SerializeField]
    GameObject              go_DetailGroup;
    [SerializeField]
    Unit.ClubMemberUI       unit_MemberUI;
    [SerializeField]
    UILabel                 label_Introduce;
    [SerializeField]
    UILabel                 label_Page;
    [SerializeField]
    UIButtonEx              button_Prev;
    [SerializeField]
    UIButtonEx              button_Next;
    [SerializeField]
    UIButtonEx              button_PageReject;
         
    /// <summary>
    /// Apply sets this. The static Refresh, GetSetInfo and the pager all read or change this same
    /// object, so a caller holding the SetInfo returned by GetSetInfo sees those changes.
    /// </summary>
    SetInfo                 setInfo { get; set; }  
    int                     startLength { get { return 5; } }
    /// <summary>
    /// User shown in member mode, set by OnIntroduce; OnClickConfirm, OnClickReject and
    /// OnClickLineup act on it, so they depend on an earlier introduce click.
    /// </summary>
    Club.User               selectedUser { get; set; }
    Mode                    curMode { get; set; }
    /// <summary>
    /// One expanded flag per entry of setInfo.waitingUsers, at the same index. ApplyScrollView
    /// rebuilds it all closed, so expanded rows collapse whenever the list reloads.
    /// </summary>
    List<bool>              isOpened { get; set; }
    UIColor                 curPageColor = new UIColor( 32, 38, 64 );
    UIColor                 maxPageColor = new UIColor( 130, 135, 153 );
    
    /// <summary>
    /// Activates or creates the window through MainUI and fills it. When MainUI gives no instance,
    /// it returns null without applying anything.
    /// </summary>
    public static ClubJoinRecvBoxUI Open( SetInfo setInfo )
    {
        ClubJoinRecvBoxUI ui = MainUI.ActiveUI<ClubJoinRecvBoxUI>( UI.ClubJoinRecvBoxUI, new UIResc( "Club/BoxUI/ClubJoinRecvBoxUI" ), true, false ); 
        if ( null != ui )
        {
            ui.Apply( setInfo ); 
        }

        return ui;
    }

    /// <summary>
    /// Takes the new total from ClubManager, steps back one page if the current page no longer
    /// exists, then asks for that page again. Example: the total drops from 11 to 10 while on page
    /// index 1, so maxPageNO 1 &lt; 2 and pageNO becomes 0.
    /// </summary>
    public static void Refresh()
    {
        ClubJoinRecvBoxUI ui = MainUI.GetUI<ClubJoinRecvBoxUI>( UI.ClubJoinRecvBoxUI ); 
        if ( null != ui )
        {
            ui.setInfo.waitingCount = Singleton<ClubManager>.Inst.joinRecvCount; 

            // pageNO is zero-based while maxPageNO is a count, hence the +1; the check steps back
            // at most one page.
            if ( ui.setInfo.maxPageNO < ui.setInfo.pageNO + 1 )
            {
                ui.setInfo.pageNO = Mathf.Max(0, ui.setInfo.pageNO - 1); 
            }

            ClubInterface.OnClubJoinRecvList( ui.setInfo.pageNO );
        }
    }

    /// <summary>
    /// Returns the live SetInfo of the open window, or null when the window is not open.
    /// </summary>
    public static SetInfo GetSetInfo()
    {
        ClubJoinRecvBoxUI ui = MainUI.GetUI<ClubJoinRecvBoxUI>( UI.ClubJoinRecvBoxUI ); 

        if ( null != ui )
        {
            return ui.setInfo; 
        }

        return null; 
    }

    /// <summary>
    /// Goes through OnClose, so in member mode this returns to the list instead of hiding the
    /// window.
    /// </summary>
    public static void Close()
    {
        ClubJoinRecvBoxUI ui = MainUI.GetUI<ClubJoinRecvBoxUI>( UI.ClubJoinRecvBoxUI ); 

        if ( null != ui )
        {
            ui.OnClose(); 
        }
    }

    #region Override
    public override void Init()
    {
        base.Init();

        if ( null != unit_ScrollView )
        {
            unit_ScrollView.Init();
            unit_ScrollView.isEnableReset = false; 
        }
    }

    public override void Clear()
    {
        // Scroll items are cleared before the base class clear runs.
        unit_ScrollView.Clear();
        base.Clear();
    }

    /// <summary>
    /// The close request takes the same mode-aware path as OnClose and always reports itself as
    /// handled.
    /// </summary>
    public override bool Shuts()
    {
        OnClose();

        return true;
    }
    #endregion

    /// <summary>
    /// A null setInfo is ignored and leaves the previous page state and display unchanged.
    /// </summary>
    public void Apply( SetInfo setInfo )
    {
        if ( null == setInfo )
        {
            return;
        }

        this.setInfo = setInfo;
        RefreshUI(); 
    }

    /// <summary>
    /// Always switches to main mode before rebuilding, so a detail view that is open during a
    /// reload is closed.
    /// </summary>
    public void RefreshUI()
    {
        ActiveMode( Mode.Main );

        ApplyMain();
        ApplyScrollView();
        ApplyStrings();
        ApplyPage();
    }

    void ApplyMain()
    {
        if ( null == frame_BoxUI )
        {
            return;
        }

        frame_BoxUI.SetTitle( 970119 );
        frame_BoxUI.ChangeMode( ClubBoxBaseFrameUI.Mode.NotButton );
    }

    /// <summary>
    /// Needs selectedUser to be set. Puts the user's name into the title, switches the frame to two
    /// buttons, and shows the user's card and introduction.
    /// </summary>
    void ApplyMember()
    {
        if ( null == frame_BoxUI )
        {
            return;
        }

        frame_BoxUI.SetTitle( Manage.Utility.GetStringFormat( 970137, selectedUser.userName ) );
        frame_BoxUI.ChangeMode( ClubBoxBaseFrameUI.Mode.TwoButton );
        frame_BoxUI.SetOKButtonName( 970139 );
        frame_BoxUI.SetCancelButtonName( 970138 );

        if ( null != unit_MemberUI )
        {
            unit_MemberUI.Apply( selectedUser ); 
        }

        if ( null != label_Introduce )
        {
            UIUtil.SetLabel( label_Introduce, selectedUser.introduce, null ); 
        }
    }

    void ApplyStrings()
    {
        // Slot 0 carries the total waiting count, formatted into its header text.
        Unit.StringUIs.SetLabel( unit_Strings, 0, Manage.Utility.GetStringFormat( 970120, setInfo.waitingCount ) );
        Unit.StringUIs.SetLabel( unit_Strings, 1, 970121 );
        Unit.StringUIs.SetLabel( unit_Strings, 2, 970046 );
        Unit.StringUIs.SetLabel( unit_Strings, 3, 970054 );
        Unit.StringUIs.SetLabel( unit_Strings, 4, 970141 );
        Unit.StringUIs.SetLabel( unit_Strings, 5, 970057 );
        Unit.StringUIs.SetLabel( unit_Strings, 6, 970058 );
        Unit.StringUIs.SetLabel( unit_Strings, 7, 970256 );
    }

    void ApplyPage()
    {
        if ( null != label_Page )
        {
            // Builds "current/max". The current page is shown one-based through curPageColor, and
            // the max page count sits between maxPageColor's tag and "[-]", which ends an NGUI
            // color span. For pageNO 0 of 3 pages the visible text reads 1/3.
            string str = string.Format( "{0}[{2}]/{1}[-]", curPageColor.ToString( setInfo.pageNO + 1 ), setInfo.maxPageNO, maxPageColor.ToString() ); 
            UIUtil.SetLabel( label_Page, str, null ); 
        }

        if ( null != button_Prev )
        {
            // Prev is enabled only past the first page. Next is enabled only when isLastPage is
            // false and another page index is still below maxPageNO.
            UIUtil.SetButtonEnable( button_Prev, 0 < setInfo.pageNO ); 
        }

        if ( null != button_Next )
        {
            UIUtil.SetButtonEnable( button_Next, !setInfo.isLastPage && setInfo.pageNO + 1 < setInfo.maxPageNO ); 
        }

        if ( null != button_PageReject )
        {
            // Rejecting the whole page needs at least one waiting request.
            UIUtil.SetButtonEnable( button_PageReject, 0 < setInfo.waitingCount ); 
        }
    }

    /// <summary>
    /// Returns early when there is no user list, leaving the old items in place. Otherwise it
    /// removes all items, resets isOpened and adds one item per user.
    /// </summary>
    void ApplyScrollView()
    {
        if ( null == unit_ScrollView )
        {
            return;
        }

        if ( null == setInfo.waitingUsers )
        {
            return;
        }

        unit_ScrollView.RemoveAll();
        isOpened = new List<bool>(); 
        for ( int i = 0; i < setInfo.waitingUsers.length; i++ )
        {
            isOpened.Add( false ); 
        }

        for ( int i = 0; i < setInfo.waitingUsers.length; i++ )
        {
            ClubJoinRecvListItemUI unit = unit_ScrollView.AddItem<ClubJoinRecvListItemUI>();
            if( null != unit )
            {
                // An item whose Apply refuses its user (a null entry) is removed again and gets no
                // callbacks. Its isOpened slot stays, so the indexes still line up with
                // waitingUsers.
                if (!unit.Apply(setInfo.waitingUsers[i], isOpened[i]))
                {
					unit_ScrollView.RemoveItem<ClubJoinRecvListItemUI>(unit);
                }
                else
                {
                    unit.onConfirm = OnConfirm;
                    unit.onReject = OnReject;
                    unit.onIntroduce = OnIntroduce;
                    unit.onLineup = OnLineup;
                    unit.onMenu = OnMenu; 
                }
            }
        }

        // Lays out the rebuilt list and scrolls back to its start.
        Reposition(); 
    }

    void Reposition()
    {
        if ( null != unit_ScrollView )
        {
            unit_ScrollView.Reposition(); 
            unit_ScrollView.ResetPosition(); 
        }
    }

    /// <summary>
    /// Shows exactly one of the two groups and rebuilds the frame for that mode; returning to main
    /// also updates the scroll view position.
    /// </summary>
    void ActiveMode( Mode mode)
    {
        curMode = mode; 
        if ( null != go_MainGroup )
        {
            UIUtil.SetActive( go_MainGroup, (Mode.Main == mode) ); 
        }

        if (null != go_DetailGroup )
        {
            UIUtil.SetActive( go_DetailGroup, (Mode.Member == mode) ); 
        }

        switch ( mode )
        {
            case Mode.Main:
                {
                    if ( null != unit_ScrollView )
                    {
                        unit_ScrollView.UpdatePosition(); 
                    }

                    ApplyMain(); 
                }
                break;
            case Mode.Member:
                {
                    ApplyMember(); 
                }
                break;
        }
    }

    #region Event
    /// <summary>
    /// In main mode this hides the whole window; in member mode it only goes back to the list.
    /// </summary>
    public void OnClose()
    {
        switch ( curMode )
        {
            case Mode.Main:
                SetActive( false );
                break;
            case Mode.Member:
                ActiveMode( Mode.Main );
                break;
        }
    }

    /// <summary>
    /// Only sends the page request; setInfo.pageNO is not changed here.
    /// </summary>
    public void OnClickNext()
    {
        ClubInterface.OnClubJoinRecvList( setInfo.pageNO + 1 );
    }

    public void OnClickPrev()
    {
        ClubInterface.OnClubJoinRecvList( setInfo.pageNO - 1 ); 
    }

    public void OnClickConfirm()
    {
        OnConfirm( selectedUser.userKey ); 
    }

    public void OnClickReject()
    {
        List<int> userKeys = new List<int>(); 
        userKeys.Add( selectedUser.userKey );
        OnReject( userKeys ); 
    }

    public void OnClickLineup()
    {
        OnLineup( selectedUser ); 
    }

    /// <summary>
    /// Collects the user key of every listed user into one reject request.
    /// </summary>
    public void OnClickPageReject()
    {
        List<int> userKeys = new List<int>(); 
        for ( int i = 0; i < setInfo.waitingUsers.length; i++ )
        {
            userKeys.Add( setInfo.waitingUsers[i].userKey ); 
        } 

        OnReject( userKeys ); 
    }

    public void OnOKSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok); 
    }

    public void OnSelectSound()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }
    #endregion

    /// <summary>
    /// Asks for confirmation first. The join confirm is sent only on Ok, and Cancel does nothing.
    /// </summary>
    void OnConfirm( int userKey )
    {
        MessageBoxUI.Open( MsgType.OkCancel, 970174, (MsgID msgID) =>
        {
            if ( msgID == MsgID.Ok )
            {
                ClubInterface.OnUserJoinConfirm(userKey);     
            }
        });
    }

    /// <summary>
    /// Uses the same Ok gate as OnConfirm; the callback captures the key list and sends it
    /// unchanged.
    /// </summary>
    void OnReject( List<int> userKeys )
    {
        MessageBoxUI.Open( MsgType.OkCancel, 970175, (MsgID msgID) =>
        {
            if ( msgID == MsgID.Ok )
            {
                ClubInterface.OnUserJoinReject( userKeys );     
            }
        });
    }

    void OnLineup( Club.User user )
    {
        // divisionNo is cast to byte for the call.
        ClubInterface.OnUserLineup( user.userKey, (byte)user.divisionNo ); 
    }

    void OnIntroduce( Club.User user )
    {
        selectedUser = user; 
        ActiveMode( Mode.Member );
    }

    /// <summary>
    /// Flips the expanded flag of every listed entry with this user key, and shows or hides the
    /// given item's button group to match.
    /// </summary>
    void OnMenu( int userKey, ClubJoinRecvListItemUI item )
    {
        const bool bToggle = true; 
        for ( int i = 0;  i < setInfo.waitingUsers.length; i++ )
        {
            if ( setInfo.waitingUsers[i].userKey == userKey )
            {
                // XOR with true flips the flag: false becomes true and true becomes false.
                isOpened[i] ^= bToggle;
                item.ActiveButtonGroup( isOpened[i] );         
            }
        }
    }
}
