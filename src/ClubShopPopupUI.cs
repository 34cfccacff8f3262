/*
 * Runs the club shop popup. Open asks GoodsManager to open the shop for the requested category,
 * and OnOpenSuccess then sets the category, activates the popup, takes over the top and bottom
 * bars, registers Apply for club shop refreshes and requests the list. Apply rebuilds the tab,
 * item list, strings and club info, while tab buttons change the category and rebuild only the tab
 * and list. A buy click is checked against the member's authority and the goods' count or period
 * limits before a product box opens, and that box's buy callback passes the goods to
 * PurchaseManager. OnClose unregisters the refresh, restores the saved bars and hides the popup.
 */
using Manage;
using UnityEngine;

//=============================================================================
/// ClubShopPopupUI
//=============================================================================
public class ClubShopPopupUI : UIBase
{
    /// <summary>
    /// openCategory and subCategory are passed to GoodsManager.ShopOpen; subCategory defaults to 0.
    /// </summary>
    public class SetInfo
    {
        public GoodsCategory    openCategory;
        public int              subCategory     = 0;
    }

    /// <summary>
    /// A snapshot of the bottom bar taken by OnMainBar so that OffMainBar can put it back.
    /// </summary>
    public struct MainBarState
    {
        public MainBottomUI.Type    type;
        public bool                 state;
        public string               root;
        public System.Action        action;
    }

    /// <summary>
    /// Indexes 0 to 3 match Club, ClubPlayerPack, ClubItem and ClubOccupy in RefreshTab.
    /// </summary>
    [SerializeField]
    UIToggle[]              toggle_Tabs;

    [SerializeField]
    Unit.StringUIs          unit_Strings;
    [SerializeField]
    Unit.ScrollViewUI       unit_ScrollView;
    [SerializeField]
    ClubSimplyInfoUI        ui_ClubSimpleInfo;
    [SerializeField]
    UILabel                 label_Empty;
    
    //-------------------------------------------------------------------------
    GoodsCategory           curCategory = GoodsCategory.Club;
         
    //-------------------------------------------------------------------------
    MainBarState            prevMainBarState;

    public static ClubShopPopupUI       Open( SetInfo setInfo )
    {
        // A null setInfo returns null without opening anything.
        if ( null == setInfo )
            return null;

        ClubShopPopupUI selectUI = MainUI.ActiveUI<ClubShopPopupUI>( UI.ClubShopPopupUI, new UIResc("Club/BoxUI/ClubShopPopupUI"), false, false);
        if ( null != selectUI )
        {
            // Both the success and failure callbacks clear the waiting indicator.
            Singleton<GoodsManager>.Inst.ShopOpen( selectUI.OnOpenSuccess, selectUI.OnOpenFailed, (int)setInfo.openCategory, setInfo.subCategory );
        }

        return selectUI;
    }

    public static void                  Refresh( SetInfo setInfo )
    {

    }

    public static void                  Close()
    {

    }

    /// <summary>
    /// These read the singletons on every access rather than caching them.
    /// </summary>
    GoodsManager        goodsMgr        { get { return Singleton<GoodsManager>.Inst; } }
    ClubManager         clubMgr         { get { return Singleton<ClubManager>.Inst; } }
    UserBase            userBase        { get { return Singleton<UserBase>.Inst; } }

    
    //-------------------------------------------------------------------------
    public override bool                Shuts()
    {
        // A shut goes through OnClose, so the refresh is unregistered and the bars are restored.
        OnClose();
        return true;
    }

    public void                         Apply()
    {
        // Also the callback registered under Club_ShopRefresh, so any refresh of that type
        // rebuilds the whole view.
        RefreshTab();
        ApplyScrollView();
        ApplyStrings();
        RefreshSimpleInfo();
    }

