using UnityEngine;

/// <summary> 경매 리스트 아이템 </summary>
public class AuctionListItemUI : UIBase {
	[SerializeField] private UILabel label_Price = null;
	[SerializeField] private UILabel label_Count = null;
	[SerializeField] private UISprite sprite_OverallChange = null;
	[SerializeField] private UIToggle toggle = null;
	[SerializeField] private UISprite sprite_Bg = null;
	[SerializeField] private Unit.PlayerBaseUI playerBaseUI = null;

	private int uniqueID = 0;
	private int playerID = 0;
	private int playerEnchant = 0;
	private int count = 0;
	private long price = 0;

	public dgOnUIEventArg1 onClickValueItem { get; set; }
	public dgAuctionRecruitPlayer onClickPriceItem { get; set; }
	public dgAuctionRegistPlayer onClickRegistItem { get; set; }
	public dgOnUIEventArg1 onClickDetail { get; set; }
	public dgOnUIEventArg2 onClickRecruitDetail { get; set; }

    /// <summary> 선수보유가치 리스트 데이타 적용 </summary>
	public bool ApplyRecruitValueListItem( int playerID, int index ) {
		PlayerBase pBase = PlayerFactory.BuildNewCard( playerID );
		if( null == pBase ) {
			return false;
		}

		// Each list kind uses its own toggle group so selecting a row in one list does not
		// deselect rows in another.
		SetToggle( 99573, false );
		SetSelectPlayer( playerID, pBase.playerEnchant );
		SetPlayerInfo( pBase );

		return true;
	}

    /// <summary> 구입 가격 리스트 데이타 적용 </summary>
	public bool ApplyRecruitPriceListItem( Auction.DefaultInfo info, int index ) {
		PlayerBase pBase = PlayerFactory.BuildNewCard( info.playerID, info.enchant, 0 );
		if( null == pBase ) {
			return false;
		}

		SetToggle( 99574, false );
		SetSelectPlayer( info );
		SetPlayerInfo( pBase );
		SetPlayerCount( info.count );
		SetPlayerPrice( info.price );

		return true;
	}

    /// <summary> 판매 선수 리스트 데이타 적용 </summary>
	public bool ApplyRegistListItem( PlayerBase pBase ) {
		if( null == pBase ) {
			return false;
		}

		SetToggle( 1301, false );
		SetSelectRegist( pBase.uniqueID, pBase.playerID, pBase.playerEnchant );
		SetPlayerInfo( pBase );
		SetPlayerPrice( pBase.price );
		this.price = pBase.price;

		return true;
	}

    /// <summary> 선수정보 세팅 ( 구입 ) </summary>
	private void SetSelectPlayer( Auction.DefaultInfo info ) {
		SetSelectPlayer( info.playerID, info.enchant );
		this.price = info.price;
        this.count = info.count;
	}

    /// <summary> 선수정보 세팅 ( 투수, 타자 ) </summary>
	private void SetSelectPlayer( int playerID, int playerEnchant ) {
		this.playerID = playerID;
		this.playerEnchant = playerEnchant;
	}

    /// <summary> 선수정보 세팅 ( 등록 ) </summary>
	private void SetSelectRegist( int uniqueID, int playerID, int enchant ) {
		this.uniqueID = uniqueID;
		SetSelectPlayer( playerID, enchant );
	}

    /// <summary> 약식 카드정보 세팅 </summary>
	private void SetPlayerInfo( PlayerBase pBase ) {
        playerBaseUI.Apply(pBase);
	}

    /// <summary> 가격정보 세팅 </summary>
	private void SetPlayerPrice( long price ) {
		UIUtil.SetLabel( label_Price, Manage.Utility.GetMoneyText( price ) );
	}

    /// <summary> 수량 세팅 </summary>
	private void SetPlayerCount( int count ) {
		UIUtil.SetLabel( label_Count, count.ToString() );
		// A count of zero or below tints the row red to mark the offer as sold out.
		UIUtil.SetColor( sprite_Bg, ( 1 <= count ) ? CustomColor.Color_10 : new UIColor( 150, 60, 60 ) );
	}

    /// <summary> 토글 컴포넌트 세팅 </summary>
	private void SetToggle( int group, bool value ) {
		// The group is cleared before setting the value so NGUI does not switch off the other
		// toggles in the group while the row is being reset, then it is restored.
		if( null != toggle ) {
			toggle.group = 0;
			toggle.value = value;
			toggle.group = group;
		}
	}

    /// <summary>
    /// 토글 컴포넌트가 선택이 되었으면 Callback Event return
    /// 그림자가 껴있어서 여러번 호출됨. 걸러줘야함.
    /// </summary>
	private bool IsToggleSelect() {
		return toggle.value;
	}

    /// <summary> 판매가능 선수 리스트 아이템 클릭 </summary>
    public void OnClickValueListItem() {
        if (IsToggleSelect()) return;
        if (null != onClickValueItem) onClickValueItem(this.playerID);
    }

    /// <summary> 부키시세 확인 리스트 아이템 클릭 </summary>
	public void OnClickPriceListItem() {
		if( IsToggleSelect() ) return;
		// Built fresh on each click so the receiver gets its own copy of the row's data.
		Auction.DefaultInfo info = new Auction.DefaultInfo();
		info.playerID = playerID;
		info.enchant = playerEnchant;
		info.price = price;
        info.count = count;

		if( null != onClickPriceItem ) onClickPriceItem( info );
	}

    /// <summary> 판매정보 리스트 아이템 클릭 </summary>
	public void OnClickRegistListItem() {
		if( IsToggleSelect() ) return;
		Auction.DefaultRegistInfo regInfo = new Auction.DefaultRegistInfo();
		regInfo.defInfo.playerID = playerID;
		regInfo.defInfo.enchant = playerEnchant;
		regInfo.defInfo.price = price;
		regInfo.uID = uniqueID;

		if( null != onClickRegistItem ) onClickRegistItem( regInfo );
	}

    /// <summary> 부키시세 상세 선수정보 버튼 클릭 </summary>
	public void OnClickRecruitInfo() {
		AppSound.PlayUISound( UIEffectSound.Ok );
		if( null != onClickRecruitDetail ) onClickRecruitDetail( playerID, playerEnchant );
	}

    /// <summary> 판매 목록 상세 선수정보 버튼 클릭 </summary>
	public void OnClickRegistInfo() {
		AppSound.PlayUISound( UIEffectSound.Ok );
		if( null != onClickDetail ) onClickDetail( uniqueID );
	}

    /// <summary> 판매 진입시 NGUI 버그 회피용 코드</summary>
	public void OnPlaySound() {
		AppSound.PlayUISound( UIEffectSound.MenuSelect );
	}
}
