/*
 * Hosts the team-management scene's panels and the helper functions they share. TeamManageSceneUI
 * reserves one base slot per UIType in Init. Each Active method loads its prefab by resource path
 * into a fixed slot and logs an error when that returns null, and the matching Inactive method
 * hides the same slot by index. Scene changes go out only through the onClickScene delegate, which
 * a caller must assign. The static TeamManage.Utility class maps lineup slots and positions to
 * localized strings, filters and sorts player lists, and runs the recharter checks and the
 * confirm-then-send flow for skill reset, which passes the chosen player from the dialog to its
 * callback through a static field.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using Manage;
using TeamManage;

public class TeamManageSceneUI : UIManager
{
	/// <summary>
	/// Each value is a slot index into the bases reserved in Init; Max is not a panel but the
	/// count, so a new panel has to be added before Max.
	/// </summary>
	public enum UIType
	{
		Lobby,
		RosterLineup,
		PlayerInven,
		PlayerTrade,
		PlayerUpgrade,
		PlayerEnchant,
		PlayerTraining,
		EquipManage,
		PlayerEquip,
		EquipCombine,
		EquipUpgrade,
		TeamUniform,
		Max,
	}

	/// <summary>
	/// Signature of the owner's scene switcher; bForce defaults to false, ChangeScene never sets it
	/// and ChangeScene discards the bool result.
	/// </summary>
	public delegate bool dgClickSceneType( TeamManageSubScene.Type tabType, bool bForce = false );
	public dgClickSceneType onClickScene;

	public override void Init()
	{
		// Reserves one slot per UIType before base.Init runs, so every index passed to Active and
		// Inactive below is under Max.
		NewBases( (int)UIType.Max );
		
		base.Init();
	}
	
	public override void Clear()
	{
		base.Clear();
	}
	
	/// <summary>
	/// Forwards to onClickScene; when no handler is assigned the request is dropped without any
	/// message.
	/// </summary>
	public void ChangeScene( TeamManageSubScene.Type sceneType )
	{
		if( onClickScene != null )
			onClickScene( sceneType );
	}
	
	public TeamManageLobbySceneUI ActiveLobbySceneUI()
	{
		// Active is given the slot and the prefab path. The same pattern repeats for every panel
		// below: a null result is logged and still returned, so callers must check it.
		TeamManageLobbySceneUI ui = Active<TeamManageLobbySceneUI>( (int)UIType.Lobby, new UIResc( "TeamManage/TeamManageLobbySceneUI" ) );

		if( ui == null )
			Debug.LogErrorFormat( "[TEAM_MANAGE] RosterUI active is failed!" );

		return ui;
	}

	/// <summary>
	/// Hides by slot index only; the prefab path is needed only when the slot is filled.
	/// </summary>
	public TeamManageLobbySceneUI InactiveLobbySceneUI()
	{
		return Inactive<TeamManageLobbySceneUI>( (int)UIType.Lobby );
	}

	public TeamManageRosterSceneUI ActiveRosterLineupUI()
	{
		TeamManageRosterSceneUI ui = Active<TeamManageRosterSceneUI>( (int)UIType.RosterLineup, new UIResc( "TeamManage/TeamManageRosterSceneUI" ) );

		if( ui == null )
			Debug.LogErrorFormat( "[TEAM_MANAGE] RosterUI active is failed!" );

		return ui;
	}
	
	public TeamManageRosterSceneUI InactiveRosterLineupUI()
	{
		return Inactive<TeamManageRosterSceneUI>( (int)UIType.RosterLineup );
	}

	public PlayerInvenSceneUI ActivePlayerInventoryUI()
	{
		PlayerInvenSceneUI ui = Active<PlayerInvenSceneUI>( (int)UIType.PlayerInven, new UIResc( "TeamManage/PlayerInvenSceneUI" ) );
		
		if( ui == null )
			Debug.LogErrorFormat( "[TEAM_MANAGE] PlayerInvenSceneUI active is failed!" );
		
		return ui;
	}

	public PlayerInvenSceneUI InactivePlayerInventoryUI()
	{
		return Inactive<PlayerInvenSceneUI>( (int)UIType.PlayerInven );
	}

	public PlayerTradeSceneUI ActivePlayerTradeUI() 
	{
		PlayerTradeSceneUI ui = Active<PlayerTradeSceneUI>( (int)UIType.PlayerTrade, new UIResc( "TeamManage/PlayerTradeSceneUI" ) );

		if( ui == null )
			Debug.LogErrorFormat( "[TEAM_MANAGE] PlayerTradeUI active is failed!" );
		
		return ui;
	}

	public PlayerTradeSceneUI InactivePlayerTradeUI()
	{
		return Inactive<PlayerTradeSceneUI>( (int)UIType.PlayerTrade );
	}

	public PlayerUpgradeSceneUI ActivePlayerUpgradeUI() 
	{
		PlayerUpgradeSceneUI ui = Active<PlayerUpgradeSceneUI>( (int)UIType.PlayerUpgrade, new UIResc( "TeamManage/PlayerUpgradeSceneUI" ) );
		
		if( ui == null )
			Debug.LogErrorFormat( "[TEAM_MANAGE] PlayerUpgradeUI active is failed!" );
		
		return ui;
	}
	
	public PlayerUpgradeSceneUI InactivePlayerUpgradeUI()
	{
		return Inactive<PlayerUpgradeSceneUI>( (int)UIType.PlayerUpgrade );
	}

	public PlayerEnchantSceneUI ActivePlayerEnchantUI() 
	{
		PlayerEnchantSceneUI ui = Active<PlayerEnchantSceneUI>( (int)UIType.PlayerEnchant, new UIResc( "TeamManage/PlayerEnchantSceneUI" ) );

		if( ui == null )
			Debug.LogErrorFormat( "[TEAM_MANAGE] PlayerEnchantSceneUI active is failed!" );
		
		return ui;
	}

	public PlayerEnchantSceneUI InactivePlayerEnchantUI()
	{
		return Inactive<PlayerEnchantSceneUI>( (int)UIType.PlayerEnchant );
	}

	public TrainingSceneUI ActivePlayerTrainingUI() 
	{
		TrainingSceneUI ui = Active<TrainingSceneUI>( (int)UIType.PlayerTraining, new UIResc( "TeamManage/TrainingSceneUI" ) );

		if( ui == null )
			Debug.LogErrorFormat( "[TEAM_MANAGE] PlayerTrainingUI active is failed!" );
		
		return ui;
	}

	public TrainingSceneUI InactivePlayerTrainingUI()
	{
		return Inactive<TrainingSceneUI>( (int)UIType.PlayerTraining );
	}

	public EquipManageSceneUI ActiveEquipManageUI() 
	{
		// Equipment panels load from the Equipment resource folder rather than TeamManage, so
		// their path prefix differs from the panels above.
		EquipManageSceneUI ui = Active<EquipManageSceneUI>( (int)UIType.EquipManage, new UIResc( "Equipment/EquipManageSceneUI" ) );

		if( ui == null )
			Debug.LogErrorFormat( "[TEAM_MANAGE] EquipManageUI active is failed!" );
		
		return ui;
	}
	
	public EquipManageSceneUI InactiveEquipManageUI()
	{
		return Inactive<EquipManageSceneUI>( (int)UIType.EquipManage );
	}

	public TeamUniformSceneUI ActiveTeamUniformUI()
	{
		TeamUniformSceneUI ui = Active<TeamUniformSceneUI>( (int)UIType.TeamUniform, new UIResc( "Equipment/TeamUniformSceneUI" ) );
		
		if( ui == null )
			Debug.LogErrorFormat( "[TEAM_MANAGE_EQUIP] TeamUniformSceneUI active is failed!" );
		
		return ui;
	}
	
	public TeamUniformSceneUI InactiveTeamUniformUI()
	{
		return Inactive<TeamUniformSceneUI>( (int)UIType.TeamUniform );
	}

	public PlayerEquipmentSceneUI ActivePlayerEquipmentSceneUI() 
	{
		PlayerEquipmentSceneUI ui = Active<PlayerEquipmentSceneUI>( (int)UIType.PlayerEquip, new UIResc( "Equipment/PlayerEquipmentSceneUI" ) );

		if( ui == null )
			Debug.LogErrorFormat( "[TEAM_MANAGE_EQUIP] PlayerEquipSceneUI active is failed!" );
		
		return ui;
	}
	
	public PlayerEquipmentSceneUI InactivePlayerEquipmentSceneUI()
	{
		return Inactive<PlayerEquipmentSceneUI>( (int)UIType.PlayerEquip );
	}

	public TeamUniformEquipmentSceneUI ActiveTeamUniformEquipmentSceneUI() 
	{
		// Uses the TeamUniform slot, the same index as ActiveTeamUniformUI, while loading a
		// different prefab from the TeamManage folder.
		TeamUniformEquipmentSceneUI ui = Active<TeamUniformEquipmentSceneUI>( (int)UIType.TeamUniform, new UIResc( "TeamManage/TeamUniformEquipmentSceneUI" ) );

		if( ui == null )
			Debug.LogErrorFormat( "[TEAM_MANAGE_EQUIP] TeamUniformSceneUI active is failed!" );
		
		return ui;
	}
	
	public TeamUniformEquipmentSceneUI InactiveTeamUniformEquipmentSceneUI()
	{
		return Inactive<TeamUniformEquipmentSceneUI>( (int)UIType.TeamUniform );
	}
	
	public EquipUpgradeSceneUI ActiveEquipUpgradeSceneUI()
	{
		EquipUpgradeSceneUI ui = Active<EquipUpgradeSceneUI>( (int)UIType.EquipUpgrade, new UIResc( "Equipment/EquipUpgradeSceneUI" ) );
		
		if( ui == null )
			Debug.LogErrorFormat( "[TEAM_MANAGE_EQUIP] EquipUpgradeSceneUI active is failed!" );
		
		return ui;
	}
	
	public EquipUpgradeSceneUI InactiveEquipUpgradeSceneUI()
	{
		return Inactive<EquipUpgradeSceneUI>( (int)UIType.EquipUpgrade );
	}
}

namespace TeamManage
{
	/// <summary>
	/// Static helpers for roster labels, filtering, sorting, the lobby title, skill reset and
	/// recharter checks; its one piece of state is skillChangePlayer.
	/// </summary>
	public static class Utility
	{
		#region Roster
		/// <summary>
		/// Slots 0 to 4 all share the starting-rotation string, slots 5 to 10 each have their own
		/// string, and any other index, including a negative one, gives "--".
		/// </summary>
		public static string GetLineupItemPitcherName( int slotIndex )
		{
			switch( slotIndex )
			{
			case 0: case 1: case 2: case 3: case 4: return Manage.Utility.GetString( 900026 );		// 선발진
			case 5: return Manage.Utility.GetString( 900034 );		// 클로저
			case 6: return Manage.Utility.GetString( 900035 );		// 셋업맨
			case 7: return Manage.Utility.GetString( 900036 );		// 이닝이터
			case 8: return Manage.Utility.GetString( 900037 );		// 우승리조
			case 9: return Manage.Utility.GetString( 900038 );		// 패배리조
			case 10: return Manage.Utility.GetString( 900028 );		// 포수
			default: return "--";
			}
		}
		
		/// <summary>
		/// Any position not listed, such as a pitcher position, None or Max, falls to the generic
		/// batter string.
		/// </summary>
		public static string GetLineupItemBatterName( PlayerPosition batterPos )
		{
			switch( batterPos )
			{
			case PlayerPosition.DH: return Manage.Utility.GetString( 900042 );	// 지명타자
			case PlayerPosition.C: return Manage.Utility.GetString( 900043 );	// 포수
			case PlayerPosition.FB: return Manage.Utility.GetString( 900044 );	// 퍼스트베이스
			case PlayerPosition.SB: return Manage.Utility.GetString( 900045 );	// 세컨드베이스
			case PlayerPosition.TB: return Manage.Utility.GetString( 900046 );	// 서드베이스
			case PlayerPosition.SS: return Manage.Utility.GetString( 900047 );	// 유격수
			case PlayerPosition.LF: return Manage.Utility.GetString( 900048 );	// 좌익수
			case PlayerPosition.CF: return Manage.Utility.GetString( 900049 );	// 중견수
			case PlayerPosition.RF: return Manage.Utility.GetString( 900050 );	// 우익수
				
			default: return Manage.Utility.GetString( 900061 );		// 타자
			}
		}
		
		/// <summary>
		/// None shows a plain dash, Max goes through GetPositionName, and every other value goes
		/// through the English short name.
		/// </summary>
		public static string GetLineupItemBatterPositionName( PlayerPosition batterpos )
		{
			if( batterpos == PlayerPosition.None )
				return "-";
			else if( batterpos == PlayerPosition.Max )
				return Manage.Utility.GetPositionName( batterpos );
			else
				return Manage.Utility.GetPositionNameENG( batterpos );
		}

		/// <summary>
		/// Routes each filter type to one of the two overloads below. A filter type with no case
		/// here returns null rather than an empty list, so callers must handle both results.
		/// </summary>
		public static List<PlayerBase> GetFilterPlayers( List<PlayerBase> players, Roster.PositionFilterType type )
		{
			switch( type )
			{
			case Roster.PositionFilterType.PosDH:		return GetFilterPlayers( players, PlayerPosition.DH );
			case Roster.PositionFilterType.PosC:		return GetFilterPlayers( players, PlayerPosition.C );
			case Roster.PositionFilterType.Pos1B:		return GetFilterPlayers( players, PlayerPosition.FB );
			case Roster.PositionFilterType.Pos2B:		return GetFilterPlayers( players, PlayerPosition.SB );
			case Roster.PositionFilterType.Pos3B:		return GetFilterPlayers( players, PlayerPosition.TB );
			case Roster.PositionFilterType.PosSS:		return GetFilterPlayers( players, PlayerPosition.SS );
			case Roster.PositionFilterType.PosLF:		return GetFilterPlayers( players, PlayerPosition.LF );
			case Roster.PositionFilterType.PosCF:		return GetFilterPlayers( players, PlayerPosition.CF );
			case Roster.PositionFilterType.PosRF:		return GetFilterPlayers( players, PlayerPosition.RF );
			case Roster.PositionFilterType.PosSP:		return GetFilterPlayers( players, PlayerPosition.SP );
			case Roster.PositionFilterType.PosRP:		return GetFilterPlayers( players, PlayerPosition.RP );
			case Roster.PositionFilterType.PosCP:		return GetFilterPlayers( players, PlayerPosition.CP );
			case Roster.PositionFilterType.PosPitcher:	return GetFilterPlayers( players, true );
			case Roster.PositionFilterType.PosBatter:	return GetFilterPlayers( players, false );
			}

			return null;
		}
		/// <summary>
		/// Matches on mainPosition only and keeps the input order; a null players list yields an
		/// empty list, not null.
		/// </summary>
		public static List<PlayerBase> GetFilterPlayers( List<PlayerBase> players, PlayerPosition pos )
		{
			List<PlayerBase> results = new List<PlayerBase>();

			if( players != null )
			{
				foreach( PlayerBase player in players )
				{
					if( player.mainPosition == pos )
						results.Add( player );
				}
			}

			return results;
		}
		/// <summary>
		/// The pitcher filter passes true and the batter filter passes false, splitting the list by
		/// isPitcher.
		/// </summary>
		public static List<PlayerBase> GetFilterPlayers( List<PlayerBase> players, bool bPitcher )
		{
			List<PlayerBase> results = new List<PlayerBase>();

			if( players != null )
			{
				foreach( PlayerBase player in players )
				{
					if( player.isPitcher == bPitcher )
						results.Add( player );
				}
			}

			return results;
		}

		/// <summary>
		/// Comparison for List.Sort that orders by overall first. On a tie the unique IDs are
		/// compared with the arguments swapped, so the ID order is the reverse of
		/// CompareByUniqueID(left, right).
		/// </summary>
		public static int GetRosterInvenCompare( PlayerBase left, PlayerBase right )
		{
			int nCompareValue = Manage.Utility.CompareByOverRall( left, right );
			if( nCompareValue == 0 )
				nCompareValue = Manage.Utility.CompareByUniqueID( right, left );
			return nCompareValue;
		}

		#endregion

		#region LOBBY_MENUBAR
		// 팀관리 메인
		#region SubSceneUI
		public static string GetCurrSceneName( TeamManageSubScene.Type type )
		{
			// Upgrade, enchant and training share one title; any type not listed gives an empty
			// string.
			switch( type )
			{
			case TeamManageSubScene.Type.Lobby:			return Manage.Utility.GetString( 925002 );	// 카드 에디트
			case TeamManageSubScene.Type.Roster_A:		return Manage.Utility.GetString( 925003 );	// 라인업 1
			case TeamManageSubScene.Type.Roster_B:		return Manage.Utility.GetString( 925004 );	// 라인업 2
			case TeamManageSubScene.Type.PlayerInven:	return Manage.Utility.GetString( 925005 );	// 선수창고
			case TeamManageSubScene.Type.PlayerTrade:	return Manage.Utility.GetString( 925006 );	// 선수교체
			case TeamManageSubScene.Type.PlayerUpgrade:
			case TeamManageSubScene.Type.PlayerEnchant:
			case TeamManageSubScene.Type.PlayerTraining:return Manage.Utility.GetString( 925007 );	// 선수훈련
			case TeamManageSubScene.Type.EquipManage:	return Manage.Utility.GetString( 925008 );	// 아이템 관리
			}
			
			return string.Empty;
		}
		#endregion

		/// <summary>
		/// A zero or negative ID leaves the list empty, and an empty list passes CheckRecharterAble
		/// because its loop never runs.
		/// </summary>
		public static void OnClickRecharter( int nUniqueId )
		{
			List<int> uIDs = new List<int>();
			if( 0 < nUniqueId )
				uIDs.Add( nUniqueId );

			OnClickPlayerRecharter( uIDs );
		}

		public static void OnClickPlayerRecharter( List<int> uIDs )
		{
			// CheckRecharterAble shows the rental message itself, so this method needs only its
			// bool.
			if( CheckRecharterAble( uIDs ) == false )
				return;
		}
		
		/// <summary>
		/// Walks the IDs and skips any that find no card or are not rentals. At the first rental it
		/// shows a message and returns false. The message depends on how many IDs were selected,
		/// not how many are rentals: with three IDs and one rental, 995005 is shown.
		/// </summary>
		private static bool CheckRecharterAble( List<int> uIDs )
		{		
			foreach( int nUID in uIDs )
			{
				PlayerBase player = Manage.Utility.FindPlayerCard( nUID );
				if( player == null || player.isRentalCard == false )
					continue;
				
				if( 1 < uIDs.Count )
					MessageBoxUI.Open( MsgType.Ok, 995005 );
				else
					MessageBoxUI.Open( MsgType.Ok, 995004 );
				
				return false;
			}
			
			return true;
		}
		#endregion
		// 팀관리 메인
		#region PlayerSkillChange
		// 선수 스킬 초기화
		static int skillChangePlayer = 0;
		/// <summary>
		/// First step of the skill reset. With a valid card and cost row it stores uID in
		/// skillChangePlayer and opens an OK/Cancel box showing the cash and money cost, and
		/// OnMsgSkillChange reads that field when the box closes. A zero or negative uID, a missing
		/// card or a missing cost row all end in the unavailable message.
		/// </summary>
		public static void PlayerSkillChange( int uID )
		{
			PlayerBase player = ( 0 < uID ? cardMgr.FindCard( uID ) : null );
			if( player != null )
			{
				SkillChangeCostData data = SkillChangeCostTBL.GetData( player.cardKind );
				if( data != null )
				{
					skillChangePlayer = uID;
					
					MessageBoxUI.Open( MsgType.OkCancel, OnMsgSkillChange, NotiType.Notification, 0, 925009, 0, 0, data.skillChangeCash, data.skillChangeMoney );		// 현재 표시 되어 있는 특성을 초기화 시키겠습니까?
					return;
				}
			}
			
			MessageUI.Active( 933118 );		// set 사용할 수 없는 기능입니다.
		}
		/// <summary>
		/// Only OK goes ahead; any other ID does nothing and leaves skillChangePlayer as it was
		/// until the next PlayerSkillChange overwrites it.
		/// </summary>
		private static void OnMsgSkillChange( MsgID id )
		{
			if( id == MsgID.Ok )
				OnSend_PLAYER_SKILL( skillChangePlayer );
		}
		private static void OnSend_PLAYER_SKILL( int uID )
		{
			// The card and cost row are looked up again instead of being carried over from the
			// dialog, so the checks use the data current at confirm time.
			PlayerBase player = ( 0 < uID ? cardMgr.FindCard( uID ) : null );
			if( player != null )
			{
				SkillChangeCostData data = SkillChangeCostTBL.GetData( player.cardKind );
				if( data != null )
				{
					// Point money is checked before cash; the first shortfall returns without
					// sending, and any message about it comes from IsValidByMoney.
					if( false == Manage.App.Utility.IsValidByMoney( E_GAME_MONEY.eGM_POINT, data.skillChangeMoney ) )		// 스타머니 부족합니다
						 return;
					
					if( false == Manage.App.Utility.IsValidByMoney( E_GAME_MONEY.eGM_CASH, data.skillChangeCash ) )		// 캐시 부족합니다
						return;
					
					// Reached only when both balances cover the cost for this card kind.
					Net.GProtocol.OnSend_R_TEAMCARD_SKILL_REGRANT( uID );
					return;
				}
			}
			
			MessageUI.Active( 933118 );		// set 사용할 수 없는 기능입니다.
		}
		#endregion
		#region PlayerRecharter
		// 선수 강화
		public static void OnSendPlayerRecharter( List<int> uIDs )
		{
			// An empty list shows the select-a-card alert and returns at once.
			if( uIDs.Count <= 0 )
			{
				MessageBoxUI.Open( MsgType.Ok, null, NotiType.Alert, 0, 995006 );	// 강화할 선수카드를 선택해 주세요.
				return;
			}
			
			// Only the first card at its max recharter level raises the alert; the break stops the
			// loop, so one box opens even when several cards are maxed.
			foreach( int nUID in uIDs )
			{
				PlayerBase player = Manage.Utility.FindPlayerCard( nUID );
				if( player == null || player.isMaxRecharter == false )
					continue;
				
				MessageBoxUI.Open( MsgType.Ok, null, NotiType.Alert, 0, 995005 );

				// 최대 강화 최수치를 넘김니다.
				break;
			}
		}
		#endregion

		#region Equipment
		/// <summary>
		/// Resolves the singleton on each access instead of caching it.
		/// </summary>
		public static CardManager cardMgr
		{
			get { return Singleton<CardManager>.Inst; }
		}
		public static UserBase userBase
		{
			get { return Singleton<UserBase>.Inst; }
		}
		/// <summary>
		/// Thin wrappers that forward to Manage.Utility, so sorts in this namespace can pass a
		/// method group.
		/// </summary>
		public static int GetEquipmentCompareLatest( ItemData left, ItemData right )
		{
			return Manage.Utility.CompareEquipmentLatest( left, right );
		}
		public static int GetEquipmentCompareHigh( ItemData left, ItemData right )
		{
			return Manage.Utility.CompareEquipmentHigh( left, right );
		}
		#endregion

		#region Trade
		public static int GetPlayerCompareLatest( PlayerBase left, PlayerBase right )
		{
			return  Manage.Utility.ComparePlayerLatest( left, right );
		}

		public static int GetPlayerCompareHighOverall( PlayerBase left, PlayerBase right )
		{
			return  Manage.Utility.ComparePlayerHighOverall( left, right );
		}
		#endregion
	}
}
