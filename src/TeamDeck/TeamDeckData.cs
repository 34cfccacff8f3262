/*
 * Defines the deck data model. IDs holds the active deck uID for each group, Terms holds the
 * conditions a player must meet for a deck, and SearchInfo is the filter used to list decks. IDs
 * resolves each uID through TeamDeckTBL and sums the addStat values of the decks it points to.
 * TeamDeckData pairs one deck's grade, group, terms and stat bonuses with filter and sort helpers.
 */
namespace TeamDeck
{
	public struct IDs
	{
		public int yearID;
		public int teamID;
		public int kindID;
		public int enchantID;

		public IDs(int year, int team, int enchant, int kind)
		{
			yearID = year;
			teamID = team;
			kindID = enchant;
			enchantID = kind;
		}

		/// <summary>
		/// A slot counts as set only when it is positive; zero or a negative value means no deck.
		/// </summary>
		public bool isYearValid { get { return 0 < yearID; } }
		public bool isTeamValid { get { return 0 < teamID; } }
		public bool isKindValid { get { return 0 < kindID; } }
		public bool isEnchantValid { get { return 0 < enchantID; } }

		/// <summary>
		/// True when at least one slot is set.
		/// </summary>
		public bool isValid { get { return (isYearValid || isTeamValid || isKindValid || isEnchantValid); } }

		/// <summary>
		/// AI shares the year slot, so a deck of either type overwrites the other and both read
		/// back the same uID. Unknown types read 0.
		/// </summary>
		public int this[GroupType type]
		{
			get
			{
				switch (type)
				{
					case GroupType.Year: return yearID;
					case GroupType.Team: return teamID;
					case GroupType.PlayerKind: return kindID;
					case GroupType.Enchant: return enchantID;
					case GroupType.AI: return yearID;
				}

				return 0;
			}
		}

		public bool IsValid(GroupType type)
		{
			return (0 < this[type]);
		}

		/// <summary>
		/// Only positive uIDs are looked up, and an unknown one leaves every slot unchanged.
		/// Because IDs is a struct, these setters change only the instance they are called on, not
		/// copies held elsewhere.
		/// </summary>
		public void SetDeckID(int uID)
		{
			if (0 < uID)
				SetDeckID(TeamDeckTBL.GetData(uID));
		}

		public void SetDeckID(TeamDeckData data)
		{
			if (data != null)
				SetDeckID(data.groupType, data.uID);
		}

		public void SetDeckID(GroupType type, int uID)
		{
			switch (type)
			{
				case GroupType.Year: yearID = uID; break;
				case GroupType.Team: teamID = uID; break;
				case GroupType.PlayerKind: kindID = uID; break;
				case GroupType.Enchant: enchantID = uID; break;
				case GroupType.AI: yearID = uID; break;
			}
		}

		/// <summary>
		/// Sums one stat over the year, team, kind and enchant slots; an AI deck is counted through
		/// the year slot. Example: a year deck adding 3 and a team deck adding 2, with no other
		/// decks set, give 5.
		/// </summary>
		public int GetStatTotal(PlayerAddStat type)
		{
			int totalStat = 0;
			totalStat += GetStat(GroupType.Year, type);
			totalStat += GetStat(GroupType.Team, type);
			totalStat += GetStat(GroupType.PlayerKind, type);
			totalStat += GetStat(GroupType.Enchant, type);
			return totalStat;
		}

		public int GetStat(GroupType type, PlayerAddStat addType)
		{
			int currUID = this[type];
			if (0 < currUID)
			{
				TeamDeckData data = TeamDeckTBL.GetData(currUID);
				if (data != null)
					return data[addType];
			}

			return 0;
		}

		/// <summary>
		/// Index i of the array holds the total for PlayerAddStat value i.
		/// </summary>
		public int[] GetTotalStatsArray()
		{
			int[] arrStat = new int[(int)PlayerAddStat.Max];
			for (int i = 0; i < arrStat.Length; ++i)
				arrStat[i] = GetStatTotal((PlayerAddStat)i);

			return arrStat;
		}
	}
	
	public class Terms : ITermsInfo
	{
		public Terms()
		{
			//Nothing!
		}

		public int team { get; set; }
		public int kind { get; set; }
		public int year { get; set; }
		/// <summary>
		/// Returns enchant_min, so when a player's own Terms is checked, its enchant is compared
		/// through the lower bound.
		/// </summary>
		public int enchant { get { return enchant_min; } }
		public int enchant_min { get; set; }
		public int enchant_max { get; set; }
		public int position { get; set; }
		public int foreigner { get; set; }
		public int count { get; set; }

		public bool isYearJoker { get { return false; } }
		public bool isTeamJoker { get { return false; } }

		/// <summary>
		/// Type 1 sets position, 2 sets a foreigner flag normalized to 0 or 1, and 3 and 4 set the
		/// enchant bounds. Other codes are ignored.
		/// </summary>
		public void AddTerms(int type, int value)
		{
			switch (type)
			{
				case 1: position = value; break; //포지션
				case 2: foreigner = 0 < value ? 1 : 0; break; //용병 사용여부
				case 3: enchant_min = value; break; //강화단계 최소조건
				case 4: enchant_max = value; break; //강화단계 최대조건
			}
		}

