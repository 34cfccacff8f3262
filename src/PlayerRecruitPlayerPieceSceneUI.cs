/// <summary>
/// Hosts a single child panel, the piece exchange box, built in slot MainGroup, and passes its
/// button events outward through the public delegate fields, while the Refresh methods push data
/// back down into that panel. Init must run before any Refresh method, because those dereference
/// uiPieceExchangeBox, which stays null if the panel could not be created. Callers assign the
/// delegates, and each relay checks for null, so an unset handler just drops the event.
/// </summary>
public class PlayerRecruitPlayerPieceSceneUI : UIManager
{
    public enum UI
    {
        MainGroup = 0,
        Max,
    };

    public dgOnUIEvent onClickCard;
    public dgOnClickExchange onClickExchange;
    public dgOnUIEvent onClickExpandPiece;

    public dgOnUIEventArg1 onPlayerDetail;
    public dgOnClickEvent onClickBack;
    
    public PlayerPieceExchangeBoxUI uiPieceExchangeBox
    {
        get; private set;
    }

    public override void Init()
    {
        // UI.Max is 1, so the base slot array holds exactly index 0 for MainGroup; it must be
        // sized before base.Init and Active use it.
        NewBases((int)PlayerRecruitPlayerPieceSceneUI.UI.Max);

        base.Init();

        // Exchange 메뉴
        uiPieceExchangeBox = Active<PlayerPieceExchangeBoxUI>((int)UI.MainGroup,  new UIResc("PlayerPieceMainGroup"), null, true, false);
        if( uiPieceExchangeBox != null )
        {
            uiPieceExchangeBox.SetActive(true);
            uiPieceExchangeBox.onClickExchange = OnClickExchange;
            uiPieceExchangeBox.onClickExpandPiece = OnClickExpandPiece;            
            uiPieceExchangeBox.onPlayerDetail = OnPlayerDetail;
        }

        SetDefaultLabel();
    }

    public override void Clear()
    {
        base.Clear();
    }

    private void SetDefaultLabel()
    {
        
    }

    public void Refresh()
    {
        uiPieceExchangeBox.Apply();
    }

    public void RefreshByPlayerPiece(PlayerPiece.PiecePlayerInfo info)
    {
        // The item is matched by slot, player UID and enchant together; if none matches, nothing
        // is refreshed.
        PlayerPieceListItem ItemUI = uiPieceExchangeBox.FindPlayerPieceItem(info.slotNo, info.playerUID, info.enchant);
        if (null != ItemUI)
        {
            ItemUI.Apply(info, ItemUI.SLOT_NO);
            // Handlers are attached again after Apply so the item's clicks go through this class's
            // relay methods.
            ItemUI.onClickExchange = OnClickExchange;
            ItemUI.onClickCard = OnClickBack;
        }
    }

    public void RefreshPlayerPieceExpireTime( System.TimeSpan expireTime)
    {
        uiPieceExchangeBox.SetExpireTime(expireTime);
    }

    public void RefreshTodayPieceInfo()
    {
        uiPieceExchangeBox.SetTodayPieceInfo();
    }

    #region 버튼 이벤트
    /// <summary>
    /// Receives a slot number from the panel or from an item and passes it to onClickExchange.
    /// </summary>
    public void OnClickExchange( byte slotNo )
    {
        if (null != onClickExchange)
            onClickExchange(slotNo);
    }
    public void OnClickExpandPiece()
    {
        if (null != onClickExpandPiece)
            onClickExpandPiece();
    }

    public void OnPlayerDetail(int id)
    {
        if (null != onPlayerDetail)
            onPlayerDetail(id);    
    }

    public void OnClickBack()
    {        
        if (onClickBack != null)
            onClickBack();
    }

    #endregion
}
