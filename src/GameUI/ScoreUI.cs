/*
 * Shows the scoreboard for two teams. Each side is a MatchTeamInfoUI panel, and every setter sends
 * the home panel the opposite flag of the away panel, so exactly one side is marked. Apply passes
 * team info to both panels and then calls Refresh for the scores and the attack marker. A missing
 * panel is skipped, so the other side still updates.
 */
using UnityEngine;
using UnitEnum;
using Match;

namespace GameUI
{
	public class ScoreUI : UIBase
	{
		[SerializeField]
		private MatchTeamInfoUI game_AwayTeam;
		[SerializeField]
		private MatchTeamInfoUI game_HomeTeam;
		[SerializeField]
		private UILabel label_AwayScore;
		[SerializeField]
		private UILabel label_HomeScore;

		public void Apply(TeamInfo awayTeam, TeamInfo homeTeam, int awayScore, int homeScore, bool isAwayAttack)
		{
			if (game_AwayTeam != null) 
			{
				game_AwayTeam.Apply (awayTeam, isAwayAttack);
			}
			if (game_HomeTeam != null) 
			{
				// The home panel gets the negated flag, so when the away team attacks the home
				// team is shown as defending.
				game_HomeTeam.Apply (homeTeam, !isAwayAttack);
			}

			Refresh (awayScore, homeScore, isAwayAttack);
		}

		public void Refresh(int awayScore, int homeScore, bool isAwayAttack)
		{
			SetScore (awayScore, homeScore);
			SetIsAttackTEam (isAwayAttack);
		}

		public void SetScore(int awayScore, int homeScore)
		{
			// Scores are written as plain integers with no padding.
			UIUtil.SetLabel (label_AwayScore, awayScore.ToString());
			UIUtil.SetLabel (label_HomeScore, homeScore.ToString());
		}

		public void SetTeamName(int awayID, int homeID, Language language, Length length)
		{
			if (game_AwayTeam != null) 
			{
				game_AwayTeam.SetTeamNameFromTeamID (awayID, language, length);
			}
			if (game_HomeTeam != null) 
			{
				game_HomeTeam.SetTeamNameFromTeamID (homeID, language, length);
			}
		}

		public void SetTeamColor(int awayID, int homeID)
		{
			if (game_AwayTeam != null) 
			{
				game_AwayTeam.SetTeamColorFromTeamID (awayID);
			}
			if (game_HomeTeam != null) 
			{
				game_HomeTeam.SetTeamColorFromTeamID (homeID);
			}
		}

		/// <summary>
		/// bAway true marks the away panel as the user's team and the home panel as not.
		/// </summary>
		public void SetIsUserTeam(bool bAway)
		{
			if (game_AwayTeam != null) {
				game_AwayTeam.SetIsUserTeam (bAway);
			}
			if (game_HomeTeam != null) {
				game_HomeTeam.SetIsUserTeam (!bAway);
			}
		}

		/// <summary>
		/// bAway true marks the away team as attacking, and false marks the home team.
		/// </summary>
		public void SetIsAttackTEam(bool bAway)
		{
			if (game_AwayTeam != null) {
				game_AwayTeam.SetIsAttackTeam (bAway);
			}
			if (game_HomeTeam != null) {
				game_HomeTeam.SetIsAttackTeam (!bAway);
			}
		}
	}
}
