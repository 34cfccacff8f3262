/*
 * Wraps a PlayerTradeListUI inside a panel and forwards selection, refresh and click events to
 * delegates that the owner sets. The owner should set dgOnDetail before Init, because Init copies
 * it into the list once.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class PlayerTradeRosterListUI : UIBase 
{
	[SerializeField]	PlayerTradeListUI		lstUI;
	[SerializeField]	UIPanel					panel;
	[SerializeField]	GameObject				EmptyGroup;

	[SerializeField] UIButton		btn_Scout;			// 스카우트 바로가기
	[SerializeField] UIButton		btn_Shop;			// 스타상점 바로가기
	
	public CardUI.dgOnClickCard		dgOnClickCard;
	public dgOnUIEventArg1			dgOnDetail;
	public dgOnUIEvent				dgOnScout;
	public dgOnUIEvent				dgOnShop;
	
	public void SetSelected( int uid, bool active )
	{
		lstUI.SetSelected( uid, active );
	}

	public void SetSelectedAll( bool active )
	{
		lstUI.SetSelectedAll( active );
	}

	public void Init()
	{
		lstUI.onDetail	= dgOnDetail;
		lstUI.Init( gameObject );
	}
	
	public void Clear()
	{
		lstUI.Clear();
	}
	
	public bool Shuts()
	{
		SetActive( false );
		// Returns false after hiding itself.
		return false;
	}
	
	public void Apply( List<PlayerBase> pbLst, List<int> lstSelectPlayer )
	{	
		lstUI.Apply( pbLst, lstSelectPlayer, dgOnClickCard );
		
		if( null != panel ) {
			// The coroutine is started by name, so it must stay named OnEffect.
			StartCoroutine( "OnEffect" );
		}
	}

	public void Adjust( PlayerBase pb )
	{
		lstUI.Adjust( pb );
	}

	/// <summary>
	/// Keeps the panel transparent for 0.1 seconds, then makes it fully visible again.
	/// </summary>
	IEnumerator OnEffect()
	{
		panel.alpha = 0f;
		yield return new WaitForSeconds(0.1f);
		
		panel.alpha = 1f;
	}

	public void SetEnable( bool enable )
	{
		UIUtil.SetActive( EmptyGroup, enable );
	}
	
	public void OnClickScout()
	{
		if( null != dgOnScout ) {
			dgOnScout();
		}
	}

	public void OnClickShop()
	{
		if( null != dgOnShop ) {
			dgOnShop();
		}
	}
}
