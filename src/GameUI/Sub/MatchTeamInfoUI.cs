/*
 * Extends the team info widget with two markers, one for the user's own team and one for the
 * attacking team. The markers are held in a serializable TeamMatch, so they can be assigned in the
 * inspector or found by child name.
 */
using System;
using UnityEngine;

using Match;

namespace GameUI.Sub
{
	#region // Class : TeamMatch

	[System.Serializable]
	public class TeamMatch
	{
		public GameObject go_IsUserTeam;
		public GameObject go_IsAttackTeam;
	}
	#endregion

	#region // Class : TeamScore

	[System.Serializable]
	public class TeamScore
	{
		public GameUI.MatchTeamInfoUI	game_MatchTeam;

		public UILabel	label_Score;
	}
	#endregion
}

namespace GameUI
{
	#region // Class : MatchTeamInfoUI
	public class MatchTeamInfoUI : Unit.TeamInfoUI
	{
		[SerializeField] protected GameUI.Sub.TeamMatch	teamMatch;

		/// <summary>
		/// Declared without override, so a call made through a Unit.TeamInfoUI reference runs only
		/// the base lookup and leaves the markers unset.
		/// </summary>
		public void FindUIs()
		{
			base.FindUIs();

			teamMatch.go_IsUserTeam		= GameObjectUtil.FindChildByName(this.gameObject, "Go_IsUserTeam");
			teamMatch.go_IsAttackTeam	= GameObjectUtil.FindChildByName(this.gameObject, "Go_IsAttackTeam");
		}



		/// <summary>
		/// The one-argument form always hides the attack marker.
		/// </summary>
		public void Apply(TeamInfo team)
		{
			base.Apply(team);

			SetIsUserTeam(team.isUserTeam);
			SetIsAttackTeam(false);
		}

		public void Apply(TeamInfo team, bool bAttackTeam)
		{
			base.Apply(team);

			SetIsUserTeam(team.isUserTeam);
			SetIsAttackTeam(bAttackTeam);
		}

		public void SetIsUserTeam(bool bUserTeam)
		{
			UIUtil.SetActive(teamMatch.go_IsUserTeam, bUserTeam);
		}

		public void SetIsAttackTeam(bool bAttackTeam)
		{
			UIUtil.SetActive(teamMatch.go_IsAttackTeam, bAttackTeam);
		}
	}
	#endregion
}
