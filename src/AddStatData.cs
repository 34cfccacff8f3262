/*
 * Describes a single stat bonus as a type and an amount, and spreads it onto a player's stats,
 * either into an int array indexed by PlayerAddStat or through a StatUnit. Every operation first
 * requires isValid and then checks its target. On any rejection it logs an error and returns false
 * rather than throwing. ApplyToPlayer and Apply share the same type-to-slot mapping, in which one
 * bonus type can raise several slots at once. Add merges two bonuses of the same type before they
 * are applied.
 */
using UnityEngine;

/// <summary>
/// 어떠한 능력치가 얼마나 상승하는 지에 대한 데이터
/// </summary>
public class AddStatData
{
	public AddStatData(AddStatType type, int value)
	{
		statType = type;
		statValue = value;
	}

	public AddStatType	statType;
	public int			statValue;

	// 유효한 데이터인지
	public bool		isValid {
		get {
			// Valid only when the type lies above None and the value is positive, so every method
			// below rejects a zero or negative amount.
			return (AddStatType.None >= statType || 0 >= statValue) ? false : true;
		}
	}

	/// <summary>
	/// Only this instance's validity is checked, and the argument's value is added unchanged.
	/// Merging B_Power 3 with B_Power 4 leaves statValue at 7. A different type logs an error and
	/// leaves this value untouched.
	/// </summary>
	public bool 	Add(AddStatData addStat)
	{
		if (isValid == false) {
			Debug.LogErrorFormat("[AddStat] {0}.{1} isn't valid", statType.ToString(), statValue);
			return false;
		}

		if (addStat == null) {
			Debug.LogError("[AddStat] Add is failed");
			return false;
		}

		// 같은 타입만 가산 합니다.
		if (addStat.statType == statType) {
			statValue += addStat.statValue;
			return true;
		}

		Debug.LogErrorFormat("[AddStat] {0},{1} is error", statType.ToString(), statValue);

		return false;
	}

	/// <summary>
	/// 스탯 적용하기 - index는 PlayerAddStat 참조 ex) statType == [B_Power] -> addStat[index of B_Power] += statValue;
	/// </summary>
	/// <param name="addStat"></param>
	public bool 	ApplyToPlayer(ref int[] addStat)
	{
		if (isValid == false) {
			Debug.LogErrorFormat("[AddStat] {0}.{1} isn't valid", statType.ToString(), statValue);
			return false;
		}

		// The array must be sized exactly to PlayerAddStat.Max so every index written below is in
		// range. A shorter or longer array is rejected before anything is added.
		if (addStat == null || addStat.Length != (int)PlayerAddStat.Max) {
			Debug.LogError("[AddStat] apply is failed");
			return false;
		}

		switch (statType) {
			// 타대
			case AddStatType.B_Contact:
				// Contact has no single slot, so one B_Contact bonus of 3 adds 3 to both the left
				// and the right contact entries.
				addStat[(int)PlayerAddStat.B_LContact]	+= statValue;
				addStat[(int)PlayerAddStat.B_RContact]	+= statValue;
				break;
			case AddStatType.B_Power:
				addStat[(int)PlayerAddStat.B_Power]		+= statValue;
				break;
			case AddStatType.B_BattingEye:
				addStat[(int)PlayerAddStat.B_Eye]		+= statValue;	// 눈
				break;

			// 주루
			case AddStatType.C_Speed:
				// The C_ types write into the B_ prefixed slots of the array.
				addStat[(int)PlayerAddStat.B_Speed]		+= statValue;
				break;
			case AddStatType.C_Defense:
				addStat[(int)PlayerAddStat.B_Defense]	+= statValue;
				break;
			case AddStatType.C_Throw:					// 송구
				addStat[(int)PlayerAddStat.B_Throw]		+= statValue;
				break;

			// 투구
			case AddStatType.P_Control:
				addStat[(int)PlayerAddStat.P_Control]	+= statValue;
				break;
			case AddStatType.P_Movement:
				addStat[(int)PlayerAddStat.P_Movement]	+= statValue;
				break;
			case AddStatType.P_Power:
				addStat[(int)PlayerAddStat.P_Power]		+= statValue;
				break;
			case AddStatType.P_Speed:					// 구속
				addStat[(int)PlayerAddStat.P_Speed]		+= statValue;
				break;
			case AddStatType.P_Stamina:
				addStat[(int)PlayerAddStat.P_Stamina]	+= statValue;
				break;
			case AddStatType.P_Spirits:
				addStat[(int)PlayerAddStat.P_Spirits]	+= statValue;
				break;
			case AddStatType.P_Recovery:
				addStat[(int)PlayerAddStat.P_Recovery]	+= statValue;
				break;

			// Adds the same amount to each of the seven batting and fielding slots, so B_AllStat 5
			// adds 35 in total across them.
			case AddStatType.B_AllStat:
				{
					addStat[(int)PlayerAddStat.B_LContact]	+= statValue;
					addStat[(int)PlayerAddStat.B_RContact]	+= statValue;
					addStat[(int)PlayerAddStat.B_Power]		+= statValue;
					addStat[(int)PlayerAddStat.B_Eye]		+= statValue;	
					addStat[(int)PlayerAddStat.B_Speed]		+= statValue;
					addStat[(int)PlayerAddStat.B_Defense]	+= statValue;
					addStat[(int)PlayerAddStat.B_Throw]		+= statValue;
				}
				break;

			// Covers six pitching slots. P_Stamina is not among them and only changes through its
			// own type.
			case AddStatType.P_AllStat:
				addStat[(int)PlayerAddStat.P_Control]	+= statValue;
				addStat[(int)PlayerAddStat.P_Movement]	+= statValue;
				addStat[(int)PlayerAddStat.P_Power]		+= statValue;
				addStat[(int)PlayerAddStat.P_Speed]		+= statValue;
				addStat[(int)PlayerAddStat.P_Spirits]	+= statValue;
				addStat[(int)PlayerAddStat.P_Recovery]	+= statValue;
				break;

			// Any type not listed logs an error and returns false, leaving the array unchanged.
			default:
				Debug.LogErrorFormat("[AddStat] {0},{1} is error", statType.ToString(), statValue);
				return false;
		}

		return true;
	}

