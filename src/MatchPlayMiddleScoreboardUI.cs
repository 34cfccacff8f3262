/*
 * Fills the mid-game scoreboard. For each team (index 0 away, 1 home) it shows the score, side
 * label, short name, logo and colour. It also shows the current inning text and a header chosen by
 * which team the current half belongs to.
 */
using UnityEngine;

using Manage;
using Unit;

public class MatchPlayMiddleScoreboardUI : MonoBehaviour
{
	/*** Field ***/
	[SerializeField] UILabel label;
	[SerializeField] UILabel label_inning;
	
	[SerializeField] UILabel[] label_teamScore;
	[SerializeField] UILabel[] label_teamName;
	
	[SerializeField] UILabel[] label_Field; // 0 : 어웨이, 1 : 홈

	[SerializeField] UISprite[] sprite_teamlogo;
	[SerializeField] UISprite[] sprite_teamColor;

	/*** Message ***/
	void Awake()
	{
		UIUtil.SetLabel(label, 915086);
	}

	/*** Event ***/
	public void Apply(Match.TeamInfo awayTeam, Match.TeamInfo homeTeam, Match.GameResult gameResult)
	{
		Set(0, gameResult.awayScore, awayTeam.teamNo, awayTeam.teamName);
		Set(1, gameResult.homeScore, homeTeam.teamNo, homeTeam.teamName);

		// Top halves format the inning number with string 915021; all other halves use 915022.
		if (gameResult.gameScore.inningType == Match.InningType.Top)
		{
			UIUtil.SetLabel(label_inning, Manage.Utility.GetStringFormat(915021, gameResult.gameScore.inning.ToString()));
		}
		else
		{
			UIUtil.SetLabel(label_inning, Manage.Utility.GetStringFormat(915022, gameResult.gameScore.inning.ToString()));
		}

		// The header uses 915085 when the team for this half (away in the top, home otherwise) is
		// the user's team, and 915086 otherwise, the same id Awake sets at start.
		if (gameResult.gameScore.inningType == Match.InningType.Top)
		{
			UIUtil.SetLabel(label, awayTeam.isUserTeam ? 915085 : 915086);
		}
		else
		{
			UIUtil.SetLabel(label, homeTeam.isUserTeam ? 915085 : 915086);
		}
	}

	public void Set(int type, int score, int teamGroupID, string teamName)
	{
		UIUtil.SetLabel(label_teamScore[type], score);

		if (type == 0) { UIUtil.SetLabel(label_Field[type], 900159); } // 원정으로 설정
		else { UIUtil.SetLabel(label_Field[type], 900160); } // 홈으로 설정

		// The team number is the key into both the team group table and the team list table. The
		// group row supplies the colour id and the short name id.
		TeamGroupData groupData = TeamGroupTBL.GetData(teamGroupID);
		TeamColorData colorData = TeamColorTBL.GetData(groupData.teamMainColorId);
		TeamListData teamData = TeamListTBL.GetDataFromTeamNO(teamGroupID);

		UIUtil.SetLabel(label_teamName[type], Manage.Utility.GetString(groupData.teamNameShortNo, (int)GameSetting.Language));
		UIUtil.SetSprite(Manage.Utility.GetTeamSymbolAtlas(sprite_teamlogo[type]), teamData.teamSymbol);
		UIUtil.SetColor(sprite_teamColor[type], colorData.color);
	}
}
