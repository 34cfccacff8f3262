/*
 * Static helpers for versus mode. They read settings from VersusDefineTBL and other data tables,
 * store the roster chosen for each mode in PlayerPrefs, and convert between the mode, play type,
 * rank and byte codes. They also build reward lists and apply stat buffs to the players of a team.
 * The switch-based conversions return a fallback value for inputs they don't list.
 */
using System;
using System.Collections.Generic;

using Match;
using Manage;

namespace Versus
{
	public static class Utility
	{
		#region Constant

		public static int userTeamNO { get { return Singleton<UserBase>.Inst.TeamNo; } }

		public static int userTeamID { get { return Manage.Utility.GetTeamIDFromTeamNO(Utility.userTeamNO); } }

		/// <summary>
		/// The table value is multiplied by 60 and read again on each access. A table value of 30
		/// gives 1800.
		/// </summary>
		public static int ticketRefilleTime		{ get { return VersusDefineTBL.GetData().ticketRefillTime * 60; } }

		public static int maxGoalCount			= 3;

		/// <summary>
		/// minMatchCount and maxTicketCount are static fields read from the table once, when the
		/// class is first initialized. The properties around them read the table again on every
		/// access.
		/// </summary>
		public static int minMatchCount			= VersusDefineTBL.GetData().playCountForDefaultReward;

		public static int maxTicketCount		= VersusDefineTBL.GetData().maxRefillTicketCount;
		public static float matchingSceneCount	{	get{ return VersusDefineTBL.GetData().matchingSceneCount; }	}

		#endregion

		#region // Game Mode Record
		/// <summary>
		/// Each of the three roster properties uses one key string for both its getter and its
		/// setter. Changing the key in only one of them would stop a saved roster from being read
		/// back for that mode.
		/// </summary>
		private static int actionRoster
		{
			get { return Roster.Utility.GetRosterRegister("VersusActionRoster"); }
			set { UnityEngine.PlayerPrefs.SetInt("VersusActionRoster", value); }
		}
	
		private static int simulationRoster
		{
			get { return Roster.Utility.GetRosterRegister("VersusSimulRoster"); }
			set { UnityEngine.PlayerPrefs.SetInt("VersusSimulRoster", value); }
		}

		private static int friendlyRoster
		{
			get { return Roster.Utility.GetRosterRegister("VersusFriendlyRoster"); }
			set { UnityEngine.PlayerPrefs.SetInt("VersusFriendlyRoster", value); }
		}

		/// <summary>
		/// Modes other than Action, Simulation and Friendly get Roster.defRosterNo without any
		/// stored value being read.
		/// </summary>
		public static int LoadPlayRoster(eModeType modeType)
		{
			switch( modeType )
			{
			case eModeType.Action:					return Utility.actionRoster;

			case eModeType.Simulation:				return Utility.simulationRoster;

			case eModeType.Friendly:				return Utility.friendlyRoster;
			}
			return Roster.defRosterNo;
		}

		/// <summary>
		/// Other modes are ignored, and nothing is saved for them.
		/// </summary>
		public static void SavePlayRoster(eModeType modeType, int roster)
		{
			switch( modeType )
			{
			case eModeType.Action:						Utility.actionRoster = roster; break;

			case eModeType.Simulation:					Utility.simulationRoster = roster; break;

			case eModeType.Friendly:					Utility.friendlyRoster = roster; break;
			}
		}
		#endregion

		// 팀대전, 개인대전 구분
		public static eModeType GetModeType(byte versusType)
		{
			// 팀전:0~	개인전(미구현):1
			return ( 0 == versusType ) ? eModeType.Action : eModeType.Simulation;
		}

		/// <summary>
		/// A nonzero isExecrcise wins over versusType, so (0, 1) and (1, 1) both give Friendly.
		/// When it is 0, versusType 0 gives Action and any other value gives Simulation.
		/// </summary>
		public static eModeType GetModeType(byte versusType, byte isExecrcise)
		{
			if( 0 < isExecrcise )	return eModeType.Friendly;

			// 팀전:0~	개인전(미구현):1
			return ( 0 == versusType ) ? eModeType.Action : eModeType.Simulation;
		}

		// 팀대전, 개인대전 구분
		public static eModeType GetModeType(PlayType playType)
		{
			switch( playType )
			{
			case PlayType.Play:	return eModeType.Action;

			case PlayType.Simul:	return eModeType.Simulation;

			// View and any other unlisted play type map to eModeType.Max.
			default:	return eModeType.Max;
			}
		}

