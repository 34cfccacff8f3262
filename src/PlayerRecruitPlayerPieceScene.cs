/*
 * Runs the player piece sub-scene. Enter activates its UI, wires the back, exchange, expand and
 * detail callbacks, then refreshes it. Execute updates the remaining-time label on every tick.
 * Exchange and expand each open a confirmation box whose callback sends the server request only on
 * Ok, and exchange keeps the chosen slot in the manager between the click and the confirmation.
 * The Refresh helpers pass straight to the UI, so they assume Enter has set it.
 */
using Net;
using UnityEngine;

public class PlayerRecruitPlayerPieceScene : PlayerRecruitSubScene
{
    PlayerRecruitPlayerPieceSceneUI     playerPieceSceneUI;

    public PlayerRecruitPlayerPieceScene( PlayerRecruitScene root, bool bRootScene, bool bBackScene )
        : base( root, PlayerRecruitSubScene.Type.PlayerPiece, bRootScene, bBackScene )
    { }

    public override void    Enter()
    {
        base.Enter();


        playerPieceSceneUI  = sceneUI.ActivePlayerRecruitPlayerPieceUI();
        if( playerPieceSceneUI != null )
        {
            playerPieceSceneUI.onClickBack          = OnBack;
            playerPieceSceneUI.onClickExchange      = OnClickExchange;
            playerPieceSceneUI.onClickExpandPiece   = OnClickExpandPiece;
            playerPieceSceneUI.onPlayerDetail       = OnPlayerDetail;
        }


        Refresh();
        MainBottomUI.Active( MainBottomUI.Type.Default, Manage.Utility.GetString( 933096 ) );
    }

    public override void    Exit()
    {
        // The reference is dropped before the UI is hidden, and base.Exit runs last.
        playerPieceSceneUI = null;

        //이 씬만 종료하면 선수 모집 씬이 종료된다.
        sceneUI.InactivePlayerRecruitPlayerPieceUI();

        base.Exit();
    }

    public override bool    OnBack()
    {
        AppSound.PlayUISound( UIEffectSound.Cancel );

        // Switches back to the lobby sub-scene and returns true, so the back press counts as
        // handled.
        sceneMgr.Change( PlayerRecruitSubScene.Type.Lobby, true );
        return true;
    }

    public override void    Execute()
    {
        base.Execute();

        // Reads the manager's remaining time on every tick, so the label counts down while the
        // scene is active.
        RefreshPlayerPieceExpireTime();
    }

    #region refresh scene function ----------------------------------------------------------------------------------------------- function

    public void        Refresh()
    {
        playerPieceSceneUI.Refresh();
    }

    public void        RefreshByPlayerPiece( PlayerPiece.PiecePlayerInfo info )
    {
        playerPieceSceneUI.RefreshByPlayerPiece( info );
    }

    public void        RefreshPlayerPieceExpireTime()
    {
        playerPieceSceneUI.RefreshPlayerPieceExpireTime( playerPieceMgr.playerPieceData.expireTime.remainTime );
    }

    public void        RefreshTodayPieceInfo()
    {
        playerPieceSceneUI.RefreshTodayPieceInfo();
    }
    #endregion

    #region event function ---------------------------------------------------------------------------------------------------------- function

    private void        OnClickExchange( byte slotNo )
    {
        // The popup callback receives only a MsgID, so the slot is kept in the manager for
        // OnMsgPieceExchange to read.
        playerPieceMgr.selectedPlayerPieceSlotNo    = slotNo;

        PlayerRecruitCommonPopupUI.Open( PlayerRecruitCommonPopupUI.Type.PlayerPiece_Exchange, OnMsgPieceExchange );
    }

    private void    OnMsgPieceExchange( MsgID id )
    {
        // Any answer other than Ok drops the exchange without sending a request.
        if( id == MsgID.Ok ) sceneProtocol.OnSend_R_PIECE_EXCHANGE( playerPieceMgr.selectedPlayerPieceSlotNo );
    }

    /// <summary>
    /// 선수 조각 확장 버튼 클릭
    /// </summary>
    private void        OnClickExpandPiece()
    {
        if( playerPieceMgr.IsEnableMaxPieceExpand() )
        {
            //수치 데이터
            var todayMax        = playerPieceMgr.playerPieceData.todayMaxPiece;
            var addPieceValue   = ManagePieceAddTBL.GetPieceAddValue();
            var addPieceCash    = ManagePieceAddTBL.GetPieceAddCostCash();
            var havingCash      = userBase.GetMoney( E_GAME_MONEY.eGM_CASH );

            // With less cash than the cost, the player is asked whether to open the shop, and no
            // expand prompt appears.
            if( havingCash < addPieceCash )
            {
                MessageBoxUI.Open( MsgType.OkCancel, OnChangeCashShopScene, NotiType.Question, 0, stringID: 900305 );
                return;
            }

            //메시지
            var msg         = Manage.Utility.GetStringFormat( 928023, todayMax, ( todayMax + addPieceValue ) );
            // The message shows the current daily max and the new one; for example, max 5 with an
            // add value of 3 reads 5 and 8. The cost is passed as the box's last argument.
            var strValue    = string.Format( "[c][474C54]{0}\n\n[0071BB]{1}\n\n[474C54]{2}", Manage.Utility.GetString( 928020 ), Manage.Utility.GetString( 928021 ), msg );

            //메시지 박스 팝업
            MessageBoxUI.Open( MsgType.OkCancel, OnMsgExpandPiece, NotiType.Notification, Manage.Utility.GetString( 900088 ), strValue, string.Empty, string.Empty, addPieceCash );
        }
        else
        {
            //선수 조각 추가 확장이 최대개수에 다다랐을때..
            MessageBoxUI.Open( MsgType.Ok, stringID: 928022 );
        }
    }

    private void        OnPlayerDetail( int id )
    {
        var item    = playerPieceMgr.playerPieceData.FindPiecePlayer( id );
        // An id not found in the manager's data opens nothing.
        if( item == null ) return;

        //캐릭터 상세 정보 호출
        PlayerDetailBoxUI.Open( item.playerUID, false, item.enchant, PlayerDetailBoxUI.Type.DefaltOnly );
    }

    /// <summary>
    /// 캐시가 없으면 캐쉬 상점으로 이동시키는 메시지 박스 이벤트
    /// </summary>
    /// <param name="id"></param>
    private void OnChangeCashShopScene( MsgID id )
    {
        if( id != MsgID.Ok ) return;
        // Only Ok opens the shop, at the charge category.
        ShopPopUp.Open( (int)GoodsCategory.Charge, 0 );
    }

    private void        OnMsgExpandPiece( MsgID id )
    {
        // Ok sends the daily count extend request; the new limit is not applied locally here.
        if( id == MsgID.Ok ) sceneProtocol.OnSend_R_PIECE_DAILYCOUNT_EXTEND();
    }
    #endregion
}
