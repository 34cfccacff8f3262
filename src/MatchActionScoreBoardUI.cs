/*
 * Draws the match scoreboard: each team's symbol and score, the inning number and half, ball,
 * strike and out lamps, occupied bases and the current pitcher's pitch count. Apply redraws
 * everything when an active state is entered, while Refresh redraws only the inning and base
 * panels and is triggered through the "OnRefreshScoreBoard" delegate attached in Init. All values
 * are read live from gameMgr through the properties below. The board shows only in the play states
 * from PitchAndSteal through TurnEnd.
 */
using UnityEngine;
using UnitEnum;
using Match;

public class MatchActionScoreBoardUI : UIBase, IGameStateUI
{
	[System.Serializable]
	public class TeamScore
	{
		public Unit.TeamInfoUI unit_TeamInfo;
		public UILabel label_Score;

		/// <summary>
		/// A null team leaves both the symbol and the score label as they were.
		/// </summary>
		public void Apply(Team team, int score)
		{
			if (team == null)
			{
				return;
			}

			if (unit_TeamInfo != null)
			{
				// The symbol set is picked by Config.isKBO, and the same flag is passed as the
				// third argument.
				TeamSymbol teamSymbol = Config.isKBO ? TeamSymbol.TeamSymbol_A : TeamSymbol.TeamSymbol_B;
                bool isMlb = Config.isKBO;
                unit_TeamInfo.SetTeamSymbolFromTeamID(team.teamInfo.teamID, teamSymbol, isMlb);
                unit_TeamInfo.SetTeamSymbolColorFromTeamID(team.teamInfo.teamID);
                unit_TeamInfo.SetIsUserTeam(team.teamInfo.isUserTeam);
            }

			if (label_Score != null)
			{
				UIUtil.SetLabel(label_Score, score.ToString());
			}
		}

		public void Clear()
		{
            unit_TeamInfo = null;
			label_Score = null;
		}
	}

	[System.Serializable]
	public class InningInfo
	{
		public UISprite sprite_TopInning;
		public UISprite sprite_BotInning;
		public UILabel label_Inning;
		public UIToggle[] toggle_Balls;
		public UIToggle[] toggle_Strikes;
		public UIToggle[] toggle_Outs;

		/// <summary>
		/// The half drawn in Color_07 is the current one: a top inning gives Color_07 on the top
		/// sprite and Color_08 on the bottom, and the bottom half gives the reverse.
		/// </summary>
		public void Apply(int inning, bool bTopInning, int bCount, int sCount, int oCount)
		{
			if (label_Inning != null)
			{
				UIUtil.SetLabel(label_Inning, inning);
			}

			if (sprite_TopInning != null && sprite_BotInning != null)
			{
				UIUtil.SetColor(sprite_TopInning, bTopInning ? CustomColor.Color_07 : CustomColor.Color_08);
				UIUtil.SetColor(sprite_BotInning, bTopInning ? CustomColor.Color_08 : CustomColor.Color_07);
			}

			ApplyCount(ref toggle_Balls, bCount);
			ApplyCount(ref toggle_Strikes, sCount);
			ApplyCount(ref toggle_Outs, oCount);
		}

		/// <summary>
		/// Lights the first count toggles and clears the rest; with three toggles and a count of 2
		/// the result is on, on, off, a count of zero or less clears all, and a count above the
		/// length lights all.
		/// </summary>
		private void ApplyCount(ref UIToggle[] toggles, int count)
		{
			if (toggles == null)
			{
				return;
			}

			for (int i = 0; i < toggles.Length; ++i)
			{
				if (toggles[i] != null)
				{
					toggles[i].Set(i < count);
				}
			}
		}

        public void Clear()
        {
            sprite_TopInning = null;
            sprite_BotInning = null;
            label_Inning = null;
            toggle_Balls = null;
            toggle_Strikes = null;
            toggle_Outs = null;
        }
    }

	[System.Serializable]
	public class BaseInfo
	{
		public UILabel label_BallCount;
		public UIToggle[] toggle_Bases;

		/// <summary>
		/// Toggles 0, 1 and 2 stand for first, second and third base, so a set toggle_Bases needs
		/// at least three entries; the label shows whatever count is passed, which Apply fills with
		/// the pitch count.
		/// </summary>
		public void Apply(bool bFB, bool bSB, bool bTB, int ballCount)
		{		
			if (label_BallCount != null)
			{
				UIUtil.SetLabel(label_BallCount, ballCount.ToString());
			}

			if (toggle_Bases != null)
			{
				if (toggle_Bases[0] != null)
				{
					toggle_Bases[0].Set(bFB);
				}
				if (toggle_Bases[1] != null)
				{
					toggle_Bases[1].Set(bSB);
				}
				if (toggle_Bases[2] != null)
				{
					toggle_Bases[2].Set(bTB);
				}
			}
		}

