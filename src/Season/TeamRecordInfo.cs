/*
 * Tracks a team's game records: a plain win, loss and draw tally in OtherRecord, and
 * TeamRecordInfo, which merges player records from finished games into its TeamRecord base and,
 * optionally, into a TeamTotalRecord that sums every batter and pitcher record added.
 */
using UnityEngine;

namespace Season
{
	public class OtherRecord
	{
		public OtherRecord ()
		{
		}

		public int winCount { get; set; }
		public int loseCount { get; set; }
		public int drawCount { get; set; }

		/// <summary>
		/// Draws count toward games but not toward rateCount.
		/// </summary>
		public int gameCount { get { return winCount + loseCount + drawCount; } }
		public int rateCount { get { return winCount + loseCount; } }

		 // << 초기화

		public void Reset (int win, int lose, int draw)
		{
			winCount = win;
			loseCount = lose;
			drawCount = draw;
		}
		// 스코어로 기록
		public void Result (int deltaScore)
		{
			// 팀 스코어가 크면 승리, delta > 0
			if (deltaScore > 0) {
				winCount++;
			}
			// 상대 스코어가 크면 패배, delta < 0
			else if (deltaScore < 0) {
				loseCount++;
			}
			// 스코어 없음, delta == 0
			else {
				drawCount++;
			}
		}
	}
	public class TeamRecordInfo : TeamRecord
	{
		public TeamRecordInfo (int tID, bool isUser, bool isBuildTotalRecord)
			: base (tID, tID, isUser)
		{
			// totalRecord stays null unless requested here or built later by ApplyTeamRecord.
			otherRecord = new OtherRecord();
			totalRecord = null;
			if (isBuildTotalRecord)
				totalRecord = new TeamTotalRecord(tID, tID);
		}
		/// <summary>
		/// '타 팀'의 게임 기록
		/// </summary>
		public OtherRecord otherRecord { get; private set; }
		/// <summary>
		/// 팀토탈 기록
		/// </summary>
		public TeamTotalRecord totalRecord { get; private set; }

		public void ApplyOtherRecord(int win, int lose, int draw)
		{
			otherRecord.Reset(win, lose, draw);
		}
		public void ApplyOtherResult(int userTeamScore, int aiTeamScore)
		{
			// A positive user-minus-AI difference counts as a win, for example 5 - 3 = 2.
			otherRecord.Result(userTeamScore - aiTeamScore);
		}

		/// <summary>
		/// '사용자 팀'의 게임 기록
		/// </summary>
		/// <param name="record">status full record</param>
		public void ApplyGameRecord(TeamRecord record)
		{
			// batter record
			foreach (BatterRecord batter in record.batterRecords) {
				// Each record goes to AddBatterRecord and also into the total when one exists, so
				// a total created afterwards has to be rebuilt from the stored lists.
				AddBatterRecord(batter);

				if(totalRecord != null)
					totalRecord.Add(batter);
			}
			// pitcher record
			foreach (PitcherRecord pitcher in record.pitcherRecords) {
				AddPitcherRecord(pitcher);

				if (totalRecord != null)
					totalRecord.Add(pitcher);
			}
			// streak record
			if (record.streakRecords != null) {
				foreach (StreakRecord streak in record.streakRecords) {
					CopyStreakRecord(streak, true);
				}
			}
		}
		public void ApplyTeamRecord()
		{
			// Builds the total only when missing, summing each stored batter and pitcher record
			// once; an existing total is not re-summed.
			if (totalRecord == null) {
				totalRecord = new TeamTotalRecord(teamID, teamID);

				// 다시 합산
				foreach (BatterRecord batter in batterRecords) {
					totalRecord.Add(batter);
				}
				foreach (PitcherRecord pitcher in pitcherRecords) {
					totalRecord.Add(pitcher);
				}
			}
		}	
	}
}