		/// <summary>
		/// Each condition applies only when it is positive, so zero means no limit. Kind 99 accepts
		/// every kind except 1. The player's joker flags skip the team or year match. Example:
		/// enchant_min 3 and enchant_max 5 reject a player at enchant 6.
		/// </summary>
		public bool IsSatisfy(ITermsInfo playerInfo)
		{
			if (0 < team && false == playerInfo.isTeamJoker && playerInfo.team != team)
				return false;

			if (kind == 99)
			{
				if (playerInfo.kind == 1)
					return false;
			}
			else if (0 < kind && playerInfo.kind != kind)
				return false;

			if (0 < year && false == playerInfo.isYearJoker && playerInfo.year != year)
				return false;

			if (0 < enchant_min && playerInfo.enchant < enchant_min)
				return false;

			if (0 < enchant_max && playerInfo.enchant > enchant_max)
				return false;

			if (0 < position && playerInfo.position != position)
				return false;

			if (0 < foreigner && playerInfo.foreigner != foreigner)
				return false;

			return true;
		}

		public bool IsEnchantTerms()
		{
			if (0 < enchant_min) return true;
			if (0 < enchant_max) return true;

			return false;
		}
	};

	public class SearchInfo
	{
		/// <summary>
		/// Shared by all instances: InputYear widens the range, and ClearYear resets both bounds to
		/// 0.
		/// </summary>
		static public int minYear;
		static public int maxYear;

		//필터 검색용
		public GroupType groupType;
		public int team;
		public int yearStart;
		public int yearEnd;
		public Grade grade;

		//AI 전용
		public bool isNonTeam;

		public SearchInfo()
		{
			//Nothing!
		}

		public SearchInfo(GroupType _groupType, int _team, int _yearStart, int _yearEnd, Grade _grade, bool _nonTeam=false)
		{
			this.groupType = _groupType;
			this.team = _team;
			this.yearStart = _yearStart;
			this.yearEnd = _yearEnd;
			this.grade = _grade;
			this.isNonTeam = _nonTeam;
		}

		static public void ClearYear()
		{
			minYear = maxYear = 0;
		}

		/// <summary>
		/// Zero years are ignored, and 0 in either bound means unset. Example: inputs 2015, 0 and
		/// 2010 give minYear 2010 and maxYear 2015.
		/// </summary>
		static public void InputYear(int year)
		{
			if (year == 0)
				return;

			if (minYear == 0 || year < minYear)
				minYear = year;

			if (maxYear == 0 || maxYear < year)
				maxYear = year;
		}
	}
}

public class TeamDeckData
{
	public int uID;
	public int stringNo;
	public TeamDeck.GroupType groupType;
	public int orderNo;
	public TeamDeck.Grade deckGrade;
	public string deckIcon;
	public TeamDeck.Terms deckTerms;

	public int[] addStat;
	//유효한 덱인지여부
	public bool usableDeck;
	//총인원
	public int playerCount;

	public TeamDeckData()
	{
		deckTerms = new TeamDeck.Terms();
		addStat = new int[(int)PlayerAddStat.Max];
		usableDeck = false;
	}

	/// <summary>
	/// An out-of-range stat reads as 0, and writes to it are dropped.
	/// </summary>
	public int this[PlayerAddStat type]
	{
		get { return (null != addStat && (int)type < addStat.Length) ? addStat[(int)type] : 0; }
		set { if (null != addStat && (int)type < addStat.Length) addStat[(int)type] = value; }
	}

	/// <summary>
	/// The group must match. A negative team skips the team check. The year range applies only when
	/// both ends are positive, and Grade None skips the grade check.
	/// </summary>
	public bool IsSatisfy(TeamDeck.SearchInfo sInfo)
	{
		if (groupType != sInfo.groupType)
			return false;

		if (-1 < sInfo.team && deckTerms.team != sInfo.team)
			return false;

		if (0 < sInfo.yearStart && 0 < sInfo.yearEnd)
		{
			if (deckTerms.year < sInfo.yearStart)
				return false;

			if (deckTerms.year > sInfo.yearEnd)
				return false;
		}

		if (TeamDeck.Grade.None < sInfo.grade && deckGrade != sInfo.grade)
			return false;

		return true;
	}

	public bool IsEnchantTerms()
	{
		return deckTerms.IsEnchantTerms();
	}

	/// <summary>
	/// Orders ascending by grade, then terms year, then terms team, then uID, so two decks with
	/// different uIDs never compare equal.
	/// </summary>
	static public int Compare(TeamDeckData left, TeamDeckData right)
	{
		if (left.deckGrade > right.deckGrade) return 1;
		if (left.deckGrade < right.deckGrade) return -1;
		if (left.deckTerms.year > right.deckTerms.year) return 1;
		if (left.deckTerms.year < right.deckTerms.year) return -1;
		if (left.deckTerms.team > right.deckTerms.team) return 1;
		if (left.deckTerms.team < right.deckTerms.team) return -1;
		if (left.uID > right.uID) return 1;
		if (left.uID < right.uID) return -1;

		return 0;
	}

	/// <summary>
	/// Compares orderNo first; ties fall back to the grade-based Compare.
	/// </summary>
	static public int CompareOrderNumber(TeamDeckData left, TeamDeckData right)
	{
		if (left.orderNo > right.orderNo) return 1;
		if (left.orderNo < right.orderNo) return -1;

		//그레이드 비교
		return Compare(left, right);
	}
};
