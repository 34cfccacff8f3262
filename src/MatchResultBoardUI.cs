/*
 * Shows a finished game's board: away and home team panels tinted with a sub colour at 0.4 alpha,
 * plus a score block. Three Apply overloads take match, season and versus team types, and all of
 * them end in GameResultUI. GameResultUI labels each side W, L or D and picks one result icon from
 * the viewpoint of a chosen side.
 */
using UnityEngine;

using Manage;
using Unit;

public class MatchResultBoardUI : UIBase
{
	[SerializeField] Unit.TeamInfoUI uiAwayTeam;
	[SerializeField] Unit.TeamInfoUI uiHomeTeam;
	[SerializeField] GameResultUI uiGameResult;

    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

	public void Apply(Match.TeamInfo awayTeam, Match.TeamInfo homeTeam, Match.GameScore gScore)
	{
		uiAwayTeam.Apply(awayTeam);
		uiAwayTeam.SetTeamSubColorFromTeamNO((byte)awayTeam.teamNo, 0.4f);

		uiHomeTeam.Apply(homeTeam);
		uiHomeTeam.SetTeamSubColorFromTeamNO((byte)homeTeam.teamNo, 0.4f);

		// The icon is drawn from the home side's view only when the home team is the user's team;
		// in every other case it is drawn from the away side's view.
		uiGameResult.Apply(gScore, homeTeam.isUserTeam);
	}

	public void Apply(Season.Team awayTeam, Season.Team homeTeam, Match.GameScore gScore)
	{
		uiAwayTeam.Apply(awayTeam);
		uiAwayTeam.SetTeamSubColorFromTeamID(awayTeam.teamID, 0.4f);

		uiHomeTeam.Apply(homeTeam);
		uiHomeTeam.SetTeamSubColorFromTeamID(homeTeam.teamID, 0.4f);

		uiGameResult.Apply(gScore, homeTeam.isUserTeam);
	}
	
	// 대전 시합
	public void Apply(Versus.MatchTeam awayTeam, Versus.MatchTeam homeTeam, Match.GameScore gScore)
	{
		uiAwayTeam.Apply(awayTeam);
		uiAwayTeam.SetTeamSubColorFromTeamID(awayTeam.teamID, 0.4f);

		uiHomeTeam.Apply(homeTeam);
		uiHomeTeam.SetTeamSubColorFromTeamID(homeTeam.teamID, 0.4f);

		// For versus games the viewpoint follows the home team's isPlayTeam flag.
		uiGameResult.Apply(gScore, homeTeam.isPlayTeam);
	}

	[System.Serializable]
	public class GameResultUI
	{
		public UILabel label_score;

		public UILabel label_awayScore;
		public UILabel label_awayResult;

		public UILabel label_homeScore;
		public UILabel label_homeResult;

		public UISprite sprite_gameResult;
		
		public void Apply(Match.GameScore gScore, bool isHomeTeam)
		{
			Apply(gScore.awayScore, gScore.homeScore, isHomeTeam);
		}

		public void Apply(int awayScore, int homeScore, bool isHomeTeam)
		{
			UIUtil.SetLabel(label_score, 912237);

			UIUtil.SetLabel(label_awayScore, awayScore);
			UIUtil.SetLabel(label_homeScore, homeScore);
			
			// Each side's letter compares its own score against the other's. Example: away 2 and
			// home 5 give away L and home W.
			UIUtil.SetLabel(label_awayResult, GetResultLabel(awayScore, homeScore));
			UIUtil.SetLabel(label_homeResult, GetResultLabel(homeScore, awayScore));

			UIUtil.SetSprite(sprite_gameResult, GetUserResultSprite(awayScore, homeScore, isHomeTeam));
		}

		private string GetResultLabel(int teamScore, int otherTeamScore)
		{
			// A positive difference gives W, a negative one gives L, and zero gives D.
			int result = teamScore - otherTeamScore;
			if (0 < result)
			{
				return "W";
			}
			else if (0 > result)
			{
				return "L";
			}
			
			return "D";
		}

		private string GetResultSprite(int teamScore, int otherTeamScore)
		{
			int result = teamScore - otherTeamScore;
			if (0 < result)
			{
				return "ICON_WIN";
			}
			else if (0 > result)
			{
				return "ICON_LOSE";
			}
			
			return "ICON_DRAW";
		}

		/// <summary>
		/// Continuing the example, with isHomeTeam true this calls GetResultSprite(5, 2) and
		/// returns ICON_WIN; with false it calls GetResultSprite(2, 5) and returns ICON_LOSE.
		/// </summary>
		private string GetUserResultSprite(int awayScore, int homeScore, bool isHomeTeam)
		{
			if (false == isHomeTeam)
			{
				return GetResultSprite(awayScore, homeScore);
			}
			else
			{
				return GetResultSprite(homeScore, awayScore);
			}
		}
	}
}
