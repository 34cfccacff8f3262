/*
 * Displays the state of a season match in progress: series title, round, inning, score, the two
 * teams, the match mission, and an inter-league marker. Init builds a helper for each team panel
 * found under the root by child name, and Apply fills every section from the SeasonManager
 * singleton. ApplyTeamInfo records each team's league as a side effect. SetActiveInterLeagueInfo
 * then compares the two leagues, so it must run after both teams are applied. Refresh redraws only
 * the two team panels.
 */
using System;
using Unit;
using UnityEngine;

public class SeasonMatchPlayingStateUI : UIBase, SeasonStateInfoUI.IAction
{
	/// <summary>
	/// Wraps one team panel. Its labels, sprite and texture are found by child name in the
	/// constructor, and any that are missing are left null.
	/// </summary>
	public class SeasonMatchPlayingTeamInfo
	{
		private UILabel label_FieldType;

		private UILabel label_TeamName;

		private UISprite sprite_TeamColor;

		private UITexture texture_TeamLogo;

		public UnityEngine.GameObject gameObject
		{
			get;
			private set;
		}

		public UnityEngine.Transform transform
		{
			get
			{
				return (!(null != this.gameObject)) ? null : this.gameObject.transform;
			}
		}

		public SeasonMatchPlayingTeamInfo(UnityEngine.GameObject root)
		{
			this.gameObject = root;
			this.label_FieldType = GameObjectUtil.FindChildComponentByName<UILabel>(this.transform, "Label_FieldType");
			this.label_TeamName = GameObjectUtil.FindChildComponentByName<UILabel>(this.transform, "Label_TeamName");
			this.sprite_TeamColor = GameObjectUtil.FindChildComponentByName<UISprite>(this.transform, "Sprite_TeamColor");
			this.texture_TeamLogo = GameObjectUtil.FindChildComponentByName<UITexture>(this.transform, "Textrue_TeamLogo");
		}

		public void ApplyTeamInfo(Match.TeamInfo teamInfo)
		{
			UIUtil.SetLabel(this.label_FieldType, this.GetFieldType(teamInfo.fieldType), null);
			UIUtil.SetLabel(this.label_TeamName, Manage.Utility.GetTeamName((byte)teamInfo.teamNo, UnitEnum.Language.Korean, UnitEnum.Length.Full), null);
			this.SetTeamEmblem(this.texture_TeamLogo, teamInfo.teamID);
			this.SetTeamColor(teamInfo.teamNo);
		}

		/// <summary>
		/// Any field type other than Away or Home shows a dash.
		/// </summary>
		private string GetFieldType(FieldType eField)
		{
			switch (eField)
			{
			case FieldType.Away:
				return Manage.Utility.GetString(900412);
			case FieldType.Home:
				return Manage.Utility.GetString(900413);
			default:
				return "-";
			}
		}

		/// <summary>
		/// If the team is not in the team list, a null file name is passed to the emblem lookup.
		/// </summary>
		private UITexture SetTeamEmblem(UITexture ui, int teamID)
		{
			if (null == ui)
			{
				return null;
			}
			string emblemFilename = null;
			TeamListData teamListData = Manage.Utility.GetTeamListData(teamID);
			if (teamListData != null)
			{
				emblemFilename = teamListData.teamLogo_Temp02;
			}
			return UIUtil.SetTexture(ui, Manage.Utility.GetTeamEmblemTexture(emblemFilename), false);
		}

		private void SetTeamColor(int teamNo)
		{
			TeamGroupData teamGroupData = TeamGroupTBL.GetData(teamNo);
			TeamColorData teamColorData = TeamColorTBL.GetData(teamGroupData.teamMainColorId);
			if (teamColorData != null)
			{
				this.sprite_TeamColor.color = teamColorData.color;
			}
		}
	}

	[SerializeField]
	private UILabel label_SeasonTitle;

	[SerializeField]
	private UILabel label_ButtonName;

	[SerializeField]
	private UILabel label_RoundNumber;

	[SerializeField]
	private UILabel label_MatchInning;

	[SerializeField]
	private UILabel label_MatchScore;

	[SerializeField]
	private UILabel label_PlayingDesc;

	[SerializeField]
	private UnityEngine.GameObject go_InterLeagueInfo;

	[SerializeField]
	private UILabel label_InterLeague;

	[SerializeField]
	private SeasonMatchMissionUI uiMatchMission;

	/// <summary>
	/// League numbers filled in by ApplyTeamInfo. Both start at 0, so if neither team's league is
	/// found they compare equal and the inter-league marker stays hidden.
	/// </summary>
	private int awayTeamLeague;

	private int homeTeamLeague;

	private SeasonManager seasonMgr
	{
		get
		{
			return Singleton<SeasonManager>.Inst;
		}
	}

	public SeasonMatchPlayingStateUI.SeasonMatchPlayingTeamInfo uiAwayTeam
	{
		get;
		private set;
	}

	public SeasonMatchPlayingStateUI.SeasonMatchPlayingTeamInfo uiHomeTeam
	{
		get;
		private set;
	}

	public override void Init()
	{
		base.Init();
		UnityEngine.GameObject awayTeamRoot = GameObjectUtil.FindChildByName(base.gameObject, "AwayTeamInfo");
		if (null != awayTeamRoot)
		{
			this.uiAwayTeam = new SeasonMatchPlayingStateUI.SeasonMatchPlayingTeamInfo(awayTeamRoot);
		}
		UnityEngine.GameObject homeTeamRoot = GameObjectUtil.FindChildByName(base.gameObject, "HomeTeamInfo");
		if (null != homeTeamRoot)
		{
			this.uiHomeTeam = new SeasonMatchPlayingStateUI.SeasonMatchPlayingTeamInfo(homeTeamRoot);
		}
		this.SetDefaultUI();
	}

