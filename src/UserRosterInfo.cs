/*
 * UserRosterList keeps a user's rosters in a list, unique by roster number when added through
 * BuildRoster, with lookup by number and stepping to the next roster. UserRosterInfo wraps one
 * such list with the user's identity fields and forwards roster calls to it. Its lineup getters
 * find the roster by number and ask it for pitchers or batters, returning null when no roster has
 * that number. GetLineupPlayer merges pitchers, then batters, into one new list.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserRosterList
{
    public UserRosterList(int capacity = 2)
    {
        // Mathf.Max keeps the initial capacity at least 1, so capacity 0 or -3 becomes 1 instead
        // of reaching the List constructor, which rejects negative values.
        rosters = new List<Roster>(Mathf.Max(1, capacity));
    }

    public List<Roster> rosters { get; private set; }

    public int rosterCount { get { return rosters.Count; } }
    /// <summary>
    /// Indexes by list position, not by roster number.
    /// </summary>
    public Roster this[int index] { get { return rosters[index]; } }

    public void Cleanup()
    {
        rosters.Clear();
    }

    public bool IsValidRoster(int rosterNo)
    {
        return ((null == FindRoster(rosterNo)) ? false : true);
    }

    public Roster BuildRoster(int rosterNo)
    {
        Roster roster = FindRoster(rosterNo);
        // A number already present logs an error, breaks into the debugger, and returns the
        // existing roster rather than adding another.
        if (null != roster)
        {
            Debug.LogErrorFormat("[ROSTER] roster({0}) is exists!", rosterNo);
            Debug.DebugBreak();
            return roster;
        }
        
        rosters.Add(roster = new Roster(rosterNo));
        Debug.LogFormat("[ROSTER] roster({0}) build is success!", rosterNo);

        return roster;
    }

    public Roster BuildRoster(Roster _roster)
    {
        Roster roster = null;
        // A null roster adds nothing; otherwise the given instance itself is added when its number
        // is free.
        if (null != _roster)
        {
            roster = FindRoster(_roster.rosterNo);
            if (null != roster)
            {
                Debug.LogErrorFormat("[ROSTER] roster({0}) is exists!", _roster.rosterNo);
                Debug.DebugBreak();
                return roster;
            }

            rosters.Add(_roster);
            Debug.LogFormat("[ROSTER] roster({0}) build is success!", _roster.rosterNo);
        }

        return roster;
    }

    public Roster FindRoster(int rosterNo)
    {
        for (int i = 0; i < rosters.Count; ++i)
        {
            // The first roster with the number is returned; null when there is none.
            if (rosters[i].rosterNo == rosterNo)
                return rosters[i];
        }

        return null;
    }

    /// <summary>
    /// With rosters numbered 3, 5, 8, NextRoster(5) gives 8, and NextRoster(8) wraps to 3 with
    /// rotation or gives null without. An unknown number leaves idx at the count, so it gives the
    /// first roster with rotation and null without.
    /// </summary>
    public Roster NextRoster(int rosterNo, bool isRotation = true)
    {
        int idx = 0;

        for (idx = 0; idx < rosters.Count; ++idx)
        {
            if(rosters[idx].rosterNo == rosterNo)
            {
                // break skips the loop's own increment, so the step to the following roster is
                // done here.
                ++idx;
                break;
            }
        }

        if (isRotation)
            idx %= rosters.Count;

        return idx >= rosters.Count ? null : rosters[idx];
    }
}

public class UserRosterInfo
{
    /// <summary>
    /// Created at construction and only ever cleared, by Initialize and Destroy alike.
    /// </summary>
    private UserRosterList rosters = new UserRosterList();

    public UserRosterInfo(int _userIndex, int _userDivision, string _userName, int _userTeamNo, int _userNation)
    {
        userIndex = _userIndex;
        userDivision = _userDivision;
        userName = _userName;
        userTeamNo = _userTeamNo;
        userNation = _userNation;
    }

    public int userIndex { get; private set; }
    public string userName { get; private set; }
    public int userTeamNo { get; private set; }
    public int userNation { get; private set; }
    public int userDivision { get; private set; }

    public int rosterCount { get { return rosters.rosterCount; } }
    /// <summary>
    /// True once at least one roster exists.
    /// </summary>
    public bool isValid { get { return (0 >= rosterCount ? false : true); } }
    public Roster this[int index] { get { return rosters[index]; } }

    public bool Initialize()
    {
        rosters.Cleanup();

        // Always reports success after clearing.
        return true;
    }

    public void Destroy()
    {
        rosters.Cleanup();
    }

    public bool IsValidRoster(int rosterNo)
    {
        return rosters.IsValidRoster(rosterNo);
    }

    public Roster BuildRoster(int rosterNo)
    {
        return rosters.BuildRoster(rosterNo);
    }

    public Roster BuildRoster(Roster _roster)
    {
        return rosters.BuildRoster(_roster);
    }

    public Roster FindRoster(int rosterNo)
    {
        return rosters.FindRoster(rosterNo);
    }

    public Roster NextRoster(int rosterNo, bool isRotation = true)
    {
        return rosters.NextRoster(rosterNo, isRotation);
    }

    /// <param name="rosterNo">0 이상이면 선발 투수 로스터 정보 가져오기</param>
    /// <param name="uID">해당 로스터의 선수 인덱스</param>
    public PlayerBase GetLineupPitcher(int rosterNo, int uID)
    {
        // Null when no roster has this number; otherwise whatever the roster returns for the uID.
        Roster roster = FindRoster(rosterNo);
        return (null != roster ? roster.GetLineupPitcher(uID) : null);
    }

    /// <param name="rosterNo">0 이상이면 선발 타자 로스터 정보 가져오기</param>
    /// <param name="uID">해당 로스터의 선수 인덱스</param>
    public PlayerBase GetLineupBatter(int rosterNo, int uID)
    {
        Roster roster = FindRoster(rosterNo);
        return (null != roster ? roster.GetLineupBatter(uID) : null);
    }

    /// <param name="rosterNo">0 이상이면 선발 타자 로스터 정보 가져오기</param>
    /// <param name="uID">해당 로스터의 선수 인덱스</param>
    /// <param name="starter">선발(bool)</param>
    public PlayerBase GetLineupBatter(int rosterNo, int uID, int starter)
    {
        // starter is passed through to the roster unchanged.
        Roster roster = FindRoster(rosterNo);
        return (null != roster ? roster.GetLineupBatter(uID, starter) : null);
    }

    /// <param name="rosterNo">0 이상이면 선발 투수 로스터 정보 가져오기</param>
    /// <param name="index">해당 로스터의 선수 타순 인덱스</param>
    public PlayerBase GetLineupPitcherByIndex(int rosterNo, int index)
    {
        Roster roster = FindRoster(rosterNo);
        return (null != roster ? roster.GetLineupPitcherByIndex(index) : null);
    }

    /// <param name="rosterNo">0 이상이면 선발 타자 로스터 정보 가져오기</param>
    /// <param name="index">해당 로스터의 선수 타순 인덱스</param>
    public PlayerBase GetLineupBatterByIndex(int rosterNo, int index)
    {
        Roster roster = FindRoster(rosterNo);
        return (null != roster ? roster.GetLineupBatterByIndex(index) : null);
    }

    /// <param name="rosterNo">0 이상이면 선발 타자 로스터 정보 가져오기</param>
    /// <param name="index">해당 로스터의 선수 타순 인덱스</param>
    /// <param name="starter">선발(bool)</param>
    public PlayerBase GetLineupBatterByIndex(int rosterNo, int index, int starter)
    {
        Roster roster = FindRoster(rosterNo);
        return (null != roster ? roster.GetLineupBatterByIndex(index, starter) : null);
    }

    /// <param name="rosterNo">0 이상이면 선발 투수 로스터 정보 가져오기</param>
    public List<PlayerBase> GetLineupPitchers(int rosterNo)
    {
        Roster roster = FindRoster(rosterNo);
        return (null != roster ? roster.GetLineupPitchers() : null);
    }

    /// <param name="rosterNo">0 이상이면 선발 타자 로스터 정보 가져오기</param>
    public List<PlayerBase> GetLineupBatters(int rosterNo)
    {
        Roster roster = FindRoster(rosterNo);
        return (null != roster ? roster.GetLineupBatters() : null);
    }

    /// <param name="rosterNo">0 이상이면 선발 타자 로스터 정보 가져오기</param>
    /// <param name="starter">선발(bool)</param>
    public List<PlayerBase> GetLineupBatters(int rosterNo, int starter)
    {
        Roster roster = FindRoster(rosterNo);
        return (null != roster ? roster.GetLineupBatters(starter) : null);
    }

    /// <param name="rosterNo">0 이상이면 로스터 팀 라인업 정보</param>
    public List<PlayerBase> GetLineupPlayer(int rosterNo)
    {
        // Unlike the single-list getters, an unknown roster number yields an empty list rather
        // than null.
        List<PlayerBase> playerList = new List<PlayerBase>();

        List<PlayerBase> pitchers = GetLineupPitchers(rosterNo);
        List<PlayerBase> batters = GetLineupBatters(rosterNo);

        // Each list is checked on its own, and pitchers are added before batters.
        if (null != pitchers)
            for (int i = 0; i < pitchers.Count; ++i)
                playerList.Add(pitchers[i]);

        if (null != batters)
            for (int i = 0; i < batters.Count; ++i)
                playerList.Add(batters[i]);

        return playerList;
    }
}
