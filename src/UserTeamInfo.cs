using UnityEngine;


/// <summary>
/// 다른 유저의 라인업 정보
/// </summary>
public class UserTeamInfo
{
    /// <summary>
    /// 유저 라인업 정보 캐시
    /// </summary>
    private static Cache<int, UserTeamInfo> userCache = new Cache<int, UserTeamInfo>(20);

    private UserTeamInfo(UserLineupInfo _lineupInfo, UserVsRankInfo _vsRankInfo)
    {
        this.lineupInfo = _lineupInfo;
        this.vsRankInfo = _vsRankInfo;
    }

    private UserTeamInfo(UserRosterInfo _rosterInfo, UserVsRankInfo _vsRankInfo)
    {
        this.rosterInfo = _rosterInfo;
        this.vsRankInfo = _vsRankInfo;
    }


    #region Property
    /// <summary>
    /// 라인업 정보
    /// </summary>
    public UserLineupInfo lineupInfo { get; private set; }

    /// <summary>
    /// 상대 유저의 VsRank 정보
    /// </summary>
    public UserVsRankInfo vsRankInfo { get; private set; }


    /// <summary>
    /// 다른 유저의 적 로스터 정보
    /// </summary>
    public UserRosterInfo rosterInfo { get; private set; }

    /// <summary>
    /// 상대방 NickName
    /// </summary>
    public string userName
    { 
        get { 
            // A roster-built entry takes its name from the roster; a lineup-built entry falls back
            // to the rank info, which Make always requires.
            return (null != rosterInfo) ? rosterInfo.userName : vsRankInfo.userName; 
        }
    }

    /// <summary>
    /// 상대방 UserIndex
    /// </summary>
    public int userIndex
    {
        get { 
            // A lineup-built entry has no rosterInfo, so the index comes from the lineup; Make has
            // already checked both sources agree.
            return (null != rosterInfo) ? rosterInfo.userIndex : lineupInfo.userIndex; 
        }
    }

    /// <summary>
    /// 상대방 DivisionIndex
    /// </summary>
    public int userDivision
    {
        get
        {
            // Only valid for entries built from a roster; a lineup-built entry has a null
            // rosterInfo here.
            return rosterInfo.userDivision;
        }
    }
    #endregion // Property

    #region Cache
    /// <summary>
    /// 캐시에 등록된 모든 리소스 포인터 제거
    /// </summary>
    public static void Clear()
    {
        userCache.Clear();
    }

    /// <summary>
    /// userIdx와 일치하는 UserTeamInfo을 찾아 반환
    /// </summary>
    public static UserTeamInfo Find(int userIndex)
    {
        return userCache.Find(userIndex);
    }

    /// <summary>
    /// 입력으로 받은 UserLineupInfo 객체를 현재 캐시에 넣어준다
    /// </summary> 
    public static UserTeamInfo Make(UserLineupInfo _lineupInfo, UserVsRankInfo _vsRankInfo)
    {
        // Both parts are required, since the name and index getters read from them.
        if (_lineupInfo == null || _vsRankInfo == null)
        {
            Debug.LogError("!!!--ERROR--!!!");
            Debug.Break();
            return null;
        }

        // A mismatch would cache the entry under an index that does not describe its rank data.
        if (_lineupInfo.userIndex != _vsRankInfo.userIndex)
        {
            Debug.LogError("!!!--ERROR--!!!");
            return null;
        }

        UserTeamInfo newInfo = new UserTeamInfo(_lineupInfo, _vsRankInfo);
        // Keyed by the opponent's userIndex; the cache was created with a capacity of 20.
        userCache.Add(newInfo.userIndex, newInfo);

        Debug.LogFormat("[CACHE.({0})] UserTeamInfo Make : ({1}).{2}", userCache.Count.ToString("000"), newInfo.userIndex, newInfo.userName);

        return newInfo;
    }

    /// <summary>
    /// 입력으로 받은 UserRosterInfo 객체를 현재 캐시에 넣어준다
    /// </summary> 
    public static UserTeamInfo Make(UserRosterInfo _rosterInfo, UserVsRankInfo _vsRankInfo)
    {
        // Same checks as the lineup overload, applied to the roster source.
        if (_rosterInfo == null || _vsRankInfo == null)
        {
            Debug.LogError("!!!--ERROR--!!!");
            Debug.Break();
            return null;
        }

        if (_rosterInfo.userIndex != _vsRankInfo.userIndex)
        {
            Debug.LogError("!!!--ERROR--!!!");
            return null;
        }

        UserTeamInfo newInfo = new UserTeamInfo(_rosterInfo, _vsRankInfo);
        userCache.Add(newInfo.userIndex, newInfo);

        Debug.LogFormat("[CACHE.({0})] UserTeamInfo Make : ({1}).{2}", userCache.Count.ToString("000"), newInfo.userIndex, newInfo.userName);

        return newInfo;
    }
    #endregion // Cache

}