		/// <summary>
		/// Only Friendly is translated, into the mode its play type runs as: Play and View give
		/// Action, and Simul gives Simulation. An unlisted play type leaves the mode as Friendly,
		/// and other modes pass through unchanged.
		/// </summary>
		public static eModeType ConvertModeType(eModeType mode, PlayType playType)
		{
			eModeType result = mode;

			if( mode == eModeType.Friendly )
			{
				switch( playType )
				{
				case PlayType.Play:	result= eModeType.Action; break;

				case PlayType.Simul:	result= eModeType.Simulation; break;

				case PlayType.View:	result= eModeType.Action; break;
				}
			}

			return result;
		}

		// 인터넷대전, 로컬대전 구분
		public static byte GetVersusType(PlayType playType)
		{
			// Network:0~  NetworkView:1
			return ( PlayType.Play == playType ) ? (byte)0 : (byte)1;
		}

		//--------------------------------------------------------
		public static PlayType GetDefaultPlayType(eModeType modeType)
		{
			switch( modeType )
			{
			case eModeType.Action:		return PlayType.Play;

			case eModeType.Simulation:		return PlayType.Simul;

			case eModeType.Friendly:		return PlayType.Play;
			}

			return PlayType.Play;
		}

		// 인터넷대전, 로컬대전 구분
		public static PlayType GetPlayType(byte versusType)
		{
			// Network:0~  NetworkView:1
			return ( 0 == versusType ) ? PlayType.Play : PlayType.View;
		}

		public static PlayModuleType GetModuleType(PlayType playType)
		{
			// View selects NetworkView, and every other play type selects Network.
			return ( PlayType.View == playType ) ? PlayModuleType.NetworkView : PlayModuleType.Network;
		}

		#region // Weekly Goal
		public static List<VersusWeeklyGoalData> GetRandomGoalList(int count)
		{
			return VersusWeeklyGoalListTBL.GetRandomGoals(count);
		}

		public static VersusWeeklyGoalData GetWeeklyGoalData(int uID)
		{
			return VersusWeeklyGoalListTBL.GetData(uID);
		}
		#endregion
		#region // Period Reward

		public static List<ItemUnit> GetWeeklyGoalClearRewardItemList()
		{

			return VersusDefineTBL.GetData().weeklyGoalClearReward;
		}

		public static List<ItemUnit> GetWeeklyGoldRewardItemList()
		{
			List<ItemUnit> result = new List<ItemUnit>();
			ItemTBLData itemData = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.GameMoney);
			// A missing GameMoney item definition gives item ID 0 instead of a failure. The list
			// always holds exactly one entry.
			ItemUnit itemUnit = new ItemUnit(itemData == null ? 0 : itemData.uID, VersusDefineTBL.GetData().rewardGoldWeekly);

			result.Add(itemUnit);
			return result;
		}
		#endregion

		#region // Day Rotation
		public static List<VersusTodayMatchData> GetTodayMatchList(int seasonNumber, int myTeamNo)
		{
			return VersusTodayMatchTBL.GetDataList(seasonNumber, myTeamNo);
		}

		public static VersusTodayMatchData GetTodayMatchData(int seasonNumber, int dayNumber, int myTeamNo)
		{
			return VersusTodayMatchTBL.GetData(seasonNumber, dayNumber, myTeamNo);
		}
		#endregion

		#region // Reward
		public static bool IsRankSatisfy(int matchCount)
		{
			// True once matchCount reaches minMatchCount. With a minimum of 5, 4 matches give
			// false and 5 give true.
			return (Utility.minMatchCount > matchCount) ? false : true;
		}

		public static bool IsFullTicket(int ticketCount)
		{
			// True at or above maxTicketCount, including counts that exceed it.
			return ( Utility.maxTicketCount > ticketCount ) ? false : true;
		}

		public static List<ItemUnit> GetDecoRewardItems(eModeType modeType, eInningType inningType, PlayType playType, bool isWinGame, int count, ItemUnit skipItem)
		{
			return VersusGameResultItemTBL.GetRewardItems(modeType, inningType, playType, isWinGame, count, skipItem);
		}

		public static ItemUnits GetDecoRewardItemsEx(eModeType modeType, eInningType inningType, PlayType playType, bool isWinGame, int count, ItemUnit skipItem)
		{
			return new ItemUnits(GetDecoRewardItems(modeType, inningType, playType, isWinGame, count, skipItem));
		}
		#endregion

