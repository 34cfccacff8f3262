/*
 * Fills one lineup slot with a slot number, a position or role label, a season record, a stamina
 * bar and a small player card under goCardRoot. Apply writes all of these from one player info.
 * SetSelected then marks the card when its uniqueID is in the selected set, so it needs an earlier
 * Apply. Taps on the inner card are passed outward through onClickCard with the player's uniqueID.
 */
using UnityEngine;

public class LineupViewCardItemUI : UIBase
{
	//--------------------------------------------------------------------
	// LineupViewCardItemUI Inspector
	//--------------------------------------------------------------------
	
	[SerializeField] private UILabel 		label_LineupPosition;		// [타자]포지션 명 | [투수]보직 명
	[SerializeField] private UILabel		label_SlotNo;				// [타자]고유 번호 | [투수]고유 번호
	/// <summary>
	/// Background for the slot number; SetNameDeco shows or hides it together with label_SlotNo.
	/// </summary>
	[SerializeField] private UISprite		label_SlotNoBG;				//					투수 (투수 갯수에 따라..)

	[SerializeField] private UILabel 		label_Record;				// 시즌 성적
	[SerializeField] private UIProgressBar 	uiStamina;					// 상태바

	[SerializeField] private GameObject 	goCardRoot;					// 카드가 붙을 박스안 root

	[SerializeField] private GameObject 	prefab_Card;				// 카드 프리팹

	/// <summary>
	/// Set by SetCard; until the first Apply it is null, and the three properties below return null
	/// or 0.
	/// </summary>
	private CardUI 							uiCard;						// 카드 (스크롤에 쓰일 공용카드)
	
	//--------------------------------------------------------------------
	// Public
	//--------------------------------------------------------------------

	public dgOnUIEventArg1 				onClickCard;				// 카드 선택 debegate
	public dgOnUIEventArg1 				onPressCard;				// 카드 길게 누름 debegate

	public PlayerBase	 				playerBase				{ get { return (null != uiCard) ? uiCard.playerBase : null; } }
	public int							uniqueID				{ get { return (null != uiCard) ? uiCard.uniqueID   : 0;	} }
	public int							playerID				{ get { return (null != uiCard) ? uiCard.playerID   : 0;	} }

	//--------------------------------------------------------------------
	// Apply / Set
	//--------------------------------------------------------------------

	public void Apply (LineupBoxSetInfo setInfo, LineupView.IPlayerInfo playerInfo, bool bSeason, bool bClickable = true)
	{
		// A null player info leaves the slot exactly as it was. SetCard runs before anything reads
		// uiCard. The stamina bar can appear only when both the season flag and a pitcher lineup
		// are given.
		if (playerInfo != null)
		{
			SetLineupInfo	(setInfo, playerInfo.playerBase);
			SetNameDeco		(setInfo, playerInfo.playerBase);
			SetCard			(playerInfo.playerBase, bSeason, bClickable);
			SetRecord		(playerInfo);
			SetStamina		(playerInfo, (bSeason && setInfo.isPitcherType));
		}
	}

	public void SetSelected (LineupBoxSetInfo setInfo)
	{
		// Clearing first means a slot whose uniqueID is 0 or less ends unselected. Reads uiCard,
		// so it needs an earlier Apply.
		uiCard.SetSelected (false, Card.SelectType.Dest);
		
		if (uniqueID <= 0)
			return ;
		
		uiCard.SetSelected (setInfo.selPlayers.Contains(uniqueID), Card.SelectType.Dest);
	}

	/// <summary>
	/// The card under goCardRoot (made at the first Apply) is fetched on every Apply.
	/// </summary>
	private void SetCard (PlayerBase player, bool bSeason, bool bClickable)
	{
		uiCard = UIUtil.GetPrefab<Card.SmallCardItem>(goCardRoot, prefab_Card);
		if(null != uiCard)
		{
			uiCard.Apply (player);

			uiCard.SetConditionActive(bSeason);

			// Setting null when the card is not clickable drops any handler left on this reused
			// card by an earlier Apply.
			if(bClickable)		uiCard.onClickUID = OnClickCard;
			else				uiCard.onClickUID = null;	
		}
	}

