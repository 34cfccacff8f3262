using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 선수 카드: a player card as the user holds it (table data plus enchant, training, equipment,
/// roster and condition), and the base every player on the field is made from.
/// </summary>
public class PlayerBase
{
	/// <summary>
	/// What is added to the table stats; each is one bit of a stat flag (Bit32Flag). A card counts
	/// training, enchant and equipment; a player in a match also counts deck, skill, buff and
	/// dynamic.
	/// </summary>
	public enum StatusCategory
	{
		Training = 0,
		Enchant,
		Equip,
		Deck,
		Skill,
		Buff,
		Dynamic,
		Uniform,

		Max
	}

	/// <summary>
	/// The same bits by the names the stat screens choose them with.
	/// </summary>
	public enum StatsOption
	{
		TRAINING = StatusCategory.Training,
		ENCHANT = StatusCategory.Enchant,
		EQUIP = StatusCategory.Equip,
		DECK = StatusCategory.Deck,
		SKILL = StatusCategory.Skill,
		BUFF = StatusCategory.Buff,
		DYNAMIC = StatusCategory.Dynamic,
	}

	/// <summary>
	/// 강화 누적 포인트: points gathered by failed enchants; at enchantMaxPoint the next enchant is
	/// sure to succeed.
	/// </summary>
	public static class Enchant
	{
		public const int enchantMaxPoint = 1000;

		public static float GetPercent(int point)
		{
			return point * 100f / enchantMaxPoint;
		}
	}

	/// <summary>
	/// The categories that count in this player's stats and overall.
	/// </summary>
	public class StatusFlag
	{
		int bits;
		readonly PlayerBase owner;

		public StatusFlag(PlayerBase owner, params StatusCategory[] categories)
		{
			this.owner = owner;
			foreach (StatusCategory category in categories)
				Add(category, true);
		}

		public void Add(StatusCategory category, bool active)
		{
			if (active)
				bits |= 1 << (int)category;
			else
				bits &= ~(1 << (int)category);
		}

		public Bit32Flag overallFlag { get { return new Bit32Flag(bits); } }
		public Bit32Flag statusFlag { get { return overallFlag; } }

		// The owner's overall as a pitcher or as a batter, with the categories set in flag.
		public int GetPitcherOverall(Bit32Flag flag) { return owner.GetOverall(true, flag); }
		public int GetBatterOverall(Bit32Flag flag) { return owner.GetOverall(false, flag); }

		public StatusFlag Clone(PlayerBase newOwner)
		{
			StatusFlag flag = new StatusFlag(newOwner);
			flag.bits = bits;
			return flag;
		}
	}

	/// <summary>
	/// 장비: the slots of the gear a player wears, and the sets among them.
	/// </summary>
	public class sEquipment
	{
		// 타자 장비 9종(11~19), 투수 장비 6종(21~26): a slot for each kind either wears.
		public const int slotCount = 9;

		public EquipUnit[] equips { get; private set; }
		public List<SetEquip> setEquips { get; private set; }

		public int count { get { return equips.Length; } }

		public sEquipment()
		{
			equips = new EquipUnit[slotCount];
			for (int i = 0; i < equips.Length; ++i)
				equips[i] = new EquipUnit();
			setEquips = new List<SetEquip>();
		}

		public EquipUnit Find(EquipType type)
		{
			for (int i = 0; i < equips.Length; ++i)
			{
				if (equips[i].isEquip && equips[i].equipData.enum_EquipType == type)
					return equips[i];
			}
			return null;
		}

		public int FindEmptySlot()
		{
			for (int i = 0; i < equips.Length; ++i)
			{
				if (!equips[i].isEquip)
					return i;
			}
			return -1;
		}

		public bool IsEmpty(int index)
		{
			return !equips[index].isEquip;
		}

		// 세트 장비 수: the pieces of the set worn.
		public int GetSetCount(int setID)
		{
			int count = 0;
			for (int i = 0; i < equips.Length; ++i)
			{
				if (equips[i].isEquip && equips[i].setID == setID)
					++count;
			}
			return count;
		}

		// 효과가 있는 세트 수: the sets worn with enough pieces for a step.
		public int GetSetCount()
		{
			int count = 0;
			List<int> setIDs = new List<int>();
			for (int i = 0; i < equips.Length; ++i)
			{
				int setID = equips[i].setID;
				if (!equips[i].isEquip || setID == 0 || setIDs.Contains(setID))
					continue;
				setIDs.Add(setID);
				if (GetSetEquip(setID) != null)
					++count;
			}
			return count;
		}

		// The set with the step its worn pieces reach; null while they reach none.
		public SetEquip GetSetEquip(int setID)
		{
			EquipSetUnit unit = EquipSetTBL.GetSetUnit(setID, GetSetCount(setID));
			return unit == null ? null : new SetEquip(setID, unit);
		}
		// 착용 중인 세트: the sets worn with pieces enough for a tier, each at the tier reached.
		public void RefreshSet()
		{
			setEquips.Clear();
			Dictionary<int, int> counts = new Dictionary<int, int>();
			for (int i = 0; i < equips.Length; ++i)
			{
				if (!equips[i].isEquip || !equips[i].isSetEquip)
					continue;
				int count;
				counts.TryGetValue(equips[i].setID, out count);
				counts[equips[i].setID] = count + 1;
			}
			foreach (KeyValuePair<int, int> set in counts)
			{
				EquipSetUnit unit = EquipSetTBL.GetSetUnit(set.Key, set.Value);
				if (unit != null)
					setEquips.Add(new SetEquip(set.Key, unit));
			}
		}

		public sEquipment Clone()
		{
			sEquipment clone = new sEquipment();
			for (int i = 0; i < equips.Length; ++i)
				clone.equips[i] = equips[i].Clone();
			clone.RefreshSet();
			return clone;
		}
	}

	// 재계약 최대 횟수
	private const int maxRecharter = 30;

	public PlayerBase(int uniqueID, int playerID)
		: this(uniqueID, PlayerTBL.GetData(playerID))
	{
	}

	public PlayerBase(int uniqueID, PlayerData playerData)
	{
		this.uniqueID = uniqueID;
		this.playerData = playerData;

		batterPosition = PlayerPosition.None;
		pitcherPosition = PlayerPosition.None;
		batterIndex = -1;
		pitcherIndex = -1;
		condition = ConditionState.Normal;
		staminaValue = 100f;
		staminaRate = 1f;

		trainingStatus = StatUnit.Build(playerData);
		enchantStatus = StatUnit.Build(playerData);
		buffStatus = StatUnit.Build(playerData);
		deckStatus = StatUnit.Build(playerData);
		dyncStatus = StatUnit.Build(playerData);
		skillStatus = StatUnit.Build(playerData);
		equipment = new sEquipment();
		playerStatus = new StatusFlag(this, StatusCategory.Training, StatusCategory.Enchant, StatusCategory.Equip);
	}

	//-< 테이블 데이터 >----------------------------------------
	public PlayerData playerData { get; private set; }

	public int playerID { get { return playerData.playerID; } }
	public int playerNO { get { return playerData.playerNO; } }
	public string name { get { return playerData.name; } }
	public int year { get { return playerData.year; } }
	public int teamNo { get { return playerData.teamNo; } }
	public int teamID { get { return playerData.teamID; } }
	public int cardKind { get { return playerData.kind; } }
	public int subKind { get { return playerData.subKind; } }
	public int liveOverall { get { return playerData.liveOverall; } }
	public string monthly { get { return playerData.monthly; } }
	public bool isMonthly { get { return !string.IsNullOrEmpty(playerData.monthly); } }
	public bool isSpecialMotion { get { return 0 < playerData.statSpecialID; } }

	public PlayerPosition mainPosition { get { return (PlayerPosition)playerData.mainPosition; } }
	public PlayerHand batterHand { get { return (PlayerHand)playerData.hand; } }
	public PlayerPitcherHand pitcherHand { get { return (PlayerPitcherHand)playerData.handPitch; } }

	public bool isPitcher { get { return IsPitcher(); } }

	public bool IsPitcher()
	{
		PlayerPosition pos = mainPosition;
		return pos == PlayerPosition.P || pos == PlayerPosition.SP || pos == PlayerPosition.RP || pos == PlayerPosition.CP;
	}

	// 던지는 손: a pitcher's arm by his pitching form, a fielder's by his hand code.
	public bool IsLeftThrowHand(bool asPitcher)
	{
		if (asPitcher)
			return pitcherHand == PlayerPitcherHand.L_Over || pitcherHand == PlayerPitcherHand.L_Side || pitcherHand == PlayerPitcherHand.L_Under;

		return batterHand == PlayerHand.LTRH || batterHand == PlayerHand.LTLH || batterHand == PlayerHand.LTBH;
	}

	//-< 카드 상태 >----------------------------------------
	public int uniqueID;
	public PlayerPosition batterPosition;
	public PlayerPosition pitcherPosition;
	public int batterIndex;
	public int pitcherIndex;

	// 지금 맡은 포지션: the lineup's batting position, else its pitching one, else the main one.
	public PlayerPosition position
	{
		get
		{
			if (PlayerPosition.None < batterPosition && batterPosition < PlayerPosition.Max)
				return batterPosition;
			if (PlayerPosition.None < pitcherPosition && pitcherPosition < PlayerPosition.Max)
				return pitcherPosition;
			return mainPosition;
		}
	}

	int enchant;
	public int playerEnchant
	{
		get { return enchant; }
		set { enchant = value; RefreshEnchantStatus(); }
	}
	public int playerEnchantPoint;
	public bool isEnchantSafeness { get { return Enchant.enchantMaxPoint <= playerEnchantPoint; } }

	public int trainingEXP;
	public int trainingPoint;
	public int playerLevel { get { return Manage.Utility.GetPlayerLevelByExp(cardKind, trainingEXP); } }

	public int remainRecharter;
	public bool isMaxRecharter { get { return maxRecharter <= remainRecharter; } }

	public int skillUID;
	public long price;
	public long ranking;	// PlayerRecRank: the record rankings packed four bits each
	public bool isLock;

	public ConditionState condition;
	public bool isGoodCard { get { return ConditionState.Good <= condition; } }

	public float staminaValue;
	public float staminaRate;
	// 스태미나 배율 (1000의 단위)
	public int staminaScaling { set { staminaRate = Mathf.Clamp01((float)(value / 1000d)); } }

	// 경기 중 투구 수
	public int pitchCount;

	public bool isRentalCard { get; set; }
	public void SetRentalState(byte state) { isRentalCard = 0 < state; }

	public bool isTraining { get; private set; }
	public void SetTrainingState(bool training) { isTraining = training; }

	// 착용 유니폼
	int uniformID;
	public void SetUniformState(int uniformID) { this.uniformID = uniformID; }

	//-< 로스터 >----------------------------------------
	int rosterBits;
	public Bit32Flag rosterFlag { get { return new Bit32Flag(rosterBits); } }

	// rosterNo 0 asks whether the card is in any roster.
	public bool IsIncludeToRoster(int rosterNo = 0)
	{
		if (rosterNo <= 0)
			return 0 != rosterBits;
		return 0 != (rosterBits & (1 << rosterNo));
	}

	public void OnActiveRoster(int rosterNo) { rosterBits |= 1 << rosterNo; }
	public void OnRemoveRoster(int rosterNo) { rosterBits &= ~(1 << rosterNo); }

	//-< 포지션 능력치 >----------------------------------------
	int[] positionStats;

	public void SetPositionStat(int[] stats) { positionStats = stats; }

	public int GetPositionStat(PlayerPosition pos)
	{
		if (pos <= PlayerPosition.None || PlayerPosition.Max <= pos)
			return 0;
		if (positionStats != null)
			return (int)pos < positionStats.Length ? positionStats[(int)pos] : 0;

		PlayerPositionData data = PlayerPositionTBL.GetData(playerID);
		return data == null ? 0 : data.position[(int)pos];
	}

	// 포지션 페널티: a position stat at the table's penalty value.
	public bool IsPanaltyPositionEx(PlayerPosition pos)
	{
		return GetPositionStat(pos) == (int)PlayerDefinePositionPenaltyTBL.GetData(PositionPenaltyType.PositionStat);
	}

	//-< 능력치 >----------------------------------------
	public StatUnit trainingStatus { get; private set; }
	public StatUnit enchantStatus { get; private set; }
	public StatUnit buffStatus { get; private set; }
	public StatUnit deckStatus { get; private set; }
	public StatUnit dyncStatus { get; private set; }
	public StatUnit skillStatus { get; private set; }
	public StatusFlag playerStatus { get; private set; }

	// 강화 능력치: the enchant table's additions at this enchant level.
	void RefreshEnchantStatus()
	{
		if (enchantStatus == null)
			return;
		enchantStatus.Reset();
		ManageEnchantStatUpData data = ManageEnchantStatUpTBL.GetData(cardKind, enchant);
		if (data == null)
			return;

		for (int i = 0; i < data.statEnchantPitcher.Length; ++i)
			enchantStatus.Set(PlayerAddStat.P_Stamina + i, data.statEnchantPitcher[i]);
		for (int i = 0; i < data.statEnchantBatter.Length; ++i)
			enchantStatus.Set(PlayerAddStat.B_LContact + i, data.statEnchantBatter[i]);
		for (int i = 0; i < data.statEnchatPitch.Length && i < (int)PitchType.Max; ++i)
		{
			if (data.statEnchatPitch[i] == null)
				continue;
			for (int k = 0; k < (int)PitcherStatType.Max; ++k)
				enchantStatus.Set((PitchType)i, PlayerAddStat.P_Control + k, data.statEnchatPitch[i].pitchStat[k]);
		}
	}

	IEnumerable<StatUnit> GetStatUnits(Bit32Flag flag)
	{
		if (flag[(int)StatusCategory.Training]) yield return trainingStatus;
		if (flag[(int)StatusCategory.Enchant]) yield return enchantStatus;
		if (flag[(int)StatusCategory.Deck]) yield return deckStatus;
		if (flag[(int)StatusCategory.Skill]) yield return skillStatus;
		if (flag[(int)StatusCategory.Buff]) yield return buffStatus;
		if (flag[(int)StatusCategory.Dynamic]) yield return dyncStatus;
	}

	static bool IsPitchStat(PlayerAddStat type)
	{
		return PlayerAddStat.P_Control <= type && type <= PlayerAddStat.P_Power;
	}

	// 테이블 능력치
	int GetTableStat(PlayerAddStat type)
	{
		if (type < PlayerAddStat.P_Control)
			return playerData.pitcherStat[(int)type - (int)PlayerAddStat.P_Stamina];
		if (PlayerAddStat.B_LContact <= type && type < PlayerAddStat.Max)
			return playerData.batterStat[(int)type - (int)PlayerAddStat.B_LContact];
		return 0;
	}

	// 장비 능력치
	int GetEquipStat(PlayerAddStat type)
	{
		int[] addStat = new int[(int)PlayerAddStat.Max];
		foreach (EquipUnit unit in equipment.equips)
		{
			if (!unit.isEquip || unit.equipData.addStat == null)
				continue;
			foreach (AddStatData stat in unit.equipData.addStat)
			{
				if (stat != null && stat.isValid)
					stat.ApplyToPlayer(ref addStat);
			}
		}
		return addStat[(int)type];
	}

	public int GetStat(PlayerAddStat type)
	{
		return GetStat(type, playerStatus.overallFlag);
	}

	// The stat with the additions of the categories set in flag. A pitch stat reads as the
	// average over the pitches the player has.
	public int GetStat(PlayerAddStat type, Bit32Flag flag)
	{
		if (IsPitchStat(type))
		{
			int total = 0, count = 0;
			for (int i = 0; i < (int)PitchType.Max; ++i)
			{
				if (!IsValidPitch((PitchType)i))
					continue;
				total += GetPitchStat((PitchType)i, type, flag);
				++count;
			}
			return count == 0 ? 0 : total / count;
		}

		int value = GetTableStat(type);
		foreach (StatUnit unit in GetStatUnits(flag))
			value += unit.Get(type);
		if (flag[(int)StatusCategory.Equip])
			value += GetEquipStat(type);
		return value;
	}

	// 컨택: the mean of the two contact stats.
	public int GetContactStat()
	{
		return (GetStat(PlayerAddStat.B_LContact) + GetStat(PlayerAddStat.B_RContact)) / 2;
	}

	//-< 구종 >----------------------------------------
	public int GetPitchID(PitchType type)
	{
		PlayerPitchStat pitch = playerData.pitchStat[(int)type];
		return pitch == null ? 0 : pitch.pitchID;
	}

	public bool IsValidPitch(PitchType type)
	{
		PlayerPitchStat pitch = playerData.pitchStat[(int)type];
		return pitch != null && pitch.isValid;
	}

	public int GetPitchStat(PitchType type, PlayerAddStat stat)
	{
		return GetPitchStat(type, stat, playerStatus.overallFlag);
	}

	int GetPitchStat(PitchType type, PlayerAddStat stat, Bit32Flag flag)
	{
		if (!IsValidPitch(type) || !IsPitchStat(stat))
			return 0;

		int value = playerData.pitchStat[(int)type].pitchStat[(int)stat - (int)PlayerAddStat.P_Control];
		foreach (StatUnit unit in GetStatUnits(flag))
			value += unit.Get(type, stat);
		if (flag[(int)StatusCategory.Equip])
			value += GetEquipStat(stat);
		return value;
	}

	// 구종 평균: the mean of the pitch's four stats.
	public int GetPitchAverage(PitchType type, Bit32Flag flag)
	{
		if (!IsValidPitch(type))
			return 0;
		int total = 0;
		for (PlayerAddStat stat = PlayerAddStat.P_Control; stat <= PlayerAddStat.P_Power; ++stat)
			total += GetPitchStat(type, stat, flag);
		return total / 4;
	}

	// 종합 능력치: the mean of seven stats, pitching ones for a pitcher, batting and fielding ones
	// for the rest (as the match's PlayerStatus reckons it).
	public int overall
	{
		get { return GetOverall(isPitcher, playerStatus.overallFlag); }
	}

	int GetOverall(bool asPitcher, Bit32Flag flag)
	{
		PlayerAddStat[] stats = asPitcher
			? new[] { PlayerAddStat.P_Recovery, PlayerAddStat.P_Spirits, PlayerAddStat.P_Stamina, PlayerAddStat.P_Power, PlayerAddStat.P_Movement, PlayerAddStat.P_Control, PlayerAddStat.P_Speed }
			: new[] { PlayerAddStat.B_LContact, PlayerAddStat.B_RContact, PlayerAddStat.B_Power, PlayerAddStat.B_Eye, PlayerAddStat.B_Speed, PlayerAddStat.B_Defense, PlayerAddStat.B_Throw };
		int total = 0;
		foreach (PlayerAddStat stat in stats)
			total += GetStat(stat, flag);
		return total / stats.Length;
	}

	//-< 장비 >----------------------------------------
	public sEquipment equipment { get; private set; }

	public int equipCount { get { return GetEquipList().Count; } }

	public List<EquipUnit> GetEquipList()
	{
		List<EquipUnit> list = new List<EquipUnit>();
		foreach (EquipUnit unit in equipment.equips)
		{
			if (unit.isEquip)
				list.Add(unit);
		}
		return list;
	}

	// The gear worn of that kind; an empty unit (isEquip false) when there is none, as the equip
	// screen reads it.
	public EquipUnit GetEquip(EquipType type)
	{
		return equipment.Find(type) ?? new EquipUnit();
	}

	// 장비 착용: the item goes into the slot of its kind, or the first empty one.
	public bool OnEquip(EquipType type, int itemID)
	{
		EquipUnit unit = equipment.Find(type);
		if (unit == null)
		{
			int slot = equipment.FindEmptySlot();
			if (slot < 0)
				return false;
			unit = equipment.equips[slot];
		}
		return Equip(unit, itemID);
	}

	public bool OnEquip(int slot, int itemID)
	{
		if (slot < 0 || equipment.count <= slot)
			return false;
		return Equip(equipment.equips[slot], itemID);
	}

	bool Equip(EquipUnit unit, int itemID)
	{
		ItemTBLData item = ItemTBL.GetData(itemID);
		unit.Set(itemID, item == null ? 0 : item.itemEffectValue);
		equipment.RefreshSet();
		return unit.isEquip;
	}

	public void OnUnEquip(EquipType type)
	{
		EquipUnit unit = equipment.Find(type);
		if (unit != null)
		{
			unit.Reset();
			equipment.RefreshSet();
		}
	}

	//-< 복사 >----------------------------------------
	public PlayerBase Clone()
	{
		PlayerBase clone = (PlayerBase)MemberwiseClone();
		clone.trainingStatus = CloneUnit(trainingStatus);
		clone.enchantStatus = CloneUnit(enchantStatus);
		clone.buffStatus = CloneUnit(buffStatus);
		clone.deckStatus = CloneUnit(deckStatus);
		clone.dyncStatus = CloneUnit(dyncStatus);
		clone.skillStatus = CloneUnit(skillStatus);
		clone.playerStatus = playerStatus.Clone(clone);
		clone.equipment = equipment.Clone();
		return clone;
	}

	static StatUnit CloneUnit(StatUnit unit)
	{
		if (unit == null)
			return null;
		StatUnit copy = new StatUnit();
		copy.stats = new int[unit.stats.Length];
		copy.pitchStats = new PlayerPitchStat[unit.pitchStats.Length];
		for (int i = 0; i < copy.pitchStats.Length; ++i)
			copy.pitchStats[i] = new PlayerPitchStat();
		copy.CopyTo(unit);
		return copy;
	}
}
