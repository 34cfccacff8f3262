/*
 * Shows the situation panel of a simulated match: both teams' info and tips, the current batter
 * with their latest results in this half inning, the next batters, the current pitcher and a short
 * list of recent plays. OnEnter drives it from game states through OnNextBatter, OnChangePlayer,
 * OnTurnEnd or OnChangeInning, then always calls Refresh. Refresh rebuilds only when IsNeedRefresh
 * sees a change. Play rows come from a GameObjectPool under object_List, capped at four, and
 * grid_temp lays them out again after each change. A separate situation view popup is opened and
 * closed through uiSituation.
 */
using UnityEngine;
using System.Collections.Generic;

using Manage;
using Unit;
using Match;

public class MatchSimulSituationUI : UIBase, IGameStateUI {
	[SerializeField] private MatchPitcherSituationItem item_Pitcher = null;
	[SerializeField] private MatchBatterSituationItem item_Batter = null;
	[SerializeField] private MatchBatterSituationItem[] item_NextBatters = null;

	[SerializeField] private Unit.TeamInfoUI unit_OffenceInfo = null;
	[SerializeField] private GameSimulToolTipItem item_OffenceTips = null;
	[SerializeField] private Unit.TeamInfoUI unit_DefenceInfo = null;
	[SerializeField] private GameSimulToolTipItem item_DefenceTips = null;

	[SerializeField] private GameObject object_List = null;
	[SerializeField] private UIGrid grid_temp = null;	// 프리팹 위치 개선
	[SerializeField] private GameObject prefab_SituationItem = null;

	[SerializeField] private UILabel label_CurBatterResults = null;
	[SerializeField] private Unit.StringUIs unit_Strings = null;
	[SerializeField] private Animation ani_NextBatters = null;
	[SerializeField] private MatchSituationViewUI uiSituation = null;

	private GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	private GameSituation gameSituation { get { return gameMgr.gameSituation; } }
	private GameInfo gameInfo { get { return gameMgr.gameInfo; } }
	//---------------------------------------------------------------
	private Team offenceTeam { get { return gameMgr.attackTeam; } }
	private Team defenceTeam { get { return gameMgr.defenseTeam; } }
	private InningType curinningType { get; set; }
	private InningType inningType { get { return gameInfo.gameScore.inningType; } }
	private GameObjectPool goPool { get; set; }
	/// <summary>
	/// Stays false until the first AddSituation with bList runs InitSituation, and until then
	/// IsNeedRefresh always reports a change.
	/// </summary>
	private bool isInit { get; set; }

	/// <summary>
	/// curbatterPlayerID is updated by each ApplyBatter, and curGameScore only on ChangeInningEnd.
	/// IsNeedRefresh compares both with live game data.
	/// </summary>
	private int curbatterPlayerID { get; set; }
	private GameScore curGameScore { get; set; }

	//---------------------------------------------------------------
	public override void Init() {
		curinningType = inningType;
		goPool = GameObjectPool.MakeComponent(gameObject, prefab_SituationItem, 4, 1);

		uiSituation.onClickButton = OnExitSitualtionViewUI;	// To Close : Situation View UI
		uiSituation.Init();
		uiSituation.gameObject.SetActive(false);

		if (item_OffenceTips != null) {
			item_OffenceTips.Init();
		}
		if (item_DefenceTips != null) {
			item_DefenceTips.Init();
		}
		ApplyTeam();
		ApplyBatter();
		ApplyNextBatters();
		ApplyPitcher();
		SetStrings();
	}
	/// <summary>
	/// Skips base.SetActive when visibility already matches, because OnEnter calls SetActive on
	/// every state.
	/// </summary>
	public override void SetActive(bool value) {
		if (isActive == value) {
			return;
		}
		base.SetActive(value);
	}

	/// <summary>
	/// ApplyBatter records the new batter ID before AddSituation appends a row for the latest play
	/// of this half inning.
	/// </summary>
	public void OnNextBatter() {
		ApplyBatter();
		ApplyPitcher();
		AnimationPlay();
		AddSituation(true, false);
		RepositionSituation();
	}
	public void OnTurnEnd() {
		AddSituation(false, true);
	}
	public void OnChangeInning() {
		ApplyTeam();
		// Rows from the previous half inning are cleared before the new offence's batter, pitcher
		// and next batters are applied.
		ResetSituation();
		ApplyBatter();
		ApplyPitcher();
		ApplyNextBatters();
		RepositionSituation();
	}
	public void OnChangePlayer() {
		ApplyBatter();
		ApplyPitcher();
	}

	public void Refresh() {
		if (IsNeedRefresh() == false) {
			return;
		}

		ApplyTeam();
		ApplyBatter();
		ApplyNextBatters();
		ApplyPitcher();
		RefreshSituationUI();
	}

	void RefreshSituationUI()
	{
		// 재생
		ResetSituation();
		InitSituation();
		RepositionSituation();
	}

