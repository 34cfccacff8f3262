/*
 * Builds a scrolling grid of lineup slot cards from a list of players, taking each card from a
 * GameObject pool under the grid. Apply first returns all earlier cards to the pool. Then, for
 * each player, it builds a pitcher or batter info, fills a slot card, marks its selection and
 * wires its click and press events to this list's relays. Cards are indexed by uniqueID in
 * dicCardList and their players kept in lstPlayers. SetSelectActive can then refresh every
 * selection mark after the owner changes the selected set.
 */
using UnityEngine;
using System.Collections.Generic;

public class LineupViewPlayerListUI : UIBase
{
	//--------------------------------------------------------------------
	// LineupViewPlayerListUI Inspector
	//--------------------------------------------------------------------
	
	[SerializeField] private UIScrollView 	uiScrollView;
	[SerializeField] private UIGrid 		uiGrid;
	
	[SerializeField] private LineupViewCardItemUI cardPrefab;
	
	private GameObjectPool 					goPool;

	public dgOnUIEventArg1 					onClickCard;
	public dgOnUIEventArg1 					onPressCard;
	
	/// <summary>
	/// Keyed by each card's uniqueID; a duplicate uniqueID within one Apply makes Dictionary.Add
	/// throw.
	/// </summary>
	public Dictionary<int, LineupViewCardItemUI> dicCardList { get; private set; }			// 각 타석..
	/// <summary>
	/// Holds the players in the order their cards were added, matching the cards in dicCardList.
	/// </summary>
	public List<PlayerBase>					 	 lstPlayers { get; private set; }			// 카드 uiCard 에서 GetPlayerBase(playerID) 해도 되지만.. 퍼포먼스 보고.. 붙였다.
	
	//--------------------------------------------------------------------
	// Loop					
	//--------------------------------------------------------------------

	public override void Init()
	{
		base.Init();
		
		Initialize();
	}
	
	public override void Clear()
	{
		base.Clear();
	}

	//--------------------------------------------------------------------
	// Public
	//--------------------------------------------------------------------

	public bool Initialize()
	{
		// Without a prefab, neither the list nor the pool is created and false is returned; Init
		// does not check that result.
		if (null == cardPrefab)					{ Debug.LogError("[LineupView] LineupViewPlayerListUI : Card Prefab ( null )"); return false; }

		lstPlayers = new List<PlayerBase>();
		goPool = GameObjectPool.MakeComponent(this.gameObject, UIManager.LoadOBJ(new UIResc(cardPrefab)), 15, 5);
		
		return true;
	}

	public void ClearPool ()
	{
		// Needs dicCardList to exist, which both Apply overloads ensure before calling this. The
		// grid is flagged for repositioning only when the pool actually removed children.
		if (goPool.Remove(uiGrid.gameObject))
			uiGrid.repositionNow = true;
		
		dicCardList.Clear();
		lstPlayers.Clear();	
	}
	
	public void Apply (LineupBoxSetInfo setInfo, List<PlayerBase> pList, Season.Team team, bool bClickable)
	{
		if (null == dicCardList)		dicCardList = new Dictionary<int, LineupViewCardItemUI>();
		
		// Runs before the null check, so a null player list leaves the grid empty.
		ClearPool();
		
		if (null == pList)				{ Debug.LogError(" [AuctionLineupView] PlayerBase List is exist !! ( null )"); return; }

		foreach (PlayerBase pb in pList)
		{
			GameObject go = goPool.AddChild(uiGrid.gameObject);
			if (go != null)
			{
				LineupViewCardItemUI uiCard = go.GetComponent<LineupViewCardItemUI>();
				if (uiCard != null)
				{
					if (setInfo.isPitcherType)
					{
						// Records come from the team's record store, with 0 as the second
						// argument. The season flag is passed as true, so pitchers in a pitcher
						// lineup get the stamina bar and condition display.
						LineupView.PitcherInfo pInfo = new LineupView.PitcherInfo (pb, pb.pitcherIndex, team.recordInfo.FindPitcherRecord(pb.uniqueID, 0), setInfo.starterNo);	// 0 : 년도.. 대표값이라.. 0 던지고 있다...
						if (pInfo != null)				{ uiCard.Apply (setInfo, pInfo, true, bClickable); }	// 몸상태가 받아야 한다.
					}
					else
					{
						if (pb.isPitcher)
						{
							LineupView.BatterInfo bInfo = new LineupView.BatterInfo (pb, pb.batterIndex, team.recordInfo.FindBatterRecord(pb.uniqueID, 0));			// 0 : 년도.. 대표값이라.. 0 던지고 있다...
							if (bInfo != null)				{ uiCard.Apply (setInfo, bInfo, true, bClickable); } // 몸상태가 받아야 한다. ( [Data] 포지션의 슬롯인덱스값 )
						}
						else
						{
							LineupView.BatterInfo bInfo = new LineupView.BatterInfo (pb, pb.batterIndex, team.recordInfo.FindBatterRecord(pb.uniqueID, 0));			// 0 : 년도.. 대표값이라.. 0 던지고 있다...
							if (bInfo != null)				{ uiCard.Apply (setInfo, bInfo, true, bClickable); } // 몸상태가 받아야 한다. ( [Data] 포지션의 슬롯인덱스값 )
						}
					}
					
					// Must follow Apply, since SetSelected reads the card that Apply created.
					uiCard.SetSelected (setInfo);
					
					// Events
					uiCard.onClickCard = OnClickCard;
					uiCard.onPressCard = OnPressCard;
					
					// Hash
					dicCardList.Add (uiCard.uniqueID, uiCard);
					
					// List
					lstPlayers.Add  (pb);
				}
			}
			
			// The grid is laid out after every added card; the scroll view is reset once, after
			// the loop.
			uiGrid.Reposition ();
		}
		
		uiScrollView.ResetPosition ();
	}

