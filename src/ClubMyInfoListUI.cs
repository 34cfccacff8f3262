/*
 * Shows the club info pages (club card, join requests, online members, top players) in a grid,
 * with a row of mark toggles that follows the centred page. Init hooks the grid's centring
 * callback and initialises each assigned page, forwarding the club card's setup click to
 * onClickSetup. Apply and Refresh call the matching IMenu method on each page and show or hide
 * that page's mark from IsShow, then reposition the grids. Each Type value is also an index into
 * toggle_Marks and list_MenuObjs, so the three must stay in the same order.
 */
using Club;
using UnityEngine;

public class ClubMyInfoListUI : UIBase
{
    public enum Type
    {
        ClubCard = 0,
        joinRecv,
        Online,
        TopPlayer,
        Max,
    }

    /// <summary>
    /// The contract each page implements; IsShow is read after Apply or Refresh to decide whether
    /// that page's mark is visible.
    /// </summary>
    public interface IMenu
    {
        void Apply();
        void Refresh();
        bool IsShow();
    }

    [SerializeField]
    ClubMainClubCardItemUI  menu_ClubCard;
    [SerializeField]
    ClubMainJoinRecvItemUI  menu_JoinRecv;
    [SerializeField]
    ClubMainOnlineItemUI    menu_Online;
    [SerializeField]
    ClubMainTopPlayerItemUI menu_TopPlayer;

    /// <summary>
    /// Parallel to toggle_Marks by index; OnCenterItem compares these objects with the centred one.
    /// </summary>
    [SerializeField]
    GameObject[] list_MenuObjs;

    [SerializeField]
    UIToggle[] toggle_Marks;

    [SerializeField]
    UIScrollView scroll_Object;
    [SerializeField]
    UIGrid      grid_Object;
    [SerializeField]
    UIGrid      grid_Mark;

    public int showCount    { get; private set; }
    IMenu[] list_Menus  { get; set; }

    /// <summary>
    /// Raised when the club card page reports a setup click, and only if a listener is set.
    /// </summary>
    public System.Action onClickSetup    { get; set; }

    // --------------------------------------------------------------------
    public override void Init()
    {
        base.Init();

        if ( null != grid_Object )
        {
            // Centring only drives the marks when the grid carries a UICenterOnChild component.
            UICenterOnChild rComponent = grid_Object.GetComponent<UICenterOnChild>();
            if ( null != rComponent )
            {
                rComponent.onCenter = OnCenterItem;
            }
        }

        Initialize();
    }
    
    void Initialize()
    {           
        if ( null != menu_ClubCard )
        {
            menu_ClubCard.Init();
            menu_ClubCard.onClickSetup = OnClickSetup;
        }

        if ( null != menu_JoinRecv )
            menu_JoinRecv.Init();

        if ( null != menu_Online )
            menu_Online.Init();

        if ( null != menu_TopPlayer )
            menu_TopPlayer.Init();
    }

    // --------------------------------------------------------------------
    // interface
    // --------------------------------------------------------------------
    public void Apply()
    {
        // With no menu objects, Apply does nothing, and pages, marks and grids stay untouched.
        if ( null == list_MenuObjs )
            return;

        ApplyMenu( menu_ClubCard,   Type.ClubCard );
        ApplyMenu( menu_JoinRecv,   Type.joinRecv );
        ApplyMenu( menu_Online,     Type.Online );
        ApplyMenu( menu_TopPlayer,  Type.TopPlayer );
        
        Reposition();
    }

    public void Refresh()
    {
        if ( null == list_MenuObjs )
            return;

        RefreshMenu( menu_ClubCard,     Type.ClubCard );
        RefreshMenu( menu_JoinRecv,     Type.joinRecv );
        RefreshMenu( menu_Online,       Type.Online );
        RefreshMenu( menu_TopPlayer,    Type.TopPlayer );      

        if ( null != grid_Mark )
            grid_Mark.Reposition();

        if ( null != grid_Object )
            grid_Object.Reposition();
    }

    public void RefreshOnline()
    {
        // Refreshes only the online page; its mark and the grids are left as they were.
        if( null != menu_Online )
            menu_Online.Refresh();        
    }

    // --------------------------------------------------------------------
    void ApplyMenu( IMenu menu, Type type )
    {
        // A page that is not assigned is skipped, and its mark keeps its current state.
        if ( null == menu )
            return;
        
        menu.Apply();

        if ( IsValidMark( type ) )
        {
            // For example, when the join-request page's IsShow is false, toggle_Marks[1] is
            // hidden.
            UIUtil.SetActive( toggle_Marks[ (int)type ], menu.IsShow() );
        }
    }

    void RefreshMenu( IMenu menu, Type type )
    {
        if ( null == menu )
            return;     
    
        menu.Refresh();

        if ( IsValidMark( type ) )
        {
            UIUtil.SetActive( toggle_Marks[ (int)type ], menu.IsShow() );
        }
    }

    bool IsValidMark( Type type )
    {
        // Guards against a null array, an index past its end and an empty slot before any mark is
        // touched.
        if ( null == toggle_Marks )
            return false;
        if ( toggle_Marks.Length <= (int)type )
            return false;
        if ( null == toggle_Marks[ (int)type ] )
            return false;

        return true;
    }

    void Reposition()
    {
        if ( null != grid_Mark  )
            grid_Mark.Reposition();

        if ( null != grid_Object )
            grid_Object.Reposition();

        if ( null != scroll_Object )
        {
            // The scroll position is reset before the marks are set to the club card; this step
            // needs menu_ClubCard to be assigned.
            scroll_Object.ResetPosition();
            OnCenterItem( menu_ClubCard.gameObject );
        }
    }

    // --------------------------------------------------------------------
    void OnCenterItem( GameObject go )
    {
        // Switches on the mark whose same-index menu object is the centred one and switches off
        // all others; for example, centring list_MenuObjs[2] turns on only toggle_Marks[2]. Marks
        // with no matching menu object are skipped.
        for ( int i = 0; i < toggle_Marks.Length; ++i )
        {
            if ( list_MenuObjs.Length <= i )
            {
                continue;
            }

            toggle_Marks[ i ].Set( list_MenuObjs[ i ].gameObject == go, true );
        }
    }

    // --------------------------------------------------------------------
    void OnClickSetup()
    {
        if ( null != onClickSetup )
        {
            onClickSetup();
        }
    }
}
