/*
 * Pre-inning panel shown in the MatchInfo state when dataMgr.isContinuGame is true. OnEnter then
 * calls Apply, which fills both team headers, the score record, the inning indicator, upcoming
 * batter cards and three labels. Apply hides the panel instead when the attacking team is not the
 * local team. The title and score describe the half-inning before the current one, the description
 * names the current half, and InningInfo shows the half after it. Each NextBatter slot creates its
 * card once and reuses it on later Apply calls.
 */
using SmallCardItem = Card.SmallCardItem;
using System;
using System.Text;
using Manage;
using Utility = Manage.Utility;
using UnityEngine;
using Unit;
using Match;

public class GameTurnVersusStartUI : UIBase, IGameStateUI {
	#region SerializeField
	[SerializeField] private TeamInfoUI unit_Away;		// 원정팀
	[SerializeField] private TeamInfoUI unit_Home;		// 홈팀
	[SerializeField] private MatchScoreRecordUI match_ScoreRec;
	[SerializeField] private InningInfo inningInfos;
	[SerializeField] private NextBatter[] nextBatters;
	[SerializeField] private GameObject prefab_Card;
	[SerializeField] private UILabel label_Title;
	[SerializeField] private UILabel label_Score;
	[SerializeField] private UILabel label_Desc;
	#endregion

	#region DataMember
	private GameManager gameMgr {
		get { return Match.Instance.gameMgr; }
	}

	private DataManager dataMgr {
		get { return Match.Instance.dataMgr; }
	}

	private Team offenceTeam {
		get { return gameMgr.attackTeam; }
	}

	private Team awayTeam {
		get { return gameMgr.awayTeam; }
	}

	private Team homeTeam {
		get { return gameMgr.homeTeam; }
	}

	private Team myTeam {
		get { return gameMgr.attackTeam.isMyTeam ? gameMgr.attackTeam : null; }
	}

	private Team otherTeam {
		get { return gameMgr.defenseTeam.isMyTeam ? null : gameMgr.defenseTeam; }
	}

	private GameScore gameScore {
		get { return gameMgr.gameInfo.gameScore; }
	}
	#endregion

	#region UIBase
	public void Apply() {
		// Only an attacking local team gets this panel. Otherwise it is hidden and nothing is
		// filled.
		if (myTeam == null) {
			SetActive(false);
			return;
		}
		if (unit_Away != null) {
			unit_Away.Apply(awayTeam.teamInfo);
			unit_Away.SetTeamSubColorFromTeamID(awayTeam.teamInfo.teamID, 0.4f);
		}
		if (unit_Home != null) {
			unit_Home.Apply(homeTeam.teamInfo);
			unit_Home.SetTeamSubColorFromTeamID(homeTeam.teamInfo.teamID, 0.4f);
		}

		if(match_ScoreRec != null) {
			match_ScoreRec.Apply(gameScore);
		}

		if(inningInfos != null) {
			inningInfos.Apply(gameScore);
		}

		if(nextBatters != null && 0 < nextBatters.Length) {
			// Walks the batting order from the current batter and wraps from index 8 back to 0.
			// For example, curBattingOrder 7 with three slots shows batters 7, 8 and 0.
			var idx = offenceTeam.curBattingOrder;
			for (int i = 0; i < nextBatters.Length; i++) {
				nextBatters[i].Apply(offenceTeam.batters[idx], prefab_Card);
				idx++;
				if (8 < idx)
					idx = 0;
			}
		}
		
		if (label_Title != null) {
			label_Title.SetLabel(GetTitle());
		}
		if(label_Score != null) {
			label_Score.SetLabel(GetScore());
		}
		if(label_Desc != null) {
			label_Desc.SetLabel(GetDesc());
		}
	}

	private string GetTitle() {
		// In a top half the title refers to the previous inning's bottom, so inning 5 Top gives 4,
		// with the half label opposite to GetDesc. The team named is the defending opponent.
		return string.Format("{0}{1}{2} {3}",
								gameScore.inningType == InningType.Top ? gameScore.inning - 1 : gameScore.inning,
								Utility.GetString((uint)910022),
								Utility.GetString((uint)(gameScore.inningType == InningType.Top ? 910021 : 910020)),
								otherTeam.teamInfo.teamName);
	}