	/// <summary>
	/// Same flow as the overload above, but records are searched by uID in tRecord's lists, and a
	/// null tRecord or list gives a null record. With the default bSeason of false, no stamina bar
	/// or condition display appears.
	/// </summary>
	public void Apply (LineupBoxSetInfo setInfo, List<PlayerBase> pList, TeamRecord tRecord = null, bool bSeason = false, bool bClickable = true)
	{
		if (null == dicCardList)		dicCardList = new Dictionary<int, LineupViewCardItemUI>();
		
		ClearPool();
		
		if (null == pList)				{ Debug.LogError(" [AuctionLineupView] PlayerBase List is exist !! ( null )"); return; }

		foreach (PlayerBase pb in pList)
		{
			GameObject go = goPool.AddChild(uiGrid.gameObject);
			if (go != null)
			{
				LineupViewCardItemUI uiCard = go.GetComponent<LineupViewCardItemUI>();
				if (uiCard != null)
				{
					if (setInfo.isPitcherType)
					{
						LineupView.PitcherInfo pInfo = new LineupView.PitcherInfo (
							pb, pb.pitcherIndex, (null != tRecord && null != tRecord.pitcherRecords) ? tRecord.pitcherRecords.Find(rec => rec.uID == pb.uniqueID) : null, setInfo.starterNo);
						if (pInfo != null)				{ uiCard.Apply (setInfo, pInfo, bSeason, bClickable); }	// 몸상태가 받아야 한다.
					}
					else
					{
						if (pb.isPitcher)
						{
							LineupView.BatterInfo bInfo = new LineupView.BatterInfo (
								pb, pb.batterIndex, (null != tRecord && null != tRecord.batterRecords) ? tRecord.batterRecords.Find(rec => rec.uID == pb.uniqueID) : null);
							if (bInfo != null)				{ uiCard.Apply (setInfo, bInfo, bSeason, bClickable); } // 몸상태가 받아야 한다. ( [Data] 포지션의 슬롯인덱스값 )
						}
						else
						{
							LineupView.BatterInfo bInfo = new LineupView.BatterInfo (
								pb, pb.batterIndex, (null != tRecord && null != tRecord.batterRecords) ? tRecord.batterRecords.Find(rec => rec.uID == pb.uniqueID) : null);
							if (bInfo != null)				{ uiCard.Apply (setInfo, bInfo, bSeason, bClickable); } // 몸상태가 받아야 한다. ( [Data] 포지션의 슬롯인덱스값 )
						}
					}
					
					uiCard.SetSelected (setInfo);
					
					// Events
					uiCard.onClickCard = OnClickCard;
					uiCard.onPressCard = OnPressCard;
					
					// Hash
					dicCardList.Add (uiCard.uniqueID, uiCard);
					
					// List
					lstPlayers.Add  (pb);
				}
			}
			
			uiGrid.Reposition ();
		}
		
		uiScrollView.ResetPosition ();
	}
	
	public void SetSelectActive (LineupBoxSetInfo setInfo)
	{
		// 각 Grid 카드 UI에서 선택 처리 ( 어떻게 찾냐.. if ~ else ~ || 보유 플레이어 리스트.. 팀의 isUserTeam 보고 정하면 된다.. )
		if(null != dicCardList)
		{
			// Does nothing before the first Apply, while dicCardList is still null.
			foreach(KeyValuePair<int, LineupViewCardItemUI> kvp in dicCardList)		
				kvp.Value.SetSelected (setInfo);
		}
	}



	//--------------------------------------------------------------------
	// Event
	//--------------------------------------------------------------------

	public void OnClickCard (int uID)
	{
		// Passes a card tap on to the owner of this list.
		if (null != onClickCard)
			onClickCard (uID);
	}

	public void OnPressCard (int uID)
	{
		if (null != onPressCard)
			onPressCard (uID);
	}	
}
