/*
 * Fills the middle panel of the match-start screen: a panel for each side, a timer, and the
 * stadium and info labels. Init must run first. It finds child objects by name and builds a
 * VersusMatchStartTeamInfo for each side it finds; a side whose child is missing stays null. Apply
 * fills both sides, then shows either the stadium group or the friendly layout, depending on the
 * given info's mode, while Refresh refills only the team panels. Team data comes from the
 * VersusManager singleton. Friendly matches read away and home teams from the current mode's
 * VersusInfo, and other modes read them from teamMgr.
 */
using System;
using UnityEngine;
using Random = System.Random;

public class VersusMatchMiddle : UIBase
{
	[SerializeField] private GameObject NormalGroup;
	[SerializeField] private UILabel label_Information;
	[SerializeField] private UILabel label_StadiumInfo;
	[SerializeField] private GameObject prefab_CardItem;

	public VersusMatchStartTeamInfo uiAwayTeam { get; private set; }
	public VersusMatchStartTeamInfo uiHomeTeam { get; private set; }

	public ControlTimerUI uiTimer { get; private set; }
 
	/// <summary>
	/// Resolved on every access, so it returns whatever the singleton instance is at call time.
	/// </summary>
	private VersusManager versusMgr { get { return Singleton<VersusManager>.Inst; } }

	#region Override Func
	public override void Init()
	{
		base.Init();

		// If this child isn't found, uiAwayTeam stays null, and ApplyTeamInfo then skips that side
		// and returns false.
		var awayTeam = GameObjectUtil.FindChildByName(gameObject, "AwayTeamInfo");
		if (null != awayTeam)
		{
			uiAwayTeam = new VersusMatchStartTeamInfo(awayTeam, prefab_CardItem);
		}

		var homeTeam = GameObjectUtil.FindChildByName(gameObject, "HomeTeamInfo");
		if (null != homeTeam)
		{
			uiHomeTeam = new VersusMatchStartTeamInfo(homeTeam, prefab_CardItem);
		}

		// The timer is initialized only when a ControlTimerUI component is found under a child of
		// that name.
		uiTimer = GameObjectUtil.FindChildComponentByName<ControlTimerUI>(transform, "ControlTimerUI");
		if (uiTimer != null)
		{
			uiTimer.Init();
		}

		UIUtil.SetLabel(label_Information, 912036);
	}
	#endregion
	
	public void HideTimer()
	{
		uiTimer.gameObject.SetActive(false);
	}

	public void Apply( VersusInfo vsInfo)
	{
		if (vsInfo == null )
		{
			Debug.LogError("[ERROR] VersusMatchTop Initalize  vsInfo NULL");
			return ;
		}
       
		// ApplyTeamInfo picks its data source by versusMgr.curModeType, while vsInfo.modeType only
		// decides which group below is shown.
		ApplyTeamInfo(uiAwayTeam, FieldType.Away);
		ApplyTeamInfo(uiHomeTeam, FieldType.Home);

		// Any non-Friendly mode shows NormalGroup with the stadium name, while Friendly hides
		// NormalGroup and both info labels.
		if (vsInfo.modeType != Versus.eModeType.Friendly)
		{
			NormalGroup.SetActive(true);
			ApplyNormalGroup();
		}
		else
		{
			NormalGroup.SetActive(false);
			ApplyFriendGroup();
		}
	}

	/// <summary>
	/// Only the team panels are refilled, so group visibility and the labels set by Apply stay as
	/// they were.
	/// </summary>
	public void Refresh()
	{
		ApplyTeamInfo(uiAwayTeam, FieldType.Away);
		ApplyTeamInfo(uiHomeTeam, FieldType.Home);
	}

	/// <summary>
	/// Returns false when the side's panel is missing or, outside friendly mode, when teamMgr has
	/// no team for that field. Both callers ignore the result.
	/// </summary>
	private bool ApplyTeamInfo(VersusMatchStartTeamInfo uiTeam, FieldType type)
	{
		if (uiTeam == null)
			return false;
		
		// Friendly matches use the Versus.MatchTeam overload and pass the field type in. Other
		// modes use the Match.TeamInfo overload, which takes the field type from the team itself.
		if (versusMgr.curModeType == Versus.eModeType.Friendly)
		{
			if (type == FieldType.Away )
				uiTeam.Apply(versusMgr.GetVersusInfo(versusMgr.curModeType).vsMatchInfo.awayTeam, type);
			else
				uiTeam.Apply(versusMgr.GetVersusInfo(versusMgr.curModeType).vsMatchInfo.homeTeam, type);
		}
		else
		{
			var team = versusMgr.matchDataMgr.teamMgr.GetTeam(type);
			if (team == null)
				return false;

			uiTeam.Apply(team, versusMgr.GetVersusInfo(versusMgr.curModeType));
		}

		return true;
	}