		#region // Stadium
		public static List<int> GetListStadiumUID()
		{
			//stadium id 리스트 얻어오기
			List<int> stadiumList = StadiumTBL.GetUsableStadiumIDs();

			// '기본' 이라는 id 추가
			stadiumList.Add(0);

			// sort 해서 리턴
			stadiumList.Sort();

			// After sorting, 0 comes first unless the table returns negative IDs. If the table
			// already lists 0, it appears twice.
			return stadiumList;
		}
		#endregion

		#region // Game Buff
		public static VersusGameBuffData GetGameBuffData(int uID)
		{
			return VersusGameBuffTBL.GetData(uID);
		}

		/// <summary>
		/// Returns false, touching no player, when the buff ID is unknown or the team is null. Null
		/// entries in the player list are skipped.
		/// </summary>
		public static bool ApplyGameBuff(TeamInfo tInfo, int gameBuffID)
		{
			VersusGameBuffData buffData	= GetGameBuffData(gameBuffID);

			if( null == buffData || null == tInfo ) return false;

			foreach( PlayerBase player in tInfo.players )
			{
				if( null != player ) ApplyGameBuff(player, buffData);
			}

			return true;
		}

		/// <summary>
		/// Only stats with a positive buff value are set. A zero or negative value leaves the
		/// player's existing buff for that stat as it was rather than clearing it.
		/// </summary>
		public static bool ApplyGameBuff(PlayerBase player, VersusGameBuffData gameBuff)
		{
			if( null == player || null == gameBuff ) return false;

			if( 0 < gameBuff.Lcontact )		player.buffStatus.Set(PlayerAddStat.B_LContact, gameBuff.Lcontact);
			if( 0 < gameBuff.Rcontact )		player.buffStatus.Set(PlayerAddStat.B_RContact, gameBuff.Rcontact);
			if( 0 < gameBuff.Power )		player.buffStatus.Set(PlayerAddStat.B_Power, gameBuff.Power);
			if( 0 < gameBuff.Eye )			player.buffStatus.Set(PlayerAddStat.B_Eye, gameBuff.Eye);
			if( 0 < gameBuff.Speed )		player.buffStatus.Set(PlayerAddStat.B_Speed, gameBuff.Speed);
			if( 0 < gameBuff.Defense )		player.buffStatus.Set(PlayerAddStat.B_Defense, gameBuff.Defense);

			if( 0 < gameBuff.Throw )		player.buffStatus.Set(PlayerAddStat.B_Throw, gameBuff.Throw);
			if( 0 < gameBuff.Control )		player.buffStatus.Set(PlayerAddStat.P_Control, gameBuff.Control);
			if( 0 < gameBuff.Movement )		player.buffStatus.Set(PlayerAddStat.P_Movement, gameBuff.Movement);
			if( 0 < gameBuff.P_Power )		player.buffStatus.Set(PlayerAddStat.P_Power, gameBuff.P_Power);
			if( 0 < gameBuff.P_Speed )		player.buffStatus.Set(PlayerAddStat.P_Speed, gameBuff.P_Speed);
			if( 0 < gameBuff.Stamina )		player.buffStatus.Set(PlayerAddStat.P_Stamina, gameBuff.Stamina);
			if( 0 < gameBuff.Spirits )		player.buffStatus.Set(PlayerAddStat.P_Spirits, gameBuff.Spirits);
			if( 0 < gameBuff.Recovery )		player.buffStatus.Set(PlayerAddStat.P_Recovery, gameBuff.Recovery);

			return true;
		}
		#endregion

		/// <summary>
		/// Returns null for any mode other than the three listed.
		/// </summary>
		public static string GetModeTypeName(eModeType eMode)
		{
			switch( eMode )
			{
				case eModeType.Action:		return "액션모드";
				case eModeType.Simulation:	return "시뮬레이션";
				case eModeType.Friendly:	return "친선전모드";
			}
			return null;
		}

		/// <summary>
		/// Names come from the string table. Inning types other than these three return null.
		/// </summary>
		public static string GetInningName(eInningType eInn)
		{
			switch( eInn )
			{
			case eInningType.Inning1:	return Manage.Utility.GetString(912018);
			case eInningType.Inning4:	return Manage.Utility.GetString(912019);
			case eInningType.Inning9:	return Manage.Utility.GetString(912020);
			}
			return null;
		}