        public void Clear()
        {
            label_BallCount = null;
            toggle_Bases = null;
        }
    }

	[SerializeField] private TeamScore item_AwayTeam;
	[SerializeField] private TeamScore item_HomeTeam;

	[SerializeField] private InningInfo item_Innings;
	[SerializeField] private BaseInfo item_Bases;


    private GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    private PlayerManager playerMgr { get { return gameMgr.playerMgr; } }
    private GameInfo gameInfo { get { return gameMgr.gameInfo; } }
    private GameScore gameScore { get { return gameMgr.gameInfo.gameScore; } }
    private Team awayTeam {  get { return gameMgr.awayTeam; } }
    private Team homeTeam { get { return gameMgr.homeTeam; } }
    /// <summary>
    /// Reads the defending team's pitcher at each access.
    /// </summary>
    private Player pitcher { get { return gameMgr.defenseTeam.pitcher; } }


    public override void Init()
	{
		base.Init();

        // The delegate calls the object[] overload of Refresh, which ignores its arguments.
        gameMgr.gameInterface.AttachDelegate("OnRefreshScoreBoard", Refresh);
    }

	/// <summary>
	/// Each nested panel drops its widget references before the panel itself is released.
	/// </summary>
	public override void Clear()
	{
		if (item_AwayTeam != null)
		{
			item_AwayTeam.Clear();
			item_AwayTeam = null;
		}

		if (item_HomeTeam != null)
		{
			item_HomeTeam.Clear();
			item_HomeTeam = null;
		}

		if (item_Innings != null)
		{
			item_Innings.Clear();
			item_Innings = null;
		}

		if (item_Bases != null)
		{
			item_Bases.Clear();
			item_Bases = null;
		}

		base.Clear();
	}

	/// <summary>
	/// Full redraw used on OnEnter; Refresh does not touch the team panels, so scores update only
	/// when Apply runs.
	/// </summary>
	public void Apply()
	{
		if (item_AwayTeam != null)
		{
			item_AwayTeam.Apply(awayTeam, gameScore.awayScore);
		}
		if (item_HomeTeam != null)
		{
			item_HomeTeam.Apply(homeTeam, gameScore.homeScore);
		}
		if (item_Innings != null)
		{
			bool isTopInning = gameScore.inningType == InningType.Top ? true : false;
			item_Innings.Apply(gameScore.inning, isTopInning, gameInfo.ballCount, gameInfo.strikeCount, gameInfo.outCount);
		}
		if (item_Bases != null)
		{
			playerMgr.IsEmptyRunner();

			// A base counts as occupied when the player manager returns a runner for that
			// position.
			item_Bases.Apply(
				playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B) != null ? true : false,
				playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B) != null ? true : false,
				playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B) != null ? true : false,
				pitcher.playerBase.pitchCount);
		}
    }


    /// <summary>
    /// Same inning and base drawing as Apply, leaving team symbols and scores untouched.
    /// </summary>
    public void Refresh()
    {
        if (item_Innings != null)
        {
            bool isTopInning = gameScore.inningType == InningType.Top ? true : false;
            item_Innings.Apply(gameScore.inning, isTopInning, gameInfo.ballCount, gameInfo.strikeCount, gameInfo.outCount);
        }
        if (item_Bases != null)
        {
            playerMgr.IsEmptyRunner();

            item_Bases.Apply(
                playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B) != null ? true : false,
                playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B) != null ? true : false,
                playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B) != null ? true : false,
                pitcher.playerBase.pitchCount);
        }
    }

    public void Refresh(object[] args)
    {
        Refresh();
    }

    /// <summary>
    /// Apply runs only when the new state leaves the board visible.
    /// </summary>
    public void OnEnter(StateType state)
    {
        SetActive(state);
        if (isActive == false)
        {
            return;
        }

        Apply();
    }

    public void OnUpdate(StateType state)
    {
    }

    public void OnExit(StateType state)
    {
    }

    public void SetActive(StateType state)
    {
        bool active = false;
        switch (state)
        {
        // Only these in-play states show the board; every other state hides it.
        case StateType.PitchAndSteal:
        case StateType.ThrowWait:
        case StateType.ThrowStart:
        case StateType.Throw:
        case StateType.Hit:
        case StateType.ThrowEnd:
        case StateType.Hold:
        case StateType.Control:
        case StateType.ControlEnd:
        case StateType.TurnEnd:
            active = true;
            break;
        }

        SetActive(active);
    }
}
