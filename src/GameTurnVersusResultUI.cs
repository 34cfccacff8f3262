/*
 * Shows a match reward summary. Open activates the panel, and Apply plays a random BGM and then
 * fills three sections. The top holds the inning title and current half-inning score. The middle
 * holds the point gain and total, rank emblems, reward item, event marker and description, and the
 * bottom holds inning-change info. SetActive(StateType) never turns the panel on: it keeps the
 * current visibility in GameEnd and GameExit and hides it elsewhere, so only Open makes it
 * visible. Team and score data are read live from Match.Instance.gameMgr.
 */
using System;
using System.Text;
using Manage;
using UnityEngine;
using Match;
using TurnVersus;
using Utility = Manage.Utility;

public class GameTurnVersusResultUI : UIBase, IGameStateUI {
	#region SerializeField
	[SerializeField] private GameActionInningChangeUI item_InningInfo;
	#region TOP
	[SerializeField] private UILabel label_Title;
	[SerializeField] private UILabel label_Score;
	#endregion

	#region MID
	[SerializeField] private RewardSlot item_AddPoint;
	[SerializeField] private RewardSlot item_SumPoint;
	[SerializeField] private UISprite sprite_Rank;
	[SerializeField] private UISprite sprite_Rank_S;
	[SerializeField] private RewardSlot item_Reward;
	[SerializeField] private UILabel label_Desc;
	[SerializeField] private GameObject go_EventGroup;
	#endregion
	#endregion

	#region DataMember
	private GameManager gameMgr {
		get { return Match.Instance.gameMgr; }
	}

	private DataManager dataMgr {
		get { return Match.Instance.dataMgr; }
	}

	/// <summary>
	/// Yields the attacking team only when it is the local team, otherwise null.
	/// </summary>
	private Team myTeam {
		get { return gameMgr.attackTeam.isMyTeam ? gameMgr.attackTeam : null; }
	}

	private Team otherTeam {
		get { return gameMgr.defenseTeam.isMyTeam ? null : gameMgr.defenseTeam; }
	}

	private GameScore gameScore {
		get { return gameMgr.gameInfo.gameScore; }
	}

	private Action onEnd { get; set; }
	#endregion

	#region UIBase
	public void Apply(MatchReward reward) {
		if (reward == null) 
			return;
		AppSound.PlayRandomBGM();
		ApplyTop();
		ApplyMid(reward);
		ApplyBot();
	}

	private void ApplyTop() {
		if (label_Title != null)
			label_Title.SetLabel(GetTitle());
		if (label_Score != null)
			label_Score.SetLabel(GetScore());
	}

	private void ApplyMid(MatchReward reward) {
		if (item_AddPoint != null) {
			item_AddPoint.SetTitle(Utility.GetString((uint)910087));
			// Prefixes the gained points with a plus sign, so 25 becomes "+25".
			item_AddPoint.SetValue(string.Format("+{0}", reward.addActivePoint));
		}
		if (item_SumPoint != null) {
			item_SumPoint.SetTitle(Utility.GetString((uint)910088));
			item_SumPoint.SetValue(reward.sumActivePoint.ToString());
		}

		if (sprite_Rank != null) {
			// Both emblems derive from the accumulated total, not from the points just gained.
			sprite_Rank.SetGradeEmblemAtlas(TurnVersus.Utility.GetGradeIcon(reward.sumActivePoint), UnitEnum.IconSize.IconSize_64);
		}
		if (sprite_Rank_S != null) {
			sprite_Rank_S.SetGradeEmblemAtlas(TurnVersus.Utility.GetSubGradeIcon(reward.sumActivePoint), UnitEnum.IconSize.IconSize_64);
		}

		if (item_Reward != null) {
			item_Reward.SetTitle(Utility.GetString((uint)910089));
			// Without a valid reward item, SetValue is not called and the value label keeps its
			// previous text.
			if (reward.rewardItem.isValid)
				item_Reward.SetValue(Utility.GetItemName(reward.rewardItem));
			// The event group shows only for a positive eventRatio, and it is updated only when
			// item_Reward is assigned.
			UIUtil.SetActive(go_EventGroup, 0 < reward.eventRatio);
		}

		if (label_Desc != null) {
			label_Desc.SetLabel((uint)(reward.isMatchEnd ? 910334 : 910333));
		}
	}

	private void ApplyBot() {
		if(item_InningInfo != null) {
			item_InningInfo.Apply();
		}
	}
	#endregion

	#region Public

	#region Data
	/// <summary>
	/// Joins the inning number, two localized strings (the second chosen by half-inning) and the
	/// local team's name.
	/// </summary>
	private string GetTitle() {
		return string.Format("{0}{1}{2} {3}", gameScore.inning, 
												Utility.GetString((uint)910022), 
												Utility.GetString((uint)(gameScore.inningType == InningType.Top ? 910020 : 910021)),
												myTeam.teamInfo.teamName);
	}

	/// <summary>
	/// Both branches read the current inning and half, so the result equals GetInningScore(inning,
	/// inningType).
	/// </summary>
	private string GetScore() {
		var score = 0;
		if (gameScore.inningType == InningType.Top)
			score = gameScore.GetInningScore(gameScore.inning, InningType.Top);
		else 
			score = gameScore.GetInningScore(gameScore.inning, InningType.Bottom);
		return Utility.GetStringFormat((uint)910086, score);
	}
	#endregion

	#region Action
	/// <summary>
	/// A null reward leaves the panel untouched, neither shown nor filled.
	/// </summary>
	public void Open(MatchReward reward) {
		if (reward == null)
			return;
		SetActive(true);
		Apply(reward);
	}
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
	}


	public void OnUpdate(StateType state) {
	}


	public void OnExit(StateType state) {
	}

	/// <summary>
	/// GameEnd and GameExit pass the current visibility back unchanged; any other state hides the
	/// panel.
	/// </summary>
	public void SetActive(StateType state) {
		var isActive = false;
		switch (state) {
			case StateType.GameEnd:
			case StateType.GameExit:
				isActive = this.isActive;
				break;
		}
		SetActive(isActive);
	}
	#endregion

	#region Subclass
	/// <summary>
	/// Title and value label pair. An empty or null string hides the matching label instead of
	/// showing blank text.
	/// </summary>
	[Serializable]
	public class RewardSlot {
		public UILabel label_Title;
		public UILabel label_Value;

		#region getter & setter
		public void SetValue(string value) {
			if (label_Value != null) {
				if (string.IsNullOrEmpty(value) == true) {
					UIUtil.SetActive(label_Value, false);
					return;
				}
				UIUtil.SetActive(label_Value, true);
				label_Value.SetLabel(value);
			}
		}

		public void SetTitle(string title) {
			if (label_Title != null) {
				if (string.IsNullOrEmpty(title) == true) {
					UIUtil.SetActive(label_Title, false);
					return;
				}
				UIUtil.SetActive(label_Title, true);
				label_Title.SetLabel(title);
			}
		}
		#endregion
	}
	#endregion
}
