using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Owned-card list; the backing List is presized so adding cards up to its capacity does not
/// reallocate.
/// </summary>
public class PlayerBaseList
{
	//-< 선수카드 목록 >---------------------------------
	//
	// 선수카드 목록
	// - 미리 일정량만큼 메모리를 할당해놓은 List형태
	//-------------------------------------------------------

	public List<PlayerBase> cards{get; private set;}
	public int cardCount { get { return cards.Count; } }
	public PlayerBase this[int index] { get { return cards[index]; } } 
	
	/// <summary>
	/// Capacity is never below CAPACITY (25); the default of MAX_COUNT (50) preallocates 50 slots,
	/// while passing 10 still yields 25.
	/// </summary>
	public PlayerBaseList(int capacity = MAX_COUNT)
	{
		// 최소 CAPACITY 이상은 메모리 할당
		cards = new List<PlayerBase>(Mathf.Max(CAPACITY, capacity));
	}

	public void Cleanup()
	{
		cards.Clear();
	}

	/// <summary>
	/// Returns null and adds nothing when the factory cannot build the card; uniqueID is only
	/// stamped after a successful build.
	/// </summary>
	public PlayerBase BuildCard(int uniqueID, int playerID, int enchant)
	{
		PlayerBase newInfo = PlayerFactory.BuildNewCard(playerID, enchant, 0);
		if(null == newInfo)
		{
			Debug.LogErrorFormat("[CARD] build is failed! ({0},{1},{2})", uniqueID, playerID, enchant);
			Debug.DebugBreak();
		    return null;
		}
		
		newInfo.uniqueID = uniqueID;
		cards.Add(newInfo);
        return newInfo;
	}
	
	/// <summary>
	/// When no card matches, this still returns the last card checked, not null, and an empty list
	/// gives null. Callers cannot tell "removed" from "not found" by the result alone.
	/// </summary>
	public PlayerBase RemoveCard(int uniqueID)
	{
		PlayerBase card = null;
		for(int i = 0; i < cards.Count; i++)
		{
			card = cards[i];
			if (card.uniqueID == uniqueID)
			{
				cards.Remove(card);		
				break;
			}
		}
		
		return card;
	}
		
	public PlayerBase FindCard(int uniqueID)
	{
		for(int i = 0; i < cards.Count; i++)
		{
			if(cards[i].uniqueID == uniqueID)
			{
				return cards[i];
			}			
		}
		
		return null;
	}

    /// <summary>
    /// Returns the first card with this playerID; several owned cards may share one playerID,
    /// unlike uniqueID.
    /// </summary>
    public PlayerBase FindCard2CardID(int playerID)
    {
        for (int i = 0; i < cards.Count; ++i)
        {
            if (cards[i].playerID == playerID)
            {
                return cards[i];
            }
        }

        return null;
    }

	// 검색 함수
	public delegate bool dgIsEqualCard(PlayerBase card);

	public List<PlayerBase> GetPlayers(dgIsEqualCard isEqualCard)
	{
		var list = new List<PlayerBase>(cards.Count);

		foreach(PlayerBase card in cards)
		{
			if (isEqualCard(card))
			{				
				list.Add(card);
			}
		}
		
		return list;
	}

	/// <summary>
	/// isInclude picks the side of the roster test: true keeps cards in the given roster, false
	/// keeps cards outside it.
	/// </summary>
	public List<PlayerBase> GetPlayers(dgIsEqualCard isEqualCard, int roster, bool isInclude = true)
	{
		var list = new List<PlayerBase>(cards.Count);

		foreach(PlayerBase card in cards)
		{
			if (isEqualCard(card) && isInclude == card.IsIncludeToRoster(roster))
			{				
				list.Add(card);
			}
		}
		
		return list;
	}

	// 타자와 투수 구분 없이 보유한 전체 선수
	public static bool IsPlayer(PlayerBase card)
    {
        return true;
    }

	// 타자
	public static bool IsBatter(PlayerBase card)
    {
        return !card.IsPitcher();
    }

	// 투수
	public static bool IsPitcher(PlayerBase card)
    {
        return card.IsPitcher();
    }

    // 타자와 투수 구분 없이 보유한 전체 선수 중에서 사용가능한 선수
    public static bool IsUsablePlayer(PlayerBase card)
    {
        return (0 < card.remainRecharter);
    }

    // 사용할 수 있는 타자
    public static bool IsUsableBatter(PlayerBase card)
    {
        return (0 < card.remainRecharter && !card.IsPitcher());
    }

    // 사용할 수 있는 투수
    public static bool IsUsablePitcher(PlayerBase card)
    {
        return (0 < card.remainRecharter && card.IsPitcher());
    }

	// 타자와 투수 구분 없이 로스터에 포함된 모든 선수
	public static bool IsRosterPlayer(PlayerBase card)
    {
		return (card.IsIncludeToRoster());
    }

	// 로스터에 포함된 타자
	public static bool IsRosterBatter(PlayerBase card)
    {
		return (card.IsIncludeToRoster() && !card.IsPitcher());
    }

	// 로스터에 포함된 투수
	public static bool IsRosterPitcher(PlayerBase card)
    {
		return (card.IsIncludeToRoster() && card.IsPitcher());
    }

    // 타자와 투수 구분 없이 로스터에 포함되지 않은 선수
    public static bool IsNonRostetPlayer(PlayerBase card)
    {
        return !(card.IsIncludeToRoster());
    }

    // 로스터에 포함되지 않은 타자
    public static bool IsNonRostetBatter(PlayerBase card)
    {
        return !(card.IsIncludeToRoster() || card.IsPitcher());
    }

    // 로스터에 포함되지 않은 투수
    public static bool IsNonRostetPitcher(PlayerBase card)
    {
        return !(card.IsIncludeToRoster()) && card.IsPitcher();
    }

	// 배터 자동편성에 활용되는 선수들 체크함드.
	public static bool IsUsableAutoOptimazerBatter(PlayerBase card)
	{
		if(card.isRentalCard == true)
		{
			// 임대 타자
			return (0 < card.remainRecharter && !card.IsPitcher());
		}
		else
		{
			// 카드 수급 타자
			return (!card.IsPitcher());
		}
	}

    // 피쳐 자동편성에 활용되는 선수들 체크함드.
    public static bool IsUsableAutoOptimazerPitcher(PlayerBase card)
    {
		if(card.isRentalCard == true)
		{
			// 임대 피쳐
			return (0 < card.remainRecharter && card.IsPitcher());
		}
		else
		{
			// 카드 수급 피쳐
			return (card.IsPitcher());
		}
    }

#region 상수

	public const int				MAX_COUNT = 50;
	/// <summary>
	/// Used as the lower bound on the initial list capacity in the constructor.
	/// </summary>
	public const int            	CAPACITY = 25;		// 카드 보유수의 절반이하 (회수율 고려.)
	
#endregion		

}
