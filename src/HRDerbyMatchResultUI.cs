/*
 * Fills the end-of-round panel of the home run derby. The user's side goes in the away slot and
 * the AI's in the home slot, each with team info, home run total, a win or lose label and a player
 * card. Apply looks up the current round, and JudgeWinner compares the two totals to pick the
 * result shown on both team panels and on the central icon. Cards are built once and reused on
 * later calls.
 */
using UnityEngine;
using Unit;
using Match;
using Manage;
using Utility = Manage.Utility;

public class HRDerbyMatchResultUI : UIBase
{
	#region TeamScore
	[System.Serializable]
	public class TeamScore
	{
		public TeamInfoUI	unit_TeamInfo;
		public UILabel		label_Result;
		public UILabel		label_Score;

		/// <summary>
		/// Team colors are set first so that a loss can then overwrite them in SetLose; the result
		/// label shows text for Win or Lose and is hidden on Draw.
		/// </summary>
		public void Apply(int teamID, bool bUserTeam, int score, JudgeWinnerType type)
		{
			if (unit_TeamInfo != null)
			{
				unit_TeamInfo.SetTeamNameFromTeamID(teamID, UnitEnum.Language.Korean, UnitEnum.Length.Full);
				unit_TeamInfo.SetTeamEmblemFromTeamID(teamID, UnitEnum.TeamEmblem.Emblem_Primart);
				unit_TeamInfo.SetTeamColorFromTeamID(teamID);
				unit_TeamInfo.SetTeamSubColorFromTeamID(teamID, 0.4f);
				unit_TeamInfo.SetIsUserTeam(bUserTeam);
			}
			if (label_Score != null)
			{
				UIUtil.SetLabel(label_Score, score);
			}
			if (JudgeWinnerType.Lose == type)
			{
				SetLose();
			}
			if (label_Result != null)
			{
				switch(type)
				{
				case JudgeWinnerType.Win:
					UIUtil.SetActive(label_Result, true);
					UIUtil.SetLabel(label_Result, 910012);
					break;
				case JudgeWinnerType.Lose:
					UIUtil.SetActive(label_Result, true);
					UIUtil.SetLabel(label_Result, 910013);
					break;
				case JudgeWinnerType.Draw:
					UIUtil.SetActive(label_Result, false);
					break;
				}
			}
		}

		void SetLose()
		{
			if (unit_TeamInfo != null)
			{
			// A loss replaces the team's colors with fixed palette entries, giving the sub color
			// 40 percent alpha and the score label 60 percent.
			Color	color	= CustomColor.Color_02;
					color.a = 0.4f;

				unit_TeamInfo.SetTeamSubColor(color);
				unit_TeamInfo.SetTeamColor(CustomColor.Color_02);
				unit_TeamInfo.SetTeamNameColor(CustomColor.Color_04);
			}
			if (label_Score != null)
			{
			Color	color	= CustomColor.Color_07;
					color.a = 0.6f;

				label_Score.color = color;
			}

		}

	}
	#endregion

	#region Variable
	[SerializeField] TeamScore			awayTeam;
	[SerializeField] TeamScore			homeTeam;

	[SerializeField] GameObject			goAwayCardRoot;
	[SerializeField] GameObject			goHomeCardRoot;

	[SerializeField] GameObject			goCardPrefab;

	CardUI	awayCard;
	CardUI	homeCard;
	#endregion

	#region UI
	[SerializeField] UILabel label_RoundNo			= null;
	[SerializeField] UISprite sprite_Win			= null;
	[SerializeField] UISprite sprite_Lose			= null;
	[SerializeField] UISprite sprite_Draw			= null;
	#endregion

	#region Framwork
	public override void Init()
	{
		base.Init();
		SetStaticUI();
	}
	#endregion

	#region UI
	public void Apply()
	{
		// Nothing is updated when no round exists for the current round number, so the panel keeps
		// whatever it showed before.
		HRDerbyRound	roundInfo	= dataMgr.hrDerby.GetPlayerRound(roundNumber);

		if (null != roundInfo)
		{
			SetTeams(roundInfo);
			SetPlayers(roundInfo);
			SetResultIcon(JudgeWinner(roundInfo, true));
			
			SetRoundNo();
		}
	}

