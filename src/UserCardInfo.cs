using System.Collections.Generic;


/// <summary>
/// 유저의 카드 정보
/// </summary>
public class UserCardInfo
{
    /// <summary>
    /// 사용 가능한 선수 카드 리스트
    /// </summary>
    private PlayerBaseList lstCards = new PlayerBaseList(200);

    public UserCardInfo()
    {}

    #region Property
    //-------------------------------------------------------------------------
    //-- [ Property ]
    /// <summary>
    /// 유저의 카드 리스트
    /// </summary>
    public PlayerBaseList cards
    {
        get { return lstCards; }
    }
    
    /// <summary>
    /// 유저의 카드 개수
    /// </summary>
    public int cardCount
    {
        get { return cards.cardCount; }
    }

    /// <summary>
    /// 유저의 카드 인벤토리의 최대 개수
    /// </summary>
    public int invenCount { get; private set; }    

    /// <summary>
    /// 카드 정보가 유효한지 여부
    /// </summary>
    public bool isValid { get { return (0 < this.invenCount) ? true : false; } }
    #endregion // Property

    #region // ####################  Interface
    //-------------------------------------------------------------------------
    //-- [ Interface ]
    /// <summary>
    /// 유저의 카드 정보 초기화/생성(주로 로그인 직후 호출된다)\n
    /// 인벤토리 수를 입력하지 않으면 의미가 없으므로 \n인벤토리 수가 입력되지 않으면 isValid는 항상 false이다
    /// </summary>
    public bool Initialize(int invenCount = 100)
    {
        // Clearing before setting the count means a second call (for example after a relogin)
        // never keeps cards from the previous session.
        this.cards.Cleanup();
        this.invenCount = invenCount;

        // A count of zero or less leaves the info invalid, so callers can test the return value
        // instead of reading isValid.
        return isValid;
    }

    /// <summary>
    /// 유저의 카드 정보를 제거한다
    /// </summary>
    public void Destroy()
    {
        this.cards.Cleanup();
        // Zeroing the count makes isValid false until Initialize is called again.
        this.invenCount = 0;
    }

    /// <summary>
    /// 유저의 카드 최대 보유량을 바꿔준다
    /// </summary>
    public void ResetInvenCount(int count)
    {
        UnityEngine.Debug.LogFormat("[CARD] inven count reset! ({0} > {1})", this.invenCount, count);
        // Only the limit changes here; cards already held are kept even when the new count is
        // below cardCount.
        this.invenCount = count;
    }

    /// <summary>
    /// 입력받은 카드 정보를 추가/수정해준다
    /// </summary>
    public PlayerBase BuildCard(int uniqueID, int playerID, int enchant)
    {
        // Returns whatever the list builds for this uniqueID; the summary says an existing card is
        // updated rather than duplicated.
        return this.cards.BuildCard(uniqueID, playerID, enchant);
    }

    /// <summary>
    /// UniqueID와 일치하는 카드 정보를 제거해준다
    /// </summary>
    public PlayerBase RemoveCard(int uniqueID)
    {
        // Returns the removed card so the caller can still read it after it leaves the inventory.
        return this.cards.RemoveCard(uniqueID);
    }

    /// <summary>
    /// UniqueID와 일치하는 카드 정보를 찾아 반환해준다(일치하는 정보가 없으면 NULL)
    /// </summary>
    public PlayerBase FindCard(int uniqueID)
    {
        return this.cards.FindCard(uniqueID);
    }

    /// <summary>
    /// PlayerID와 일치하는 카드 정보를 찾아 반환해준다(일치하는 정보가 없으면 NULL)
    /// </summary>
    /// <param name="playerID">PlayerID</param>
    public PlayerBase FindCard2CardID(int playerID)
    {
        return this.cards.FindCard2CardID(playerID);
    }

    /// <summary>
    /// 보유한 카드 중에 우리가 서비스하는 선수 카드들만 리스트로 반환해준다
    /// </summary>
    public List<PlayerBase> GetPlayers()
    {
        // All Get* methods build a new list from a predicate each call, so callers may modify the
        // result without touching the inventory.
        return this.cards.GetPlayers(PlayerBaseList.IsPlayer);
    }
    /// <summary>
    /// 보유한 카드 중에 우리가 서비스하는 선수 카드들 중에 타자들만 리스트로 반환해준다
    /// </summary>
    public List<PlayerBase> GetBatters()
    {
        return this.cards.GetPlayers(PlayerBaseList.IsBatter);
    }
    /// <summary>
    /// 보유한 카드 중에 우리가 서비스하는 선수 카드들 중에 투수들만 리스트로 반환해준다
    /// </summary>
    public List<PlayerBase> GetPitchers()
    {
        return this.cards.GetPlayers(PlayerBaseList.IsPitcher);
    }

