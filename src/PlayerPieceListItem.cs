/*
 * Shows one row of the player piece exchange list: player card, name, auction price, held versus
 * needed pieces and an exchange button. Apply stores the piece entry, builds a player card from
 * its UID and enchant, and fills the labels from that card and entry. SLOT_NO and the exchange
 * click read the stored entry, so both need an earlier Apply that received a non-null entry. Card
 * presses and exchange clicks go out through public delegates set by the owner.
 */
using Net;
using UnityEngine;
using Manage;

public class PlayerPieceListItem : UIBase
{
    [SerializeField]    UILabel             label_PieceName;

    [SerializeField]    UILabel             label_AuctionPriceTitle;
    [SerializeField]    UILabel             Label_AuctionPriceValue;

    [SerializeField]    UILabel             label_PieceTitle;
    [SerializeField]    UILabel             label_PieceCount;

    [SerializeField]    UIButton            button_Exchange;
    [SerializeField]    UILabel             label_ExchangeTitle;

    [SerializeField]    GameObject          go_CardDummy;
    [SerializeField]    GameObject          prefab_SmallCard;

    /* delegate member ---------------- */
    public dgOnUIEvent          onClickCard;
    public dgOnClickExchange    onClickExchange;
    public dgOnUIEventArg1      onPlayerDetail;
    /* -------------------------------- */

    PlayerPiece.PiecePlayerInfo piecePlayerInfo;

    //슬롯번호
    public byte                 SLOT_NO { get { return piecePlayerInfo.slotNo; } }


    #region apply function ------------------------------------------------------------------------------------------------------- function

    public void     Apply( PlayerPiece.PiecePlayerInfo info, int index = 0 )
    {
        // A null entry leaves both the row and its stored entry untouched.
        if( info == null ) return;

        piecePlayerInfo = info;

        // On a null card the method returns before any label is set, so the row keeps its old
        // content even though piecePlayerInfo already holds the new entry; Debug.Break pauses the
        // editor.
        var cardBase = PlayerFactory.BuildNewCard( piecePlayerInfo.playerUID, piecePlayerInfo.enchant, 0 );
        if( cardBase == null )
        {
            Debug.LogWarning( "!---PLAYERBASE NULL---!" );
            Debug.Break();

            return;
        }

        SetDefaultUI();
        SetPieceName( cardBase );
        SetPlayerCard( cardBase );
        SetPlayerPrice( piecePlayerInfo.auctionPrice, cardBase.isRentalCard );
        SetExchange();
    }

    /// <summary>
    /// 기본 UI Lable들을 세팅한다.
    /// </summary>
    private void    SetDefaultUI()
    {
        UIUtil.SetLabel( label_AuctionPriceTitle, 928005 );
        UIUtil.SetLabel( label_PieceTitle, 928006 );
    }

    private void    SetPieceName( PlayerBase player )
    {
        string str  = string.Empty;
        // The kind name and player name go on two lines, and with no player the label is cleared.
        if( player != null ) str    = string.Format( "{0}\n{1}", Manage.Utility.GetKindNameKor( player.cardKind ), player.name );

        UIUtil.SetLabel( label_PieceName, str );
    }

    private void    SetPlayerCard( PlayerBase player )
    {
        var cardUI  = UIUtil.GetPrefab<CardUI>( go_CardDummy, prefab_SmallCard );
        if( cardUI != null )
        {
            UIUtil.SetActive( cardUI, true );
            cardUI.Apply( player );
            // Pressing the card goes to OnPlayerDetail, which forwards the id to the owner.
            cardUI.onPressEvent = OnPlayerDetail;
        }
    }

    private void    SetExchange()
    {
        SetPieceCount();
        SetExchangeLabel();
        SetExchangeActive();
    }

    private void    SetPieceCount()
    {
        // Shows held over needed pieces, for example "3 / 10", always in Color_07 whatever the
        // exchange state.
        UIUtil.SetLabel( label_PieceCount,
            string.Format( "{0} / {1}", piecePlayerInfo.pExcInfo.havePiece, piecePlayerInfo.pExcInfo.needPiece ),
        CustomColor.Color_07 );
    }

    private UIColor     GetColorByExchange()
    {
        return piecePlayerInfo.pExcInfo.IsExchangeActive ? CustomColor.Color_07 : CustomColor.Color_10;
    }

    private void    SetExchangeActive()
    {
        // The button state follows IsExchangeActive, the same flag that picks the label text and
        // colour.
        UIUtil.SetButton( button_Exchange, piecePlayerInfo.pExcInfo.IsExchangeActive );
    }

    private void    SetExchangeLabel()
    {
        // Active rows show text 928007 in Color_07 and the others show 928009 in Color_10.
        if( piecePlayerInfo.pExcInfo.IsExchangeActive ) UIUtil.SetLabel( label_ExchangeTitle, 928007, CustomColor.Color_07 );
        else UIUtil.SetLabel( label_ExchangeTitle, 928009, CustomColor.Color_10 );
    }
    
    /// <summary>
    /// Player Price를 표시 한다.
    /// </summary>
    /// <param name="playerPrice"></param>
    /// <param name="bRecharter"></param>
    private void    SetPlayerPrice( long playerPrice, bool bRecharter )
    {
        // A rental card shows 0 followed by string 928012 in Color_14; any other card shows the
        // auction price formatted as money.
        UIUtil.SetLabel( Label_AuctionPriceValue, bRecharter ? string.Format( "{0} {1}", 0, CustomColor.Color_14.ToString( 928012 ) ) : Manage.Utility.GetMoneyText( playerPrice ) );	//주급
    }
    #endregion


    #region event function ---------------------------------------------------------------------------------------------------------- function

    public void OnClickExChange()
    {
        // Sends the stored entry's slot number, not the row's list index.
        if( onClickExchange != null ) onClickExchange( piecePlayerInfo.slotNo );
    }

    public void OnPlayerDetail( int id )
    {
        if( onPlayerDetail != null ) onPlayerDetail( id );
    }
    #endregion
}