    void                                ApplyScrollView()
    {
        if ( null == unit_ScrollView )
            return;        

        System.Collections.Generic.List<GoodsData> list = goodsMgr.GetGoodsList( curCategory );
        // With a null or empty list, only the empty label is shown; RemoveAll is not reached, so
        // old items stay in the hidden scroll view.
        if ( null == list || list.Count <= 0 )
        {
            ApplyEmpty( true );
            return;
        }
        
        ApplyEmpty( false );

        unit_ScrollView.RemoveAll();

        // A null goods entry or a failed AddItem ends the method at once, leaving the remaining
        // items unadded and Reposition uncalled.
        for ( int i = 0; i < list.Count; ++i )
        {
            GoodsData goodsData = list[ i ];
            if ( null == goodsData )
                return;

            ElementShop element = unit_ScrollView.AddItem<ElementShop>();
            if ( null == element )
                return;

            element.ApplyElementShop( goodsData );
            // Each element routes its click to OnBuy with its own goods.
            element.onClick_ShopElement = OnBuy;
        }

        Reposition();
    }

    void                                ApplyStrings()
    {
        Unit.StringUIs.SetLabel( unit_Strings, 0, 970071 );
        Unit.StringUIs.SetLabel( unit_Strings, 1, 936303 );
        Unit.StringUIs.SetLabel( unit_Strings, 2, 936304 );
        Unit.StringUIs.SetLabel( unit_Strings, 3, 0 );
    }

    void                                ApplyEmpty( bool bEmpty )
    {
        // The list and the empty label are always switched in opposite directions.
        if ( null != unit_ScrollView )
            UIUtil.SetActive( unit_ScrollView, !bEmpty );

        if ( null != label_Empty )
            UIUtil.SetActive( label_Empty, bEmpty );
    }

    void                                RefreshTab()
    {
        if ( null == toggle_Tabs )
            return;

        // Any category outside the four club tabs leaves nPoint at -1 and the tabs unchanged; for
        // example, ClubItem selects toggle_Tabs[2].
        int nPoint = -1;
        switch ( curCategory )
        {
            case GoodsCategory.Club:            nPoint = 0; break;
            case GoodsCategory.ClubPlayerPack:  nPoint = 1; break;
            case GoodsCategory.ClubItem:        nPoint = 2; break;
            case GoodsCategory.ClubOccupy:      nPoint = 3; break;
        }
        if ( nPoint < 0 )
            return;

        toggle_Tabs[  nPoint ].Set( true, true );
    }

    void                                Active_MainBar( bool active )
    {
        if ( active )
            OnMainBar();
        else
            OffMainBar();
    }

    void                                OnMainBar()
    {
        // Whether the bottom bar was active is always recorded; its title, left action and type
        // are recorded only when it was.
        prevMainBarState.state = MainBottomUI.main.isActive;
        if ( MainBottomUI.main.isActive )
        {
            prevMainBarState.root = MainBottomUI.main.label_Title.text;
            prevMainBarState.action = MainBottomUI.main.LeftBtnAction;
            // A saved type of Main is kept; any other saved type is replaced with the bar's
            // current type. OffMainBar resets the saved type to Default, so the next opening
            // records the live type.
            prevMainBarState.type = MainBottomUI.Type.Main != prevMainBarState.type ? MainBottomUI.main.type : MainBottomUI.Type.Main;
        }

        // Both bars are set two above this popup's panel depth so they draw over it, and the
        // bottom bar's left button closes the shop.
        MainTopUI.Active( true, GetComponent<UIPanel>().depth + 2 );
        MainBottomUI.Active( MainBottomUI.Type.Default, Manage.Utility.GetString( 970283 ), OnClose, GetComponent<UIPanel>().depth + 2 );
    }

    void                                OffMainBar()
    {
        // Bars are restored only if the bottom bar was active when the shop opened; otherwise they
        // stay as the shop left them.
        if ( prevMainBarState.state )
        {
            // The top bar is switched back on unless the saved bottom-bar type was Main.
            int nActive = MainBottomUI.Type.Main == prevMainBarState.type ? 0 : 1;
            MainTopUI.Active( 0 != nActive, -1 );
            MainBottomUI.Active( prevMainBarState.type, prevMainBarState.root, prevMainBarState.action, -1 );

            prevMainBarState.type = MainBottomUI.Type.Default;
        }
    }

    public void                         RefreshSimpleInfo()
    {
        if ( null != ui_ClubSimpleInfo )
            ui_ClubSimpleInfo.Refresh();
    }

