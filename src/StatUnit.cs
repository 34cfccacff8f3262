/*
 * Holds a player's stat values in two places. Most stats live in a flat int array indexed by
 * PlayerAddStat. Control, speed, movement and power are instead routed to one PlayerPitchStat per
 * pitch type, and reading one of them without a pitch type returns the floored average over valid
 * pitches. Build must create the arrays before any other method runs, because the default
 * constructor leaves both null. Every mutating call ends by invoking onRefresh, so listeners can
 * be notified several times for a single bulk change.
 */
using UnityEngine;

public class StatUnit
{
	public int[]				stats		= null;
	public PlayerPitchStat[]	pitchStats	= null;

	/// <summary>
	/// Invoked after each Set, Add, Reset and CopyTo. Nested calls each fire it, so Set(int)
	/// triggers it many times.
	/// </summary>
	public System.Action	onRefresh		= null;

	public StatUnit()
	{

	}

	/// <summary>
	/// Copies from the argument into this instance, not the other way round. Only indices present
	/// in both are written, so arrays of different lengths copy their common prefix.
	/// </summary>
	public void CopyTo(StatUnit statUnit)
	{
		for (int n = 0; n < statUnit.stats.Length; ++n) {
			if (n < stats.Length) {
				stats[n] = statUnit.stats[n];
			}
		}

		for (int n = 0; n < statUnit.pitchStats.Length; ++n) {
			if (n < pitchStats.Length) {
				pitchStats[n].pitchID = statUnit.pitchStats[n].pitchID;
				for (int k = 0; k < statUnit.pitchStats[n].pitchStat.Length; ++k) {
					if (k < pitchStats[n].pitchStat.Length) {
						pitchStats[n].pitchStat[k] = statUnit.pitchStats[n].pitchStat[k];
					}
				}
			}
		}

		OnRefresh();
	}

	public void Reset()
	{
		for (int n = 0; n < stats.Length; ++n) {
			stats[n] = 0;
		}

		for (int n = 0; n < pitchStats.Length; ++n) {
			pitchStats[n].Reset();
		}

		OnRefresh();
	}

	public void Set(PlayerAddStat type, int value)
	{
		// Pitching stats never land in stats[]. They are written to every pitch type through the
		// PitchType.Max overload.
		if (true == IsPitchingStat(type)) {
			Set(PitchType.Max, type, value);
		} else {
			stats[(int)type] = value;
		}

		OnRefresh();
	}

	public void Set(PitchType pitchType, PlayerAddStat type, int value)
	{
		// PitchType.Max means all pitch types, and the loop re-enters this method once per type,
		// each time firing onRefresh. Stat types outside the four pitching ones are ignored here.
		if (PitchType.Max == pitchType) {
			for (PitchType pitchType_ = PitchType.Pitch1; pitchType_ < PitchType.Max; ++pitchType_) {
				Set(pitchType_, type, value);
			}
		} else {
			switch (type)
			{
				case PlayerAddStat.P_Control:	pitchStats[(int)pitchType].control	= value;	break;
				case PlayerAddStat.P_Speed:		pitchStats[(int)pitchType].speed	= value;	break;
				case PlayerAddStat.P_Movement:	pitchStats[(int)pitchType].move		= value;	break;
				case PlayerAddStat.P_Power:		pitchStats[(int)pitchType].power	= value;	break;
			}
		}

		OnRefresh();
	}

	public void Set(int value)
	{
		for (int n = 0; n < (int)PlayerAddStat.Max; ++n) {
			Set((PlayerAddStat)n, value);
		}
	}


	public void Add(PlayerAddStat type, int value)
	{
		// Out-of-range types are ignored without firing onRefresh.
		if (stats.Length <= (int)type) {
			return;
		}

		if (true == IsPitchingStat(type)) {
			Add(PitchType.Max, type, value);
		} else {
			stats[(int)type] += value;
		}

		OnRefresh();
	}

	public void Add(PitchType pitchType, PlayerAddStat type, int value)
	{
		if (PitchType.Max == pitchType) {
			for (PitchType pitchType_ = PitchType.Pitch1; pitchType_ < PitchType.Max; ++pitchType_) {
				Add(pitchType_, type, value);
			}
		} else {
			switch (type)
			{
				// Reading through Get means an invalid pitch counts as 0, so adding 5 to it stores
				// 5 regardless of the field's previous value.
				case PlayerAddStat.P_Control:	pitchStats[(int)pitchType].control	= Get(pitchType, type) + value;		break;
				case PlayerAddStat.P_Speed:		pitchStats[(int)pitchType].speed	= Get(pitchType, type) + value;		break;
				case PlayerAddStat.P_Movement:	pitchStats[(int)pitchType].move		= Get(pitchType, type) + value;		break;
				case PlayerAddStat.P_Power:		pitchStats[(int)pitchType].power	= Get(pitchType, type) + value;		break;
			}
		}

		OnRefresh();
	}

