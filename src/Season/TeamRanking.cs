/*
 * Ranks teams within standings groups from their win, loss and draw records. TeamRankInfo keeps
 * one team's record, streak, rank, previous rank and games behind, and supplies comparison
 * callbacks for List.Sort. TeamRanking sorts its entries in place and writes ranks and games
 * behind back into them, using the top-sorted entry as the reference team. TeamRankingEx buckets
 * entries by league, and optionally division, into RankGroups that each own a TeamRanking, and
 * runs the same passes over every bucket.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace Season
{
	public class TeamRankInfo
	{
		/// <summary>
		/// 초기화
		/// </summary>
		/// <param name="tID">팀아이디</param>
		/// <param name="sID">정렬아이디</param>
		/// <param name="league">대륙</param>
		/// <param name="division">부</param>
		public TeamRankInfo (int tID, int sID, int league, int division)
		{
			teamID = tID;
			sortID = sID;

			this.league = league;
			this.division = division;

			// A new entry starts at rank 1 with every count at zero until records or ranks are
			// applied.
			ranking = 1;
		}


		#region [1] Basic Property

		public int teamID { get; private set; }
		// 정렬 아이디
		public int sortID { get; private set; }

		// 대륙 리그 : 아시안, 아사아시리즈
		public int league { get; private set; }
		// 지구 부 : A, B
		public int division { get; private set; }

		#endregion


		#region [2] Game Record

		/// <summary>
		/// 승점
		/// </summary>
		public int winCount { get; private set; }
		/// <summary>
		/// 실패
		/// </summary>
		public int loseCount { get; private set; }
		/// <summary>
		/// 무승부
		/// </summary>
		public int drawCount { get; private set; }
		/// <summary>
		/// 연승
		/// </summary>
		public int winContinue { get; private set; }

		/// <summary>
		/// 승률
		/// </summary>
		public float winRate { get; private set; }
		/// <summary>
		/// 게임수 : 승리 + 패배 + 무승부
		/// </summary>
		public int gameCount { get { return winCount + loseCount + drawCount; } }
		/// <summary>
		/// 승률계산 횟수 : 승리 + 패배
		/// </summary>
		public int rateCount { get { return winCount + loseCount; } }

		#endregion


		#region [3] Rankiong

		public int ranking { get; private set; }
		public int prevRanking { get; private set; }
		public float gameBehind { get; private set; }

		#endregion


		#region [5] Copy & Apply

		// 복제
		public TeamRankInfo Clone()
		{
			TeamRankInfo info = new TeamRankInfo (teamID, sortID, league, division);

			// gameRecord
			info.winCount = winCount;
			info.loseCount = loseCount;
			info.drawCount = drawCount;
			info.winContinue = winContinue;
			info.winRate = winRate;
			// rankRecord
			info.ranking = ranking;
			info.prevRanking = prevRanking;
			info.gameBehind = gameBehind;

			return info;
		}
		public void ApplyTeamRecord(int win, int lose, int draw, int successive)
		{
			winCount = win;
			loseCount = lose;
			drawCount = draw;
			winContinue = successive;
			// Draws are left out of the win rate: 6 wins, 4 losses and 2 draws give 6 / 10 = 0.6,
			// and with no wins or losses the rate is 0 rather than a division by zero.
			winRate = (0 < rateCount) ? (float)winCount / rateCount : 0;
		}
		public void ApplyGameResult(int deltaScore)
		{
			// 팀 스코어가 크면 승리, delta score > 0
			if (deltaScore > 0) {
				// winContinue is a signed streak, positive for consecutive wins and negative for
				// consecutive losses; a win after a streak of -3 resets it to 0 and then makes it
				// 1, and a draw sets it to 0.
				if (0 > winContinue)
					winContinue = 0;
				winCount++;
				winContinue++;
			}
			// 상대 스코어가 크면 패배, delta score < 0
			else if (deltaScore < 0) {
				if (0 < winContinue)
					winContinue = 0;
				loseCount++;
				winContinue--;
			}
			// 스코어 없음, delta score == 0
			else {
				drawCount++;
				winContinue = 0;
			}

			// 승률
			winRate = (0 < rateCount) ? (float)winCount / rateCount : 0;
		}
		public void ApplyPrevRanking(int rank)
		{
			prevRanking = rank;
		}
		public void ApplyTeamRanking(int rank)
		{
			ranking = rank;
		}
		public void ApplyTeamRanking(int rank, float gBehind)
		{
			ranking = rank;
			gameBehind = gBehind;
		}
		public void ApplyTeamRanking(TeamRankInfo topRankTeam, int rank)
		{
			// The rank being replaced becomes prevRanking, so calling this twice in one update
			// leaves only the latest previous rank.
			prevRanking = ranking;
			ranking = rank;

			ApplyGameBehind(topRankTeam);
		}
		public void ApplyGameBehind(TeamRankInfo topRankTeam)
		{
			// Averages the win gap and the loss gap to the reference team: leader 10-5 and this
			// team 8-7 give ((10-8) + (7-5)) / 2 = 2.0, and the leader itself gets 0.
			gameBehind = ((topRankTeam.winCount - winCount) + (loseCount - topRankTeam.loseCount)) / 2.0f;
		}
	
		#endregion


		#region [6] Sorting - callback

		/// <summary>
		/// A negative result sorts left first, so the order is win rate descending, then wins
		/// descending, then losses ascending; 0 means the teams are tied on all three keys.
		/// </summary>
		public static int CompareByGameRecords(TeamRankInfo left, TeamRankInfo right)
		{
			// 승률이 높은 순으로 정렬
			if (left.winRate < right.winRate) return 1;
			else if (left.winRate > right.winRate) return -1;

			// 승점이 높은 순으로 정렬
			if (left.winCount < right.winCount) return 1;
			else if (left.winCount > right.winCount) return -1;

			// 패배가 낮은 순으로 정렬
			if (left.loseCount > right.loseCount) return 1;
			else if (left.loseCount < right.loseCount) return -1;

			return 0;
		}
		/// <summary>
		/// Uses the same keys as CompareByGameRecords with sortID ascending as the last one, so
		/// teams with identical records still get a fixed order and 0 comes back only when sortIDs
		/// are equal too.
		/// </summary>
		public static int CompareByGameRecordsEx(TeamRankInfo left, TeamRankInfo right)
		{
			// 승률이 높은 순으로 정렬
			int result = CompareByGameRecords(left, right);
			if (result != 0) return result;

			// 3. 승률이 모두 같은경우, 정령된 목록의 하단에 고정순위를 유지 시킨다.
			if (left.sortID > right.sortID) return 1;
			else if (left.sortID < right.sortID) return -1;
			
			return 0;
		}

		public static int CompareByTeamRanking(TeamRankInfo left, TeamRankInfo right)
		{
			if (left.ranking > right.ranking) return 1;
			else if (left.ranking < right.ranking) return -1;

			return 0;
		}
		public static int CompareByPrevRanking(TeamRankInfo left, TeamRankInfo right)
		{
			if (left.prevRanking > right.prevRanking) return 1;
			else if (left.prevRanking < right.prevRanking) return -1;

			return 0;
		}
		#endregion


	}


	public class TeamRanking
	{
		#region << 초기화 >>
		public TeamRanking (int capacity = 0)
		{
			// 등록 시 재할당 최소화
			teamRanks = new List<TeamRankInfo>(Mathf.Max(5, capacity));
		}
		#endregion


		#region << 공통 control, 결과 draw method >>

		public List<TeamRankInfo> teamRanks { get; private set; }
		public int teamCount { get { return teamRanks.Count; } }

		public void Clear ()
		{
			teamRanks.Clear();
		}

		/// <summary>
		/// Entries stay in insertion order until one of the Apply methods sorts the list in place.
		/// </summary>
		public void Add (TeamRankInfo team)
		{
			teamRanks.Add(team);
		}
		public void Remove (TeamRankInfo team)
		{
			teamRanks.Remove(team);
		}
		#endregion


		#region << 관리, 조회 method >>
		public TeamRankInfo Find (int tID)
		{
			foreach(TeamRankInfo team in teamRanks) {
				if(team.teamID == tID) return team;
			}
			return null;
		}
		#endregion


		/// <summary>
		/// Assigns shared ranks: teams tied on win rate, wins and losses all take the 1-based
		/// position of the first of them, so rates .600, .600, .500 give ranks 1, 1, 3. Returns
		/// false and changes nothing on an empty list.
		/// </summary>
		public bool ApplyRanking ()
		{
			if (teamRanks.Count <= 0) return false;

			// 팀 순위 정렬
			teamRanks.Sort(TeamRankInfo.CompareByGameRecordsEx);

			int curTeamRanking = 0;
			int gameRankingCount = 0;

			// -1 lies outside the 0 to 1 range that win rates from non-negative counts take, so
			// the first team always opens a new rank group.
			float prevTeamWinRate = -1;
			int prevTeamWinCount = 0;
			int prevTeamLoseCount = 0;

			// After the sort, index 0 has the best record and serves as the reference for every
			// team's games behind.
			TeamRankInfo topTeamRankInfo = teamRanks[0];
			foreach (TeamRankInfo team in teamRanks) {
				curTeamRanking++;

				if (prevTeamWinRate != team.winRate || prevTeamWinCount != team.winCount || prevTeamLoseCount != team.loseCount) {
					gameRankingCount = curTeamRanking;

					prevTeamWinRate = team.winRate;
					prevTeamWinCount = team.winCount;
					prevTeamLoseCount = team.loseCount;
				}

				team.ApplyTeamRanking(topTeamRankInfo, gameRankingCount);
			}

			return true;
		}
		/// <summary>
		/// Like ApplyRanking but without shared ranks: each team gets its own 1-based position
		/// after the sort, with sortID separating identical records.
		/// </summary>
		public bool ApplyUniqueRank ()
		{
			if (teamRanks.Count <= 0) return false;

			// 팀 순위 정렬
			teamRanks.Sort(TeamRankInfo.CompareByGameRecordsEx);

			int curTeamRanking = 0;

			TeamRankInfo topTeamRankInfo = teamRanks[0];
			foreach (TeamRankInfo team in teamRanks) {
				curTeamRanking++;
				team.ApplyTeamRanking(topTeamRankInfo, curTeamRanking);
			}

			return true;
		}
		/// <summary>
		/// Recomputes games behind only, against the entry with the lowest ranking value, so ranks
		/// must already be assigned; the list is left sorted by ranking.
		/// </summary>
		public bool ApplyGameBehind ()
		{
			if (teamRanks.Count <= 0) return false;

			// 팀 우승권순 정렬
			teamRanks.Sort(TeamRankInfo.CompareByTeamRanking);

			TeamRankInfo topTeamRankInfo = teamRanks[0];
			foreach(TeamRankInfo team in teamRanks) {
				team.ApplyGameBehind(topTeamRankInfo);
			}

			return true;
		}

		/// <summary>
		/// The first pass sorts by prevRanking and sets the prevRanking of the first entry in each
		/// run of equal values to its 1-based position; later entries in a run keep theirs. The
		/// second pass does the same with ranking through ApplyTeamRanking, which also copies each
		/// rewritten entry's old ranking into prevRanking and recomputes its games behind.
		/// </summary>
		public bool Adjust ()
		{
			if (teamRanks.Count <= 0) return false;

			teamRanks.Sort(TeamRankInfo.CompareByPrevRanking);

			int curTeamRanking = 0;
			int gameRankingCount = 0;
			int prevTeamRanking = 0;

			foreach (TeamRankInfo team in teamRanks) {
				curTeamRanking++;
				if (prevTeamRanking != team.prevRanking) {
					gameRankingCount = curTeamRanking;
					prevTeamRanking = team.prevRanking;

					team.ApplyPrevRanking(gameRankingCount);
				}
			}

			// 팀 우승권순 정렬
			teamRanks.Sort(TeamRankInfo.CompareByTeamRanking);

			curTeamRanking = 0;
			gameRankingCount = 0;
			prevTeamRanking = 0;

			TeamRankInfo topTeamRankInfo = teamRanks[0];
			foreach (TeamRankInfo team in teamRanks) {
				curTeamRanking++;
				if (prevTeamRanking != team.ranking) {
					gameRankingCount = curTeamRanking;
					prevTeamRanking = team.ranking;

					team.ApplyTeamRanking(topTeamRankInfo, gameRankingCount);
				}
			}

			return true;
		}
	}

	public class TeamRankingEx
	{
		public TeamRankingEx (int capacity = 0)
		{
			// 등록 시 재할당 최소화
			groupList = new List<RankGroup>(Mathf.Max(1, capacity));
		}

		public List<RankGroup> groupList { get; private set; }

		public void Clear()
		{
			groupList.Clear();
		}

		/// <summary>
		/// Files the team under whatever group Find returns. A new group gets division 0 unless
		/// isDivisionRank is set, and a division-0 group matches every division of its league, so
		/// adding without the flag puts the whole league in one group.
		/// </summary>
		public void Add(TeamRankInfo team, int capacity = 0, bool isDivisionRank = false)
		{
			RankGroup group = Find(team.league, team.division);
			if (group == null) {
				int div = (isDivisionRank) ? team.division : 0;
				group = new RankGroup(team.league, div, capacity);
				groupList.Add(group);
			}

			if (group != null)
				group.teamRanking.Add(team);
		}
		public void Remove(TeamRankInfo team)
		{
			RankGroup group = Find(team.league, team.division);
			if (group != null)
				group.teamRanking.Remove(team);
		}

		/// <summary>
		/// Returns the first group of the league whose division is 0 or equals the requested one;
		/// with the default of 0, only league-wide groups match.
		/// </summary>
		public RankGroup Find(int league, int division = 0)
		{
			for (int i = 0; i < groupList.Count; ++i) {
				RankGroup group = groupList[i];
				if (group.league == league) {
					if (group.division == 0 || group.division == division) return group;
				}
			}
			return null;
		}

		public TeamRanking GetRanking(int league, int division = 0)
		{
			RankGroup group = Find(league, division);
			return (group == null) ? null : group.teamRanking;
		}

		public void ApplyRanking()
		{
			for (int i = 0; i < groupList.Count; ++i) {
				groupList[i].teamRanking.ApplyRanking();
			}
		}
		public void ApplyUniqueRank()
		{
			for (int i = 0; i < groupList.Count; ++i) {
				groupList[i].teamRanking.ApplyUniqueRank();
			}
		}
		public void ApplyGameBehind()
		{
			for (int i = 0; i < groupList.Count; ++i) {
				groupList[i].teamRanking.ApplyGameBehind();
			}
		}

		public class RankGroup
		{
			public RankGroup(int league, int division, int capacity = 0)
			{
				this.league = league;
				this.division = division;
				teamRanking = new TeamRanking(Mathf.Max(5, capacity));
			}

			public int league { get; private set; }
			public int division { get; private set; }

			public TeamRanking teamRanking { get; private set; }
		}
	}
}
