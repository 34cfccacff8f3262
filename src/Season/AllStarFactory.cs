/*
 * Selects two all-star rosters from the current season and builds the match teams from them. Apply
 * ranks the players of each half of the league (divisions for KBO, leagues for MLB, standing pairs
 * for CPBL) by position, then fills each team with nine starting batters, five reserve batters and
 * eleven pitchers, skipping user-team players whose cards are gone and anyone already picked. A
 * team whose ranking reports isUser becomes the user team, and both rosters are then turned into
 * match teams on a freshly reset Match.DataManager.
 */
using System;
using System.Collections.Generic;
using Manage;

namespace Season
{
	public class AllStarFactory
	{
		public List<AllStarTeam> teams { get; private set; }
		public int userTeamID { get; private set; }

		/// <summary>
		/// Valid only after exactly two teams were built and one was marked as the user's; a second
		/// Apply without Clear leaves four teams and fails here.
		/// </summary>
		public bool isValid { get { return ((teams.Count == 2 && userTeamID > 0) ? true : false); } }
		public SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }

		public int aTeamID { get { return SeasonAllStarDefine.aTeamID; } }
		public int bTeamID { get { return SeasonAllStarDefine.bTeamID; } }

		public AllStarTeam aTeam { get { return FindTeam(aTeamID); } }
		public AllStarTeam bTeam { get { return FindTeam(bTeamID); } }
		public AllStarTeam userTeam { get { return FindTeam(userTeamID); } }

		public int playerCount
		{
			get
			{
				int count = 0;
				foreach (var team in teams)
				{
					count += team.players.Count;
				}
				return count;
			}
		}
		/// <summary>
		/// Rechecks that every user-team player with a positive unique ID still has a card; players
		/// with unique ID 0 are not checked.
		/// </summary>
		public bool isValidUserPlayers
		{
			get
			{
				if (!isValid)
				{
					return false;
				}

				foreach (var player in userTeam.players)
				{
					if (0 < player.uniqueID && null == Singleton<CardManager>.Inst.FindCard(player.uniqueID))
					{
						return false;
					}
				}
				return true;
			}
		}

		public AllStarFactory()
		{
			teams = new List<AllStarTeam>(2);
			userTeamID = 0;
		}

		/// <summary>
		/// Team A is built before team B, so if both rankings report a user, team B's ID ends up in
		/// userTeamID. The match manager is reset only after both rosters succeed, so a roster
		/// failure leaves it untouched, while a failure while building match teams leaves it partly
		/// set. userTeamID is reset here but teams is not.
		/// </summary>
		public bool Apply(Match.DataManager matchMgr)
		{
			userTeamID = 0;

			if (!BuildTeam(true))
			{
				LOG_ERROR("team(a.{0}) build failed", aTeamID);
				return false;
			}

			if (!BuildTeam(false))
			{
				LOG_ERROR("team(b.{0}) build failed", bTeamID);
				return false;
			}

			if (!isValid)
			{
				LOG_ERROR("build failed!");
				return false;
			}

			matchMgr.Destroy();
			matchMgr.Initialize();

			var info = matchMgr.setInfo;
			info.gameNo = seasonMgr.GetMatchPlayNo();
			info.gameLevel = Utility.GetSeasonDifficultAISensitive(seasonMgr.seasonLevel);
			info.gameInning = Utility.gamePlayInning;
			info.stadiumID = Manage.Utility.GetStadiumIDFromTeamID(userTeamID);
			info.isWithDH = true;
			info.isAllStar = true;

			// One enchant value from the season level serves both sides; the last argument tells
			// TeamFactory which side is the user's.
			int enchant = Utility.GetSeasonDifficultEnchant(seasonMgr.seasonLevel);
			bool bApplyAway = TeamFactory.BuildSeasonAllStarTeam(matchMgr, FieldType.Away, aTeam, seasonMgr.seasonLevel, enchant, userTeamID == aTeamID);
			if (!bApplyAway)
			{
				LOG_ERROR("match-team(a.{0}) build failed!", aTeamID);
				return false;
			}

			bool bApplyHome = TeamFactory.BuildSeasonAllStarTeam(matchMgr, FieldType.Home, bTeam, seasonMgr.seasonLevel, enchant, userTeamID == bTeamID);
			if (!bApplyHome)
			{
				LOG_ERROR("match-team(b.{0}) build failed!", bTeamID);
				return false;
			}
			LOG_INFO("build success!!");

			return true;
		}

