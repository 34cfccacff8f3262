/*
 * Builds the scrollable price list of a player's auction rows, one AuctionListItemUI per
 * Auction.DefaultInfo, from either a RecruitInfo or a plain list. Each rebuild empties the list
 * and adds rows from the pool made in Init. Rows whose card cannot be built are dropped. Row
 * clicks are relayed through this class's own delegates.
 */
using UnityEngine;

/// <summary> 경매장 선수 선수 구입 가격 리스트 </summary>
public class AuctionPlayerPriceListUI : UIBase {
	[SerializeField] private Unit.ScrollViewUI uiPlayerEnchantList = null;

	public Unit.ScrollViewUI uiEnchantList { get { return uiPlayerEnchantList; } }

	public dgAuctionRecruitPlayer onClickPriceListItem { get; set; }
	public dgOnUIEventArg2 onClickRecruitDetail { get; set; }

	public override void Init() {
		base.Init();

		uiPlayerEnchantList.MakeGameObjectPool( 30, 5 );
	}

	public override void Clear() {
		base.Clear();

		uiPlayerEnchantList.RemoveAll();
	}

	public void Apply( Auction.RecruitInfo recruitInfo ) {
		SetPlayerPriceList( recruitInfo );
	}

	/// <summary> 가격 정보 데이터 </summary>
	private void SetPlayerPriceList( Auction.RecruitInfo recruitInfo ) {
		if( null == uiPlayerEnchantList ) {
			return;
		}

		uiPlayerEnchantList.RemoveAll();
		int removedCount = 0;
		// Building stops at the first null item from AddItem; the rows already added are kept and
		// ResetPosition is skipped.
		for( int i = 0; i < recruitInfo.lstDefInfo.Count; ++i ) {
			AuctionListItemUI item = uiPlayerEnchantList.AddItem<AuctionListItemUI>();
			if( null == item ) {
				return;
			}

			item.onClickPriceItem = new dgAuctionRecruitPlayer( OnClickPriceListItem );
			item.onClickRecruitDetail = new dgOnUIEventArg2( OnClickRecruitDetail );
			bool isValid = item.ApplyRecruitPriceListItem( recruitInfo.lstDefInfo[ i ], i );
			if( false == isValid ) {
				// Removal offsets the source index by the rows already dropped so that it
				// matches the list position.
				uiPlayerEnchantList.RemoveItem( i - removedCount );
				++removedCount;
			}
			uiPlayerEnchantList.Reposition();
		}

		uiPlayerEnchantList.ResetPosition();
	}

	/// <summary> 관심 선수 가격 정보 결과 </summary>
	public void Apply( System.Collections.Generic.List<Auction.DefaultInfo> lstInfo ) {
		SetPlayerPriceList( lstInfo );
	}

	/// <summary> 관심 선수 가격 정보 데이터 </summary>
	private void SetPlayerPriceList( System.Collections.Generic.List<Auction.DefaultInfo> lstInfo ) {
		if( null == uiPlayerEnchantList ) {
			return;
		}

		uiPlayerEnchantList.RemoveAll();
		int removedCount = 0;
		for( int i = 0; i < lstInfo.Count; ++i ) {
			AuctionListItemUI item = uiPlayerEnchantList.AddItem<AuctionListItemUI>();
			if( null == item ) {
				return;
			}

			item.onClickPriceItem = new dgAuctionRecruitPlayer( OnClickPriceListItem );
			item.onClickRecruitDetail = new dgOnUIEventArg2( OnClickRecruitDetail );

			Auction.DefaultInfo info = lstInfo[ i ];
			// A null entry also ends the loop; that item has already been added and wired but is
			// left unfilled.
			if( null == info ) {
				return;
			}

			bool isValid = item.ApplyRecruitPriceListItem( info, i );
			if( false == isValid ) {
				// Example with entries [valid, invalid, invalid, valid]: at i=1 row 1 is removed,
				// and at i=2 row 2-1=1 is removed, so the last entry ends up at row 1.
				uiPlayerEnchantList.RemoveItem( i - removedCount );
				++removedCount;
			}
			uiPlayerEnchantList.Reposition();
		}

		uiPlayerEnchantList.ResetPosition();
	}

	private void OnClickPriceListItem( Auction.DefaultInfo info ) {
		if( null != onClickPriceListItem ) onClickPriceListItem( info );
	}

	private void OnClickRecruitDetail( int playerID, int enchant ) {
		if( null != onClickRecruitDetail ) onClickRecruitDetail( playerID, enchant );
	}
}