	void SetStaticUI()
	{
		UIUtil.SetLabel(transform, "Label_ScoreText", 910108);
	}

	void SetRoundNo()
	{
		UIUtil.SetLabel(label_RoundNo, Utility.GetStringFormat(910105, roundNumber));
	}

	void SetResultIcon(JudgeWinnerType type)
	{
		UIUtil.SetActive(sprite_Win,  type == JudgeWinnerType.Win);
		UIUtil.SetActive(sprite_Lose, type == JudgeWinnerType.Lose);
		UIUtil.SetActive(sprite_Draw, type == JudgeWinnerType.Draw);
	}
	
	void SetTeams(HRDerbyRound roundInfo)
	{
	HRDerbyPlayerEx player		= roundInfo.GetUserPlayer();
	HRDerbyPlayerEx aiPlayer	= roundInfo.GetAIPlayer();

		// The same comparison feeds both sides, so they get opposite results or both Draw.
		awayTeam.Apply(player.player.teamID, true, player.totalCount, JudgeWinner(roundInfo, true));
		homeTeam.Apply(aiPlayer.player.teamID, false, aiPlayer.totalCount, JudgeWinner(roundInfo, false));
	}

	void SetPlayers(HRDerbyRound roundInfo)
	{
		HRDerbyPlayerEx player		= roundInfo.GetUserPlayer();
		HRDerbyPlayerEx aiPlayer	= roundInfo.GetAIPlayer();

		// 어웨이 선수 설정
		if (awayCard == null)
		{
			awayCard = UIUtil.GetPrefab<CardUI>(goAwayCardRoot, goCardPrefab);
		}
		if (awayCard != null)
		{
			// The card prefers the player object from the match's away team, found by playerID,
			// and falls back to the player stored in the round record when it is not found there.
			Player castPlayer = gameMgr.awayTeam.FindPlayer(player.player.playerID);
			if (castPlayer != null)
			{
				awayCard.Apply(castPlayer);
			}
			else
			{
				awayCard.Apply(player.player.player);
			}

            awayCard.SetConditionActive(true);
		}

		// 홈 선수 설정
		if (homeCard == null)
		{
			homeCard = UIUtil.GetPrefab<CardUI>(goHomeCardRoot, goCardPrefab);
		}
		if (homeCard != null)
		{
			Player castPlayer = gameMgr.homeTeam.FindPlayer(aiPlayer.player.playerID);
			if (castPlayer != null)
			{
				homeCard.Apply(castPlayer);
			}
			else
			{
				homeCard.Apply(aiPlayer.player.player);
			}
			
			homeCard.SetConditionActive(true);
		}
	}

	JudgeWinnerType JudgeWinner(HRDerbyRound roundInfo, bool bUser)
	{
		HRDerbyPlayerEx player		= roundInfo.GetUserPlayer();
		HRDerbyPlayerEx aiPlayer	= roundInfo.GetAIPlayer();
		// Only totalCount decides: with the user on 5 and the AI on 3, the user gets Win and the
		// AI Lose; equal totals give Draw to both.
		if (player.totalCount < aiPlayer.totalCount)
		{
			return bUser ? JudgeWinnerType.Lose : JudgeWinnerType.Win;
		}
		if (player.totalCount > aiPlayer.totalCount)
		{
			return bUser ? JudgeWinnerType.Win : JudgeWinnerType.Lose;
		}
		return JudgeWinnerType.Draw;
	}
	#endregion

	#region Property
	public  GameManager	gameMgr				{ get { return Match.Instance.gameMgr; } }
	public  DataManager	dataMgr				{ get { return Match.Instance.dataMgr; } }
	public  HRDerby		hrDerby				{ get { return dataMgr.hrDerby; } }
	/// <summary>
	/// roundNumber is read from hrDerby on every access rather than stored.
	/// </summary>
	public  int			roundNumber			{ get { return hrDerby.GetRoundNumber(); } }
	#endregion
}