	private string GetScore() {
		// Mirrors GetTitle: inning 5 Top reads the score of inning 4 Bottom, and inning 5 Bottom
		// reads inning 5 Top.
		var score = 0;
		if (gameScore.inningType == InningType.Top)
			score = gameScore.GetInningScore(gameScore.inning - 1, InningType.Bottom);
		else 
			score = gameScore.GetInningScore(gameScore.inning, InningType.Top);
		return Utility.GetStringFormat((uint)910086, score);
	}
	
	private string GetDesc() {
		return string.Format("{0}{1}{2} {3}", gameScore.inning, 
												Utility.GetString((uint)910022), 
												Utility.GetString((uint)(gameScore.inningType == InningType.Top ? 910020 : 910021)),
												Utility.GetString((uint)910332));
	}
	#endregion

	#region Public

	#region Make
	#endregion

	#region Action
	#endregion
	
	#endregion

	#region Private
	#endregion

	#region Game State UI
	public void OnEnter(StateType state) {
		SetActive(state);

		if (isActive == false) {
			return;
		}
		Apply();
	}


	public void OnUpdate(StateType state) {
	}


	public void OnExit(StateType state) {
	}

	/// <summary>
	/// Only MatchInfo can show this panel, and only when dataMgr.isContinuGame is true.
	/// </summary>
	public void SetActive(StateType state) {
		var isActive = false;
		switch (state) {
			case StateType.MatchInfo:
				isActive = dataMgr.isContinuGame;
				break;
		}
		SetActive(isActive);
	}
	#endregion

	#region Subclass
	[Serializable]
	public class InningInfo {
		public UILabel label_Inning;
		public UISprite sprite_TopInning;
		public UISprite sprite_BotInning;

		#region getter & setter
		/// <summary>
		/// Shows the half-inning after the current one. Inning 4 Bottom displays 5 with the top
		/// marker, and inning 4 Top displays 4 with the bottom marker.
		/// </summary>
		public void Apply(GameScore gameScore) {
			if (label_Inning != null) {
				label_Inning.SetLabel((gameScore.inningType == InningType.Bottom ? gameScore.inning + 1 : gameScore.inning).ToString());
			}
			if (sprite_TopInning != null) {
				UIUtil.SetActive(sprite_TopInning, gameScore.inningType == InningType.Bottom);
			}
			if (sprite_BotInning != null) {
				UIUtil.SetActive(sprite_BotInning, gameScore.inningType == InningType.Top);
			}
		}
		#endregion
	}

	[Serializable]
	public class NextBatter {
		public GameObject object_CardRoot;
		public UILabel label_Record;

		#region getter & setter
		public SmallCardItem smallCardItem { get; set; }
		public void Apply(Player player, GameObject goPrefab) {
			// Card
			if (smallCardItem == null) {
				// Instantiated from goPrefab under object_CardRoot only on first use; later calls
				// reuse the same card.
				smallCardItem = UIUtil.GetPrefab<SmallCardItem>(object_CardRoot, goPrefab);
			}

			if (smallCardItem != null) {
				smallCardItem.Apply(player);
				smallCardItem.SetConditionActive(true);
			}

			// Label
			if (label_Record != null) {
				// A missing player or batting record counts as zero at-bats and zero hits.
				var ab = player == null || player.batterRec == null ? 0 : player.batterRec.AB;
				var hit = player == null || player.batterRec == null ? 0 : player.batterRec.HIT;

				var limit = string.Format("{0}{1}", player.lineupData.batter_idx + 1, Utility.GetString((uint)910019));
				// Formats the lineup position (batter_idx + 1) with a localized suffix, then hits
				// over at-bats. For example, index 2 with 1 hit in 3 at-bats gives
				// "3<suffix>(1/3)".
				var value = string.Format("{0}({1}/{2})", limit, hit, ab);
				label_Record.SetLabel(value);
			}
		}
		#endregion
	}
	#endregion
}