    // 진행사항(AB) 팝업
    public void OnOpenSituationViewUI()
    {
        uiSituation.SetActiveNoticeScroll(true);
        uiSituation.gameObject.SetActive(true);
    }

    // 진행사항(AB) 팝업닫기
    public void OnExitSitualtionViewUI(MatchSituationRecordUI.Record type)
    {
        // The record type argument is ignored, so any callback from the view closes it.
        uiSituation.gameObject.SetActive(false);
    }

    //---------------------------------------------------------------
    private void SetStrings() {
		StringUIs.SetLabel(unit_Strings, 0, 910064);
		StringUIs.SetLabel(unit_Strings, 1, 910063);
	}

	private void ApplyTeam() {
		// TeamInfo
		if (unit_OffenceInfo != null) {
			unit_OffenceInfo.Apply(offenceTeam.teamInfo);
			unit_OffenceInfo.SetUserNameColor(offenceTeam.isMyTeam ? CustomColor.Color_07 : CustomColor.Color_11);
		}
		if (unit_DefenceInfo != null) {
			unit_DefenceInfo.Apply(defenceTeam.teamInfo);
			unit_DefenceInfo.SetUserNameColor(defenceTeam.isMyTeam ? CustomColor.Color_07 : CustomColor.Color_11);
		}

		// Tips
		if (item_OffenceTips != null) {
			if (gameMgr.isAllStar) {
				item_OffenceTips.SetActive(false);
			} else {
				item_OffenceTips.SetActive(true);
				item_OffenceTips.Apply(offenceTeam);
			}
		}
		if (item_DefenceTips != null) {
			if (gameMgr.isAllStar) {
				item_DefenceTips.SetActive(false);
			} else {
				item_DefenceTips.SetActive(true);
				item_DefenceTips.Apply(defenceTeam);
			}
		}
	}
	private void ApplyBatter() {
		curbatterPlayerID = offenceTeam.curBatter.playerID;

		// Batter
		if (item_Batter != null) {
			item_Batter.Apply(offenceTeam.curBatter);
		}

		if (label_CurBatterResults != null) {
			int count = 0;
			string resultStr = null;
			// Walks plays from newest to oldest and prepends each one by the current batter in
			// this half inning, stopping after three. With matches A (newest) then B, resultStr
			// becomes "A, " and then "B, A, ". Trimming the last two characters leaves "B, A",
			// oldest first.
			for (int i = gameSituation.count - 1; i >= 0; i--) {
				if (gameSituation[i].playerID == offenceTeam.curBatter.playerID && gameSituation[i].inningType == inningType) {
					string result = gameSituation[i].situation.GetResultFromSituationType();
					resultStr = string.Format("{0}, {1}", result, resultStr);
					count++;
				}
				if (3 <= count) {
					break;
				}
			}
			if (string.IsNullOrEmpty(resultStr) == false) {
				resultStr = resultStr.Remove(resultStr.Length - 2, 2);
			}
			// A batter with no matching plays shows a dash.
			UIUtil.SetLabel(label_CurBatterResults, string.IsNullOrEmpty(resultStr) == false ? resultStr : "-");
		}
	}
	
	private void ApplyPitcher() {
		if (item_Pitcher != null) {
			item_Pitcher.Apply(defenceTeam.pitcher);
		}
	}
	public void ApplyNextBatters() {
		if (item_NextBatters == null) {
			return;
		}

		// Batting order indices run 0 to 8 and wrap. From order 7 with three next-batter items,
		// the items show batters 8, 0 and 1.
		int curBatterIndex = offenceTeam.curBattingOrder;
		for (int i = 0; i < item_NextBatters.Length; i++) {
			curBatterIndex++;
			if (8 < curBatterIndex) {
				curBatterIndex = 0;
			}
			if (item_NextBatters[i] != null) {
				item_NextBatters[i].Apply(offenceTeam.batters[curBatterIndex]);
			}
		}
		AnimationStop();
	}

	public void ResetSituation() {
		if (object_List == null || goPool == null) {
			return;
		}
		goPool.Remove(object_List);
	}
	private void InitSituation() {
		List<GameSituationInfo> list = gameSituation.GetListToInning(gameInfo.gameScore.inning, inningType);
		if (list != null) {
			// Adds up to the last three plays of this half inning, oldest first. With two plays, i
			// = 3 is skipped and rows for list[0] then list[1] are added.
			for (int i = 3; 0 < i; i--) {
				if ((list.Count - i) < 0) {
					continue;
				}
				ApplySituation(list[list.Count - i]);
			}
		}
	}
	private void ApplySituation(GameSituationInfo info) {
		// Substitution entries get no row, so they don't take one of the four visible slots.
		switch (info.situation) {
		case GameSituationType.CHANGE_IN:
		case GameSituationType.CHANGE_OUT:
			break;
		default:
			MatchSituationInfoUI ui = GetItem();
			if (ui == null) {
				return;
			}
			ui.Apply(info);
			ui.name = info.sequence.ToString();
			break;
		}
	}

