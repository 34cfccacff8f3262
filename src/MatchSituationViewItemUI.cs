/*
 * Displays one half-inning of a baseball game: a title, the batting team, a hits/home-runs/points
 * tally and a scrolling list of play entries. Init builds a pool of seven entry objects the first
 * time it runs. Apply copies the plays, totals them, fills the entries and colors the panel by
 * whether the half-inning is in progress. ApplyEmpty shows a half-inning not yet played, with a
 * dash as its record. The wrap content uses real indices of zero or below, which map to play data
 * by negation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MatchSituationViewItemUI : UIBase
{	
	[SerializeField]	UILabel						label_Title;
	[SerializeField]	UILabel						label_Team;
	[SerializeField]	UILabel						label_Record;

	[SerializeField]	UISprite					sprite_Title;
	[SerializeField]	UISprite					sprite_CurrInning;
	[SerializeField]	UISprite					sprite_Bg;

	[SerializeField]	UIScrollView				sv;
	[SerializeField]	UIGrid						grid;
	[SerializeField]	UIWrapContent				wrapContent;

	[SerializeField]	GameObjectPool				goPool;
	[SerializeField]	GameObject					goPrefab;
	
	/// <summary>
	/// The totals grow with each AddTeamRecord call and are zeroed only by Reset, which is why
	/// Apply calls Reset before totalling.
	/// </summary>
	int													hit		= 0;
	int													hr		= 0;
	int													point	= 0;
	List<MatchSituationInfoUI>							lstSituationItem;
	List<Match.GameSituationInfo>						lstSituationData;


	/// <summary>
	/// Chooses the color scheme used by SetColorUIsByOngoing.
	/// </summary>
	public	enum	Play
	{
		End = 0,
		Ongoing,
		Yet,
	}


	public MatchSituationViewItemUI()
	{
	}

	public override void Init()
	{
		base.Init();
		if( null == lstSituationItem )
		{
			lstSituationItem	= new List<MatchSituationInfoUI>();
		}
		if( null == lstSituationData )
		{
			lstSituationData	= new List<Match.GameSituationInfo>();
		}
		// Entry objects are only created along with a new pool. When a pool is already assigned,
		// lstSituationItem stays empty.
		if( null == goPool )
		{
			goPool			= GameObjectPool.MakeComponent( gameObject, goPrefab, 8, 2 );
			GetSituationItemToPool();
		}
	}

	public override void Clear()
	{
		base.Clear();
	}

	/// <summary>
	/// Re-lays out the grid and re-sorts the wrapped items each time the object becomes active.
	/// </summary>
	void OnEnable()
	{
		grid.Reposition();
		sv.ResetPosition();
		wrapContent.SortBasedOnScrollMovement();
	}

	public void Apply( List<Match.GameSituationInfo> lst, int maxInning, string awayTeam, string homeTeam, bool isInGame, Match.InningType maxInningType )
	{
		// A null or empty list, or a null first entry, hides this whole panel.
		Match.GameSituationInfo	info	= ( null != lst && 0 < lst.Count ) ? lst[0] : null;
		if( null == lst || lst.Count < 1 || null == info )
		{
			SetActive( false );
			return;
		}
		Reset();
		
		SetSituationList( lst );
		SetTitle( info.inningType, info.inning );
		SetTeamName( info.inningType, awayTeam, homeTeam );
		SetTeamRecord( lst );
		SetList();
		// Ongoing only when the game is live and this half-inning is the latest one. For example,
		// if the latest is 5 Bottom, a list for 5 Bottom is Ongoing and one for 5 Top is End.
		Play	play	= ( isInGame && ( maxInning == info.inning && maxInningType == info.inningType ) ) ? Play.Ongoing : Play.End;
		SetColorUIsByOngoing( play );
	}
	/// <summary>
	/// Reads lst[0] directly, so the list must hold at least one entry. All pooled entries are
	/// hidden, and Reset leaves no play data behind.
	/// </summary>
	public void ApplyEmpty( List<Match.GameSituationInfo> lst, string awayTeam, string homeTeam )
	{
		Reset();
		SetTitle( lst[0].inningType, lst[0].inning );
		SetTeamName( lst[0].inningType, awayTeam, homeTeam );
		UIUtil.SetLabel( label_Record, "-" );
		for( int i=0 ; i<lstSituationItem.Count ; ++i )
		{
			lstSituationItem[i].SetActive( false );
		}


		SetColorUIsByOngoing( Play.Yet );
	}

	public void Reset()
	{
		hit		= 0;
		hr		= 0;
		point	= 0;
		lstSituationData.Clear();
	}
	
	void SetSituationList( List<Match.GameSituationInfo> lst )
	{
		for( int i=0 ; i<lst.Count ; ++i )
		{
			lstSituationData.Add( lst[i] );
		}
	}

	void SetList()
	{
		if( null == lstSituationData || lstSituationData.Count < 1 ) return;
		// Real indices run from -(n-1) up to 0. With four plays the range is -3 to 0, and
		// InitializeItem maps a real index r to lstSituationData[-r].
		wrapContent.maxIndex	= 0;
		wrapContent.minIndex	= -( lstSituationData.Count-1 );
		wrapContent.onInitializeItem = InitializeItem;
		SetSituationItem();
	}

	void GetSituationItemToPool()
	{
		// Creates exactly seven entries, skipping any that the pool fails to supply.
		for( int i=0 ; i<7 ; ++i )
		{
			GameObject	go	= goPool.AddChild( grid.gameObject );
			if( null != go )
			{
				go.SetActive( false );
				lstSituationItem.Add( go.GetComponent<MatchSituationInfoUI>() );
			}
		}
		grid.Reposition();
	}

	void SetSituationItem()
	{
		for( int i=0 ; i<lstSituationItem.Count ; ++i )
		{
			// Pooled entries beyond the number of plays are hidden.
			if( i < lstSituationData.Count )
			{
				lstSituationItem[i].SetActive( true );
				lstSituationItem[i].Apply( lstSituationData[i] );
			}
			else
			{
				lstSituationItem[i].SetActive( false );
			}
			grid.Reposition();
		}
		sv.ResetPosition();
		wrapContent.SortBasedOnScrollMovement();
	}

	void SetTitle( Match.InningType type, int innning )
	{
		switch( type )
		{
		case	Match.InningType.Top:
			UIUtil.SetLabel( label_Title, Manage.Utility.GetStringFormat( 910975, innning ) );
			break;
		case	Match.InningType.Bottom:
			UIUtil.SetLabel( label_Title, Manage.Utility.GetStringFormat( 910976, innning ) );
			break;
		}
	}

	void SetTeamName( Match.InningType type, string awayTeam, string homeTeam )
	{
		UIUtil.SetLabel( label_Team, type == Match.InningType.Top ? awayTeam : homeTeam );
	}

	/// <summary>
	/// Counts a hit for HIT, HIT_2B, HIT_3B and HR, and HR also counts toward home runs. extraValue
	/// is added for those types and for SF, SAC and GO. For example, a HIT worth 1, an HR worth 2
	/// and a GO worth 0 give hit 2, hr 1 and point 3.
	/// </summary>
	void AddTeamRecord( Match.GameSituationInfo info )
	{
		switch( info.situation )
		{
		case	Match.GameSituationType.HIT:
		case	Match.GameSituationType.HIT_2B:
		case	Match.GameSituationType.HIT_3B:
			++hit;
			point	+= info.extraValue;
			break;
		case	Match.GameSituationType.HR:
			++hr;
			++hit;
			point	+= info.extraValue;
			break;
		case	Match.GameSituationType.SF:
		case	Match.GameSituationType.SAC:
		case	Match.GameSituationType.GO:
			point	+= info.extraValue;
			break;
		default:
			break;
		}
	}

	void SetTeamRecord( List<Match.GameSituationInfo> lst )
	{
		if( null == lst || lst.Count < 1 ) return;
		for( int i=0 ; i<lst.Count ; ++i )
		{
			AddTeamRecord( lst[i] );
		}
		UIUtil.SetLabel( label_Record, Manage.Utility.GetStringFormat( 910977, hit, hr, point ) );
	}

	void SetColorUIsByOngoing( Play type )
	{
		// The current-inning marker is hidden first and shown again only for Ongoing.
		UIUtil.SetActive( sprite_CurrInning, false );
		switch( type )
		{
		case	Play.End:
			UIUtil.SetColor( label_Title, CustomColor.Color_11 );
			UIUtil.SetColor( sprite_Title, CustomColor.Color_08 );
			UIUtil.SetColor( sprite_Bg, CustomColor.Color_06 );
			break;
		case	Play.Ongoing:
			UIUtil.SetColor( label_Title, CustomColor.Color_07 );
			UIUtil.SetColor( sprite_Title, CustomColor.Color_20 );
			UIUtil.SetColor( sprite_Bg, CustomColor.Color_07 );
			UIUtil.SetActive( sprite_CurrInning, true );
			break;
		case	Play.Yet:
			UIUtil.SetColor( label_Title, CustomColor.Color_07 );
			UIUtil.SetColor( sprite_Title, CustomColor.Color_04 );
			UIUtil.SetColor( sprite_Bg, CustomColor.Color_06 );
			break;
		default:
			break;
		}
	}

	void InitializeItem( GameObject go, int wrapIndex, int realIndex )
	{
		// Skips real indices outside the wrap range or beyond the data. The wrap index selects the
		// pooled entry directly.
		if( realIndex < wrapContent.minIndex || wrapContent.maxIndex < realIndex || lstSituationData.Count <= -realIndex ) return;
		MatchSituationInfoUI		item	= lstSituationItem[wrapIndex];
		Match.GameSituationInfo		info	= lstSituationData[-realIndex];
		if( null == item || null == info ) return;
		item.Apply( info );
	}
}