		public void Clear()
		{
			teams.Clear();
			userTeamID = 0;
		}

		#region member methods
		/// <summary>
		/// true selects team A's half of the league and ID; false selects team B's.
		/// </summary>
		private bool BuildTeam(bool first)
		{
			var ranking = GetPlayerPosRanking(first);
			if (null == ranking)
			{
				return false;
			}

			int teamID = (first ? aTeamID : bTeamID);
			var aTeam = BuildAllStarTeam(teamID, ranking);
			if (null == aTeam)
			{
				return false;
			}

			teams.Add(aTeam);
			if(ranking.isUser)
			{
				userTeamID = teamID;
				seasonMgr.SetUserAllStarTeamID(userTeamID);
			}
			LOG_INFO(" team({0}) build succeess!", teamID);

			return true;
		}
		private AllStarTeam FindTeam(int teamID)
		{
			foreach (var team in teams)
			{
				if (team.teamID == teamID)
				{
					return team;
				}
			}
			return null;
		}

		/// <summary>
		/// Wraps one ranked player entry with the position it was ranked at and its player number
		/// from PlayerTBL; a number of 0 or less marks it invalid.
		/// </summary>
		private class AllStarMan
		{
			public PlayerPoint point;
			public PlayerPosition pos = PlayerPosition.None;

			public int playerNO;

			public AllStarMan(PlayerPosition pos, PlayerPoint point)
			{
				this.pos = pos;
				this.point = point;

				playerNO = PlayerTBL.GetPlayerNO(point.record.subID);
			}

			public bool isValid { get { return ((0 < playerNO) ? true : false); } }
			/// <summary>
			/// Only players of the user's own team keep their record's unique ID; all others get 0.
			/// </summary>
			public int uniqueID { get { return (Singleton<SeasonManager>.Inst.IsUserTeam(teamID) ? point.record.uID : 0); } }
			public int playerID { get { return point.record.subID; } }
			public int teamID { get { return point.teamID; } }

			/// <summary>
			/// Duplicates are judged by playerNO, so a player ranked at two positions enters the
			/// list once.
			/// </summary>
			public static bool AddList(List<AllStarMan> list, AllStarMan man)
			{
				foreach (var curr in list)
				{
					if (curr.playerNO == man.playerNO)
					{
						return false;
					}
				}
				list.Add(man);
				return true;
			}

			/// <summary>
			/// Descending by point: the higher point returns -1 and sorts first.
			/// </summary>
			public static int CompareByPoint(AllStarMan left, AllStarMan right)
			{
				if (left.point.point < right.point.point)
				{
					return 1;
				}
				else if (left.point.point > right.point.point)
				{
					return -1;
				}
				return 0;
			}

			/// <summary>
			/// Most home runs first, then by point; a record that is not a BatterRecord counts as 0
			/// home runs.
			/// </summary>
			public static int CompareByHomerun(AllStarMan left, AllStarMan right)
			{
				var lrec = left.point.record as BatterRecord;
				var rrec = right.point.record as BatterRecord;

				int lv = (null == lrec ? 0 : lrec.GetRecord(BatterRecord.Type.Homerun));
				int rv = (null == rrec ? 0 : rrec.GetRecord(BatterRecord.Type.Homerun));

				if (lv < rv)
				{
					return 1;
				}
				else if (lv > rv)
				{
					return -1;
				}
				return CompareByPoint(left, right);
			}

			/// <summary>
			/// Same ordering as CompareByHomerun, but on hits.
			/// </summary>
			public static int CompareByHit(AllStarMan left, AllStarMan right)
			{
				var lrec = left.point.record as BatterRecord;
				var rrec = right.point.record as BatterRecord;

				int lv = (null == lrec ? 0 : lrec.HIT);
				int rv = (null == rrec ? 0 : rrec.HIT); ;

				if (lv < rv)
				{
					return 1;
				}
				else if (lv > rv)
				{
					return -1;
				}
				return CompareByPoint(left, right);
			}
		}

