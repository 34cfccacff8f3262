/*
 * Displays the player inventory as a scrollable grid of pooled card items that can be sorted and
 * filtered by position, with an empty-state panel when nothing is shown. Apply rebuilds every card
 * from a player list after sorting it. RefreshSort re-sorts the same players and reassigns them to
 * the existing cards in order. RefreshFilter re-sorts and then hides or shows cards by main
 * position or by fit for a destination slot. Card click, press and change events are relayed to
 * this object's own delegates. ClearPool and Adjust rely on Apply having run first, since
 * playerCards is only created there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TeamManageInvenGroupUI : UIBase
{
	/// <summary>
	/// Empty-state panel with auction and shop buttons. Its description switches between the
	/// no-players text and the filtered-out text.
	/// </summary>
	[Serializable]
	public class NullGroupUI
	{
		public enum UIType
		{
			Null,
			Filter,
		}
		public GameObject	goRoot;
		public UIButton		button_MoveAuction;
		public UIButton		button_MoveShop;
		public UILabel		label_NullDesc;

		public void Init()
		{
			SetStaticUI();
		}
		
		/// <summary>
		/// The type only picks the text. The label is rewritten even when bActive is false, and it
		/// defaults to the Null text.
		/// </summary>
		public void SetActive( bool bActive, UIType type = UIType.Null)
		{
			UIUtil.SetActive( goRoot, bActive);

			switch( type)
			{
			case UIType.Null:
				UIUtil.SetLabel( label_NullDesc, 925254);
				break;
				
			case UIType.Filter:
				UIUtil.SetLabel( label_NullDesc, 925255);
				break;
			}
		}

		private void SetStaticUI()
		{
			UIUtil.SetButton( button_MoveAuction, true, 925256);
			UIUtil.SetButton( button_MoveShop, true, 925257);
		}
	}
	
	public dgOnUIEventArg1		onClickCard;
	public dgOnUIEventArg1		onPressCard;
	public dgOnUIEvent			onPlayerChangeEvent;
	public dgOnUIEvent			onPositionChangeEvent;
	public dgOnUIEvent			onMoveAuction;
	public dgOnUIEvent			onMoveShop;
	
	[SerializeField] private UIScrollView	uiScrollView;	// NGUI
	[SerializeField] private UIGrid			uiGrid;			// NGUI
	[SerializeField] private NullGroupUI	uiNullGroup;
	[SerializeField] private TeamManageCardItem	cardPrefab;			// Obj
	
	private GameObjectPool		goPool						{ get; set; }
	public List<TeamManageCardItem> playerCards			{ get; private set; }	

	/// <summary>
	/// Remembers the last filter applied, so RefreshFilter resets the scroll position only when the
	/// filter actually changes.
	/// </summary>
	private TeamManage.Roster.PositionFilterType prevFilterType;
	
	public override void Init ()
	{
		base.Init ();
		Initialize ();
	}
	
	public override void Clear ()
	{
		base.Clear ();
	}
	
	
	//////////////////////////////////////////////////
	/// public
	//////////////////////////////////////////////////
	public bool Initialize()
	{
		if( null == cardPrefab)
		{
			Debug.LogError( "[TeamManage] InvenGroupUI : CardUI ( null )");
			return false;
		}
		goPool = GameObjectPool.MakeComponent( gameObject, UIManager.LoadOBJ( new UIResc( cardPrefab)), 11, 11);
		uiNullGroup.Init();
		return true;
	}
	
	public void FindUIs()
	{
		uiScrollView = GameObjectUtil.FindChildComponentByName <UIScrollView>( transform, "ScrollView");
		uiGrid = GameObjectUtil.FindChildComponentByName <UIGrid>( transform, "Grid");
	}
	
	public void ClearPool()
	{
		if( goPool.Remove( uiGrid.gameObject))
			uiGrid.repositionNow = true;
		
		playerCards.Clear();
	}
	
	public void Apply( TeamManage.SetInfo setInfo, List<PlayerBase> pList)
	{
		if( playerCards == null)
			playerCards = new List<TeamManageCardItem>();

		ClearPool();
		
		// Sorting happens in place on the caller's list, so the caller also sees the new order.
		GetSortList( setInfo, ref pList);
		if( null != pList)
		{
			// An empty list hides the scroll view and shows the empty panel. A null list leaves
			// both as they were and only clears the cards.
			if( pList.Count <= 0)
			{
				UIUtil.SetActive( uiScrollView, false);
				uiNullGroup.SetActive( true, NullGroupUI.UIType.Null);
			}
			else
			{
				UIUtil.SetActive( uiScrollView, true);
				uiNullGroup.SetActive( false, NullGroupUI.UIType.Null);

				foreach( PlayerBase pb in pList)
				{
					GameObject goCardItem = goPool.AddChild( uiGrid.gameObject);
					if( null != goCardItem)
					{
						TeamManageCardItem cardItem = goCardItem.GetComponent <TeamManageCardItem>();
						if( null != cardItem)
						{
							cardItem.Init();
							cardItem.Apply( setInfo, pb);
							cardItem.SetSelected( setInfo);

							// Card events are routed through this group's handlers, so owners
							// subscribe only here and not on each pooled card.
							cardItem.onClickCard = OnClickCard;
							cardItem.onPressCard = OnPressCard;
							cardItem.onPlayerChangeEvent = OnClickPlayerChange;
							cardItem.onPositionChangeEvent = OnClickPositionChange;

							playerCards.Add( cardItem);
						}
					}
					uiGrid.Reposition();
				}
				uiScrollView.ResetPosition();
			}
		}
	}

	public void Adjust( TeamManage.SetInfo setInfo, List<PlayerBase> pList)
	{
		// Each player updates every card with the same uniqueID. Players with no matching card are
		// ignored. Selection highlight is not touched here.
		foreach( PlayerBase pb in pList)
		{
			foreach( TeamManageCardItem item in playerCards)
			{
				if( pb.uniqueID == item.uniqueID)
				{
					item.Adjust( setInfo, pb);
				}
			}
		}
	}

	// 정렬 기준에 따라서 캐스팅 리스트만 갱신시킴
	public void RefreshSort( TeamManage.SetInfo setInfo)
	{
		if( playerCards == null
		   || playerCards.Count <= 0)
		   	return;

		// Collects the players currently on the cards, in card order, and skips any card that has
		// no player.
		List<PlayerBase> pList = new List<PlayerBase>();
		foreach( TeamManageCardItem item in playerCards)
		{
			if( item.playerBase != null)
				pList.Add( item.playerBase);
		}
		GetSortList( setInfo, ref pList);

		// 정렬된 캐스팅리스트를 새로이 다시 배치한다.
		for( int count=0; count < pList.Count; count++)
		{
			playerCards[count].Apply( setInfo, pList[count]);
			playerCards[count].SetSelected( setInfo);
		}
		return;
	}

	// 필터 기준에 따라 캐스팅 리스트 숨김 표시
	public void RefreshFilter( TeamManage.SetInfo setInfo)
	{
		if( playerCards == null
		   || playerCards.Count <= 0)
		   	return;

		// Sorting first means visibility is decided on cards that already hold their sorted
		// players.
		RefreshSort( setInfo);

		switch( setInfo.filterType)
		{
		case TeamManage.Roster.PositionFilterType.PosDH:
			SetActiveByCards( setInfo, PlayerPosition.DH);
			break;
		case TeamManage.Roster.PositionFilterType.PosC:
			SetActiveByCards( setInfo, PlayerPosition.C);
			break;
		case TeamManage.Roster.PositionFilterType.Pos1B:
			SetActiveByCards( setInfo, PlayerPosition.FB);
			break;
		case TeamManage.Roster.PositionFilterType.Pos2B:
			SetActiveByCards( setInfo, PlayerPosition.SB);
			break;
		case TeamManage.Roster.PositionFilterType.Pos3B:
			SetActiveByCards( setInfo, PlayerPosition.TB);
			break;
		case TeamManage.Roster.PositionFilterType.PosSS:
			SetActiveByCards( setInfo, PlayerPosition.SS);
			break;
		case TeamManage.Roster.PositionFilterType.PosLF:
			SetActiveByCards( setInfo, PlayerPosition.LF);
			break;
		case TeamManage.Roster.PositionFilterType.PosCF:
			SetActiveByCards( setInfo, PlayerPosition.CF);
			break;
		case TeamManage.Roster.PositionFilterType.PosRF:
			SetActiveByCards( setInfo, PlayerPosition.RF);
			break;
		case TeamManage.Roster.PositionFilterType.PosSP:
			SetActiveByCards( setInfo, PlayerPosition.SP);
			break;
		case TeamManage.Roster.PositionFilterType.PosRP:
			SetActiveByCards( setInfo, PlayerPosition.RP);
			break;
		case TeamManage.Roster.PositionFilterType.PosCP:		// 마무리 투수
			SetActiveByCards( setInfo, PlayerPosition.CP);
			break;
		case TeamManage.Roster.PositionFilterType.Usable:

			// Usable changes visibility only when a destination card is set; otherwise this case
			// leaves every card as it was.
			if( setInfo.isDestCard)
			{
				foreach( TeamManageCardItem card in playerCards)
				{
					if( card.playerBase != null)
					{
						if( setInfo.isPitcherType)
						{
							// For pitchers, a card is shown when its stat for the destination
							// pitcher position is above zero, the same as the
							// batter test below.
							bool bActive = 0 < card.playerBase.GetPositionStat( setInfo.destPlayer.pitcherPosition);
							card.SetActive( bActive);
						}
						else
						{
							// For a batter destination without a real position (None or Max),
							// every card stays visible. Otherwise a card shows only if its stat
							// for that position is above zero.
							if( setInfo.destPlayer.batterPosition != PlayerPosition.Max
							   && setInfo.destPlayer.batterPosition != PlayerPosition.None)
							{
								bool bActive = 0 < card.playerBase.GetPositionStat( setInfo.destPlayer.batterPosition);
								card.SetActive( bActive);
							}
							else
							{
								card.SetActive( true);
							}
						}
						
						card.SetSelected( setInfo);
					}
					// Adjust runs for every card, including one that holds no player.
					card.Adjust( setInfo, card.playerBase);
					uiGrid.Reposition();
				}
			}
			break;
		case TeamManage.Roster.PositionFilterType.PosBatter:	// 타순
		default:

			foreach( TeamManageCardItem card in playerCards)
			{
				if( null != card)
				{
					card.SetActive( true);
					card.Adjust( setInfo, card.playerBase);
					card.SetSelected( setInfo);
				}
				uiGrid.Reposition();
			}
			break;
		}

		// 필터링 타입을 바꿀 시에 스크롤뷰 위치를 리셋해준다.
		if( prevFilterType != setInfo.filterType)
		{
			prevFilterType = setInfo.filterType;
			uiScrollView.ResetPosition();
		}
		
		// 예외 : 선수가 아무도 없음
		if( GetNonBlindCount() <= 0)
			uiNullGroup.SetActive( true, NullGroupUI.UIType.Filter);
		else
			uiNullGroup.SetActive( false);
	}

	// 하이라이트 활성화
	public void SetSelectActive( TeamManage.SetInfo setInfo)
	{
		if( playerCards != null)
		{
			foreach( TeamManageCardItem card in playerCards)
			{
				card.SetSelected( setInfo);
			}
		}
	}

	private void SetActiveByCards( TeamManage.SetInfo setInfo, PlayerPosition type)
	{
		foreach( TeamManageCardItem card in playerCards)
		{
			if( card.playerBase != null)
			{
				// Only the main position is compared, so a player whose main position differs is
				// hidden even if the player has a stat for the filtered position.
				card.SetActive( card.playerBase.mainPosition == type);
				card.SetSelected( setInfo);
				uiGrid.Reposition();
			}
		}
	}

	/// <summary>
	/// A null or empty list is returned untouched. LowOverall and NewPlayer reuse the comparer of
	/// their counterpart and then reverse the result. A sort type not listed leaves the order as
	/// given.
	/// </summary>
	private void GetSortList( TeamManage.SetInfo setInfo, ref List<PlayerBase> pbs)
	{
		if( pbs == null
		   || pbs.Count <= 0)
		   return;
		
		switch( setInfo.sortType)
		{
		case TeamManage.Roster.PlayerSortType.HighOverall:	// 오버롤 높은 순
			pbs.Sort( TeamManage.Utility.GetRosterInvenCompare);
			break;
			
		case TeamManage.Roster.PlayerSortType.LowOverall:	// 오버롤 낮은 순
			pbs.Sort( TeamManage.Utility.GetRosterInvenCompare);
			pbs.Reverse();
			break;

		case TeamManage.Roster.PlayerSortType.NewPlayer:	// 최근에 들어온 순
			pbs.Sort( Manage.Utility.CompareByUniqueID);
			pbs.Reverse();
			break;
			
		case TeamManage.Roster.PlayerSortType.OldPlayer:
			pbs.Sort( Manage.Utility.CompareByUniqueID);
			break;
		}
	}

	private int GetNonBlindCount()
	{
		int count = 0;
		foreach( TeamManageCardItem card in playerCards)
		{
			// Counts only cards whose isActive is true, which is what the filters above set.
			if( null != card && card.isActive )
				count++;
		}
		return count;
	}
	
	//////////////////////////////////////////////////
	/// Event Func
	//////////////////////////////////////////////////	
	public void OnClickCard( int uID)
	{
		if( onClickCard != null)
			onClickCard( uID);
	}
	
	public void OnPressCard( int uID)
	{
		if( onPressCard != null)
			onPressCard( uID);
	}
	
	public void OnClickPlayerChange()
	{
		if( onPlayerChangeEvent != null)
			onPlayerChangeEvent();
	}
	
	public void OnClickPositionChange()
	{
		if( onPositionChangeEvent != null)
			onPositionChangeEvent();
	}

	public void OnClickMoveAuction()
	{
		// The move buttons play the Ok sound, while the card relays above play no sound.
		AppSound.PlayUISound( UIEffectSound.Ok);
		if( onMoveAuction != null)
			onMoveAuction();
	}

	public void OnClickMoveShop()
	{
		AppSound.PlayUISound( UIEffectSound.Ok);
		if( onMoveShop != null)
			onMoveShop();
	}
}
