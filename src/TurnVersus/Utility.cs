/*
 * Helpers for the turn versus mode: shortcuts to the user and manager singletons, the saved roster
 * setting, home and turn checks for the current user, seeding a match's game loader with real
 * player records, grade icon lookups, and turning a match's scores into title and description
 * strings.
 */
using System.Collections.Generic;
using UnityEngine;
using Match;

namespace TurnVersus
{
	/// <summary>
	/// class type의 세부 정보 R/W 단위가 클 때 사용.
	/// Value type에 대한 R/W 단위가 명명하기 어렵거나 번거로울 때 주로 사용.
	/// </summary>
	public static partial class Utility
	{
		public static TurnVersusManager tVsMgr { get { return Singleton<TurnVersusManager>.Inst; } }
		public static CardManager cardMgr { get { return Singleton<CardManager>.Inst; } }

		public static int userKey { get { return Singleton<UserBase>.Inst.nUserKey; } }
		public static int userTeamNO { get { return Singleton<UserBase>.Inst.TeamNo; } }
		public static int userTeamID { get { return Manage.Utility.GetTeamIDFromTeamNO(userTeamNO); } }

		/// <summary>
		/// Both directions use the "TurnVsRoster" key: writes go straight to PlayerPrefs, and reads
		/// go through the roster registry helper.
		/// </summary>
		public static int playRoster
		{
			get { return Roster.Utility.GetRosterRegister("TurnVsRoster"); }
			set { PlayerPrefs.SetInt("TurnVsRoster", value); }
		}

		/// <summary>
		/// 매칭 홈 팀 여부
		/// </summary>
		/// <param name="awayUserIDx"></param>
		/// <param name="homeUserIDx"></param>
		/// <returns></returns>
		public static bool IsMyHome(int awayUserIDx, int homeUserIDx)
		{
			// The away side is checked first; when the user key matches neither side, the error is
			// logged, the editor pauses with Debug.Break, and the user is treated as away.
			if (userKey == awayUserIDx)
				return false;
			if (userKey == homeUserIDx)
				return true;

			Debug.LogErrorFormat("[TURN.VS] user key is error! : User({0}), Away({1}), Home({2})", userKey, awayUserIDx, homeUserIDx);
			Debug.Break();
			return false;
		}
		/// <summary>
		/// 턴 구분
		/// </summary>
		/// <param name="inningType"></param>
		/// <param name="isMyHome"></param>
		/// <returns></returns>
		public static bool IsMyTurn(Match.InningType inningType, bool isMyHome)
		{
			// The home side bats in the bottom half and the away side in the top, so it is the
			// user's turn while their side bats.
			return (isMyHome) ? (Match.InningType.Bottom == inningType) : (Match.InningType.Top == inningType);
		}
	}

	public static partial class Utility
	{
		/// <summary>
		/// OF 'MatchList'
		/// </summary>
		/// <param name="matchMgr"></param>
		/// <param name="fieldType"></param>
		/// <returns></returns>
		public static bool BuildRealPlayerRecords(DataManager matchMgr, FieldType fieldType)
		{
			// Returns false when the field has no team; a missing loader is created, given the
			// manager's play type and quick flag, and registered.
			Match.TeamInfo teamInfo = matchMgr.teamMgr.GetTeam(fieldType);
			if (teamInfo == null) return false;

			Match.GameLoader gameLoader = matchMgr.gameLoader;
			if (gameLoader == null) {
				gameLoader = new Match.GameLoader();
				gameLoader.playType = matchMgr.playType;
				gameLoader.playQuick = matchMgr.playQuick;

				matchMgr.ApplyGameLoader(gameLoader);
			}

			if (gameLoader == null) return false;

			List<IRecord> realRecords = new List<IRecord>(36);
			foreach (PlayerBase player in teamInfo.players) {
				if (player == null) continue;
				realRecords.Add(new RealRecord(player));
			}
			// Assignment follows the team's own fieldType; for any other value the records are
			// built but not stored, and true is still returned.
			switch (teamInfo.fieldType) {
				case FieldType.Home: gameLoader.homeTeamInfo.seasonRecords = realRecords; break;
				case FieldType.Away: gameLoader.awayTeamInfo.seasonRecords = realRecords; break;
			}

			return true;
		}
	}

	public static partial class Utility
	{
		#region << 활동 포인트 획득비율 & 보상 결과 >>
		public static string GetGradeIcon(int point)
		{
			TurnVersusActivePointGrade gradeTBL = TurnVersusActivePointGradeTBL.GetDataByPoint(point);
			// Null when no grade matches the points, whereas GetSubGradeIcon falls back to "-".
			return (gradeTBL != null) ? gradeTBL.MainGradeIcon : null;
		}

