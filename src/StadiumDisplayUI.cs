/*
 * Drives the stadium scoreboard panel from live match data. OnEnter picks, for each entered state,
 * whether to clear the panel, refresh inning scores and team totals, rebuild lineups, show the
 * current batter, or play a home-run effect. Every value is read from the game manager reached
 * through Match.Instance, and nothing is cached between calls. In the lineup arrays, slots 0 to 8
 * are the batting order and slot 9 is the pitcher. The name background sprites in those slots mark
 * who is batting and who is pitching.
 */
using System;
using UnityEngine;
using Match;

public class StadiumDisplayUI : UIBase, IGameStateUI
{
	public GameObject infoGroup;
	public GameObject effGroup;

	[SerializeField] UITexture playerPhoto = null;
	[SerializeField] Unit.PlayerRecordUI recUI = null;
	[SerializeField] GameObject effHR = null;
	[SerializeField] GameObject effGS = null;

	[SerializeField] UILabel[] awayName = null;
	[SerializeField] UILabel[] awayPosition = null;
	[SerializeField] UISprite[] awayName_bg = null;
	[SerializeField] UILabel[] homeName = null;
	[SerializeField] UILabel[] homePosition = null;
	[SerializeField] UISprite[] homeName_bg = null;

	[SerializeField] UILabel[] awayInning = null;
	[SerializeField] UILabel[] homeInning = null;
	[SerializeField] UILabel awayTeam = null;
	[SerializeField] UILabel homeTeam = null;
	[SerializeField] UILabel[] awayInfo = null;
	[SerializeField] UILabel[] homeInfo = null;

	[SerializeField] UILabel batterNumber = null;
	[SerializeField] UILabel batterName = null;
	[SerializeField] UILabel batterAVG = null;
	[SerializeField] UILabel batterHR = null;
	[SerializeField] UILabel batterAB = null;
	[SerializeField] UILabel batterRBI = null;
	[SerializeField] UILabel batterHIT = null;
	[SerializeField] UILabel batterSTEAL = null;

	[SerializeField] UISprite[] count_ball = null;
	[SerializeField] UISprite[] count_strike = null;
	[SerializeField] UISprite[] count_out = null;

	[SerializeField] UISprite judge_H = null;
	[SerializeField] UISprite judge_E = null;
	[SerializeField] UISprite judge_FC = null;
	
	private GameManager gameMgr { get { return Match.Instance.gameMgr; } }

	// ここで初期化処理を書く
	// Widget系の初期化で座標を参照するような場合はStart()で書く
	public override void Init()
	{
	}

	/// <summary>
	/// Writes every inning's score for both halves. Top halves go to the away row and bottom halves
	/// to the home row, and innings are 1-based, so i = 0 fills inning 1. The loop length comes
	/// from homeInning, so awayInning needs at least as many labels.
	/// </summary>
	public void InitInfo()
	{
		for(int i = 0; i < homeInning.Length; i++)
		{
			SetInning(false, i + 1,  gameMgr.gameInfo.gameScore.GetInningScore(i + 1, InningType.Top));
			SetInning(true, i + 1, gameMgr.gameInfo.gameScore.GetInningScore(i + 1, InningType.Bottom));
		}
	}

