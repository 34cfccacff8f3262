/*
 * Displays a list of player cards in a scrolling grid, creating the cards from a pool and tracking
 * each one by the player's unique id. Init must build the pool before Apply, Add or Remove do
 * anything, because each of them returns early while the pool is null. Apply rebuilds the whole
 * list. Add, Remove, Adjust and the selection methods then change single cards through the same id
 * map.
 */
using UnityEngine;

using System.Collections.Generic;


[System.Serializable]
public class PlayerTradeListUI
{
	[SerializeField]	UIScrollView		scroll;
	[SerializeField]	UIGrid				grid;
	[SerializeField]	GameObject			prefab;

	GameObjectPool						pool				= null;
	/// <summary>
	/// Maps each card's uniqueID to its CardUI. Contains, FindListItem and Remove rely on it, so an
	/// id must appear at most once.
	/// </summary>
	Dictionary<int, CardUI>				dic					= new Dictionary<int, CardUI>();	

	public	Vector3						cardScale			{ get; set; }

	public	dgOnUIEventArg1				onDetail;

	public int count										{ get { return (null == dic)? 0: dic.Count; } }


	/// <summary>
	/// The pool is built once only. Later calls just reset cardScale to one.
	/// </summary>
	public void Init( GameObject poolRoot )
	{
		if( null == pool )
		{
			if( null == prefab || null == poolRoot )	return;

			Init_ObjPool( poolRoot );
		}

		cardScale = Vector3.one;
	}

	void Init_ObjPool( GameObject poolRoot )
	{
		pool = GameObjectPool.MakeComponent( poolRoot, prefab, 12, 12 );
	}
	
	/// <summary>
	/// The id map is emptied before pool.Remove is called on the grid object, so no stale entries
	/// are left once the cards are gone.
	/// </summary>
	public void Clear()
	{
		dic.Clear();
		
		if( null != pool )	pool.Remove( grid.gameObject );
	}

	/// <summary>
	/// Rebuilds the list in a fixed order: clear, add one card per player, mark the selected ids,
	/// then reset the scroll view.
	/// </summary>
	public void Apply( List<PlayerBase> datalst, List<int> lstSelectPlayer = null, CardUI.dgOnClickCard dgUID = null )
	{
		if( null == datalst )	return;
		
		Clear();
		
		Apply_RosterList( datalst, dgUID );
		
		if( null != lstSelectPlayer )
		{
			Apply_CardSelectState( lstSelectPlayer );
		}
		
		if( null != scroll ) 
		{
			scroll.enabled = true;
			scroll.ResetPosition();
			
			// The scroll view is enabled for ResetPosition, then stays enabled only when there are
			// more than 12 cards. For example, 12 cards leave it off and 13 turn it on.
			scroll.enabled = ( dic.Count > 12 )? true: false;
		}
	}
	
	void Apply_RosterList( List<PlayerBase> datalst, CardUI.dgOnClickCard dgUID )
	{
		if( null == pool )	return;

		foreach( PlayerBase pb in datalst )
		{
			GameObject go = pool.AddChild( grid.gameObject );
			if( null != go )
			{
				Apply_Card( go, pb, dgUID );
			}
		}
		
		grid.repositionNow = true;
	}
	
	void Apply_Card( GameObject go, PlayerBase pb, CardUI.dgOnClickCard dgUID )
	{
		if( null == go ) return;
		
		CardUI ui = go.GetComponent<CardUI>();
		if( null == ui )	return;
		
		ui.Apply( pb );
		ui.transform.localScale	= cardScale;
		ui.onClickUID		    = dgUID;
		ui.onPressEvent			= OnDetail;
		ui.SetSelected( false, Card.SelectType.Dest );

		// Dictionary.Add throws on a duplicate key, so datalst must not repeat a uniqueID. Add
		// checks Contains first for the same reason.
		dic.Add( ui.uniqueID, ui );
	}
	
	void Apply_CardSelectState( List<int> lstSelectPlayer )
	{
		foreach( int v in lstSelectPlayer )
		{
			CardUI val = null;
			// Selected ids that have no card in the list are skipped.
			if( false == dic.TryGetValue( v, out val ) )	continue;

			val.SetSelected( true, Card.SelectType.Dest );
		}
	}

	public void Add( PlayerBase pb, CardUI.dgOnClickCard dg = null )
	{
		if( null == pool )	return;
		if( Contains( pb.uniqueID ) ) return;

		GameObject go = pool.AddChild( grid.gameObject );
		if( null != go )
		{
			Apply_Card( go, pb, dg );
		}
		
		grid.repositionNow = true;
	}
	
	public void Remove( int uid )
	{
		if( null == pool ) return;
		if( false == Contains( uid ) ) return;

		// Contains has already passed, so this lookup returns a card.
		CardUI ui = FindListItem( uid );

		dic.Remove( ui.uniqueID );		
		pool.Delete( ui.gameObject );
		
		grid.repositionNow = true;
	}	

	public void Adjust( PlayerBase pb )
	{
		foreach( var v in dic )
		{
			if( v.Key == pb.uniqueID ) {
				v.Value.Apply( pb );
				break;
			}
		}
	}

	bool Contains( int uid )
	{
		foreach( var v in dic )
		{
			if( v.Key == uid )	return true;
		}
		
		return false;	
	}
	
	CardUI FindListItem( int uID )
	{
		foreach( var v in dic ) 
		{
			if( v.Key == uID ) return v.Value;
		}
		
		return null;
	}

	public void SetSelected( int uid, bool active )
	{
		foreach( var v in dic ) {
			if( v.Key == uid ) {
				v.Value.SetSelected( active, Card.SelectType.Dest );
				break;
			}
		}
	}

	public void SetSelectedAll( bool active )
	{
		foreach( var v in dic ) {
			v.Value.SetSelected( active, Card.SelectType.Dest );
		}
	}

	void OnDetail( int id )
	{
		if( null != onDetail ) {
			onDetail( id );
		}
	}

}
