/*
 * Fills the match-info panel with the two teams' overall comparison and their scoreboards. Apply
 * always updates the overall view, the in-play scoreboard and the score board, then shows either
 * the end-of-game scoreboard or the in-play one depending on IsGameEnd.
 */
using UnityEngine;
using Manage;

public class TurnVersusMatchInfoUI : MonoBehaviour
{
	[SerializeField] MatchTeamOverallUI       OverallUI;
	[SerializeField] MatchPlayMiddleScoreboardUI PlayScoreboard;
	[SerializeField] MatchEndMiddleScoreboardUI EndScoreboard;
	[SerializeField] MatchScoreBoardUI match_ScoreBoardUI;
	[SerializeField] UILabel label;

	void Awake()
	{
		UIUtil.SetLabel(label, 900152);	// 게임정보
	}

	public void Apply(Match.GameResult gameResult, Match.TeamInfo AwayteamInfo, Match.TeamInfo HometeamInfo, bool IsGameEnd)
	{
		OverallUI.Apply(AwayteamInfo, HometeamInfo);

		//스코어 보드 업데이트
		PlayScoreboard.Apply(AwayteamInfo, HometeamInfo, gameResult);	
		// This board takes only gameScore, not the full result.
		match_ScoreBoardUI.Apply(AwayteamInfo, HometeamInfo, gameResult.gameScore);
		
		// When the game has ended, the end scoreboard is filled before it is shown and the in-play
		// one is hidden. Otherwise the in-play scoreboard is applied again with the same arguments
		// and shown.
		if (IsGameEnd == true)
		{
			EndScoreboard.Apply(AwayteamInfo, HometeamInfo, gameResult);
			PlayScoreboard.gameObject.SetActive(false);
			EndScoreboard.gameObject.SetActive(true);
		}
		else
		{
			PlayScoreboard.Apply(AwayteamInfo, HometeamInfo, gameResult);
			EndScoreboard.gameObject.SetActive(false);
			PlayScoreboard.gameObject.SetActive(true);
		}
	}
}
