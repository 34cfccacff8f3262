/*
 * Fills the end-of-match middle scoreboard. It shows one result icon from the user's side, and for
 * each team (index 0 away, 1 home) the score, side label, logo, short name and colour bar. Team
 * visuals come from the team group, team colour and team list tables, all keyed by the team
 * number.
 */
using UnityEngine;

using Manage;
using Unit;

public class MatchEndMiddleScoreboardUI : MonoBehaviour
{
	/*** Field ***/
	[SerializeField] UILabel label;
	
	[SerializeField] UILabel[] label_teamScore;
	[SerializeField] UILabel[] label_teamName;

	[SerializeField] UISprite[] sprite_teamlogo;
	[SerializeField] UISprite[] sprite_teamColor;
	[SerializeField] UISprite sprite_result;

	[SerializeField] UILabel[] label_Field; // 0 : 어웨이, 1 : 홈

	/*** Message ***/
	void Awake()
	{
		UIUtil.SetLabel(label, 915041);
	}

	/*** Event ***/
	public void Apply(Match.TeamInfo awayTeam, Match.TeamInfo homeTeam, Match.GameResult gameResult)
	{
		// The icon is chosen from the user team's view: a tie gives ICON_DRAW; otherwise ICON_WIN
		// when the higher-scoring side is the user team and ICON_LOSE when it is not.
		if (gameResult.homeScore == gameResult.awayScore)
		{
			sprite_result.spriteName = "ICON_DRAW";
		}
		else if (gameResult.homeScore > gameResult.awayScore)
		{
			if (homeTeam.isUserTeam) { sprite_result.spriteName = "ICON_WIN"; }
			else { sprite_result.spriteName = "ICON_LOSE"; }
		}
		else if (awayTeam.isUserTeam) { sprite_result.spriteName = "ICON_WIN"; }
		else { sprite_result.spriteName = "ICON_LOSE"; }
		
		// Example: home 5 and away 3 give home bWin true and away bWin false, so only the home
		// colour bar keeps its team colour.
		Set(0, gameResult.awayScore, awayTeam.teamNo, (gameResult.homeScore > gameResult.awayScore) ? false : true, awayTeam.teamName);
		Set(1, gameResult.homeScore, homeTeam.teamNo, (gameResult.homeScore > gameResult.awayScore) ? true : false, homeTeam.teamName);
	}

	public void Set(int type, int score, int teamGroupID, bool bWin, string teamName)
	{
		UIUtil.SetLabel(label_teamScore[type], score);

		if (type == 0) { UIUtil.SetLabel(label_Field[type], 900159); } // 원정으로 설정
		else { UIUtil.SetLabel(label_Field[type], 900160); } // 홈으로 설정

		TeamGroupData groupData = TeamGroupTBL.GetData(teamGroupID);
		TeamColorData colorData = TeamColorTBL.GetData(groupData.teamMainColorId);
		TeamListData teamData = TeamListTBL.GetDataFromTeamNO(teamGroupID);

		UIUtil.SetSprite(Manage.Utility.GetTeamSymbolAtlas(sprite_teamlogo[type]), teamData.teamSymbol);
		UIUtil.SetColor(sprite_teamColor[type], colorData.color);

		UIUtil.SetLabel(label_teamName[type], Manage.Utility.GetString(groupData.teamNameShortNo, (int)GameSetting.Language));
		// A side with bWin false has its bar painted a translucent dark grey, replacing the team
		// colour applied before.
		if (bWin) { UIUtil.SetColor(sprite_teamColor[type], colorData.color); }
		else { UIUtil.SetColor(sprite_teamColor[type], new Color(66.0f/255.0f, 66.0f/255.0f, 66.0f/255.0f, 0.4f)); }
	}
}