	private void	SetRecord		(LineupView.IPlayerInfo playerInfo)			{ UIUtil.SetLabel	(label_Record, playerInfo.record);							}
	private void	SetStamina		(LineupView.IPlayerInfo playerInfo, bool bActive)	
	{
		// Shown only for a pitcher with bActive; while hidden, the bar keeps its old value.
		UIUtil.SetActive(uiStamina,  (bActive && playerInfo.playerBase.isPitcher));
		if(null != uiStamina)
		{	
			if (bActive)	uiStamina.value = playerInfo.stamina;
		}
	}

	private void SetLineupInfo(LineupBoxSetInfo setInfo, PlayerBase player)
	{
		// Numbers are shown 1-based, so pitcherIndex 0 reads "1". A pitcher in a batter lineup
		// shows his batting-order number, but his role label still comes from pitcherIndex.
		if (player.IsPitcher())
		{
			if (LineupBoxSetInfo.LineupType.Pitcher == setInfo.lineupType)		UIUtil.SetLabel (label_SlotNo, string.Format("{0}", (player.pitcherIndex + 1)));
			else																UIUtil.SetLabel (label_SlotNo, string.Format("{0}", (player.batterIndex + 1)));
			
			UIUtil.SetLabel (label_LineupPosition, GetLineupItemPitcherName(player.pitcherIndex));
		}
		else 
		{
			UIUtil.SetLabel (label_SlotNo, string.Format("{0}", (player.batterIndex+1)));
			UIUtil.SetLabel (label_LineupPosition, Manage.Utility.GetPositionNameENG(player.batterPosition));
		}
	}

	private void SetNameDeco(LineupBoxSetInfo setInfo, PlayerBase player)
	{
		// 투수
		if (player.IsPitcher())
		{
			// Pitcher slots 0 to 4 share one role string in GetLineupItemPitcherName and show a
			// number, with the role label moved to x = 7. From slot 5 on, the number is hidden and
			// the label sits at x = 0. Example: pitcherIndex 5 gives no number and x = 0.
			if((player.pitcherIndex < 5))		// 선발투수까지..
			{
				UIUtil.SetActive (label_SlotNoBG, true);                          
				UIUtil.SetActive (label_SlotNo, true);                            
				if (null != label_LineupPosition)	label_LineupPosition.transform.localPosition = new Vector3(7f, 1f, 0f);
			}
			else
			{
				UIUtil.SetActive (label_SlotNoBG, false);                         
				UIUtil.SetActive (label_SlotNo, false);                           
				if (null != label_LineupPosition)	label_LineupPosition.transform.localPosition = new Vector3(0f, 1f, 0f);
			}
		}
		// 타자
		else 
		{
			// Batters inside the batting order get a number; batters at or past BATTING_ORDER_MAX
			// get only the shifted-back label.
			if((player.batterIndex < GameDefine.BATTING_ORDER_MAX))                                          
			{                                                                     
				UIUtil.SetActive (label_SlotNoBG, true);                          
				UIUtil.SetActive (label_SlotNo, true);                            
				if (null != label_LineupPosition)	label_LineupPosition.transform.localPosition = new Vector3(7f, 1f, 0f);
			}                                                                     
			else                                                                  
			{                                                                     
				UIUtil.SetActive (label_SlotNoBG, false);                         
				UIUtil.SetActive (label_SlotNo, false);                           
				if (null != label_LineupPosition)	label_LineupPosition.transform.localPosition = new Vector3(0f, 1f, 0f);
			}
		}
	}

	public string GetLineupItemPitcherName (int slotIndex)
	{
		// Indexes 0 to 4 map to one string, and 5 to 10 each map to their own; any other index,
		// negative included, returns "--".
		switch (slotIndex) 
		{
		case 0: case 1: case 2: case 3: case 4:
			return Manage.Utility.GetString(900026);

		case 5:
			return Manage.Utility.GetString(900034);

		case 6:
			return Manage.Utility.GetString(900035);	
				
		case 7:
			return Manage.Utility.GetString(900036);				
				
		case 8:
			return Manage.Utility.GetString(900037);					
				
		case 9:
			return Manage.Utility.GetString(900038);					
				
		case 10:
			return Manage.Utility.GetString(900028);								
		}
		
		return "--";
	}

	//--------------------------------------------------------------------
	// Events
	//--------------------------------------------------------------------

	private void OnClickCard (int uID)
	{
		// Forwards the uniqueID from the inner card; with no listener the tap is dropped.
		if (null != onClickCard)
			onClickCard (uID);
	}

	private void OnPressCard (int uID)
	{
		if (null != onPressCard)
			onPressCard (uID);
	}
}
