/*
 * Shows the player piece exchange box, with a header for today's piece count and remaining time
 * and a scrollable grid holding one pooled row per entry in the manager's player list. Init must
 * run first, since it creates the row pool that Apply and ClearListItem use. Apply fills the
 * header, sorts the list, rebuilds the rows and then resets scroll and layout. Clicks from rows
 * and the expand button come back through this box, which forwards them to delegates set by the
 * owning scene.
 */
using Manage;
using UnityEngine;

public class PlayerPieceExchangeBoxUI : UIBase
{
    [SerializeField]    UILabel         label_Title;
    [SerializeField]    UILabel         label_TodayPieceTitle;
    [SerializeField]    UILabel         label_TodayPiece;
    [SerializeField]    UILabel         label_ExpireTimeTitle;
    [SerializeField]    UILabel         label_ExpireTime;
    [SerializeField]    UILabel         label_StaticInitTime;
    [SerializeField]    UILabel         label_WarningDesc;

    [SerializeField]    UIScrollView    uiScrollView;
    [SerializeField]    UIGrid          uiGrid;

    [SerializeField]    UIBase          prefab_ListItem;

    [SerializeField]    UIButton        button_ExpandPiece;


    /* delegate member ---------------- */
    public dgOnUIEvent          onClickCard;
    public dgOnClickExchange    onClickExchange;
    public dgOnUIEvent          onClickExpandPiece;
    public dgOnUIEventArg1      onPlayerDetail;
    /* -------------------------------- */

    GameObjectPool              pool_ListItem;

    PlayerPieceManager playerPieceMgr { get { return Singleton<PlayerPieceManager>.Inst; } }