	/// <summary>
	/// Fills one team's lineup column and clears every name background in it; highlighting is left
	/// to Apply.
	/// </summary>
	public void InitPlayer(Team team, bool bHome)
	{
		var players = team.teamInfo.GetLineupBatters();
		for (int i = 0; i < players.Count; i++)
		{
			// Only nine batters fit because slot 9 is kept for the pitcher written below. Null
			// entries leave their labels unchanged.
			if (8 < i)
				continue;

			if (players[i] != null)
			{
				if (bHome == true)
				{
					homeName[i].text = players[i].name;
					homePosition[i].text = players[i].position.ToString();
					homeName_bg[i].gameObject.SetActive(false);
				}
				else
				{
					awayName[i].text = players[i].name;
					awayPosition[i].text = players[i].position.ToString();
					awayName_bg[i].gameObject.SetActive(false);
				}
			}
		}

		if(bHome ==true)
		{
			homeName[9].text = team.pitcher.playerBase.name;
			homePosition[9].text = team.pitcher.playerBase.position.ToString();
			homeName_bg[9].gameObject.SetActive(false);
		}
		else
		{
			awayName[9].text = team.pitcher.playerBase.name;
			awayPosition[9].text = team.pitcher.playerBase.position.ToString();
			awayName_bg[9].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// A null player hides the whole panel. Otherwise it shows the photo, name, back number and
	/// record, turns back on the stat labels that ClearDisplay hid, and moves the highlights.
	/// </summary>
	public void Apply(PlayerBase baseData)
	{
		if (baseData == null)
		{
			SetActive(false);
			return;
		}

		if (playerPhoto != null)
		{
			UIUtil.SetTexture(playerPhoto, Card.Utility.GetCardTexture(UnitEnum.Size.Large, baseData));
		}
		recUI.Apply(Manage.Utility.GetRecord(true));

		batterName.text = baseData.name;

		batterNumber.text = baseData.playerData.backNO.ToString();
		UIUtil.SetActive(batterAVG, true);
		UIUtil.SetActive(batterHR, true);
		UIUtil.SetActive(batterAB, true);
		UIUtil.SetActive(batterRBI, true);
		UIUtil.SetActive(batterHIT, true);
		UIUtil.SetActive(batterSTEAL, true);

		ShowInfoUI(true);
		UIUtil.SetActive(this, true);

		int battingOrder = Match.Instance.gameMgr.attackTeam.curBattingOrder;
		// Lights the current batting-order slot in the attacking column and clears the same slots
		// in the other column. For example, a home batter at order 3 leaves only homeName_bg[3]
		// lit among slots 0 to 8. The loop is bounded by awayName_bg, so homeName_bg needs at
		// least that many entries.
		for (int i = 0; i < Match.Instance.gameMgr.attackTeam.batters.Length; i++)
		{
			if (i < awayName_bg.Length)
			{
				if (Match.Instance.gameMgr.attackTeam.curBatter.isHomeTeam == true)
				{
					awayName_bg[i].gameObject.SetActive(false);
					homeName_bg[i].gameObject.SetActive(battingOrder == i);
				}
				else
				{
					homeName_bg[i].gameObject.SetActive(false);
					awayName_bg[i].gameObject.SetActive(battingOrder == i);
				}
			}
		}
		// Lights the fielding side's pitcher in slot 9: a home batter lights awayName_bg[9], and
		// an away batter lights homeName_bg[9].
		homeName_bg[9].gameObject.SetActive(Match.Instance.gameMgr.attackTeam.curBatter.isHomeTeam == false);
		awayName_bg[9].gameObject.SetActive(Match.Instance.gameMgr.attackTeam.curBatter.isHomeTeam == true);

	}

	public void ShowInfoUI(bool bShow)
	{
		UIUtil.SetActive(infoGroup, bShow);
	}

	public void ShowEffUI(bool bShow)
	{
		UIUtil.SetActive(effGroup, bShow);
	}

	public void DeActiveEffect()
	{
		UIUtil.SetActive(effGS, false);
		UIUtil.SetActive(effHR, false);
	}

	/// <summary>
	/// Both effects are reset first, so exactly one ends up active: effGS for a grand slam, effHR
	/// otherwise.
	/// </summary>
	public void ShowHREffect(bool bGrandSlam)
	{
		ClearDisplay();
		DeActiveEffect();
		UIUtil.SetActive(effHR, !bGrandSlam);
		UIUtil.SetActive(effGS, bGrandSlam);
		ShowEffUI(true);
	}

	public void ClearDisplay()
	{
		if (playerPhoto != null)
		{
			playerPhoto.mainTexture = null;
		}
		UIUtil.SetActive(batterAVG, false);
		UIUtil.SetActive(batterHR, false);
		UIUtil.SetActive(batterAB, false);
		UIUtil.SetActive(batterRBI, false);
		UIUtil.SetActive(batterHIT, false);
		UIUtil.SetActive(batterSTEAL, false);
	}

	/// <summary>
	/// Refreshes one team's totals plus the shared ball, strike and out lamps, so calling it for
	/// both teams sets the lamps twice with the same values. Only the half-inning now in play is
	/// rewritten; earlier innings come from InitInfo.
	/// </summary>
	public void SetScoreBoard(bool isHome)
	{
		SetTeamRec(isHome, scoreboard.run, !isHome ? gameMgr.gameInfo.awayScore : gameMgr.gameInfo.homeScore);
		SetTeamRec(isHome, scoreboard.hit, !isHome ? gameMgr.gameRecorder.awayTeam.record.hits : gameMgr.gameRecorder.homeTeam.record.hits);
		SetTeamRec(isHome, scoreboard.error, !isHome ? gameMgr.gameRecorder.awayTeam.record.errors : gameMgr.gameRecorder.homeTeam.record.errors);
		SetTeamRec(isHome, scoreboard.balls, !isHome ? gameMgr.gameRecorder.awayTeam.record.balls : gameMgr.gameRecorder.homeTeam.record.balls);
		SetCount(scoreboard.count_ball, gameMgr.gameInfo.ballCount);
		SetCount(scoreboard.count_strike, gameMgr.gameInfo.strikeCount);
		SetCount(scoreboard.count_out, gameMgr.gameInfo.outCount);

		if (gameMgr.gameInfo.inningType == InningType.Top)
		{
			SetInning(false, gameMgr.gameInfo.inning, gameMgr.gameInfo.gameScore.GetInningScore(gameMgr.gameInfo.inning, InningType.Top));
		}
		else
		{
			SetInning(true, gameMgr.gameInfo.inning, gameMgr.gameInfo.gameScore.GetInningScore(gameMgr.gameInfo.inning, InningType.Bottom));
		}
	}


	/// <summary>
	/// Innings are 1-based, so inning 1 writes element 0, and an inning past the array length
	/// throws.
	/// </summary>
	public void SetInning(bool isHome, int inning, int score)
	{
		if(isHome == true)
		{
			homeInning[inning-1].text = score.ToString();
		}
		else
		{
			awayInning[inning - 1].text = score.ToString();
		}
	}
	
	/// <summary>
	/// The label index is the enum's integer value minus one, so a member with value 1 writes
	/// element 0.
	/// </summary>
	public void SetTeamRec(bool isHome, scoreboard type, int value)
	{
		int index = (int)type - 1;
		if (isHome == true)
		{
			homeInfo[index].text = value.ToString();
		}
		else
		{
			awayInfo[index].text = value.ToString();
		}
	}


	/// <summary>
	/// Lights the first value sprites of the chosen row and hides the rest. For example, value 2 on
	/// three sprites turns on 0 and 1 and turns off 2. Zero hides all of them, and any other type
	/// changes nothing.
	/// </summary>
	public void SetCount(scoreboard type, int value)
	{
		switch (type)
		{
		case scoreboard.count_ball:
			for (int i = 0; i < count_ball.Length; i++)
			{
				count_ball[i].gameObject.SetActive(i < value);
			}
			break;
		case scoreboard.count_strike:
			for (int i = 0; i < count_strike.Length; i++)
			{
				count_strike[i].gameObject.SetActive(i < value);
			}
			break;
		case scoreboard.count_out:
			for (int i = 0; i < count_out.Length; i++)
			{
				count_out[i].gameObject.SetActive(i < value);
			}
			break;
		}
	}



	//////////////////////////////////
	// ステートから呼ばれるUI処理
	//////////////////////////////////
	public void OnEnter(StateType type)
	{
		switch (type)
		{
			// These states start from a blank panel with both groups hidden, then refresh every
			// inning and both teams' totals.
			case StateType.StartWait:
			case StateType.Wait:
			case StateType.MatchInfo:
			case StateType.AttackLineupInfo:
			case StateType.DefenseLineupInfo:
				ClearDisplay();
				ShowInfoUI(false);
				ShowEffUI(false);

				InitInfo();
				SetScoreBoard(true);
				SetScoreBoard(false);
				break;
			case StateType.BatterAdmission:
			case StateType.ChangePlayer:
				// Inning scores refresh before the batter check, so they update even when there is
				// no batter.
				InitInfo();
				if (Match.Instance.gameMgr.attackTeam.curBatter == null)
				{
					ClearDisplay();
					ShowInfoUI(false);
					ShowEffUI(false);
					break;
				}

				SetScoreBoard(true);
				SetScoreBoard(false);

				// Only a substitution rebuilds the lineup names; a new batter just moves the
				// highlights in Apply.
				if (type == StateType.ChangePlayer)
				{
					InitPlayer(this.gameMgr.awayTeam, false);
					InitPlayer(this.gameMgr.homeTeam, true);
				}
				
				var baseData = Match.Instance.gameMgr.attackTeam.curBatter.playerBase;
				// A photo field equal to string.Empty gets a cleared, hidden panel instead of
				// Apply.
				if (baseData.playerData.playerPhoto.Equals(string.Empty))
				{
					ClearDisplay();
					ShowInfoUI(false);
					ShowEffUI(false);
				}
				else
				{
					Apply(baseData);
				}
				break;
			case StateType.TurnEnd:
				DeActiveEffect();
				SetScoreBoard(true);
				SetScoreBoard(false);
				break;
			case StateType.HomeRun:
				ShowInfoUI(false);
				ShowEffUI(true);
				ShowHREffect(Match.Instance.gameMgr.gameInfo.turnResult == TurnResult.Grandslam);
				break;

			case StateType.ChangeInning:
			case StateType.GameEnd:
				ClearDisplay();
				ShowInfoUI(false);
				ShowEffUI(false);
				break;
		}
	}

	public void OnUpdate(StateType type)
	{
	}

	public void OnExit(StateType type)
	{
	}
}
