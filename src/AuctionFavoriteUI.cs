/*
 * Drives the favorites page of the auction: a left list of favorited players, a price list for the
 * selected player and a detail panel, each held as a child UI. Apply wires the children's
 * callbacks to private handlers and then fills the left list. Selecting a row updates the detail
 * panel and is forwarded outward, and the owner is expected to answer with ApplyGoodsList and
 * ApplyPlayerInfo. Clicks from the children are relayed through the public delegates, each skipped
 * when null. A recruit click is held in recruitInfo until the macro check passes.
 */
using UnityEngine;
using System.Collections.Generic;

public class AuctionFavoriteUI : UIBase {
	[SerializeField] private Unit.StringUIs stringUIs;
	[SerializeField] private GameObject goFavoriteNone;
	[SerializeField] private GameObject goFavoritePriceListNone;

	[SerializeField] private AuctionPlayerInfoUI uiPlayerInfo = null;
	[SerializeField] private AuctionPlayerValueListUI uiPlayerValueList = null;
	[SerializeField] private AuctionPlayerPriceListUI uiPlayerPriceList = null;

	public dgAuctionPageChange onChange { get; set; }

	public dgOnUIEventArg1 onClickValueListItem { get; set; }
	public dgAuctionRecruitPlayer onClickPriceListItem { get; set; }
	public dgAuctionFavorite onClickFavorite { get; set; }
	public dgAuctionRecruitPlayer onClickRecruit { get; set; }
	public dgOnUIEventArg2 onClickRecruitDetail { get; set; }

	// 영입할 선수에 대한 정보
	private Auction.DefaultInfo recruitInfo = new Auction.DefaultInfo();

	/// <summary>
	/// Only the player info child is initialized here; the two list children are not initialized by
	/// this method.
	/// </summary>
	public override void Init() {
		base.Init();

		uiPlayerInfo.Init();

		StaticUIs();
	}

	public override void Clear() {
		base.Clear();
	}

	public void StaticUIs() {
		Unit.StringUIs.SetLabel( stringUIs, 0, 933001 ); // 체결요청
		Unit.StringUIs.SetLabel( stringUIs, 1, 933003 ); // 스카우터 초상화
		Unit.StringUIs.SetLabel( stringUIs, 2, 933004 ); // 거래금액
		Unit.StringUIs.SetLabel( stringUIs, 3, 933005 ); // 최근 판매 내역
		Unit.StringUIs.SetLabel( stringUIs, 4, 933006 );  // a.부키 특성 확인

        Unit.StringUIs.SetLabel(stringUIs, 5, 933134); // 라인업

		Unit.StringUIs.SetLabel( stringUIs, 6, 933008 ); // 스킬
		Unit.StringUIs.SetLabel( stringUIs, 7, 933009 ); // 포지션적성
		Unit.StringUIs.SetLabel( stringUIs, 8, 933010 ); // 기본
		Unit.StringUIs.SetLabel( stringUIs, 9, 933011 ); // 배트
		Unit.StringUIs.SetLabel( stringUIs, 10, 933012 ); // 타이밍
		Unit.StringUIs.SetLabel( stringUIs, 11, 933013 ); // 선구안
		Unit.StringUIs.SetLabel( stringUIs, 12, 933014 ); // 라인드라이브
		Unit.StringUIs.SetLabel( stringUIs, 13, 933015 ); // 장타율

		Unit.StringUIs.SetLabel( stringUIs, 14, 933050 ); // 투수라운드 썸네일
		Unit.StringUIs.SetLabel( stringUIs, 15, 933051 ); // 야수라운드 썸네일
		Unit.StringUIs.SetLabel( stringUIs, 16, 933052 ); // 라운드 내용
		Unit.StringUIs.SetLabel( stringUIs, 17, 933052 ); // 라운드 내용 쌍둥이
		Unit.StringUIs.SetLabel( stringUIs, 18, 933015 ); // 장타율 Label
	}

	/// <summary> 관심리스트 데이타 갱신 </summary>
	public void Apply( Auction.RecruitInfo favoriteInfo ) {
		// Plain assignment replaces any handler from an earlier call, so calling Apply repeatedly
		// never stacks handlers. The wiring has to come before ApplyValueList, because its
		// automatic first-row click travels through these handlers.
		uiPlayerValueList.onClickValueListItem = new dgOnUIEventArg1( OnClickValueListItem );
		uiPlayerPriceList.onClickPriceListItem = new dgAuctionRecruitPlayer( OnClickPriceListItem );
		uiPlayerPriceList.onClickRecruitDetail = new dgOnUIEventArg2( OnClickRecruitDetail );

		uiPlayerInfo.onSelectFavorite = new dgAuctionFavorite( OnClickFavorite );
		uiPlayerInfo.onClickRecruit = new dgAuctionRecruitPlayer( OnClickRecruit );

		uiPlayerInfo.SetActiveFavoritePlayerInfo( false );
		ApplyValueList( favoriteInfo );
	}