    #region init function ---------------------------------------------------------------------------------------------------------- function
    public override void Init()
    {
        base.Init();

        // The pool is created only once, so repeated Init calls keep the existing pool; it is
        // built from the list item prefab loaded through UIManager.
        if( pool_ListItem == null ) pool_ListItem = GameObjectPool.MakeComponent( this.gameObject, UIManager.LoadOBJ( new UIResc( prefab_ListItem ) ), 10 );

        SetDefaultUI();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// 리스트에 추가된 모든 UI를 제거하고 리스트를 비워준다.
    /// </summary>
    private void        ClearListItem()
    {
        // Reposition runs only when the pool reports a removal, so an already empty grid is left
        // alone.
        if( pool_ListItem.Remove( uiGrid.gameObject ) ) uiGrid.Reposition();
    }
    #endregion

    /// <summary>
    /// 기본 UI Lable을 세팅한다.
    /// </summary>
    private void        SetDefaultUI()
    {
        UIUtil.SetLabel( label_Title, 928001 );
        UIUtil.SetLabel( label_ExpireTimeTitle, 931008 );
        UIUtil.SetLabel( label_TodayPieceTitle, 928002 );
        UIUtil.SetLabel( label_StaticInitTime, 928004 );
        UIUtil.SetLabel( label_WarningDesc, 928010 );
    }

    /// <summary>
    /// Matches by slot number only, reading grid children by index once for each entry in the
    /// manager's list, so the grid must hold at least that many children; returns null when nothing
    /// matches.
    /// </summary>
    public PlayerPieceListItem      FindPlayerPieceItem( byte slotNo, int playerUID, byte enchant )
    {
        int index = 0;
        foreach( var v in playerPieceMgr.playerPieceData.pPlayerList )
        {
            var item = uiGrid.GetChild( index ).GetComponent<PlayerPieceListItem>();
            if( item.SLOT_NO == slotNo ) return item;

            ++index;
        }

        return null;
    }
    #region apply function --------------------------------------------------------------------------------------------------------- function
    public void     Apply()
    {
        //데이터가 없으면 리턴
        var data        = playerPieceMgr.playerPieceData;
        if( data == null || data.pPlayerList == null ) return;


        //Top 그룹 정보 설정
        SetTopGroupInfo( data );

        //리스트 정보 설정
        data.SortPiecePlayerInfoList();
        // The list is sorted before the rows are rebuilt, so grid child order follows the sorted
        // list.
        ClearListItem();

        var index = 0;
        foreach( var pInfo in data.pPlayerList ) AddItem( pInfo, index++ );

        //UI를 최종적으로 갱신한다.
        RefreshUI();
    }

    //리스트에 아이템을 추가하고 데이터를 세팅한다.
    private void    AddItem( PlayerPiece.PiecePlayerInfo data, int index )
    {
        // AddChild may return null, and then this entry gets no row.
        var item    = pool_ListItem.AddChild( uiGrid.gameObject );
        if( item != null )
        {
            //리스트 아이템이 있을때
            var listItem    = item.GetComponent<PlayerPieceListItem>();
            if( listItem != null )
            {
                listItem.Apply( data, index );
                // Rows report through this box's handlers, so the scene sets its delegates on the
                // box only.
                listItem.onClickExchange    = OnClickExchange;
                listItem.onPlayerDetail     = OnPlayerDetail;

                // Rows with exchange active get suffix 0 and the rest get 1, which puts active
                // rows first in name order.
                listItem.name               = string.Format( "PlayerPieceListItem_{0}", ( data.isExchangeActive ? 0 : 1 ) );
            }
        }
    }

    //UI를 최종적으로 갱신한다. ( Grid, ScrollView )
    private void    RefreshUI()
    {
        if( uiScrollView != null ) uiScrollView.ResetPosition();
        // Scrolling is then enabled only with more than four children: 5 rows scroll, 4 stay
        // fixed.
        if( uiGrid != null ) uiGrid.repositionNow = true;


        //리스트 아이템이 5개 이상이면 리스트 스크롤을 활성화 시킨다.      
        uiScrollView.enabled = uiGrid.transform.childCount > 4;

    }

    //Top 그룹의 데이터를 설정한다.
    private void    SetTopGroupInfo( PlayerPiece.PlayerPieceData  data )
    {
        UIUtil.SetLabel( label_TodayPieceTitle, 928002 );
        SetExpireTime( data.expireTime.remainTime );

        SetTodayPieceInfo();
    }

    public void     SetTodayPieceInfo()
    {
        var data    = playerPieceMgr.playerPieceData;
        if( data == null || data.pPlayerList == null ) return;

        // The maximum is the base daily limit plus the added amount; for example todayPiece 3,
        // base 5 and 2 added show "3/7".
        UIUtil.SetLabel( label_TodayPiece, string.Format( "{0}/{1}", data.todayPiece, data.todayMaxPiece + data.todayMaxAddPiece ) );
    }

    //Top 그룹의 남은 시간 정보를 설정한다.
    public void     SetExpireTime( System.TimeSpan dt )
    {
        var str = string.Empty;
        // Above 24 total hours the text uses days, hours and minutes, so 30 hours gives 1 day 6
        // hours; otherwise it uses hours, minutes and seconds.
        if( dt.TotalHours > 24 ) str = Manage.Utility.GetStringFormat( 931032, dt.Days, dt.Hours, dt.Minutes ).ToString();
        else str = Manage.Utility.GetStringFormat( 931033, dt.Hours, dt.Minutes, dt.Seconds ).ToString();

        UIUtil.SetLabel( label_ExpireTime, str );
    }
    #endregion

    #region event function ---------------------------------------------------------------------------------------------------------- function

    public void OnClickExchange( byte slotNo )
    {
        AppSound.PlayUISound( UIEffectSound.Ok );

        // Forwards the row's slot number unchanged and does nothing when no delegate is set.
        if( onClickExchange != null ) onClickExchange( slotNo );
    }

    public void OnPlayerDetail( int id )
    {
        if( onPlayerDetail != null ) onPlayerDetail( id );
    }


    /// <summary>
    /// 선수 조각 확장 버튼 선택
    /// </summary>
    public void         OnClickExpandPiece()
    {
        AppSound.PlayUISound( UIEffectSound.Ok );

        if( onClickExpandPiece != null ) onClickExpandPiece();
    }
    #endregion

}
