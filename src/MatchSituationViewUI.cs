/*
 * Shows a whole game as a horizontal list of half-inning panels, each one a
 * MatchSituationViewItemUI taken from a pool of five built in Init. Apply resets state and takes
 * the last play as the latest half-inning. It then groups plays into top and bottom lists for each
 * inning and, for a live game, appends a placeholder for the next half-inning. SetList points the
 * wrap content at those lists and fills the pooled panels. Init must run before Apply, because
 * Reset clears lstViewInfo. A button sends a Text record choice through onClickButton.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MatchSituationViewUI : UIBase
{
	[SerializeField]			UIScrollView				sv;
	[SerializeField]			UIGrid						grid;
	[SerializeField]			UIWrapContent				wrapContent;

	[SerializeField]			GameObjectPool				goPool;
	[SerializeField]			GameObject					goPrefab;

	[SerializeField]			GameObject					goNoticeScrollTop;
	[SerializeField]			GameObject					goNoticeScrollBottom;

	int																maxInning;
	Match.InningType												maxInningType;
	bool															isInGame	= false;
	string															awayTeam;
	string															homeTeam;

	List<MatchSituationViewItemUI>									lstViewItem;
	List<List<Match.GameSituationInfo>>								lstViewInfo;
	/// <summary>
	/// Set once OnEnable finds every pooled panel active during a live game. After that, OnEnable
	/// skips relayout while the game stays live, because Reset does not clear this flag.
	/// </summary>
	bool															bInit	= false;

	public Action<MatchSituationRecordUI.Record>					onClickButton		{ get; set; }


	public MatchSituationViewUI()
	{
	}

	public override void Init()
	{
		base.Init();
		if( null == lstViewItem )
		{
			lstViewItem		= new List<MatchSituationViewItemUI>();
		}
		if( null == lstViewInfo )
		{
			lstViewInfo	= new List<List<Match.GameSituationInfo>>();
		}
		if( null == goPool )
		{
			goPool				= GameObjectPool.MakeComponent( gameObject, goPrefab, 10, 2 );
			GetViewItemToPool();
			bInit = false;
		}
	}

	public override void Clear()
	{
		base.Clear();
	}

	void OnEnable()
	{
		if( bInit && isInGame )
		{
			return;
		}
		if( isInGame )
		{
			for( int i=0 ; i<lstViewItem.Count ; ++i )
			{
				// While any pooled panel is still inactive, the layout is redone without setting
				// bInit, so the check repeats on the next enable.
				if( false == lstViewItem[i].gameObject.activeSelf )
				{
					grid.Reposition();
					sv.ResetPosition();
					wrapContent.SortBasedOnScrollMovement();
					return;
				}
			}
			bInit	= true;
		}
		grid.Reposition();
		sv.ResetPosition();
		wrapContent.SortBasedOnScrollMovement();
	}

	public void Apply( Match.GameSituation situation, string awayTeam, string homeTeam, bool isInGame )
	{
		if( null == situation ) return;
		Reset();
		// An empty situation still clears earlier data, but the wrap content and panels keep their
		// previous contents.
		if( situation.count < 1 ) return;
		// The final play gives the latest inning number and side.
		SetData( isInGame, situation[situation.count-1].inning, awayTeam, homeTeam, situation[situation.count-1].inningType );
		SetViewInfoList( situation );
		SetList();
	}
	
	public void Reset()
	{
		maxInning	= 0;
		maxInningType	= Match.InningType.Max;
		isInGame	= false;
		awayTeam	= string.Empty;
		homeTeam	= string.Empty;
		lstViewInfo.Clear();
	}

	void SetData( bool isInGame, int maxInning, string awayTeam, string homeTeam, Match.InningType type )
	{
		this.isInGame	= isInGame;
		this.maxInning	= maxInning;
		this.awayTeam	= awayTeam;
		this.homeTeam	= homeTeam;
		maxInningType	= type;
	}

	void SetViewInfoList( Match.GameSituation situation )
	{
		// Requests the top and bottom lists for innings 1 through the latest inning and skips null
		// lists. For example, a latest play in 3 Top with no 3 Bottom list gives five lists, and
		// six in a live game once the placeholder is added.
		int size = situation[situation.count-1].inning;
		for( int i=0 ; i<size ; ++i )
		{
			if( size*2 == lstViewInfo.Count ) break;
			List<Match.GameSituationInfo>	listTop		= situation.GetListToInning( i+1, Match.InningType.Top );
			List<Match.GameSituationInfo>	listBottom	= situation.GetListToInning( i+1, Match.InningType.Bottom );
			if( null != listTop )
			{
				lstViewInfo.Add( listTop );
			}
			if( null != listBottom )
			{
				lstViewInfo.Add( listBottom );
			}
		}

		if( isInGame )
		{
			SetEmptyForInGame( situation[situation.count-1] );
		}
	}

	void SetList()
	{
		wrapContent.minIndex		= 0;
		// Real indices here run from 0 upward, unlike the non-positive range in the item view.
		wrapContent.maxIndex		= lstViewInfo.Count-1;
		wrapContent.onInitializeItem = InitializeItem;
		SetViewItem();
	}

	void GetViewItemToPool()
	{
		for( int i=0 ; i<5 ; ++i )
		{
			GameObject go	= goPool.AddChild( grid.gameObject );
			if( null != go )
			{
				go.SetActive( false );
				lstViewItem.Add( go.GetComponent<MatchSituationViewItemUI>() );
			}
		}
	}

	void SetViewItem()
	{
		if( null != sv )
		{
			sv.disableDragIfFits = true;
		}

		for( int i=0 ; i<lstViewItem.Count ; ++i )
		{
			MatchSituationViewItemUI item	= lstViewItem[i];
			if( null == item ) continue;
			if( i < lstViewInfo.Count )
			{
				int realIndex;
				// The panel's index comes from its x position divided by the item size, so x 600
				// with an item size of 200 selects list 3. Panels whose index falls outside the
				// list are skipped and keep their previous state.
				realIndex				= Mathf.RoundToInt( item.transform.localPosition.x/wrapContent.itemSize );
				List<Match.GameSituationInfo>	list		= ( 0 <= realIndex && realIndex < lstViewInfo.Count ) ? lstViewInfo[realIndex] : null;
				if( realIndex < 0 || lstViewInfo.Count <= realIndex || null == list ) continue;
				
				item.SetActive( true );
				item.Init();
				// In a live game the last list is the placeholder, so it is drawn as an unplayed
				// half-inning.
				if( isInGame && realIndex == lstViewInfo.Count-1 )
				{
					item.ApplyEmpty( list, awayTeam, homeTeam );
				}
				else
				{
					item.Apply( list, maxInning, awayTeam, homeTeam, isInGame, maxInningType );
				}
			}
			else
			{
				item.SetActive( false );
			}
		}
		// Calls OnEnable directly to repeat the layout and scroll reset.
		OnEnable();
	}

	void SetEmptyForInGame( Match.GameSituationInfo info )
	{
		Match.GameSituationInfo					curInfo	= info;
		List<Match.GameSituationInfo>			lst		= new List<Match.GameSituationInfo>();
		Match.GameSituationInfo					newInfo	= new Match.GameSituationInfo();
		// The placeholder follows the latest play. After Bottom of inning n it is Top of n+1, and
		// after Top of n it is Bottom of n, so a latest play in 4 Bottom yields 5 Top.
		newInfo.inning					= curInfo.inningType == Match.InningType.Bottom ? (curInfo.inning+1) : (curInfo.inning);
		newInfo.inningType				= curInfo.inningType == Match.InningType.Bottom ? Match.InningType.Top : Match.InningType.Bottom;
		lst.Add( newInfo );
		lstViewInfo.Add( lst );
	}

	void InitializeItem( GameObject go, int wrapIndex, int realIndex )
	{
		// Skips real indices outside the wrap range.
		if( wrapContent.maxIndex < realIndex || realIndex < wrapContent.minIndex || lstViewItem.Count < wrapIndex ) return;
		MatchSituationViewItemUI item	= lstViewItem[wrapIndex];
		List<Match.GameSituationInfo>	lst		= lstViewInfo[realIndex];
		if( null == item || null == lst ) return;
		
		int	size	= lstViewInfo.Count-1;
		if( isInGame && realIndex == size )
		{
			item.ApplyEmpty( lst, awayTeam, homeTeam );
		}
		else
		{
			item.Apply( lst, maxInning, awayTeam, homeTeam, isInGame, maxInningType );
		}
	}

	public void SetActiveNoticeScroll( bool isActive )
	{
		// Does nothing unless both notice objects are assigned.
		if( null == goNoticeScrollTop || null == goNoticeScrollBottom )
			return;
		
		UIUtil.SetActive( goNoticeScrollTop, isActive );

		if( false == isActive )
		{
			UIUtil.SetActive( goNoticeScrollBottom, false );
			return;
		}
		
		// Showing the notices restarts each one's alpha tween from its beginning.
		TweenAlpha	tweenAlphaTop	= goNoticeScrollTop.GetComponent<TweenAlpha>();
		if( null != tweenAlphaTop )
		{
			tweenAlphaTop.ResetToBeginning();
			tweenAlphaTop.enabled	= true;
		}
		
		UIUtil.SetActive( goNoticeScrollBottom, isActive );
		
		TweenAlpha	tweenAlphaBottom	= goNoticeScrollBottom.GetComponent<TweenAlpha>();
		if( null != tweenAlphaBottom )
		{
			tweenAlphaBottom.ResetToBeginning();
			tweenAlphaBottom.enabled	= true;
		}
	}

	public void InactiveNoticeScroll()
	{
		SetActiveNoticeScroll( false );
	}

	public void	 OnClickButton()
	{
		// The sound plays whether or not a callback is set.
		AppSound.PlayUISound( UIEffectSound.Ok, true, 0f, 0f );
		if( null != onClickButton )
		{
			onClickButton( MatchSituationRecordUI.Record.Text );
		}
	}
}
