/*
 * Fills the left-hand scroll list of players, one row per player ID, and forwards a row click's
 * player ID through onClickValueListItem. ApplyDefaultList takes IDs in lstPlayerID order; Apply
 * takes them in lstSortByPrice order.
 */
using UnityEngine;

/// <summary> 경매장 선수 보유가치 리스트(좌측) </summary>
public class AuctionPlayerValueListUI : UIBase {
	[SerializeField] private Unit.ScrollViewUI uiPlayerValueList = null;

    public Unit.ScrollViewUI uiValueList { get { return uiPlayerValueList; } }

	public dgOnUIEventArg1 onClickValueListItem { get; set; }

	public override void Init() {
		base.Init();

		uiPlayerValueList.MakeGameObjectPool( 30, 5 );
	}

	public override void Clear() {
		base.Clear();

		uiPlayerValueList.RemoveAll();
	}

	/// <summary> 리스트 데이터 초기 세팅 </summary>
	public void ApplyDefaultList( Auction.RecruitInfo info ) {
		if( null == uiPlayerValueList ) {
			return;
		}

		uiPlayerValueList.RemoveAll();

		// row counts kept rows, so a failed item, which is always the last one added, sits at
		// index row. Example with IDs [a, bad, c]: a gives row 1, bad is added at 1 and removed
		// there, then c is added at 1 and row becomes 2.
		int row = 0;
		for( int i = 0; i < info.lstPlayerID.Count; ++i ) {
			AuctionListItemUI item = uiPlayerValueList.AddItem<AuctionListItemUI>();
			if( null == item ) {
				return;
			}

			item.onClickValueItem = new dgOnUIEventArg1( OnClickListItem );
			if( !item.ApplyRecruitValueListItem( info.lstPlayerID[ i ], i ) ) {
				uiPlayerValueList.RemoveItem( row );
			} else {
				++row;
			}

			uiPlayerValueList.Reposition();
		}

		uiPlayerValueList.ResetPosition();
	}

	/// <summary> 리스트 데이터 세팅 </summary>
	public void Apply( Auction.RecruitInfo info ) {
		if( null == uiPlayerValueList ) {
			return;
		}

		uiPlayerValueList.RemoveAll();

		int row = 0;
		for( int i = 0; i < info.lstSortByPrice.Count; ++i ) {
			AuctionListItemUI item = uiPlayerValueList.AddItem<AuctionListItemUI>();
			if( null == item ) {
				return;
			}

			item.onClickValueItem = new dgOnUIEventArg1( OnClickListItem );
			if( !item.ApplyRecruitValueListItem( info.lstSortByPrice[ i ].playerID, i ) ) {
				uiPlayerValueList.RemoveItem( row );
			} else {
				++row;
			}

			uiPlayerValueList.Reposition();
		}

		uiPlayerValueList.ResetPosition();
	}

	private void OnClickListItem( int playerID ) {
		if( null != onClickValueListItem ) onClickValueListItem( playerID );
	}
}
