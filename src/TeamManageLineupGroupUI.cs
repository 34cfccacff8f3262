/*
 * Shows the lineup as a scrollable grid of pooled card items kept by each card's uniqueID, and
 * relays card click, press and change events to its own delegates. Apply rebuilds the grid from a
 * player list. Adjust and SetSelectActive update the existing cards in place without rebuilding.
 */
using System.Collections.Generic;
using UnityEngine;

public class TeamManageLineupGroupUI : UIBase
{
	public dgOnUIEventArg1	onClickCard;
	public dgOnUIEventArg1	onPressCard;
	public dgOnUIEvent		onPlayerChangeEvent;
	public dgOnUIEvent		onPositionChangeEvent;
	
	[SerializeField]	private UIScrollView			uiScrollView;		// NGUI
	[SerializeField]	private UIGrid					uiGrid;				// NGUI
	[SerializeField]	private TeamManageCardItem		cardPrefab;			// Obj
	
	private GameObjectPool	goPool			{ get; set; }
	
	/// <summary>
	/// Keyed by the card's uniqueID after Apply has filled the card. Dictionary.Add throws if two
	/// cards report the same id, so the player list must not hold duplicates.
	/// </summary>
	public Dictionary<int, TeamManageCardItem>	dicCardList		{ get; private set; }
	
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
			Debug.LogError( "[TeamManage] LineupGroupUI : CardUI ( null )");
			return false;
		}
		goPool = GameObjectPool.MakeComponent( gameObject, UIManager.LoadOBJ( new UIResc( cardPrefab)), 11, 2);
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
		
		// dicCardList must exist here; Apply creates it before its first call to ClearPool.
		dicCardList.Clear();
	}
	
	public void Apply( TeamManage.SetInfo setInfo, List<PlayerBase> pList)
	{
		if( dicCardList == null)
			dicCardList = new Dictionary<int, TeamManageCardItem>();
		
		ClearPool();

		// A null list is logged after the pool has been cleared, so the grid is left empty. This
		// group has no empty-state panel.
		if( null == pList)
		{
			Debug.LogError( " [TeamManage] PlayerBase List is exist !! ( null )");
			return;
		}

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
					
					cardItem.onClickCard = OnClickCard;
					cardItem.onPressCard = OnPressCard;
					cardItem.onPlayerChangeEvent = OnClickPlayerChange;
					cardItem.onPositionChangeEvent = OnClickPositionChange;
					
					dicCardList.Add( cardItem.uniqueID, cardItem);
				}
			}
			// The grid is re-laid after each card, and the scroll view is reset once after all
			// cards are added.
			uiGrid.Reposition();
		}
		
		uiScrollView.ResetPosition();
	}
	
	public void Adjust( TeamManage.SetInfo setInfo, List<PlayerBase> pList)
	{
		foreach( PlayerBase pb in pList)
		{
			foreach( KeyValuePair<int, TeamManageCardItem> item in dicCardList)
			{
				// Each player is matched against every entry by id. A match refreshes both the
				// card's contents and its highlight.
				if( pb.uniqueID == item.Value.uniqueID)
				{
					item.Value.Adjust( setInfo, pb);
					item.Value.SetSelected( setInfo);
				}
			}
		}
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
	
	// 하이라이트 활성화
	public void SetSelectActive( TeamManage.SetInfo setInfo)
	{
		if( dicCardList != null)
		{
			foreach( KeyValuePair<int, TeamManageCardItem> card in dicCardList)
			{
				card.Value.SetSelected( setInfo);
			}
		}
	}
}
