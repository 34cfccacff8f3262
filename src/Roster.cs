/*
 * Holds one numbered roster: its name, team deck ids, uniform item id and three fixed lineups of
 * slots. There are 11 pitcher slots, 14 batter slots in lineupBattersDHo and 15 in
 * lineupBattersDHx. ApplyLineup and AdjustLineup place players in slots; the slot class tells each
 * PlayerBase when it joins or leaves the roster. The Get methods read players back and write the
 * slot's index and position onto each PlayerBase, so a read also changes player state. Roster
 * numbers run from defRosterNo 1 to maxRosterNo 2.
 */
using System.Collections.Generic;
using UnityEngine;


public class Roster
{
	public Roster(int rosterNo)
	{
		this.rosterNo = rosterNo;
		this.rosterName = rosterNo.ToString();
		this.teamDeckIDs = new TeamDeck.IDs();
		this.uniformItemID = 0;
		this.lineupPitchers = new PlayerLineupInfo[11];
		// Each slot keeps its array index for life, so it can later be written to
		// PlayerBase.pitcherIndex or batterIndex.
		for (int i = 0; i < this.lineupPitchers.Length; ++i) this.lineupPitchers[i] = new PlayerLineupInfo(i);
		this.lineupBattersDHo = new PlayerLineupInfo[14];
		for (int i = 0; i < this.lineupBattersDHo.Length; ++i) this.lineupBattersDHo[i] = new PlayerLineupInfo(i);
		this.lineupBattersDHx = new PlayerLineupInfo[15];
		for (int i = 0; i < this.lineupBattersDHx.Length; ++i) this.lineupBattersDHx[i] = new PlayerLineupInfo(i);
	}

	public int rosterNo { get; private set; }

	public string rosterName { get; private set; }
	public bool isTeamDeckValid { get { return this.teamDeckIDs.isValid; } }
	public TeamDeck.IDs teamDeckIDs;
	public int uniformItemID { get; private set; }
	/// <summary>
	/// Any id above zero counts as a set uniform.
	/// </summary>
	public bool isTeamUniformValid { get { return (this.uniformItemID > 0) ? true : false; } }
	
	private PlayerLineupInfo[] lineupPitchers { get; set; }
	private PlayerLineupInfo[] lineupBattersDHo { get; set; }
	private PlayerLineupInfo[] lineupBattersDHx { get; set; }

	public void ApplyRosterName(string name)
	{
		this.rosterName = name;
	}

	public void ApplyTeamDeck(TeamDeck.IDs teamDeckIDs)
	{
		this.teamDeckIDs = teamDeckIDs;
	}

	public void ApplyTeamUniform(int uniformItemID)
	{
		this.uniformItemID = uniformItemID;
	}

	/// <summary>
	/// Pitcher positions go to the pitcher slots; every other position goes to one of the two
	/// batter arrays, chosen by isWithDH. An idx past the array's end is only logged.
	/// </summary>
	public void ApplyLineup(int idx, PlayerPosition pos, PlayerBase player, bool isWithDH)
	{
		PlayerLineupInfo[] lineup = null;
		switch (pos)
		{
		case PlayerPosition.P:
		case PlayerPosition.SP:
		case PlayerPosition.RP:
		case PlayerPosition.CP:	
			lineup = this.lineupPitchers; break;
		default:
			if (isWithDH) lineup = this.lineupBattersDHo;
			else lineup = this.lineupBattersDHx;
			break;
		}

		if (lineup != null && idx < lineup.Length)
		{
			// If the player already belongs to this roster, every slot in the chosen lineup
			// holding its uniqueID is cleared first. A player moved from slot 3 to slot 5 thus
			// ends up only in slot 5.
			if (player != null && player.IsIncludeToRoster(this.rosterNo))
			{
				for (int i = 0; i < lineup.Length; ++i)
				{
					if (lineup[i].uniqueID == player.uniqueID) lineup[i].Clear(this.rosterNo);
				}
			}
			lineup[idx].Apply(this.rosterNo, pos, player);
		}
		else
		{
			Debug.LogErrorFormat("[ROSTER({0})] player is error! ( {1}, {2}, {3}, DH.{4} )", this.rosterNo, (player != null ? player.playerID : 0), idx, pos, isWithDH);
		}
	}

	public void ClearLineup()
	{
		for (int i = 0; i < this.lineupPitchers.Length; ++i)
		{
			this.lineupPitchers[i].Clear(this.rosterNo);
		}
		for (int i = 0; i < this.lineupBattersDHo.Length; ++i)
		{
			this.lineupBattersDHo[i].Clear(this.rosterNo);
		}
		for (int i = 0; i < this.lineupBattersDHx.Length; ++i)
		{
			this.lineupBattersDHx[i].Clear(this.rosterNo);
		}
	}

