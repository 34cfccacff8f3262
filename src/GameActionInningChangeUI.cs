/*
 * Builds the inning-change screen. It fills in both team panels, the score record, the indicator
 * for the coming half-inning and a row of cards for the batters due up next. OnEnter first decides
 * visibility through SetActive. Apply runs only when the screen ends up active, and it reads all
 * data fresh from Match.Instance.gameMgr on every call.
 */
using SmallCardItem = Card.SmallCardItem;
using UnityEngine;
using Match;
using Unit;
using Manage;

public class GameActionInningChangeUI : UIBase,IGameStateUI
{
    [System.Serializable]
    public class InningInfo
    {
        public UILabel label_Inning;
        public UISprite sprite_TopInning;
        public UISprite sprite_BotInning;

		/// <summary>
		/// Shows the half-inning that follows the current one. From the bottom of the 3rd it shows
		/// 4 with the top sprite; from the top of the 3rd it shows 3 with the bottom sprite.
		/// </summary>
		public void Apply(GameScore gameScore)
		{
			if (label_Inning != null) {
                UIUtil.SetLabel(label_Inning, gameScore.inningType == InningType.Bottom ? (gameScore.inning + 1) : (gameScore.inning));
			}
			if (sprite_TopInning != null) {
				UIUtil.SetActive(sprite_TopInning, gameScore.inningType == InningType.Bottom);
			}
			if (sprite_BotInning != null) {
				UIUtil.SetActive(sprite_BotInning, gameScore.inningType == InningType.Top);
			}			
		}
    }
	
	[System.Serializable]
	public class NextBatter
	{
		public GameObject object_CardRoot;
		public UILabel label_Record;

		public SmallCardItem smallCardItem { get; set; }
        /// <summary>
        /// In tutorial games the card is filled from the player's base data instead of the in-game
        /// Player.
        /// </summary>
        private bool isTutorial
        {
            get { return Match.Instance.gameMgr.isTutorial; }
        }

		/// <summary>
		/// Fills one upcoming-batter slot, creating its card on first use and refreshing it with
		/// the given player.
		/// </summary>
		public void Apply (Player player, GameObject goPrefab)
		{
			// The card is instantiated under object_CardRoot only once and is reused on later
			// calls.
			if (smallCardItem == null) {
				smallCardItem = UIUtil.GetPrefab<SmallCardItem>(object_CardRoot, goPrefab);
			}
			if (smallCardItem != null) {
                if (isTutorial)
                    smallCardItem.Apply(player.playerBase);
                else
				    smallCardItem.Apply(player);

				smallCardItem.SetConditionActive(true);
			}


			if ( label_Record != null )
			{
				int hit = player == null ? 0 : player.batterRec==null?0:player.batterRec.HIT;
                int ab = player == null ? 0 : player.batterRec == null ? 0 : player.batterRec.AB;
                // The label reads batting position, then localized string 910019, then hits over
                // at-bats. For batter_idx 0 with 2 hits in 3 at-bats it reads "1" + text +
                // "(2/3)".
                string str1 = string.Format("{0}{1}", player.lineupData.batter_idx + 1, Manage.Utility.GetString(910019));
                string str2 = string.Format("{0}({1}/{2})", str1, hit, ab);

                UIUtil.SetLabel(label_Record, str2);
			}


		}
	}

    #region Static UI

    [SerializeField]
	protected Unit.TeamInfoUI unit_Away;
	[SerializeField]
	protected Unit.TeamInfoUI	 unit_Home;
	[SerializeField]
	protected MatchScoreRecordUI		match_ScoreRec;

	[SerializeField]
	protected InningInfo inningInfos;
	[SerializeField]
	protected NextBatter[] nextBatters;
	[SerializeField]
	protected GameObject prefab_Card;
	
    #endregion

	private GameManager		gameMgr
	{
		get	{	return Match.Instance.gameMgr;	}
	}
	
	private GameScore		gameScore
	{
		get	{	return gameMgr.gameInfo.gameScore;	}
	}
	
	private Team			offenceTeam
	{
		get { return gameMgr.attackTeam;		}
	}
	
    /// <summary>
    /// After the change the team now fielding comes up to bat, so the defense team supplies the
    /// next batters.
    /// </summary>
    private Team nextOffenceTeam
    {
        get { return gameMgr.defenseTeam; }
    }

    private Team awayTeam 
    {
        get { return gameMgr.awayTeam; }
    }

    private Team homeTeam
    {
        get { return gameMgr.homeTeam; }
    }
	
	public void Apply()
	{
		if ( unit_Away != null )
		{
            unit_Away.Apply(awayTeam.teamInfo);
            unit_Away.SetTeamSubColorFromTeamID(awayTeam.teamInfo.teamID);
		}
		
		if ( unit_Home != null )
		{
            unit_Home.Apply(homeTeam.teamInfo);
            unit_Home.SetTeamSubColorFromTeamID(homeTeam.teamInfo.teamID);
		}
		
		if ( match_ScoreRec != null )
		{
			match_ScoreRec.Apply(gameScore);
		}

		if (inningInfos != null) {
			inningInfos.Apply(gameScore);
		}

		if (nextBatters != null && 0 < nextBatters.Length) {
			// Slots take consecutive batting-order positions starting at the defense team's
			// current one and wrap to 0 past BATTING_ORDER_MAX - 1. If the maximum were 9 and the
			// order stood at 8, three slots would show batters 8, 0 and 1.
			int curBatterOrder = nextOffenceTeam.curBattingOrder;
			for(int i=0; i<nextBatters.Length; i++) {
				nextBatters[i].Apply(nextOffenceTeam.batters[curBatterOrder], prefab_Card);
				curBatterOrder++;
				if (curBatterOrder > (GameDefine.BATTING_ORDER_MAX - 1)) {
					curBatterOrder = 0;
				}
			}
		}
	}

    #region IGameStateUI implementation
    public void OnEnter(StateType state)
    {
		SetActive(state);
		
		if (!isActive)
			return;

		Apply();
    }

    public void OnUpdate(StateType state) { }

    public void OnExit(StateType state) { }

    /// <summary>
    /// Visible only in the ChangeInning state and only when the game is not turn-versus; every
    /// other state hides it.
    /// </summary>
    public  void SetActive(StateType state)
    {
        bool isActive = false;
        switch (state)
        {
            case StateType.ChangeInning:
                isActive = !gameMgr.isTurnVersus;
                break;
        }
        SetActive(isActive);
    }
    #endregion
}