	private void ApplySituationToView(GameSituationInfo info)
	{
		if (info == null || uiSituation == null)	return;
		// The view gets the whole gameSituation plus the full away and home team names, in English
		// when Config.isMLB is set and in Korean otherwise.
		uiSituation.Apply(gameSituation,
			Manage.Utility.GetTeamNameFromID(gameMgr.awayTeam.teamInfo.teamID, Config.isMLB ? UnitEnum.Language.ENG : UnitEnum.Language.KOR, UnitEnum.Length.Full),
			Manage.Utility.GetTeamNameFromID(gameMgr.homeTeam.teamInfo.teamID, Config.isMLB ? UnitEnum.Language.ENG : UnitEnum.Language.KOR, UnitEnum.Length.Full),
			true
			);
	}

	private MatchSituationInfoUI GetItem() {
		if (object_List == null || goPool == null) {
			return null;
		}
		// Keeps at most four rows. When four exist, the first child goes back to the pool before a
		// new row is added, so a fifth play drops the oldest row.
		if (4 <= object_List.transform.childCount) {
			goPool.Delete(object_List.transform.GetChild(0).gameObject);
		}

		GameObject go = goPool.AddChild(object_List);
		RepositionSituation();
		if (go == null) {
			return null;
		}

		return go.GetComponent<MatchSituationInfoUI>();
	}
	private void RepositionSituation() {
		if (grid_temp != null) {
			// Sets the flag and also calls Reposition directly, then marks the grid changed so the
			// new row positions are redrawn.
			grid_temp.repositionNow = true;
			grid_temp.Reposition();
			UIUtil.MarkAsChanged(grid_temp);
		}
	}
	public void AddSituation(bool bList, bool bView) {
		// The first call that asks for the list seeds up to three recent plays instead of
		// appending one. Calls with only bView skip this and go on below.
		if (isInit == false) {
			if (bList) {
				InitSituation();
				isInit = true;
				return;
			}
		}
		List<GameSituationInfo> list = gameSituation.GetListToInning(gameInfo.gameScore.inning, inningType);
		if (list != null) {
			if (bList) {
				ApplySituation(list[list.Count - 1]);
			}
			if (bView) {
				ApplySituationToView(list[list.Count - 1]);
			}
		}
		RepositionSituation();
	}
	private bool IsNeedRefresh() {
		// Reports a change until initialized, when the batter ID differs from the last
		// ApplyBatter, or when the half or inning differs from the score stored at
		// ChangeInningEnd.
		if (isInit == false) {
			return true;
		}
		if (curbatterPlayerID != offenceTeam.curBatter.playerID) {
			return true;
		}
		if (curGameScore != null) {
			if (gameInfo.gameScore.inningType != curGameScore.inningType) {
				return true;
			}
			if (gameInfo.gameScore.inning != curGameScore.inning) {
				return true;
			}
		}
		return false;
	}

	private void AnimationPlay() {
		if (ani_NextBatters != null) {
			ani_NextBatters.Play();
		}
	}
	private void AnimationStop() {
		if (ani_NextBatters != null) {
			ani_NextBatters.Stop();
			// Enabling the state at time zero and sampling poses the objects at the clip's first
			// frame. Disabling it afterwards keeps the animation from advancing until OnNextBatter
			// plays it.
			ani_NextBatters[ani_NextBatters.clip.name].time = 0f;
			ani_NextBatters[ani_NextBatters.clip.name].enabled = true;

			ani_NextBatters.Sample();
			ani_NextBatters[ani_NextBatters.clip.name].enabled = false;
		}
	}

	//---------------------------------------------------------------
	#region IGameStateUI Methods
	//---------------------------------------------------------------
	public void OnEnter(StateType state) {
		SetActive(state);

		switch (state) {
		case StateType.BatterAdmission:
			OnNextBatter();
			break;
		case StateType.ChangePlayer:
			OnChangePlayer();
			break;
		case StateType.TurnEnd:
			OnTurnEnd();
			break;
		case StateType.ChangeInningEnd:
			OnChangeInning();
			// Stored after OnChangeInning, so later Refresh calls compare against this inning.
			curGameScore = gameInfo.gameScore;
			break;
		default:
			if (isActive) {
				ApplyPitcher();
			}
			break;
		}

		// Runs after every state, but rebuilds only when IsNeedRefresh finds a change.
		Refresh();
	}
	public void OnUpdate(StateType state) {}
	public void OnExit(StateType state) {}
	public void SetActive(StateType state) {
		bool active = false;
		switch (state) {
		case StateType.PitcherAdmission:
		case StateType.BatterAdmission:
		case StateType.PlayerStatusView:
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
		case StateType.HomeRun:
		case StateType.Score:
			// Listed states show the panel only while the lineup view is off, matching the lineup
			// toggle in MatchSimulPlayUI. All other states hide it.
			active = !GameUISetting.isSimulLineup;
			break;
		default:
			break;
		}
		SetActive(active);
	}
	#endregion
}