	/// <summary>
	/// Puts player into every slot of all three lineups that holds uOrgID, keeping each slot's
	/// position. Empty slots report uniqueID 0, so a uOrgID of 0 matches them.
	/// </summary>
	public void AdjustLineup(int uOrgID, PlayerBase player)
	{
		for (int i = 0; i < this.lineupPitchers.Length; ++i)
		{
			if (this.lineupPitchers[i].uniqueID == uOrgID)
				this.lineupPitchers[i].Apply(this.rosterNo, player);
		}
		for (int i = 0; i < this.lineupBattersDHo.Length; ++i)
		{
			if (this.lineupBattersDHo[i].uniqueID == uOrgID)
				this.lineupBattersDHo[i].Apply(this.rosterNo, player);
		}
		for (int i = 0; i < this.lineupBattersDHx.Length; ++i)
		{
			if (this.lineupBattersDHx[i].uniqueID == uOrgID)
				this.lineupBattersDHx[i].Apply(this.rosterNo, player);
		}
	}

	public PlayerBase GetLineupPitcher(int uID)
	{
		// The lookup passes starter 0, so pitcher slot 0 keeps its batting index and other
		// pitchers lose theirs.
		return GetLineupPlayer(this.lineupPitchers, uID, true, 0);
	}

	public PlayerBase GetLineupBatter(int uID)
	{
		return GetLineupPlayer(this.lineupBattersDHo, uID, false, 0);
	}

	public PlayerBase GetLineupBatter(int uID, int starter)
	{
		return GetLineupPlayer(this.lineupBattersDHx, uID, false, starter);
	}

	private PlayerBase GetLineupPlayer(PlayerLineupInfo[] lineup, int uID, bool isPitcher, int starter)
	{
		for (int i = 0; i < lineup.Length; ++i)
		{
			if (lineup[i] != null && lineup[i].uniqueID == uID) return GetLineupPlayer(lineup[i], isPitcher, starter);
		}
		return null;
	}

	/// <summary>
	/// For a batter slot that is empty, has position None and a starter of 0 to 4, the player is
	/// taken from that pitcher slot. With starter 2 it is lineupPitchers[2]. When starter differs
	/// from the player's pitcherIndex, the other role's index is reset. A missing pitcher, or a
	/// missing player in a slot with a position, is logged and breaks into the debugger.
	/// </summary>
	private PlayerBase GetLineupPlayer(PlayerLineupInfo info, bool isPitcher, int starter)
	{
		if (info == null) return null;

		PlayerBase player = info.playerBase;
		if (player == null && isPitcher == false && info.position == PlayerPosition.None && (starter >= 0 && starter < 5))
		{
			player = this.lineupPitchers[starter].playerBase;
		}

		if (player != null)
		{
			if (isPitcher)
			{
				player.pitcherIndex = info.index;
				player.pitcherPosition = info.position;
				if (starter != player.pitcherIndex)
				{
					player.batterIndex = -1;
					player.batterPosition = PlayerPosition.None;
				}
			}
			else
			{
				player.batterIndex = info.index;
				player.batterPosition = info.position;
				if (starter != player.pitcherIndex)
				{
					player.pitcherIndex = -1;
					player.pitcherPosition = PlayerPosition.None;
				}
			}
		}
		else if (isPitcher == true || info.position != PlayerPosition.None)
		{
			Debug.LogErrorFormat("[ROESTER({0})] player isn't exitst! ({1}, {2}, {3})", this.rosterNo, info.index, info.position, (isPitcher ? "Pitcher" : "Batter"));
			Debug.DebugBreak();
		}

		return player;
	}

	public PlayerBase GetLineupPitcherByIndex(int index)
	{
		// Starter -1 never equals a filled pitcher index, so the returned pitcher always loses its
		// batting index and position.
		return GetLineupPlayer(this.lineupPitchers[index], true, -1);
	}

	public PlayerBase GetLineupBatterByIndex(int index)
	{
		return GetLineupPlayer(this.lineupBattersDHo[index], false, -1);
	}

	public PlayerBase GetLineupBatterByIndex(int index, int starter)
	{
		return GetLineupPlayer(this.lineupBattersDHx[index], false, starter);
	}

	public List<PlayerBase> GetLineupPitchers()
	{
		return GetLineupPlayers(this.lineupPitchers, true, -1);
	}

	public List<PlayerBase> GetLineupBatters()
	{
		return GetLineupPlayers(this.lineupBattersDHo, false, -1);
	}

