/*
 * Keeps Roster objects in creation order and finds them by rosterNo. BuildRoster refuses duplicate
 * numbers, and NextRoster steps through rosters in list order.
 */
using System.Collections.Generic;
using UnityEngine;

public class RosterList
{
	public RosterList(int capacity = 2)
	{
		// The capacity is never below 1.
		this.rosters = new List<Roster>(Mathf.Max(1, capacity));
	}

	public List<Roster> rosters { get; private set; }

	public int rosterCount { get { return this.rosters.Count; } }

	public Roster this[int index]
	{
		get { return this.rosters[index]; }
	}

	#region Common

	public void Cleanup()
	{
		this.rosters.Clear();
	}

	public bool IsValidRoster(int rosterNo)
	{
		return (this.FindRoster(rosterNo) != null);
	}

	#endregion

	#region Builder

	/// <summary>
	/// An existing number is logged and the existing roster is returned, so one number never
	/// appears twice.
	/// </summary>
	public Roster BuildRoster(int rosterNo)
	{
		Roster roster = this.FindRoster(rosterNo);
		if (roster != null)
		{
			Debug.LogErrorFormat("[ROSTER] roster({0}) is exists!", rosterNo);
			Debug.DebugBreak();
			return roster;
		}

		this.rosters.Add(roster = new Roster(rosterNo));
		Debug.LogFormat("[ROSTER] roster({0}) build is success!", rosterNo);
		return roster;
	}

	#endregion

	#region Function

	public Roster FindRoster(int rosterNo)
	{
		for (int i = 0; i < this.rosters.Count; ++i)
		{
			if (this.rosters[i].rosterNo == rosterNo) return this.rosters[i];
		}
		return null;
	}

	/// <summary>
	/// Moves past the matching roster. With rosters 1 and 2, NextRoster(2) wraps to roster 1, while
	/// NextRoster(2, false) returns null. An unknown number gives the first roster when rotating
	/// and null otherwise. With an empty list and isRotation true, the modulo by zero throws.
	/// </summary>
	public Roster NextRoster(int rosterNo, bool isRotation = true)
	{
		int i = 0;
		for (i = 0; i < this.rosters.Count; ++i)
		{
			if (this.rosters[i].rosterNo == rosterNo)
			{
				++i;
				break;
			}
		}
		if (isRotation == true) i %= this.rosters.Count;
		return (i < this.rosters.Count ? this.rosters[i] : null);
	}

	#endregion
}