	public override void Clear()
	{
		base.Clear();
	}

	/// <summary>
	/// The inter-league label is filled only when its container exists.
	/// </summary>
	private void SetDefaultUI()
	{
		if (null != this.go_InterLeagueInfo)
		{
			UIUtil.SetLabel(this.label_InterLeague, 911022, null);
		}
		UIUtil.SetLabel(this.label_ButtonName, 911026, null);
		UIUtil.SetLabel(this.label_PlayingDesc, 911029, null);
	}

	public void Apply()
	{
		this.SetSeriesName(this.seasonMgr.seriesType);
		this.SetRoundNumber(this.seasonMgr.GetUserMatchNo());
		this.SetResumeInfo(this.seasonMgr.resumeInfo);
		this.ApplyTeamInfo(this.uiAwayTeam, FieldType.Away, this.seasonMgr);
		this.ApplyTeamInfo(this.uiHomeTeam, FieldType.Home, this.seasonMgr);
		this.SetActiveInterLeagueInfo();
		this.SetMatchMission();
	}

	/// <summary>
	/// Team panels only. It does not recompute the inter-league marker, even though the leagues may
	/// change here.
	/// </summary>
	public void Refresh()
	{
		this.ApplyTeamInfo(this.uiAwayTeam, FieldType.Away, this.seasonMgr);
		this.ApplyTeamInfo(this.uiHomeTeam, FieldType.Home, this.seasonMgr);
	}

	/// <summary>
	/// Reads team data from one of two sources. While a match is playing, teams come from the
	/// user's match record, and the league comes from the team group table. Otherwise they come
	/// from the match data team manager, and the league comes from the season team list. A false
	/// return means a lookup failed, and that side's league then keeps its previous value.
	/// </summary>
	private bool ApplyTeamInfo(SeasonMatchPlayingStateUI.SeasonMatchPlayingTeamInfo uiTeam, FieldType type, SeasonManager seasonMgr)
	{
		if (uiTeam == null)
		{
			return false;
		}
		if (seasonMgr.seasonInfo.isMatchPlaying)
		{
			Season.MatchPlay userMatchPlay = seasonMgr.GetUserMatchPlay();
			if (userMatchPlay == null)
			{
				return false;
			}
			Season.MatchInfo matchInfo = userMatchPlay.matchInfo;
			if (matchInfo == null)
			{
				return false;
			}
			Match.TeamInfo teamInfo = new Match.TeamInfo();
			teamInfo.fieldType = type;
			teamInfo.teamID = ((type != FieldType.Away) ? matchInfo.homeTeamID : matchInfo.awayTeamID);
			TeamListData teamListData = Manage.Utility.GetTeamListData(teamInfo.teamID);
			if (teamListData == null)
			{
				return false;
			}
			teamInfo.teamNo = teamListData.teamNo;
			// The panel is updated before the group lookup, so a missing group still shows the
			// team but returns false without updating the league.
			uiTeam.ApplyTeamInfo(teamInfo);
			TeamGroupData teamGroupData = TeamGroupTBL.GetData(teamInfo.teamNo);
			if (teamGroupData == null)
			{
				return false;
			}
			if (type == FieldType.Away)
			{
				this.awayTeamLeague = teamGroupData.teamLeague;
			}
			else
			{
				this.homeTeamLeague = teamGroupData.teamLeague;
			}
		}
		else
		{
			Match.TeamInfo matchTeam = seasonMgr.matchDataMgr.teamMgr.GetTeam(type);
			if (matchTeam == null)
			{
				return false;
			}
			uiTeam.ApplyTeamInfo(matchTeam);
			Season.Team seasonTeam = seasonMgr.teamMgr.FindTeam(matchTeam.teamID);
			if (seasonTeam != null)
			{
				if (type == FieldType.Away)
				{
					this.awayTeamLeague = seasonTeam.league;
				}
				else
				{
					this.homeTeamLeague = seasonTeam.league;
				}
			}
		}
		return true;
	}

	private void SetSeriesName(SeasonSeries series)
	{
		UIUtil.SetLabel(this.label_SeasonTitle, Season.App.Utility.GetSeasonSeriesName(series), null);
	}

	private void SetRoundNumber(int roundNo)
	{
		UIUtil.SetLabel(this.label_RoundNumber, Manage.Utility.GetStringFormat(911021, new object[]
		{
			roundNo
		}), null);
	}

	private void SetResumeInfo(Season.ResumeInfo info)
	{
		UIUtil.SetLabel(this.label_MatchInning, Season.App.Utility.GetSeasonInningTypeName(info.inning, info.inningType), null);
		// The score is shown as away first, then home; for example, 3 and 5 become "3:5".
		UIUtil.SetLabel(this.label_MatchScore, string.Format("{0}:{1}", info.awayScore, info.homeScore), null);
	}

	private void SetMatchMission()
	{
		this.uiMatchMission.Apply(this.seasonMgr.matchMission);
	}

	private void SetActiveInterLeagueInfo()
	{
		if (this.awayTeamLeague != this.homeTeamLeague)
		{
			UIUtil.SetActive(this.go_InterLeagueInfo, true);
		}
		else
		{
			UIUtil.SetActive(this.go_InterLeagueInfo, false);
		}
	}

	public void OnClickMatchMission()
	{
		SeasonMatchMissionBoxUI.Open(SeasonMatchMissionBoxUI.Type.View, this.seasonMgr.matchMission, this.seasonMgr.seasonLevel);
	}
}