	// 스탯 유닛에 바로 적용.
	public bool 	Apply(StatUnit stat)
	{
		// Uses the same mapping as ApplyToPlayer, but each slot goes through StatUnit.Add. As a
		// result, pitching slots such as P_Control are raised on every pitch type of the unit, and
		// its onRefresh callback fires on each Add call.
		if (isValid == false) {
			Debug.LogErrorFormat("[AddStat] {0}.{1} isn't valid", statType.ToString(), statValue);
			return false;
		}

		if (stat == null) {
			Debug.LogError("[AddStat] apply is failed");
			return false;
		}

		switch (statType) {
			// 타대
			case AddStatType.B_Contact:
				{
					stat.Add(PlayerAddStat.B_LContact,	statValue);
					stat.Add(PlayerAddStat.B_RContact,	statValue);
				}
				break;
			case AddStatType.B_Power:
				stat.Add(PlayerAddStat.B_Power,		statValue);
				break;
			case AddStatType.B_BattingEye:
				stat.Add(PlayerAddStat.B_Eye,		statValue);	// 눈
				break;

			// 주루
			case AddStatType.C_Speed:
				stat.Add(PlayerAddStat.B_Speed,		statValue);
				break;
			case AddStatType.C_Defense:
				stat.Add(PlayerAddStat.B_Defense,	statValue);
				break;
			case AddStatType.C_Throw:					// 송구
				stat.Add(PlayerAddStat.B_Throw,		statValue);
				break;

			// 투구
			case AddStatType.P_Control:
				stat.Add(PlayerAddStat.P_Control,	statValue);
				break;
			case AddStatType.P_Movement:
				stat.Add(PlayerAddStat.P_Movement,	statValue);
				break;
			case AddStatType.P_Power:
				stat.Add(PlayerAddStat.P_Power,	statValue);
				break;
			case AddStatType.P_Speed:					// 구속
				stat.Add(PlayerAddStat.P_Speed,		statValue);
				break;
			case AddStatType.P_Stamina:
				stat.Add(PlayerAddStat.P_Stamina,	statValue);
				break;
			case AddStatType.P_Spirits:
				stat.Add(PlayerAddStat.P_Spirits,	statValue);
				break;
			case AddStatType.P_Recovery:
				stat.Add(PlayerAddStat.P_Recovery,	statValue);
				break;

			case AddStatType.B_AllStat:
				{
					stat.Add(PlayerAddStat.B_LContact,	statValue);
					stat.Add(PlayerAddStat.B_RContact,	statValue);
					stat.Add(PlayerAddStat.B_Power,		statValue);
					stat.Add(PlayerAddStat.B_Eye,		statValue);	
					stat.Add(PlayerAddStat.B_Speed,		statValue);
					stat.Add(PlayerAddStat.B_Defense,	statValue);
					stat.Add(PlayerAddStat.B_Throw,		statValue);
				}
				break;

			case AddStatType.P_AllStat:
				stat.Add(PlayerAddStat.P_Control,	statValue);
				stat.Add(PlayerAddStat.P_Movement,	statValue);
				stat.Add(PlayerAddStat.P_Power,		statValue);
				stat.Add(PlayerAddStat.P_Speed,		statValue);
				stat.Add(PlayerAddStat.P_Spirits,	statValue);
				stat.Add(PlayerAddStat.P_Recovery,	statValue);
				break;

			default:
				Debug.LogErrorFormat("[AddStat] {0},{1} is error", statType.ToString(), statValue);
				return false;
		}

		return true;
	}

	/// <summary>
	/// Formats a valid bonus as "[B_Power] +5" for type B_Power and value 5. An invalid one prints
	/// a single dash.
	/// </summary>
	public string ToString()
	{
		if (isValid) {
			return string.Format("[{0}] +{1}", statType.ToString(), statValue);
		}

		return "-";
	}
}