	public void Add(int value)
	{
		for (int n = 0; n < (int)PlayerAddStat.Max; ++n) {
			Add((PlayerAddStat)n, value);
		}
	}



	public int Get(PlayerAddStat type)
	{
		// Returns -1 for an out-of-range type. Pitching types return the average computed by
		// GetPitchStat.
		if (stats.Length <= (int)type) {
			return -1;
		}

		if (true == IsPitchingStat(type)) {
			return GetPitchStat(type);
		}

		return stats[(int)type];
	}

	public int Get(PitchType pitchType)
	{
		if (pitchStats.Length <= (int)pitchType) {
			return -1;
		}

		// Invalid pitch slots report 0, and valid ones report the slot's average.
		return (false == pitchStats[(int)pitchType].isValid) ? 0 : pitchStats[(int)pitchType].average;
	}

	public int Get(PitchType pitchType, PlayerAddStat type)
	{
		// Both an out-of-range pitch type and an invalid slot return 0 here, whereas the other Get
		// overloads return -1 for a bad index.
		if (pitchStats.Length <= (int)pitchType) {
			return 0;
		}

		if (false == pitchStats[(int)pitchType].isValid) {
			return 0;
		}

		switch (type) {
			case PlayerAddStat.P_Control:		return pitchStats[(int)pitchType].control;
			case PlayerAddStat.P_Speed:			return pitchStats[(int)pitchType].speed;
			case PlayerAddStat.P_Movement:		return pitchStats[(int)pitchType].move;
			case PlayerAddStat.P_Power:			return pitchStats[(int)pitchType].power;
		}

		return 0;
	}

	private bool IsPitchingStat(PlayerAddStat type)
	{
		switch (type)
		{
			case PlayerAddStat.P_Control:
			case PlayerAddStat.P_Speed:
			case PlayerAddStat.P_Movement:
			case PlayerAddStat.P_Power:
				return true;
		}

		return false;
	}

	private int GetPitchStat(PlayerAddStat type)
	{
		int sum		= 0;
		int count	= 0;

		for (int n = 0; n < pitchStats.Length; ++n) {
			if (false == pitchStats[n].isValid) {
				continue;
			}

			sum += Get((PitchType)n, type);
			count += 1;
		}

		// Checking sum rather than count avoids dividing by zero when no pitch is valid. With
		// control 61 and 70 on two valid pitches, the result is floor(131 / 2) = 65.
		return (0 != sum) ? Mathf.FloorToInt((float)sum / count) : 0;
	}

	private void OnRefresh()
	{
		if (null != onRefresh) {
			onRefresh();
		}
	}

	public static StatUnit Build(PlayerData playerData)
	{
		// 값 유효성.
		if (null == playerData) {
			return null;
		}

		StatUnit statUnit = new StatUnit();

		// 최대 상태치 설정.
		statUnit.stats = new int[(int)PlayerAddStat.Max];

		// 투수 구종
		statUnit.pitchStats = new PlayerPitchStat[(int)PitchType.Max]; {
			for (int n = 0; n < statUnit.pitchStats.Length; ++n) {
				statUnit.pitchStats[n]			= new PlayerPitchStat();
				// Expects playerData.pitchStat to have at least PitchType.Max entries. Each slot
				// copies only its pitch ID and otherwise keeps the values of a new
				// PlayerPitchStat.
				statUnit.pitchStats[n].pitchID	= playerData.pitchStat[n].pitchID;
			}
		}

		return statUnit;
	}

	public static StatUnit Build(int[] pitchIDs)
	{
		// 값 유효성.
		if (null == pitchIDs) {
			return null;
		}
		if (0 >= pitchIDs.Length) {
			return null;
		}
		// Only an array of exactly eight pitch IDs is accepted.
		if (8 != pitchIDs.Length) {
			return null;
		}

		StatUnit statUnit = new StatUnit();

		// 최대 상태치 설정.
		statUnit.stats = new int[(int)PlayerAddStat.Max];

		// 투수 구종
		statUnit.pitchStats = new PlayerPitchStat[(int)PitchType.Max]; {
			for (int n = 0; n < statUnit.pitchStats.Length; ++n) {
				statUnit.pitchStats[n]			= new PlayerPitchStat();
				statUnit.pitchStats[n].pitchID	= pitchIDs[n];
			}
		}

		return statUnit;
	}
}
