/*
 * Shows a roster's lineup as cards in one of three groups: pitchers, batters with DH, or batters
 * without DH. It also fills a detail panel for the one selected player. Open activates the box and
 * calls Apply, which stores the roster and updates setInfo. Apply then fills every card through
 * SetLineupPlayerData, and Refresh shows the matching group and selects its first card. Selecting
 * a card highlights matching cards in all three arrays, looks the player up, and rebuilds base and
 * buff stats; the team deck toggle rebuilds only the buff stats. Init must run before Apply,
 * because setInfo is created there and Apply writes into it.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using Unit;

public class TeamManagePreviewBoxUI : UIBase
{
	[SerializeField] private GameObject goPitcherGroup = null;
	[SerializeField] private GameObject goBatterGroup = null;
	/// <summary>
	/// Shown only for a batter lineup without DH, while goBatterGroup is shown only for a batter
	/// lineup with DH.
	/// </summary>
	[SerializeField] private GameObject goBatterDHx = null;
	/// <summary>
	/// SetLineupPlayerData reads pitchers[i] for each card, so the roster's pitcher list must have
	/// at least as many entries as this array.
	/// </summary>
	[SerializeField] private TeamManagePreviewCardItem[] pitcherCardList = null;
	/// <summary>
	/// Indexed by BatterSlotType up to Sub4, index 13, so it needs at least 14 cards.
	/// </summary>
	[SerializeField] private TeamManagePreviewCardItem[] batterCardList = null;
	/// <summary>
	/// Indexed up to Sub5, index 14, so it needs at least 15 cards.
	/// </summary>
	[SerializeField] private TeamManagePreviewCardItem[] batterCardListDHx = null;
	[SerializeField] private UIToggle toggle_TeamDeck = null;
	[SerializeField] private Unit.PlayerBaseUI uiPlayerBase = null;
	[SerializeField] private Unit.PlayerStatUI uiPlayerStat = null;
	[SerializeField] private PlayerBuffStatUI uiPlayerBuffStat = null;

	public LineupBoxSetInfo setInfo { get; private set; }

	public LineupToggleGroupUI uiToggleGroup = null;

	public dgOnUIEventArg1	onPressCard;
    /// <summary>
    /// Values are indices into the batter card arrays. LF=0 through C=8 are starting slots, and
    /// Sub0=9 through Sub5=14 are bench slots. Each bench index equals the batterIndex that
    /// GetBatterInfoByPosition looks for, so Sub2 gets the batter with batterIndex 11.
    /// </summary>
    public enum BatterSlotType
    {
        LF = 0, CF, RF, TB, SS, SB, FB, DH, C,
        Sub0, Sub1, Sub2, Sub3, Sub4, Sub5, Max
    };

    public enum eTabType
	{
		Pitcher,
		Batter,	
		
	}	

	public Roster roster { get; private set; }

	/// <summary>
	/// False when no toggle is assigned, so buff stats then leave out team deck bonuses.
	/// </summary>
	bool isTeamDeck { get { return(null != toggle_TeamDeck && toggle_TeamDeck.value); } }
	public PlayerBase selPlayer { get; private set; }
	/// <summary>
	/// 0 when nothing is selected.
	/// </summary>
	public int selUID { get { return( selPlayer == null ? 0 : selPlayer.uniqueID); } }

	public bool isInitialize { get; private set; }

	/// <summary>
	/// Rebuilt from the selected player's data on each successful selection, then reset and
	/// refilled by SetBuffStat. While it is null, SetBuffStat does nothing.
	/// </summary>
	StatUnit addStat_TeamDeck = null;

	/// <summary>
	/// Sets up setInfo as a Preview with SelectType.Only, and points every card's click and
	/// long-press callbacks at this box. It registers Adjust for player growth and exp refreshes,
	/// then sets the fixed labels.
	/// </summary>
	public override void Init ()
	{
		base.Init ();

		setInfo = new LineupBoxSetInfo( LineupView.ContentsType.Preview, false, LineupBoxSetInfo.SelectType.Only);

		for( int i = 0; i < pitcherCardList.Length; ++i)
		{
			pitcherCardList[i].onClickPreviewCard = OnClickPlayerCard;		
			pitcherCardList[i].onPressCard = OnPressCard;		
		}

		for( int i = 0; i < batterCardList.Length; ++i)
		{
			batterCardList[i].onClickPreviewCard = OnClickPlayerCard;			
			batterCardList[i].onPressCard = OnPressCard;		
		}

		for( int i = 0; i < batterCardListDHx.Length; ++i)
		{
			batterCardListDHx[i].onClickPreviewCard = OnClickPlayerCard;
			batterCardListDHx[i].onPressCard = OnPressCard;		
		}

		if( uiToggleGroup != null)
			uiToggleGroup.Init();

		// Each key is removed before it is registered, so a repeated Init registers under a
		// cleared key.
		RefreshUI.Remove("Preview_PlayerGrowth");
		RefreshUI.Register("Preview_PlayerGrowth", RefreshType.Player_Growth, Adjust);
		
		RefreshUI.Remove("Preview_PlayerExp");
		RefreshUI.Register("Preview_PlayerExp", RefreshType.Player_Exp, Adjust);

		SetStaticUI();
	}
    
    public override void Clear()
    {
		// Unregisters both keys so growth and exp refreshes stop calling Adjust on this box.
		RefreshUI.Remove("Preview_PlayerGrowth");
		RefreshUI.Remove("Preview_PlayerExp");
        
        base.Clear();
    }	

	/// <summary>
	/// Plays the cancel sound and hides the box, returning true.
	/// </summary>
	public override bool Shuts ()
	{
		AppSound.PlayUISound(  UIEffectSound.Cancel);
		SetActive( false);
		return true;
	}

	/// <summary>
	/// Runs on growth and exp refreshes. It refreshes every card, then re-selects selUID so the
	/// detail panel matches the updated player.
	/// </summary>
	public void Adjust()
	{
		SetAdjustList( pitcherCardList);
		SetAdjustList( batterCardList);
		SetAdjustList( batterCardListDHx);

		OnClickPlayerCard( selUID);
	}

	void SetAdjustList( TeamManagePreviewCardItem[] arrCards)
	{
		// Skips a null array and null items, so an unassigned array does not throw here.
		if( arrCards != null && 0 < arrCards.Length)
		{
			foreach( TeamManagePreviewCardItem item in arrCards)
			{
				if( null != item)
					item.Adjust();
			}
		}
	}

	/// <summary>
	/// A null roster is ignored, and the previous roster and cards stay as they were. setInfo is
	/// updated before the cards are filled and refreshed, because Refresh and ApplyPlayers read the
	/// lineup and DH type from it.
	/// </summary>
	public void Apply (Roster _roster, bool bPitcher, bool bDHo)
	{
		if( null != _roster)
		{
			roster = _roster;

			setInfo.SetRosterNo( _roster.rosterNo);
			setInfo.SetLineupType( bPitcher);			
			setInfo.SetDHType( bDHo);

			SetLineupPlayerData();
			Refresh();
		}
	}	

	public void Refresh()
	{
		// 라인업 정보
		SetActiveByLineupObject( setInfo);
		
		// 선발, 타자 토글
		SetToggleGroup( setInfo);

		// Runs after the groups are switched, so the selection lands on the group now shown.
		ApplyPlayers();
	}

	/// <summary>
	/// Selects the first card of the visible group: pitcher card 0, batter card 0 (the LF slot)
	/// with DH, or DHx card 0 without DH. The extra 0 argument matches the GetLineupBatters(0) list
	/// that filled the DHx cards. If the roster returns null, the previous selection stays.
	/// </summary>
	public void ApplyPlayers()
	{
		if( setInfo.isPitcherType)
		{
			PlayerBase player = roster.GetLineupPitcher( pitcherCardList[0].uniqueID);
			if( null != player)
				OnClickPlayerCard( player.uniqueID);
		}
		else
		{
			if( setInfo.isDH)
			{
				PlayerBase player = roster.GetLineupBatter( batterCardList[0].uniqueID);
				if( null != player)
					OnClickPlayerCard( player.uniqueID);
			}
			else
			{
				PlayerBase player = roster.GetLineupBatter( batterCardListDHx[0].uniqueID, 0);
				if( null != player)
					OnClickPlayerCard( player.uniqueID);
			}						
		}
	}

	/// <summary>
	/// Picking the type already shown does nothing. Otherwise the select type is reset to None and
	/// the box is refreshed.
	/// </summary>
	void OnChange_Lineup( LineupBoxSetInfo.LineupType type)
	{
		if( setInfo.lineupType == type)
			return;

		setInfo.SetLineupType( type);		
		if( setInfo.lineupType == LineupBoxSetInfo.LineupType.Pitcher)
			setInfo.SetSelectType( LineupBoxSetInfo.SelectType.None);
		else
			setInfo.SetSelectType( LineupBoxSetInfo.SelectType.None);
		Refresh();
	}

	/// <summary>
	/// Refreshes only when the DH flag actually changes.
	/// </summary>
	void OnChange_DH( bool bDHo)
	{
		if( setInfo.isDH == bDHo)
			return;

		setInfo.SetDHType( bDHo);
		Refresh();
	}

	/// <summary>
	/// Each tab button plays the menu sound and then switches the lineup type or DH mode.
	/// </summary>
	public void OnClickPitcher()
	{
		AppSound.PlayUISound(  UIEffectSound.MenuSelect);
		OnChange_Lineup( LineupBoxSetInfo.LineupType.Pitcher);
	}

	public void OnClickBatter()
	{
		AppSound.PlayUISound(  UIEffectSound.MenuSelect);
		OnChange_Lineup( LineupBoxSetInfo.LineupType.Batter);
	}

	public void OnClick_DHo()
	{
		AppSound.PlayUISound(  UIEffectSound.MenuSelect);
		OnChange_DH( true);
	}

	public void OnClick_DHx()
	{
		AppSound.PlayUISound(  UIEffectSound.MenuSelect);
		OnChange_DH( false);
	}

	/// <summary>
	/// Hides the box without the cancel sound that Shuts plays.
	/// </summary>
	public void OnClose()
	{
		SetActive(false);
	}

	// 선수 카드 선택
	public void OnClickPlayerCard( int nUniqueID)
	{
		if( isInitialize)
		{
			// 아직 초기화 상태
			isInitialize = false;
		}

		// Every card in all three arrays is set selected only when its uniqueID matches. A player
		// shown in both the DH and the DHx lineup is therefore marked in both, and all other cards
		// are cleared.
		foreach( TeamManagePreviewCardItem item in pitcherCardList)
		{
			item.SetSelected( item.uniqueID == nUniqueID, Card.SelectType.Dest );
		}
		foreach( TeamManagePreviewCardItem item in batterCardList)
		{
			item.SetSelected( item.uniqueID == nUniqueID, Card.SelectType.Dest);
		}
		foreach( TeamManagePreviewCardItem item in batterCardListDHx)
		{
			item.SetSelected( item.uniqueID == nUniqueID, Card.SelectType.Dest);
		}

		// If the lookup fails, selPlayer becomes null and the panels keep their last content.
		selPlayer = Manage.Utility.FindPlayerCard( nUniqueID);
		
		if( selPlayer != null)
		{
			// 선수 기본 정보
			uiPlayerBase.Apply( selPlayer);

			// 추가 스탯 정보
			addStat_TeamDeck = StatUnit.Build( selPlayer.playerData);

			// 기본 스탯
			SetBaseStat();

			// 버프 스탯
			SetBuffStat();
		}
	}
	// 카드 롱 플레스
	public void OnPressCard( int uID)
	{
		// Forwards a card long-press to the owner's handler, if one is set.
		if( onPressCard != null)
			onPressCard( uID);
	}

	// 팀덱 토글
	public void OnClickTeamDeck()
	{		
		AppSound.PlayUISound(  UIEffectSound.MenuSelect);
		Debug.Log( "팀덱 스탯이 갱신 되었습니다.");
		SetBuffStat();
	}
	
	// 스탯 : 기본 스탯
	void SetBaseStat()
	{
		// i++ fills rows 0 to 6 in order, seven stats either way. The rows follow the visible
		// lineup type, not the player's own role.
		int i = 0;
		if( setInfo.isPitcherType)
		{
			uiPlayerStat.SetType( i++, UnitEnum.PlayerStat.P_Control);
			uiPlayerStat.SetType( i++, UnitEnum.PlayerStat.P_Movement);
			uiPlayerStat.SetType( i++, UnitEnum.PlayerStat.P_Power);
			uiPlayerStat.SetType( i++, UnitEnum.PlayerStat.P_Speed);
			uiPlayerStat.SetType( i++, UnitEnum.PlayerStat.P_Stamina);			
			uiPlayerStat.SetType( i++, UnitEnum.PlayerStat.P_Spirits);			
			uiPlayerStat.SetType( i++, UnitEnum.PlayerStat.P_Recovery);						
		}
		else
		{
			uiPlayerStat.SetType( i++, UnitEnum.PlayerStat.B_LContact);						
			uiPlayerStat.SetType( i++, UnitEnum.PlayerStat.B_RContact);						
			uiPlayerStat.SetType( i++, UnitEnum.PlayerStat.B_Power);						
			uiPlayerStat.SetType( i++, UnitEnum.PlayerStat.B_Eye);						
			uiPlayerStat.SetType( i++, UnitEnum.PlayerStat.B_Speed);						
			uiPlayerStat.SetType( i++, UnitEnum.PlayerStat.B_Defense);						
			uiPlayerStat.SetType( i++, UnitEnum.PlayerStat.B_Throw);
		}

		// Applied after all rows are typed, so the values fill the rows set just above.
		uiPlayerStat.Apply( selPlayer);
	}
	// 스탯 : 버프 스탯
	void SetBuffStat()
	{
		if( null == addStat_TeamDeck)
			return;

		// Cleared first, so each call starts from the reset state instead of adding onto the
		// previous team deck result.
		addStat_TeamDeck.Reset();

		if( isTeamDeck)
			TeamDeck.Utility.ApplyTeamDeck( roster.teamDeckIDs, addStat_TeamDeck);

		uiPlayerBuffStat.SetAddStat( selPlayer, addStat_TeamDeck);
	}

	/// <summary>
	/// Sets the fixed toggle and bench label texts from text IDs, once in Init.
	/// </summary>
	void SetStaticUI()
	{
		// 선발
		UIUtil.SetLabel( transform, "Label_TogPitcher", 925201);
		// 타자
		UIUtil.SetLabel( transform, "Label_TogBatter", 925202);
		// 팀덱
		UIUtil.SetLabel( transform, "Label_TogTeamDeck", 925242);
		// 예비자원
		UIUtil.SetLabel( transform, "Label_Bench", 925241);		
	}
	
	// 선발, 타자 토글
	void SetToggleGroup( LineupBoxSetInfo _setInfo)
	{
		if( uiToggleGroup != null)
			uiToggleGroup.Apply( _setInfo);
	}
	// 선발/타자 / DHo / DHx
	void SetActiveByLineupObject( LineupBoxSetInfo _setInfo)
	{
		// Exactly one group is active. Pitcher type shows only goPitcherGroup; batter type with
		// isDH shows goBatterGroup; batter type without it shows goBatterDHx.
		UIUtil.SetActive( goPitcherGroup, _setInfo.isPitcherType);
		UIUtil.SetActive( goBatterGroup, (!_setInfo.isPitcherType && _setInfo.isDH));
		UIUtil.SetActive( goBatterDHx, (!_setInfo.isPitcherType && !_setInfo.isDH));
	}	
	
	// 선수 데이터 갱신
	void SetLineupPlayerData()
	{
		// Fills every card array from the current roster. A card whose position has no batter gets
		// Apply(null).
		if( roster == null)
			return;

		List<PlayerBase> pitchers = roster.GetLineupPitchers();
		if( null != pitchers)
		{
			for( int i = 0; i < pitcherCardList.Length; ++i)
			{
				pitcherCardList[i].Apply( pitchers[i]);
			}
		}

		List<PlayerBase> players = roster.GetLineupBatters();
		if( null != players)
		{
			// Starting slots take the first batter whose batterPosition matches the slot's
			// position.
			batterCardList[(int)BatterSlotType.LF].Apply( 	GetBatterInfoByPosition( players, PlayerPosition.LF));
			batterCardList[(int)BatterSlotType.CF].Apply(	GetBatterInfoByPosition( players, PlayerPosition.CF));
			batterCardList[(int)BatterSlotType.RF].Apply(	GetBatterInfoByPosition( players, PlayerPosition.RF));
			batterCardList[(int)BatterSlotType.TB].Apply(	GetBatterInfoByPosition( players, PlayerPosition.TB));
			batterCardList[(int)BatterSlotType.SS].Apply(	GetBatterInfoByPosition( players, PlayerPosition.SS));
			batterCardList[(int)BatterSlotType.SB].Apply(	GetBatterInfoByPosition( players, PlayerPosition.SB));
			batterCardList[(int)BatterSlotType.FB].Apply(	GetBatterInfoByPosition( players, PlayerPosition.FB));
			batterCardList[(int)BatterSlotType.DH].Apply(	GetBatterInfoByPosition( players, PlayerPosition.DH));
			batterCardList[(int)BatterSlotType.C].Apply(	GetBatterInfoByPosition( players, PlayerPosition.C));

			// Bench slots take the batter with position Max and a matching batterIndex. For
			// example, Sub0 gets index 9 and Sub4 gets index 13.
			batterCardList[(int)BatterSlotType.Sub0].Apply(	GetBatterInfoByPosition( players, PlayerPosition.Max, 9));
			batterCardList[(int)BatterSlotType.Sub1].Apply(	GetBatterInfoByPosition( players, PlayerPosition.Max, 10));
			batterCardList[(int)BatterSlotType.Sub2].Apply(	GetBatterInfoByPosition( players, PlayerPosition.Max, 11));
			batterCardList[(int)BatterSlotType.Sub3].Apply(	GetBatterInfoByPosition( players, PlayerPosition.Max, 12));
			batterCardList[(int)BatterSlotType.Sub4].Apply(	GetBatterInfoByPosition( players, PlayerPosition.Max, 13));
		}

		// The DHx cards are filled only when Config.isWithoutDH is set, otherwise they keep
		// earlier content. This lineup has six bench slots, indices 9 to 14, against five with DH.
		if( Config.isWithoutDH)
		{
			List<PlayerBase> playersDHx = roster.GetLineupBatters( 0);
			if( null != playersDHx)
			{
				batterCardListDHx[(int)BatterSlotType.LF].Apply(GetBatterInfoByPosition( playersDHx, PlayerPosition.LF));
				batterCardListDHx[(int)BatterSlotType.CF].Apply(GetBatterInfoByPosition( playersDHx, PlayerPosition.CF));
				batterCardListDHx[(int)BatterSlotType.RF].Apply(GetBatterInfoByPosition( playersDHx, PlayerPosition.RF));
				batterCardListDHx[(int)BatterSlotType.TB].Apply(GetBatterInfoByPosition( playersDHx, PlayerPosition.TB));
				batterCardListDHx[(int)BatterSlotType.SS].Apply(GetBatterInfoByPosition( playersDHx, PlayerPosition.SS));
				batterCardListDHx[(int)BatterSlotType.SB].Apply(GetBatterInfoByPosition( playersDHx, PlayerPosition.SB));
				batterCardListDHx[(int)BatterSlotType.FB].Apply(GetBatterInfoByPosition( playersDHx, PlayerPosition.FB));
				batterCardListDHx[(int)BatterSlotType.DH].Apply(GetBatterInfoByPosition( playersDHx, PlayerPosition.DH));
				batterCardListDHx[(int)BatterSlotType.C].Apply(	GetBatterInfoByPosition( playersDHx, PlayerPosition.C));

				batterCardListDHx[(int)BatterSlotType.Sub0].Apply(	GetBatterInfoByPosition( playersDHx, PlayerPosition.Max, 9));
				batterCardListDHx[(int)BatterSlotType.Sub1].Apply(	GetBatterInfoByPosition( playersDHx, PlayerPosition.Max, 10));
				batterCardListDHx[(int)BatterSlotType.Sub2].Apply(	GetBatterInfoByPosition( playersDHx, PlayerPosition.Max, 11));
				batterCardListDHx[(int)BatterSlotType.Sub3].Apply(	GetBatterInfoByPosition( playersDHx, PlayerPosition.Max, 12));
				batterCardListDHx[(int)BatterSlotType.Sub4].Apply(	GetBatterInfoByPosition( playersDHx, PlayerPosition.Max, 13));				
				batterCardListDHx[(int)BatterSlotType.Sub5].Apply(	GetBatterInfoByPosition( playersDHx, PlayerPosition.Max, 14));
			}
		}
	}

	// 타자 정보
	PlayerBase GetBatterInfoByPosition( List<PlayerBase> list, PlayerPosition posType, int nSubIndex = -1)
	{
		// A linear scan that skips null entries. With nSubIndex below 0, position alone decides.
		// Otherwise batterIndex must also match, and null is returned when nothing does. The list
		// must not be null; both callers check it first.
		for( int i = 0; i < list.Count; ++i)
		{
			PlayerBase info = list[i];
			if( info != null && info.batterPosition == posType)
			{
				if( nSubIndex < 0)
					return info;	// 포지션으로 출력.
				else if( info.batterIndex == nSubIndex)
					return info;	// 포지션/서브포지션으로 출력.
			}			
		}
		return null;
	}

	public static TeamManagePreviewBoxUI Open(Roster _roster, bool bPitcher, bool bDHo)
	{
		// Activates the box from its resource path, makes it visible, then applies the roster. If
		// activation fails, it returns null and applies nothing.
		TeamManagePreviewBoxUI ui = MainUI.ActiveUI<TeamManagePreviewBoxUI>( UI.TeamManagePreviewBox, new UIResc( "BoxUI/TeamManageRosterPreviewBoxUI"));
		if( null != ui)
		{
			ui.SetActive( true);
			ui.Apply( _roster, bPitcher, bDHo);
		}		
		return ui;
	}

	public static void RefreshBox()
	{
		TeamManagePreviewBoxUI ui = MainUI.ActiveUI<TeamManagePreviewBoxUI>( UI.TeamManagePreviewBox);
		if( null != ui)
		{		
			
		}
	}
}