	public void ApplyValueList( Auction.RecruitInfo favoriteInfo ) {
		// Shows the empty state instead of selecting a row when the favorites list is empty, or
		// when every row fails to build (checked after the value list's Apply).
		if( 1 > favoriteInfo.lstPlayerID.Count ) {
			SetUIsListIsNone();
			return;
		}

		uiPlayerValueList.Apply( favoriteInfo );
		if( 1 > uiPlayerValueList.uiValueList.Count ) {
			SetUIsListIsNone();
			return;
		}

		// The click is simulated before the toggle is set. AuctionListItemUI.OnClickValueListItem
		// returns early when its toggle is already on, so swapping these two lines would highlight
		// the first row without loading its data. The click reaches this class's
		// OnClickValueListItem through the value list.
		uiPlayerValueList.uiValueList.list[ 0 ].GetComponent<AuctionListItemUI>().OnClickValueListItem();
		uiPlayerValueList.uiValueList.list[ 0 ].GetComponent<UIToggle>().value = true;

		uiPlayerInfo.SetEnableFavoriteRemove( true );
		UIUtil.SetActive( goFavoriteNone, false );
		UIUtil.SetActive( goFavoritePriceListNone, false );
	}

	public void ApplyGoodsList( List<Auction.DefaultInfo> lstInfo ) {
		if( 1 > lstInfo.Count ) {
			uiPlayerInfo.SetActiveFavoritePlayerInfo( false );
			UIUtil.SetActive( goFavoritePriceListNone, true );
			return;
		}

		uiPlayerInfo.SetActiveFavoritePlayerInfo( true );
		UIUtil.SetActive( goFavoritePriceListNone, false );

		uiPlayerPriceList.Apply( lstInfo );
		// Only the first row's toggle is switched on; no click is simulated here, so no price item
		// callback fires.
		uiPlayerPriceList.uiEnchantList.list[ 0 ].GetComponent<UIToggle>().value = true;
	}

	public void ApplyPlayerInfo( bool isFavorite, Auction.DefaultInfo info, Auction.WeeklyPrice weeklyPrice ) {
		// A count of zero disables the recruit button; any other count enables it.
		bool bEnable = ( 0 != info.count ) ? true : false;
		uiPlayerInfo.SetEnableRecruitButton( bEnable );

		PlayerBase pBase = PlayerFactory.BuildNewCard( info.playerID, info.enchant, 0 );
		uiPlayerInfo.Apply( isFavorite, info.price, pBase, weeklyPrice );
	}

	private void ClearList() {
		uiPlayerValueList.uiValueList.RemoveAll();
		uiPlayerPriceList.uiEnchantList.RemoveAll();
	}

	/// <summary>
	/// Empties both lists and disables the favorite-remove control. It also hides the price-list
	/// placeholder, so only the favorites placeholder shows.
	/// </summary>
	private void SetUIsListIsNone() {
		ClearList();
		uiPlayerInfo.SetEnableFavoriteRemove( false );
		UIUtil.SetActive( goFavoriteNone, true );
		UIUtil.SetActive( goFavoritePriceListNone, false );
	}

	private void OnClickFavorite( int playerNo, bool isFavorite ) {
		if( null != onClickFavorite ) onClickFavorite( playerNo, isFavorite );
	}

	/// <summary>
	/// Records the ID in the detail panel first, so a later favorite toggle or recruit there refers
	/// to this player, and then notifies the owner.
	/// </summary>
	private void OnClickValueListItem( int playerID ) {
		uiPlayerInfo.SetPlayerData( playerID );
		if( null != onClickValueListItem ) onClickValueListItem( playerID );
	}

	private void OnClickPriceListItem( Auction.DefaultInfo info ) {
		if( null != onClickPriceListItem ) onClickPriceListItem( info );
	}

	/// <summary>
	/// The info is put into the reused recruitInfo field (Clear, then Copy) because OnPassMacro may
	/// run later, as the callback handed to the macro check box. OnPassMacro forwards that field,
	/// not the argument. When no macro is flagged, the info is forwarded at once.
	/// </summary>
	private void OnClickRecruit( Auction.DefaultInfo info ) {
		recruitInfo.Clear();
		recruitInfo.Copy( info );

		if( MacroBlocker.IsMacro() ) {
			MacroCheckBoxUI.Open( OnPassMacro );
		}
		else {
			OnPassMacro();
		}
	}

	private void OnPassMacro() {
		if( null != onClickRecruit ) onClickRecruit( recruitInfo );
	}

	/// <summary>
	/// Tab handlers: each asks the owner to switch the auction page to the given state.
	/// </summary>
	public void OnClickRecruitTap() {
		if( null != onChange ) onChange( PlayerRecruit.AuctionState.Main );
	}

	public void OnClickRegistTap() {
		if( null != onChange ) onChange( PlayerRecruit.AuctionState.Regist );
	}

	public void OnClickRecruitDetail( int playerID, int enchant ) {
		if( null != onClickRecruitDetail ) onClickRecruitDetail( playerID, enchant );
	}
}