    /// <summary>
    /// 보유한 카드 중에 사용 가능한 선수 카드들만 리스트로 반환해준다
    /// </summary>
    public List<PlayerBase> GetUsablePlayers()
    {
        // The Usable filters differ from the plain ones only by the predicate passed; role splits
        // (batter or pitcher) come from the same list.
        return this.cards.GetPlayers(PlayerBaseList.IsUsablePlayer);
    }
    /// <summary>
    /// 보유한 카드 중에 사용 가능한 선수 카드들 중에 타자들만 리스트로 반환해준다
    /// </summary>
    public List<PlayerBase> GetUsableBatters()
    {
        return this.cards.GetPlayers(PlayerBaseList.IsUsableBatter);
    }
    /// <summary>
    /// 보유한 카드 중에 사용 가능한 선수 카드들 중에 투수들만 리스트로 반환해준다
    /// </summary>
    public List<PlayerBase> GetUsablePitchers()
    {
        return this.cards.GetPlayers(PlayerBaseList.IsUsablePitcher);
    }

    /// <summary>
    /// 보유한 카드 중에 로스터에 포함된 선수 카드들만 리스트로 반환해준다
    /// </summary>
    public List<PlayerBase> GetRosterPlayers()
    {
        // These overloads without a roster argument use the list's own roster predicates rather
        // than a roster number.
        return this.cards.GetPlayers(PlayerBaseList.IsRosterPlayer);
    }
    /// <summary>
    /// 보유한 카드 중에 로스터에 포함된 선수 카드들 중에 타자들만 리스트로 반환해준다
    /// </summary>
    public List<PlayerBase> GetRosterBatters()
    {
        return this.cards.GetPlayers(PlayerBaseList.IsRosterBatter);
    }
    /// <summary>
    /// 보유한 카드 중에 로스터에 포함된 선수 카드들 중에 투수들만 리스트로 반환해준다
    /// </summary>
    public List<PlayerBase> GetRosterPitchers()
    {
        return this.cards.GetPlayers(PlayerBaseList.IsRosterPitcher);
    }

    /// <summary>
    /// 보유한 카드 중에 로스터에 포함되지 않은 선수 카드들만 리스트로 반환해준다
    /// </summary>
    public List<PlayerBase> GetNonRosterPlayers()
    {
        // The predicate names are used as declared in PlayerBaseList.
        return this.cards.GetPlayers(PlayerBaseList.IsNonRostetPlayer);
    }
    /// <summary>
    /// 보유한 카드 중에 로스터에 포함되지 않은 선수 카드들 중에 타자들만 리스트로 반환해준다
    /// </summary>
    public List<PlayerBase> GetNonRosterBatters()
    {
        return this.cards.GetPlayers(PlayerBaseList.IsNonRostetBatter);
    }
    /// <summary>
    /// 보유한 카드 중에 로스터에 포함되지 않은 선수 카드들 중에 투수들만 리스트로 반환해준다
    /// </summary>
    public List<PlayerBase> GetNonRosterPitchers()
    {
        return this.cards.GetPlayers(PlayerBaseList.IsNonRostetPitcher);
    }

    /// <summary>
    /// 입력된 로스터에 포함된 선수 카드들만 리스트로 반환해준다
    /// </summary>
    public List<PlayerBase> GetRosterPlayers(int roster)
    {
        // With a roster number, the flag selects membership: true keeps cards in that roster,
        // false keeps cards outside it.
        return this.cards.GetPlayers(PlayerBaseList.IsPlayer, roster, true);
    }
    /// <summary>
    /// 입력된 로스터에 포함된 선수 카드들 중에 타자들만 리스트로 반환해준다
    /// </summary>
    public List<PlayerBase> GetRosterBatters(int roster)
    {
        return this.cards.GetPlayers(PlayerBaseList.IsBatter, roster, true);
    }
    /// <summary>
    /// 입력된 로스터에 포함된 선수 카드들 중에 투수들만 리스트로 반환해준다
    /// </summary>
    public List<PlayerBase> GetRosterPitchers(int roster)
    {
        return this.cards.GetPlayers(PlayerBaseList.IsPitcher, roster, true);
    }

    /// <summary>
    /// 입력된 로스터에 포함되지 않은 선수 카드들만 리스트로 반환해준다
    /// </summary>
    public List<PlayerBase> GetNonRosterPlayers(int roster)
    {
        // Same predicate as GetRosterPlayers(int) with the flag flipped, so the two results split
        // the players by this roster.
        return this.cards.GetPlayers(PlayerBaseList.IsPlayer, roster, false);
    }
    /// <summary>
    /// 입력된 로스터에 포함되지 않은 선수 카드들 중에 타자들만 리스트로 반환해준다
    /// </summary>
    public List<PlayerBase> GetNonRosterBatters(int roster)
    {
        return this.cards.GetPlayers(PlayerBaseList.IsBatter, roster, false);
    }
    /// <summary>
    /// 입력된 로스터에 포함되지 않은 선수 카드들 중에 투수들만 리스트로 반환해준다
    /// </summary>
    public List<PlayerBase> GetNonRosterPitchers(int roster)
    {
        return this.cards.GetPlayers(PlayerBaseList.IsPitcher, roster, false);
    }
    #endregion // Interface
}