		public static string GetSubGradeIcon(int point)
		{
			TurnVersusActivePointGrade gradeTBL = TurnVersusActivePointGradeTBL.GetDataByPoint(point);
			return (gradeTBL != null) ? gradeTBL.SubGradeIcon : "-";
		}
		#endregion
		#region << 경기 상태 >>

		/// <summary>
		/// OF 'GetStringByDataInfo'
		/// </summary>
		/// <param name="info"></param>
		/// <param name="stateTitle"></param>
		/// <param name="stateDesc"></param>
		/// <returns></returns>
		public static bool GetStringByMatchState(TurnVersus.MatchInfo info, out string stateTitle, out string stateDesc)
		{
			byte inningState = 0;
			bool is7LaterInning = false;
			// isMyTurn is the value cached by MatchInfo.Adjust, while isMyHome is recomputed from
			// the user keys.
			bool isMyTurn = info.isMyTurn;
			bool isMyHome = Utility.IsMyHome(info.awayUserIDx, info.homeUserIDx);
			int myScore = (isMyHome) ? info.homeTeamScore : info.awayTeamScore;
			int rivalScore = (isMyHome) ? info.awayTeamScore : info.homeTeamScore;
			int curInningScore = info.latestInningScore;	// 현재 이닝의 스코어
			int tmpDeltaScore = myScore - rivalScore;

			if (isMyTurn)   // 내 턴
			{
				if (tmpDeltaScore == 0)
				{
					if (0 < curInningScore) inningState = 4;
					else is7LaterInning = true;
				}
				else if (0 > tmpDeltaScore)
				{
					if (0 < curInningScore)
					{
						// State 2 needs runs for the user and a current inning that brings them
						// level or ahead: my 3, rival 5, current inning 2 gives -2 + 2 = 0.
						if (0 < myScore && 0 <= tmpDeltaScore + curInningScore) inningState = 2;
						else is7LaterInning = true;
					}
					else is7LaterInning = true;
				}
				else is7LaterInning = true;
			}
			else // 상대 턴
			{
				if (tmpDeltaScore == 0)
				{
					if (0 < curInningScore) inningState = 3;
					else is7LaterInning = true;
				}
				else if (0 < tmpDeltaScore)
				{
					if (0 < curInningScore)
					{
						// State 8 when the rival has no runs and all of the user's runs came this
						// inning; state 1 when the rival has scored and this inning's runs cover
						// the lead.
						if (rivalScore == 0 && myScore - curInningScore == 0) inningState = 8;
						else if (0 < rivalScore && 0 <= curInningScore - tmpDeltaScore) inningState = 1;
						else is7LaterInning = true;
					}
					else is7LaterInning = true;
				}
				else is7LaterInning = true;
			}

			// Cases not settled above are checked in this order: 4 or more runs this inning (6 on
			// the user's turn, 5 otherwise), a lead of 10 or more (9), or a margin within 2 with
			// any runs scored (7); otherwise the state stays 0.
			if (is7LaterInning)
			{
				if (4 <= curInningScore) inningState = (byte)((isMyTurn) ? 6 : 5);
				else if (10 <= tmpDeltaScore) inningState = 9;
				else if (-2 <= tmpDeltaScore && tmpDeltaScore <= 2)
				{
					if (0 < myScore || 0 < rivalScore) inningState = 7;
				}
			}
			info.inningState = inningState;

			int strStateTitleKey = 0;
			int strStateDescKey = 0;
			bool result = true;		// 결과 
			switch(inningState)
			{
				case 1:
					strStateTitleKey = 915066;
					strStateDescKey = 915075;
					break;
				case 2:
					strStateTitleKey = 915067;
					strStateDescKey = 915076;
					break;
				case 3:
					strStateTitleKey = 915068;
					strStateDescKey = 915077;
					break;
				case 4:
					strStateTitleKey = 915069;
					strStateDescKey = 915078;
					break;
				case 5:
					strStateTitleKey = 915070;
					strStateDescKey = 915079;
					break;
				case 6:
					strStateTitleKey = 915071;
					strStateDescKey = 915080;
					break;
				case 7:
					strStateTitleKey = 915072;
					strStateDescKey = 915081;
					break;
				case 8:
					strStateTitleKey = 915073;
					strStateDescKey = 915082;
					break;
				case 9:
					strStateTitleKey = 915074;
					strStateDescKey = 915083;
					break;
				// State 0 returns false, and both outputs are still filled by looking up key 0.
				default:
					result = false;
					break;
			}

			stateTitle = Manage.Utility.GetString(strStateTitleKey);
			stateDesc = Manage.Utility.GetString(strStateDescKey);

			return result;
		}
		#endregion
	}
}
