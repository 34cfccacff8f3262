/*
 * Models the client's view of club occupation matches. OccupyManager owns the user's own club, the
 * list of stadium entries, the selected-buff flags, match info and a match data manager. Each
 * OccupyClub holds parties and fields keyed by a 1-based field index, and each OccupyParty holds
 * users found either by user key or by field and slot index. Stadium entries derive their phase
 * from a start timer and an in-progress timer, and they compare their stadium ID with the one the
 * user's club submitted to. OccupyRateInfo carries win, draw, lose and point totals with ascending
 * comparers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Club
{
/// <summary>
/// Holds one on/off flag per buff type. The array index is the buff type that OccupyManager casts
/// to ClubOccupyBuffType when pricing the selection.
/// </summary>
public class OccupyBuff
{
    public bool[] selectBuff;

    public OccupyBuff() { Clear(); }

	public void Clear()
	{
        // Four slots, all false; each Clear replaces the array with a new one.
        selectBuff = new bool[4];
        for (int i = 0; i < selectBuff.Length; ++i)
        {
            selectBuff[i] = false;
        }
    }

    public void SelectBuff(int type, bool isActive)
    {
        // Types at or above the array length are ignored.
        if (selectBuff.Length <= type) { return; }
        if(selectBuff != null) selectBuff[type] = isActive;
    }

    public bool GetBuffState(int type)
    {
        // Out-of-range types read as not selected.
        if (selectBuff.Length <= type) { return false; }
        if (selectBuff == null) return false;
        return selectBuff[type];
    }

}
 
/// <summary>
/// One team submitted to a field. fieldIdx identifies the field, and users fill slots numbered from
/// 1.
/// </summary>
public class OccupyParty
{
    // 순서에 맞는 idx를 검색 용이 하기 위해 추가함.
    public int matchIdx;

    public int fieldIdx;

    // 팀 평균 승패 정보
    public OccupyRateInfo partyPoint;

    public OccupyParty()
    {
        // The initial capacity is the table's maximum team size, read once at construction.
        users = new List<OccupyUser>(maxUserCount);

        partyPoint = new OccupyRateInfo(fieldIdx);
    }

    // 제출 유저들
    public List<OccupyUser> users { get; private set; }

    /// <summary>
    /// Both limits are read from the define table on every access.
    /// </summary>
    public int minUserCount { get { return ClubOccupyDefineTBL.GetData(ClubOccupyDefine.TeamMemberMin); } }
    public int maxUserCount { get { return ClubOccupyDefineTBL.GetData(ClubOccupyDefine.TeamMemberMax); } }

    public bool isAbleSubmit { get { return IsAbleSubmit(); } }

    public void Clear()
    {
        for(int i = 0; i < users.Count; i++)
        {
            users[i].Clear();
        }

        partyPoint.Reset();
    }

    /// <summary>
    /// Appends one blank user per maximum slot, slots 1 through max, tagged with the current
    /// fieldIdx, so fieldIdx needs to be set first. Existing users are kept, and the new ones are
    /// added after them.
    /// </summary>
    public void SetUsers()
    {
        for(int i = 0; i < maxUserCount; i++)
        {
            int slotIdx = i + 1;

            users.Add(new OccupyUser(fieldIdx, slotIdx));
        }
    }

    /// <summary>
    /// A user whose field and slot match an existing entry replaces it. The new user always goes to
    /// the end, so list order no longer follows slot order until Sort_Party runs.
    /// </summary>
    public void Add(OccupyUser _user)
    {
        if (_user == null) { return; }

        for (int i = 0; i < users.Count; i++)
        {
            // 기존 슬롯 위치로 변경시.
            if (users[i].IsFindUser(_user.fieldIdx, _user.slotIdx))
            {
                users.Remove(users[i]);
                break;
            }
        }

        users.Add(_user);
    }

    public void Remove(int _userKey)
    {
        for (int i = 0; i < users.Count; i++)
        {
            if (users[i].userKey == _userKey)
            {
                users.Remove(users[i]);
            }
        }
    }

    /// <summary>
    /// Matches by reference: it returns the passed instance if it is in the list, otherwise null.
    /// </summary>
    public OccupyUser Get(OccupyUser _user)
    {
        if (_user == null) { return null; }

        foreach (OccupyUser iter in users)
        {
            if (iter == _user) { return iter; }
        }
        return null;
    }

    public OccupyUser At(int _userKey)
    {
        // Keys below 1 are rejected before any search.
        if (_userKey < 1) { return null; }

        foreach (OccupyUser iter in users)
        {
            // 유저키 검색
            if (iter.IsFindUser(_userKey))
            {
                return iter;
            }
        }
        return null;
    }

    // 슬롯 위치로 검색
    public OccupyUser At(int _fieldIdx, int _slotIdx)
    {
        foreach (OccupyUser iter in users)
        {
            // 슬롯 위치 검색
            if (iter.IsFindUser(_fieldIdx, _slotIdx))
            {
                return iter;
            }
        }
        return null;
    }

    // 팀 제출 가능 유저 수 체크
    public bool IsAbleSubmit()
    {
        if (users == null) { return false; }

        // Example: with a minimum of 3 and a maximum of 5, a list of 5 users passes and 6 fails.
        // Blank users added by SetUsers count toward the total.
        return (minUserCount <= users.Count && users.Count <= maxUserCount) == true ? true : false;
    }


    public bool IsFindParty(int _fieldIdx)
    {
        return fieldIdx == _fieldIdx;
    }

    // 유저의 변경 정보 초기화
    public void Reset_ChangeInfo(int _userKey)
    {
        OccupyUser user = At(_userKey);
        if (user == null) { return; }
        // Only the change info is cleared; the user stays in its slot.
        user.changeInfo.Clear();
    }

    // 슬롯 위치로 유저의 변경 정보 초기화
    public void Reset_ChangeInfo(int _fieldIdx, int _slotIdx)
    {
        OccupyUser user = At(_fieldIdx, _slotIdx);
        if (user == null) { return; }

        user.changeInfo.Clear();
    }

    // 유저의 변경 정보 갱신
    public void Refresh_ChangeInfo(int _userKey, int _reqSec)
    {
        OccupyUser user = At(_userKey);
        if (user == null) { return; }

        // Records the current user's key (UserBase.Inst.nUserKey) as the one making the change,
        // together with the requested seconds.
        user.changeInfo.Set(UserBase.Inst.nUserKey, _reqSec);
    }

    // 파티에서 유저의 정보 초기화
    public void Reset_UserInfo(int _userKey)
    {
        if (_userKey < 1) { return; }

        // The slot gets a blank user that keeps its field and slot indices, so it can still be
        // found by position.
        for (int i = 0; i < users.Count; i++)
        {
            if (users[i].IsFindUser(_userKey))
            {
                OccupyUser newUser = new OccupyUser(users[i].fieldIdx, users[i].slotIdx);
                users[i] = newUser;
                break;
            }
        }
    }

    public void Refresh_UserInfo(int _fieldIdx, int _slotIdx, OccupyUser _user)
    {
        for (int i = 0; i < users.Count; i++)
        {
            if (users[i].IsFindUser(_fieldIdx, _slotIdx))
            {
                // The given user takes the slot as it is; nothing changes when no user sits at
                // that field and slot.
                users[i] = _user;
                break;
            }
        }
    }

    // 파티 유저 정렬
    public void Sort_Party()
    {
        users.Sort(Utility.CompareByOccupyParty);
    }
}

/// <summary>
/// One field of a stadium, holding the timer for its next match, its join count, rank, points and
/// remaining changes.
/// </summary>
public class OccupyField
{
    public OccupyField()
    {
        // Setting newMatchTime goes through newMatchTimer.Active rather than a stored field.
        newMatchTime = 0;

        fieldPoint = 0;
        joinCount = 0;
        myRank = 0;
        stadiumID = 0;
        fieldIdx = 0;
        fieldPoint = 0;
        changeCount = 0;
        isJoin = false;
    }

    // 출전 가능 시간
    public int newMatchTime { get { return newMatchTimer.seconds; } set { newMatchTimer.Active(value); } }

    public ExpireTimer newMatchTimer;

    public int joinCount;

    public int myRank;

    public int stadiumID;

    public int fieldIdx;

    /// <summary>
    /// A changeCount above 0 makes isChange true.
    /// </summary>
    public int changeCount;

    public long fieldPoint;

    public bool isJoin;

    // 교체 가능 상태 체크
    public bool isChange { get { return 0 >= changeCount ? false : true; } }

    // 경기 장 이름
    public string fieldName { get { return GetFieldName(); } }

    

    public void Clear()
    {
        newMatchTime = 0;

        fieldPoint = 0;
        joinCount = 0;
        myRank = 0;
        stadiumID = 0;
        fieldIdx = 0;
        fieldPoint = 0;
        changeCount = 0;
        isJoin = false;
    }

    // 경기장 이름 얻기.
    public string GetFieldName()
    {
        // fieldIdx is 1-based and the name lookup takes a 0-based index, so field 1 becomes index
        // 0.
        return Utility.GetFieldName(stadiumID, fieldIdx - 1);
    }

    // 탐색
    public bool IsFindField(int _fieldIdx) { return this.fieldIdx == _fieldIdx; }
}

// 점령전 클럽
public class OccupyClub
{
    /// <summary>
    /// Starts with an empty club base and empty party and field lists. stadiumID 0 means no team
    /// has been submitted, as isSubmit reports.
    /// </summary>
    public OccupyClub()
    {
        clubBase = new ClubBase();
        parties = new List<OccupyParty>();
        fields = new List<OccupyField>();
        stadiumID = 0;
        successive = 0;
        clubPoint = 0;
        isJoin = false;
        isPlayer = false;
    }

    public ClubBase clubBase { get; private set; }

    // 팀 조직 리스트
    public List<OccupyParty> parties { get; private set; }

    // 경기장 시도 리스트
    public List<OccupyField> fields { get; private set; }

    public int stadiumID;

    public int successive;

    public int clubPoint { get; private set; }

    public bool isJoin;

    public bool isPlayer;

    // 유저의 팀 제출 여부
    public bool isSubmit { get { return 0 >= stadiumID ? false : true; } }

    public void Clear()
    {
        // Resets each party and field in place rather than emptying the lists, so the entries can
        // still be found by field index.
        clubBase.Clear();

        stadiumID = 0;
        successive = 0;
        clubPoint = 0;
        isJoin = false;
        isPlayer = false;

        for (int i = 0; i < parties.Count; i++)
        {
            parties[i].Clear();
        }

        for (int i = 0; i < fields.Count; i++)
        {
            fields[i].Clear();
        }
    }

    /// <summary>
    /// Gives every field the same join flag.
    /// </summary>
    public void SetJoinFields(bool isJoin)
    {
        for(int i = 0; i < fields.Count; i++)
        {
            fields[i].isJoin = isJoin;
        }
    }

    #region OccupyField

    public void Add(OccupyField _field)
    {
        if (_field == null) { return; }

        fields.Add(_field);
    }

    public void Remove(OccupyField _field)
    {
        if (_field == null) { return; }

        for(int i = 0; i < fields.Count; i++)
        {
            if (fields[i] == _field)
            {
                // Removal matches by reference.
                fields.Remove(_field);
            }
        }
    }

    public OccupyField Get(OccupyField _field)
    {
        if (_field == null) { return null; }

        foreach (OccupyField iter in fields)
        {
            if (iter == _field) { return iter; }
        }
        return null;
    }

    public OccupyField At_Field(int _fieldIdx)
    {
        if (_fieldIdx < 1) { return null; }

        foreach (OccupyField iter in fields)
        {
            if (iter.IsFindField(_fieldIdx)) { return iter; }
        }
        return null;
    }

    #endregion

    #region OccupyParty

    public void Add(OccupyParty _party)
    {
        if (_party == null) { return; }

        for (int i = 0; i < parties.Count; i++)
        {
            // 같은 슬롯일 경우 변경
            if (parties[i].IsFindParty(_party.fieldIdx))
            {
                // Only the first party with the same fieldIdx is removed; the new party is then
                // appended at the end.
                parties.Remove(parties[i]);
                break;
            }
        }

        parties.Add(_party);
    }

    public void Remove(OccupyParty _party)
    {
        if (_party == null) { return; }

        for (int i = 0; i < parties.Count; i++)
        {
            if (parties[i] == _party)
            {
                parties.Remove(_party);
            }
        }
    }

    public OccupyParty Get(OccupyParty _party)
    {
        if (_party == null) { return null; }

        foreach (OccupyParty iter in parties)
        {
            if (iter == _party) { return iter; }
        }
        return null;
    }

    public OccupyParty At_Party(int _fieldIdx)
    {
        // Field indices start at 1, so lower values are not searched.
        if (_fieldIdx < 1) { return null; }

        foreach (OccupyParty iter in parties)
        {
            // fieldIdx 과 필드 위치 같으면 
            if (iter.IsFindParty(_fieldIdx)) { return iter; }
        }
        return null;
    }


    #endregion

    // 출전 경기에 있는 유저 정보 초기화
    public void Reset_UserInfo()
	{
        for (int i = 0; i < parties.Count; i++)
        {
            // Takes the current user out of whichever party holds them, leaving a blank user in
            // that slot.
            parties[i].Reset_UserInfo(UserBase.Inst.nUserKey);
        }
    }
    
    public void SetStadiumID(int _stadiumID) { stadiumID = _stadiumID; }

    public void SetClubBase(ClubBase _clubBase) { clubBase = _clubBase; }

	public void SetPoint(int _clubPoint) { clubPoint = _clubPoint; }

	public bool IsFindClub(int clubKey) { return clubBase.clubKey == clubKey ? true : false; }

    public void Sort_Field()
    {
        fields.Sort(Utility.CompareByOccupyField);
    }
}

// 점령 경기 장
public class Occupy
{
    /// <summary>
    /// One stadium entry. Two expiry timers mark its phases, and occupiedClub is the club holding
    /// it, if any.
    /// </summary>
    public Occupy()
    {
        occupiedClub = new OccupyClub();
        stadiumInfo = new ClubOccupyInfoData();
        fields = new List<OccupyField>();
    }

    // 출전 시작 시간
    public int startTime { set { startTimer.Active(value); } }

    // 출전 진행 시간
    public int ingTime { set { ingTimer.Active(value); } }

    // 경기장 정보 체크
    public bool isVaildStadium { get { return stadiumInfo == null ? false : true; } }

    /// <summary>
    /// startTimer and ingTimer are armed through the write-only startTime and ingTime properties.
    /// IsIng holds after the start timer expires while the in-progress timer still runs; IsReceive
    /// holds only while neither timer has expired.
    /// </summary>
    public ExpireTimer startTimer;

    public ExpireTimer ingTimer;
	
	// 클럽 점령 정보
    public OccupyClub occupiedClub;

    public List<OccupyField> fields;
	
    public ClubOccupyInfoData stadiumInfo;
    public int stadiumID;

    public int joinCount;

	/// <summary>
	/// OccupyManager.Refresh_UserStadium sets this to the club's submitted stadium; isUserOccupy is
	/// true when it equals stadiumID.
	/// </summary>
	public int userStadiumID;
    
    private int occupyPoint;

    // 클럽이 비었는지 체크
    public bool isEmptyClub { get { return IsEmptyOccupied(); } }

    // 유효 시간인지 체크
    public bool isVaild { get { return IsVaildOccupy(); } }
    
    // 오늘 출전 검색
    public bool isTodayOccupy { get { return IsTodayOccupy(); } }

    // 유저가 내려는 경기인지.
    public bool isUserOccupy { get { return IsUserSelectOccupy(); } }

    // 선점 대기 중 상태 체크
    public bool IsIng() { return startTimer.isExpire == true && ingTimer.isExpire == false ? true : false; }

    // 수령 가능 상태 체크
    public bool IsReceive() { return startTimer.isExpire == false && ingTimer.isExpire == false ? true : false; }
    
    // 클럽에 대한 정보 초기화
    public void Clear()
    {
		// Unlike OccupyClub.Clear, this drops the occupied club entirely, so isEmptyClub reads
		// true afterwards.
		occupiedClub = null;

        for (int i = 0; i < fields.Count; i++)
        {
            fields[i].Clear();
        }
        
    }

    /// <summary>
    /// stadiumID must be set first. A missing table row makes stadiumInfo null and isVaildStadium
    /// false.
    /// </summary>
    public void SetStadium() { stadiumInfo = ClubOccupyInfoTBL.GetData(stadiumID); }

	public void SetUserStadium(int userStadiumID) { this.userStadiumID = userStadiumID; }

	public void SetOccupiedClub(OccupyClub _occupiedClub) { occupiedClub = _occupiedClub; }
    
	public void SetPoint(int _occupyPoint) { occupyPoint = _occupyPoint; }

	private bool IsEmptyOccupied()
	{
		if(occupiedClub == null) { return true; }

		// A club key below 1 counts as no club.
		if(occupiedClub.clubBase.clubKey < 1) { return true; }

		return false;
	}

    // 오늘 출전 경기 체크
    private bool IsTodayOccupy()
    {
        // Adds the time left until the start to the current time and compares the day of the
        // month. Example: at 23:00 with two hours left, the start falls on the next day, so the
        // method returns false.
        DateTime start = DateTime.Now.AddSeconds(startTimer.remainTime.TotalSeconds);
		return (start.Day == DateTime.Now.Day) ? true : false;
    }

    private bool IsVaildOccupy()
    {
        return true;
    }

    // 유저가 선택한 경기인지 체크
	private bool IsUserSelectOccupy()
	{
		return stadiumID == userStadiumID ? true : false;
    }
}

/// <summary>
/// Holds the occupation state for the current user. Clear resets it for reuse rather than replacing
/// the objects.
/// </summary>
public class OccupyManager
{
    public OccupyManager()
    {
		state = OccupyState.None;
        myClub = new OccupyClub();
        buff = new OccupyBuff();
        lstOccupy = new List<Occupy>();
        buff = new OccupyBuff();
        matchInfo = new OccupyMatch();
		// The match data manager is created for the ClubOccupy game mode.
		matchDataMgr = new Match.DataManager(Match.GameMode.ClubOccupy);
        weeklyIdx = 0;
        weeklyEndSec = 0;
        resumID = 0;
    }

    /// <summary>
    /// Resolved on every access by searching the parties of the user's club.
    /// </summary>
    public OccupyUser myUser { get { return Find(); } }
    
    public List<Occupy> lstOccupy;
    
    public OccupyState state { get; private set; }

    // 매치 정보
    public OccupyMatch matchInfo;
    
    // 우리 클럽
    public OccupyClub myClub;
    
	// 선택 경기 버프
	public OccupyBuff buff;

    // 매치 데이터 관리자
    public Match.DataManager matchDataMgr { get; private set; }

    public int weeklyIdx;

    // 주간 종료 시간
    public int weeklyEndSec { get { return weeklyTimer.seconds; } set { weeklyTimer.Active(value); } }

    public ExpireTimer weeklyTimer;
    
    public int resumID;

    public void Clear()
    {
        state = OccupyState.None;

        myClub.Clear();
        
        buff.Clear();
        
        matchInfo.Clear();

        for (int i = 0; i < lstOccupy.Count; i++)
        {
            lstOccupy[i].Clear();
        }

        if (matchDataMgr != null) { matchDataMgr.Destroy(); }

        weeklyIdx = 0;
        weeklyEndSec = 0;
        resumID = 0;
    }
    
    #region OccupyClub

    public void SetState(OccupyState _state) { state = _state; }

    public void Add(Occupy _occupy)
    {
        if (_occupy == null) { return; }

        lstOccupy.Add(_occupy);
    }

    public void Remove(Occupy _occupy)
    {
        if (_occupy == null) { return; }

        // 동일한거 모두 제거
        for(int i = 0; i < lstOccupy.Count; ++i)
        {
            lstOccupy.Remove(_occupy);
        }
    }

    public Occupy Get(Occupy _occupy)
    {
        if (_occupy == null) { return null; }

        foreach (Occupy iter in lstOccupy)
        {
            if (iter == _occupy) { return iter; }
        }
        return null;
    }
    
    public Occupy At(int stadiumID)
    {
        if (lstOccupy == null) { return null; }

        for (int i = 0; i < lstOccupy.Count; i++)
        {
            // Returns the first entry with the stadium ID, in list order.
            if (lstOccupy[i].stadiumID == stadiumID) { return lstOccupy[i]; }
        }
        return null;
    }
    
    private OccupyUser Find()
    {
        if (myClub != null)
        {
            // Looks up parties by field index 1 through the party count and returns the user
            // from the first party that contains them.
            for (int i = 0; i < myClub.parties.Count; ++i)
            {
                OccupyParty party = myClub.At_Party(i + 1);
                if (party != null)
                {
                    // Searches each party for the current user's key.
                    OccupyUser user = party.At(UserBase.Inst.nUserKey);
                    if (user != null) { return user; }
                }
            }
        }
        return null;
    }
    
    public bool IsIng()
    {
        for(int i = 0; i < lstOccupy.Count; i ++)
        {
            // Finds the stadium the user's club submitted to. Returns false when none matches, for
            // example while the club's stadiumID is 0.
            if (lstOccupy[i].stadiumID == myClub.stadiumID)
            {
                return lstOccupy[i].IsIng();
            }
        }

        return false;
    }

    public bool IsSubmit()
    {
        if (myClub == null) { return false; }
        return myClub.isSubmit;
    }

    #endregion
	
	#region 클럽 점령 경기장 Sort

    // 유저 경기장 리프래시
    public void Refresh_UserStadium()
    {
        for(int i = 0; i < lstOccupy.Count; i++)
        {
            // Gives every stadium entry the club's submitted stadium ID, so that each entry's
            // isUserOccupy can compare against it.
            lstOccupy[i].SetUserStadium(myClub.stadiumID);
        }
    }

    public void Sort_Stadium()
    {
        lstOccupy.Sort(Utility.CompareByOccupyStadium);
    }

	#endregion

    #region OccupyBuff

    public void SetSelectBuff(int type, bool value)
    {
        if (buff == null) { return; }
        buff.SelectBuff(type, value);
    }

    public int GetSelectBuffCost(E_GAME_MONEY moneyType)
    {
        if (buff == null) { return 0; }
        int cost = 0;

        int goldSum = 0;
        int cashSum = 0;
        // Sums over every selected buff: gold values for eGM_POINT, cash values for any other
        // money type. Example: buffs 0 and 2 selected with gold values 100 and 300 give 400 in
        // points.
        for (int i = 0; i < buff.selectBuff.Length; ++i)
        {
            if(buff.selectBuff[i] == true)
            {
                ClubOccupyBuffData buffkeyData = ClubOccupyBuffTBL.GetData((ClubOccupyBuffType)i);
                // Buff types without a table row add nothing.
                if(buffkeyData == null) { continue; }

                if(moneyType == E_GAME_MONEY.eGM_POINT) { goldSum += buffkeyData.goldValue; }
                else { cashSum += buffkeyData.cashValue; }
            }
        }

        if(moneyType == E_GAME_MONEY.eGM_POINT) { cost = goldSum; }
        else { cost = cashSum; }
        
        return cost;
    }

    public bool IsLakeMoney(E_GAME_MONEY moneyType)
    {
        int cost = GetSelectBuffCost(moneyType);
        long myMoney = UserBase.Inst.GetMoney(moneyType);

        // True when the user's balance in that money type is below the summed cost.
        return myMoney < cost;
    }

    #endregion
}

// 점령전 히스토리 정보
public class OccupyHistoryInfo
{
    public OccupyHistoryInfo()
    {
        
    }
}

// 점령전 히스토리 정보 묶음
public class OccupyHistoryInfos
{
    public Dictionary<int, OccupyRateInfos> dicHistoryInfos;

    public OccupyHistoryInfos()
    {
        
    }
}

/// <summary>
/// Per-field win, draw, lose and point totals; the constructor stores the field ID and then zeroes
/// the totals.
/// </summary>
public class OccupyRateInfo
{
    public OccupyRateInfo(int _fieldID)
    {
        fieldID = _fieldID;
        Reset();
    }

    /// <summary>
    /// fieldType reads and writes this same value as a ClubOccupyField.
    /// </summary>
    public int fieldID;

    public int win;
    public int draw;
    public int lose;

    public long point;

    // 필드 타입
    public ClubOccupyField fieldType { get { return (ClubOccupyField)fieldID; } set { this.fieldID = (int)value; } }

    public void Reset()
    {
        win = 0;
        draw = 0;
        lose = 0;
        point = 0;
    }

    // 데이터 복사
    public void CopyTo(OccupyRateInfo _info)
    {
        // Copies every value from _info into this instance, fieldID included.
        fieldID = _info.fieldID;
        win = _info.win;
        draw = _info.draw;
        lose = _info.lose;
        point = _info.point;
    }

    // 정렬
    public static int CompareByFieldID(OccupyRateInfo left, OccupyRateInfo right)
    {
        // Each comparer orders ascending, so the larger value sorts later when passed to
        // List.Sort.
        if (left.fieldID > right.fieldID)
        {
            return 1;
        }
        else if (left.fieldID < right.fieldID)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }

    // 정렬
    public static int CompareByWin(OccupyRateInfo left, OccupyRateInfo right)
    {
        if (left.win > right.win)
        {
            return 1;
        }
        else if (left.win < right.win)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }
    // 정렬
    public static int CompareByDraw(OccupyRateInfo left, OccupyRateInfo right)
    {
        if (left.draw > right.draw)
        {
            return 1;
        }
        else if (left.draw < right.draw)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }
    // 정렬
    public static int CompareByLose(OccupyRateInfo left, OccupyRateInfo right)
    {
        if (left.lose > right.lose)
        {
            return 1;
        }
        else if (left.lose < right.lose)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }
    // 정렬
    public static int CompareByPoint(OccupyRateInfo left, OccupyRateInfo right)
    {
        if (left.point > right.point)
        {
            return 1;
        }
        else if (left.point < right.point)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }
}
}