		#region // get RankData
		/// <summary>
		/// Inverse of ConvertToRankType for the five listed values. Anything else maps to Max.
		/// </summary>
		public static eRankKind ConvertToRankPage(eRankType eType)
		{
			switch( eType )
			{
			case eRankType.ClassPoint:		return eRankKind.UserClass;

			case eRankType.RankPoint:		return eRankKind.UserRank;

			case eRankType.MaxSuccessive:	return eRankKind.MaxSuccessive;

			case eRankType.HomeRun:		return eRankKind.HomeRun;

			case eRankType.StrikeOut:		return eRankKind.StrikeOut;
			}

			return eRankKind.Max;
		}

		public static eRankType ConvertToRankType(eRankKind eType)
		{
			switch( eType )
			{
			case eRankKind.UserClass:		return eRankType.ClassPoint;

			case eRankKind.UserRank:		return eRankType.RankPoint;

			case eRankKind.MaxSuccessive:	return eRankType.MaxSuccessive;

			case eRankKind.HomeRun:		return eRankType.HomeRun;

			case eRankKind.StrikeOut:		return eRankType.StrikeOut;
			}

			return eRankType.Max;
		}

		/// <summary>
		/// Uses A for Action and S for any other mode, then buckets the rank: 4 to 10 become 10, 11
		/// to 20 become 20, and so on up to 201 to 300, which become 300. Ranks below 4 and above
		/// 300 keep their own number, so rank 2 gives N_A_TOP_2 and rank 7 gives N_A_TOP_10.
		/// </summary>
		public static string GetRankIconName(eModeType type, int rank)
		{
			string modeName = ( (int)eModeType.Action == type ) ? "A" : "S";

			if( 4 <= rank && 10 >= rank )
			{
				return string.Format("N_{0}_TOP_{1}", modeName, 10);
			}
			else if( 11 <= rank && 20 >= rank )
			{
				return string.Format("N_{0}_TOP_{1}", modeName, 20);
			}
			else if( 21 <= rank && 30 >= rank )
			{
				return string.Format("N_{0}_TOP_{1}", modeName, 30);
			}
			else if( 31 <= rank && 50 >= rank )
			{
				return string.Format("N_{0}_TOP_{1}", modeName, 50);
			}
			else if( 51 <= rank && 100 >= rank )
			{
				return string.Format("N_{0}_TOP_{1}", modeName, 100);
			}
			else if( 101 <= rank && 200 >= rank )
			{
				return string.Format("N_{0}_TOP_{1}", modeName, 200);
			}
			else if( 201 <= rank && 300 >= rank )
			{
				return string.Format("N_{0}_TOP_{1}", modeName, 300);
			}

			return string.Format("N_{0}_TOP_{1}", modeName, rank);
		}

		/// <summary>
		/// ClassPoint and RankPoint both give 0, so ConvertToByteByRankType turns either one back
		/// into RankPoint. Unlisted types also give 0.
		/// </summary>
		public static byte ConvertToRankTypeByByte(eRankType eType)
		{
			switch( eType )
			{
			case eRankType.RankPoint:
			case eRankType.ClassPoint:		return 0; // point

			case eRankType.MaxSuccessive:	return 1; // 연승

			case eRankType.HomeRun: return 2; // 홈런

			case eRankType.StrikeOut: return 3; // 탈삼진

			case eRankType.Max:			return 4;
			}

			return 0;
		}
		/// <summary>
		/// Bytes above 4 fall back to RankPoint.
		/// </summary>
		public static eRankType ConvertToByteByRankType(byte btRankType)
		{
			switch( btRankType )
			{
				case 0: return eRankType.RankPoint;

				case 1: return eRankType.MaxSuccessive;
		
				case 2: return eRankType.HomeRun;

				case 3: return eRankType.StrikeOut;

				case 4: return eRankType.Max;
			}

			return eRankType.RankPoint;
		}
		#endregion

		#region // comment

		/// <summary>
		/// First finds the user group for the rank in this mode, then the reward for that group's
		/// class and rank kind. Returns null when either lookup fails.
		/// </summary>
		public static VersusNewResultRewardData GetDataByRankClass(eModeType mode, eRankKind kind, int rank)
		{
			VersusUserGroupPointData groupPoint = VersusUserGroupPointTBL.GetData(mode, rank);
			if( null != groupPoint )
			{
				VersusNewResultRewardData data = VersusNewWeeklyResultRewardTBL.GetData(mode, kind, groupPoint.classID);
				if( null != data )
					return data;
			}

			return null;
		}
		#endregion
	}
}