	private void ApplyNormalGroup()
	{
		// A stadium ID with no table entry makes GetStadiumName return null, and that null is
		// passed to the label.
		UIUtil.SetLabel(label_StadiumInfo, GetStadiumName(versusMgr.matchDataMgr.setInfo.stadiumID));

	}

	private void ApplyFriendGroup()
	{
		// label_Information was filled in Init, and friendly mode hides it along with the stadium
		// label.
		label_Information.gameObject.SetActive(false);
		label_StadiumInfo.gameObject.SetActive(false);
	}

	private string GetStadiumName(int stadiumID)
	{
		var stadiumData = Manage.Utility.GetStadiumData(stadiumID);
		if (stadiumData == null)
			return null;

		return stadiumData.name;
	}

	/// <summary>
	/// One side's panel: a player card built from the prefab under PlayerCard, plus the team info,
	/// field-type label and team color sprite, all found by child name when it is constructed.
	/// </summary>
	public class VersusMatchStartTeamInfo
	{
		private Unit.TeamInfoUI uiTeamInfo;
		private CardUI uiCardItem;
		private UILabel label_FieldType;
		private UISprite sprite_TeamColor;

		public GameObject gameObject { get; private set; }

		public Transform transform
		{
			get { return gameObject != null ? gameObject.transform : null; }
		}

		public VersusMatchStartTeamInfo(GameObject root, GameObject uiPrefab)
		{
			gameObject = root;

			var cardRoot = GameObjectUtil.FindChildByName(gameObject, "PlayerCard");
			if (null != cardRoot)
			{
				// The card is created only when a PlayerCard child exists; otherwise uiCardItem
				// stays null and both Apply overloads skip it.
				uiCardItem = UIUtil.GetPrefab<CardUI>(cardRoot, uiPrefab, false);
			}

			uiTeamInfo = GameObjectUtil.FindChildComponentByName<Unit.TeamInfoUI>(transform, "TeamGroup");
			label_FieldType = GameObjectUtil.FindChildComponentByName<UILabel>(transform, "Label_FieldType");
			sprite_TeamColor = GameObjectUtil.FindChildComponentByName<UISprite>(transform, "Sprite_TeamColor");
		}

		/// <summary>
		/// Friendly path: shows the team's pitcher, labels the side with the given fieldType, and
		/// converts teamID to a team number for the color lookup.
		/// </summary>
		public void Apply(Versus.MatchTeam vsInfo, FieldType fieldType)
		{
			if (uiCardItem != null)
				uiCardItem.Apply(vsInfo.pitcher);

			if (uiTeamInfo != null)
				uiTeamInfo.Apply(vsInfo);

			UIUtil.SetLabel(label_FieldType, GetFieldType(fieldType));

			int teamNo = Manage.Utility.GetTeamNoFromTeamID(vsInfo.teamID);
			SetTeamColor(teamNo);
		}

		/// <summary>
		/// Non-friendly path: shows the starting pitcher, and the field type and team number both
		/// come from teamInfo.
		/// </summary>
		public void Apply(Match.TeamInfo teamInfo, VersusInfo vsInfo)
		{
			if (uiCardItem != null)
				uiCardItem.Apply(teamInfo.startPitcher);

			if (uiTeamInfo != null)
				uiTeamInfo.Apply(teamInfo);

			UIUtil.SetLabel(label_FieldType, GetFieldType(teamInfo.fieldType));
			SetTeamColor(teamInfo.teamNo);
		}

		/// <summary>
		/// Away and Home map to strings from Manage.Utility.GetString, and any other value shows a
		/// dash.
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

		private UITexture SetTeamEmblem(UITexture ui, int teamID)
		{
			if (null == ui)
				return null;

			string emblem = null;
			var teamListData = Manage.Utility.GetTeamListData(teamID);
			if (teamListData != null)
				emblem = teamListData.teamEmblem;

			return UIUtil.SetTexture(ui, Manage.Utility.GetTeamEmblemTexture(emblem), false);
		}

		/// <summary>
		/// Two lookups: the team number gives a team group, and the group's main color id gives a
		/// color. A missing entry at either step leaves the sprite color unchanged.
		/// </summary>
		private void SetTeamColor(int teamNo)
		{
			var teamGroup = TeamGroupTBL.GetData(teamNo);
			if (teamGroup == null)
				return;

			var teamMainColor = TeamColorTBL.GetData(teamGroup.teamMainColorId);
			if (teamMainColor != null)
			{
				sprite_TeamColor.color = teamMainColor.color;
			}
		}
	}
}