		private void LOG_INFO(string format, params object[] args)
		{
			UnityEngine.Debug.LogFormat(string.Format("[SEASON] all-star info : {0}", format), args);
		}

		private void LOG_ERROR(string format, params object[] args)
		{
			UnityEngine.Debug.LogErrorFormat(string.Format("[SEASON] all-star error : {0}", format), args);
		}

		/// <summary>
		/// Batters are picked before pitchers, so anyone already taken as a batter is skipped by
		/// PickPitcher's IsExists check.
		/// </summary>
		private AllStarTeam BuildAllStarTeam(int teamID, PlayerPosRanking ranking)
		{
			var team = new AllStarTeam(teamID);

			if (!PickBatters(team, ranking))
			{
				LOG_ERROR("team({0}) batters failed!", teamID);
				return null;
			}

			if (!PickPitchers(team, ranking))
			{
				LOG_ERROR("team({0}) pitchers failed!", teamID);
				return null;
			}
			team.Sort();
			return team;
		}

		/// <summary>
		/// Lineup slots: closer 10, starters 0 to 4, relievers 5 to 9, each run counting up from
		/// its lineup argument.
		/// </summary>
		private bool PickPitchers(AllStarTeam team, PlayerPosRanking ranking)
		{
			// closer pitcher
			if (!PickPitcher(team, ranking.FindPlayerPosInfo(PlayerPosition.CP), PlayerPosition.CP, 10, 1))
			{
				return false;
			}

			// starter pitcher
			if (!PickPitcher(team, ranking.FindPlayerPosInfo(PlayerPosition.SP), PlayerPosition.SP, 0, 5))
			{
				return false;
			}

			// relief pitcher
			if (!PickPitcher(team, ranking.FindPlayerPosInfo(PlayerPosition.RP), PlayerPosition.RP, 5, 5))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Walks the ranked list in order, skipping user-team players without a card, invalid
		/// player numbers and players already on the team, and adds until count reaches 0. Success
		/// needs exactly count picks: with four eligible starters for a count of 5, count ends at 1
		/// and the team fails.
		/// </summary>
		private bool PickPitcher(AllStarTeam team, PlayerPosInfo posInfo, PlayerPosition pos, int lineup, int count)
		{
			foreach (var point in posInfo.players)
			{
				#region check user team
				if (seasonMgr.IsUserTeam(point.teamID))
				{
					if (null == Singleton<CardManager>.Inst.FindCard(point.record.uID))
					{
						continue;
					}
				}
				#endregion

				var man = new AllStarMan(pos, point);
				if (!man.isValid)
				{
					continue;
				}

				if (team.IsExists(man.playerNO))
				{
					continue;
				}

				team.Add(new AllStarPlayer(man.uniqueID, man.playerID, man.playerNO, man.teamID, man.pos, lineup++));

				if (--count <= 0)
				{
					break;
				}
			}
			return (count == 0);
		}

		private bool PickBatters(AllStarTeam team, PlayerPosRanking ranking)
		{
			// 9
			if (!PickMajorBatters(team, ranking))
			{
				return false;
			}

			// 5
			if (!PickMinorBatters(team, ranking))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Needs exactly nine candidates. The three with the most home runs take lineups 3, 2 and 4
		/// in that order; the rest are re-sorted by hits and fill 0, 1, 5, 6, 7 and 8.
		/// </summary>
		private bool PickMajorBatters(AllStarTeam team, PlayerPosRanking ranking)
		{
			var candidates = GetTopBatters(team, ranking);
			if (candidates.Count != 9)
			{
				LOG_ERROR("major-batters failed!");
				return false;
			}

			candidates.Sort(AllStarMan.CompareByHomerun);
			if (!PickMajorBatter(team, candidates, 3)) // 3lineup
			{
				return false;
			}
			if (!PickMajorBatter(team, candidates, 2)) // 2lineup
			{
				return false;
			}
			if (!PickMajorBatter(team, candidates, 4)) // 4lineup
			{
				return false;
			}

			candidates.Sort(AllStarMan.CompareByHit);
			if (!PickMajorBatter(team, candidates, 0)) // 0lineup
			{
				return false;
			}
			if (!PickMajorBatter(team, candidates, 1)) // 1lineup
			{
				return false;
			}
			if (!PickMajorBatter(team, candidates, 5)) // 5lineup
			{
				return false;
			}

			if (!PickMajorBatter(team, candidates, 6)) // 6lineup
			{
				return false;
			}
			if (!PickMajorBatter(team, candidates, 7)) // 7lineup
			{
				return false;
			}
			if (!PickMajorBatter(team, candidates, 8)) // 8lineup
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Takes the head of the already sorted list and keeps the position it was ranked at.
		/// </summary>
		private bool PickMajorBatter(AllStarTeam team, List<AllStarMan> list, int lineup)
		{
			if (0 == list.Count)
			{
				return false;
			}

			var player = list[0];
			list.RemoveAt(0);

			team.Add(new AllStarPlayer(player.uniqueID, player.playerID, player.playerNO, player.teamID, player.pos, lineup));
			return true;
		}

		/// <summary>
		/// Candidates are gathered again after the nine starters are on the team, so starters are
		/// excluded. At least six must be found; they are sorted by home runs before the
		/// position-range picks.
		/// </summary>
		private bool PickMinorBatters(AllStarTeam team, PlayerPosRanking ranking)
		{
			var candidates = GetTopBatters(team, ranking);
			if (candidates.Count <= 5)
			{
				LOG_ERROR("minor-batters failed!");
				return false;
			}

			// record pos
			candidates.Sort(AllStarMan.CompareByHomerun);
			if (!PickMinorBatter(team, candidates, 9, PlayerPosition.C, PlayerPosition.C)) // 9lineup
			{
				return false;
			}
			if (!PickMinorBatter(team, candidates, 10, PlayerPosition.FB, PlayerPosition.SS)) // 10lineup
			{
				return false;
			}
			if (!PickMinorBatter(team, candidates, 11, PlayerPosition.FB, PlayerPosition.SS)) // 11lineup
			{
				return false;
			}
			if (!PickMinorBatter(team, candidates, 12, PlayerPosition.LF, PlayerPosition.RF)) // 12lineup
			{
				return false;
			}
			if (!PickMinorBatter(team, candidates, 13, PlayerPosition.LF, PlayerPosition.RF)) // 13lineup
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Takes the highest-sorted candidate whose ranked position lies between minPos and maxPos
		/// in enum order, otherwise the list head; either way the player is stored with
		/// PlayerPosition.Max. The removal inside the loop is followed at once by return, so the
		/// enumeration never continues after the list changes.
		/// </summary>
		private bool PickMinorBatter(AllStarTeam team, List<AllStarMan> list, int lineup, PlayerPosition minPos, PlayerPosition maxPos)
		{
			if (0 == list.Count)
			{
				return false;
			}

			foreach (var man in list)
			{
				if ((minPos <= man.pos) && (man.pos <= maxPos))
				{
					team.Add(new AllStarPlayer(man.uniqueID, man.playerID, man.playerNO, man.teamID, PlayerPosition.Max, lineup));
					list.Remove(man);
					return true;
				}
			}

			if (0 == list.Count)
			{
				return false;
			}

			var last = list[0];
			list.RemoveAt(0);
			team.Add(new AllStarPlayer(last.uniqueID, last.playerID, last.playerNO, last.teamID, PlayerPosition.Max, lineup));
			return true;
		}

		/// <summary>
		/// Takes at most one candidate per fielding position (DH to RF, P skipped), the best-ranked
		/// player not already on the team. AddList drops anyone whose player number is already on
		/// the list and moves on.
		/// </summary>
		private List<AllStarMan> GetTopBatters(AllStarTeam team, PlayerPosRanking ranking)
		{
			var list = new List<AllStarMan>(9);
			for (var pos = PlayerPosition.DH; pos <= PlayerPosition.RF; ++pos)
			{
				#region check pos
				switch (pos)
				{
				case PlayerPosition.P: continue;
				}
				#endregion

				var posInfo = ranking.FindPlayerPosInfo(pos);
				if(null == posInfo)
				{
					continue;
				}

				foreach (var point in posInfo.players)
				{
					#region check user team
					if (seasonMgr.IsUserTeam(point.teamID))
					{
						if (null == Singleton<CardManager>.Inst.FindCard(point.record.uID))
						{
							continue;
						}
					}
					#endregion

					var man = new AllStarMan(pos, point);

					if (team.IsExists(man.playerNO))
					{
						continue;
					}

					if (AllStarMan.AddList(list, man))
					{
						break;
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Project types other than KBO, MLB and CPBL leave teamMgr null and fail; the position
		/// ranking is computed over the selected teams only.
		/// </summary>
		private PlayerPosRanking GetPlayerPosRanking(bool first)
		{
			TeamManager teamMgr = null;
			switch (Config.project)
			{
			case Config.ProjectType.KBO:
				teamMgr = GetAllStarTeam_KBO(first);
				break;

			case Config.ProjectType.MLB:
				teamMgr = GetAllStarTeam_MLB(first);
				break;

			case Config.ProjectType.CPBL:
				teamMgr = GetAllStarTeam_CPBL(first);
				break;
			}

			if (null == teamMgr)
			{
				LOG_ERROR("team organize failed!");
				return null;
			}

			var ranking = new PlayerPosRanking();
			ranking.Init(teamMgr);
			ranking.RefreshPlayerPosRanking(true, true);
			return ranking;
		}

		/// <summary>
		/// Division 1 feeds team A and division 2 team B; teams in other divisions are ignored.
		/// </summary>
		private TeamManager GetAllStarTeam_KBO(bool first)
		{
			var teamMgr = new TeamManager(5);
			int division = (first ? 1 : 2);
			foreach (var team in seasonMgr.teamMgr.teams)
			{
				if (division != team.division)
				{
					continue;
				}

				teamMgr.AddTeam(team);
				LOG_INFO("KBO : L.{0}, D.{1}, TeamID({2})", team.league, team.division, team.teamID);
			}

			if (!teamMgr.isValid)
			{
				return null;
			}

			return teamMgr;
		}

		/// <summary>
		/// Same split as KBO, but by league: league 1 for team A, league 2 for team B.
		/// </summary>
		private TeamManager GetAllStarTeam_MLB(bool first)
		{
			var teamMgr = new TeamManager(15);
			int league = (first ? 1 : 2);
			foreach (var team in seasonMgr.teamMgr.teams)
			{
				if (league != team.league)
				{
					continue;
				}

				teamMgr.AddTeam(team);
				LOG_INFO("MLB : L.{0}, D.{1}, TeamID({2})", team.league, team.division, team.teamID);
			}

			if (!teamMgr.isValid)
			{
				return null;
			}
			return teamMgr;
		}

		/// <summary>
		/// Ranks all season teams with ties resolved by ApplyUniqueRank, then sends ranks 1 and 4
		/// to team A and ranks 2 and 3 to team B; teams ranked below 4 take no part.
		/// </summary>
		private TeamManager GetAllStarTeam_CPBL(bool first)
		{
			var teamMgr = new TeamManager(2);
			var ranking = new TeamRanking(seasonMgr.teamMgr.teamCount);
			foreach (var team in seasonMgr.teamMgr.teams)
			{
				ranking.Add(team.rankInfo.Clone());
			}
			ranking.ApplyUniqueRank();

			foreach (var rank in ranking.teamRanks)
			{
				Team team = null;
				if (first)
				{
					if (1 == rank.ranking || 4 == rank.ranking)
					{
						team = seasonMgr.teamMgr.FindTeam(rank.teamID);
					}
				}
				else
				{
					if (2 == rank.ranking || 3 == rank.ranking)
					{
						team = seasonMgr.teamMgr.FindTeam(rank.teamID);
					}
				}

				if (null != team)
				{
					teamMgr.AddTeam(team);
					LOG_INFO("CPBL : L.{0}, D.{1}, TeamID({2})", team.league, team.division, team.teamID);
				}
			}
			ranking.Clear();
			if (!teamMgr.isValid)
			{
				return null;
			}
			return teamMgr;
		}
		#endregion
	}
}