	public List<PlayerBase> GetLineupBatters(int starter)
	{
		return GetLineupPlayers(this.lineupBattersDHx, false, starter);
	}

	private List<PlayerBase> GetLineupPlayers(PlayerLineupInfo[] lineup, bool isPitcher, int starter)
	{
		List<PlayerBase> players = new List<PlayerBase>(lineup.Length);
		for (int i = 0; i < lineup.Length; ++i)
		{
			PlayerBase player = GetLineupPlayer(lineup[i], isPitcher, starter);
			if (player != null) players.Add(player);
		}
		return players;
	}

	public List<PlayerBase> GetLineupPlayers()
	{
		return GetLineupPlayers(this.lineupBattersDHo, -1);
	}

	public List<PlayerBase> GetLineupPlayers(int starter)
	{
		return GetLineupPlayers(this.lineupBattersDHx, starter);
	}

	/// <summary>
	/// Pitchers come first; every pitcher slot is added, so an empty slot adds null. Batters whose
	/// pitcherIndex is a valid pitcher slot are skipped because they are already listed. Batters
	/// found only through the starter fallback are skipped too, because their own slot's playerBase
	/// is null.
	/// </summary>
	private List<PlayerBase> GetLineupPlayers(PlayerLineupInfo[] lineupBatters, int starter)
	{
		List<PlayerBase> players = new List<PlayerBase>(this.lineupPitchers.Length + lineupBatters.Length);
		for (int i = 0; i < this.lineupPitchers.Length; ++i)
		{
			players.Add(GetLineupPlayer(this.lineupPitchers[i], true, -1));
		}
		for (int i = 0; i < lineupBatters.Length; ++i)
		{
			PlayerBase batter = GetLineupPlayer(lineupBatters[i], false, starter);
			if (batter != null && lineupBatters[i] != null && lineupBatters[i].playerBase != null)
			{
				if (batter.pitcherIndex >= 0 && batter.pitcherIndex < this.lineupPitchers.Length) continue;
				players.Add(batter);
			}
		}
		return players;
	}
	
	public static int defRosterNo { get { return 1; } }
	public static int maxRosterNo { get { return 2; } }

	/// <summary>
	/// True when any roster number above the default, up to the maximum, is not yet in
	/// RosterManager. With the values here that means roster 2 is missing.
	/// </summary>
	public static bool IsAddable()
	{
		for (int i = defRosterNo + 1; i <= maxRosterNo; ++i)
		{
			if (Singleton<RosterManager>.Inst.IsValidRoster(i) == false) return true;
		}
		return false;
	}

	// -------------------------------------------------------------------------------
	// class PlayerLineupInfo
	// -------------------------------------------------------------------------------

	private class PlayerLineupInfo
	{
		public PlayerLineupInfo(int index)
		{
			this.index = index;
			this.position = PlayerPosition.None;
			this.playerBase = null;
		}

		public int index { get; private set; }
		public PlayerPosition position { get; private set; }
		public PlayerBase playerBase { get; private set; }

		public int uniqueID { get { return (playerBase != null ? playerBase.uniqueID : 0); } }

		/// <summary>
		/// The old occupant is told it left this roster before the new one is told it joined.
		/// Passing null empties the slot but still sets the position.
		/// </summary>
		public void Apply(int rosterNo, PlayerPosition pos, PlayerBase player)
		{
			if (this.playerBase != null)
			{
				this.playerBase.OnRemoveRoster(rosterNo);
			}
			this.position = pos;
			this.playerBase = player;
			if (this.playerBase != null)
			{
				this.playerBase.OnActiveRoster(rosterNo);
			}
		}

		public void Apply(int rosterNo, PlayerBase player)
		{
			this.Apply(rosterNo, this.position, player);
		}

		/// <summary>
		/// Position is kept, so AdjustLineup or a later Apply with only a player refills the slot
		/// with the same position.
		/// </summary>
		public void Clear(int rosterNo)
		{
			if (this.playerBase != null)
			{
				this.playerBase.OnRemoveRoster(rosterNo);
			}
			this.playerBase = null;
		}
	}

	// -------------------------------------------------------------------------------
	// class Utility
	// -------------------------------------------------------------------------------

	public static class Utility
	{
		public static int GetRosterRegister(string name)
		{
			// Reads the saved roster number for this key. It falls back to defRosterNo when no
			// value is saved or the saved roster no longer exists.
			int rosterNo = PlayerPrefs.GetInt(name, Roster.defRosterNo);
			return (Singleton<RosterManager>.Inst.IsValidRoster(rosterNo) ? rosterNo : Roster.defRosterNo);
		}
	}
}