    public void                         OnBuy( GoodsData goods )
    {
        if ( null == goods )
            return;

        // The authority check runs before the limit checks, so a member without authority never
        // sees a limit message.
        if ( false == IsBuyAuth( curCategory, clubMgr.myMemberInfo.authLevel ) )
        {
            MessageUI.Active("구매 권한이 없습니다.", -1.0f, true );
            return;
        }

        switch ( goods.eventType )
        {
            case GoodsEventType.TotalCount:
            case GoodsEventType.PersonalCount:                
                // TotalCount and PersonalCount goods stop once the bought count reaches the limit;
                // for example, limitNowCount 3 against limitCount 3 shows message 936350.
                if ( goods.limitNowCount >= goods.limitCount )
                {
                    MessageUI.Active( 936350, -1.0f, true );
                    return;
                }
                break;
        
            case GoodsEventType.Period:
                // Period goods stop when no seconds remain; any other event type skips the limit
                // checks.
                if ( goods.expireTimer.remainTime.TotalSeconds <= 0 )
                {
                    MessageUI.Active( 936348, -1.0f, true );
                    return;
                }
                break;
        }


        // Package option products open ShopOptionProductBoxUI and all other goods open
        // ShopProductUI; both route their buy button to OnItemBuy.
        if ( Utility.IsShopPackageOptionProduct( goods.itemUID ) )
        {
            ShopOptionProductBoxUI selectUI = ShopOptionProductBoxUI.Open( goods );
            if ( null != selectUI )
                selectUI.onClickBuy = OnItemBuy;
        }
        else
        {
            ShopProductUI selectUI = ShopProductUI.Open( goods );
            if ( null != selectUI )
                selectUI.onClickBuy = OnItemBuy;
        }       
    }

    public void                         OnClose()
    {
        // The refresh is unregistered before the bars are restored and the popup is hidden.
        RefreshUI.Remove( "ClubShopRefresh" );
        Active_MainBar( false );
        SetActive( false );
    }

    public void                         OnClubBuff()
    {
        OnChangeTab( GoodsCategory.Club );
    }

    public void                         OnPlayerPack()
    {
        OnChangeTab( GoodsCategory.ClubPlayerPack );
    }

    public void                         OnClubItem()
    {
        OnChangeTab( GoodsCategory.ClubItem );
    }

    public void                         OnClubOccupy()
    {
        OnChangeTab( GoodsCategory.ClubOccupy );
    }

    void                                OnChangeTab( GoodsCategory category )
    {
        // Only the tab and the list are rebuilt; the strings and club info keep what the last
        // Apply set.
        curCategory = category;

        RefreshTab();
        ApplyScrollView();
    }

    void                                OnOpenSuccess( int openCategory, int subCategory )
    {
        WaitingUI.Active( false );

        // The category is taken from the value GoodsManager reports back, not from the SetInfo
        // passed to Open.
        this.curCategory = (GoodsCategory)openCategory;

        SetActive( true );
        // The bars are taken once, on opening: a later refresh's Apply would record the shop's
        // own bar, or a shop opened over it, as the one to restore.
        Active_MainBar( true );

        // Registration happens before the list request so a refresh raised for that list reaches
        // Apply.
        RefreshUI.Register( "ClubShopRefresh", RefreshType.Club_ShopRefresh, Apply );
        ClubInterface.OnShopList( curCategory );
    }

    void                                OnOpenFailed()
    {
        // On failure only the waiting indicator is cleared.
        WaitingUI.Active( false );
    }

    void                                OnItemBuy( GoodsData goods )
    {
        // The goods go to PurchaseManager first, and then the product box is closed.
        PurchaseManager.Purchase( goods );
        ShopProductUI.Close();
    }

    public bool                         IsBuyAuth( GoodsCategory category, ClubMemberLevel authLevel )
    {
        // Club buff goods need the isModifyBuff authority at the member's level; the other three
        // club categories are always allowed, and any other category is refused.
        switch ( category )
        {
            case GoodsCategory.Club:
                return ClubAuthorityTBL.IsAuthority( (int)authLevel, ClubAuthority.isModifyBuff );
            case GoodsCategory.ClubPlayerPack:
            case GoodsCategory.ClubItem:
            case GoodsCategory.ClubOccupy:
                return true;
        }

        return false;
    }

    public void                         Reposition()
    {
        if ( null == unit_ScrollView )
            return;
    
        // Items are laid out before the scroll position is reset.
        unit_ScrollView.Reposition();
        unit_ScrollView.ResetPosition();
    }
}
