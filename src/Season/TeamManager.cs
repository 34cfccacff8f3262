/*
 * Holds a season's teams in one list and looks them up by team ID, ranking or seed number, each
 * lookup a linear scan that returns the first match or null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Season
{
	public class TeamManager
	{
		/// <summary>
		/// Capacity is at least 10, so passing 0 or a negative value still preallocates ten slots.
		/// </summary>
		public TeamManager (int capacity = 0)
		{
			// 등록 시 재할당 최소화
			teams = new List<Team>(Mathf.Max(10, capacity));
		}

		public List<Team> teams { get; private set; }
		public int teamCount { get { return teams.Count; } }

		public bool isValid { get { return (0 < teams.Count) ? true : false; } }


		public void Clear ()
		{
			teams.Clear();
		}
		public void AddTeam (Team team)
		{
			if (team == null) return;
			teams.Add(team);
		}
		public void RemoveTeam (Team team)
		{
			if (team == null) return;
			teams.Remove(team);
		}
		public Team FindTeam (int tID)
		{
			if (teams == null) return null;
			foreach (Team team in teams) {
				if (team.teamID == tID) return team;
			}
			return null;
		}
		public Team FindTeamByRank (int rank)
		{
			if (teams == null) return null;
			foreach (Team team in teams) {
				// When several teams share a ranking value, the one that comes first in list order
				// is returned.
				if (team.rankInfo.ranking == rank) return team;
			}
			return null;
		}
		public Team FindTeamBySeedNo (int seedNo)
		{
			if (teams == null) return null;
			foreach (Team team in teams) {
				if (team.seedNo == seedNo) return team;
			}
			return null;
		}
	}
}
